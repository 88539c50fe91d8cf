// Stand-in for Stan's Assets namespaces that src/ imports but takes no type from: each only has to exist.
namespace SA.Common.Models
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace SA.Common.Graphics.Math
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace SA.iOS.Chat
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace SA.iOS.LocalNotifications
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace SA.iOS.Media
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace SA.iOS.UIKit
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace SA.iOS.UnityEx
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace SA.IOSNative.StoreKit
{
    internal static class NamespacePlaceholder
    {
    }
}
