/*
 * Draws a schematic of a rectangular frame with four side strips, and lets the user edit it: each
 * side can be switched on or off, each corner can let either the vertical or the horizontal strip
 * run through, and each strip end carries a gap value. The state lives in four ISide objects and
 * four corner strings held in properties. The Paint handler renders only from that state, scaled
 * to the control's current size. Mouse clicks and the eight spin boxes change the state and then
 * call the overridden Refresh, which matches spin-box visibility to each side's draw flag before
 * repainting. FillControl copies the gap values into the spin boxes once the sides are set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FENDATIX.Wood.WH_WOOD_120.Comunication;

namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    public partial class UcKant : UserControl, IKantstukken, FENDATIX.Wood.Global.IStructureProperty
    {
        /// <summary>
        /// The sides are created after InitializeComponent, so the spin boxes exist before any side
        /// does. This works because their ValueChanged handlers, which dereference the sides,
        /// cannot fire while the designer code only sets layout properties.
        /// </summary>
        public UcKant()
        {
            InitializeComponent();
            // Every side starts as a fresh EmpthySide, so Refresh, Paint and the handlers never
            // meet a null side unless a caller assigns one later.
            l_side = new EmpthySide();
            r_side = new EmpthySide();
            t_side = new EmpthySide();
            b_side = new EmpthySide();
        }
        /// <summary>
        /// Act holds the side whose strip outline is drawn in blue: "L", "R", "T" or "B". Any other
        /// value, null included, leaves all outlines yellow. Like the other state properties, it is
        /// hidden from the property grid and from designer serialization, and setting it does not
        /// repaint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Act { get; set; }
        /// <summary>
        /// Each corner string is compared against "v_goes_thru" and "h_goes_thru". Any other value,
        /// including the initial null, makes both strips stop short at that corner: the vertical
        /// strip ends 0.30 of the height from the top, and the horizontal strip starts at 0.25 of
        /// the width.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string lt_corn { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string lb_corn { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string rt_corn { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string rb_corn { get; set; }
        /// <summary>
        /// Assigning a side replaces the object wholesale without repainting or updating the spin
        /// boxes. A caller should follow with FillControl and Refresh.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide l_side { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide r_side { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide b_side { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISide t_side { get; set; }

        /// <summary>
        /// Paint checks only for draw == 1, so the spin boxes and the picture stay consistent. Each
        /// side owns the two spin boxes that edit the gaps at its two ends.
        /// </summary>
        public override void Refresh()
        {
            // The top side's left and right gap boxes are shown only while the top strip is
            // switched on. The other three pairs follow the same rule for their sides.
            txtKTL.Visible = (t_side.draw == 1);
            txtKTR.Visible = (t_side.draw == 1);
            txtKRB.Visible = (r_side.draw == 1);
            txtKRT.Visible = (r_side.draw == 1);
            txtKBL.Visible = (b_side.draw == 1);
            txtKBR.Visible = (b_side.draw == 1);
            txtKLB.Visible = (l_side.draw == 1);
            txtKLT.Visible = (l_side.draw == 1);
            // base.Refresh invalidates and repaints at once, so every state change that calls
            // Refresh triggers the Paint handler synchronously.
            base.Refresh();
        }

        /// <summary>
        /// Paint always clears to black first, so nothing from a previous frame survives a change
        /// of corner or side state.
        /// </summary>
        private void UcKant_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // черный фон
            g.Clear(Color.Black);
            // вывод
            KresliKant(Act, g);
        }
        // обрисовка кантов
        private void KresliKant(string act, Graphics g)
        {
            // размер пэйнт области
            Int32 paint_width = 0;
            Int32 paint_height = 0;
            // These four locals are reused with different meanings. In the vertical-side blocks
            // they hold y positions: nominal top end, gap-shifted top end, nominal bottom end,
            // gap-shifted bottom end. In the horizontal-side blocks, paint_l1 and paint_r1 are the
            // nominal x ends, and paint_b1 and paint_t1 are the gap-shifted left and right ends.
            float paint_t1 = 0.0f;
            float paint_b1 = 0.0f;
            float paint_l1 = 0.0f;
            float paint_r1 = 0.0f;
            // All geometry is a fraction of the current size, so the drawing stretches with the
            // control. At the designer size of 612 by 240, 0.20 of the width is 122.4 pixels and
            // 0.15 of the height is 36 pixels.
            paint_width = this.Width;
            paint_height = this.Height;
            // Strip outlines default to yellow. The switch below turns the one named by Act blue.
            Color l_color = Color.Yellow;
            Color r_color = Color.Yellow;
            Color t_color = Color.Yellow;
            Color b_color = Color.Yellow;
            Color draw_color = Color.White;
            switch (act)
            {
                case "L":
                    l_color = Color.Blue;
                    break;
                case "R":
                    r_color = Color.Blue;
                    break;
                case "T":
                    t_color = Color.Blue;
                    break;
                case "B":
                    b_color = Color.Blue;
                    break;
            }
            // This yellow pen outlines the fixed frame and draws every dimension line and
            // arrowhead.
            Pen pen = new Pen(Color.Yellow);
            SolidBrush color_brush = new SolidBrush(Color.FromArgb(192, 64, 0));
            // l_side
            g.FillRectangle(color_brush, .20f * paint_width, .15f * paint_height, .03f * paint_width, .7f * paint_height);
            // The frame is drawn whether or not a side is on. At 612 by 240, the left bar spans x
            // 122.4 to 140.76 and y 36 to 204. The top and bottom bars sit between the side bars
            // at y 43.2 and y 180, each 16.8 pixels tall.
            g.DrawRectangle(pen, .20f * paint_width, .15f * paint_height, .03f * paint_width, .7f * paint_height);
            // r_side
            g.FillRectangle(color_brush, .77f * paint_width, .15f * paint_height, .03f * paint_width, .7f * paint_height);
            g.DrawRectangle(pen, .77f * paint_width, .15f * paint_height, .03f * paint_width, .7f * paint_height);
            // t_side
            g.FillRectangle(color_brush, .23f * paint_width, .18f * paint_height, .54f * paint_width, .07f * paint_height);
            g.DrawRectangle(pen, .23f * paint_width, .18f * paint_height, .54f * paint_width, .07f * paint_height);
            //b_side
            g.FillRectangle(color_brush, .23f * paint_width, .75f * paint_height, .54f * paint_width, .07f * paint_height);
            g.DrawRectangle(pen, .23f * paint_width, .75f * paint_height, .54f * paint_width, .07f * paint_height);
            // l_side
            if (l_side.draw == 1)
            {
                // выбор цвета заполнения по материалу
                if (l_side.type_mat == "plate")
                {
                    // A side whose type_mat is exactly "plate" fills white. Every other material,
                    // null included, fills dark red. draw_color is reset in each side's block, so
                    // one side's colour never carries over to the next.
                    draw_color = Color.White;
                }
                else
                {
                    draw_color = Color.FromArgb(128, 0, 0);
                }
                // t
                if (lt_corn == "v_goes_thru" || t_side.draw == 0)
                {
                    // The left strip reaches the outer edge of the top bar at 0.25 of the height
                    // (60 px at 240) when it runs through the corner or the top strip is off.
                    // Otherwise it stops at 0.30 (72 px), below the top strip.
                    paint_t1 = .25f * paint_height;
                }
                else
                {
                    paint_t1 = .30f * paint_height;
                }
                // b
                if (lb_corn == "v_goes_thru" || b_side.draw == 0)
                {
                    paint_b1 = .75f * paint_height;
                }
                else
                {
                    paint_b1 = .70f * paint_height;
                }
                // t
                if (l_side.t_gap > 0)
                {
                    // Only the sign of the gap matters: any positive gap shifts the strip end by a
                    // fixed 0.025 of the height, 6 px at 240. A gap of 1 and a gap of 50 therefore
                    // draw the same, and a gap of 0 draws none.
                    paint_l1 = paint_t1 + 0.025f * paint_height;
                }
                else
                {
                    paint_l1 = paint_t1;
                }
                // t
                g.DrawLine(pen, .15f * paint_width, paint_t1, .23f * paint_width, paint_t1);
                g.DrawLine(pen, .15f * paint_width, paint_l1, .23f * paint_width, paint_l1);
                // The next four lines draw two arrowheads: one above the nominal end pointing down
                // at it, and one below the shifted end pointing up at it. They mark the gap as a
                // dimension between the two horizontal lines drawn just before.
                g.DrawLine(pen, .153f * paint_width, paint_t1 - 0.065f * paint_height, .16f * paint_width, paint_t1);
                g.DrawLine(pen, .16f * paint_width, paint_t1, .165f * paint_width, paint_t1 - 0.065f * paint_height);
                g.DrawLine(pen, .153f * paint_width, paint_l1 + 0.065f * paint_height, .16f * paint_width, paint_l1);
                g.DrawLine(pen, .16f * paint_width, paint_l1, .165f * paint_width, paint_l1 + 0.065f * paint_height);
                // This vertical connector runs 0.07 of the height beyond both ends, so it passes
                // through both arrow tips.
                g.DrawLine(pen, .16f * paint_width, paint_t1 - 0.07f * paint_height, .16f * paint_width, paint_l1 + 0.07f * paint_height);
                // b               
                if (l_side.b_gap > 0)
                {
                    // The bottom end mirrors the top: a positive gap lifts the strip end by 0.025
                    // of the height. With the bottom strip on and no through-run, 0.70 of 240 is
                    // 168, shifted to 162.
                    paint_r1 = paint_b1 - 0.025f * paint_height;
                }
                else
                {
                    paint_r1 = paint_b1;
                }
                // b
                g.DrawLine(pen, .15f * paint_width, paint_b1, .23f * paint_width, paint_b1);
                g.DrawLine(pen, .15f * paint_width, paint_r1, .23f * paint_width, paint_r1);
                g.DrawLine(pen, .153f * paint_width, paint_b1 + 0.065f * paint_height, .16f * paint_width, paint_b1);
                g.DrawLine(pen, .16f * paint_width, paint_b1, .165f * paint_width, paint_b1 + 0.065f * paint_height);
                g.DrawLine(pen, .153f * paint_width, paint_r1 - 0.065f * paint_height, .16f * paint_width, paint_r1);
                g.DrawLine(pen, .16f * paint_width, paint_r1, .165f * paint_width, paint_r1 - 0.065f * paint_height);
                g.DrawLine(pen, .16f * paint_width, paint_b1 + 0.07f * paint_height, .16f * paint_width, paint_r1 - 0.07f * paint_height);
                // b
                g.FillRectangle(new SolidBrush(draw_color), .23f * paint_width, paint_l1, .02f * paint_width, paint_r1 - paint_l1);
                // The strip's height is paint_r1 minus paint_l1. With both corners stopping short
                // and both gaps set, at 240 px that is 162 − 78 = 84. The outline is blue only
                // when Act is "L".
                g.DrawRectangle(new Pen(l_color), .23f * paint_width, paint_l1, .02f * paint_width, paint_r1 - paint_l1);
            }
            // r_side
            if (r_side.draw == 1)
            {
                // выбор цвета заполнения по материалу
                if (r_side.type_mat == "plate")
                {
                    draw_color = Color.White;
                }
                else
                {
                    draw_color = Color.FromArgb(128, 0, 0);
                }
                // t
                if (rt_corn == "v_goes_thru" || t_side.draw == 0)
                {
                    // The right side repeats the left side's logic. Its strip sits at x 0.75 to
                    // 0.77 of the width, inside the right bar, and its dimension lines run outward
                    // to 0.85.
                    paint_t1 = .25f * paint_height;
                }
                else
                {
                    paint_t1 = .30f * paint_height;
                }
                // b
                if (rb_corn == "v_goes_thru" || b_side.draw == 0)
                {
                    paint_b1 = .75f * paint_height;
                }
                else
                {
                    paint_b1 = .70f * paint_height;
                }
                // t
                if (r_side.t_gap > 0)
                {
                    paint_l1 = paint_t1 + 0.025f * paint_height;
                }
                else
                {
                    paint_l1 = paint_t1;
                }
                // t
                g.DrawLine(pen, .77f * paint_width, paint_t1, .85f * paint_width, paint_t1);
                g.DrawLine(pen, .77f * paint_width, paint_l1, .85f * paint_width, paint_l1);
                g.DrawLine(pen, .833f * paint_width, paint_t1 - 0.065f * paint_height, .84f * paint_width, paint_t1);
                g.DrawLine(pen, .84f * paint_width, paint_t1, .845f * paint_width, paint_t1 - 0.065f * paint_height);
                g.DrawLine(pen, .833f * paint_width, paint_l1 + 0.065f * paint_height, .84f * paint_width, paint_l1);
                g.DrawLine(pen, .84f * paint_width, paint_l1, .845f * paint_width, paint_l1 + 0.065f * paint_height);
                // This connector sits at 0.839 of the width, while the arrow tips meet at 0.84, so
                // it runs just beside them.
                g.DrawLine(pen, .839f * paint_width, paint_t1 - 0.07f * paint_height, .839f * paint_width, paint_l1 + 0.07f * paint_height);
                // b               
                if (r_side.b_gap > 0)
                {
                    paint_r1 = paint_b1 - 0.025f * paint_height;
                }
                else
                {
                    paint_r1 = paint_b1;
                }
                // b
                g.DrawLine(pen, .77f * paint_width, paint_b1, .85f * paint_width, paint_b1);
                g.DrawLine(pen, .77f * paint_width, paint_r1, .85f * paint_width, paint_r1);
                g.DrawLine(pen, .833f * paint_width, paint_b1 + 0.065f * paint_height, .84f * paint_width, paint_b1);
                g.DrawLine(pen, .84f * paint_width, paint_b1, .845f * paint_width, paint_b1 + 0.065f * paint_height);
                g.DrawLine(pen, .833f * paint_width, paint_r1 - 0.065f * paint_height, .84f * paint_width, paint_r1);
                g.DrawLine(pen, .84f * paint_width, paint_r1, .845f * paint_width, paint_r1 - 0.065f * paint_height);
                g.DrawLine(pen, .839f * paint_width, paint_b1 + 0.07f * paint_height, .839f * paint_width, paint_r1 - 0.07f * paint_height);
                // b
                g.FillRectangle(new SolidBrush(draw_color), .75f * paint_width, paint_l1, .02f * paint_width, paint_r1 - paint_l1);
                // The outline is blue only when Act is "R".
                g.DrawRectangle(new Pen(r_color), .75f * paint_width, paint_l1, .02f * paint_width, paint_r1 - paint_l1);
            }
            // t_side
            if (t_side.draw == 1)
            {
                // выбор цвета заполнения по материалу
                if (t_side.type_mat == "plate")
                {
                    draw_color = Color.White;
                }
                else
                {
                    draw_color = Color.FromArgb(128, 0, 0);
                }
                // l
                if (lt_corn == "h_goes_thru" || l_side.draw == 0)
                {
                    // For the top strip, paint_l1 is the left x end. It starts at the frame's
                    // inner edge (0.23 of the width, 140.76 px at 612) when the top strip runs
                    // through the left-top corner or the left strip is off. Otherwise it starts at
                    // 0.25 (153 px), beside the left strip.
                    paint_l1 = .23f * paint_width;
                }
                else
                {
                    paint_l1 = .25f * paint_width;
                }
                // r
                if (rt_corn == "h_goes_thru" || r_side.draw == 0)
                {
                    paint_r1 = .77f * paint_width;
                }
                else
                {
                    paint_r1 = .75f * paint_width;
                }
                // l
                if (t_side.l_gap > 0)
                {
                    // paint_b1 holds the gap-shifted left x. Any positive gap moves it right by
                    // 0.008 of the width, about 4.9 px at 612.
                    paint_b1 = paint_l1 + 0.008f * paint_width;
                }
                else
                {
                    paint_b1 = paint_l1;
                }
                // l
                g.DrawLine(pen, paint_l1, .27f * paint_height, paint_l1, .06f * paint_height);
                g.DrawLine(pen, paint_b1, .25f * paint_height, paint_b1, .06f * paint_height);
                // The horizontal dimension line above the strip sits at 0.08 of the height. The
                // four lines after it form arrowheads pointing at the nominal and shifted ends
                // from outside and inside.
                g.DrawLine(pen, paint_l1 - 0.035f * paint_width, .08f * paint_height, .30f * paint_width, .08f * paint_height);
                g.DrawLine(pen, paint_l1 - 0.03f * paint_width, .095f * paint_height, paint_l1, .08f * paint_height);
                g.DrawLine(pen, paint_l1, .08f * paint_height, paint_l1 - 0.03f * paint_width, .065f * paint_height);
                g.DrawLine(pen, paint_b1 + 0.03f * paint_width, .095f * paint_height, paint_l1, .08f * paint_height);
                g.DrawLine(pen, paint_l1, .08f * paint_height, paint_b1 + 0.03f * paint_width, .065f * paint_height);
                // r               
                if (t_side.r_gap > 0)
                {
                    // paint_t1 holds the gap-shifted right x. A positive gap moves it left by
                    // 0.008 of the width.
                    paint_t1 = paint_r1 - 0.008f * paint_width;
                }
                else
                {
                    paint_t1 = paint_r1;
                }
                // r
                g.DrawLine(pen, paint_r1, .27f * paint_height, paint_r1, .06f * paint_height);
                g.DrawLine(pen, paint_t1, .25f * paint_height, paint_t1, .06f * paint_height);
                g.DrawLine(pen, paint_r1 + 0.035f * paint_width, .08f * paint_height, .70f * paint_width, .08f * paint_height);
                g.DrawLine(pen, paint_r1 + 0.03f * paint_width, .095f * paint_height, paint_r1, .08f * paint_height);
                g.DrawLine(pen, paint_r1, .08f * paint_height, paint_r1 + 0.03f * paint_width, .065f * paint_height);
                g.DrawLine(pen, paint_t1 - 0.03f * paint_width, .095f * paint_height, paint_r1, .08f * paint_height);
                g.DrawLine(pen, paint_r1, .08f * paint_height, paint_t1 - 0.03f * paint_width, .065f * paint_height);
                // The top strip fills from the shifted left to the shifted right end, between 0.25
                // and 0.30 of the height. At 612 px with both corners stopping short and both gaps
                // set, its width is 454.104 − 157.896 = 296.2.
                g.FillRectangle(new SolidBrush(draw_color), paint_b1, .25f * paint_height, paint_t1 - paint_b1, .05f * paint_height);
                g.DrawRectangle(new Pen(t_color), paint_b1, .25f * paint_height, paint_t1 - paint_b1, .05f * paint_height);
            }
            // b_side
            if (b_side.draw == 1)
            {
                // выбор цвета заполнения по материалу
                if (b_side.type_mat == "plate")
                {
                    draw_color = Color.White;
                }
                else
                {
                    draw_color = Color.FromArgb(128, 0, 0);
                }
                // l
                if (lb_corn == "h_goes_thru" || l_side.draw == 0)
                {
                    // The bottom strip repeats the top strip's logic using the two lower corners.
                    // Its dimension lines sit below it, at 0.92 of the height.
                    paint_l1 = .23f * paint_width;
                }
                else
                {
                    paint_l1 = .25f * paint_width;
                }
                // r
                if (rb_corn == "h_goes_thru" || r_side.draw == 0)
                {
                    paint_r1 = .77f * paint_width;
                }
                else
                {
                    paint_r1 = .75f * paint_width;
                }
                // l
                if (b_side.l_gap > 0)
                {
                    paint_b1 = paint_l1 + 0.008f * paint_width;
                }
                else
                {
                    paint_b1 = paint_l1;
                }
                // l
                g.DrawLine(pen, paint_l1, .73f * paint_height, paint_l1, .94f * paint_height);
                g.DrawLine(pen, paint_b1, .75f * paint_height, paint_b1, .94f * paint_height);
                g.DrawLine(pen, paint_l1 - 0.035f * paint_width, .92f * paint_height, .30f * paint_width, .92f * paint_height);
                g.DrawLine(pen, paint_l1 - 0.03f * paint_width, .905f * paint_height, paint_l1, .92f * paint_height);
                g.DrawLine(pen, paint_l1, .92f * paint_height, paint_l1 - 0.03f * paint_width, .935f * paint_height);
                g.DrawLine(pen, paint_b1 + 0.03f * paint_width, .905f * paint_height, paint_l1, .92f * paint_height);
                g.DrawLine(pen, paint_l1, .92f * paint_height, paint_b1 + 0.03f * paint_width, .935f * paint_height);
                // r               
                if (b_side.r_gap > 0)
                {
                    paint_t1 = paint_r1 - 0.008f * paint_width;
                }
                else
                {
                    paint_t1 = paint_r1;
                }
                // r
                g.DrawLine(pen, paint_r1, .73f * paint_height, paint_r1, .94f * paint_height);
                g.DrawLine(pen, paint_t1, .75f * paint_height, paint_t1, .94f * paint_height);
                g.DrawLine(pen, paint_r1 + 0.035f * paint_width, .92f * paint_height, .70f * paint_width, .92f * paint_height);
                g.DrawLine(pen, paint_r1 + 0.03f * paint_width, .905f * paint_height, paint_r1, .92f * paint_height);
                g.DrawLine(pen, paint_r1, .92f * paint_height, paint_r1 + 0.03f * paint_width, .935f * paint_height);
                g.DrawLine(pen, paint_t1 - 0.03f * paint_width, .905f * paint_height, paint_r1, .92f * paint_height);
                g.DrawLine(pen, paint_r1, .92f * paint_height, paint_t1 - 0.03f * paint_width, .935f * paint_height);
                // The bottom strip spans 0.70 to 0.75 of the height, on the inner edge of the
                // bottom bar. Its outline is blue only when Act is "B".
                g.FillRectangle(new SolidBrush(draw_color), paint_b1, .70f * paint_height, paint_t1 - paint_b1, .05f * paint_height);
                g.DrawRectangle(new Pen(b_color), paint_b1, .70f * paint_height, paint_t1 - paint_b1, .05f * paint_height);
            }
            // конец рисовки кантов
        }

        /// <summary>
        /// Each spin-box handler writes its value into one gap of one side, converted from decimal
        /// to double. It then repaints, so the picture and the visible boxes follow the new value.
        /// </summary>
        private void txtKTL_ValueChanged(object sender, EventArgs e)
        {
            t_side.l_gap = (double)txtKTL.Value;
            Refresh();
        }

        private void txtKTR_ValueChanged(object sender, EventArgs e)
        {
            t_side.r_gap = (double)txtKTR.Value;
            Refresh();
        }

        private void txtKRT_ValueChanged(object sender, EventArgs e)
        {
            r_side.t_gap = (double)txtKRT.Value;
            Refresh();
        }

        private void txtKRB_ValueChanged(object sender, EventArgs e)
        {
            r_side.b_gap = (double)txtKRB.Value;
            Refresh();
        }

        private void txtKBR_ValueChanged(object sender, EventArgs e)
        {
            b_side.r_gap = (double)txtKBR.Value;
            Refresh();
        }

        private void txtKBL_ValueChanged(object sender, EventArgs e)
        {
            b_side.l_gap = (double)txtKBL.Value;
            Refresh();
        }

        private void txtKLB_ValueChanged(object sender, EventArgs e)
        {
            l_side.b_gap = (double)txtKLB.Value;
            Refresh();
        }

        private void txtKLT_ValueChanged(object sender, EventArgs e)
        {
            l_side.t_gap = (double)txtKLT.Value;
            Refresh();
        }
        /// <summary>
        /// Pushes the eight gap values from the current sides into the spin boxes. Each assignment
        /// that changes a value raises ValueChanged, which writes the same value back and
        /// refreshes. Call this only after the sides are assigned.
        /// </summary>
        internal void FillControl()
        {
            // The designer leaves each box's Minimum and Maximum at their NumericUpDown defaults
            // of 0 and 100. A gap outside that range makes the Value setter throw.
            txtKTL.Value = (decimal)t_side.l_gap;
            txtKTR.Value = (decimal)t_side.r_gap;
            txtKRT.Value = (decimal)r_side.t_gap;
            txtKRB.Value = (decimal)r_side.b_gap;
            txtKBR.Value = (decimal)b_side.r_gap;
            txtKBL.Value = (decimal)b_side.l_gap;
            txtKLB.Value = (decimal)l_side.b_gap;
            txtKLT.Value = (decimal)l_side.t_gap;
        }

        /// <summary>
        /// Mouse input edits the state using hit zones defined as fractions of the current size,
        /// matching the proportional drawing. Buttons other than left and right change nothing but
        /// still repaint.
        /// </summary>
        private void UcKant_MouseUp(object sender, MouseEventArgs e)
        {
            // размер пэйнт области
            Int32 paint_width = 0;
            Int32 paint_height = 0;
            paint_width = this.Width;
            paint_height = this.Height;
            // ось x и ось y
            Int32 point_x, point_y;
            point_x = e.X;
            point_y = e.Y;
            switch (e.Button)
            {
                // A left click inside a corner zone flips which strip runs through that corner,
                // but only while the side on that corner's edge is on. At 612 by 240, the left-top
                // zone is x 122.4 to 183.6 and y 24 to 96.
                case MouseButtons.Left:
                    // выбор, какая сторона проходит в углу
                    // левая верхняя
                    if ((point_x >= .20f * paint_width && point_x <= .30f * paint_width) && (point_y >= .10f * paint_height && point_y <= .40f * paint_height) && l_side.draw == 1)
                    {
                        // The toggle flips "v_goes_thru" to "h_goes_thru" and turns any other
                        // value, null included, into "v_goes_thru". The first click on an unset
                        // corner therefore makes the vertical strip run through.
                        if (lt_corn == "v_goes_thru")
                        {
                            lt_corn = "h_goes_thru";
                        }
                        else
                        {
                            lt_corn = "v_goes_thru";
                        }
                    }
                    // левая нижняя
                    if ((point_x >= .20f * paint_width && point_x <= .30f * paint_width) && (point_y >= .60f * paint_height && point_y <= .90f * paint_height) && l_side.draw == 1)
                    {
                        if (lb_corn == "v_goes_thru")
                        {
                            lb_corn = "h_goes_thru";
                        }
                        else
                        {
                            lb_corn = "v_goes_thru";
                        }
                    }
                    // правая верхняя
                    if ((point_x >= .70f * paint_width && point_x <= .80f * paint_width) && (point_y >= .10f * paint_height && point_y <= .40f * paint_height) && r_side.draw == 1)
                    {
                        if (rt_corn == "v_goes_thru")
                        {
                            rt_corn = "h_goes_thru";
                        }
                        else
                        {
                            rt_corn = "v_goes_thru";
                        }
                    }
                    // правая нижняя
                    if ((point_x >= .70f * paint_width && point_x <= .80f * paint_width) && (point_y >= .60f * paint_height && point_y <= .90f * paint_height) && r_side.draw == 1)
                    {
                        if (rb_corn == "v_goes_thru")
                        {
                            rb_corn = "h_goes_thru";
                        }
                        else
                        {
                            rb_corn = "v_goes_thru";
                        }
                    }
                    break;
                // A right click toggles whole sides. The left and right zones span 0.10 to 0.90 of
                // the height. The top and bottom zones lie between 0.30 and 0.70 of the width.
                case MouseButtons.Right:
                    // включение и выключение сторон
                    // левая
                    if ((point_x >= .20f * paint_width && point_x <= .30f * paint_width) && (point_y >= .10f * paint_height && point_y <= .90f * paint_height))
                    {
                        // Subtracting from 1 flips a draw value of 0 to 1 and 1 to 0.
                        l_side.draw = 1 - l_side.draw;
                    }
                    // правая
                    if ((point_x >= .70f * paint_width && point_x <= .80f * paint_width) && (point_y >= .10f * paint_height && point_y <= .90f * paint_height))
                    {
                        r_side.draw = 1 - r_side.draw;
                    }
                    // верхняя
                    if ((point_x >= .30f * paint_width && point_x <= .70f * paint_width) && (point_y >= .10f * paint_height && point_y <= .40f * paint_height))
                    {
                        // The zones share their edges inclusively. A click exactly at x = 0.30 of
                        // the width (183.6 at 612) with y in the top range toggles both the left
                        // and the top side.
                        t_side.draw = 1 - t_side.draw;
                    }
                    // нижняя
                    if ((point_x >= .30f * paint_width && point_x <= .70f * paint_width) && (point_y >= .60f * paint_height && point_y <= .90f * paint_height))
                    {
                        b_side.draw = 1 - b_side.draw;
                    }
                    break;
            }
            // Refresh runs after every click, whether or not a zone was hit, so the spin-box
            // visibility and the picture pick up any side or corner change.
            Refresh();
        }
    }
}
