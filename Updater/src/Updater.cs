/*
 * Runs a licence check. CheckLicence first loads the stored user settings; on a first run, or when
 * no credentials are stored, it shows the login dialog. It then downloads the application list and
 * records each application and its modules in the user XML store. Only after that does it hand the
 * actual check to Activate.LicenceCheck, whose status text, expiry days, expiry message and module
 * list are copied here afterwards. Licence prohibitions raised by UserXml are forwarded through
 * the static LicenceProhibition event.
 */
using System.Collections.Generic;
using Share;
using System.Windows.Forms;

namespace Updater
{
    public class Updater : Activate.ILicenceCheck
    {
        public delegate void dlgLicenceProhibition(string Message);
        /// <summary>
        /// Static, so every handler sees prohibitions from all Updater instances. With no handler
        /// attached, UserXml_LicenceProhibition turns the message into a LicenceException instead.
        /// </summary>
        public static event dlgLicenceProhibition LicenceProhibition;

        /// <summary>
        /// Created on the first CheckLicence call and reused by later calls on the same instance.
        /// </summary>
        Activate.LicenceCheck checker;

        int _expireDays;
        /// <summary>
        /// Amount of days the licence is valid. If licence expired, this value equals to 0
        /// </summary>
        public int ExpireDays
        {
            get { return _expireDays; }
        }

        string _expireMsg;

        /// <summary>
        /// Expire message
        /// </summary>
        public string ExpireMsg
        {
            get { return _expireMsg; }
        }

        string _statusMsg;
        /// <summary>
        /// Customer status text
        /// </summary>
        public string StatusMsg
        {
            get { return _statusMsg; }
        }

        List<string> _modules;
        public List<string> AppModules
        {
            get { return _modules; }
        }


        public string UserName
        {
            get { return UserRegistry.Values.UserName; }
        }

        /// <summary>
        /// Updater class constructor
        /// </summary>
        public Updater()
        {
            // UserXml.LicenceProhibition is subscribed once per constructed Updater and never
            // unsubscribed, so with two instances the forwarder runs twice per prohibition.
            UserXml.LicenceProhibition += new UserXml.dlgLicenceProhibition(UserXml_LicenceProhibition);
        }

        /// <summary>
        /// Method for deactiveting licence on PC where it is running. Not used yet
        /// </summary>
        /// <param name="AppKey">Aplication key</param>
        /// <returns></returns>
        public int DeactivateLicence(string AppKey)
        {
            return 0;
        }

        /// <summary>
        /// Method for checking licence validity. It returns all errors, messages about errors, and remaining days, when licence will expire (for contract users)
        /// </summary>
        /// <param name="AppKoef">Application modified hash</param>
        /// <param name="AppKey">Aplication Key</param>
        /// <returns></returns>
        public int CheckLicence(string AppKoef, string AppKey)
        {

            ExternalProperties.TSFile = "tstest.dat";
            ExternalProperties.UpdKey = "UPDATE_KEY_PLACEHOLDER";

            UserRegistry.ReadValues();

            #region First run

            // A LicenceException raised inside, such as a forwarded prohibition with no listener,
            // abandons the rest of the first-run setup but still lets the licence check below run.
            // Other exceptions, such as InstallException from AppXml, leave CheckLicence without
            // running the check.
            try
            {
                //first time or not first time registering 
                if (UserRegistry.Values.FirstRun || string.IsNullOrWhiteSpace(UserRegistry.Values.Pass) || string.IsNullOrWhiteSpace(UserRegistry.Values.UserName))
                {
                    UpdaterForm frm = new UpdaterForm();
                    // The form returns OK only after the server accepted the credentials and the
                    // form saved them. Closing it any other way skips the download and goes
                    // straight to the check.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // Saved a second time because the form's own save happened while FirstRun
                        // was still true.
                        UserRegistry.Values.FirstRun = false;
                        UserRegistry.SaveValues();

                        XmlRequest.GetXml("aplikace");
                        string test = XmlRequest.XmlText;

                        if (!string.IsNullOrWhiteSpace(test))
                        {
                            AppXml xml = new AppXml(test);
                            // Only status 0 stores the list; any other status, or an empty reply,
                            // leaves the user XML untouched.
                            if (xml.Status == 0)
                            {
                                UserXml.LoadXml();

                                foreach (AppXml.AppNode app in xml.Applications)
                                {
                                    UserXml.UserAppXml ua = new UserXml.UserAppXml(1);

                                    ua.AppKey = app.AppKey;
                                    ua.AppName = app.AppName;
                                    ua.AppVersionName = app.AppVersionName;
                                    ua.ID = app.Id;
                                    ua.Major = app.Major;
                                    ua.Minor = app.Minor;

                                    // Only id, name, version id, version name, release date and
                                    // revision are copied. Descriptions, change log and the
                                    // remaining module fields are not stored.
                                    foreach (AppXml.ModuleNode module in app.Modules)
                                    {
                                        UserXml.ModuleXml mo = new UserXml.ModuleXml();
                                        mo.ID = module.Id;
                                        mo.Name = module.Name;
                                        mo.VersionID = module.VersionID;
                                        mo.VersionName = module.VersionName;
                                        mo.DateOfRelease = module.DateOfRelease;
                                        mo.Revision = module.Revision;
                                        
                                        ua.Modules.Add(mo);
                                    }

                                    UserXml.Applications.Add(ua);
                                }

                                UserXml.SaveXml();
                            }
                        }
                    }
                }
            }
            catch (Activate.LicenceException)
            {
            }

            #endregion



            if (checker == null)
            {
                checker = new Activate.LicenceCheck();
            }
            // The return code comes straight from LicenceCheck. The four properties are updated
            // only after it returns, so if it throws they keep the previous check's values.
            int ret = checker.CheckLicence(AppKoef, AppKey);
            _statusMsg = checker.StatusMsg;
            _expireDays = checker.ExpireDays;
            _expireMsg = checker.ExpireMsg;
            _modules = checker.AppModules;

            return ret;
        }

        void UserXml_LicenceProhibition(string Message)
        {
            try
            {
                // Invoke on the event throws NullReferenceException when nothing is subscribed.
                // That, and any exception a handler throws, is caught and rethrown as
                // LicenceException carrying the same message.
                LicenceProhibition.Invoke(Message);
            }
            catch
            {
                throw new Activate.LicenceException(Message);
            }
        }
    }
}
