// Stand-in for the CAD host's application and document API (the host cannot be had here):
// one document manager with one open document and its database.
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
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}
