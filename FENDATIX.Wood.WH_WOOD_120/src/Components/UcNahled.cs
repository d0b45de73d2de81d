/*
 * Paints a scaled preview of a lintel on a black background each time the control repaints. The
 * five L_ properties are written from outside and read only while painting, so a change shows only
 * after the next repaint. KresliLintel turns the left and right counts into up to three vertical
 * pieces per side. It then stacks optional top, middle and bottom bands below them and centres the
 * whole stack vertically, with every position taken as a fraction of the current Width and Height.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    public partial class UcNahled : UserControl
    {
        #region Init
        public UcNahled()
        {
            InitializeComponent();
        }
        #endregion


        #region EventHandlers

        private void UcNahled_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Each paint redraws everything, so clearing first wipes the previous frame.
            g.Clear(Color.Black);

            KresliLintel(g);
        }
        #endregion

        #region Methods


        private void KresliLintel(Graphics g)
        {
            float skncenter = 0;
            float skn_area = 0;

            int ww = 0;
            int hh = 0;

            int vf1 = 0;
            int sf1 = 0;
            int vf2 = 0;

            int vf12 = 0;
            int sf12 = 0;
            int vf22 = 0;

            int t = 0;

            ww = Width;
            hh = Height;

            // A count of 1, 2 or 3 draws that many pieces, and any other value, including 0 or
            // more than 3, draws none on that side.
            switch (L_VerCntL)
            {
                case 1:
                    vf1 = 1;
                    break;
                case 2:
                    vf1 = 1;
                    sf1 = 1;
                    break;
                case 3:
                    vf1 = 1;
                    sf1 = 1;
                    vf2 = 1;
                    break;
                default:
                    break;

            }

            switch (L_VerCntR)
            {
                case 1:
                    vf12 = 1;
                    break;
                case 2:
                    vf12 = 1;
                    sf12 = 1;
                    break;
                case 3:
                    vf12 = 1;
                    sf12 = 1;
                    vf22 = 1;
                    break;

                default:
                    break;

            }


            // t marks that vertical pieces exist on either side, because both sides share one row
            // that is 0.3 of the height.
            if ((vf12 == 1) || (vf1 == 1)) { t = 1; }


            // skn_area is the fraction of the height the stack fills, assuming each flag is 0 or
            // 1, and skncenter is the top margin that centres it. For example, all flags at 1 with
            // t = 1 give 0.8, so skncenter = 0.1 and the stack runs from 0.1 to 0.9 of the height.
            skn_area = 0.1f * L_BotYes + 0.3f * L_KYes + 0.1f * L_TopYes + 0.3f * t;

            skncenter = 0.5f * (1 - skn_area);

            Color pozadi = Color.FromArgb(192, 64, 0);
            Color cervena = Color.Yellow;

            Pen pen1 = new Pen(cervena);

            SolidBrush br1 = new SolidBrush(pozadi);



            // Left pieces are each 0.06 of the width and start at 0.1, growing rightwards. They
            // are nested, so a piece is drawn only when the ones before it are.
            if (vf1 == 1)
            {
                g.FillRectangle(br1, 0.1f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                g.DrawRectangle(pen1, 0.1f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);

                if (sf1 == 1)
                {
                    g.FillRectangle(br1, 0.16f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                    g.DrawRectangle(pen1, 0.16f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                    if (vf2 == 1)
                    {
                        g.FillRectangle(br1, 0.22f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                        g.DrawRectangle(pen1, 0.22f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                    }
                }
            }



            // Right pieces mirror the left ones, starting at 0.84 and growing leftwards to 0.72.
            if (vf12 == 1)
            {
                g.FillRectangle(br1, 0.84f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                g.DrawRectangle(pen1, 0.84f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                if (sf12 == 1)
                {
                    g.FillRectangle(br1, 0.78f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                    g.DrawRectangle(pen1, 0.78f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                    if (vf22 == 1)
                    {
                        g.FillRectangle(br1, 0.72f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                        g.DrawRectangle(pen1, 0.72f * ww, skncenter * hh, 0.06f * ww, 0.3f * hh);
                    }
                }
            }


            // After each drawn part, skncenter moves down by that part's height, so the next band
            // starts where the previous one ended. In the example above, the top band covers 0.4
            // to 0.5, the middle 0.5 to 0.8 and the bottom 0.8 to 0.9.
            if (t == 1) { skncenter = skncenter + 0.3f; }

            // A band is drawn only when its flag equals exactly 1.
            if (L_TopYes == 1)
            {
                g.FillRectangle(br1, 0.1f * ww, skncenter * hh, 0.8f * ww, 0.1f * hh);
                g.DrawRectangle(pen1, 0.1f * ww, skncenter * hh, 0.8f * ww, 0.1f * hh);
                skncenter = skncenter + 0.1f;
            }

            if (L_KYes == 1)
            {
                g.FillRectangle(br1, 0.1f * ww, skncenter * hh, 0.8f * ww, 0.3f * hh);
                g.DrawRectangle(pen1, 0.1f * ww, skncenter * hh, 0.8f * ww, 0.3f * hh);
                skncenter = skncenter + 0.3f;
            }
            if (L_BotYes == 1)
            {
                g.FillRectangle(br1, 0.1f * ww, skncenter * hh, 0.8f * ww, 0.1f * hh);
                g.DrawRectangle(pen1, 0.1f * ww, skncenter * hh, 0.8f * ww, 0.1f * hh);
            }



        }
        #endregion
        #region Cross
        /// <summary>
        /// Each of these is settable from outside but readable only inside this control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int L_VerCntL { private get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int L_VerCntR { private get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int L_BotYes { private get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int L_KYes { private get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int L_TopYes { private get; set; }
        #endregion
    }
}
