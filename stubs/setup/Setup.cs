// Stand-in for the installer (none can be had here): writes the registry values that the
// installer of the CAD host and of this suite would write, pointing at this checkout: the host's
// version, profile and location (the acad stand-in), GroupAppPath and the qBOM report folder (install/),
// and the updater's server address (the licence server stand-in on this machine).
// Run once after the build: mono stubs/setup/bin/Debug/net48/setup.exe (the checkout is the one
// it was built in, or the folder given as its argument).
using System;
using System.IO;
using Microsoft.Win32;

namespace SetupStandIn
{
    public static class Setup
    {
        public static int Main(string[] args)
        {
            string self = Path.GetDirectoryName(typeof(Setup).Assembly.Location);
            string root = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(self, "..", "..", "..", "..", ".."));
            string acad = Path.Combine(root, "stubs", "acad", "bin", "Debug", "net48");
            string install = Path.Combine(root, "install") + Path.DirectorySeparatorChar;
            const string host = "Software\\Autodesk\\AutoCAD\\R24.3";
            const string product = "ACAD-7101:409";

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(host))
                key.SetValue("CurVer", product);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(host + "\\" + product + "\\Profiles"))
                key.SetValue("", "<<Unnamed Profile>>");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(host + "\\" + product + "\\Profiles\\<<Unnamed Profile>>\\Variables"))
                if (key.GetValue("TRUSTEDPATHS") == null) key.SetValue("TRUSTEDPATHS", "");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Autodesk\\AutoCAD\\R24.3\\" + product))
                key.SetValue("AcadLocation", acad);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\Wow6432Node\\Evnoria Software B.V.\\EVNORIA.3D BIM\\12.3"))
                key.SetValue("GroupAppPath", install);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\WOW6432Node\\Evnoria Software B.V.\\TEKWOODS.3D BIM\\12.3"))
                key.SetValue("GroupAppPath", install);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Wow6432Node\\Evnoria Software B.V.\\EVNORIA.3D BIM\\12.3\\qBOM"))
                key.SetValue("Path", install);
            // The updater's stored server address (updsett.xml) names the licence server stand-in.
            string settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "updsett.xml");
            var settings = new Updater.UserSettings();
            if (File.Exists(settingsFile)) settings.ReadXml(settingsFile);
            if (settings.BasicSettings.Rows.Count == 0) settings.BasicSettings.AddBasicSettingsRow(settings.BasicSettings.NewBasicSettingsRow());
            settings.BasicSettings[0].Server = "http://127.0.0.1:" + LicenceServerStandIn.Server.DefaultPort + "/Updater/Klient/";
            settings.WriteXml(settingsFile);
            Console.WriteLine("CAD host: " + acad);
            Console.WriteLine("GroupAppPath: " + install);
            Console.WriteLine("Updater server: " + settings.BasicSettings[0].Server);
            return 0;
        }
    }
}
