/*
 * Tests drive the timber commands the way the host calls them: a shared Host loads the timber,
 * wood and roof command assemblies, evaluates typed Lisp text, and returns printed results that
 * are compared with expected Lisp strings. The Host is built once per run and sets the global
 * defaults H 200 and B 80. A beam made with nil as its first argument therefore comes out 200 wide
 * in plan and 80 high. All tests share this one host and its drawing, so the assembly attribute
 * turns off parallel test runs. Some tests feed command prompts by swapping Console.In and restore
 * it in finally. The dialog test uses a Forms timer to press buttons while the modal command
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using FENDATIX.WoodTimber;
using FENDATIX.XData;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENDATIX.Tests
{
    /// <summary>The timber jobs as the host calls them: typed Lisp lines, results in Lisp form.</summary>
    public class TimberTests
    {
        /// <summary>
        /// A static initializer builds the Host once, and Args also reads it through
        /// TimberTests.Host. Anything one test stores, such as global defaults or Lisp symbols,
        /// stays visible to the tests that run after it.
        /// </summary>
        internal static readonly Host Host = CreateHost();

        private static Host CreateHost()
        {
            var host = new Host();
            host.Load(typeof(TimberCommands).Assembly);
            host.Load(typeof(FENDATIX.Wood.NetWood.Commands).Assembly);
            host.Load(typeof(FENDATIX.FlexiRoof.NetFlexiRoof.FlexiCommands).Assembly);
            // These defaults must be in place before any beam is made.
            // GlobsetEditsTheDefaultsInItsDialog changes H and sets it back to 200.0, so the later
            // tests still see the 200 height.
            host.Run("(T_Set \"GLOB\" \"H\" 200.0)");
            host.Run("(T_Set \"GLOB\" \"B\" 80.0)");
            return host;
        }

        /// <summary>
        /// The result is the printed Lisp form, for example "T", "nil", "(0.0 0.0 0.0)" or an
        /// entity name starting "&lt;Entity name:".
        /// </summary>
        internal static string Run(string line) { return Host.Run(line); }

        /// <summary>The values of the Lisp expressions, one after the other, as the host hands them to a function.</summary>
        internal static ResultBuffer Args(params string[] lisp)
        {
            // Each string is read from position 0 and only that one form is taken. Every
            // TypedValue its evaluation yields is appended in order, so the buffer holds the
            // values of all expressions one after another.
            var rb = new ResultBuffer();
            foreach (string expression in lisp)
            {
                int pos = 0;
                foreach (TypedValue v in TimberTests.Host.Eval(Reader.Read(expression, ref pos))) rb.Add(v);
            }
            return rb;
        }

        /// <summary>
        /// Parse reads one form without evaluating it, so a test can hand the form to Host.Eval
        /// itself and work with the raw TypedValues.
        /// </summary>
        private static object Parse(string text)
        {
            int pos = 0;
            return Reader.Read(text, ref pos);
        }

        /// <summary>A beam from (0 0 0) to (2000 0 0), 200 across in plan and 80 high, kept as t.</summary>
        private static ObjectId Beam(string name)
        {
            // The nil section argument makes T_Make use the global H and B. Each end point is
            // written as a point followed by 0.
            Run("(setq " + name + " (T_Make nil '((0 0 0) 0) '((2000 0 0) 0) '(0.5 0.5)))");
            // Evaluating the symbol yields a sequence of TypedValues. The first one carries the
            // beam's ObjectId.
            return (ObjectId)Host.Eval(new Reader.Symbol(name))[0].Value;
        }

        [Fact]
        public void MakeBuildsABeamBetweenItsEndPoints()
        {
            // With only one end point given, T_Make returns nil instead of an entity (see the last
            // assert).
            Assert.StartsWith("<Entity name:", Run("(setq mk (T_Make nil '((0 0 0) 0) '((0 3000 0) 0) '(0.5 0.5)))"));
            Assert.Equal("(0.0 0.0 0.0)", Run("(T_Get mk \"P1\")"));
            Assert.Equal("(0.0 3000.0 0.0)", Run("(T_Get mk \"P2\")"));
            Assert.Equal("3000.0", Run("(T_Get mk \"LENGTH\")"));
            Assert.Equal("nil", Run("(T_Make nil '((0 0 0) 0))"));
        }

        [Fact]
        public void MakeCodeTakesTheProfileForTheSection()
        {
            // From the expected values, the profile (0 0 0) (100 0 0) (100 60 0) (0 60 0) gives B
            // 100 from its X span and H 60 from its Y span. The beam runs 2500 up the Z axis.
            Run("(setq mc (T_MakeCode nil '((0 0 0) 0) '((0 0 2500) 0) '(0.5 0.5) (0 0 0) (100 0 0) (100 60 0) (0 60 0) nil '(0.5 0.5)))");
            Assert.Equal("60.0", Run("(T_Get mc \"H\")"));
            Assert.Equal("100.0", Run("(T_Get mc \"B\")"));
            Assert.Equal("2500.0", Run("(T_Get mc \"LENGTH\")"));
        }

        [Fact]
        public void GetReadsTheBeamsDataByKey()
        {
            Beam("gt");
            Assert.Equal("\"TIMBER3D\"", Run("(T_Get gt \"OBJ_TYP\")"));
            Assert.Equal("200.0", Run("(T_Get gt \"H\")"));
            Assert.Equal("80.0", Run("(T_Get gt \"B\")"));
            Assert.Equal("(1.0 0.0 0.0)", Run("(T_Get gt \"DIRECTION\")"));
            Assert.Equal("(0.0 0.0 1.0)", Run("(T_Get gt \"UP\")"));
            // The first point (0 -100 0) lies half the 200 plan width to the side of the axis.
            // After it come 0.0, the length 2000, the height 80, and pi/2 printed to 12 places.
            Assert.Equal("((0.0 -100.0 0.0) 0.0 2000.0 80.0 1.570796326795)", Run("(T_Get gt \"DIM_DATA\")"));
            Assert.Contains("(\"SECTION\" . \"80x200\")", Run("(T_Get gt \"ALL\")"));
            Assert.Contains("(\"SHP_LST\" (0.0 100.0 0.0) (0.0 -100.0 0.0) (2000.0 -100.0 0.0) (2000.0 100.0 0.0))", Run("(T_Get gt \"ALL_SHP\")"));
            Assert.StartsWith("((\"TOP\" (\"LEFT\" (\"CODE\" . 1)", Run("(T_Get gt \"END_CODE\")"));
            Assert.Equal("nil", Run("(T_Get gt \"NO_SUCH_KEY\")"));
            // Passing nil in place of a key and then several names gives an association list. It
            // comes back as H then B, even though B was asked for first.
            Assert.Equal("((\"H\" . 200.0) (\"B\" . 80.0))", Run("(T_Get gt nil \"B\" \"H\")"));

            // A plain 80 by 200 by 1500 box, raised 1000 and given a "Code" property of S1, is
            // also read by T_Get. Its B is expected as 200.0.
            Solid3d box = BomTests.Box(0, 0, 1500, 80, 200);
            box.TransformBy(Matrix3d.Displacement(new Vector3d(0, 0, 1000)));
            BomTests.Keep("gs", BomTests.WithSet(box, "TEKWOODS 3D BIM - Timber", "Code", "S1"));
            Assert.Equal("200.0", Run("(T_Get gs \"B\")"));
        }

        [Fact]
        public void TheTopAndSideShapesOfABeamAreItsPlanAndElevation()
        {
            Beam("sh");
            // The top shape is the plan rectangle at ±100 (half of 200) from x 0 to 2000. The side
            // shape on the next line uses ±40, half of the 80 height. T_Shape gives the same
            // points as the top shape.
            Assert.Equal("((0.0 100.0 0.0) (0.0 -100.0 0.0) (2000.0 -100.0 0.0) (2000.0 100.0 0.0))", Run("(T_Get sh \"TOP_SHAPE\")"));
            Assert.Equal("((0.0 40.0 0.0) (0.0 -40.0 0.0) (2000.0 -40.0 0.0) (2000.0 40.0 0.0))", Run("(T_Get sh \"SIDE_SHAPE\")"));
            Assert.Equal("((0.0 100.0 0.0) (0.0 -100.0 0.0) (2000.0 -100.0 0.0) (2000.0 100.0 0.0))", Run("(T_Shape sh)"));
        }

        [Fact]
        public void TheShapeOfATurnedBeamIsTheUnionOfItsFacesInPlan()
        {
            Run("(setq tb (T_Make nil '((0 0 0) 0) '((2000 0 0) 0) '(0.5 0.5) 0.5))");
            // Worked number for a beam turned by 0.5 rad: 200·cos 0.5 ≈ 175.517 and 80·sin 0.5 ≈
            // 38.354, so the plan half-width is 0.5·213.871 ≈ 106.935.
            double half = 0.5 * (200 * Math.Cos(0.5) + 80 * Math.Sin(0.5));
            // The invariant culture and the "0.0###########" format print the number the way the
            // host prints reals: at least one decimal and at most twelve.
            string y = half.ToString("0.0###########", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal("((0.0 -" + y + " 0.0) (2000.0 -" + y + " 0.0) (2000.0 " + y + " 0.0) (0.0 " + y + " 0.0))", Run("(T_Shape tb)"));
        }

        [Fact]
        public void TheSectionShapeOfABeamIsItsCrossSection()
        {
            // The cross-section of a default beam has four corners, spanning 200 in X and 80 in Y
            // to six decimal places.
            Point2d[] section = Timber.GetTimber(Beam("ss")).GetSectionShape();
            Assert.Equal(4, section.Length);
            Assert.Equal(200, section.Max(p => p.X) - section.Min(p => p.X), 6);
            Assert.Equal(80, section.Max(p => p.Y) - section.Min(p => p.Y), 6);
        }

        [Fact]
        public void SetKeepsTheGlobalDefaultsInTheNamedObjectDictionary()
        {
            // The test then opens the named objects dictionary directly and reads the WOODTIMBER
            // dictionary's APPLICATION Xrecord. This checks that the global value sits in that
            // record's XData under the WOODTIMBER app name. CODE stays K7 for the tests that
            // follow.
            Assert.Equal("T", Run("(T_Set \"GLOB\" \"CODE\" \"K7\")"));
            Assert.Equal("\"K7\"", Run("(T_Get \"GLOB\" \"CODE\")"));
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                var nod = (DBDictionary)tr.GetObject(FendaTix.AutoCAD.Tools.GlobalTools.Db.NamedObjectsDictionaryId, OpenMode.ForRead);
                var dict = (DBDictionary)tr.GetObject(nod.GetAt("WOODTIMBER"), OpenMode.ForRead);
                var record = (Xrecord)tr.GetObject(dict.GetAt("APPLICATION"), OpenMode.ForRead);
                Assert.Equal("K7", new XDataReader(record.XData, "WOODTIMBER").Data.GetStrValue("CODE"));
            }
        }

        [Fact]
        public void SetOnABeamIsKeptInItsXDataAndReadBack()
        {
            ObjectId id = Beam("st");
            // The value goes into the beam's XData. A fresh Timber built from the id reads it
            // back, as does T_Get.
            Assert.Equal("T", Run("(T_Set st \"ART_NR\" \"C30\")"));
            Assert.Equal("C30", new Timber(id).Art_nr);
            Assert.Equal("\"C30\"", Run("(T_Get st \"ART_NR\")"));

            // The beam is made with a turn of 0.5. BASEROTANGLE is read from its XData before and
            // after setting CODE, and the two reads must match, so setting CODE must not rewrite
            // the stored rotation.
            Run("(setq sr (T_Make nil '((0 500 0) 0) '((3000 500 0) 0) '(0.5 0.5) 0.5))");
            var turned = (ObjectId)Host.Eval(new Reader.Symbol("sr"))[0].Value;
            Func<double> baseRotation = () =>
            {
                using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
                    return new XDataReader(((Entity)tr.GetObject(turned, OpenMode.ForRead)).XData, Timber.timberAppName).Data.GetRealValue("BASEROTANGLE");
            };
            double made = baseRotation();
            Run("(T_Set sr \"CODE\" \"K2\")");
            Assert.Equal(made, baseRotation());
        }

        [Fact]
        public void CopyMakesASecondBeamInTheSamePlace()
        {
            ObjectId id = Beam("cp");
            Run("(T_Set cp \"CODE\" \"CP\")");
            // The copy prints as a different entity name but keeps the original's end point P2 and
            // its CODE value.
            string copy = Run("(setq cp2 (T_Copy cp))");
            Assert.NotEqual(Run("!cp"), copy);
            Assert.Equal("(2000.0 0.0 0.0)", Run("(T_Get cp2 \"P2\")"));
            Assert.Equal("\"CP\"", Run("(T_Get cp2 \"CODE\")"));
        }

        [Fact]
        public void MoveShiftsTheBeamByTheGivenPoints()
        {
            Beam("mv");
            // The move vector runs from the first point to the second, here 500 up Z. Both end
            // points shift by it, and the call returns T.
            Assert.Equal("T", Run("(T_Move mv '(0 0 0) '(0 0 500))"));
            Assert.Equal("(0.0 0.0 500.0)", Run("(T_Get mv \"P1\")"));
            Assert.Equal("(2000.0 0.0 500.0)", Run("(T_Get mv \"P2\")"));
        }

        [Fact]
        public void CreatePlaneAndOffsetPlaneGivePointAndNormal()
        {
            // For a beam along X with angle 0.0, the plane's normal is (0 -1 0) and its point is
            // the first beam point. OffsetPlane moves the point 50 along the normal toward the
            // side of the given vector and turns the normal to that side: (0 0 -5) gives z -50
            // with normal -Z, and (0 0 5) gives z 50 with normal +Z.
            Assert.Equal("((0.0 0.0 0.0) (0.0 -1.0 0.0))", Run("(T_CreatePlane '(0 0 0) '(1000 0 0) 0.0)"));
            Assert.Equal("((0.0 0.0 1000.0) (0.0 -1.0 0.0))", Run("(T_CreatePlane '(0 0 1000) '(1000 0 1000) 0.0)"));
            Assert.Equal("((0.0 0.0 -50.0) (0.0 0.0 -1.0))", Run("(T_OffsetPlane '((0 0 0) (0 0 1)) '(0 0 -5) 50.0)"));
            Assert.Equal("((0.0 0.0 50.0) (0.0 0.0 1.0))", Run("(T_OffsetPlane '((0 0 0) (0 0 1)) '(0 0 5) 50.0)"));
        }

        [Fact]
        public void GetRotangMeasuresTheUpVectorAgainstTheBeam()
        {
            // For a beam along X, an up vector of +Y measures -pi/2 and +Z measures 0, each
            // compared to 9 places.
            Assert.Equal(-Math.PI / 2, double.Parse(Run("(GET_ROTANG '(0 0 0) '(1000 0 0) '(0 1 0))"), System.Globalization.CultureInfo.InvariantCulture), 9);
            Assert.Equal(0, double.Parse(Run("(GET_ROTANG '(0 0 0) '(1000 0 0) '(0 0 1))"), System.Globalization.CultureInfo.InvariantCulture), 9);
        }

        [Fact]
        public void RenameBtrNamesTheBeamsBlock()
        {
            ObjectId id = Beam("rn");
            // The beam is a BlockReference. After RENAME_BTR its block name is expected to start
            // with TWS-TIMBER-.
            Run("(RENAME_BTR rn)");
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
                Assert.StartsWith("TWS-TIMBER-", ((BlockReference)tr.GetObject(id, OpenMode.ForRead)).Name);
        }

        [Fact]
        public void TheTimberCacheIsSwitchedByItsCommands()
        {
            ObjectId id = Beam("ch");
            // While the cache is on, two GetTimber calls return the same instance. The finally
            // block turns the cache off again so later tests get fresh objects, and the last
            // assert shows two separate instances once it is off.
            Run("TIMBERCACHE_ENABLE");
            try
            {
                Assert.True(Timber.TimberCacheIsEnabled);
                Assert.Same(Timber.GetTimber(id), Timber.GetTimber(id));
            }
            finally
            {
                Run("TIMBERCACHE_DISABLE");
            }
            Assert.NotSame(Timber.GetTimber(id), Timber.GetTimber(id));
        }

        [Fact]
        public void ShapeCommandsPromptForTheTimber()
        {
            Beam("pc");
            TextReader input = Console.In;
            // Each command reads one timber name from Console.In, so two lines feed the two
            // commands. A Peek of -1 afterwards shows both lines were used, and each command
            // prints an empty result.
            Console.SetIn(new StringReader("pc\npc\n"));
            try
            {
                Assert.Equal("", Run("GETTOPSHAPE"));
                Assert.Equal("", Run("GETSECTIONSHAPE"));
                Assert.Equal(-1, Console.In.Peek());
            }
            finally
            {
                Console.SetIn(input);
            }
        }

        [Fact]
        public void GlobsetEditsTheDefaultsInItsDialog()
        {
            // GLOBSET opens a modal dialog, so Run blocks until the dialog closes. The timer ticks
            // every 200 ms on the same message loop until a TimberSet form is open, then stops
            // itself, sets H and Lay, and presses the accept button. H is set back to 200.0 at the
            // end, but LAY stays ROOF.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                TimberSet form = Application.OpenForms.OfType<TimberSet>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                form.H = 240;
                form.Lay = "ROOF";
                form.AcceptButton.PerformClick();
            };
            timer.Start();
            Run("GLOBSET");
            Assert.Equal("240.0", Run("(T_Get \"GLOB\" \"H\")"));
            Assert.Equal("\"ROOF\"", Run("(T_Get \"GLOB\" \"LAY\")"));
            Run("(T_Set \"GLOB\" \"H\" 200.0)");
        }

        [Fact]
        public void GetTimbersTakesANameAListOrASelectionSet()
        {
            ObjectId a = Beam("ga"), b = Beam("gb");
            // GetTimbers is private and static, so it is reached by reflection. It fills the given
            // list and returns an int, which the asserts expect as 1 for a single name, 5 for the
            // three-name list and 1 for a selection set.
            MethodInfo getTimbers = typeof(TimberCommands).GetMethod("GetTimbers", BindingFlags.NonPublic | BindingFlags.Static);
            int Gather(TypedValue[] args, List<Timber> timbers) { return (int)getTimbers.Invoke(null, new object[] { args, timbers }); }
            var found = new List<Timber>();

            Assert.Equal(1, Gather(new[] { new TypedValue((int)LispDataType.ObjectId, a), new TypedValue((int)LispDataType.ListBegin) }, found));
            Assert.Equal(new[] { a }, found.Select(t => t.TimberId));

            found.Clear();
            // Duplicates are kept in list order: ga gb ga gives a, b, a. A ListBegin is appended
            // after the evaluated list, as after the single name above.
            Assert.Equal(5, Gather(Host.Eval(Parse("(list ga gb ga)")).Concat(new[] { new TypedValue((int)LispDataType.ListBegin) }).ToArray(), found));
            Assert.Equal(new[] { a, b, a }, found.Select(t => t.TimberId));

            found.Clear();
            TextReader input = Console.In;
            // (ssget) reads the names from Console.In. "ga gb" selects both beams, and each comes
            // back once in that order.
            Console.SetIn(new StringReader("ga gb\n"));
            try
            {
                Assert.Equal(1, Gather(Host.Eval(Parse("(ssget)")), found));
            }
            finally
            {
                Console.SetIn(input);
            }
            Assert.Equal(new[] { a, b }, found.Select(t => t.TimberId));
        }
    }
}
