/*
 * Verifies and refreshes per-computer application licences held in the user's XML store, talking
 * to the licence server through XmlRequestReentrant for activation and deactivation. CheckLicence
 * is the main entry point. It finds the application by key, starts a background CheckNewLicence
 * refresh when needed, and activates when no hash is stored. It then has check() compare the hash
 * with a computer ID built from the system volume serial and the BIOS serial. The coefficient,
 * hash, messages and module list are kept in instance fields, so the properties reflect the most
 * recent CheckLicence call. The TS helpers keep an encrypted value in a file whose timestamps are
 * copied from kernel32.dll.
 */
namespace Updater.Activate
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using global::Updater;
    using global::Updater.Activate;

    public sealed class LicenceCheck : ILicenceCheck
    {
        /// <summary>
        /// File name of the TS file; GetTSPath joins it to a folder.
        /// </summary>
        private string TS_FILE = ExternalProperties.TSFile;
        private string _licenceHash;
        /// <summary>
        /// Coefficient string normalised by CheckLicence. GetSerialNum parses it, so it must be set
        /// before check() or generate() run.
        /// </summary>
        private string _koef;
        private string _unlockKey;
        private string _expireMsg;
        private string _statusMsg;
        private int _expireDays;
        private List<string> _modules;
        /// <summary>
        /// Application handed to the background CheckNewLicence thread; CheckLicence assigns it
        /// just before starting the thread.
        /// </summary>
        private UserXml.UserAppXml app; //for new licencing

        // Public methods 

        /// <summary>
        /// Deactivates licence for user and application
        /// </summary>
        /// <returns>Status integer, 1 - success, 0 - fail (and output field)</returns>
        /// <exception cref="LicenceException">Throws on invalid write to file.</exception>
        public int DeactivateLicence(string AppKey)
        {
            // Only Share.InstallException is caught here; other exceptions reach the caller,
            // including the one thrown when the key matches no application.
            try
            {
                // Initialize security key
                ExternalProperties.UpdKey = "UPD_KEY_PLACEHOLDER";
                // Load registry
                UserRegistry.ReadValues();
                // Set user
                XmlRequest.UserName = UserRegistry.Values.UserName;
                // The static XmlRequest credentials are refreshed from the registry, and
                // CheckNewLicence reads them back afterwards.
                XmlRequest.Password = UserRegistry.Values.Pass;
                XmlRequest.ServerAdress = UserRegistry.Values.Server;
                // Build
                XmlRequestReentrant request = new XmlRequestReentrant()
                { Password = XmlRequest.Password, ServerAdress = XmlRequest.ServerAdress, UserName = XmlRequest.UserName };
                UserXml.LoadXml();
                UserXml.UserAppXml app = UserXml.GetApplicationByKey(AppKey);
                // The server identifies the licence by application ID plus the same computer ID
                // that check() validates against.
                request.GetXml("deaktivace", "appid=" + app.ID + "&computerid=" + LicenceCheck.GetID());
                DeActivateXML serverResponse = new DeActivateXML(request.XmlText);	    // response string with status
                // Status 0 means success. Any other status leaves the stored hash untouched and
                // returns 0.
                if (serverResponse.StatusId == 0)
                {
                    app.LicenceHash = "";
                    // The hash is also cleared on the entry found by ID, so the value written by
                    // SaveXml is empty whichever instance the store holds.
                    UserXml.GetApplicationByID(app.ID).LicenceHash = "";
                    UserXml.SaveXml();
                    Log.AppLog.Log(Share.Messages.DEACTIVATING_APPLICATION_LOG, app.AppName);
                    return 1;
                }
                return 0;
            }
            catch (Share.InstallException e)
            {
                Log.MsgLog.Log(Share.Messages.DEACTIVATE_ERROR_LOG, e.Message);
                Log.AppLog.Log(Share.Messages.DEACTIVATE_ERROR_LOG, e.Message);
                return 0;
            }
        }


        /// <summary>
        /// Checks integrity of licence for user, application and this computer.
        /// </summary>
        /// <param name="AppKoef">Application Key, that binds computer id to hash</param>
        /// <param name="AppKey">Unique guid key for application packege.</param>
        /// <returns>Integer >0 succesful login, 0 don't have licence, <0 probably is waiting as floating.</returns>		
        public int CheckLicence(string AppKoef, string AppKey)
        {
            string Out_FloatingLicenceHash = "";
            bool Out_IsFloatingLicence = false;
            // The store is loaded and immediately saved before any lookup.
            UserXml.LoadXml();
            UserXml.SaveXml();
            // replace , to . in koef
            string dec = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Both '.' and ',' become the current culture's decimal separator so double.Parse in
            // GetSerialNum succeeds; for example "1.5" becomes "1,5" under a comma culture.
            AppKoef = AppKoef.Replace(".", dec);
            AppKoef = AppKoef.Replace(",", dec);
            _koef = AppKoef;
            UserXml.UserAppXml app = UserXml.GetApplicationByKey(AppKey);

            // An unknown key triggers one refresh of the application list with registry
            // credentials before giving up.
            if (app == null)
            {
                XmlRequest.UserName = UserRegistry.Values.UserName;
                XmlRequest.Password = UserRegistry.Values.Pass;
                XmlRequest.ServerAdress = UserRegistry.Values.Server;
                UserXml.RenewApps();
                app = UserXml.GetApplicationByKey(AppKey);
            }

            if (app == null)
            {
                _statusMsg = Share.Messages.YOU_DONT_HAVE_THESE_APPLICATION;
                // -4 means the user has no application with this key.
                return -4;
            }

            // A new module list is built on every call that finds the application.
            _modules = new List<string>();
            foreach (UserXml.ModuleXml module in app.Modules)
            {
                _modules.Add(module.Name);
            }

            try
            {
                _licenceHash = app.LicenceHash;
                int Out_Status = 0;
                XmlRequest.UserName = UserRegistry.Values.UserName;
                XmlRequest.Password = UserRegistry.Values.Pass;
                XmlRequest.ServerAdress = UserRegistry.Values.Server;

                // Expired Application Check.
                bool app_expired = false;
                // Expiry is evaluated only when a real hash is stored; empty, null and the text
                // "null" all mean no hash.
                if (_licenceHash != "" && _licenceHash != null && _licenceHash != "null")
                {
                    int expire;
                    bool warning;
                    // ExpiredApp returns true for any licence with an expiry date, not only one
                    // already past it, so every time-limited licence triggers a refresh below.
                    app_expired = ExpiredApp(_licenceHash, out expire, out warning);
                }

                // Validity Check
                int llTest;
                // LLTest holds the seconds from a fixed reference date to the last successful
                // refresh; missing or first run counts as never refreshed.
                if (UserRegistry.Values.LLTest == null || UserRegistry.Values.FirstRun)
                {
                    llTest = 0;
                }
                else
                {
                    llTest = Int32.Parse(UserRegistry.Values.LLTest);
                }
                // Seconds elapsed from the same reference date that CheckNewLicence uses when
                // writing LLTest.
                int diff = (int)Math.Round(DateTime.Now.Subtract(new DateTime(2013, 11, 15)).TotalSeconds, 0);
                if (app_expired)
                {
                    // The refresh runs in the background, so this call keeps checking the hash it
                    // already has; a new hash affects later calls.
                    Thread thr = new Thread(CheckNewLicence);
                    this.app = app;
                    thr.IsBackground = true;
                    thr.Start();
                }
                else if (diff - llTest > 86400 || llTest == 0)
                {
                    Thread thr = new Thread(CheckNewLicence);
                    this.app = app;
                    thr.IsBackground = true;
                    thr.Start();
                }

                if (_licenceHash == "" || _licenceHash == null || _licenceHash == "null")	// we dont have it, so activate and download
                {
                    try
                    {
                        XmlRequestReentrant request = new XmlRequestReentrant()
                        { Password = XmlRequest.Password, ServerAdress = XmlRequest.ServerAdress, UserName = XmlRequest.UserName };
                        // Activation sends the same appid and computerid pair used by
                        // deactivation.
                        request.GetXml("aktivace", "appid=" + app.ID + "&computerid=" + GetID());
                        ActivateXML serverResponse = new ActivateXML(request.XmlText);	    // licencehash + status string
                        _statusMsg = serverResponse.Status;
                        Out_Status = serverResponse.StatusId;
                        if (!serverResponse.Floating)
                        {
                            Log.AppLog.Log(Share.Messages.ACTIVATE_APPLICATION_LOG, Out_Status, _statusMsg, app.AppName);
                            // A fixed licence is stored on the application entry and persisted by
                            // the SaveXml below.
                            app.LicenceHash = serverResponse.LicenceHash;
                        }
                        else
                        {
                            // A floating hash is only kept locally for this call and is never
                            // written to the application entry.
                            Out_FloatingLicenceHash = serverResponse.LicenceHash; // string temp hash for floating
                            app.LastFloatingTime = DateTime.Now; // "safe-exit" control
                        }
                        Out_IsFloatingLicence = serverResponse.Floating;	// flag if server found floating licence for this computer
                        UserXml.SaveXml();
                    }
                    catch (Share.InstallException e)	// licence not found on server
                    {
                        // A failed activation with no stored hash returns 0 unless the licence was
                        // time-limited; otherwise flow continues to validate what is stored.
                        if (_licenceHash == "" || _licenceHash == null || _licenceHash == "null")
                        {
                            if (!app_expired)		// Dont stop here if expired app and cant connect
                            {
                                _statusMsg = e.Message;
                                Log.AppLog.Log(Share.Messages.ACTIVATE_APPLICATION_LOG_2, app.AppName, _statusMsg);
                                Log.MsgLog.Log(Share.Messages.ACTIVATE_APPLICATION_LOG_2, app.AppName, _statusMsg);
                                return 0;
                            }
                        }
                        // else we should have licencehash and we try to check it.
                    }
                }
                if (Out_IsFloatingLicence == false)
                {
                    _licenceHash = app.LicenceHash;
                }
                else
                {
                    _licenceHash = Out_FloatingLicenceHash;
                }
                // Any non-zero server status from activation ends the check with 0.
                if (Out_Status != 0) return 0;	// we have error flow, so exit.
                // Licence integrity check!
                if (_licenceHash == "null" || _licenceHash.Length < 41)
                {
                    _statusMsg = Share.Messages.LICENCE_HAS_BAD_FORMAT;
                    return -8;
                }
                // check() sets _expireMsg, _expireDays and possibly _statusMsg as side effects
                // that the lines below and the properties rely on.
                bool result = check();
                if (_expireMsg == Share.Messages.APPLICATION_EXPIRED)
                {
                    // -9 is returned when check() reported the licence as expired.
                    return -9;
                }
                if (result)
                {
                    // Success returns the numeric computer ID, negated for a floating licence; an
                    // ID of "002650" gives 2650 or -2650.
                    if (Out_IsFloatingLicence) return -int.Parse(GetID());
                    return int.Parse(GetID());
                }
            }
            catch (LicenceException e)
            {
                // A licence error clears the stored hash and saves it, so the next call starts a
                // fresh activation, then rethrows.
                app.LicenceHash = "";
                UserXml.SaveXml();
                throw e;
            }
            return 0;
        }

        /// <summary>
        /// Days left when inside the warning window, otherwise 0; set by check().
        /// </summary>
        public int ExpireDays
        {
            get { return _expireDays; }
        }

        public string ExpireMsg
        {
            get { return _expireMsg; }
        }

        public string StatusMsg
        {
            get { return _statusMsg; }
        }

        /// <summary>
        /// Names of the application's modules, or null if no CheckLicence call has reached the
        /// module step.
        /// </summary>
        public List<string> AppModules
        {
            get { return _modules; }
        }

        // TS - file in Application data contains one way hash that use to prevent cheating date of licence expire.
        // (changing system date)
        internal string GetTSPath()
        {
            // A 64-bit process (8-byte pointers) uses the app-data file if it exists, else a
            // SysWOW64 path; a 32-bit process always uses app-data.
            if (IntPtr.Size == 8)
            {
                String tsStatic = ExternalProperties.GetAppDataFolder() + "\\" + TS_FILE;
                if (File.Exists(tsStatic))
                    return ExternalProperties.GetAppDataFolder() + "\\" + TS_FILE;
                return "c:\\Windows\\SysWOW64\\" + TS_FILE;
            }
            else
                return ExternalProperties.GetAppDataFolder() + "\\" + TS_FILE;
        }

        internal void SaveTS(string uuid)
        {
            // The value is encrypted before it reaches the disk, and GetTSUuid decrypts it on
            // read.
            string tsuuid = AES.EnCrypt(uuid);
            try
            {
                String fileName = GetTSPath();
                // Writes UTF-16 big-endian with a byte-order mark, overwriting any existing file.
                using (StreamWriter file = new StreamWriter(fileName, false, new UnicodeEncoding(true,true)))
                {
                    file.Write(tsuuid);
                }
                // All three file timestamps are set to the creation time of kernel32.dll.
                DateTime kernelDateT = GetKernelDate();
                Directory.SetCreationTime(fileName, kernelDateT);
                Directory.SetLastAccessTime(fileName, kernelDateT);
                Directory.SetLastWriteTime(fileName, kernelDateT);
            }
            catch
            {
                // Any failure while writing or setting times surfaces as a LicenceException.
                throw new LicenceException("Cannot save TS");
            }
        }

        private DateTime GetKernelDate()
        {
            // Creation time of kernel32.dll in the system folder, used as the TS file's
            // timestamps.
            return System.IO.File.GetCreationTime(Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\" + "kernel32.dll");
        }

        internal string GetTSUuid()
        {
            string tsuuid;
            try
            {
                using (FileStream stream = new FileStream(GetTSPath(), FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The reader's default is UTF-8, but byte-order-mark detection picks the
                    // UTF-16 big-endian encoding written by SaveTS; only the first line is
                    // decrypted.
                    tsuuid = AES.DeCrypt((new StreamReader(stream, Encoding.UTF8, true)).ReadLine());
                }
            }
            catch
            {
                // A missing file, a read failure or a decryption error all become the same
                // LicenceException.
                throw new LicenceException("TS Not found.");
            }
            return tsuuid;
        }

        private static string GetVolumeSerial()
        {
            // The drive letter is the first character of the machine-level windir value.
            var w = GetWinDir().Substring(0, 1);
            UInt32 serNum = 0;
            UInt32 maxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            UInt32 VolFlags = 0;
            StringBuilder FSName = new StringBuilder(256); // File System Name

            // The return value is ignored; if the call fails, serNum stays 0 and "0" is returned.
            long vsn = GetVolumeInformation(w + @":\", VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);
            return Convert.ToString(serNum);
        }

        /// <summary>
        /// Weighted sum of the BIOS serial characters, each byte value multiplied by its 1-based
        /// position; "AB" gives 65*1 + 66*2 = 197.
        /// </summary>
        private static int GetBiosIDXOR()
        {
            char[] app = GetBiosID().ToCharArray();
            int sum = 0;
            for (int i = 0; i < app.Length; i++)
            {
                sum += (byte)app[i] * (i + 1);
            }

            return sum;
        }

        private static string GetBiosID()
        {
            string result = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_BIOS");

            // If WMI returns several BIOS objects, the last one's serial wins; none yields an
            // empty string.
            foreach (ManagementObject queryObj in searcher.Get())
            {
                result = queryObj.Properties["SerialNumber"].Value.ToString();
            }

            return result;
        }
        // *** PUBLIC COMPUTER ID

        /// <summary>
        /// Returns computer uniqe ID
        /// </summary>
        /// <returns></returns>
        internal static string GetID()
        {
            // The volume serial is cast to int, so large serials wrap negative, and then
            // XOR-combined with the BIOS sum.
            int XorBios = (int)long.Parse(GetVolumeSerial()) ^ GetBiosIDXOR();
            double v1, v2, v3, v4;
            // The four absolute terms add up to 2.65 times the magnitude, so the sign of XorBios
            // has no effect.
            v1 = Math.Abs(XorBios * 0.9);
            v2 = Math.Abs(XorBios * 0.5);
            v3 = Math.Abs(XorBios * -1d);
            v4 = Math.Abs(XorBios * 0.25);
            // The sum is formatted as a rounded integer with at least eight digits, and the last
            // six are kept; a magnitude of 1000 gives 2650, "00002650" and then "002650".
            string complete = (v1 + v2 + v3 + v4).ToString("00000000");
            return complete.Substring(complete.Length - 6);
        }

        /// <summary>
        /// Returns computer uniqe ID. (version 1)
        /// </summary>
        /// <returns></returns>
        internal static string GetID2()
        {
            // Same derivation as GetID but from the volume serial alone, without the BIOS
            // component.
            long lID = long.Parse(GetVolumeSerial());
            double v1, v2, v3, v4;
            v1 = Math.Abs(lID * 0.9);
            v2 = Math.Abs(lID * 0.5);
            v3 = Math.Abs(lID * -1d);
            v4 = Math.Abs(lID * 0.25);
            string complete = (v1 + v2 + v3 + v4).ToString("00000000");
            return complete.Substring(complete.Length - 6);
        }

        /// <summary>
        /// Checks validity of licence hash with this computer.
        /// </summary>
        /// <returns>True if licence is ok, else false.</returns>
        private bool check()
        {
            string ID = GetID();
            // An empty hash fails without setting any message.
            if (_licenceHash == "") return false;
            if (_licenceHash == "null" || _licenceHash.Length < 41)
            {
                _statusMsg = Share.Messages.LICENCE_HAS_BAD_FORMAT;
                return false;
            }
            Int64 intID, intExpireDate, intBaseDate, actualDateTime, intWarningDays, intComputerID;
            intID = Int64.Parse(ID);
            intBaseDate = timeDateToNum(new System.DateTime(1972, 6, 13));
            actualDateTime = timeDateToNum(System.DateTime.Now.Date);
            // Hash layout: characters 0-19 hold the computer ID, 20-29 the expiry in minutes since
            // the Unix epoch, 30-39 the warning window in the same units, and the rest the key
            // code.
            intComputerID = Int64.Parse(_licenceHash.Substring(0, 20));
            intExpireDate = Int64.Parse(_licenceHash.Substring(20, 10));
            intWarningDays = Int64.Parse(_licenceHash.Substring(30, 10));
            string suppliedKeyCode = _licenceHash.Substring(40);
            // The key code is rebuilt from this computer's ID and the hash's expiry, so both must
            // match for the licence to be valid.
            string keyCode = generate(intID, intExpireDate);
            if (intID == intComputerID && suppliedKeyCode == keyCode)
            {
                // An expiry equal to the base-date value means the licence never expires.
                if (intExpireDate == intBaseDate)
                {
                    _expireDays = 0;
                    return true;
                }
                // actualDateTime is today at midnight, so a licence stays valid through its expiry
                // day.
                if (actualDateTime <= intExpireDate)
                {
                    _expireDays = 0;
                    if (actualDateTime >= intExpireDate - intWarningDays)
                    {
                        // Days left round down plus one; an expiry 2880 minutes after midnight
                        // today gives 2 + 1 = 3 days.
                        _expireMsg = Share.Messages.APPLICATION_WILL_EXPIRE_IN + (((intExpireDate - actualDateTime) / 1440) + 1).ToString() + Share.Messages.DAYS;
                        _expireDays = (int)((intExpireDate - actualDateTime) / 1440) + 1;
                    }
                    return true;
                }
                else
                {
                    _expireMsg = Share.Messages.APPLICATION_EXPIRED;
                    _statusMsg = Share.Messages.APPLICATION_IS_NOT_ACTIVATED;
                }
            }
            // A computer ID or key code mismatch returns false without setting any message.
            return false;
        }

        /// <summary>
        /// Generates MD5 hash.
        /// </summary>
        /// <param name="compID">Computer id</param>
        /// <param name="expDate">Expired date</param>
        /// <returns></returns>
        private string generate(Int64 compID, Int64 expDate)
        {
            // The serial part is left-padded with zeros and cut to its last 20 characters.
            string code1 = "00000000000000000000" + GetSerialNum(compID.ToString());
            code1 = code1.Substring(code1.Length - 20);
            _unlockKey = code1;
            string code2 = "00000000000000000000" + expDate.ToString();
            code2 = code2.Substring(code2.Length - 10);
            string preCode = "00000000000000000000" + compID.ToString();
            // The input to md5.code is the 20-digit computer ID, the 10-digit expiry and the
            // 20-character serial part, in that order.
            return md5.code(preCode.Substring(preCode.Length - 20) + code2 + code1);
        }

        private string GetSerialNum(string preCode)
        {
            // The ID multiplied by the coefficient is formatted, stripped to digits and reversed;
            // ID 2650 with coefficient 1.5 gives 3975, which becomes "5793".
            double nump = double.Parse(preCode);
            nump = nump * double.Parse(_koef);
            return RevStr(FilterString(nump.ToString(), "0123456789"));
        }

        /// <summary>
        /// Returns the characters of s in reverse order.
        /// </summary>
        private string RevStr(string s)
        {
            string result = "";
            char[] arrChar = s.ToCharArray();
            for (int i = arrChar.Length - 1; i >= 0; i--)
            {
                result += arrChar[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// Keeps only characters of s that occur in charset, in their original order.
        /// </summary>
        private string FilterString(string s, string charset)
        {
            string result = "";
            for (int i = 0; i < s.Length; i++)
            {
                if (charset.IndexOf(s.Substring(i, 1)) > -1)
                {
                    result += s.Substring(i, 1);
                }
            }
            return result;
        }

        private static Int64 timeDateToNum(DateTime d)
        {
            // Whole minutes since the Unix epoch; one day after it gives 1440.
            return (Int64)(d - new DateTime(1970, 1, 1)).TotalMinutes;
        }

        [DllImport("kernel32.dll")]
        private extern static long GetVolumeInformation(
                          string PathName,
                          StringBuilder VolumeNameBuffer,
                          UInt32 VolumeNameSize,
                          ref UInt32 VolumeSerialNumber,
                          ref UInt32 MaximumComponentLength,
                          ref UInt32 FileSystemFlags,
                          StringBuilder FileSystemNameBuffer,
                          UInt32 FileSystemNameSize);

        private static string GetWinDir()
        {
            // Reads the machine-level windir variable and appends a backslash.
            return Environment.GetEnvironmentVariable("windir", EnvironmentVariableTarget.Machine) + "\\";
        }

        /// <summary>
        /// Returns false only for a never-expiring licence. Otherwise it returns true, with expire
        /// set to days left (0 once past) and warning set inside the warning window or after
        /// expiry.
        /// </summary>
        internal static bool ExpiredApp(string licencehash, out int expire, out bool warning)
        {
            Int64 intExpireDate, intWarningDays, intBaseDate, actualDateTime;
            intExpireDate = Int64.Parse(licencehash.Substring(20, 10));
            intWarningDays = Int64.Parse(licencehash.Substring(30, 10));
            intBaseDate = timeDateToNum(new System.DateTime(1972, 6, 13));
            actualDateTime = timeDateToNum(System.DateTime.Now.Date);
            warning = false;
            expire = 0;

            if (intExpireDate == intBaseDate)
            {
                return false;
            }
            else if (actualDateTime <= intExpireDate)
            {
                expire = (int)((intExpireDate - actualDateTime) / 1440) + 1;
                if (actualDateTime >= intExpireDate - intWarningDays)
                {
                    warning = true;
                }
            }
            else
            {
                expire = 0;
                warning = true;
            }
            return true;
        }

        /// <summary>
        /// Runs on the background thread started by CheckLicence and works on the shared app field.
        /// </summary>
        internal void CheckNewLicence()
        {
            try
            {
                XmlRequestReentrant request = new XmlRequestReentrant();
                request.Password = XmlRequest.Password;
                request.ServerAdress = XmlRequest.ServerAdress;
                // Without a server reply nothing changes, and the old licence and LLTest stay as
                // they were.
                if (request.PingServer())
                {
                    // The current licence is deactivated first, which also reloads the XmlRequest
                    // credentials from the registry before the new activation request.
                    DeactivateLicence(app.AppKey);
                    request.UserName = XmlRequest.UserName;
                    request.GetXml("aktivace", "appid=" + app.ID + "&computerid=" + GetID());
                    ActivateXML serverResponse = new ActivateXML(request.XmlText);	
                    int status = serverResponse.StatusId;
                    UserXml.RenewApps();
                    // A floating reply is not stored and does not update LLTest, so the next
                    // CheckLicence call starts another refresh.
                    if (!serverResponse.Floating)
                    {
                        app.LicenceHash = serverResponse.LicenceHash;						
                        _licenceHash = serverResponse.LicenceHash;
                        UserXml.SaveXml();
                        // Records the refresh time as seconds since the reference date, which
                        // CheckLicence compares against the one-day interval.
                        UserRegistry.Values.LLTest = Math.Round(DateTime.Now.Subtract(new DateTime(2013, 11, 15)).TotalSeconds, 0).ToString();
                        UserRegistry.SaveValues();
                    }
                }
            }
            catch (Share.InstallException e)
            {
                // Server errors are logged only, because this runs on a background thread with no
                // caller to report to.
                Log.AppLog.Log(Share.Messages.ACTIVATE_APPLICATION_LOG_2, app.AppName, e.Message);
                Log.MsgLog.Log(Share.Messages.ACTIVATE_APPLICATION_LOG_2, app.AppName, e.Message);
            }
        }
        //End class	
    }
}
