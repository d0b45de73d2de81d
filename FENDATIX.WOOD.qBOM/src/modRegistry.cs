/*
 * Reads and writes string settings in the Windows registry under the current-user or local-machine
 * hive. The public get and save methods pick a hive and either prefix the given path with the
 * product root key or use it as given, then pass it to the private read and write helpers. Those
 * helpers turn the hive constant into a RegistryKey through GetParentKey. Reads fall back to a
 * caller default, and any registry error is swallowed rather than thrown.
 */
namespace FENDATIX.WOOD.qBOM
{
	using System;
	using System.Linq;

	static class modRegistry
	{
		private const int HKEY_CLASSES_ROOT = -2147483648;
		private const int HKEY_CURRENT_USER = -2147483647;
		private const int HKEY_CURRENT_CONFIG = -2147483643;
		private const int HKEY_LOCAL_MACHINE = -2147483646;
		private const int STANDARD_RIGHTS_ALL = 2031616;
		private const int KEY_QUERY_VALUE = 1;
		private const int KEY_SET_VALUE = 2;
		private const int KEY_CREATE_SUB_KEY = 4;
		private const int KEY_ENUMERATE_SUB_KEYS = 8;
		private const int KEY_NOTIFY = 16;
		private const int KEY_CREATE_LINK = 32;
		private const int SYNCHRONIZE = 1048576;
		private static readonly int KEY_ALL_ACCESS = 983103;
		private const int REG_SZ = 1;

		private struct typRegHkeyKey
		{
			public int hKey;
			public string key;

			public static typRegHkeyKey CreateInstance()
			{
				typRegHkeyKey result = new typRegHkeyKey();
				result.key = string.Empty;
				return result;
			}
		}

		/// <summary>
		/// Root of every non-Glob path; for example, Path "Export" becomes gRegRoot + "\Export",
		/// while an empty Path means the root key itself.
		/// </summary>
		public const string gRegRoot = "SOFTWARE\\Wow6432Node\\Evnoria Software B.V.\\EVNORIA.3D BIM\\" + "12.3" + "\\qBOM";

		#region Public Functions

		/// <summary>
		/// Returns Default when the key or value is missing, when the stored value is an empty
		/// string, or when the read fails, because RegistryRead reports all of these as "".
		/// </summary>
		internal static string getRegSettingLocal(string Path, string Setting, string Default = "")
		{
			string getRegSettingLocalRet = default(string);
			getRegSettingLocalRet = "";
			Path = gRegRoot + (Path == "" ? "" : "\\" + Path);
			getRegSettingLocalRet = RegistryRead(HKEY_LOCAL_MACHINE, Path, Setting);
			if (getRegSettingLocalRet == "")
			{
				getRegSettingLocalRet = Default;
			}
			return getRegSettingLocalRet;
		}

		internal static string getRegSettingUser(string Path, string Setting, string Default = "")
		{
			string getRegSettingUserRet = default(string);
			Path = gRegRoot + (Path == "" ? "" : "\\" + Path);
			getRegSettingUserRet = RegistryRead(HKEY_CURRENT_USER, Path, Setting);
			if ((object)getRegSettingUserRet == null || getRegSettingUserRet == "")
			{
				getRegSettingUserRet = Default;
			}
			return getRegSettingUserRet;
		}

		/// <summary>
		/// Glob variants take Path as a full subkey under the hive, with no gRegRoot prefix.
		/// </summary>
		internal static string getRegSettingLocalGlob(string Path, string Setting, string Default = "")
		{
			string getRegSettingLocalGlobRet = default(string);
			getRegSettingLocalGlobRet = "";
			getRegSettingLocalGlobRet = RegistryRead(HKEY_LOCAL_MACHINE, Path, Setting);
			if (getRegSettingLocalGlobRet == "")
			{
				getRegSettingLocalGlobRet = Default;
			}
			return getRegSettingLocalGlobRet;
		}

		internal static string getRegSettingUserGlob(string Path, string Setting, string Default = "")
		{
			string getRegSettingUserGlobRet = null;
			getRegSettingUserGlobRet = RegistryRead(HKEY_CURRENT_USER, Path, Setting);
			if (getRegSettingUserGlobRet == "")
			{
				getRegSettingUserGlobRet = Default;
			}
			return getRegSettingUserGlobRet;
		}

		/// <summary>
		/// Always returns null, and a failed write is not reported to the caller.
		/// </summary>
		internal static object saveRegSettingLocal(string Path, string Setting, string value)
		{
			Path = gRegRoot + (Path == "" ? "" : "\\" + Path);
			RegistryWrite(HKEY_LOCAL_MACHINE, Path, Setting, value);
			return null;
		}

		internal static object saveRegSettingUser(string Path, string Setting, string value)
		{
			Path = gRegRoot + (Path == "" ? "" : "\\" + Path);
			RegistryWrite(HKEY_CURRENT_USER, Path, Setting, value);
			return null;
		}

		internal static object saveRegSettingLocalGlob(string Path, string Setting, string value)
		{
			RegistryWrite(HKEY_LOCAL_MACHINE, Path, Setting, value);
			return null;
		}

		internal static object saveRegSettingUserGlob(string Path, string Setting, string value)
		{
			RegistryWrite(HKEY_CURRENT_USER, Path, Setting, value);
			return null;
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// Only the four listed hive constants map to a key; any other value leaves the result
		/// null, so the read or write that follows fails inside its try block and is ignored.
		/// </summary>
		private static Microsoft.Win32.RegistryKey GetParentKey(int hKey)
		{
			Microsoft.Win32.RegistryKey result = default(Microsoft.Win32.RegistryKey);
			switch (hKey)
			{
				case HKEY_CLASSES_ROOT:
					{
						result = Microsoft.Win32.Registry.ClassesRoot;
						break;
					}
				case HKEY_CURRENT_CONFIG:
					{
						result = Microsoft.Win32.Registry.CurrentConfig;
						break;
					}
				case HKEY_CURRENT_USER:
					{
						result = Microsoft.Win32.Registry.CurrentUser;
						break;
					}
				case HKEY_LOCAL_MACHINE:
					{
						result = Microsoft.Win32.Registry.LocalMachine;
						break;
					}
			}
			return result;
		}

		/// <summary>
		/// Returns "" rather than null or an exception for a missing subkey, a missing value or any
		/// registry error.
		/// </summary>
		private static string RegistryRead(int hKey, string SubKey, string key)
		{
			string result = "";
			try
			{
				Microsoft.Win32.RegistryKey parentKey = GetParentKey(hKey);
				using (Microsoft.Win32.RegistryKey openKey = parentKey.OpenSubKey(SubKey))
				{
					// Enumerable.Contains compares names with ordinal, case-sensitive string
					// equality, so a value whose name differs only in letter case is treated as
					// absent.
					if (openKey != null && openKey.GetValueNames().Contains(key))
					{
						// Non-string values are returned through ToString, so a DWORD holding 5
						// comes back as "5".
						result = openKey.GetValue(key).ToString();
					}
				}
			} catch (Exception) {}
			return result;
		}

		/// <summary>
		/// Creates the subkey when it does not exist yet, then stores value as a string; the
		/// returned "" carries no status.
		/// </summary>
		private static string RegistryWrite(int hKey, string SubKey, string key, string value)
		{
			Microsoft.Win32.RegistryKey parentKey = GetParentKey(hKey);
			try
			{
				Microsoft.Win32.RegistryKey openKey;
				using (openKey = parentKey.OpenSubKey(SubKey, true))
				{
					// OpenSubKey returns null for a missing key, so it is created and then
					// reopened writable before SetValue runs.
					if (openKey == null)
					{
						parentKey.CreateSubKey(SubKey, true);
						openKey = parentKey.OpenSubKey(SubKey, true);
					}
					openKey.SetValue(key, value);
				}
			} catch (Exception) {}
			return "";
		}

		#endregion
	}
}
