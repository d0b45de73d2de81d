// Stand-in for the CAD host's .NET API: the acad stand-in reaches the editor's input hooks.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("acad")]
