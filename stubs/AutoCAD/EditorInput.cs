// Stand-in for the CAD host's command-line editor (the host cannot be had here): messages go
// to standard output; each prompt reads the next input line (the acad stand-in hands it the
// lines it reads, and evaluates names it keeps); the current view is kept per document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        None = 5000,
        OK = 5100,
        Cancel = -5002,
        Error = -5001
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }

        public string Message { get; set; }
        public bool AllowNone { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }

        public Point3d BasePoint { get; set; }
        /// <summary>
        /// Neither BasePoint nor UseBasePoint is read by GetPoint in this stub. In the host,
        /// UseBasePoint draws a rubber-band line from BasePoint while the point is picked.
        /// </summary>
        public bool UseBasePoint { get; set; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        public PromptEntityOptions(string message) : base(message) { }
    }

    public class PromptDoubleOptions : PromptOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
    }

    public class PromptDistanceOptions : PromptDoubleOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
    }

    public class PromptAngleOptions : PromptOptions
    {
        public PromptAngleOptions(string message) : base(message) { }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value) : base(status, null) { Value = value; }

        public Point3d Value { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value) : base(status, null) { Value = value; }

        public double Value { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId id, Point3d picked) : base(status, null) { ObjectId = id; PickedPoint = picked; }

        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }

    public class PromptSelectionResult : PromptResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) : base(status, null) { Value = value; }

        public SelectionSet Value { get; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }

        public ObjectId ObjectId { get; }
    }

    /// <summary>A set of selected entities.</summary>
    public class SelectionSet : IEnumerable<SelectedObject>
    {
        private readonly List<ObjectId> ids;

        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }

        public int Count { get { return ids.Count; } }
        public ObjectId[] GetObjectIds() { return ids.ToArray(); }
        public IEnumerator<SelectedObject> GetEnumerator() { return ids.Select(id => new SelectedObject(id)).GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A DXF filter: group 0 the entity type, 2 the block name (both may hold the wildcards * and
    /// ?, and several patterns separated by commas), -4 the operators "&lt;and", "&lt;or" and
    /// their ends "and&gt;", "or&gt;". A group of another code matches no entity.
    /// </summary>
    public class SelectionFilter
    {
        private readonly TypedValue[] values;

        public SelectionFilter(TypedValue[] value) { values = value; }

        public TypedValue[] GetFilter() { return values; }

        internal bool Matches(Entity e)
        {
            int i = 0;
            return Group(e, ref i, false);
        }

        private bool Group(Entity e, ref int i, bool or)
        {
            bool result = !or;
            while (i < values.Length)
            {
                TypedValue v = values[i++];
                bool test;
                if (v.TypeCode == (int)DxfCode.Operator)
                {
                    string op = ((string)v.Value).ToLowerInvariant();
                    if (op.EndsWith(">")) return result;
                    // Any operator other than "<or" opens an and-group in this stub, so the host's
                    // "<not" and "<xor" groups are taken as "<and".
                    test = Group(e, ref i, op == "<or");
                }
                else if (v.TypeCode == (int)DxfCode.Start) test = Like(e.GetRXClass().DxfName, (string)v.Value);
                else if (v.TypeCode == (int)DxfCode.BlockName) test = e is BlockReference br && Like(br.Name, (string)v.Value);
                else test = false;
                result = or ? result || test : result && test;
            }
            return result;
        }

        private static bool Like(string text, string patterns)
        {
            return patterns.Split(',').Any(p => Regex.IsMatch(text, "^" + Regex.Escape(p).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
        }
    }

    public class Editor
    {
        private ViewTableRecord view = new ViewTableRecord();

        /// <summary>Reads the next input line, null at the end of input; open windows keep answering while it waits.</summary>
        internal static Func<string> ReadInput = () =>
        {
            if (System.Windows.Forms.Application.OpenForms.Count == 0) return Console.In.ReadLine();
            var line = System.Threading.Tasks.Task.Run(() => Console.In.ReadLine());
            while (!line.Wait(20)) System.Windows.Forms.Application.DoEvents();
            return line.Result;
        };

        /// <summary>Turns an input word (a kept name, an entity handle) into its value, or null.</summary>
        internal static Func<string, object> Evaluate = word => null;

        internal Editor(Document doc) { Document = doc; }

        public Document Document { get; }

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        public void WriteMessage(string message, params object[] args)
        {
            Console.Out.Write(args.Length == 0 ? message : string.Format(message, args));
            Console.Out.Flush();
        }

        public ViewTableRecord GetCurrentView() { return view.Copy(); }

        public void SetCurrentView(ViewTableRecord value) { view = value.Copy(); }

        private string Ask(PromptOptions options)
        {
            WriteMessage(options.Message.Trim('\n') + ": ");
            string line = ReadInput();
            Console.Out.WriteLine(line);
            return line?.Trim();
        }

        private static double[] Numbers(string text)
        {
            var nums = new List<double>();
            foreach (string part in text.Trim('(', ')').Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return null;
                nums.Add(d);
            }
            return nums.ToArray();
        }

        private static PromptStatus Empty(string line, PromptOptions options)
        {
            return line == null ? PromptStatus.Cancel : options.AllowNone ? PromptStatus.None : PromptStatus.Error;
        }

        /// <summary>A point as "x,y[,z]" or "(x y z)", or a name that holds one.</summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            string line = Ask(options);
            if (string.IsNullOrEmpty(line)) return new PromptPointResult(Empty(line, options), new Point3d());
            if (Evaluate(line) is Point3d kept) return new PromptPointResult(PromptStatus.OK, kept);
            double[] n = Numbers(line);
            if (n == null || n.Length < 2 || n.Length > 3) return new PromptPointResult(PromptStatus.Error, new Point3d());
            return new PromptPointResult(PromptStatus.OK, new Point3d(n[0], n[1], n.Length == 3 ? n[2] : 0));
        }

        public PromptPointResult GetPoint(string message) { return GetPoint(new PromptPointOptions(message)); }

        /// <summary>An entity as a kept name or its handle, optionally followed by the picked point.</summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            string line = Ask(options);
            if (string.IsNullOrEmpty(line)) return new PromptEntityResult(Empty(line, options), ObjectId.Null, new Point3d());
            string[] parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            ObjectId id = Entity(parts[0]);
            if (id.IsNull) return new PromptEntityResult(PromptStatus.Error, id, new Point3d());
            double[] n = parts.Length > 1 ? Numbers(parts[1]) : null;
            // When no point is typed, this stub uses the minimum corner of the entity's extents as
            // the picked point. In the host, the picked point is where the user clicked.
            Point3d picked = n != null && n.Length == 3 ? new Point3d(n[0], n[1], n[2]) : ((Entity)id.Object).GeometricExtents.MinPoint;
            return new PromptEntityResult(PromptStatus.OK, id, picked);
        }

        public PromptEntityResult GetEntity(string message) { return GetEntity(new PromptEntityOptions(message)); }

        private ObjectId Entity(string word)
        {
            if (Evaluate(word) is ObjectId kept) return kept;
            if (long.TryParse(word, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long h))
            {
                try { return Document.Database.GetObjectId(false, new Handle(h), 0); }
                catch (Runtime.Exception) { }
            }
            return ObjectId.Null;
        }

        private PromptDoubleResult GetNumber(PromptOptions options, double factor)
        {
            string line = Ask(options);
            if (string.IsNullOrEmpty(line)) return new PromptDoubleResult(Empty(line, options), 0);
            double[] n = Numbers(line);
            if (n == null || n.Length != 1) return new PromptDoubleResult(PromptStatus.Error, 0);
            return new PromptDoubleResult(PromptStatus.OK, n[0] * factor);
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions options) { return GetNumber(options, 1); }

        public PromptDoubleResult GetDistance(PromptDistanceOptions options) { return GetNumber(options, 1); }

        /// <summary>An angle typed in degrees, returned in radians.</summary>
        public PromptDoubleResult GetAngle(PromptAngleOptions options) { return GetNumber(options, Math.PI / 180); }

        /// <summary>Entities as kept names or handles on one line, separated by spaces.</summary>
        public PromptSelectionResult GetSelection()
        {
            WriteMessage("Select objects: ");
            string line = ReadInput();
            Console.Out.WriteLine(line);
            if (string.IsNullOrWhiteSpace(line)) return new PromptSelectionResult(line == null ? PromptStatus.Cancel : PromptStatus.Error, null);
            return Selected(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Entity).Where(id => !id.IsNull).ToList());
        }

        /// <summary>The selection of the ids; none is an error.</summary>
        private static PromptSelectionResult Selected(List<ObjectId> ids)
        {
            return new PromptSelectionResult(ids.Count == 0 ? PromptStatus.Error : PromptStatus.OK, ids.Count == 0 ? null : new SelectionSet(ids));
        }

        /// <summary>The entities typed, as GetSelection() takes them, that pass the filter.</summary>
        public PromptSelectionResult GetSelection(SelectionFilter filter)
        {
            PromptSelectionResult all = GetSelection();
            if (all.Status != PromptStatus.OK) return all;
            return Selected(all.Value.GetObjectIds().Where(id => id.Object is Entity e && filter.Matches(e)).ToList());
        }
    }
}
