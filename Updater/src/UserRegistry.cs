/*
 * Keeps the user's updater settings in updsett.xml inside the application data folder, through a
 * UserSettings data set. ReadValues fills the static Values from the first settings row, and
 * SaveValues writes six of its fields back, encrypting the password with AES on save and
 * decrypting it on read. Both go through LoadDB, which creates a default file when none can be
 * read. Failures are logged rather than thrown.
 */
using System;
using Share;

namespace Updater
{
    internal static class UserRegistry
    {
        public struct RegistryValues
        {

            public string Server;
            public string UserName;
            public string Pass;
            public bool RememberPass;

            public int UpdatesPeriod;

            public int Updates;
            public string UpdatesUri;
            public string ContactEmail;
            public bool RequireSend;

            public string UserData_Name;
            public string UserData_Surname;
            public string UserData_Company;
            public string UserData_Street;
            public string UserData_City;
            public string UserData_ZIP;

            public string UserData_Email;
            public string UserData_Phone;

            public string LicenseServerAddress;
            public bool UseLicenseServer;

            public bool FirstRun;

            public string LLTest;
        }

        /// <summary>
        /// A public field, not a property, so UserRegistry.Values.UserName = x changes the shared
        /// struct itself. Fields other than the six persisted ones are never loaded or saved here.
        /// </summary>
        public static RegistryValues Values = new RegistryValues();
        private static string XMLNAME = "updsett.xml";



        public static void LoadDB(UserSettings us)
        {


            string catalog = ExternalProperties.GetAppDataFolder();
            string fullFilename = catalog + "\\" + XMLNAME;

            // Any read failure, including a missing file or folder, adds one default row and
            // writes the file out. If that write fails too, the exception reaches the caller.
            try
            {
                us.ReadXml(fullFilename);
            }
            catch (System.Exception)
            {
                us.BasicSettings.AddBasicSettingsRow(us.BasicSettings.NewBasicSettingsRow());
                us.BasicSettings.AcceptChanges();
                us.AcceptChanges();


                us.WriteXml(fullFilename);
            }
        }

        public static void SaveDB(UserSettings us)
        {

            string catalog = ExternalProperties.GetAppDataFolder();
            string fullFilename = catalog + "\\" + XMLNAME;

            try
            {
                us.WriteXml(fullFilename);
            }
            catch (System.Exception)
            {
            }
        }


        public static void SaveValues()
        {

            try
            {
                

                UserSettings settings = new UserSettings();
                LoadDB(settings);

                // Looks up the row with ID 0. If there is none, row is null and the assignments
                // below throw, which the catch logs.
                UserSettings.BasicSettingsRow row = settings.BasicSettings.FindByID(0);

                // Booleans are stored as -1 for true and 0 for false, and ReadValues treats only
                // -1 as true.
                row.FirstRun = Values.FirstRun ? -1 : 0;
                row.LLTest = Values.LLTest;
                row.Pass = AES.EnCrypt(Values.Pass);
                row.RememberPass = Values.RememberPass ? -1 : 0;
                row.Server = Values.Server;                
                row.UserName = Values.UserName;



                row.AcceptChanges();

                SaveDB(settings);
            }
            catch (Exception e)
            {
                Log.MsgLog.Log(Messages.CANT_WRITE_REGISTRY + e.Message);
            }
        }

        public static void ReadValues()
        {

            UserSettings settings = new UserSettings();

            try
            {
                

                LoadDB(settings);
                // If any step throws, the fields assigned before it keep their new values and the
                // rest keep their old ones.
                Values.FirstRun = (settings.BasicSettings[0].FirstRun == -1);
                Values.LLTest = settings.BasicSettings[0].LLTest;
                Values.Pass = AES.DeCrypt(settings.BasicSettings[0].Pass);
                Values.RememberPass = (settings.BasicSettings[0].RememberPass == -1);
                Values.Server = settings.BasicSettings[0].Server;
                Values.UserName = settings.BasicSettings[0].UserName;
            }
            catch (Exception e)
            {
                Log.MsgLog.Log(Messages.CANT_READ_REGISTRY + e.Message);
            }
        }

     
    }
}
