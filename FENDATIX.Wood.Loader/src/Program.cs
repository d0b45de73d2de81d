using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace FENDATIX.Wood.Loader
{
    class Program
    {
        const string ACADVer = "R24.3";
        const string ACACode = "7104";
        const string ACADCode = "7101";

        static void Main(string[] args)
        {
            try
            {
                string[] versions = Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD\\" + ACADVer + "\\").GetSubKeyNames();
                string CorrectACADKey = null;
                string ExePath;

                // Gaat niet alleen om ACAD2024 maar mbt tot de ACA speciale key ook om ACA2024 zoeken
                // ACAD-7104:409
                // ACADLocale-409:0409
                // ACAD-7104:804
                // ACADLocale-804:0804
                // Localized:LocaleId:2067
                // Localized:PUBLIC:LocaleId:2067
                // AutoCAD Architecture 2024Localized Public:LocaleId:2067
                // ACAD-7101:409
                // Localized:LocaleId:1033
                // Localized:PUBLIC:LocaleId:1033
                // AutoCAD Mechanical 2024Localized Public:LocaleId:1033
                
                // R24.3-Mech
                // ACAD-7101:409
                foreach (string version in versions)
				{
                    // Matches any subkey containing the code, so several matches leave the last
                    // one in enumeration order; a key for another product whose name merely
                    // contains these digits would also match.
                    if (version.Contains(ACACode))
					{
                        CorrectACADKey = version;
					}
				}

                // We vinden het speciale ACA2024 of ACA2023 genoemd door FENDATIX
                // en dus zoeken we de speciale key op die hoort bij deze toepassing
                if (CorrectACADKey != null)
				{
                    // This reads from LocalMachine although the subkey names came from
                    // CurrentUser; if the machine lacks the same key, the null result throws and
                    // the outer catch reports it, so nothing is started.
                    ExePath = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\AutoCAD\\" + ACADVer + "\\" + CorrectACADKey).GetValue("AcadLocation").ToString();
				}
                else
				{
                    // We vinden het normale ACAD2024 genoemd door Autodesk en we doen het dus op de old way
                    string curVer = Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD\\" + ACADVer).GetValue("CurVer").ToString();
                    ExePath = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\AutoCAD\\" + ACADVer + "\\" + curVer).GetValue("AcadLocation").ToString();
                }

                try
                {
                    string curVer = CorrectACADKey ?? Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD\\" + ACADVer).GetValue("CurVer").ToString();
                    // The profile is looked up under the special key when one was picked above,
                    // otherwise under CurVer, so the trusted path goes to the profile of the
                    // product that is launched.
                    RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD\\" + ACADVer + "\\").OpenSubKey(curVer).OpenSubKey("Profiles");
                    // The default value of Profiles names the active profile.
                    string activeProfile = key.GetValue(null).ToString();
                    RegistryKey pathKey = key.OpenSubKey(activeProfile, true).OpenSubKey("Variables", true);
                    string trustedPaths = pathKey.GetValue("TRUSTEDPATHS").ToString();
                    string path = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\Evnoria Software B.V.\\EVNORIA.3D BIM\\12.3").GetValue("GroupAppPath").ToString();
                    // This is a plain substring test, so a longer folder that contains this path
                    // counts as already trusted and nothing is appended.
                    if (!trustedPaths.Contains(path))
                    {
                        // The path is added both with "..." and with "..", each separated by ";",
                        // and no ";" is placed in front when the list is empty.
                        if (trustedPaths == "")
                            trustedPaths = path + "...;" + path + "..";
                        else
                            trustedPaths = trustedPaths + ";" + path + "...;" + path + "..";

                        pathKey.SetValue("TRUSTEDPATHS", trustedPaths);
                    }
                }
                catch (Exception)
                {
                    // A failure here only shows a warning; the launch still goes ahead.
                    MessageBox.Show("Error:Trusted locations folders were not added", "EVNORIA 3D.BIM Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                ProcessStartInfo startinfo = new ProcessStartInfo();
                startinfo.CreateNoWindow = true;
                startinfo.FileName = ExePath + "\\acad.exe";
                startinfo.Arguments = "/nologo ";

                // Open Arch Desktop Database
                // Only for Arch!!!
                if (CorrectACADKey != null)
                    startinfo.Arguments += " /ld \"" + ExePath + "\\" + "AecBase67.dbx\"";

                foreach (string arg in args)
                {
                    // Arguments is never empty at this point, so every passed argument gets a
                    // leading space; an argument containing spaces is quoted.
                    if (!startinfo.Arguments.Equals(""))
                        startinfo.Arguments += " ";
                    startinfo.Arguments += arg.Contains(" ") ? "\"" + arg + "\"" : arg;
                }
                // The launched program inherits this loader's working directory, not the CAD
                // folder.
                startinfo.WorkingDirectory = Directory.GetCurrentDirectory();
                Process.Start(startinfo);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
