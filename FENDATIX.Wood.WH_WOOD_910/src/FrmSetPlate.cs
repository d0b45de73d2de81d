/*
 * Builds one labelled form for a plate's material, code, depth, lie, layer, processing and
 * no-dimensions flag, and gives each control's value as a lower-case property. The three *_main
 * properties are plain stored values that no control shows. Their only use is the "Set all to
 * global" button, which copies them back into the material, code and layer controls.
 */
using System.Windows.Forms;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.Global.Components;

namespace FENDATIX.Wood.WH_WOOD_910
{
    /// <summary>
    /// The plate setup dialog (Show910p): the plate material from the plate-material list, code,
    /// depth, the way it lies (flat), layer, no dimensions and processing, with the global
    /// defaults (*_main) that "Set all to global" goes back to.
    /// </summary>
    public class FrmSetPlate : LispDialog
    {
        /// <summary>
        /// The material box keeps the default editable style, so a material missing from
        /// plat_mat.dta can still be typed; the list is filled at the end of the constructor.
        /// </summary>
        private readonly ComboBox cboMaterial = new ComboBox { Name = "cboMaterial", Width = 300 };
        private readonly CodeBox cboCode = new CodeBox { Width = 160 };
        private readonly Int32Box txtDepth = new Int32Box { Width = 80 };
        /// <summary>
        /// DropDownList allows only the two items added in the constructor, SIDE and TOP; the
        /// setter of flat depends on this.
        /// </summary>
        private readonly ComboBox cboFlat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
        private readonly TextBox txtLayer = new TextBox { Name = "txtLayer", Width = 160 };
        private readonly CheckBox chkNoDim = new CheckBox { Text = "No dimensions", AutoSize = true };
        private readonly Int32Box txtProc = new Int32Box { Width = 80 };

        public FrmSetPlate()
        {
            Text = "Plate";
            cboFlat.Items.AddRange(new object[] { "SIDE", "TOP" });
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            AddRow(table, "Material", cboMaterial);
            AddRow(table, "Code", cboCode);
            AddRow(table, "Depth", txtDepth);
            AddRow(table, "Flat", cboFlat);
            AddRow(table, "Layer", txtLayer);
            AddRow(table, "Processing", txtProc);
            table.Controls.Add(chkNoDim);
            var btnGlobal = new Button { Text = "Set all to global", AutoSize = true };
            // Only material, code and layer are reset here; depth, flat, processing and no
            // dimensions keep what the user entered.
            btnGlobal.Click += (sender, e) =>
            {
                material = material_main;
                code = code_main;
                layer = layer_main;
            };
            table.Controls.Add(btnGlobal);
            Body.Controls.Add(table);
            FENDATIX.Wood.Global.CommonData.CommonData.FillJedDta("plat_mat.dta", cboMaterial);
            cboCode.SetControl();
        }

        /// <summary>
        /// Each call adds a label, then its control, and the two-column table places them as one
        /// row. The checkbox and button are added later without labels, so they share the next row,
        /// one cell each.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        /// <summary>
        /// These defaults are held only in the properties; whatever the caller sets here is what
        /// the reset button restores.
        /// </summary>
        public string material_main { get; set; }
        public string code_main { get; set; }
        public string layer_main { get; set; }

        public string material { get { return cboMaterial.Text; } set { cboMaterial.Text = value; } }
        public string code { get { return cboCode.Text; } set { cboCode.Text = value; } }
        public int depth { get { return txtDepth.Value; } set { txtDepth.Value = value; } }
        /// <summary>
        /// The setter selects a matching item rather than setting text, because the list style
        /// takes only listed items; the match is exact, so "side" does not select SIDE.
        /// </summary>
        public string flat { get { return cboFlat.Text; } set { cboFlat.SelectedItem = value; } }
        public string layer { get { return txtLayer.Text; } set { txtLayer.Text = value; } }
        /// <summary>
        /// Only 1 checks the box; 0 and every other value, such as 2 or -1, clear it. The getter
        /// reads the box back as 1 or 0.
        /// </summary>
        public int nodim { get { return chkNoDim.Checked ? 1 : 0; } set { chkNoDim.Checked = value == 1; } }
        public int proc { get { return txtProc.Value; } set { txtProc.Value = value; } }
    }

    /// <summary>
    /// The plate edit dialog (Show910ep): the same dialog for one plate.
    /// </summary>
    public class FrmEditPlate : FrmSetPlate
    {
    }
}
