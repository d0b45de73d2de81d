// Stand-in for the CAD host's graphics interface (the host cannot be had here): the base of
// everything that can be drawn, with its bounds, and the visual styles of a view.
namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class Drawable
    {
        public virtual Autodesk.AutoCAD.DatabaseServices.Extents3d? Bounds { get { return null; } }
    }

    public enum VisualStyleType { Flat, FlatWithEdges, Gouraud, GouraudWithEdges, Wireframe2D, Wireframe3D, Hidden, Basic, Realistic, Conceptual }

    public class VisualStyle
    {
        public VisualStyle(VisualStyleType type) { Type = type; }

        public VisualStyleType Type { get; }
    }
}
