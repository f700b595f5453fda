// Stand-in for parts of the SDK that the scripts name only in using lines: these namespaces must
// exist for the files to compile. Each holds one empty marker type, since a namespace needs a type.

namespace Voodoo.Tea
{
    // Marker so the namespace exists.
    internal static class TeaNamespaceMarker
    {
    }
}

namespace Voodoo.Sauce.Internal.CrossPromo
{
    // Marker so the namespace exists.
    internal static class CrossPromoNamespaceMarker
    {
    }
}

namespace Voodoo.Sauce.Internal.CrossPromo.Stat
{
    // Marker so the namespace exists.
    internal static class StatNamespaceMarker
    {
    }
}
