// Stand-in for the CAD host's command-line editor (the host cannot be had here): messages go
// to standard output; the current view is kept per document.
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        private ViewTableRecord view = new ViewTableRecord();

        internal Editor(Document doc) { Document = doc; }

        public Document Document { get; }

        public void WriteMessage(string message, params object[] args)
        {
            Console.Out.Write(args.Length == 0 ? message : string.Format(message, args));
            Console.Out.Flush();
        }

        public ViewTableRecord GetCurrentView() { return view.Copy(); }

        public void SetCurrentView(ViewTableRecord value) { view = value.Copy(); }
    }
}
