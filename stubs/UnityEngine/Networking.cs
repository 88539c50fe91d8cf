// Stand-in for the UnityEngine.Networking namespace: the project imports it but calls nothing from it (its requests use WWW).
namespace UnityEngine.Networking
{
    internal static class NetworkingNamespace
    {
    }
}
