using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;
using FENDATIX.WOOD.BOMInterfaces.bom.items;
using FENDATIX.WOOD.qBOM;
using FENDATIX.WOOD.qBOM.BomDrawing;
using Xunit;

namespace FENDATIX.Tests
{
    /// <summary>The qBOM viewer's work on a BOM file, as its Program hands the file to Form1's qBom.</summary>
    public class QBomTests
    {
        private static string Run(string line) { return TimberTests.Run(line); }

        /// <summary>Reads the BOM file of the given subentities as Program does and normalises it as Form1 does.</summary>
        private static BomDataSet Normalised(string subentities) { return NormalisedBom(subentities).GetData(); }

        private static qBom NormalisedBom(string subentities)
        {
            string path = BomTests.BomFile(subentities);
            var ds = new BomDataSet();
            ds.ReadXml(path, XmlReadMode.ReadSchema);
            File.Delete(path);
            var bom = new qBom();
            bom.SetData(ds);
            bom.NormaliseData();
            return bom;
        }

        private static Image Picture(byte[] bytes) { return Image.FromStream(new MemoryStream(bytes)); }

        internal static bool Differ(Bitmap a, Bitmap b)
        {
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return true;
            return false;
        }

        [Fact]
        public void ABomFileGetsAPictureRowForEachTimberAndPlateGroup()
        {
            Run("(setq qt (T_Make nil '((0 0 0) 0) '((3000 0 0) 0) '(0.5 0.5)))");
            Run("(setq qc (T_Make nil '((0 500 0) 0) '((3000 500 0) 0) '(0.5 0.5)))");
            Run("(T_CutByPlane qc '((2500 500 0) (1 0 1)))");
            Run("(T_Set \"GLOB\" \"OBJ_TYP\" \"PLATE3D\")");
            Run("(T_Set \"GLOB\" \"LAY\" \"F1\")");
            Run("(T_Set \"GLOB\" \"H\" 600.0)");
            Run("(T_Set \"GLOB\" \"B\" 18.0)");
            try
            {
                Run("(setq qp (T_Make nil '((0 2000 0) 0) '((2400 2000 0) 0) '(0.5 0.5)))");
            }
            finally
            {
                Run("(T_Set \"GLOB\" \"OBJ_TYP\" \"TIMBER3D\")");
                Run("(T_Set \"GLOB\" \"H\" 200.0)");
                Run("(T_Set \"GLOB\" \"B\" 80.0)");
            }
            Run("(T_CreateHole qp (entmake '((0 . \"LWPOLYLINE\") (70 . 1) (10 500 1900) (10 600 1900) (10 600 2000) (10 500 2000))))");

            BomDataSet ds = Normalised("qt qc qp");

            Assert.Equal(new[] { 1, 2 }, ds.TimberIndex.Select(r => r.ReflDx).OrderBy(i => i));
            foreach (BomDataSet.TimberIndexRow row in ds.TimberIndex)
            {
                Assert.Equal(new Size(400, 112), Picture(row.TopImage).Size);
                Assert.Equal(new Size(400, 112), Picture(row.SideImage).Size);
            }
            Assert.Contains(ds.TimberIndex, r => r.EndCodes.Contains("-2"));
            BomDataSet.PlateIndexRow plate = Assert.Single(ds.PlateIndex);
            Assert.Equal(new Size(717, 377), Picture(plate.Image).Size);
            Assert.Equal(1, Assert.Single(ds.Plate).RefIDx);
        }

        [Fact]
        public void TheReportShowsAPlainPlateGroupWithAnEmptyPictureAndADrilledOneWithItsPicture()
        {
            Run("(T_Set \"GLOB\" \"OBJ_TYP\" \"PLATE3D\")");
            Run("(T_Set \"GLOB\" \"LAY\" \"F1\")");
            Run("(T_Set \"GLOB\" \"H\" 600.0)");
            Run("(T_Set \"GLOB\" \"B\" 18.0)");
            try
            {
                Run("(setq rp1 (T_Make nil '((0 2000 0) 0) '((2400 2000 0) 0) '(0.5 0.5)))");
                Run("(setq rp2 (T_Make nil '((0 3000 0) 0) '((2400 3000 0) 0) '(0.5 0.5)))");
            }
            finally
            {
                Run("(T_Set \"GLOB\" \"OBJ_TYP\" \"TIMBER3D\")");
                Run("(T_Set \"GLOB\" \"H\" 200.0)");
                Run("(T_Set \"GLOB\" \"B\" 80.0)");
            }
            Run("(T_CreateHole rp2 (entmake '((0 . \"LWPOLYLINE\") (70 . 1) (10 500 2900) (10 600 2900) (10 600 3000) (10 500 3000))))");
            qBom bom = NormalisedBom("rp1 rp2");
            Directory.SetCurrentDirectory(Path.Combine(LoaderTests.Root(), "install"));

            Exception painted = null;
            object[] pictures = null;
            HubTests.Run(() => { bom.MakeReport(); return ""; }, form =>
            {
                try
                {
                    var tabs = form.Controls.OfType<TabControl>().Single();
                    tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text.StartsWith("PlateIndex"));
                    var grid = tabs.SelectedTab.Controls.OfType<DataGridView>().Single();
                    grid.DrawToBitmap(new Bitmap(grid.Width, grid.Height), new Rectangle(0, 0, grid.Width, grid.Height));
                    pictures = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.OfType<DataGridViewImageCell>().First().FormattedValue).ToArray();
                }
                catch (Exception e) { painted = e; }
                form.Close();
            });

            Assert.Null(painted);
            Assert.Equal(2, pictures.Length);
            Bitmap[] shown = pictures.Cast<Bitmap>().OrderBy(p => p.Width).ToArray();
            Assert.False(Differ(shown[0], new Bitmap(shown[0].Width, shown[0].Height)));
            Assert.Equal(new Size(717, 377), shown[1].Size);
        }

        [Fact]
        public void TimbersAlikeShareAGroupAndEachRunOfOneLengthItsNumber()
        {
            Run("(setq g1 (T_Make nil '((0 0 0) 0) '((3000 0 0) 0) '(0.5 0.5)))");
            Run("(setq g2 (T_Make nil '((0 500 0) 0) '((3000 500 0) 0) '(0.5 0.5)))");
            Run("(setq g3 (T_Make nil '((0 1000 0) 0) '((2000 1000 0) 0) '(0.5 0.5)))");
            Run("(setq g4 (T_Make nil '((0 1500 0) 0) '((2000 1500 0) 0) '(0.5 0.5)))");
            Run("(T_CutByPlane g4 '((1500 1500 0) (1 0 1)))");

            BomDataSet ds = Normalised("g1 g2 g3 g4");
            BomDataSet.TimberRow[] alike = ds.Timber.Where(t => t.TR_EndCode != "-2").OrderBy(t => t.Length).ToArray();
            BomDataSet.TimberRow cut = ds.Timber.Single(t => t.TR_EndCode == "-2");

            Assert.Equal(new[] { 3000.0, 3000.0, 2000.0 }.OrderBy(l => l), alike.Select(t => t.Length));
            Assert.Single(alike.Select(t => t.ReflDx).Distinct());
            Assert.NotEqual(alike[0].ReflDx, cut.ReflDx);
            Assert.Equal(alike[1].TimlDx, alike[2].TimlDx);
            Assert.Equal(3, new[] { alike[0].TimlDx, alike[1].TimlDx, cut.TimlDx }.Distinct().Count());
            Assert.Equal(2, ds.TimberIndex.Rows.Count);
        }

        [Fact]
        public void ACutEndAndAPlatesHoleAreDrawn()
        {
            var drawing = new BomTimberDrawing();
            Bitmap square = drawing.GetTopView(new TopEnd("1", 0, 0, 0, 0, 0, 0, "1"), new TopEnd("1", 0, 0, 0, 0, 0, 0, "1"), 200);
            Bitmap cut = drawing.GetTopView(new TopEnd("1", 0, 0, 0, 0, 0, 0, "1"), new TopEnd("-2", 0.785, 0, 80, 0, 0, 0, "1"), 200);
            Assert.Equal(new Size(400, 112), cut.Size);
            Assert.True(Differ(square, cut));

            var shape = new List<ObjShape> { new ObjShape(1, "P", 0, 0, 1, 90), new ObjShape(2, "P", 2400, 0, 2, 90), new ObjShape(3, "P", 2400, 600, 3, 90), new ObjShape(4, "P", 0, 600, 4, 90) };
            var plain = new Plate("A", "C", 18, 600, 2400, 1, 1, "P", 1, "", shape, new List<PlateHole>(), new List<ObjDim>());
            var holed = new Plate("A", "C", 18, 600, 2400, 1, 0, "P", 1, "", shape, new List<PlateHole> { new PlateHole("P", 1, 1200, 300, 50, 1) }, new List<ObjDim>());
            Bitmap withHole = new BomPlateDrawing().GetPlateImage(holed);
            Assert.Equal(new Size(717, 377), withHole.Size);
            Assert.True(Differ(new BomPlateDrawing().GetPlateImage(plain), withHole));
        }
    }
}
