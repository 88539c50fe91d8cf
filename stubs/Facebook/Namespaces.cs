// Stand-in for the Facebook SDK's root namespace, which src/ imports with `using Facebook;`.
namespace Facebook
{
    internal static class NamespacePlaceholder
    {
    }
}
