/*
 * Runs a modal setup dialog for a batch of roof flat panels and exchanges its values with the
 * caller as AutoCAD result buffers of Lisp-typed values. SetDialog keeps the incoming array in
 * vals and parses it onto this form. SetControls then copies the current control values into a
 * DvView preview loaded from rf_fp_batch.dvx and hooks handlers on its properties. The cell and
 * list-number checkboxes and their matching view properties are kept in step in both directions.
 * On OK, GetControl reads the preview back onto the controls, the array is parsed again and an eOK
 * result is built; Cancel builds (nil "eCancel"), and a measure request from the preview hides the
 * form with ExitCode Measure.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.FlexiRoof.RF_EF;
using FENDATIX.Wood.Global;
using System;
using System.Collections.Generic;
using FENDATIX.Wood.Global.ProductLine;
using System.ComponentModel;
using System.Windows.Forms;

namespace FENDATIX.FlexiRoof.rf_fp_Batch
{
    public partial class Frm_rf_fp_Batch : System.Windows.Forms.Form,IDialog
    {
         /// <summary>
         /// The preview hosted in previewpanel; its named properties hold the values that the OK
         /// path reads back.
         /// </summary>
         DvView view;
        /// <summary>
        /// The caller's input array from SetDialog; OK parses it a second time and builds the
        /// result from it, and it stays null if SetDialog was never called.
        /// </summary>
        Autodesk.AutoCAD.DatabaseServices.TypedValue[] vals;

        /// <summary>
        /// Parallel format lists: the same index in the names, widths, heights and the four short
        /// attribute lists describes one format, and all seven are handed to ucFrame1.SetList
        /// together in SetControls.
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
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewData viewws { get; set; }

        /// <summary>
        /// ExitCode is set before the null check, so OK is reported even when no result can be
        /// built.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            ExitCode = Globals.ExitCode.OK;
            // Shown without SetDialog (TestRfFpBatch), it has no list and no drawing to read.
            if (vals != null)
            {
                this.GetControl();
                // GetControl runs first so that this second parse and GenerateResult come after
                // the edited preview values are copied back onto the controls.
                PropertiesParser.Parse(this, vals, true);
                Result = PropertiesParser.GenerateResult(vals, "eOK");
            }
            // btnOk has no DialogResult, so callers tell OK apart through ExitCode and Result
            // rather than through ShowDialog's return value.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ExitCode = Globals.ExitCode.Cancel;
            // The cancel result is one Lisp list holding nil followed by the text eCancel, and it
            // replaces any earlier result.
            Result = new ResultBuffer();
            Result.Add(new TypedValue((int)LispDataType.ListBegin));
            Result.Add(new TypedValue((int)LispDataType.Nil));
            Result.Add(new TypedValue((int)LispDataType.Text, "eCancel"));
            Result.Add(new TypedValue((int)LispDataType.ListEnd));
            this.Close();
        }



        #region IDialog Members

        public void SetDialog(ResultBuffer input)
        {
            vals = input.AsArray();
            PropertiesParser.Parse(this, input.AsArray(),false);
            
        }

        /// <summary>
        /// Stays null until OK, with an input array, or Cancel sets it; a measure request leaves it
        /// unchanged.
        /// </summary>
        public ResultBuffer Result
        {
            get;
            private set;
        }

        /// <summary>
        /// Explicit interface member, so IDialog callers get the form's modal ShowDialog.
        /// </summary>
        DialogResult IDialog.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion

        #region rf_fp_Batch member
        public Globals.ExitCode ExitCode
        {
            get;
            private set;
        }
        public Frm_rf_fp_Batch()
        {
            format_names = new List<string>();
            format_widths = new List<double>();
            format_heights = new List<double>();
            format_atr1 = new List<short>();
            format_atr2 = new List<short>();
            format_atr3 = new List<short>();
            format_atr4 = new List<short>();
            Result = null;
            views = new ViewData();
            InitializeComponent();
            // The view is created after InitializeComponent because it is added to previewpanel,
            // which InitializeComponent creates.
            view = new DvView();
            view.GoMeasure += view_GoMeasure;
            view.Dock = DockStyle.Fill;

            view.Width = (int)(Width * .9) ;  //using this to control the width of draw preview
            
          
            // Column 1 is the auto-sized column between two 50 percent columns, so the width set
            // above (for example 540 for a form Width of 600) decides how wide the preview is.
            previewpanel.Controls.Add(view, 1, 0);


            ucFrame1.DisableFrameNumber();

        }

        /// <summary>
        /// Records which property to fill and how it is measured, marks the exit as Measure and
        /// hides the form; the caller then measures and passes the number to SetValue.
        /// </summary>
        private void view_GoMeasure(string paramName, string measureType)
        {
            ParamName = paramName;
            MeasureType = measureType;
            this.ExitCode = Globals.ExitCode.Measure;
            this.Hide();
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
        /// Writes into the property named by the last GoMeasure request, so it only works after
        /// view_GoMeasure has set ParamName.
        /// </summary>
        public void SetValue(float value)
        {
            view.Properties[ParamName].Value = value;
        }
        public void SetControls()
        {
            // Keys are the property names used by the dvx file and values are the current control
            // values as text, so the preview starts from the values already on the controls.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("frame.width", frame.width.ToString());
            dict.Add("cell.width", cell.width.ToString());
            dict.Add("views.top.y", views.top.y.ToString());
            dict.Add("frame.height", frame.height.ToString());
            dict.Add("cell.height", cell.height.ToString());
            dict.Add("views.top.x", views.top.x.ToString());
            dict.Add("ListNumber.Position.X", ListNumber.Position.X.ToString());
            dict.Add("ListNumber.Position.Y", ListNumber.Position.Y.ToString());
            dict.Add("views.bottom.y", views.bottom.y.ToString());
            dict.Add("views.bottom.use", views.bottom.use.ToString());
            dict.Add("_cell.use", this.cell.UseFrameSize.ToString());
            dict.Add("ListNumber.Use", this.ListNumber.Use.ToString());

            view.LoadXml(AppDefaults.FormDVXPath + "rf_fp_batch.dvx", dict);
            // The two Use handlers copy preview changes back to the checkboxes, and the width and
            // height handlers keep the cell size at or above the frame minimum.
            view.Properties["_cell.use"].ValueSet += Frm_rf_fp_Batch_ValueSet;
            view.Properties["ListNumber.Use"].ValueSet += Frm_rf_fp_Batch_ValueSet_ListNumberUse;
            view.Properties["cell.width"].ValueSet += Width_ValueSet;
            view.Properties["cell.height"].ValueSet += Height_ValueSet;



            ucFrame1.SetList(format_names, format_widths, format_heights, format_atr1, format_atr2, format_atr3, format_atr4);
            ucFrame1.SetControls();
            // When the cell follows the frame size, cell and frame sizes are reset to the frame
            // minimums after the format list is applied.
            if (cell.UseFrameSize== 1)
            {
                SetToMinimalValue();
            }
           

        }
        /// <summary>
        /// Copies the preview values back onto the controls after ucFrame1 has collected its own
        /// inputs; each numeric field goes through ToString and TryParseDouble, so both float and
        /// text values are accepted.
        /// </summary>
        public void GetControl()
        {
            ucFrame1.GetControls();

            double val = 0;
            Globals.TryParseDouble((view.Properties["frame.width"].Value).ToString(), out val);
            frame.width = val;

            Globals.TryParseDouble((view.Properties["frame.height"].Value).ToString(), out val);
            frame.height = val;

            Globals.TryParseDouble((view.Properties["cell.width"].Value).ToString(), out val);
            cell.width = val;

            Globals.TryParseDouble((view.Properties["cell.height"].Value).ToString(), out val);
            cell.height = val;

            Globals.TryParseDouble((view.Properties["views.top.y"].Value).ToString(), out val);
            views.top.y = val;

            Globals.TryParseDouble((view.Properties["views.top.x"].Value).ToString(), out val);
            views.top.x = val;

            Globals.TryParseDouble((view.Properties["ListNumber.Position.X"].Value).ToString(), out val);
            ListNumber.Position.X = val;

            Globals.TryParseDouble((view.Properties["ListNumber.Position.Y"].Value).ToString(), out val);
            ListNumber.Position.Y = val;

            Globals.TryParseDouble((view.Properties["views.bottom.y"].Value).ToString(), out val);
            views.bottom.y = val;

            // The two Use fields are cast directly, so these properties must hold boxed ints; a
            // boxed float or a string would throw InvalidCastException.
            views.bottom.use = (int)(view.Properties["views.bottom.use"].Value);

            ListNumber.Use = (int)(view.Properties["ListNumber.Use"].Value);

         
        }
        /// <summary>
        /// These accessors give the child controls the names used in SetControls' dictionary keys,
        /// such as frame.width and cell.height.
        /// </summary>
        public UCFrame frame
        {
            get { return this.ucFrame1; }
        }
        public UCCell cell
        {
            get { return this.ucCell1; }
        }
        public UCListNumber ListNumber
        {
            get { return this.ucListNumber1; }
        }
        public UCDraw draw
        {
            get { return this.ucDraw1; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ver { get; set; }

        /// <summary>
        /// The value is held by ucFrame1; this property only forwards to it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double scale { get { return ucFrame1.scale; } 
            set{ ucFrame1.scale = value;} }



        public ViewData views { get; set; }

        /// <summary>
        /// Sets _cell.use to the cell checkbox state and repaints; Frm_rf_fp_Batch_ValueSet handles
        /// the other direction.
        /// </summary>
        private void ucCell1_CheckedChanded(object sender, EventArgs e)
        {
            view.Properties["_cell.use"].Value = this.ucCell1.UseFrameSize;
            view.Refresh();
        }

        private void Frm_rf_fp_Batch_ValueSet(object sender, EventArgs e)
        {
            this.ucCell1.UseFrameSize = (int)(view.Properties["_cell.use"].Value);
        }

        private void Frm_rf_fp_Batch_ValueSet_ListNumberUse(object sender, EventArgs e)
        {
            this.ucListNumber1.Use = (int)(view.Properties["ListNumber.Use"].Value);
        }

        /// <summary>
        /// Same two-way link for ListNumber.Use, paired with
        /// Frm_rf_fp_Batch_ValueSet_ListNumberUse.
        /// </summary>
        private void ucListNumber1_CheckedChanged(object sender, EventArgs e)
        {
            view.Properties["ListNumber.Use"].Value = this.ucListNumber1.Use;
            view.Refresh();
        }

        private void Frm_rf_fp_Batch_Load(object sender, EventArgs e)
        {

        }

        private void Frm_rf_fp_Batch_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void ucDraw1_Load(object sender, EventArgs e)
        {

        }

        private void ucListNumber1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on every change of the frame minimums, whether or not the cell follows the frame
        /// size.
        /// </summary>
        private void ucFrame1_MinValuesChanged(object sender, EventArgs e)
        {
            SetToMinimalValue();
        }
        /// <summary>
        /// Overwrites both cell and frame sizes with ucFrame1's minimums as floats and repaints, so
        /// any width or height typed earlier is replaced.
        /// </summary>
        private void SetToMinimalValue()
        {
            view.Properties["cell.width"].Value = (float)ucFrame1.MinWidth;
            view.Properties["cell.height"].Value = (float)ucFrame1.MinHeight;
            view.Properties["frame.width"].Value = (float)ucFrame1.MinWidth;
            view.Properties["frame.height"].Value = (float)ucFrame1.MinHeight;
            view.Refresh();



        }

        /// <summary>
        /// Raises the cell width to the frame minimum only while the cell follows the frame size:
        /// with MinWidth 600, an entered 450 becomes 600 while 700 stays. If that assignment raises
        /// ValueSet again, the second check finds 600 not below 600 and stops.
        /// </summary>
        private void Width_ValueSet(object sender, EventArgs e)
        {
            if (ucCell1.UseFrameSize == 1 && (float)(view.Properties["cell.width"].Value) < (float)ucFrame1.MinWidth)
            {
                view.Properties["cell.width"].Value = (float)ucFrame1.MinWidth;
            }
        }
        /// <summary>
        /// Same rule for height against MinHeight.
        /// </summary>
        private void Height_ValueSet(object sender, EventArgs e)
        {
            if (ucCell1.UseFrameSize == 1 && (float)(view.Properties["cell.height"].Value) < (float)ucFrame1.MinHeight)
            {
                view.Properties["cell.height"].Value = (float)ucFrame1.MinHeight;
            }

        }

        /// <summary>
        /// Opens the help page for this dialog.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpAccess.ShowHelp("ar01s03s02s16.htm");
        }

        #endregion
    }


}
