using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.WH_WOOD_910;
using FENDATIX.Wood.WH_WOOD_973;
using Xunit;

namespace FENDATIX.Tests
{
    /// <summary>
    /// The timber, plate and delivery dialogs as Show910, Show910et, Show910p, Show910ep and
    /// Show973 run them: SetMode with the first argument, SetDialog, ShowDialog, Result; the
    /// user's steps run once the dialog shows.
    /// </summary>
    public class SetupDialogTests
    {
        internal const string Timber = "'((\"material\" . \"C24\") (\"code\" . \"K1\") (\"B\" . 80) (\"H\" . 200) (\"flat\" . \"SIDE\") (\"proc\" . 0.0) (\"B_main\" . 80) (\"H_main\" . 200) (\"material_main\" . \"GL24h\") (\"code_main\" . \"K2\"))";
        internal const string Plate = "'((\"material_main\" . \"18 mm OSB                            1250x2500\") (\"code_main\" . \"1\") (\"layer_main\" . \"F1\") (\"material\" . \"18 mm OSB                            1250x2500\") (\"code\" . \"kantstuk\") (\"depth\" . 171) (\"flat\" . \"TOP\") (\"layer\" . \"F1\") (\"nodim\" . 0) (\"proc\" . 1))";
        internal const string Delivery = "'((\"name\" \"R1\" \"W1\" \"W2\") (\"type\" \"roof\" \"wall\" \"wall\") (\"sheet_number\" \"1\" \"2\" \"3\") (\"date\" \"2026-12-01\" \"2026-12-01\" \"2026-12-02\") (\"status\" \"new\" \"new\" \"sent\") (\"copies_asdrawn\" 1 2 1) (\"copies_mirrored\" 0 0 1))";

        static SetupDialogTests()
        {
            RoofDialogTests.Install();
        }

        internal static string Run(LispDialog dialog, string list, Action<LispDialog> step, Action<LispDialog> fill = null)
        {
            ResultBuffer args = TimberTests.Args("\"edit\"", list);
            dialog.Shown += (s, e) =>
            {
                var timer = new Timer { Interval = 50 };
                timer.Tick += (ts, te) => { timer.Stop(); step(dialog); };
                timer.Start();
            };
            dialog.SetMode(args.AsArray()[0].Value.ToString());
            dialog.SetDialog(args);
            fill?.Invoke(dialog);
            dialog.ShowDialog();
            return Printer.Print(dialog.Result.AsArray());
        }

        internal static T Find<T>(Control form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

        public static object[][] Timbers = { new object[] { new Func<LispDialog>(() => new FrmSetTimber()) }, new object[] { new Func<LispDialog>(() => new FrmEditTimber()) } };
        public static object[][] Plates = { new object[] { new Func<LispDialog>(() => new FrmSetPlate()) }, new object[] { new Func<LispDialog>(() => new FrmEditPlate()) } };

        [Theory, MemberData(nameof(Timbers))]
        public void ATimberTurnedFlatWithANewSectionComesBackWithOk(Func<LispDialog> create)
        {
            string result = Run(create(), Timber, form =>
            {
                MethodInfo mouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
                mouseUp.Invoke(Find<Control>(form, "ucTimber1"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                mouseUp.Invoke(Find<Control>(form, "ucTimber1"), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                Find<ComboBox>(form, "cboSect").Text = "220x100";
                form.ValidateChildren();
                Find<Button>(form, "btnCode").PerformClick();
                Find<Button>(form, "btnOk").PerformClick();
            });

            Assert.Equal("(((\"material\" . \"C24\") (\"code\" . \"K2\") (\"B\" . 100) (\"H\" . 220) (\"flat\" . \"TOP\") (\"proc\" . 0.5) (\"B_main\" . 80) (\"H_main\" . 200) (\"material_main\" . \"GL24h\") (\"code_main\" . \"K2\")) \"eOK\")", result);
        }

        [Theory, MemberData(nameof(Plates))]
        public void APlatesMaterialAndLayerComeBackWithOkAndCancelGivesNil(Func<LispDialog> create)
        {
            string result = Run(create(), Plate, form =>
            {
                ComboBox material = Find<ComboBox>(form, "cboMaterial");
                Assert.Contains("12 mm Fermacell                      1200x3600", material.Items.Cast<string>());
                material.Text = "12 mm Fermacell                      1200x3600";
                Find<TextBox>(form, "txtLayer").Text = "B1";
                Find<Button>(form, "btnOk").PerformClick();
            });

            Assert.Equal("(((\"material_main\" . \"18 mm OSB                            1250x2500\") (\"code_main\" . \"1\") (\"layer_main\" . \"F1\") (\"material\" . \"12 mm Fermacell                      1200x3600\") (\"code\" . \"kantstuk\") (\"depth\" . 171) (\"flat\" . \"TOP\") (\"layer\" . \"B1\") (\"nodim\" . 0) (\"proc\" . 1)) \"eOK\")", result);
            Assert.Equal("(nil \"eCancel\")", Run(create(), Plate, form => Find<Button>(form, "btnCancel").PerformClick()));
        }

        [Fact]
        public void ADeliveryCopyCountChangedInTheGridComesBackWithOk()
        {
            string result = Run(new DelivaryTableEdit(), Delivery, form =>
            {
                DataGridView grid = form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<DataGridView>()).Single();
                Assert.Equal(3, grid.Rows.Count);
                grid.Rows[1].Cells["Copies_As_Drawn"].Value = 5;
                Find<Button>(form, "btnOk").PerformClick();
            });

            Assert.Equal("(((\"name\" \"R1\" \"W1\" \"W2\") (\"type\" \"roof\" \"wall\" \"wall\") (\"sheet_number\" \"1\" \"2\" \"3\") (\"date\" \"2026-12-01\" \"2026-12-01\" \"2026-12-02\") (\"status\" \"new\" \"new\" \"sent\") (\"copies_asdrawn\" 1 5 1) (\"copies_mirrored\" 0 0 1)) \"eOK\")", result);
        }

        [Fact]
        public void DeliveryDataFillsTheTableAndTakesTheCopiesBack()
        {
            var data = new DeliveryData();
            data.name.AddRange(new[] { "R1", "W1" });
            data.type.AddRange(new[] { "roof", "wall" });
            data.sheet_number.AddRange(new[] { "1", "2" });
            data.date.AddRange(new[] { "d1", "d2" });
            data.status.AddRange(new[] { "new", "sent" });
            data.copies_asdrawn.AddRange(new short[] { 1, 2 });
            data.copies_mirrored.AddRange(new short[] { 0, 1 });
            var table = new DeliveryDataSet();

            data.FillDeliveryDataSet(table);
            Assert.Equal(new object[] { "W1", "wall", "2", "d2", "sent", 2, 1 }, table.TableDelivery[1].ItemArray.Skip(1));
            Assert.NotNull(table.TableDelivery[0]["Picture"]);
            table.TableDelivery[0].Copies_As_Drawn = 4;
            table.TableDelivery[1].Copies_As_Mirrored = 3;
            data.RefreshDataFromDataSet(table);

            Assert.Equal(new short[] { 4, 2 }, data.copies_asdrawn);
            Assert.Equal(new short[] { 0, 3 }, data.copies_mirrored);
        }
    }
}
