// Stand-in for the CAD host's graphics system (the host cannot be had here): nothing of it is
// called, the plug-ins only import its namespace, which a type must hold to exist.
namespace Autodesk.AutoCAD.GraphicsSystem
{
    internal static class Namespace { }
}
