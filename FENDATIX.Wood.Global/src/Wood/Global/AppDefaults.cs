/*
 * Reads the installation folder from a registry setting and derives two form folders from it,
 * storing each in a static property. SetDefaults must return true before these properties are
 * relied on; until they are assigned they stay null.
 */
using System.IO;

namespace FENDATIX.Wood.Global
{
    public static class AppDefaults
    {
        private const string _cCompany = "Evnoria Software B.V.";
        private const string _cSWName = "EVNORIA.3D BIM";
        private const string _cSWVersion = "12.3";
        private static string _sWAP = null;

        public static string InstalationPath { get; private set; }
        public static string RegistryPath { get; private set; }
        public static string WoodDtaPath { get; private set; }
        public static string FormDVXPathForWOOD { get; private set; } // to wood (NET forms)
        public static string FormDVXPath { get; private set; }

        /// <summary>
        /// Метод устанавливает всё необходимое для запуска
        /// </summary>
        public static bool SetDefaults()
        {
            RegistryPath = @"SOFTWARE\WOW6432Node\Evnoria Software B.V.\TEKWOODS.3D BIM\12.3";
            // GroupAppPath is read through modRegistry.getRegSettingLocal with an empty default.
            // An empty or nonexistent folder makes SetDefaults return false.
            InstalationPath = modRegistry.getRegSettingLocal("", "GroupAppPath", "");
            if (!Directory.Exists(InstalationPath))
                return false;
            // Subfolders are appended by plain concatenation, so InstalationPath must end with a
            // separator. At each failed check the method stops, and the properties after it stay
            // unassigned.
            FormDVXPathForWOOD = InstalationPath + @"net\";
            if (!Directory.Exists(FormDVXPathForWOOD))
                return false;
            FormDVXPath = InstalationPath + @"apps\flexiroof\dlg\";
            if (!Directory.Exists(FormDVXPath))
                return false;

            return true;
        }
    }
}
