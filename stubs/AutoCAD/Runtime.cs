// Stand-in for the CAD host's Autodesk.AutoCAD.Runtime API (the host cannot be had here):
// the Lisp type codes and the host's exception, as the plug-ins call them.
namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>The type codes of Lisp values in a ResultBuffer.</summary>
    public enum LispDataType
    {
        None = 5000,
        Double = 5001,
        Point2d = 5002,
        Int16 = 5003,
        Angle = 5004,
        Text = 5005,
        ObjectId = 5006,
        SelectionSet = 5007,
        Orientation = 5008,
        Point3d = 5009,
        Int32 = 5010,
        Void = 5014,
        ListBegin = 5016,
        ListEnd = 5017,
        DottedPair = 5018,
        Nil = 5019,
        DxfCode = 5020,
        T_atom = 5021
    }

    public enum ErrorStatus
    {
        OK = 0,
        KeyNotFound,
        DuplicateKey,
        InvalidInput,
        WasErased,
        NotOpenForWrite,
        NullObjectId
    }

    /// <summary>The host's error: its message is the status name with an "e" before it.</summary>
    public class Exception : System.Exception
    {
        public Exception(ErrorStatus status) : base("e" + status) { ErrorStatus = status; }

        public ErrorStatus ErrorStatus { get; }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>Names the class of an assembly's commands; the acad stand-in finds them in every public class.</summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public class CommandClassAttribute : System.Attribute
    {
        public CommandClassAttribute(System.Type type) { Type = type; }

        public System.Type Type { get; }
    }

    /// <summary>Marks a method as a command; the acad stand-in runs it when its name is typed.</summary>
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public class CommandMethodAttribute : System.Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }

        public string GlobalName { get; }
    }

    /// <summary>Marks a method as a Lisp function; the acad stand-in calls it as (Name arg …).</summary>
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public class LispFunctionAttribute : System.Attribute
    {
        public LispFunctionAttribute(string globalName) { GlobalName = globalName; }
        public LispFunctionAttribute(string globalName, string localizedNameId) : this(globalName) { }

        public string GlobalName { get; }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>The progress bar of the host's status line: here its steps are counted and the text goes to standard output.</summary>
    public class ProgressMeter : System.IDisposable
    {
        private int limit, done;

        public void SetLimit(int max) { limit = max; }

        public void Start(string displayString)
        {
            done = 0;
            System.Console.Out.WriteLine(displayString);
        }

        public void MeterProgress() { done++; }

        public void Stop() { System.Console.Out.WriteLine("Done " + done + " of " + limit + "."); }

        public void Dispose() { }
    }
}
