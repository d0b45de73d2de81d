// Stand-in for the CAD host's application and document API (the host cannot be had here):
// one document manager with one open document and its database, the Lisp symbols the acad
// stand-in keeps, two system variables, modal windows shown as they are, and modeless ones.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public class Document
    {
        internal Document(Database db)
        {
            Database = db;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; internal set; } = "Drawing1.dwg";

        public DocumentLock LockDocument() { return new DocumentLock(); }

        public GraphicsSystem.Manager GraphicsManager { get; } = new GraphicsSystem.Manager();

        /// <summary>A Lisp symbol's value (a list as its typed values), as the acad stand-in keeps it; null for nil.</summary>
        internal static Func<string, object> LispSymbol = name => null;

        public object GetLispSymbol(string name) { return LispSymbol(name); }
    }

    public class DocumentCollection
    {
        private Document active;

        /// <summary>The open document; the first call opens a new drawing.</summary>
        public Document MdiActiveDocument
        {
            get
            {
                if (active == null)
                {
                    active = new Document(new Database(true, false));
                    HostApplicationServices.WorkingDatabase = active.Database;
                }
                return active;
            }
        }
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager { get { return Core.Application.DocumentManager; } }

        /// <summary>The window stays open beside the command line; the editor's prompts keep it answering while they wait.</summary>
        public static void ShowModelessDialog(System.Windows.Forms.Form formToShow) { formToShow.Show(); }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        private static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "BACKGROUNDPLOT", (short)2 }, { "CVPORT", (short)2 } };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>The system variables the plug-ins read: BACKGROUNDPLOT and CVPORT.</summary>
        public static object GetSystemVariable(string name) { return variables[name]; }

        public static void SetSystemVariable(string name, object value) { variables[name] = Convert.ToInt16(value); }

        public static bool? ShowModalWindow(System.Windows.Window formToShow) { return formToShow.ShowDialog(); }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    public static class Utils
    {
        /// <summary>The host has no drawing window to give the focus to.</summary>
        public static void SetFocusToDwgView() { }
    }
}
