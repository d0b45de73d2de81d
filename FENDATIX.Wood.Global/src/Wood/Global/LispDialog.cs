using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LispDataType = Autodesk.AutoCAD.Runtime.LispDataType;

namespace FENDATIX.Wood.Global
{
	/// <summary>
	/// A dialog opened from Lisp: SetDialog hands the list to PropertiesParser, which fills the
	/// members of Data; OK writes them back into the list and returns it with "eOK", Cancel
	/// returns (nil "eCancel"). Subclasses put their controls into Body.
	/// </summary>
	public class LispDialog : Form
	{
		protected TypedValue[] vals;
		protected readonly FlowLayoutPanel Body = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };

		public LispDialog()
		{
			StartPosition = FormStartPosition.CenterScreen;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			MaximizeBox = false;
			MinimizeBox = false;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			var btnCancel = new Button { Name = "btnCancel", Text = "&Cancel" };
			var btnOk = new Button { Name = "btnOk", Text = "&OK" };
			btnCancel.Click += btnCancel_Click;
			btnOk.Click += btnOk_Click;
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOk);
			Controls.Add(Body);
			Controls.Add(buttons);
			CancelButton = btnCancel;
		}

		/// <summary>
		/// Adds cells to a table in their order: a text as its label, a control as it is.
		/// </summary>
		protected static void AddRow(TableLayoutPanel table, params object[] cells)
		{
			foreach (object cell in cells)
				table.Controls.Add(cell as Control ?? new Label { Text = (string)cell, AutoSize = true, Anchor = AnchorStyles.Left });
		}

		/// <summary>
		/// Result stays null until OK or Cancel sets it; OK on an empty list (a test command's)
		/// leaves it null.
		/// </summary>
		public ResultBuffer Result { get; private set; }

		/// <summary>
		/// The object whose members the list names: the dialog itself unless a subclass says
		/// otherwise.
		/// </summary>
		protected virtual object Data
		{
			get { return this; }
		}

		public virtual void SetMode(string mode)
		{
		}

		public virtual void SetDialog(ResultBuffer args)
		{
			vals = args.AsArray();
			if (vals.Length > 0)
				PropertiesParser.Parse(Data, vals, false);
		}

		/// <summary>
		/// Takes what the controls hold back into Data before OK writes it into the list.
		/// </summary>
		protected virtual void GetControls()
		{
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			GetControls();
			if (vals.Length > 0)
			{
				PropertiesParser.Parse(Data, vals, true);
				Result = PropertiesParser.GenerateResult(vals, "eOK");
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Result = new ResultBuffer();
			Result.Add(new TypedValue((int)LispDataType.ListBegin));
			Result.Add(new TypedValue((int)LispDataType.Nil));
			Result.Add(new TypedValue((int)LispDataType.Text, "eCancel"));
			Result.Add(new TypedValue((int)LispDataType.ListEnd));
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
