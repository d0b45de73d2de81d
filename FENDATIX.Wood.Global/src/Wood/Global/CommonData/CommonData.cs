/*
 * Keeps one shared typed dataset, read from CommonData.xml under the installation path, and
 * exposes its tables as string lists keyed by .dta file names. Load reads the file with its schema
 * and sets the IsLoaded flag, and Save writes the dataset back only while that flag is set.
 * SaveRowsToDta and GetDtaRows call Load on first use, map the file name to a table, and then
 * replace or read that table's first column. FillJedDta adds those sorted rows to a combo box.
 * Edits made through SaveRowsToDta stay in memory until Save is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FENDATIX.Wood.Global.Properties;

namespace FENDATIX.Wood.Global.CommonData
{
	public static class CommonData
	{
		/// <summary>
		/// Save, SaveRowsToDta and GetDtaRows check this flag before using dsCD, which stays null
		/// until Load runs.
		/// </summary>
		private static bool _isLoaded;

		public static dsCommonData dsCD;

		public static bool IsLoaded
		{
			get
			{
				return _isLoaded;
			}
			set
			{
				_isLoaded = value;
			}
		}

		/// <summary>
		/// Returns false and leaves IsLoaded false if the path is empty or reading fails. A read
		/// error is shown in a message box, not thrown. A new dataset is assigned before reading,
		/// so a failed reload drops the earlier data.
		/// </summary>
		public static bool Load()
		{
			string str = AppDefaults.InstalationPath;
			if (str != string.Empty)
			{
				CommonData.dsCD = new dsCommonData();
				try
				{
					// The path is joined by plain concatenation, so InstalationPath must end with
					// a directory separator.
					CommonData.dsCD.ReadXml(string.Concat(str, "CommonData.xml"), XmlReadMode.ReadSchema);
					CommonData.IsLoaded = true;
					return true;
				}
				catch (Exception exception)
				{
					MessageBox.Show(exception.Message);
				}
			}
			CommonData.IsLoaded = false;
			return false;
		}

		public static void Save()
		{
			string str = AppDefaults.InstalationPath;
			if (str != string.Empty && CommonData.IsLoaded)
			{
				CommonData.dsCD.WriteXml(string.Concat(str, "CommonData.xml"));
			}
		}

		/// <summary>
		/// Matching ignores case, so "Scale.DTA" gives the Scale table. An unknown name gives null,
		/// which the callers treat as nothing to do.
		/// </summary>
		private static DataTable GetDTATable(string filename)
		{
			string lower = filename.ToLower();
			if (lower == "code.dta")
			{
				return CommonData.dsCD.Code;
			}
			if (lower == "ctc.dta")
			{
				return CommonData.dsCD.Ctc;
			}
			if (lower == "folie.dta")
			{
				return CommonData.dsCD.Folie;
			}
			if (lower == "material.dta")
			{
				return CommonData.dsCD.Material;
			}
			if (lower == "plat_ext.dta")
			{
				return CommonData.dsCD.PlatExt;
			}
			if (lower == "plat_mat.dta")
			{
				return CommonData.dsCD.PlateMaterial;
			}
			if (lower == "scale.dta")
			{
				return CommonData.dsCD.Scale;
			}
			if (lower == "section.dta")
			{
				return CommonData.dsCD.Section;
			}
			if (lower == "isomat.dta")
			{
				return CommonData.dsCD.IsolationMaterial;
			}
			if (lower == "folievo.dta")
			{
				return CommonData.dsCD.FolieVO;
			}
			if (lower == "folievb.dta")
			{
				return CommonData.dsCD.FolieVB;
			}
			return null;
		}

		/// <summary>
		/// Uses the same name mapping as GetDTATable but returns the table's name, or an empty
		/// string for an unknown file.
		/// </summary>
		private static string GetDTATableName(string filename)
		{
			string lower = filename.ToLower();
			if (lower == "code.dta")
			{
				return "Code";
			}
			if (lower == "ctc.dta")
			{
				return "Ctc";
			}
			if (lower == "folie.dta")
			{
				return "Folie";
			}
			if (lower == "material.dta")
			{
				return "Material";
			}
			if (lower == "plat_ext.dta")
			{
				return "PlatExt";
			}
			if (lower == "plat_mat.dta")
			{
				return "PlateMaterial";
			}
			if (lower == "scale.dta")
			{
				return "Scale";
			}
			if (lower == "section.dta")
			{
				return "Section";
			}
			if (lower == "isomat.dta")
			{
				return "IsolationMaterial";
			}
			if (lower == "folievo.dta")
			{
				return "FolieVO";
			}
			if (lower == "folievb.dta")
			{
				return "FolieVB";
			}
			return "";
		}

		/// <summary>
		/// Empties the whole table, then adds one row per string in column 0. An unknown file or a
		/// failed load makes this do nothing.
		/// </summary>
		public static void SaveRowsToDta(string[] rows, string file)
		{
			string str = AppDefaults.InstalationPath;
			if (!CommonData.IsLoaded)
			{
				CommonData.Load();
			}
			DataTable dTATable = CommonData.GetDTATable(file);
			if (CommonData.IsLoaded && dTATable != null)
			{
				dTATable.Clear();
				string[] strArrays = rows;
				for (int i = 0; i < (int)strArrays.Length; i++)
				{
					string str1 = strArrays[i];
					DataRow dataRow = dTATable.NewRow();
					dataRow.SetField<string>(0, str1);
					dTATable.Rows.Add(dataRow);
				}
			}
		}

		public static string[] GetDtaRows(string file)
		{
			string[] rows;
			try
			{
				List<string> strs = new List<string>();
				string str = AppDefaults.InstalationPath;
				if (!CommonData.IsLoaded)
				{
					CommonData.Load();
				}
				DataTable dTATable = CommonData.GetDTATable(file);
				if (CommonData.IsLoaded && dTATable != null)
				{
					// Sorts rows by their column 0 text. The inner catch skips any row whose value
					// cannot be read as a string.
					foreach (DataRow datum in 
						from value in dTATable.AsEnumerable()
						orderby value.Field<string>(0)
						select value)
					{
						try
						{
							strs.Add(datum.Field<string>(0));
						}
						catch
						{
						}
					}
				}
				rows = strs.ToArray();
			}
			catch (Exception exception)
			{
				// After a failure the method returns null rather than an empty array.
				MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				rows = null;
			}
			return rows;
		}

		/// <summary>
		/// New items go after any items already in the box, which is not cleared first.
		/// </summary>
		public static void FillJedDta(string file, ComboBox cbo)
		{
			string[] dtaRows = CommonData.GetDtaRows(file);
			for (int i = 0; i < (int)dtaRows.Length; i++)
			{
				string item = dtaRows[i];
				cbo.Items.Insert(cbo.Items.Count, item);
			}
		}
	}
}
