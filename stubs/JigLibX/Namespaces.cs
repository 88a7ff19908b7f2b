// Replacement for JigLibX (physics for XNA) on Jitter2: the games import these namespaces but
// call nothing in them; a namespace needs a type to exist.
namespace JigLibX.Utils
{
    internal static class NamespaceMarker { }
}

namespace JigLibX.Vehicles
{
    internal static class NamespaceMarker { }
}
