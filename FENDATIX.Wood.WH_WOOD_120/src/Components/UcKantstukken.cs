/*
 * Builds an edge-piece editor from four side panels stacked in a table, with one drawing control,
 * ucKant1, below them. The constructor wires each panel's RefreshRequire event to one handler,
 * which passes the panel's act code to ucKant1 and redraws it. SetControl prepares each panel and
 * then hands the four side references to ucKant1. The corner values have no storage here and live
 * on ucKant1.
 */
using FENDATIX.Wood.Global;
using FENDATIX.Wood.WH_WOOD_120.Comunication;
using System.ComponentModel;
using System.Windows.Forms;

namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    public partial class UcKantstukken : UserControl, Comunication.IKantstukken, Global.IStructureProperty
    {
        #region Init
        public UcKantstukken()
        {
            InitializeComponent();

            // The side properties start out pointing at the four panels, and SetControl later
            // passes whatever they hold to ucKant1.
            l_side = ucSideL;
            r_side = ucSideR;
            t_side = ucSideT;
            b_side = ucSideB;

            ucSideL.Act = "L";
            ucSideR.Act = "R";
            ucSideT.Act = "T";
            ucSideB.Act = "B";

            // These setters forward to ucKant1, so the drawing control starts with empty corner
            // codes.
            lb_corn = "";
            lt_corn = "";
            rb_corn = "";
            rt_corn = "";

            // All four panels share one handler, which tells them apart only by the act string it
            // receives.
            ucSideL.RefreshRequire += new UcSide.DlgRefreshRequire(ucSide_RefreshRequire);
            ucSideR.RefreshRequire += new UcSide.DlgRefreshRequire(ucSide_RefreshRequire);
            ucSideT.RefreshRequire += new UcSide.DlgRefreshRequire(ucSide_RefreshRequire);
            ucSideB.RefreshRequire += new UcSide.DlgRefreshRequire(ucSide_RefreshRequire);
        }
        private void ucSide_RefreshRequire(ISide side, string act)
        {
            // Act is set before the redraw so that the repaint uses the side that raised the
            // event.
            ucKant1.Act = act;
            ucKant1.Refresh();
        }
        public void SetControl()
        {
            ucSideL.SetControl();
            ucSideT.SetControl();
            ucSideB.SetControl();
            ucSideR.SetControl();

            // ucKant1 receives the side references only here, so a reassigned side property
            // reaches it only after SetControl runs again.
            ucKant1.l_side = l_side;
            ucKant1.r_side = r_side;
            ucKant1.t_side = t_side;
            ucKant1.b_side = b_side;

        }
        public void FillControl()
        {
            ucKant1.FillControl();
        }
        #endregion
       

        #region Cross
        /// <summary>
        /// The corner properties keep no value of their own: reads and writes go straight to
        /// ucKant1, and the attributes keep them out of the property grid and designer-generated
        /// code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string lt_corn { get => ucKant1.lt_corn; set => ucKant1.lt_corn = value; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string lb_corn { get => ucKant1.lb_corn; set => ucKant1.lb_corn = value; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string rt_corn { get => ucKant1.rt_corn; set => ucKant1.rt_corn = value; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string rb_corn { get => ucKant1.rb_corn; set => ucKant1.rb_corn = value; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide l_side { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide r_side { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide b_side { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide t_side { get; set; }
        #endregion
    }
}
