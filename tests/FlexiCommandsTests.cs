using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FENDATIX.FlexiRoof.rf_gp.Communication;
using FENDATIX.FlexiRoof.rf_gp_split;
using FENDATIX.Wood.Global.Components;
using Xunit;
using static FENDATIX.Tests.HubTests;
using static FENDATIX.Tests.SetupDialogTests;

namespace FENDATIX.Tests
{
    /// <summary>The roof plug-in's Lisp functions and commands (007 FlexiCommands) as the host calls them.</summary>
    public class FlexiCommandsTests
    {
        /// <summary>
        /// The leading quote is cut off with Substring(1) before comparing, since the returned list
        /// is printed without it.
        /// </summary>
        private const string Panel = "'((\"copies\" . 2) (\"copies_mirr\" . 1) (\"name\" . \"E-1\") (\"X\" . 100.0) (\"Y\" . -50.0) (\"frame\" (\"construction\" (\"join_top_left\" . 1) (\"join_bottom_right\" . 2))"
            + " (\"timber\" (\"B\" . 80.0) (\"H\" . 200.0) (\"density\" . 450.0) (\"code\" . \"K1\") (\"material\" . \"C24\"))) (\"left_side\" (\"label\" . \"L\") (\"overlap_panlatten\" . 5.0) (\"overlap_plates\" . 12.5) (\"detail_template\" . \"D1\") (\"timbering_ctc\" . 600.0))"
            + " (\"right_corner\" (\"label\" . \"RC\")) (\"plates_dir\" . 1))";
        private const string Split = "'((\"split\" (\"total_width\" . 1200.0) (\"gap\" . 5.0) (\"std_count\" . 3) (\"split_rest_end\" . 1)) (\"timbering\" (\"frame_H\" . 200.0) (\"plates_dir\" . 1) (\"end_count_double\" . 2) (\"end_offset_double\" . 45.0)))";
        private const string Setup = "'((\"timber\" (\"use\" . 1) (\"B\" . 80.0) (\"material\" . \"C24\")) (\"panlatten\" (\"ends\" . \"Shapes\") (\"constraints\" (\"interval\" . 350.0)) (\"top_timber\" (\"H\" . 40.0)))"
            + " (\"plates\" (\"rotation\" . 1) (\"bottom_plate\" (\"code\" . \"P1\")) (\"economy_timber\" (\"density\" . 450.0))) (\"isolation_foil\" (\"isolation\" (\"thickness\" . 120.0)) (\"top_foil\" (\"material\" . \"PE\")))"
            + " (\"tengel\" (\"B\" . 50.0) (\"timber\" (\"code\" . \"T\"))) (\"window_left\" (\"count\" . 2) (\"supp_draw\" . 1) (\"supp_shorten\" . 1)) (\"common_data\" (\"scale\" . 50.0) (\"default_name_prefix\" . \"DP\") (\"label_y_offset\" . 7.5)))";

        /// <summary>A member of the data object in the dialog's property grid, by its path.</summary>
        private static object Member(Form form, string path)
        {
            // An unknown name makes GetProperty return null, so a wrong path fails with a
            // NullReferenceException, not an assertion message.
            object o = Find<PropertyGrid>(form, "propertyGrid").SelectedObject;
            foreach (string name in path.Split('.'))
                o = o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance).GetValue(o);
            return o;
        }

        [Theory]
        [InlineData("ShowGPWIN", "FrmGpWindowEdit")]
        [InlineData("ShowWIN", "FrmMsvWindowEdit")]
        [InlineData("ShowRFFP", "Form_rf_fp")]
        [InlineData("ShowRFMSV", "FrmMsvEdit")]
        [InlineData("ShowDET \"select_template\"", "SelectTemplate")]
        [InlineData("ShowDET \"detail\"", "SetDetailTemplate")]
        [InlineData("ShowDETEDIT", "EditDetailFrm")]
        public void ADialogKnownOnlyByItsCallEditsThePairsOfItsList(string call, string dialog)
        {
            // Row 0 holds "name" and row 1 "width"; the text "1200" comes back as the real 1200.0,
            // so the cell keeps the kind of its original value.
            string result = Run("(" + call + " '((\"name\" . \"W1\") (\"width\" . 900.0)))", form =>
            {
                Assert.Equal(dialog, form.GetType().Name);
                Find<DataGridView>(form, "grid").Rows[1].Cells[1].Value = "1200";
                Find<Button>(form, "btnOk").PerformClick();
            });

            Assert.Equal("(((\"name\" . \"W1\") (\"width\" . 1200.0)) \"eOK\")", result);
        }

        [Fact]
        public void APanelsContractIsFilledFromTheListAndAChangeComesBackWhileAValueOfTheWrongKindIsRefused()
        {
            // copies_mirr is given as text where the contract holds a number, to show the value is
            // not taken over.
            string result = Run("(ShowRFGP " + Panel.Replace("(\"copies_mirr\" . 1)", "(\"copies_mirr\" . \"one\")") + ")", form =>
            {
                // The refused copies_mirr reads 0 in the contract, while the other values keep
                // their kinds: 2 stays an integer and 200.0 a real.
                Assert.Equal(new object[] { 2, 0, 1, 200.0, "K1", 12.5, "RC", 1 }, new[] { "copies", "copies_mirr", "frame.construction.join_top_left", "frame.timber.H", "frame.timber.code", "left_side.overlap_plates", "right_corner.label", "plates_dir" }.Select(p => Member(form, p)));
                ((ISide)Member(form, "left_side")).overlap_plates = 20;
                Find<Button>(form, "btnOk").PerformClick();
            });

            // The refused text "one" goes back exactly as it came, and the edited 20 comes back
            // printed as 20.0.
            Assert.Equal("(" + Panel.Substring(1).Replace("12.5", "20.0").Replace("(\"copies_mirr\" . 1)", "(\"copies_mirr\" . \"one\")") + " \"eOK\")", result);
        }

        [Fact]
        public void ASplitAndItsTimberingAreFilledFromTheListAndComeBack()
        {
            string result = Run("(ShowRFGPSPLIT " + Split + ")", form =>
            {
                // Values are listed in the same order as the paths beside them, so both arrays
                // must change together.
                Assert.Equal(new object[] { 1200.0, 3, 1, 200.0, 2, 45.0 }, new[] { "split.total_width", "split.std_count", "split.split_rest_end", "timbering.frame_H", "timbering.end_count_double", "timbering.end_offset_double" }.Select(p => Member(form, p)));
                ((Split)Member(form, "split")).gap = 8;
                Find<Button>(form, "btnOk").PerformClick();
            });

            // The integer 8 set on gap comes back as the real 8.0; every other pair comes back as
            // it was sent.
            Assert.Equal("(" + Split.Substring(1).Replace("(\"gap\" . 5.0)", "(\"gap\" . 8.0)") + " \"eOK\")", result);
        }

        [Fact]
        public void TheGlobalSetupsContractsFoilsAndCommonDataAreFilledFromTheListAndComeBack()
        {
            string result = Run("(ShowRFGS " + Setup + ")", form =>
            {
                Assert.Equal(new object[] { 80.0, "Shapes", 350.0, 40.0, 1, "P1", 450.0, 120.0, "PE", 50.0, "T", 2, 1, 1, 50.0, "DP", 7.5 },
                    new[] { "timber.B", "panlatten.ends", "panlatten.constraints.interval", "panlatten.top_timber.H", "plates.rotation", "plates.bottom_plate.code", "plates.economy_timber.density", "isolation_foil.isolation.thickness", "isolation_foil.top_foil.material",
                        "tengel.B", "tengel.timber.code", "window_left.count", "window_left.supp_draw", "window_left.supp_shorten", "common_data.scale", "common_data.default_name_prefix", "common_data.label_y_offset" }.Select(p => Member(form, p)));
                // The foil combo lists more than the single value in the list, so it has to be
                // filled from elsewhere.
                Assert.Contains("PE 0.2", Find<ComboBox>(form, "top_foil").Items.Cast<string>());
                // The prefix text box writes common_data.default_name_prefix, so "DP" comes back
                // as "RF".
                Find<TextBox>(form, "prefixbox").Text = "RF";
                Find<Button>(form, "btnOk").PerformClick();
            });

            Assert.Equal("(" + Setup.Substring(1).Replace("\"DP\"", "\"RF\"") + " \"eOK\")", result);
        }

        [Fact]
        public void TheTestCommandsShowThePanelEditorAndTheBatchDialogWithoutAList()
        {
            // No list is passed, so the editor shows built-in values: Y is -100.0 here, not the
            // -50.0 of Panel. Cancelling still returns "".
            Assert.Equal("", Run("TestRfGp", form =>
            {
                Assert.Equal(new object[] { "E-1", -100.0 }, new[] { "name", "Y" }.Select(p => Member(form, p)));
                Find<Button>(form, "btnCancel").PerformClick();
            }));
            Assert.Equal("", Run("TestRfFpBatch", form => Find<Button>(form, "btnOk").PerformClick()));
        }
    }
}
