/*
 * Reads and writes string settings under the current user or local machine registry hive. The
 * path-relative methods put AppDefaults.RegistryPath in front of the given path, while the Glob
 * methods use the path as given. GetParentKey maps private constants shaped like Win32 hive
 * handles to .NET root keys. Reads return an empty string on any failure, so a missing key, a
 * missing value and an empty value all fall back to the default. Writes create a missing key and
 * ignore any failure.
 */
using System;
using Microsoft.Win32;

namespace FENDATIX.Wood.Global
{
	public static class modRegistry
	{
		private const int HKEY_CLASSES_ROOT = unchecked((int)0x80000000);
		private const int HKEY_CURRENT_USER = unchecked((int)0x80000001);
		private const int HKEY_CURRENT_CONFIG = unchecked((int)0x80000005);
		private const int HKEY_LOCAL_MACHINE = unchecked((int)0x80000002);
		private const int STANDARD_RIGHTS_ALL = unchecked((int)0x001F0000);
		private const int KEY_QUERY_VALUE = unchecked((int)0x0001);
		private const int KEY_SET_VALUE = unchecked((int)0x0002);
		private const int KEY_CREATE_SUB_KEY = unchecked((int)0x0004);
		private const int KEY_ENUMERATE_SUB_KEYS = unchecked((int)0x0008);
		private const int KEY_NOTIFY = unchecked((int)0x0010);
		private const int SYNCHRONIZE = unchecked((int)0x00100000);
		private const int KEY_CREATE_LINK = unchecked((int)0x0020);
		private static readonly int KEY_ALL_ACCESS = unchecked((int)0x000F003F);
		private const int REG_SZ = unchecked((int)0x0001);

		private struct typRegHkeyKey
		{
			public int hKey;
			public string key;

			public static typRegHkeyKey CreateInstance()
			{
				var result = new typRegHkeyKey();
				result.key = string.Empty;
				return result;
			}
		}

		public static string getRegSettingLocal(string Path, string Setting, string Default = "")
		{
			string tempgetSettingLocal = "";
			// An empty Path addresses AppDefaults.RegistryPath itself; otherwise a backslash joins
			// the two.
			Path = AppDefaults.RegistryPath + (Path == "" ? "" : "\\" + Path);
			tempgetSettingLocal = RegistryRead(HKEY_LOCAL_MACHINE, Path, Setting);
			if (tempgetSettingLocal == "")
			{
				tempgetSettingLocal = Default;
			}
			return tempgetSettingLocal;
		}

		public static string getRegSettingUser(string Path, string Setting, string Default = "")
		{
			string tempgetSettingUser = null;
			Path = AppDefaults.RegistryPath + (Path == "" ? "" : "\\" + Path);
			tempgetSettingUser = RegistryRead(HKEY_CURRENT_USER, Path, Setting);
			if (tempgetSettingUser == null || tempgetSettingUser == "")
			{
				tempgetSettingUser = Default;
			}
			return tempgetSettingUser;
		}

		/// <summary>
		/// Path is a full subkey of the hive, without the application prefix.
		/// </summary>
		public static string getRegSettingLocalGlob(string Path, string Setting, string Default = "")
		{
			string tempgetSettingLocalGlob = "";
			tempgetSettingLocalGlob = RegistryRead(HKEY_LOCAL_MACHINE, Path, Setting);
			if (tempgetSettingLocalGlob == "")
			{
				tempgetSettingLocalGlob = Default;
			}
			return tempgetSettingLocalGlob;
		}

		public static string getRegSettingUserGlob(string Path, string Setting, string Default = "")
		{
			string tempgetSettingUserGlob = null;
			tempgetSettingUserGlob = RegistryRead(HKEY_CURRENT_USER, Path, Setting);
			if (tempgetSettingUserGlob == "")
			{
				tempgetSettingUserGlob = Default;
			}
			return tempgetSettingUserGlob;
		}

		/// <summary>
		/// Writes to the local machine hive, which usually needs elevated rights. A refused write
		/// fails silently, and the method still returns null.
		/// </summary>
		public static object saveRegSettingLocal(string Path, string Setting, string value)
		{
			Path = AppDefaults.RegistryPath + (Path == "" ? "" : "\\" + Path);
			RegistryWrite(HKEY_LOCAL_MACHINE, Path, Setting, value);
			return null;
		}

		public static object saveRegSettingUser(string Path, string Setting, string value)
		{
			Path = AppDefaults.RegistryPath + (Path == "" ? "" : "\\" + Path);
			RegistryWrite(HKEY_CURRENT_USER, Path, Setting, value);
			return null;
		}

		public static object saveRegSettingLocalGlob(string Path, string Setting, string value)
		{
			RegistryWrite(HKEY_LOCAL_MACHINE, Path, Setting, value);
			return null;
		}

		public static object saveRegSettingUserGlob(string Path, string Setting, string value)
		{
			RegistryWrite(HKEY_CURRENT_USER, Path, Setting, value);
			return null;
		}

		/// <summary>
		/// Any other handle gives null, which makes the caller's access throw inside its try.
		/// </summary>
		private static RegistryKey GetParentKey(int hKey)
		{
			RegistryKey result = null;
			switch (hKey)
			{
				case HKEY_CLASSES_ROOT:
					result = Registry.ClassesRoot;
					break;

				case HKEY_CURRENT_CONFIG:
					result = Registry.CurrentConfig;
					break;

				case HKEY_CURRENT_USER:
					result = Registry.CurrentUser;
					break;

				case HKEY_LOCAL_MACHINE:
					result = Registry.LocalMachine;
					break;
			}
			return result;
		}

		/// <summary>
		/// A missing subkey or value throws inside the try, so the result stays an empty string.
		/// Values of any kind are returned through ToString.
		/// </summary>
		private static string RegistryRead(int hKey, string SubKey, string key)
		{
			string temp = "";
			try
			{
				using (var regkey = GetParentKey(hKey).OpenSubKey(SubKey))
				{
					temp = regkey.GetValue(key).ToString();
				}
			}
			catch (Exception ex)
			{
			}

			return temp;
		}

		/// <summary>
		/// Returns an empty string whatever happens, and failures such as missing rights are
		/// swallowed.
		/// </summary>
		private static string RegistryWrite(int hKey, string SubKey, string key, string value)
		{
			var parent = GetParentKey(hKey);
			try
			{
				RegistryKey regkey;
				using (regkey = parent.OpenSubKey(SubKey, true))
				{
					// A missing subkey is created writable and then opened again so the value can
					// be set.
					if (regkey == null)
					{
						parent.CreateSubKey(SubKey, true);
						regkey = parent.OpenSubKey(SubKey, true);
					}
					regkey.SetValue(key, value);
				}
			}
			catch (Exception ex)
			{
			}

			return "";
		}
	}
}
