using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace FENDATIX.Tests
{
    public class LoaderTests
    {
        internal static string Root()
        {
            string dir = Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir, "FENDATIX.slnx"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private static string Mono(string exe, string args, string input)
        {
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(start))
            {
                p.StandardInput.Write(input);
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void TheLoaderTrustsTheInstallFolderAndStartsTheHost()
        {
            string root = Root();
            Mono(Path.Combine(root, "stubs", "setup", "bin", "Debug", "net48", "setup.exe"), "\"" + root + "\"", "");

            string output = Mono(Path.Combine(root, "FENDATIX.Wood.Loader", "bin", "Debug", "net48", "Loader.exe"), "/b none",
                "(setq b1 (T_Make nil '((0 0 0) 0) '((1500 0 0) 0) '(0.5 0.5)))\n(T_Get b1 \"LENGTH\")\n");

            Assert.Contains("Command: (T_Get b1 \"LENGTH\")\n1500.0", output);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD\\R24.3\\ACAD-7101:409\\Profiles\\<<Unnamed Profile>>\\Variables"))
                Assert.Contains(Path.Combine(root, "install") + "/...", (string)key.GetValue("TRUSTEDPATHS"));
        }
    }
}
