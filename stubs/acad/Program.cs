// Stand-in for the CAD host program (the host cannot be had here): its start. The Loader
// starts it by a path with a backslash before "acad.exe", which Mono opens (MONO_IOMAP=all) but
// does not take as its folder, so the assemblies beside it are found here.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AcadStandIn
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            return Run(args, folder);
        }

        /// <summary>Apart from Main, so that the host's types load only once the folder is known.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Run(string[] args, string folder)
        {
            return Host.Main(args, folder);
        }
    }
}
