using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FENDATIX.Wood.Global
{
	/// <summary>
	/// The assortment (tws3d:assortment): the lists of the common data (codes, centre distances,
	/// foils, materials, plates, scales, sections, isolation), each shown an entry a line for
	/// editing. OK saves every list into CommonData.xml, Cancel leaves it as it was.
	/// </summary>
	public class AssortmentForm : Form
	{
		private static readonly string[] Files = { "code.dta", "ctc.dta", "folie.dta", "material.dta", "plat_ext.dta", "plat_mat.dta", "scale.dta", "section.dta", "isomat.dta", "folievo.dta", "folievb.dta" };
		private readonly ComboBox cboList = new ComboBox { Name = "cboList", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
		private readonly TextBox txtRows = new TextBox { Name = "txtRows", Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
		private readonly Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
		private string shown;

		public AssortmentForm()
		{
			Text = "Assortment";
			Width = 420;
			Height = 480;
			StartPosition = FormStartPosition.CenterScreen;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			var btnCancel = new Button { Name = "btnCancel", Text = "&Cancel", DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Name = "btnOk", Text = "&OK" };
			btnOk.Click += btnOk_Click;
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOk);
			Controls.Add(txtRows);
			Controls.Add(cboList);
			Controls.Add(buttons);
			CancelButton = btnCancel;
			foreach (string file in Files)
				rows[file] = CommonData.CommonData.GetDtaRows(file) ?? new string[0];
			cboList.Items.AddRange(Files);
			cboList.SelectedIndexChanged += (s, e) => ShowList((string)cboList.SelectedItem);
			cboList.SelectedIndex = 0;
		}

		private void ShowList(string file)
		{
			Keep();
			shown = file;
			txtRows.Lines = rows[file];
		}

		/// <summary>
		/// Takes the shown list's lines back, leaving out empty ones.
		/// </summary>
		private void Keep()
		{
			if (shown != null)
				rows[shown] = txtRows.Lines.Select(l => l.Trim()).Where(l => l != "").ToArray();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Keep();
			foreach (string file in Files)
				CommonData.CommonData.SaveRowsToDta(rows[file], file);
			CommonData.CommonData.Save();
			DialogResult = DialogResult.OK;
		}
	}
}
