using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.Wood.Global;
using Xunit;
using static FENDATIX.Tests.SetupDialogTests;

namespace FENDATIX.Tests
{
    /// <summary>The hub's Lisp functions and commands (008) as the host calls them; each window that shows takes the next step.</summary>
    public class HubTests
    {
        /// <summary>
        /// Runs once before any test in this class calls into the host.
        /// </summary>
        static HubTests()
        {
            RoofDialogTests.Install();
        }

        /// <summary>Runs a line in the host; each time a window shows, the next step gets it.</summary>
        internal static string Run(string line, params Action<Form>[] steps)
        {
            return Run(() => TimberTests.Run(line), steps);
        }

        /// <summary>Makes the call; each time a window shows, the next step gets it.</summary>
        internal static string Run(Func<string> call, params Action<Form>[] steps)
        {
            // Steps are used in the order windows show; windows beyond the last step get no step.
            int next = 0;
            var hooked = new HashSet<Form>();
            Action<Form> step = form =>
            {
                if (next >= steps.Length) return;
                Action<Form> action = steps[next++];
                // The step waits 50 ms on a one-shot timer so it runs from the window's own
                // message loop, not inside the event that reported it.
                var once = new Timer { Interval = 50 };
                once.Tick += (s, e) => { once.Dispose(); action(form); };
                once.Start();
            };
            // ShowDialog blocks call(), but WinForms timers still tick inside the modal loop, so
            // this polling can find each dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // hooked.Add is false for forms already seen, so each form is hooked once; ToList
                // runs that side effect over all forms before any handler is attached.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && hooked.Add(f)).ToList())
                {
                    // A dialog that hides and shows again, such as after a measure at the prompt,
                    // gets the next step from this handler.
                    form.VisibleChanged += (fs, fe) => { if (form.Visible) step(form); };
                    step(form);
                }
            };
            timer.Start();
            try { return call(); }
            finally { timer.Dispose(); }
        }

        /// <summary>What the line writes to the command line, and what it returns.</summary>
        private static string[] Written(string line)
        {
            // The command line's output is caught from Console.Out; the finally restores it for
            // later tests.
            TextWriter saved = Console.Out;
            var written = new StringWriter();
            Console.SetOut(written);
            try
            {
                string result = TimberTests.Run(line);
                return new[] { written.ToString(), result };
            }
            finally { Console.SetOut(saved); }
        }

        private static List<Entity> Model()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Entities come back in model-space order, so tests take new ones with Last() or
                // Skip(before).
                var model = (BlockTableRecord)tr.GetObject(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                return model.Cast<ObjectId>().Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
            }
        }

        [Theory]
        [InlineData("TWSProject \"edit\"")]
        [InlineData("Show901 \"edit\"")]
        [InlineData("Show951 \"edit\"")]
        [InlineData("Show951NCi")]
        [InlineData("Show610 \"edit\"")]
        [InlineData("Show972 \"edit\"")]
        [InlineData("Show430 \"edit\"")]
        public void ADialogKnownOnlyByItsCallEditsThePairsOfItsList(string call)
        {
            // The nested "at" list gets no grid row, yet has to come back unchanged.
            string result = Run("(" + call + " '((\"name\" . \"W1\") (\"height\" . 2600.0) (\"cfg\" (\"count\" . 3) (\"at\" 1 2))))", form =>
            {
                var grid = Find<DataGridView>(form, "grid");
                Assert.Equal(new object[] { "name", "height", "cfg.count" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                grid.Rows[1].Cells[1].Value = "2750.5";
                grid.Rows[2].Cells[1].Value = "4";
                Find<Button>(form, "btnOk").PerformClick();
            });

            Assert.Equal("(((\"name\" . \"W1\") (\"height\" . 2750.5) (\"cfg\" (\"count\" . 4) (\"at\" 1 2))) \"eOK\")", result);
        }

        [Fact]
        public void AValueNotOfItsKindStaysInEditCancelGivesNilAndAModeNotTextIsAnError()
        {
            string result = Run("(Show430 \"edit\" '((\"count\" . 3)))", form =>
            {
                var grid = Find<DataGridView>(form, "grid");
                // "abc" cannot go into the integer cell: EndEdit fails and CancelEdit drops the
                // text.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "abc";
                Assert.False(grid.EndEdit());
                grid.CancelEdit();
                Find<Button>(form, "btnCancel").PerformClick();
            });

            Assert.Equal("(nil \"eCancel\")", result);
            // A mode that is not text makes the cast fail, and the error text becomes the result.
            Assert.Equal("; error: Specified cast is not valid.", Run("(Show951 1 '((\"count\" . 3)))"));
        }

        [Fact]
        public void Show980LeavesItsWindowOpenBesideTheCommandLine()
        {
            // Show980 returns nil at once and leaves its window open; it is closed here so a later
            // Run's polling does not hand it a step.
            Assert.Equal("nil", Run("(Show980 '((\"length\" . 1200.0)))"));
            Form form = Application.OpenForms.OfType<FENDATIX.Wood.WH_WOOD_980.Frm980>().Single();
            Assert.True(form.Visible);
            form.Close();
        }

        public static IEnumerable<object[]> PartDialogs()
        {
            yield return new object[] { "Show910", Timber };
            yield return new object[] { "Show910et", Timber };
            yield return new object[] { "Show910p", Plate };
            yield return new object[] { "Show910ep", Plate };
            yield return new object[] { "Show973", Delivery };
            yield return new object[] { "Show110", PanelDialogTests.Panel() };
            yield return new object[] { "Show120", WindowDialogTests.Window };
        }

        [Theory, MemberData(nameof(PartDialogs))]
        public void EachPartsDialogOpensFromItsFunctionAndComesBackWithOk(string function, string list)
        {
            string result = Run("(" + function + " \"edit\" " + list + ")", form => Find<Button>(form, "btnOk").PerformClick());

            // Only the shape is checked: a list of pairs followed by "eOK".
            Assert.StartsWith("(((\"", result);
            Assert.EndsWith("\"eOK\")", result);
        }

        [Theory]
        [InlineData("ShowRFEF")]
        [InlineData("ShowRFFP_B")]
        public void ABatchDialogTakesTheDistanceMeasuredAtThePromptBackIntoIt(string function)
        {
            // The distance prompt reads from Console.In; the finally puts the saved reader back.
            TextReader saved = Console.In;
            Console.SetIn(new StringReader("123.5\n"));
            try
            {
                // The first step presses the measure button of the frame.height editor; the dialog
                // then shows again with the measured value and gets the second step.
                string result = Run("(" + function + " " + RoofDialogTests.Input + ")",
                    form => ((Button)RoofDialogTests.Type(RoofDialogTests.Descendants(form).OfType<DvView>().First(), "frame.height", "").Controls.Find("button1", true)[0]).PerformClick(),
                    form =>
                    {
                        // The view holds the measured distance as a float, while the result prints
                        // it as 123.5.
                        Assert.Equal(123.5f, RoofDialogTests.Descendants(form).OfType<DvView>().First().Properties["frame.height"].Value);
                        Find<Button>(form, "btnOk").PerformClick();
                    });

                Assert.Contains("(\"height\" . 123.5)", result);
            }
            finally
            {
                Console.SetIn(saved);
            }
        }

        [Fact]
        public void TheSampleCommandsShowTheirDialogsAndTestSetPlateNothingWithoutActivation()
        {
            Assert.Equal("", Run("TestShow110", form =>
            {
                Assert.Equal("WAND 01", Find<TextBox>(form, "txtName").Text);
                Find<Button>(form, "btnCancel").PerformClick();
            }));
            Assert.Equal("", Run("TestShow120", form =>
            {
                Assert.IsType<FENDATIX.Wood.WH_WOOD_120.FrmWindow>(form);
                Find<Button>(form, "btnCancel").PerformClick();
            }));
            bool shown = false;
            // shown stays false only if no window appears at all.
            Assert.Equal("", Run("TestSetPlate", form => { shown = true; form.Close(); }));
            Assert.False(shown);
        }

        [Fact]
        public void AddDimPutsTheDimensionIntoTheDrawing()
        {
            Assert.Equal("nil", Run("(AddDim \"hor\" '(0 0 0) '(1000 0 0) '(500 300 0))"));

            RotatedDimension dim = Model().OfType<RotatedDimension>().Last();
            Assert.Equal(new object[] { Math.PI / 2, new Point3d(0, 0, 0), new Point3d(1000, 0, 0), new Point3d(500, 300, 0) }, new object[] { dim.Rotation, dim.XLine1Point, dim.XLine2Point, dim.DimLinePoint });
        }

        [Fact]
        public void ASectionLineIsDrawnAtTheCutHeightAndTheWallsTimbersAreCutThere()
        {
            int before = Model().Count;
            // The section line plus two more entities are added, hence before + 3.
            Run("(setq sl (DrawSectionLine '(0 0 0) '(3000 0 0) 1200.0 T))");
            var line = (Line)Model().Single(e => e.ObjectId == (ObjectId)TimberTests.Host.Eval(new Reader.Symbol("sl"))[0].Value);
            Assert.Equal(new[] { new Point3d(0, 0, 1200), new Point3d(3000, 0, 1200) }, new[] { line.StartPoint, line.EndPoint });
            Assert.Equal(before + 3, Model().Count);

            // The timber runs from Z 0 to 2600, so a cut at 1200 crosses it.
            Run("(setq st (T_Make nil '((0 0 0) 0) '((0 0 2600) 0) '(0.5 0.5)))");
            Run("(setq sx (entmake '((0 . \"LINE\") (10 -50 -50 0) (11 50 50 0))))");
            before = Model().Count;
            Assert.Equal("nil", Run("(GenerateWallSections (list st) sx nil '(5000 0 0) 1200.0 2600.0)"));
            List<Line> outline = Model().Skip(before).Cast<Line>().ToList();
            Assert.Equal(4, outline.Count);
            // All four outline lines lie at the cut height and are centred on the given X of 5000.
            Assert.All(outline, l => Assert.Equal(1200, l.StartPoint.Z, 6));
            Assert.Equal(5000, outline.Average(l => l.StartPoint.X), 6);

            before = Model().Count;
            // A cut at 3000 is above the 2600 wall height, so nothing is drawn.
            Run("(GenerateWallSections (list st) sx nil '(5000 0 0) 3000.0 2600.0)");
            Assert.Equal(before, Model().Count);
            // Arguments of the wrong type print an error and return nil instead of throwing.
            Assert.Equal(new[] { "\nError input types: ", "nil" }, Written("(GenerateWallSections (list st) \"x\")"));
        }

        [Fact]
        public void TheHostsProcessesAndItsViewsVisualStyleAreCounted()
        {
            // The count of processes named "acad" is returned as text.
            Assert.Equal(System.Diagnostics.Process.GetProcessesByName("acad").Length.ToString(), Run("(GetNumberAutoCADProcess)"));
            Assert.Equal("4", Run("(tools:getVisualStyle)"));
        }

        [Fact]
        public void TheAssortmentSavesAnEditedListIntoTheCommonData()
        {
            // CommonData.xml is saved here and restored in the finally; Load re-reads it so later
            // tests see the original data.
            string file = AppDefaults.InstalationPath + "CommonData.xml", saved = File.ReadAllText(file);
            try
            {
                Assert.Equal("", Run("tws3d:assortment", form =>
                {
                    Find<ComboBox>(form, "cboList").SelectedItem = "code.dta";
                    Assert.Equal(new[] { "K1", "K2" }, Find<TextBox>(form, "txtRows").Lines);
                    // The empty line is dropped, so K1 and K3 are stored; other lists, such as
                    // C24, stay in the file.
                    Find<TextBox>(form, "txtRows").Lines = new[] { "K1", "", "K3" };
                    Find<Button>(form, "btnOk").PerformClick();
                }));

                Assert.Equal(new[] { "K1", "K3" }, FENDATIX.Wood.Global.CommonData.CommonData.GetDtaRows("code.dta"));
                Assert.Contains("<Value>K3</Value>", File.ReadAllText(file));
                Assert.Contains("<Value>C24</Value>", File.ReadAllText(file));
            }
            finally
            {
                File.WriteAllText(file, saved);
                FENDATIX.Wood.Global.CommonData.CommonData.Load();
            }
        }

        [Fact]
        public void IbomStartsTheProgramWithTheFileAndSwitchAndGivesTheErrorOtherwise()
        {
            // The folder name holds a space, so the script path must reach the program intact.
            string dir = Path.Combine(Path.GetTempPath(), "ibom " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "viewer.sh"), output = Path.Combine(dir, "args.txt");
            File.WriteAllText(script, "echo \"$0 $@\" > \"" + output + "\"\n");

            // The switch "T" reaches the program as "/T" after the file.
            Assert.Equal("nil", Run("(Ibom \"sh\" \"" + script + "\" \"T\")"));
            // The program runs on its own: this waits up to 100 × 50 ms = 5 s for the file, then
            // 100 ms more for its write to finish.
            for (int i = 0; i < 100 && !File.Exists(output); i++) System.Threading.Thread.Sleep(50);
            System.Threading.Thread.Sleep(100);
            Assert.Equal(script + " /T", File.ReadAllText(output).Trim());

            // A program that does not exist gives a list starting with a string instead of nil.
            Assert.StartsWith("(\"", Run("(Ibom \"" + Path.Combine(dir, "none") + "\" \"a.xml\" \"\")"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ShowACTShowsTheLicenceServersRefusalAndGivesNoLicence()
        {
            string caption = null;
            using (var licence = new UpdaterTests())
            {
                licence.StoreUser();
                string result = Run("(ShowACT)", form =>
                {
                    caption = form.Text;
                    form.Close();
                });

                // After the refusal every licence field comes back as an empty string.
                Assert.Equal("((\"CheckLicence\" . \"\") (\"getCheckID\" . \"\") (\"ExpireDays\" . \"\") (\"Modules\" . \"\") (\"UserName\" . \"\"))", result);
            }
            Assert.Equal("Updater", caption);
            // The refusal ends with Application.Exit, whose quit message ends the next modal loop at once.
            using (var quit = new Form())
            {
                quit.Shown += (s, e) => quit.Close();
                quit.ShowDialog();
            }
        }
    }
}
