using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FENDATIX.Wood.WH_WOOD_110;
using Xunit;
using static FENDATIX.Tests.SetupDialogTests;

namespace FENDATIX.Tests
{
    /// <summary>The wall panel dialog as Show110 runs it: SetMode, SetDialog, FillDialog, ShowDialog, Result.</summary>
    public class PanelDialogTests
    {
        private static string Layer(string name, int over)
        {
            return "(\"" + name + "\" (\"draw\" . 1) (\"rot\" . 0) (\"t_over\" . " + over + ".0) (\"mat_size_x\" . 1200.0) (\"mat_size_y\" . 3600.0))";
        }

        internal static string Panel(int over = 1)
        {
            return "'((\"name\" . \"WAND 01\") (\"xctc\" . 2) (\"ends\" . \"Shapes\") (\"cfg_frm\" (\"im11\" . \"lhr12_3\") (\"im21\" . \"lsx22_5\") (\"im31\" . \"ldr12_2\") (\"im12\" . \"hsx_1\")"
                + " (\"im32\" . \"dsx11_1\") (\"im13\" . \"rhr11_2\") (\"im23\" . \"rsx11_2\") (\"im33\" . \"rdr11_1\") (\"top_tip\" . 2) (\"ends\" . \"Shapes\"))"
                + " (\"plate_layers\" " + Layer("F1", over) + " " + Layer("F2", 2) + " " + Layer("B1", 3) + " " + Layer("B2", 4) + "))";
        }

        private static void Click(Control control, MouseButtons button, int x, int y)
        {
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        [Fact]
        public void ANewTopTipOverhangAndRotationComeBackWithOk()
        {
            string result = Run(new FrmPanel(), Panel(), form =>
            {
                Click(Find<Control>(form, "ucFrameTip"), MouseButtons.Left, 5, 5);
                Find<NumericUpDown>(form, "txtTop").Value = 100;
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(form, "ucRotate"), new object[] { EventArgs.Empty });
                Find<Button>(form, "btnOk").PerformClick();
            }, form => ((FrmPanel)form).FillDialog());

            Assert.Contains("(\"top_tip\" . 3)", result);
            Assert.Contains("(\"F1\" (\"draw\" . 1) (\"rot\" . 1) (\"t_over\" . 100.0)", result);
            Assert.Contains("(\"F2\" (\"draw\" . 1) (\"rot\" . 0) (\"t_over\" . 2.0)", result);
            Assert.EndsWith("\"eOK\")", result);
        }

        [Fact]
        public void APlatePickedFromTheListComesBackAsPicked()
        {
            string picked = null;
            string result = Run(new FrmPanel(), Panel().Replace("(\"F1\" (\"draw\" . 1)", "(\"F1\" (\"mater\" . \"\") (\"draw\" . 1)"), form =>
            {
                var plate = Find<ComboBox>(form, "cboPlate");
                plate.SelectedItem = picked = plate.Items.Cast<string>().Last(entry => entry != plate.Text);
                Find<Button>(form, "btnOk").PerformClick();
            }, form => ((FrmPanel)form).FillDialog());

            Assert.Contains("(\"F1\" (\"mater\" . \"" + picked + "\")", result);
        }

        [Fact]
        public void TheFrameIsDrawnFromTheImStringsAndTheFrameChosenComesBackInThem()
        {
            var panel = new FrmPanel();
            string result = Run(panel, Panel(), form =>
            {
                Assert.Equal(new[] { 0, 1, 0, 0 }, new[] { panel.cfg_frm.DoubIm12Top, panel.cfg_frm.DoubIm21Left, panel.cfg_frm.DoubIm23Right, panel.cfg_frm.DoubIm32Bottom });
                Assert.Equal(new[] { 3, 5, 2, 2, 2, 1, 1, 2 }, new[] { panel.cfg_frm.LHRIm11, panel.cfg_frm.LSXIm21, panel.cfg_frm.LDRIm31, panel.cfg_frm.RHRIm13, panel.cfg_frm.RSXIm23, panel.cfg_frm.RDRIm33, panel.cfg_frm.DsxIm32, panel.cfg_frm.TopTip });
                Control frame = Find<Control>(form, "ucFrameConstruction");
                Click(frame, MouseButtons.Right, 20, 150);
                Click(frame, MouseButtons.Right, 300, 10);
                Find<Button>(form, "btnOk").PerformClick();
            }, form => ((FrmPanel)form).FillDialog());

            Assert.Contains("(\"im11\" . \"lhr21_1\") (\"im21\" . \"lsx11_1\") (\"im31\" . \"ldr11_2\") (\"im12\" . \"hsx_2\") (\"im32\" . \"dsx11_1\") (\"im13\" . \"rhr21_2\") (\"im23\" . \"rsx11_2\") (\"im33\" . \"rdr11_1\") (\"top_tip\" . 2)", result);
        }

        [Fact]
        public void EachLayerChoiceShowsItsPlateAndAnOverhangOutsideTheBoxThrowsAsTheBoxDoes()
        {
            string result = Run(new FrmPanel(), Panel(), form =>
            {
                var layer = Find<ComboBox>(form, "cboLayer");
                var top = Find<NumericUpDown>(form, "txtTop");
                Assert.Equal(new[] { 2m, 1m, 3m, 4m }, Enumerable.Range(0, 4).Select(i => { layer.SelectedIndex = i; return top.Value; }));
                Find<Button>(form, "btnCancel").PerformClick();
            }, form => ((FrmPanel)form).FillDialog());

            Assert.Equal("(nil \"eCancel\")", result);
            var panel = new FrmPanel();
            panel.SetDialog(TimberTests.Args("\"edit\"", Panel(6000)));
            Assert.Throws<ArgumentOutOfRangeException>(() => panel.FillDialog());
        }
    }
}
