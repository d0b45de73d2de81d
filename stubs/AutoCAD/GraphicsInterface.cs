// Stand-in for the CAD host's graphics interface (the host cannot be had here): the base of
// everything that can be drawn, with its bounds.
namespace Autodesk.AutoCAD.GraphicsInterface
{
    public abstract class Drawable
    {
        public virtual Autodesk.AutoCAD.DatabaseServices.Extents3d? Bounds { get { return null; } }
    }
}
