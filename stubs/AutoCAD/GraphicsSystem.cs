// Stand-in for the CAD host's graphics system (the host cannot be had here): the host shows no
// drawing, so each viewport's view is the plain two-dimensional wireframe.
using System;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.GraphicsSystem
{
    public class View : IDisposable
    {
        public VisualStyle VisualStyle { get; } = new VisualStyle(VisualStyleType.Wireframe2D);
        public void Dispose() { }
    }

    public class Manager : IDisposable
    {
        public View GetCurrentAcGsView(int viewportNumber) { return new View(); }
        public void Dispose() { }
    }
}
