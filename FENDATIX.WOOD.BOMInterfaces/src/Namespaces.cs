// Namespaces that the parts import while nothing of them is called; a namespace exists for
// another assembly only when a type stands in it.
namespace FENDATIX.WOOD.BOMInterfaces.common
{
    internal static class Namespace { }
}
