/*
 * Draws a small schematic of how far each of four edges reaches past a fixed reference frame.
 * Dashed outlines mark two vertical strips and two horizontal line pairs. A light rectangle then
 * shows the piece, with each edge moved out, kept or moved in according only to the sign of
 * lw_over, rw_over, tw_over or bw_over. Each edge with a positive value gets an orange strip
 * between its reference line and the moved edge. The values are read on each paint, and setting
 * one does not repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    public partial class UcOver : UserControl
    {
        #region Init
        public UcOver()
        {
            InitializeComponent();
        }
        #endregion


        #region EventHandlers

        private void UcOver_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Clearing to white wipes the previous frame before the dashed frame and the fills are
            // drawn.
            g.Clear(Color.White);

            KresliOver(g);
        }
        #endregion

        #region Methods
        void KresliOver(Graphics g)
        {
            float lx = 0;
            float rx = 0;
            float ty = 0;
            float by = 0;

            int w = Width;
            int h = Height;

            // Only the sign counts: a positive value moves the edge 0.025 of the size outward from
            // its reference line, zero keeps it there and a negative value moves it inward. For
            // example, w = 148 with lw_over = 2 gives lx = 33.3 against a reference of 37. A NaN
            // matches no branch and leaves the coordinate at 0.
            if (lw_over > 0) { lx = 0.225f * w; }
            else if (lw_over == 0) { lx = 0.25f * w; }
            else if (lw_over < 0) { lx = 0.275f * w; }

            if (rw_over > 0) { rx = 0.775f * w; }
            else if (rw_over == 0) { rx = 0.75f * w; }
            else if (rw_over < 0) { rx = 0.725f * w; }

            if (tw_over > 0) { ty = 0.225f * h; }
            else if (tw_over == 0) { ty = 0.25f * h; }
            else if (tw_over < 0) { ty = 0.275f * h; }

            // The bottom reference is at 0.65 of the height, so outward here means downward to
            // 0.675.
            if (bw_over > 0) { by = 0.675f * h; }
            else if (bw_over == 0) { by = 0.65f * h; }
            else if (bw_over < 0) { by = 0.625f * h; }

            Color z = Color.FromArgb(128, 64, 0);
            Color zelena_svetla = Color.FromArgb(192, 255, 255);
            Color oranz = Color.FromArgb(192, 64, 0);
            Color cerna = Color.Black;

            Pen pen1 = new Pen(z);
            pen1.DashPattern = new float[] { 6.0F, 3.0F, 6.0F, 3.0F };

            // The dashed frame is fixed: vertical strips run from 0.2 to 0.25 and from 0.75 to 0.8
            // of the width, and horizontal lines sit at 0.2, 0.25, 0.65 and 0.7 of the height.
            g.DrawLine(pen1, 0.2f * w, 0.05f * h, 0.25f * w, 0.05f * h);
            g.DrawLine(pen1, 0.25f * w, 0.05f * h, 0.25f * w, 0.95f * h);
            g.DrawLine(pen1, 0.25f * w, 0.95f * h, 0.2f * w, 0.95f * h);
            g.DrawLine(pen1, 0.2f * w, 0.95f * h, 0.2f * w, 0.05f * h);

            g.DrawLine(pen1, 0.75f * w, 0.05f * h, 0.8f * w, 0.05f * h);
            g.DrawLine(pen1, 0.8f * w, 0.05f * h, 0.8f * w, 0.95f * h);
            g.DrawLine(pen1, 0.8f * w, 0.95f * h, 0.75f * w, 0.95f * h);
            g.DrawLine(pen1, 0.75f * w, 0.95f * h, 0.75f * w, 0.05f * h);

            g.DrawLine(pen1, 0.25f * w, 0.2f * h, 0.75f * w, 0.2f * h);
            g.DrawLine(pen1, 0.25f * w, 0.25f * h, 0.75f * w, 0.25f * h);
            g.DrawLine(pen1, 0.25f * w, 0.7f * h, 0.75f * w, 0.7f * h);
            g.DrawLine(pen1, 0.25f * w, 0.65f * h, 0.75f * w, 0.65f * h);

            SolidBrush br1 = new SolidBrush(zelena_svetla);
            SolidBrush br2 = new SolidBrush(oranz);

            Pen pen2 = new Pen(cerna);

            // The light fill is drawn first so that the full-length black edge lines and the
            // orange strips lie on top of it.
            g.FillRectangle(br1, lx, ty, rx - lx, by - ty);
            g.DrawLine(pen2, 0, ty, w, ty);
            g.DrawLine(pen2, 0, by, w, by);
            g.DrawLine(pen2, lx, 0, lx, h);
            g.DrawLine(pen2, rx, 0, rx, h);



            // Each orange strip spans from the reference line to the moved edge, so in the example
            // above the left strip is 3.7 pixels wide.
            if (lw_over > 0)
            {
                g.FillRectangle(br2, lx, ty, 0.25f * w - lx, by - ty);
                g.DrawLine(pen2, 0.25f * w, ty, lx, ty);
                g.DrawLine(pen2, lx, ty, lx, by);
                g.DrawLine(pen2, lx, by, 0.25f * w, by);
            }
            if (rw_over > 0)
            {
                g.FillRectangle(br2, 0.75f * w, ty, rx - 0.75f * w, by - ty);
                g.DrawLine(pen2, 0.75f * w, ty, rx, ty);
                g.DrawLine(pen2, rx, ty, rx, by);
                g.DrawLine(pen2, rx, by, 0.75f * w, by);
            }
            if (tw_over > 0)
            {
                g.FillRectangle(br2, lx, ty, rx - lx, 0.25f * h - ty);
                g.DrawLine(pen2, lx, 0.25f * h, lx, ty);
                g.DrawLine(pen2, lx, ty, rx, ty);
                g.DrawLine(pen2, rx, ty, rx, 0.25f * h);
            }
            if (bw_over > 0)
            {
                g.FillRectangle(br2, lx, 0.65f * h, rx - lx, by - 0.65f * h);
                g.DrawLine(pen2, lx, 0.65f * h, lx, by);
                g.DrawLine(pen2, lx, by, rx, by);
                g.DrawLine(pen2, rx, by, rx, 0.65f * h);
            }

        }
        #endregion
        #region Cross
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double lw_over { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double rw_over { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double tw_over { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double bw_over { get; set; }
        #endregion
    }
}
