/*
 * Runs a dialog that edits empty-frame batch settings through a DVX drawing view alongside frame,
 * cell and list-number user controls. A caller hands a ResultBuffer to SetDialog, which keeps it
 * in vals and parses it into the form's public properties. SetControls or SetControl then loads
 * the drawing with those current values and wires change handlers between view properties and the
 * controls. OK copies the view back into the controls, parses vals again and builds Result, while
 * Cancel builds a fixed cancel list. A measure request from the view only hides the form, so it
 * stays alive for SetValue to write the measured number into the requested property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FENDATIX.FlexiRoof.DvxControls.Entities;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using FENDATIX.Wood.Global;
using Autodesk.AutoCAD.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.FlexiRoof.RF_EF.Structure;
namespace FENDATIX.FlexiRoof.RF_EF
{
    public partial class Frm_RF_EF : Form, IDialog
    {
        /// <summary>
        /// Drawing view created here and placed in panelDvView; every property read and write in
        /// this form goes through it.
        /// </summary>
        DvxControls.Components.DvView view;
        /// <summary>
        /// Raw input array kept from SetDialog so btnOk can parse it again and build Result from
        /// it; it stays null if SetDialog is never called.
        /// </summary>
        TypedValue[] vals;
        public Frm_RF_EF()
        {
            // The format lists start empty before InitializeComponent, so later code can read them
            // without null checks.
            format_names = new List<string>();
            format_widths = new List<double>();
            format_heights = new List<double>();
            format_atr1 = new List<short>();
            format_atr2 = new List<short>();
            format_atr3 = new List<short>();
            format_atr4 = new List<short>();
            Result = null;

            view = new DvxControls.Components.DvView();
            view.GoMeasure += new DvxControls.Components.DvView.DlgGoMeasure(view_GoMeasure);
            InitializeComponent();
            view.Dock = DockStyle.Fill;
            view.Width = (int)(this.Width * 0.9);
            panelDvView.Controls.Add(view);
        }

        /// <summary>
        /// Hides instead of closing, so the form and its view keep their state while the caller
        /// measures. ParamName stored here is the key that SetValue uses afterwards.
        /// </summary>
        private void view_GoMeasure(string paramName, string measureType)
        {
            ParamName = paramName;
            MeasureType = measureType;
            ExitCode = Globals.ExitCode.eGoMeasure;
            this.Hide();
        }

        /// <summary>
        /// Save parameter
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The order matters: GetControl first moves the view's values into the controls, then
            // the parser runs over vals with the flag true (SetDialog uses false), and only then
            // is Result generated from vals.
            ExitCode = Globals.ExitCode.eOk;
            GetControl();
            PropertiesParser.Parse(this, vals, true);
            Result = PropertiesParser.GenerateResult(vals, "eOK");
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ExitCode = Globals.ExitCode.eCancel;
            // Builds a four-item list: list start, nil, the text "eCancel", list end.
            Result = new ResultBuffer();
            Result.Add(new TypedValue((int)LispDataType.ListBegin));
            Result.Add(new TypedValue((int)LispDataType.Nil));
            Result.Add(new TypedValue((int)LispDataType.Text, "eCancel"));
            Result.Add(new TypedValue((int)LispDataType.ListEnd));
            this.Close();
        }

        public void SetDialog(ResultBuffer input)
        {
            // The array is taken twice: one copy is stored in vals for the OK path, and the other
            // is handed to the parser now.
            vals = input.AsArray();
            PropertiesParser.Parse(this, input.AsArray(), false);
        }

        /// <summary>
        /// Stays null until OK or Cancel runs; a measure exit leaves it unchanged.
        /// </summary>
        public ResultBuffer Result
        {
            get;
            private set;
        }
        public Globals.ExitCode ExitCode
        {
            get;
            private set;
        }

        public string ParamName
        {
            get;
            set;
        }
        public string MeasureType
        {
            get;
            set;
        }
        /// <summary>
        /// Depends on ParamName, which view_GoMeasure sets; the name must match a property in the
        /// loaded view.
        /// </summary>
        public void SetValue(float value)
        {
            view.Properties[this.ParamName].Value = value;
        }
        /// <summary>
        /// These parallel lists are passed together to ucFrame1.SetList. The attributes keep them
        /// out of the property grid and out of designer-generated code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> format_names { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<double> format_widths { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<double> format_heights { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<short> format_atr1 { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<short> format_atr2 { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<short> format_atr3 { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<short> format_atr4 { get; set; }
        TextString textString = new TextString();
        public void SetControls()
        {
            // Each key names a view property. The view starts with the current control values
            // converted to strings.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("frame.width", frame.width.ToString());
            dic.Add("cell.width", cell.width.ToString());
            dic.Add("views.top.y", views.top.y.ToString());
            dic.Add("frame.height", frame.height.ToString());
            dic.Add("cell.height", cell.height.ToString());
            dic.Add("views.top.x", views.top.x.ToString());
            dic.Add("ListNumber.Position.X", ListNumber.Position.X.ToString());
            dic.Add("ListNumber.Position.Y", ListNumber.Position.Y.ToString());
            dic.Add("views.bottom.y", views.bottom.y.ToString());
            dic.Add("_cell.use", cell.UseFrameSize.ToString());
            dic.Add("ListNumber.Use", ListNumber.Use.ToString());
            view.LoadXml($"{AppDefaults.FormDVXPathForWOOD}rf_ef_batch.dvx", dic);
            // The handlers are attached after LoadXml, so they bind to properties the loaded file
            // defines.
            view.Properties["_cell.use"].ValueSet += Frm_rf_fp_Batch_ValueSet;
            view.Properties["ListNumber.Use"].ValueSet += Frm_rf_fp_Batch_ValueSet_ListNumberUse;

            view.Properties["cell.width"].ValueSet += Width_ValueSet;
            view.Properties["cell.height"].ValueSet += Height_ValueSet;
            
            ucFrame1.SetList(format_names, format_widths, format_heights, format_atr1, format_atr2, format_atr3, format_atr4);
            ucFrame1.SetControls();
            // The frame control must receive its list and run SetControls before it gets the
            // numbering text.
            ucFrame1.SetNum(text.value, text.increment, text.sufix);
            // When the cell follows the frame size, the view starts with the frame minimums.
            if(cell.UseFrameSize == 1)
            {
                SetToMinimalValue();
            } 
        }

        /// <summary>
        /// Clamps the cell width up to the frame minimum only while UseFrameSize is 1. Both sides
        /// are compared as float: with MinWidth 420 and an entered 300, the value becomes 420. If
        /// that assignment raises ValueSet again, 420 is not below 420, so the handler stops.
        /// </summary>
        private void Width_ValueSet(object sender, EventArgs e)
        {
            if (ucCell1.UseFrameSize == 1)
            {
                if ((float)Convert.ToDouble(view.Properties["cell.width"].Value.ToString()) < (float)ucFrame1.MinWidth)
                {
                    view.Properties["cell.width"].Value = (float)ucFrame1.MinWidth;
                }
            }
        }
        /// <summary>
        /// Same clamp as Width_ValueSet, applied to the cell height against MinHeight.
        /// </summary>
        private void Height_ValueSet(object sender, EventArgs e)
        {
            if (ucCell1.UseFrameSize == 1)
            {
                if ((float)Convert.ToDouble(view.Properties["cell.height"].Value.ToString()) < (float)ucFrame1.MinHeight)
                {
                    view.Properties["cell.height"].Value = (float)ucFrame1.MinHeight;
                }
            }
        }

        /// <summary>
        /// Sets both cell and frame sizes to the frame control's minimums, then redraws the view.
        /// </summary>
        private void SetToMinimalValue()
        {
            view.Properties["cell.width"].Value = (float)ucFrame1.MinWidth;
            view.Properties["cell.height"].Value = (float)ucFrame1.MinHeight;
            view.Properties["frame.width"].Value = (float)ucFrame1.MinWidth;
            view.Properties["frame.height"].Value = (float)ucFrame1.MinHeight;
            view.Refresh();
        }
        private void Frm_rf_fp_Batch_ValueSet(object sender, EventArgs e)
        {
            // The cast unboxes, so the view property's Value must hold an int.
            ucCell1.UseFrameSize = (int)view.Properties["_cell.use"].Value;
        }

        private void Frm_rf_fp_Batch_ValueSet_ListNumberUse(object sender, EventArgs e)
        {
            ucListNumber1.Use = (int)view.Properties["ListNumber.Use"].Value;
        }
        /// <summary>
        /// Exposes the user controls under the names the property parser and the dictionary keys
        /// use.
        /// </summary>
        public UCFrame frame { get { return ucFrame1; } }
        public UCCell cell { get { return ucCell1; } }
        public UCListNumber ListNumber { get { return ucListNumber1; } }
        public TextString text { get { return textString; } }
        /// <summary>
        /// Only SetControls reads these top and bottom coordinates; SetControl and GetControl leave
        /// them out.
        /// </summary>
        Views views1 = new Views();
        public Views views { get { return views1; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ver { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double scale
        {
            get
            {
                return ucFrame1.scale;
            }
            set
            {
                ucFrame1.scale = value;
            }
        } 
        /// <summary>
        /// Alternative to SetControls. It passes fewer initial values, shows clickable areas, and
        /// attaches no width or height clamps, so the cell size isn't held to the frame minimum
        /// here.
        /// </summary>
        public void SetControl()
        {
            ucFrame1.SetControls();
            ucFrame1.SetControls(textString);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("ListNumber.Use", ListNumber.Use.ToString());
            dic.Add("cell.width", cell.width.ToString());
            dic.Add("frame.width", frame.width.ToString());
            dic.Add("frame.height", frame.height.ToString());
            dic.Add("cell.height", cell.height.ToString());
            dic.Add("ListNumber.Position.X", ListNumber.Position.X.ToString());
            dic.Add("ListNumber.Position.Y", ListNumber.Position.Y.ToString());
            dic.Add("_cell.use", cell.UseFrameSize.ToString());
            view.ShowClickableAreas = true;
            view.LoadXml($"{AppDefaults.FormDVXPathForWOOD}rf_ef_batch.dvx", dic);
            view.Properties["ListNumber.Use"].ValueSet += Frm_RF_EF_ListNumber;
            view.Properties["_cell.use"].ValueSet += Frm_RF_EF_celluse;
        }

        private void Frm_RF_EF_celluse(object sender, EventArgs e)
        {
            ucCell1.UseFrameSize = (int)view.Properties["_cell.use"].Value;
        }

        private void Frm_RF_EF_ListNumber(object sender, EventArgs e)
        {
            ucListNumber1.Use = (int)view.Properties["ListNumber.Use"].Value;
        }
        /// <summary>
        /// Reverse of the loading path. It fills textString from the frame control and copies each
        /// view property back into the controls. Size and position values go through
        /// Globals.ParseFloat on their string form.
        /// </summary>
        public void GetControl()
        {
            ucFrame1.GetControls(textString);
            ListNumber.Use = (int)view.Properties["ListNumber.Use"].Value;
            cell.width = Globals.ParseFloat(view.Properties["cell.width"].Value.ToString());
            frame.width = Globals.ParseFloat(view.Properties["frame.width"].Value.ToString());
            frame.height = Globals.ParseFloat(view.Properties["frame.height"].Value.ToString());
            cell.height = Globals.ParseFloat(view.Properties["cell.height"].Value.ToString());
            ListNumber.Position.X = Globals.ParseFloat(view.Properties["ListNumber.Position.X"].Value.ToString());
            ListNumber.Position.Y = Globals.ParseFloat(view.Properties["ListNumber.Position.Y"].Value.ToString());
            cell.UseFrameSize = (int)view.Properties["_cell.use"].Value;
        }

        #region Flags
        public void SetMode(string mode)
        {
        }
        #endregion
        
        /// <summary>
        /// Pushes the control's setting into the view. The view's ValueSet handlers push changes
        /// the other way, so the two stay in step.
        /// </summary>
        private void ucCell1_CheckedChanded(object sender, EventArgs e)
        {
            view.Properties["_cell.use"].Value = ucCell1.UseFrameSize;
            view.Refresh();
        }

        private void ucListNumber1_CheckedChanged(object sender, EventArgs e)
        {
            view.Properties["ListNumber.Use"].Value = ucListNumber1.Use;
            view.Refresh();
        }

        /// <summary>
        /// Any change to the frame minimums resets the cell and frame sizes to them.
        /// </summary>
        private void ucFrame1_MinValuesChanged(object sender, EventArgs e)
        {
            SetToMinimalValue();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpAccess.ShowHelp("ar01s03s02s16.htm");
        }

        /// <summary>
        /// Explicit IDialog implementation that shows the form modally through Form.ShowDialog.
        /// </summary>
        DialogResult IDialog.ShowDialog()
        {
            return ShowDialog();
        }
    }

    public class TextString : IStructureProperty
    {
        /// <summary>
        /// Every field starts as an empty string rather than null, so SetNum and other readers get
        /// text even when no input set them.
        /// </summary>
        public TextString()
        {
            this.value = "";
            this.increment = "";
            this.sufix = "";
            this.prefix = "";
        }
        public string value { get; set; }
        public string increment { get; set; }
        public string sufix { get; set; }
        public string prefix { get; set; }
          
    }
}
