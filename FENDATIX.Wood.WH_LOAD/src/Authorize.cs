/*
 * Runs the application's startup licence check through the Updater library with a fixed key pair.
 * On success it publishes the check id, days left, comma-joined module list and user name in
 * static fields for the rest of the program. A failed check, or a prohibition notice raised by the
 * library, shows the message and exits the application. It also offers deactivation for the same
 * key.
 */
using System.Windows.Forms;

namespace FENDATIX.Wood.WH_LOAD
{
    public static class Authorize
    {

        private const string APP_KEY = "EVNORIA.3DBIM_12-3";
        private const string APP_KOEF = "8.7153";

        public static string CheckId;
        public static string ExpireDays;
        public static string Modules;
        public static string UserName;

        private static bool licenceManipulation = false;
        private static string licenceMsg = "";


        public static string CheckLicence()
        {

            Updater.Updater lc = new Updater.Updater();

            // The handler's flag is static and never reset, so a single notice makes this call and
            // every later call fail, even with a positive result.
            Updater.Updater.LicenceProhibition += new Updater.Updater.dlgLicenceProhibition(Lc_LicenceProhibition);

            int r = lc.CheckLicence(APP_KOEF, APP_KEY);
            if (r <= 0 || licenceManipulation)
            {
                MessageBox.Show(licenceManipulation ? licenceMsg : lc.StatusMsg, "Updater", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return "";
            }
            else
            {
                CheckId = r.ToString();
                ExpireDays = lc.ExpireDays.ToString();
                // Modules is only assigned inside this loop, so with no modules it keeps its
                // earlier value.
                for (int i = 0; i < lc.AppModules.Count; i++)
                {
                    if (i == 0)
                        Modules = lc.AppModules[i];
                    else
                        Modules = Modules + "," + lc.AppModules[i];
                }

                UserName = lc.UserName;
                return r.ToString();
            }

        }

        public static string[] GetModules()
        {
            return null;
        }


        public static void DeactivateLicence()
        {
            Updater.Activate.LicenceCheck lck = new Updater.Activate.LicenceCheck();
            lck.DeactivateLicence(APP_KEY);
        }

        static void Lc_LicenceProhibition(string Message)
        {
            licenceManipulation = true;
            licenceMsg = Message;
        }

    }
}
