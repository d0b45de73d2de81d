using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LispDataType = Autodesk.AutoCAD.Runtime.LispDataType;

namespace FENDATIX.Wood.Global
{
	/// <summary>
	/// A dialog opened from Lisp of which nothing but its call is known: it shows the named pairs
	/// ("name" . value) of the list handed over, a pair inside a named list under "list.name",
	/// lets their texts and numbers be edited, and returns the list with them and "eOK", or
	/// (nil "eCancel"). A value that does not read as its kind stays in edit. A subclass whose
	/// list names the members of a data object (Data) shows that object in a property grid
	/// instead, filled from the list and written back into it. It never asks the host to measure.
	/// </summary>
	public class PropertyListDialog : LispDialog, IDialog
	{
		private readonly DataGridView grid = new DataGridView { Name = "grid", Width = 520, Height = 320, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
		protected readonly PropertyGrid PropertyGrid = new PropertyGrid { Name = "propertyGrid", Width = 520, Height = 420, ToolbarVisible = false };

		public PropertyListDialog()
		{
			Text = GetType().Name;
			grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "name", HeaderText = "Name", ReadOnly = true });
			grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "value", HeaderText = "Value" });
			grid.CellValidating += grid_CellValidating;
			Body.Controls.Add(Data == null ? (Control)grid : PropertyGrid);
		}

		/// <summary>
		/// No member of the dialog is named by the list; its pairs are the rows.
		/// </summary>
		protected override object Data
		{
			get { return null; }
		}

		public void SetControls()
		{
			PropertyGrid.SelectedObject = Data;
		}

		public Globals.ExitCode ExitCode
		{
			get { return DialogResult == DialogResult.OK ? Globals.ExitCode.eOk : Globals.ExitCode.eCancel; }
		}

		public string MeasureType
		{
			get { return null; }
		}

		public void SetValue(float value)
		{
		}

		public override void SetDialog(ResultBuffer args)
		{
			base.SetDialog(args);
			if (Data != null)
				return;
			var names = new List<string>();
			for (int i = 0; i < vals.Length; i++)
			{
				short code = vals[i].TypeCode;
				if (code == (short)LispDataType.ListBegin)
					names.Add(i + 1 < vals.Length && vals[i + 1].TypeCode == (short)LispDataType.Text ? (string)vals[i + 1].Value : "");
				else if (code == (short)LispDataType.ListEnd || code == (short)LispDataType.DottedPair)
				{
					if (code == (short)LispDataType.DottedPair && vals[i - 2].TypeCode == (short)LispDataType.Text)
					{
						object value = vals[i - 1].Value;
						int row = grid.Rows.Add(string.Join(".", names.Where(n => n != "")), Convert.ToString(value, CultureInfo.InvariantCulture));
						grid.Rows[row].Tag = i - 1;
						grid.Rows[row].ReadOnly = !(value is string || value is short || value is int || value is double);
					}
					names.RemoveAt(names.Count - 1);
				}
			}
		}

		private object Read(DataGridViewRow row, string text)
		{
			return Convert.ChangeType(text, vals[(int)row.Tag].Value.GetType(), CultureInfo.InvariantCulture);
		}

		private void grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (e.ColumnIndex != 1 || grid.Rows[e.RowIndex].ReadOnly)
				return;
			try
			{
				Read(grid.Rows[e.RowIndex], Convert.ToString(e.FormattedValue));
			}
			catch (Exception)
			{
				e.Cancel = true;
			}
		}

		protected override void GetControls()
		{
			foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(r => !r.ReadOnly))
			{
				int i = (int)row.Tag;
				vals[i] = new TypedValue(vals[i].TypeCode, Read(row, Convert.ToString(row.Cells[1].Value)));
			}
		}
	}
}
