using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using FENDATIX.Wood.Global;
using FENDATIX.XData;
using Xunit;

namespace FENDATIX.Tests
{
    public class Frame : IStructureProperty
    {
        public double width { get; set; }
        public int count { get; set; }
    }

    public class Settings
    {
        public string name { get; set; }
        public Frame frame { get; } = new Frame();
        public List<string> formats { get; } = new List<string>();
    }

    public class GlobalTests
    {
        /// <summary>
        /// Markers such as ListBegin or Nil carry no value, hence the null default.
        /// </summary>
        internal static TypedValue T(LispDataType code, object value = null) { return new TypedValue((int)code, value); }

        internal static TypedValue[] Pair(string name, LispDataType code, object value)
        {
            // A dotted pair opens with ListBegin but is closed by DottedPair instead of ListEnd.
            return new[] { T(LispDataType.ListBegin), T(LispDataType.Text, name), T(code, value), T(LispDataType.DottedPair) };
        }

        internal static TypedValue[] Concat(params object[] parts)
        {
            var all = new List<TypedValue>();
            foreach (object p in parts)
                if (p is TypedValue[] a) all.AddRange(a); else all.Add((TypedValue)p);
            return all.ToArray();
        }

        [Fact]
        public void XDataCreatorRegistersTheAppAndXDataReaderFindsItsListBehindAnotherApp()
        {
            var list = new XList();
            list.AddSimpleValue("TIMBER");
            list.AddSimpleValue(2.5);
            var inner = new XList();
            inner.AddPairValue("LENGTH", 1200.0);
            inner.AddPairValue("CODE", 7);
            list.AddXDataList(inner);
            list.AddSimpleValue("end");
            // Creating the data also adds FX_TEST to the RegAppTable, which is checked at the end
            // of this test.
            TypedValue[] written = new XDataCreator("FX_TEST", list).Result().AsArray();
            // Another app's group comes first, so the reader has to skip it to reach FX_TEST.
            var other = new[] { new TypedValue((int)DxfCode.ExtendedDataRegAppName, "OTHER"), new TypedValue((int)DxfCode.ExtendedDataAsciiString, "x") };

            var reader = new XDataReader(new ResultBuffer(other.Concat(written).ToArray()), "FX_TEST");

            Assert.Equal("FX_TEST", reader.AppName);
            XList back = reader.Data;
            Assert.Equal(4, back.Count);
            Assert.Equal("TIMBER", ((SimpleValue)back[0]).Value);
            Assert.Equal(2.5, ((SimpleValue)back[1]).Value);
            Assert.Equal(1200.0, ((XList)back[2]).GetRealValue("LENGTH"));
            // An integer stored as a pair value comes back as a short.
            Assert.Equal((short)7, ((XList)back[2]).GetIntValue("CODE"));
            Assert.Equal("end", ((SimpleValue)back[3]).Value);
            using (Transaction tr = Globals.NewTrans())
                Assert.True(((RegAppTable)tr.GetObject(Globals.Db.RegAppTableId, OpenMode.ForRead)).Has("FX_TEST"));
        }

        [Fact]
        public void XDataReaderRefusesAnotherVersion()
        {
            TypedValue[] written = new XDataCreator("FX_TEST").Result().AsArray();
            // Index 2 holds the version the reader checks; a real of 2.0 there has to be refused.
            written[2] = new TypedValue((int)DxfCode.ExtendedDataReal, 2.0);

            var ex = Assert.Throws<System.Exception>(() => new XDataReader(new ResultBuffer(written)));
            Assert.Equal("Wrong EED version.", ex.Message);
        }

        [Fact]
        public void ArgumentListBuilderNestsListsAndTurnsDottedPairsIntoPairValues()
        {
            // Covers nesting two levels deep, a list made only of dotted pairs, and a trailing Nil
            // that has to become false.
            TypedValue[] args = Concat(T(LispDataType.Text, "a"), T(LispDataType.Int16, (short)1),
                T(LispDataType.ListBegin), T(LispDataType.Text, "b"), T(LispDataType.ListBegin), T(LispDataType.Double, 2.5), T(LispDataType.ListEnd), T(LispDataType.ListEnd),
                T(LispDataType.ListBegin), Pair("k", LispDataType.Text, "v"), Pair("n", LispDataType.Double, 4.0), T(LispDataType.ListEnd),
                T(LispDataType.Nil));

            XList list = ArgumentListBuilder.Build(new ResultBuffer(args));

            // Five items: "a", 1, the nested list, the pair list and the Nil.
            Assert.Equal(5, list.Count);
            Assert.Equal("a", list[0]);
            Assert.Equal((short)1, list[1]);
            var nested = (XList)list[2];
            Assert.Equal("b", nested[0]);
            Assert.Equal(2.5, ((XList)nested[1])[0]);
            var pairs = (XList)list[3];
            Assert.Equal("v", pairs.GetStrValue("k"));
            Assert.Equal(4.0, pairs.GetRealValue("n"));
            Assert.Equal(false, list[4]);
        }

        [Fact]
        public void PropertiesParserFillsAStructureAndGenerateResultHandsTheEditedValuesBack()
        {
            // The command name comes first and is what Parse returns; the list after it holds the
            // properties.
            TypedValue[] args = Concat(T(LispDataType.Text, "CMD"), T(LispDataType.ListBegin),
                Pair("name", LispDataType.Text, "wall"),
                T(LispDataType.ListBegin), T(LispDataType.Text, "frame"), Pair("width", LispDataType.Double, 1.5), Pair("count", LispDataType.Int16, (short)3), T(LispDataType.ListEnd),
                T(LispDataType.ListBegin), T(LispDataType.Text, "formats"), T(LispDataType.Text, "A4"), T(LispDataType.Text, "A3"), T(LispDataType.ListEnd),
                T(LispDataType.ListEnd));
            var settings = new Settings();

            // With false the list is read into the object; the same call with true, below, writes
            // the object back into args.
            Assert.Equal("CMD", PropertiesParser.Parse(settings, args, false));
            Assert.Equal("wall", settings.name);
            Assert.Equal(1.5, settings.frame.width);
            Assert.Equal(3, settings.frame.count);
            Assert.Equal(new[] { "A4", "A3" }, settings.formats);

            settings.name = "roof";
            settings.frame.width = 2.25;
            settings.frame.count = 5;
            // List items go back by position, so only the second entry changes.
            settings.formats[1] = "A2";
            PropertiesParser.Parse(settings, args, true);
            // The result drops "CMD" and wraps the edited list with the status text in one outer
            // list.
            TypedValue[] result = PropertiesParser.GenerateResult(args, "eOK").AsArray();

            TypedValue[] expected = Concat(T(LispDataType.ListBegin), T(LispDataType.ListBegin),
                Pair("name", LispDataType.Text, "roof"),
                T(LispDataType.ListBegin), T(LispDataType.Text, "frame"), Pair("width", LispDataType.Double, 2.25), Pair("count", LispDataType.Int16, (short)5), T(LispDataType.ListEnd),
                T(LispDataType.ListBegin), T(LispDataType.Text, "formats"), T(LispDataType.Text, "A4"), T(LispDataType.Text, "A2"), T(LispDataType.ListEnd),
                T(LispDataType.ListEnd), T(LispDataType.Text, "eOK"), T(LispDataType.ListEnd));
            Assert.Equal(expected, result);
        }

        [Theory]
        [InlineData("2.5", true, 2.5)]
        [InlineData("2,5", true, 2.5)]
        [InlineData("abc", false, 0.0)]
        public void TryParseDoubleTakesEitherSeparator(string text, bool ok, double value)
        {
            // On failure the out value is 0, which the "abc" row checks.
            Assert.Equal(ok, Globals.TryParseDouble(text, out double number));
            Assert.Equal(value, number);
        }

        [Fact]
        public void TheDialogsExitCodesAreTheOnesTheReopenLoopsTest()
        {
            // The measure and re-read codes all share one value, which must stay distinct from OK
            // and Cancel.
            Assert.Equal(Globals.ExitCode.PICKPOINT, Globals.ExitCode.eGoMeasure);
            Assert.Equal(Globals.ExitCode.ReReadScreen, Globals.ExitCode.Measure);
            Assert.Equal(Globals.ExitCode.PICKPOINT, Globals.ExitCode.ReReadScreen);
            Assert.Equal(Globals.ExitCode.eOk, Globals.ExitCode.OK);
            Assert.Equal(Globals.ExitCode.eCancel, Globals.ExitCode.Cancel);
            Assert.NotEqual(Globals.ExitCode.OK, Globals.ExitCode.Measure);
            Assert.NotEqual(Globals.ExitCode.Cancel, Globals.ExitCode.Measure);
        }
    }
}
