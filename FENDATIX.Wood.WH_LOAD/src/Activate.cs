/*
 * Decides whether the application is licensed by calling a COM licence component created from a
 * ProgID and comparing its result with a code derived from this machine's system-volume serial
 * number and BIOS serial. A result equal to the machine code marks a fixed licence, and its
 * negation marks a floating licence, which starts one background thread that repeats the check
 * every 15 minutes. The key pair and the outcome are kept in static fields shared by all instances
 * and that thread. The static Activated property reads them and expires a floating licence once
 * the last success is over 20 minutes old.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Management;

namespace FENDATIX.Wood.WH_LOAD
{
    public class Activate : ILicenceCheck
    {
        /// <summary>
        /// Shared by every instance and the thread; set only by a successful check and never
        /// cleared here.
        /// </summary>
        static private bool activated = false;
        /// <summary>
        /// The last key pair passed to CheckLicence, kept so the background thread can repeat the
        /// same check.
        /// </summary>
        static private string appkoef;
        static private string appkey;
        static private bool floating = false;
        /// <summary>
        /// Static copy of SetOwner, handed to each instance the background thread creates.
        /// </summary>
        static private string setOwner;

        public delegate void DlgOnError(Exception ex);
        public event DlgOnError OnError;


        private string _setOwner;
        public string SetOwner
        {
            set
            {
                _setOwner = value;
                setOwner = value;
            }
            get
            {
                return _setOwner;
            }
        }

        public string ExpireMsg { get; private set; }
        public string StatusMsg { get; private set; }
        public int ExpireDays { get; private set; }

        /// <summary>
        /// For a floating licence this is true only while the last successful check is at most 20
        /// minutes old, and the thread re-checks every 15 minutes. For a fixed licence the time is
        /// ignored.
        /// </summary>
        public static bool Activated
        {
            get
            {
                if ((DateTime.Now - LastActivateTime).TotalMinutes > 20 && floating)
                {
                    return false;
                }
                return activated;
            }
        }

        static System.Threading.Thread LicenceThread { get; set; }
        static DateTime LastActivateTime { get; set; }


        /// <summary>
        /// Loops forever on the background thread, repeating the check on a fresh instance every 15
        /// minutes with the saved keys. On failure the user may retry, and any other button ends
        /// the thread, after which Activated turns false 20 minutes after the last success.
        /// </summary>
        static void LicenceThreadMethod()
        {
            while (true)
            {
                System.Threading.Thread.Sleep(900000);
                Activate lc = new Activate();
                lc.SetOwner = setOwner;
                // The fresh instance has no OnError subscribers, so exceptions here show up only
                // as the -1000 result and the retry prompt.
                while (lc.CheckLicence(appkoef, appkey) != 1)
                {
                    if (System.Windows.Forms.MessageBox.Show("Error during activation! Press retry to try activate application.", "Activate error",
                        System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Error) != System.Windows.Forms.DialogResult.Retry)
                        return;
                }
                LastActivateTime = DateTime.Now;
                activated = true;
            }
        }


        public Int32 CheckLicence(string AppKoef, string AppKey)
        {
            // Saved before the call so the background thread can reuse them.
            appkoef = AppKoef;
            appkey = AppKey;
            try
            {
                Type t = Type.GetTypeFromProgID("Updater.Activate");
                object o = Activator.CreateInstance(t);

                // The COM object's owner is set to a fixed literal, not to this instance's
                // SetOwner value.
                t.InvokeMember("SetOwner", System.Reflection.BindingFlags.SetProperty, null, o, new object[] { "evnoria" });
                Int32 r = (Int32)t.InvokeMember("CheckLicence", System.Reflection.BindingFlags.InvokeMethod, null, o, new object[] { AppKoef, AppKey });

                // Copied before the result is judged, so these properties are filled even when the
                // check fails.
                StatusMsg = (string)t.InvokeMember("StatusMsg", System.Reflection.BindingFlags.GetProperty, null, o, null);
                ExpireMsg = (string)t.InvokeMember("ExpireMsg", System.Reflection.BindingFlags.GetProperty, null, o, null);
                ExpireDays = (Int32)t.InvokeMember("ExpireDays", System.Reflection.BindingFlags.GetProperty, null, o, null);

                // GetID is recomputed for each comparison. For example, a machine code of "002650"
                // accepts 2650 as a fixed licence and -2650 as a floating one.
                if (r == Int32.Parse(GetID()))
                {
                    floating = false;
                    activated = true;
                    return 1;

                }
                else if (r == -Int32.Parse(GetID()))
                {
                    floating = true;
                    // Only the first floating success starts the thread and stamps the time. Later
                    // floating results return 1 without touching activated or LastActivateTime.
                    if (LicenceThread == null)
                    {
                        LicenceThread = new System.Threading.Thread(LicenceThreadMethod);
                        LicenceThread.IsBackground = true;
                        LicenceThread.Name = "ActivateThread";
                        LicenceThread.Start();
                        activated = true;
                        LastActivateTime = System.DateTime.Now;
                    }
                    return 1;

                }
                else
                {
                    // Any other result is passed back unchanged and leaves activated as it was.
                    return r;
                }
            }
            catch (Exception ee)
            {
                // Any exception in the steps above, including a ProgID that cannot be resolved, is
                // passed to OnError if it has subscribers and becomes -1000.
                if (OnError != null)
                    OnError(ee);
                return -1000;
            }
        }


        #region ID

        [DllImport("kernel32.dll")]
        static extern long GetVolumeInformation(
string PathName,
System.Text.StringBuilder VolumeNameBuffer,
UInt32 VolumeNameSize,
ref UInt32 VolumeSerialNumber,
ref UInt32 MaximumComponentLength,
ref UInt32 FileSystemFlags,
System.Text.StringBuilder FileSystemNameBuffer,
UInt32 FileSystemNameSize);

        /// <summary>
        /// Combines the volume serial with the BIOS sum by XOR, scales the result by
        /// 0.90+0.50+1+0.25 = 2.65 and keeps the last six digits. Example: num 1000 gives 2650,
        /// formatted "00002650" and returned as "002650". The serial is a uint, so the cast to int
        /// wraps values above Int32.MaxValue to negative, and Math.Abs keeps each term positive.
        /// </summary>
        internal static string GetID()
        {
            int num = (int)long.Parse(GetVolumeSerial()) ^ GetBiosIDXOR();
            double L = Math.Abs(num * 0.90);
            double A = Math.Abs(num * 0.50);
            double D = Math.Abs(num * -1);
            double e = Math.Abs(num * 0.25);
            string str = (L + A + D + e).ToString("00000000");
            return str.Substring(str.Length - 6);
        }

        /// <summary>
        /// Uses the same derivation as GetID, but from the volume serial alone without the BIOS
        /// sum, so the two match only when that sum is zero.
        /// </summary>
        public static string calcGetID()
        {
            int num = (int)long.Parse(GetVolumeSerial());
            double L = Math.Abs(num * 0.90);
            double A = Math.Abs(num * 0.50);
            double D = Math.Abs(num * -1);
            double e = Math.Abs(num * 0.25);
            string str = (L + A + D + e).ToString("00000000");
            return str.Substring(str.Length - 6);
        }

        /// <summary>
        /// Reads the serial of the volume that holds the Windows directory, using the first
        /// character of windir as the drive letter.
        /// </summary>
        static string GetVolumeSerial()
        {
            string strDriveLetter = GetWinDir().Substring(0, 1);
            uint serNum = 0;
            uint maxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            uint VolFlags = 0;
            StringBuilder FSName = new StringBuilder(256); // File System Name
            GetVolumeInformation(strDriveLetter + ":\\", VolLabel, (uint)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (uint)FSName.Capacity);
            return System.Convert.ToString(serNum);
        }

        static string GetWinDir()
        {
            // Reads the machine-level windir variable rather than the process or user value.
            return System.Environment.GetEnvironmentVariable("windir", System.EnvironmentVariableTarget.Machine) + "\\";
        }

        /// <summary>
        /// Despite its name, this adds each character's low byte weighted by its 1-based position,
        /// so "AB" gives 65*1 + 66*2 = 197 and an empty serial gives 0.
        /// </summary>
        static int GetBiosIDXOR()
        {

            char[] biosid = GetBiosID().ToCharArray();
            int xor = 0;
            for (int i = 0; i < biosid.Length; i++)
            {
                xor += ((byte)biosid[i] * (i + 1));
            }
            return xor;

        }

        /// <summary>
        /// Takes SerialNumber from the Win32_BIOS WMI class. With several instances the last one
        /// wins, and with none the result is empty.
        /// </summary>
        static string GetBiosID()
        {
            string sBiosID = "";
            ManagementObjectSearcher wmi = new ManagementObjectSearcher("select * from Win32_BIOS");
            foreach (ManagementObject mo in wmi.Get())
            {
                sBiosID = mo.Properties["SerialNumber"].Value.ToString();
            }

            return sBiosID;
        }



        #endregion

    }

}
