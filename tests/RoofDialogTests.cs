using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.FlexiRoof.DvxControls.Entities;
using FENDATIX.FlexiRoof.DvxControls.Entities.Dimensions;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.FlexiRoof.DvxControls.Entities.Clickable;
using FENDATIX.FlexiRoof.RF_EF;
using FENDATIX.FlexiRoof.rf_fp_Batch;
using FENDATIX.Wood.Global;
using Xunit;

namespace FENDATIX.Tests
{
    /// <summary>
    /// The batch dialogs as ShowRFEF and ShowRFFP_B run them: SetDialog, SetControls, ShowDialog,
    /// and again after each measure; the user's steps run on each showing.
    /// </summary>
    public class RoofDialogTests
    {
        internal const string Input = "'((\"frame\" (\"width\" . 420.0) (\"height\" . 297.0) (\"scale\" . 50.0)) (\"cell\" (\"width\" . 400.0) (\"height\" . 280.0) (\"UseFrameSize\" . 0))"
            + " (\"ListNumber\" (\"Position\" (\"X\" . 10.0) (\"Y\" . 12.0)) (\"Use\" . 1)) (\"views\" (\"top\" (\"x\" . 5.0) (\"y\" . 6.0)) (\"bottom\" (\"y\" . 7.0) (\"use\" . 1))))";

        static RoofDialogTests()
        {
            Install();
        }

        /// <summary>The setup step for this checkout and the hub's defaults, as the plug-ins load them.</summary>
        internal static void Install()
        {
            SetupStandIn.Setup.Main(new[] { LoaderTests.Root() });
            Assert.True(AppDefaults.SetDefaults());
        }

        private static string Lisp(ResultBuffer rb) { return Printer.Print(rb.AsArray()); }

        /// <summary>Runs the dialog's loop; each showing takes the next step, then measuring gives 77.</summary>
        private static string Run(IDialog dialog, params Action<Form, DvView>[] steps)
        {
            var form = (Form)dialog;
            int shown = 0;
            form.VisibleChanged += (s, e) => { if (form.Visible) Step(form, steps[shown++]); };
            dialog.SetDialog(TimberTests.Args(Input));
            dialog.SetControls();
            dialog.ShowDialog();
            while (dialog.ExitCode == Globals.ExitCode.ReReadScreen)
            {
                Assert.Equal("linear", dialog.MeasureType);
                dialog.SetValue(77f);
                dialog.ShowDialog();
            }
            return Lisp((ResultBuffer)dialog.GetType().GetProperty("Result").GetValue(dialog));
        }

        private static void Step(Form form, Action<Form, DvView> step)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                step(form, Descendants(form).OfType<DvView>().First(v => v.Properties != null));
            };
            timer.Start();
        }

        internal static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control c in Descendants(child)) yield return c;
            }
        }

        /// <summary>Clicks the dimension of a parameter, types into its edit box and presses Enter.</summary>
        internal static DvEditBox Type(DvView view, string param, string text)
        {
            view.ClickablePackage.Entities.OfType<DvClickShapeArea>().First(a => a.Param != null && a.Param.Name == param).MouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            DvEditBox box = view.Controls.OfType<DvEditBox>().Single();
            Descendants(box).OfType<TextBox>().Single().Text = text;
            return box;
        }

        private static void Click(Form form, string button) { ((Button)form.Controls.Find(button, true)[0]).PerformClick(); }

        public static IEnumerable<object[]> Dialogs()
        {
            yield return new object[] { (Func<IDialog>)(() => new Frm_RF_EF()) };
            yield return new object[] { (Func<IDialog>)(() => new Frm_rf_fp_Batch()) };
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void AValueTypedOnTheDrawingComesBackWithOk(Func<IDialog> create)
        {
            string result = Run(create(), (form, view) =>
            {
                Assert.Equal(420f, view.Properties["frame.width"].Value);
                Assert.Equal(12f, view.Properties["ListNumber.Position.Y"].Value);
                Type(view, "frame.width", "594").PressEnter();
                Type(view, "cell.height", "abc").PressEnter();
                Assert.Equal(280f, view.Properties["cell.height"].Value);
                Click(form, "btnOk");
            });

            Assert.StartsWith("(((\"frame\" (\"width\" . 594.0) (\"height\" . 297.0) (\"scale\" . 50.0)) (\"cell\" (\"width\" . 400.0) (\"height\" . 280.0)", result);
            Assert.Contains("(\"ListNumber\" (\"Position\" (\"X\" . 10.0) (\"Y\" . 12.0))", result);
            Assert.EndsWith("\"eOK\")", result);
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void CancelGivesNilAndTheCancelCode(Func<IDialog> create)
        {
            Assert.Equal("(nil \"eCancel\")", Run(create(), (form, view) =>
            {
                Type(view, "frame.width", "594").PressEnter();
                Click(form, "btnCancel");
            }));
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void AMeasureEndsTheDialogAndTheMeasuredValueFillsTheParameter(Func<IDialog> create)
        {
            string result = Run(create(),
                (form, view) => ((Button)Type(view, "frame.height", "").Controls.Find("button1", true)[0]).PerformClick(),
                (form, view) =>
                {
                    Assert.Equal(77f, view.Properties["frame.height"].Value);
                    Click(form, "btnOk");
                });

            Assert.Contains("(\"height\" . 77.0)", result);
        }
    
        private static Bitmap Draw(DvView view)
        {
            var bitmap = new Bitmap(view.Width, view.Height);
            view.DrawToBitmap(bitmap, new Rectangle(0, 0, view.Width, view.Height));
            return bitmap;
        }

        [Fact]
        public void TheShippedDrawingsShowTheirParametersAndHideWhatIsNotUsed()
        {
            foreach (string file in new[] { AppDefaults.FormDVXPathForWOOD + "rf_ef_batch.dvx", AppDefaults.FormDVXPath + "rf_fp_batch.dvx" })
            {
                var view = new DvView { Width = 640, Height = 460 };
                view.LoadXml(file, new Dictionary<string, string> { { "frame.width", "420" }, { "ListNumber.Use", "1" } });
                DvPackage listNumber = view.Packages.Single(p => p.Name == "listnumber");
                Bitmap before = Draw(view);

                view.Properties["frame.width"].Value = 841f;
                view.Properties["ListNumber.Use"].Value = 0;

                Assert.Contains(view.Packages.SelectMany(p => p.TextEntities).OfType<DvDimLinear>(), d => d.Param.Name == "frame.width" && d.Param.GetValueInString() == "841");
                Assert.False(listNumber.Visibility.Visible);
                Bitmap after = Draw(view);
                Assert.True(QBomTests.Differ(before, after));

                view.Size = new Size(1280, 920);
                Bitmap fitted = Draw(view);
                view.Width = 1281;
                view.Width = 1280;
                Assert.False(QBomTests.Differ(fitted, Draw(view)));
            }

            // A shape without its outline cannot draw; the entities after it are drawn where they
            // would be without it.
            Func<string, Bitmap> drawn = bad =>
            {
                var xml = new XmlDocument();
                xml.LoadXml("<detail><base x=\"10\" y=\"10\" /><width value=\"300\" /><height value=\"200\" /><static-objects><package-names><item value=\"p\" /></package-names></static-objects><packages><package name=\"p\" layer=\"1\">"
                    + bad + "<entity type=\"line\"><start-point x=\"0\" y=\"0\" /><end-point x=\"200\" y=\"100\" /></entity><entity type=\"text\"><text value=\"A\" /><base-point x=\"50\" y=\"20\" /></entity></package></packages></detail>");
                var view = new DvView { Width = 300, Height = 200 };
                view.LoadXml(xml, new Dictionary<string, string>());
                return Draw(view);
            };
            Assert.False(QBomTests.Differ(drawn(""), drawn("<entity type=\"shape\"><base-point x=\"100\" y=\"50\" /></entity>")));
        }

        [Fact]
        public void AParameterConditionSetsAnotherAndVisibilityFollowsTheValues()
        {
            var xml = new XmlDocument();
            xml.LoadXml("<params><param name=\"use\" type=\"int\"><conditions><condition condition-operator=\"=\" condition-value=\"0\" param-name=\"y\" param-value=\"0\" /></conditions></param><param name=\"y\" type=\"real\" /><param name=\"kind\" type=\"str\" /></params>");
            var props = new DvPropertiesList(xml.DocumentElement, new Dictionary<string, string> { { "use", "1" }, { "y", "5.5" }, { "kind", "A" } });
            var visibility = new XmlDocument();
            visibility.LoadXml("<visibility-conditions operator=\"or\"><condition param-name=\"y\" condition-operator=\"&gt;\" condition-value=\"5\" param-value=\"0\" /><condition param-name=\"kind\" condition-operator=\"=\" condition-value=\"B\" param-value=\"\" /></visibility-conditions>");
            var visible = new DvVisibility(visibility.DocumentElement, props);

            Assert.Equal(5.5f, props["y"].Value);
            Assert.True(visible.Visible);
            props["use"].Value = 2;
            Assert.Equal(5.5f, props["y"].Value);
            props["use"].Value = 0;
            Assert.Equal(0f, props["y"].Value);
            Assert.False(visible.Visible);
            props["kind"].Value = "B";
            Assert.True(visible.Visible);
        }
    }
}
