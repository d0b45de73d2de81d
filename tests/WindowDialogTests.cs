/*
 * Tests open FrmWindow with a Lisp window description through the shared Run helper from
 * SetupDialogTests. They act on the form's controls in a callback and check the Lisp text the
 * dialog returns. The description covers the section, lintels, detail texts, sizes and three edge
 * pieces. Plate is one material text, used both as input and in the expected answer.
 */
using System.Linq;
using System.Windows.Forms;
using FENDATIX.Wood.Global.Components;
using FENDATIX.Wood.WH_WOOD_120;
using FENDATIX.Wood.WH_WOOD_120.Components;
using Xunit;
using static FENDATIX.Tests.SetupDialogTests;

namespace FENDATIX.Tests
{
    /// <summary>The window dialog as Show120 runs it: SetMode, SetDialog, FillDialog, ShowDialog, Result.</summary>
    public class WindowDialogTests
    {
        private const string Plate = "12 mm Fermacell                      1200x3600";
        /// <summary>
        /// The left edge piece starts with a different plate than the right one, and the top edge
        /// piece is timber with draw 0. L_TopCnt 20 is given on purpose and is checked by the
        /// second test.
        /// </summary>
        internal const string Window = "'((\"material\" . \"C24\") (\"code\" . \"K1\") (\"B\" . 140) (\"H\" . 38) (\"L_BotYes\" . 1) (\"L_KYes\" . 0) (\"L_TopYes\" . 0) (\"L_VerCntL\" . 1) (\"L_VerCntR\" . 1) (\"L_TopCnt\" . 20) (\"L_BottomCnt\" . 2)"
            + " (\"lmaterial\" . \"C24\") (\"lcode\" . \"K1\") (\"Bl\" . 140) (\"Hl\" . 38) (\"lint_num\" . 2) (\"cfg_det\" (\"desc_L\" . \"a\") (\"desc_R\" . \"b\") (\"desc_B\" . \"c\") (\"desc_T\" . \"d\")) (\"sirka\" . 600.0) (\"vyska\" . 900.0) (\"side_l\" . 1) (\"side_r\" . 1) (\"front_lw_over\" . 5.0)"
            + " (\"kantstukken\" (\"lt_corn\" . \"h_goes_thru\") (\"l_side\" (\"draw\" . 1) (\"type_mat\" . \"plate\") (\"code\" . \"K1\") (\"art_nr\" . \"18 mm OSB                            1250x2500\") (\"B\" . 100.0) (\"H\" . 12.0))"
            + " (\"r_side\" (\"draw\" . 1) (\"type_mat\" . \"plate\") (\"code\" . \"K2\") (\"art_nr\" . \"" + Plate + "\") (\"B\" . 100.0) (\"H\" . 12.0)) (\"t_side\" (\"draw\" . 0) (\"type_mat\" . \"timber\") (\"art_nr\" . \"GL24h\"))))";

        [Fact]
        public void AWindowsSectionLintelsAndEdgePieceComeBackWithOk()
        {
            // The first callback sets the left edge piece's plate to Plate, the top lintel count
            // to 3 and the lintel number to 4, then presses OK. The second callback calls
            // FillDialog. The asserts show the edits in the result, the untouched entries passed
            // through unchanged, and a final "eOK".
            string result = Run(new FrmWindow(), Window, form =>
            {
                Find<Control>(form, "ucSideL").Controls.Find("cboKPlate", true).OfType<UcPlateEdit>().Single().MaterialText = Plate;
                ((NumericUpDown)form.Controls.Find("txtTopLintelCount", true)[0]).Value = 3;
                Find<TextBox>(form, "txtLintNum").Text = "4";
                Find<Button>(form, "btnOk").PerformClick();
            }, form => ((FrmWindow)form).FillDialog());

            Assert.Contains("(\"L_TopCnt\" . 3) (\"L_BottomCnt\" . 2)", result);
            Assert.Contains("(\"lint_num\" . 4)", result);
            Assert.Contains("(\"desc_L\" . \"a\")", result);
            Assert.Contains("(\"l_side\" (\"draw\" . 1) (\"type_mat\" . \"plate\") (\"code\" . \"K1\") (\"art_nr\" . \"" + Plate + "\")", result);
            Assert.Contains("(\"r_side\" (\"draw\" . 1) (\"type_mat\" . \"plate\") (\"code\" . \"K2\") (\"art_nr\" . \"" + Plate + "\")", result);
            Assert.Contains("(\"t_side\" (\"draw\" . 0) (\"type_mat\" . \"timber\") (\"art_nr\" . \"GL24h\"))", result);
            Assert.EndsWith("\"eOK\")", result);
        }

        [Fact]
        public void ALintelCountOutsideTheBoxsRangeKeepsTheBoxsValueAndCancelGivesNil()
        {
            // The input's top lintel count of 20 is outside the box's range, so the form keeps 1.
            // The left edge piece still holds its input material before Cancel, and Cancel returns
            // (nil "eCancel") with no data.
            var window = new FrmWindow();
            string result = Run(window, Window, form =>
            {
                Assert.Equal(1, window.L_TopCnt);
                Assert.Equal("18 mm OSB                            1250x2500", window.kantstukken.l_side.art_nr);
                Find<Button>(form, "btnCancel").PerformClick();
            });

            Assert.Equal("(nil \"eCancel\")", result);
        }
    }
}
