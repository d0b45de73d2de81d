/*
 * Draws a scaled schematic of a plate split into xctc equal sections between two fixed supports,
 * and lets the user change the section count with the mouse. Painting uses a world space ten times
 * a 572x284 reference size, mapped onto the control through scaleX and scaleY, which SizeChanged
 * keeps current. Status picks the support colours, double_supp shifts the supports and adds extra
 * outlines, the radio buttons behind ends choose shaped or ortho section tops, and F1 supplies the
 * sizes shown in the labels. A left click in the band between the supports adds a section and a
 * right click removes one, within 1 to 10. Holding the button starts a timer that repeats the
 * step. Each step resets Status to 0 and repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FENDATIX.Wood.WH_WOOD_110.Comunication;


namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public partial class UcTim : UserControl
    {
        /// <summary>
        /// Ratio of the current size to the 572x284 reference; both the paint transform and the
        /// mouse hit test use these factors.
        /// </summary>
        private float scaleX;
        private float scaleY;
        public UcTim()
        {
            InitializeComponent();
            // DrawTimbering divides by xctc, so it starts at 1; the mouse and timer handlers clamp
            // it to 1..10.
            xctc = 1;
            // Gives DrawTimbering a Plate to read rot, sizes and gapV from before a caller assigns
            // one.
            F1 = new Plate();
            this.SizeChanged += new System.EventHandler(UcTim_SizeChanged);
            // Computes the scales once for the initial size, since they are otherwise set only
            // when the size changes.
            UcTim_SizeChanged(this, System.EventArgs.Empty);
        }
        private void UcTim_SizeChanged(object sender, System.EventArgs e)
        {
            // For example, a width of 1144 gives scaleX 2.
            scaleX = this.Width / 572f;
            scaleY = this.Height / 284f;
        }
        [Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Status { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ends 
        { 
            get
            {
                if (this.optShaped.Checked) return "Shapes";
                return "Orthos";
            }
            set
            {
                if (value == "Shapes")
                {
                    this.optShaped.Checked = true;
                    this.optOrtho.Checked = false;
                }
                else
                {
                    this.optShaped.Checked = false;
                    this.optOrtho.Checked = true;
                }
            } 
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int double_supp { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int xctc { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate F1 { private get; set; }
        private void UcTim_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // With scale 1, one pixel is ten world units, so the 572-pixel reference width becomes
            // 5720 units.
            g.ScaleTransform(.1f * scaleX, .1f * scaleY);
            // The cut top-left corner follows the same diagonal as the dashed outline drawn next.
            g.FillPolygon(new SolidBrush(Color.Black), new PointF[] { new PointF(0, 1755), new PointF(1755, 0), new PointF(this.Width * 10, 0), new PointF(this.Width * 10, this.Height * 10), new PointF(0, this.Height * 10) });
            DrawTimbering(Status, g);
        }
        private void DrawTimbering(int status, Graphics g)
        {
            Color colorAx1;
            Color colorAx2;
            Color colorDash;
            Color colorLstavitza;
            float ystart;
            float dx;
            float x1;
            float y1;
            double sizex;
            int i;
            int rat;

            colorDash = Color.FromArgb(192, 255, 255);
            colorAx1 = Color.White;
            colorAx2 = Color.White;
            colorLstavitza = Color.Yellow;
            // Status -1 blacks out everything. Status 1 makes the intermediate supports red and
            // status 2 the two fixed supports red. Any other value keeps the white defaults.
            switch (status)
            {
                case -1:
                    colorAx1 = Color.Black;
                    colorAx2 = Color.Black;
                    colorDash = Color.Black;
                    colorLstavitza = Color.Black;
                    break;
                case 1:
                    colorAx1 = Color.Red;
                    colorAx2 = Color.White;
                    break;
                case 2:
                    colorAx1 = Color.White;
                    colorAx2 = Color.Red;
                    break;
            }

            rat = 0;
            // A rat of 100 drops the right top corner of the mirrored left sections, so their tops
            // follow the diagonal edge instead of staying level.
            if (ends == "Shapes") rat = 100;

            //Fibre Direction
            Pen pp = new Pen(new SolidBrush(colorDash));
            // The dashed pentagon outlines the plate, with a diagonal edge from (100,1755) to
            // (1755,100).
            pp.DashPattern = new float[] { 60, 30, 60, 30 }; 
            g.DrawLine(pp, 1755, 100, 5555, 100);
            g.DrawLine(pp, 5555, 100, 5555, 2000);
            g.DrawLine(pp, 5555, 2000, 100, 2000);
            g.DrawLine(pp, 100, 2000, 100, 1755);
            g.DrawLine(pp, 100, 1755, 1755, 100);

            //0x
            pp = new Pen(new SolidBrush(colorAx2));
            // One fixed support spans x 1755..1855. The other spans 3705..3805 and is shifted 50
            // units right when double_supp is 1.
            g.DrawLine(pp, 1755, 100, 1855, 100);
            g.DrawLine(pp, 1855, 100, 1855, 2000);
            g.DrawLine(pp, 1855, 2000, 1755, 2000);
            g.DrawLine(pp, 1755, 2000, 1755, 100);
            //10 x-axis
            g.DrawLine(pp, 3705 + 50 * double_supp, 100, 3805 + 50 * double_supp, 100);
            g.DrawLine(pp, 3805 + 50 * double_supp, 100, 3805 + 50 * double_supp, 2000);
            g.DrawLine(pp, 3805 + 50 * double_supp, 2000, 3705 + 50 * double_supp, 2000);
            g.DrawLine(pp, 3705 + 50 * double_supp, 2000, 3705 + 50 * double_supp, 100);

            pp = new Pen(new SolidBrush(colorAx1));
            Pen pl = new Pen(new SolidBrush(colorLstavitza));

            //1x
            ystart = 1805 - double_supp * 50;
            // Splits the span from ystart to 3755 into xctc equal parts. With double_supp 0 and
            // xctc 4, ystart is 1805 and dx is 487.5, giving supports centred at 2292.5, 2780 and
            // 3267.5.
            dx = (3755 - ystart) / xctc;
            // Runs xctc-1 times, so xctc 1 draws no intermediate supports.
            for (i = 1; i < xctc; i++)
            {
                // Draws a 100-wide intermediate support at ystart+i*dx, plus a yellow tick and
                // dimension segment at y 2300.
                x1 = ystart + i * dx - 50;
                y1 = 100;
                g.DrawLine(pp, x1, y1, ystart + i * dx + 50, 100);
                g.DrawLine(pp, ystart + i * dx + 50, 100, ystart + i * dx + 50, 2000);
                g.DrawLine(pp, ystart + i * dx + 50, 2000, ystart + i * dx - 50, 2000);
                g.DrawLine(pp, ystart + i * dx - 50, 2000, ystart + i * dx - 50, 100);
                g.DrawLine(pl, ystart + i * dx, 2000, ystart + i * dx, 2320);
                g.DrawLine(pl, ystart + (i - 1) * dx, 2300, ystart + i * dx, 2300);
                g.DrawLine(pl, ystart + i * dx + 30, 2270, ystart + i * dx - 30, 2330);

                x1 = ystart - i * dx - 50;
                // The top-left corner always lies on the diagonal x+y=1855:
                // (1805-50d-i*dx-50)+(100+i*dx+50d)=1855. For shaped ends, y2 lifts the right
                // corner by 100 so it stays on the diagonal too.
                y1 = 100 + i * dx + 50 * double_supp;
                float y2 = y1 - rat;
                // Mirrored copies to the left are drawn only while their left edge stays right of
                // x 100.
                if ((ystart - i * dx - 50) >= 100)
                {
                    g.DrawLine(pp, x1, y1, ystart - i * dx + 50, y2);
                    g.DrawLine(pp, ystart - i * dx + 50, y2, ystart - i * dx + 50, 2000);
                    g.DrawLine(pp, ystart - i * dx + 50, 2000, ystart - i * dx - 50, 2000);
                    g.DrawLine(pp, ystart - i * dx - 50, 2000, ystart - i * dx - 50, y1);
                }

                x1 = 3755 + i * dx - 50;
                y1 = 100;
                // Copies to the right of 3755 repeat the spacing and are drawn only while they end
                // at or before 5555.
                if ((3755 + i * dx + 50) <= 5555)
                {
                    g.DrawLine(pp, x1, y1, 3755 + i * dx + 50, 100);
                    g.DrawLine(pp, 3755 + i * dx + 50, 100, 3755 + i * dx + 50, 2000);
                    g.DrawLine(pp, 3755 + i * dx + 50, 2000, 3755 + i * dx - 50, 2000);
                    g.DrawLine(pp, 3755 + i * dx - 50, 2000, 3755 + i * dx - 50, 100);
                }
            }

            //Dimensions
            g.DrawLine(pl, ystart + (xctc - 1) * dx, 2300, ystart + xctc * dx, 2300);
            // Extension lines at ystart and 3755 run down to the overall dimension line at y 2550.
            // The short slashes mark the dimension ends.
            g.DrawLine(pl, ystart, 2000, ystart, 2570);
            g.DrawLine(pl, 3755, 2000, 3755, 2570);
            g.DrawLine(pl, 100, 2550, 5555, 2550);
            g.DrawLine(pl, ystart + 30, 2270, ystart - 30, 2330);
            g.DrawLine(pl, 3755 + 30, 2270, 3755 - 30, 2330);
            g.DrawLine(pl, ystart + 30, 2520, ystart - 30, 2580);
            g.DrawLine(pl, 3755 + 30, 2520, 3755 - 30, 2580);
            PointF p = new PointF();
            Font myFont = new Font("MS Sans Serif", 80);

            // Centres "Plate" in the gap between 100 and ystart; the next label uses the 1800-unit
            // gap from 3755 to 5555.
            p.X = 100 + .5f * (ystart - 100 - g.MeasureString("Plate", myFont).Width);
            p.Y = 2350;
            g.DrawString("Plate", myFont, new SolidBrush(colorLstavitza), p);
            p.X = 3755 + .5f * (1800 - g.MeasureString("Plate", myFont).Width);
            p.Y = 2350;
            g.DrawString("Plate", myFont, new SolidBrush(colorLstavitza), p);
            // Uses mat_size_x when rot is 0 and mat_size_y otherwise.
            if (F1.rot == 0) sizex = F1.mat_size_x;
            else sizex = F1.mat_size_y;
            string sizer = "Plate (max " + sizex.ToString() + ")";
            p.X = ystart + .5f * (3755 - ystart - g.MeasureString(sizer, myFont).Width);
            p.Y = 2350;
            // Fills the measured text box with black before the label is drawn over it.
            g.FillRectangle(new SolidBrush(Color.Black), ystart + .5f * (3755 - ystart - g.MeasureString(sizer, myFont).Width), 2350, g.MeasureString(sizer, myFont).Width, g.MeasureString(sizer, myFont).Height);
            g.DrawString(sizer, myFont, new SolidBrush(colorLstavitza), p);
            // Shows the maximum per-section length. For example, sizex 2000, gapV 10 and xctc 3
            // give 2010/3, shown as "670".
            sizer = xctc.ToString() + "x (max " + ((sizex + F1.gapV) / xctc).ToString("0") + ")";
            myFont = new Font("MS Sans Serif", 80, FontStyle.Bold);
            p.X = ystart + .5f * (3755 - ystart - g.MeasureString(sizer, myFont).Width);
            p.Y = 2080;
            g.FillRectangle(new SolidBrush(Color.Black), ystart + .5f * (3755 - ystart - g.MeasureString(sizer, myFont).Width), 2080, g.MeasureString(sizer, myFont).Width, g.MeasureString(sizer, myFont).Height);
            g.DrawString(sizer, myFont, new SolidBrush(Color.FromArgb(0, 255, 0)), p);

            //Double supports
            pp = new Pen(new SolidBrush(colorAx2));
            // Adds two more 100-wide supports, to the left of 3755 and to the left of ystart.
            // Their right edges are drawn only when colorAx1 is white, that is, when Status is not
            // 1 or -1.
            if (double_supp == 1)
            {
                g.DrawLine(pp, 3755, 100, 3755 - 100, 100);
                g.DrawLine(pp, 3755 - 100, 100, 3755 - 100, 2000);
                g.DrawLine(pp, 3755 - 100, 2000, 3755, 2000);
                if (colorAx1 == Color.White)
                {
                    g.DrawLine(pp, 3755, 2000, 3755, 100);
                }

                g.DrawLine(pp, ystart, 198 - rat, ystart - 100, 200);
                g.DrawLine(pp, ystart - 100, 200, ystart - 100, 2000);
                g.DrawLine(pp, ystart - 100, 2000, ystart, 2000);
                if (colorAx1 == Color.White)
                {
                    g.DrawLine(pp, ystart, 2000, ystart, 198 - rat);
                }
            }
        }

        private void timTimbering_Tick(object sender, EventArgs e)
        {
            // The first tick comes after MouseDown's 500 ms delay, and later ticks repeat every
            // 120 ms. MouseUp reads Interval 120 to know that a repeat has already happened.
            this.timTimbering.Interval = 120;
            // Tag holds the button recorded by MouseDown. Other buttons change nothing here but
            // still reset Status and repaint.
            switch ((MouseButtons)this.timTimbering.Tag)
            {
                case MouseButtons.Left:
                    {
                        this.xctc += 1;
                        // Reaching a limit clamps xctc and stops the repeat.
                        if (this.xctc > 10)
                        {
                            this.xctc = 10;
                            this.timTimbering.Enabled = false;
                        }
                        break;
                    }
                case MouseButtons.Right:
                    {
                        this.xctc -= 1;
                        if (this.xctc < 1)
                        {
                            this.xctc = 1;
                            this.timTimbering.Enabled = false;
                        }
                        break;
                    }
            }
            this.Status = 0;
            this.Refresh();
        }

        private void UcTim_MouseDown(object sender, MouseEventArgs e)
        {
            // The band 175..375 in reference pixels matches world x 1750..3750, the span between
            // the fixed supports.
            if (e.X >= 175 * this.scaleX && e.X <= 375 * this.scaleX)
            {
                // Arms a delayed repeat, so a short click does not tick at all.
                this.timTimbering.Interval = 500;
                this.timTimbering.Tag = e.Button;
                this.timTimbering.Enabled = true;
            }
        }

        private void UcTim_MouseUp(object sender, MouseEventArgs e)
        {
            // If the timer has already repeated, releasing only stops it. Otherwise the click
            // counts as one step below.
            if (this.timTimbering.Enabled && this.timTimbering.Interval == 120)
            {
                this.timTimbering.Enabled = false;
                return;
            }
            this.timTimbering.Enabled = false;
            // The button must also be released inside the band for the step to apply.
            if (e.X >= 175 * this.scaleX && e.X <= 375 * this.scaleX)
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        {
                            this.xctc += 1;
                            if (this.xctc > 10)
                            {
                                this.xctc = 10;
                            }
                            break;
                        }
                    case MouseButtons.Right:
                        {
                            this.xctc -= 1;
                            if (this.xctc < 1)
                            {
                                this.xctc = 1;
                            }
                            break;
                        }
                }
                this.Status = 0;
                this.Refresh();
            }
        }

        private void optShaped_CheckedChanged(object sender, EventArgs e)
        {
            // Repaints so rat and the outlines reflect the new end type.
            this.Refresh();
        }

        private void optOrtho_CheckedChanged(object sender, EventArgs e)
        {
            // Same repaint as for shaped ends.
            this.Refresh();
        }
    }
}
