/*
 * Exposes AutoCAD LISP functions that open editing dialogs and pass each dialog's Result back to
 * LISP, plus two commands that open dialogs directly for testing. Most LISP functions build a form
 * and hand it, along with the LISP arguments, to the shared ShowDialog helper. The helper loads
 * the arguments, sets up the controls and shows the form. While the form closes asking for a
 * picked point, the helper prompts in the editor for a distance or angle, passes the value back
 * and reopens the form. Construction runs Initialize, which loads the application defaults.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.NetFlexiRoof
{
    public class FlexiCommands {
        public FlexiCommands() {
            Initialize();
        }

        public void Initialize() {
            Globals.Ed.WriteMessage( "\nLoading NET support libraries and settings.");
            // When the defaults fail to load, a message is written and Terminate is called, but
            // Terminate's body is empty, so construction still completes.
            if (!AppDefaults.SetDefaults()) {
                Globals.Ed.WriteMessage( "\nError loading application defaults.");
                this.Terminate();
            }
        }

        public void Terminate() {
        }

        [LispFunction("ShowRFGPSPLIT", "RFGPSPLITID") ]
        public Object ShowRFGPSPLIT( ResultBuffer args) {
            rf_gp_split.FrmSplitGpPanel myDialog = new rf_gp_split.FrmSplitGpPanel();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }

        [LispFunction("ShowGPWIN", "RFGPWINID")]
        public Object ShowGPWIN( ResultBuffer args) {
            rf_win.FrmGpWindowEdit myDialog = new rf_win.FrmGpWindowEdit();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }

        [LispFunction("ShowWIN", "RFWINID")]
        public Object ShowWIN( ResultBuffer args) {
            rf_win.FrmMsvWindowEdit myDialog = new rf_win.FrmMsvWindowEdit();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }

        [LispFunction("ShowRFGP", "RFGPID")]
        public Object ShowRFGP( ResultBuffer args) {
            rf_gp.FrmPanelEdit myDialog = new rf_gp.FrmPanelEdit();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }

        [LispFunction("ShowRFFP", "RFFPID")]
        public Object ShowRFFP( ResultBuffer args) {
            rf_fp.Form_rf_fp myDialog = new rf_fp.Form_rf_fp();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }

        [LispFunction("ShowRFFP_B", "RFFP_BID")]
        public Object ShowRFFP_B( ResultBuffer args) {
            rf_fp_Batch.Frm_rf_fp_Batch myDialog = new rf_fp_Batch.Frm_rf_fp_Batch();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }
        


        /// <summary>
        /// This calls SetDialog and ShowDialog directly and skips SetControls and the helper's
        /// pick-point loop, so this form never returns to the editor for a measured value.
        /// </summary>
        [LispFunction("ShowRFMSV", "RFMSVID")]
        public Object ShowRFMSV( ResultBuffer args) {
            rf_msv.FrmMsvEdit myDialog = new rf_msv.FrmMsvEdit();
            myDialog.SetDialog(args);
            myDialog.ShowDialog();
            return myDialog.Result;
        }

        [LispFunction("ShowRFGS", "RFGSID")]
        public Object ShowRFGS( ResultBuffer args) {
            rf_gs.GlobalSetupFrm myDialog = new rf_gs.GlobalSetupFrm();
            // SetControl runs before the helper calls SetDialog, so it acts before the LISP
            // arguments are loaded.
            myDialog.SetControl();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }

        [LispFunction("ShowDET", "DETID")]
        public Object ShowDET( ResultBuffer args) {
            // The first LISP argument chooses the form: the string "select_template" opens the
            // template picker, and any other value opens the detail-template setter.
            if (args.AsArray()[0].Value.ToString() == "select_template") {
                det.SelectTemplate myDialog = new det.SelectTemplate();
                ShowDialog(myDialog , args);
                return myDialog.Result;
            }
            det.SetDetailTemplate myDialog2 = new det.SetDetailTemplate();
            ShowDialog(myDialog2, args);
            return myDialog2.Result;
        }

        [LispFunction("ShowDETEDIT", "DETEDITID")]
        public Object ShowDETEDIT(ResultBuffer args)
        {
            det.EditDetailFrm myDialog = new det.EditDetailFrm();
            ShowDialog(myDialog, args);
            return myDialog.Result;
        }
        /// <summary>
        /// The order matters here: the arguments are loaded before the controls are set up, and
        /// then the form is shown modally.
        /// </summary>
        private void ShowDialog(IDialog frm, ResultBuffer args) {
            frm.SetDialog(args);
            frm.SetControls();
            frm.ShowDialog();
            // Each pass starts with the form closed, so the user can pick in the drawing. The loop
            // ends only when the form exits with a code other than PICKPOINT.
            while(frm.ExitCode == Globals.ExitCode.PICKPOINT) {
                if (frm.MeasureType == "linear")
                {
                    PromptDoubleResult pdr = Globals.Ed.GetDistance(new PromptDistanceOptions("\n\nSpecify first point"));
                    if (pdr.Status == PromptStatus.OK)
                    {
                        // The distance is converted through decimal to float. A cancelled prompt
                        // leaves the form's value unchanged, but the form is still reopened.
                        frm.SetValue((float)(decimal)pdr.Value);
                    }
                }
                // A MeasureType other than "linear" or "angular" gives no prompt at all. The form
                // simply reopens.
                if (frm.MeasureType == "angular")
                {
                    // GetAngle returns the angle in radians, and that value is passed to the form
                    // as it is.
                    PromptDoubleResult pdr = Globals.Ed.GetAngle(new PromptAngleOptions("\n\nSpecify first point"));
                    if (pdr.Status == PromptStatus.OK)
                    {
                        frm.SetValue((float)(decimal)pdr.Value);
                    }
                }
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// AutoCAD registers the command name TestRfFpBatch, not the method name. Any exception
        /// raised while creating or showing the batch form is swallowed.
        /// </summary>
        [CommandMethod("TestRfFpBatch")]
        public void TestRfMsv()
        {
            try
            {
                rf_fp_Batch.Frm_rf_fp_Batch myDialog = new rf_fp_Batch.Frm_rf_fp_Batch();
                myDialog.ShowDialog();
            }
            catch (System.Exception)
            {
            }
        }

        [CommandMethod("TestRfGp")]
        public void TestRfGp()
        {
            // An empty buffer means SetDialog sees no arguments. The fields below are then
            // overwritten with fixed sample values before FillDialog pushes them into the
            // controls.
            ResultBuffer args = new ResultBuffer();
            rf_gp.FrmPanelEdit myDialog = new rf_gp.FrmPanelEdit();
            myDialog.SetDialog( args );

            //fill in dummy data
            myDialog.copies = 1;
            myDialog.copies_mirr = 0;
            myDialog.name = "E-1";
            myDialog.X = 0;
            myDialog.Y = -100;
            myDialog.construction.join_bottom_left = 0;
            myDialog.construction.join_bottom_right = 0;
            myDialog.construction.join_top_left = 0;
            myDialog.construction.join_top_right = 0;
            myDialog.left_side.label = "";
            myDialog.left_side.overlap_panlatten = 0;
            myDialog.left_side.overlap_plates = 0;
            myDialog.right_side.label = "";
            myDialog.right_side.overlap_panlatten = 0;
            myDialog.right_side.overlap_plates = 0;
            myDialog.plates_dir = 0;
            myDialog.left_side.detail_template = "";
            myDialog.right_side.detail_template = "";
            myDialog.left_side.timbering_ctc = 0;
            myDialog.right_side.timbering_ctc = 0;
            myDialog.FillDialog();

            // The form is shown without the helper, so there is no pick-point loop and its Result
            // is not returned.
            myDialog.ShowDialog();
        }
    }
}
