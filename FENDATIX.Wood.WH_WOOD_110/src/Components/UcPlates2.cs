/*
 * Draws a preview of one of four plate layers laid over a fixed frame, and lets the user edit that
 * plate's overhangs and gaps through six numeric editors. Index picks F2, F1, B1 or B2. Refresh
 * and every paint copy that layer into Plate, whose setter pushes its values into the editors.
 * Each editor's ValueChanged handler writes the new value back into the current plate and calls
 * Refresh, and the two gap editors also raise GapChanged. Painting scales a 5415 by 3240 unit
 * layout by the control's size ratios and a 0.1 world scale, then draws the frame, the plate in
 * white, and dashed outlines of the frame parts the plate covers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FENDATIX.Wood.WH_WOOD_110.Comunication;
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public partial class UcPlates2 : UserControl ,IPlateLayers, IStructureProperty
    {
        /// <summary>
        /// Only DrawPlates2 reads these; it multiplies the layout width and height by them.
        /// </summary>
        private float scaleX;
        private float scaleY;
        /// <summary>
        /// This is the plate the editors show and write into. It is null until Plate is first
        /// assigned, and the ValueChanged handlers dereference it.
        /// </summary>
        private Plate _plate;

        /// <summary>
        /// Each layer gets its own Plate with draw set to 1, so DrawPlates2 draws the selected
        /// plate instead of returning after the frame. The size handler is called once by hand
        /// because it is attached after InitializeComponent has already set the size; without this
        /// call both scales would stay zero and the drawing would collapse to the origin.
        /// </summary>
        public UcPlates2()
        {
            InitializeComponent();
            this.B1 = new Plate();
            this.B2 = new Plate();
            this.F1 = new Plate();
            this.F2 = new Plate();
            this.B1.draw = 1;
            this.B2.draw = 1;
            this.F1.draw = 1;
            this.F2.draw = 1;
            this.SizeChanged += new EventHandler(UcPlates2_SizeChanged);
            UcPlates2_SizeChanged(this, EventArgs.Empty);
        }

        private void UcPlates2_SizeChanged(object sender, EventArgs e)
        {
            // The reference size is 559 x 311, so the designer size 569 x 319 gives about 1.018
            // and 1.026. Both are set at construction and again whenever SizeChanged fires, and
            // the whole drawing is scaled by them.
            scaleX = this.Width / 559f;
            scaleY = this.Height / 311f;
        }

       
         #region Plate layers
        /// <summary>
        /// The event carries no arguments, so subscribers read the new gap from the plates
        /// themselves.
        /// </summary>
        public delegate void DlgGapChanged();
        public event DlgGapChanged GapChanged;

        /// <summary>
        /// 0 means F2, 1 F1, 2 B1, 3 B2
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index { get; set; }

        /// <summary>
        /// The four layers are plain settable slots. Refresh and DrawPlates2 read them through
        /// Index, so a replaced plate shows at the next refresh.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate F1 { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate F2 { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate B1 { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate B2 { get; set; }
        #endregion

        /// <summary>
        /// This is the API to set the structure plates for this part.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate Plate
        {
            get { return _plate; }
            set
            {
                // The field is set before the editors because each Value assignment that changes a
                // value raises ValueChanged, and those handlers write straight back into Plate and
                // call Refresh.
                _plate = value;
                // NumericUpDown rejects values outside its range: -5000 to 5000 for the four
                // overhangs, and 0 to 5000 for the two gaps, whose Minimum is left at its default.
                txtTop.Value = (decimal)_plate.t_over;
                txtBottom.Value = (decimal)_plate.b_over;
                txtLeft.Value = (decimal)_plate.l_over;
                txtRight.Value = (decimal)_plate.r_over;
                txtVerGap.Value = (decimal)_plate.gapV;
                txtHorGap.Value = (decimal)_plate.gapH;
            }
        }

        /// <summary>
        /// This is the API refresh the drawing for this part plates component. 
        /// Use this after set the properties.
        /// </summary>
        public override void Refresh()
        {
            // base.Refresh repaints synchronously, and that paint already copies the Index layer
            // into Plate inside DrawPlates2.
            base.Refresh();
            Plate var = null;
            // Index must be 0 to 3. Any other value leaves var null, and the Plate setter then
            // dereferences it.
            switch (Index)
            {
                case 0: var = F2; break;
                case 1: var = F1; break;
                case 2: var = B1; break;
                case 3: var = B2; break;
            }
            // Because this assignment always follows Index, a plate set directly through the Plate
            // property is replaced by the Index slot on the next refresh.
            Plate = var;
        }


        private void UcPlates2_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(System.Drawing.Color.Black);
            // Transforms apply scale first, then the translate, so a layout point (x, y) lands at
            // pixel (0.1x, 0.1y - 15). For example, the top bar at 0.07 × 3240 = 226.8 units lands
            // at 22.68 - 15 ≈ 7.7 pixels at the reference size.
            g.TranslateTransform(0f, -15f);
            g.ScaleTransform(0.1f, 0.1f);
            DrawPlates2(Index, g);
        }

        /// <summary>
        /// Draws in three passes: the fixed frame, the selected plate as four white quarters, and
        /// dashed edges of the frame members lying under the plate. Every coordinate is a fraction
        /// of val1 (layout width) or varactualhght (layout height). The later passes recover which
        /// case was chosen by comparing positions with Equals against the same products; this is
        /// exact only because both sides come from identical float expressions, so a changed
        /// fraction must be changed in both places.
        /// </summary>
        private void DrawPlates2(int index, Graphics g)
        {
            float val1 = 0f;
            float varactualhght = 0f;
            float val2 = 0f;
            float val3 = 0f;
            float varHt = 0f;
            float varleftInVal = 0f;
            float varleftOutVal = 0f;
            float varrightInVal = 0f;
            float varrightOutVal = 0f;
            float varbottomOutVal = 0f;
            // At the reference size these are 5415 and 3240 units, which is 541.5 by 324 pixels.
            val1 = 5415f * scaleX;
            varactualhght = 3240f * scaleY;
            SolidBrush yellowBrush = new System.Drawing.SolidBrush(Color.FromArgb(192, 64, 0));
            SolidBrush white = new System.Drawing.SolidBrush(Color.White);
            Pen pen1 = new Pen(System.Drawing.Color.Yellow);
            Pen pen = new Pen(System.Drawing.Color.FromArgb(192, 64, 0));
            Pen blackpen = new Pen(System.Drawing.Color.Black);
            // The frame is built from fractions of width and height. Two stacked 3% bars sit at
            // 7–13% and at 87–93% of the height, spanning 5–95% of the width. Two 2% posts stand
            // on each side (5–9% and 91–95%), with one post at 49–51%, all running from 13% to
            // 87%. A crossbar at 30–33% spans each half.
            g.FillRectangle(yellowBrush, 0.05f * val1, 0.07f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.DrawRectangle(pen1, 0.05f * val1, 0.07f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.FillRectangle(yellowBrush, 0.05f * val1, 0.1f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.DrawRectangle(pen1, 0.05f * val1, 0.1f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.FillRectangle(yellowBrush, 0.05f * val1, 0.87f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.DrawRectangle(pen1, 0.05f * val1, 0.87f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.FillRectangle(yellowBrush, 0.05f * val1, 0.9f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.DrawRectangle(pen1, 0.05f * val1, 0.9f * varactualhght, 0.9f * val1, 0.03f * varactualhght);
            g.FillRectangle(yellowBrush, 0.05f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.DrawRectangle(pen1, 0.05f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.FillRectangle(yellowBrush, 0.07f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.DrawRectangle(pen1, 0.07f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.FillRectangle(yellowBrush, 0.49f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.DrawRectangle(pen1, 0.49f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.FillRectangle(yellowBrush, 0.09f * val1, 0.3f * varactualhght, 0.4f * val1, 0.03f * varactualhght);
            g.DrawRectangle(pen1, 0.09f * val1, 0.3f * varactualhght, 0.4f * val1, 0.03f * varactualhght);
            g.FillRectangle(yellowBrush, 0.51f * val1, 0.3f * varactualhght, 0.4f * val1, 0.03f * varactualhght);
            g.DrawRectangle(pen1, 0.51f * val1, 0.3f * varactualhght, 0.4f * val1, 0.03f * varactualhght);
            g.FillRectangle(yellowBrush, 0.91f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.DrawRectangle(pen1, 0.91f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.FillRectangle(yellowBrush, 0.93f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);
            g.DrawRectangle(pen1, 0.93f * val1, 0.13f * varactualhght, 0.02f * val1, 0.74f * varactualhght);

            // Assigning Plate during paint keeps the editors showing the painted layer. The same 0
            // to 3 precondition on index applies.
            Plate var = null;
            switch (index)
            {
                case 0: var = F2; break;
                case 1: var = F1; break;
                case 2: var = B1; break;
                case 3: var = B2; break;
            }
            Plate = var;
            // A draw value of 0 shows only the frame.
            if (var.draw == 0)
            {
                return;
            }

            // Only the sign of each overhang matters: negative moves the edge one frame member
            // inward, zero puts it on the frame's outer edge, and positive moves it one member
            // outside. For the left edge, -3 gives 7%, 0 gives 5% and 12 gives 3% of the width; at
            // the reference size 12 yields val2 = 0.03 × 5415 = 162.45 units.
            if (var.l_over < 0)
            {
                val2 = 0.07f * val1;
            }
            else if (var.l_over == 0)
            {
                val2 = 0.05f * val1;
            }
            else
            {
                val2 = 0.03f * val1;
            }

            // The top edge steps by one 3% bar: 10% for negative, which leaves the outer bar
            // uncovered, 7% for zero, and 4% for positive.
            if (var.t_over < 0)
            {
                varHt = 0.1f * varactualhght;
            }
            else if (var.t_over == 0)
            {
                varHt = 0.07f * varactualhght;
            }
            else
            {
                varHt = 0.04f * varactualhght;
            }

            // The bottom edge mirrors the top: 90%, 93% or 96% of the height for negative, zero or
            // positive.
            if (var.b_over < 0)
            {
                varbottomOutVal = 0.9f * varactualhght;
            }
            else if (var.b_over == 0)
            {
                varbottomOutVal = 0.93f * varactualhght;
            }
            else
            {
                varbottomOutVal = 0.96f * varactualhght;
            }

            // The right edge mirrors the left: 93%, 95% or 97% of the width.
            if (var.r_over < 0)
            {
                val3 = 0.93f * val1;
            }
            else if (var.r_over == 0)
            {
                val3 = 0.95f * val1;
            }
            else
            {
                val3 = 0.97f * val1;
            }

            // A zero horizontal gap puts both inner edges at 31.5%, the middle of the 30–33%
            // crossbar; any nonzero gap, whatever its size, opens them to the crossbar's edges.
            // varleftInVal is the bottom of the upper quarters, and varrightInVal is the top of
            // the lower ones.
            if (var.gapH == 0)
            {
                varleftInVal = 0.315f * varactualhght;
                varrightInVal = 0.315f * varactualhght;
            }
            else
            {
                varleftInVal = 0.3f * varactualhght;
                varrightInVal = 0.33f * varactualhght;
            }

            // The vertical gap works the same way around the 49–51% post. With no gap both edges
            // sit at 49.95%; otherwise they sit at 49.2% and 50.7%, leaving a strip of 1.5% of the
            // width, about 81 units at the reference size.
            if (var.gapV == 0)
            {
                varleftOutVal = 0.4995f * val1;
                varrightOutVal = 0.4995f * val1;
            }
            else
            {
                varleftOutVal = 0.492f * val1;
                varrightOutVal = 0.507f * val1;
            }
            // These calls fill the lower-left, upper-left, lower-right and upper-right quarters in
            // that order. With gapV = 0 at the reference size, the left quarters end at 0.4995 ×
            // 5415 ≈ 2704.8 units.
            g.FillRectangle(white, val2, varrightInVal, varleftOutVal - val2, varbottomOutVal - varrightInVal);
            g.FillRectangle(white, val2, varHt, varleftOutVal - val2, varleftInVal - varHt);
            g.FillRectangle(white, varrightOutVal, varrightInVal, val3 - varrightOutVal, varbottomOutVal - varrightInVal);
            g.FillRectangle(white, varrightOutVal, varHt, val3 - varrightOutVal, varleftInVal - varHt);

            // When a gap is zero the quarters touch, so a black line along the shared edge keeps
            // the pieces visibly apart.
            if (varleftInVal == varrightInVal)
            {
                g.DrawLine(blackpen, val2, varleftInVal, varleftOutVal, varleftInVal);//left horizontal center outline
                g.DrawLine(blackpen, varrightOutVal, varleftInVal, val3, varleftInVal); //right horizontal center outline
            }
            if (varleftOutVal == varrightOutVal)
            {
                g.DrawLine(blackpen, varleftOutVal, varbottomOutVal, varleftOutVal, varrightInVal); //left vertical center outline
                g.DrawLine(blackpen, varleftOutVal, varleftInVal, varleftOutVal, varHt);
            }

            // Dash and space lengths are multiples of the pen width.
            pen.DashPattern = new float[] { 60, 30, 60, 30 };
            // This branch handles a left overhang, where the plate covers both left posts and the
            // ends of the bars. Dashed lines trace the bar edges and their ends on the 5% line,
            // and the checks on varbottomOutVal and varHt add one segment for each further bar the
            // plate reaches.
            if (val2.Equals(0.03f * val1))
            {
                
                g.DrawLine(pen, varleftOutVal, 0.87f * varactualhght, 0.05f * val1, 0.87f * varactualhght);//top line drawing when left is null
                g.DrawLine(pen, 0.05f * val1, 0.87f * varactualhght, 0.05f * val1, 0.9f * varactualhght);//left vertical line drawing when left is null
                if (varbottomOutVal.Equals(0.9f * varactualhght))
                {
                    g.DrawLine(pen, varleftOutVal, 0.9f * varactualhght, varleftOutVal, 0.93f * varactualhght);
                }
                else if (varbottomOutVal.Equals(0.93f * varactualhght))
                {
                    g.DrawLine(pen, 0.05f * val1, 0.9f * varactualhght, varleftOutVal, 0.9f * varactualhght);
                    g.DrawLine(pen, 0.05f * val1, 0.9f * varactualhght, 0.05f * val1, 0.93f * varactualhght);
                }
                else if (varbottomOutVal.Equals(0.96f * varactualhght))
                {
                    g.DrawLine(pen, 0.05f * val1, 0.9f * varactualhght, varleftOutVal, 0.9f * varactualhght);
                    g.DrawLine(pen, 0.05f * val1, 0.9f * varactualhght, 0.05f * val1, 0.93f * varactualhght);
                    g.DrawLine(pen, 0.05f * val1, 0.93f * varactualhght, varleftOutVal, 0.93f * varactualhght);
                }
                g.DrawLine(pen, varleftOutVal, 0.13f * varactualhght, 0.05f * val1, 0.13f * varactualhght);//bottom line drawing when left is null
                g.DrawLine(pen, 0.05f * val1, 0.13f * varactualhght, 0.05f * val1, 0.1f * varactualhght);//left vertical line left is null below line 
                if (varHt.Equals(0.1f * varactualhght))
                {
                    g.DrawLine(pen, varleftOutVal, 0.9f * varactualhght, varleftOutVal, 0.93f * varactualhght);
                }
                else if (varHt.Equals(0.07f * varactualhght))
                {
                    g.DrawLine(pen, 0.05f * val1, 0.1f * varactualhght, varleftOutVal, 0.1f * varactualhght);
                    g.DrawLine(pen, 0.05f * val1, 0.1f * varactualhght, 0.05f * val1, 0.07f * varactualhght);
                }
                else if (varHt.Equals(0.04f * varactualhght))
                {
                    g.DrawLine(pen, 0.05f * val1, 0.1f * varactualhght, varleftOutVal, 0.1f * varactualhght);
                    g.DrawLine(pen, 0.05f * val1, 0.1f * varactualhght, 0.05f * val1, 0.07f * varactualhght);
                    g.DrawLine(pen, 0.05f * val1, 0.07f * varactualhght, varleftOutVal, 0.07f * varactualhght);
                }
                // Post edges are drawn in two parts, skipping the span between varleftInVal and
                // varrightInVal where the horizontal gap leaves the frame uncovered.
                g.DrawLine(pen, 0.05f * val1, 0.13f * varactualhght, 0.05f * val1, varleftInVal);
                g.DrawLine(pen, 0.05f * val1, varrightInVal, 0.05f * val1, 0.87f * varactualhght);

                g.DrawLine(pen, 0.07f * val1, 0.13f * varactualhght, 0.07f * val1, varleftInVal);
                g.DrawLine(pen, 0.07f * val1, varrightInVal, 0.07f * val1, 0.87f * varactualhght);
                g.DrawLine(pen, 0.09f * val1, 0.13f * varactualhght, 0.09f * val1, varleftInVal);
                g.DrawLine(pen, 0.09f * val1, varrightInVal, 0.09f * val1, 0.87f * varactualhght);
            }
            else
            {
                // Without a left overhang, dashed bar edges start at the plate's own left edge.
                // When b_over is negative only the 87% edge lies under the plate, so that case
                // adds nothing.
                g.DrawLine(pen, val2, 0.87f * varactualhght, varleftOutVal, 0.87f * varactualhght);
                if (varbottomOutVal.Equals(0.93f * varactualhght))
                {
                    g.DrawLine(pen, val2, 0.9f * varactualhght, varleftOutVal, 0.9f * varactualhght);
                }
                else if (varbottomOutVal.Equals(0.96f * varactualhght))
                {
                    g.DrawLine(pen, val2, 0.9f * varactualhght, varleftOutVal, 0.9f * varactualhght);
                    g.DrawLine(pen, val2, 0.93f * varactualhght, varleftOutVal, 0.93f * varactualhght);
                }
                g.DrawLine(pen, val2, 0.13f * varactualhght, varleftOutVal, 0.13f * varactualhght);
                if (varHt.Equals(0.07f * varactualhght))
                {
                    g.DrawLine(pen, val2, 0.1f * varactualhght, varleftOutVal, 0.1f * varactualhght);
                }
                else if (varHt.Equals(0.04f * varactualhght))
                {
                    g.DrawLine(pen, val2, 0.1f * varactualhght, varleftOutVal, 0.1f * varactualhght);
                    g.DrawLine(pen, val2, 0.07f * varactualhght, varleftOutVal, 0.07f * varactualhght);
                }
                // The 9% post edge lies under the plate whether the plate starts at 5% or at 7%.
                g.DrawLine(pen, 0.09f * val1, 0.13f * varactualhght, 0.09f * val1, varleftInVal);
                g.DrawLine(pen, 0.09f * val1, varrightInVal, 0.09f * val1, 0.87f * varactualhght);
                // The 7% edge is hidden only when the plate starts at 5%; when it starts at 7%,
                // the plate's own border coincides with that edge.
                if (val2.Equals(0.05f * val1))
                {
                    g.DrawLine(pen, 0.07f * val1, 0.13f * varactualhght, 0.07f * val1, varleftInVal);
                    g.DrawLine(pen, 0.07f * val1, varrightInVal, 0.07f * val1, 0.87f * varactualhght);
                }
            }

            // The right side mirrors the left, using the 95% line in place of 5% and the 93% post
            // edge in place of 7%.
            if (val3.Equals(0.97f * val1))
            {
               
                g.DrawLine(pen, varrightOutVal, 0.87f * varactualhght, 0.95f * val1, 0.87f * varactualhght);//top line when right = l
                g.DrawLine(pen, 0.95f * val1, 0.87f * varactualhght, 0.95f * val1, 0.9f * varactualhght);//right vertical line when right = l
                if (varbottomOutVal.Equals(0.9f * varactualhght))
                {
                    g.DrawLine(pen, 0.95f * val1, 0.9f * varactualhght, 0.95f * val1, 0.93f * varactualhght);//bottom vertical line when bottom = l
                }
                else if (varbottomOutVal.Equals(0.93f * varactualhght))
                {
                    g.DrawLine(pen, 0.95f * val1, 0.9f * varactualhght, varrightOutVal, 0.9f * varactualhght);
                    g.DrawLine(pen, 0.95f * val1, 0.9f * varactualhght, 0.95f * val1, 0.93f * varactualhght);
                }
                else if (varbottomOutVal.Equals(0.96f * varactualhght))
                {
                    g.DrawLine(pen, 0.95f * val1, 0.9f * varactualhght, varrightOutVal, 0.9f * varactualhght);
                    g.DrawLine(pen, 0.95f * val1, 0.9f * varactualhght, 0.95f * val1, 0.93f * varactualhght);
                    g.DrawLine(pen, 0.95f * val1, 0.93f * varactualhght, varrightOutVal, 0.93f * varactualhght);
                }
                g.DrawLine(pen, varrightOutVal, 0.13f * varactualhght, 0.95f * val1, 0.13f * varactualhght);
                g.DrawLine(pen, 0.95f * val1, 0.13f * varactualhght, 0.95f * val1, 0.1f * varactualhght);
                if (varHt.Equals(0.1f * varactualhght))
                {
                    g.DrawLine(pen, 0.95f * val1, 0.9f * varactualhght, 0.95f * val1, 0.93f * varactualhght);
                }
                else if (varHt.Equals(0.07f * varactualhght))
                {
                    g.DrawLine(pen, 0.95f * val1, 0.1f * varactualhght, varrightOutVal, 0.1f * varactualhght);
                    g.DrawLine(pen, 0.95f * val1, 0.1f * varactualhght, 0.95f * val1, 0.07f * varactualhght);
                }
                else if (varHt.Equals(0.04f * varactualhght))
                {
                    g.DrawLine(pen, 0.95f * val1, 0.1f * varactualhght, varrightOutVal, 0.1f * varactualhght);
                    g.DrawLine(pen, 0.95f * val1, 0.1f * varactualhght, 0.95f * val1, 0.07f * varactualhght);
                    g.DrawLine(pen, 0.95f * val1, 0.07f * varactualhght, varrightOutVal, 0.07f * varactualhght);
                }
                g.DrawLine(pen, 0.91f * val1, 0.13f * varactualhght, 0.91f * val1, varleftInVal);
                g.DrawLine(pen, 0.93f * val1, 0.13f * varactualhght, 0.93f * val1, varleftInVal);
                g.DrawLine(pen, 0.95f * val1, 0.13f * varactualhght, 0.95f * val1, varleftInVal);

                g.DrawLine(pen, 0.91f * val1, varrightInVal, 0.91f * val1, 0.87f * varactualhght);
                g.DrawLine(pen, 0.93f * val1, varrightInVal, 0.93f * val1, 0.87f * varactualhght);
                g.DrawLine(pen, 0.95f * val1, varrightInVal, 0.95f * val1, 0.87f * varactualhght);
            }
            else
            {
                g.DrawLine(pen, varrightOutVal, 0.87f * varactualhght, val3, 0.87f * varactualhght);
                if (varbottomOutVal.Equals(0.93f * varactualhght))
                {
                    g.DrawLine(pen, varrightOutVal, 0.9f * varactualhght, val3, 0.9f * varactualhght);
                }
                else if (varbottomOutVal.Equals(0.96f * varactualhght))
                {
                    g.DrawLine(pen, varrightOutVal, 0.9f * varactualhght, val3, 0.9f * varactualhght);
                    g.DrawLine(pen, varrightOutVal, 0.93f * varactualhght, val3, 0.93f * varactualhght);
                }
                g.DrawLine(pen, varrightOutVal, 0.13f * varactualhght, val3, 0.13f * varactualhght);
                if (varHt.Equals(0.07f * varactualhght))
                {
                    g.DrawLine(pen, varrightOutVal, 0.1f * varactualhght, val3, 0.1f * varactualhght);
                }
                else if (varHt.Equals(0.04f * varactualhght))
                {
                    g.DrawLine(pen, varrightOutVal, 0.1f * varactualhght, val3, 0.1f * varactualhght);
                    g.DrawLine(pen, varrightOutVal, 0.07f * varactualhght, val3, 0.07f * varactualhght);
                }
                g.DrawLine(pen, 0.91f * val1, 0.13f * varactualhght, 0.91f * val1, varleftInVal);
                g.DrawLine(pen, 0.91f * val1, varrightInVal, 0.91f * val1, 0.87f * varactualhght);
                if (val3.Equals(0.95f * val1))
                {
                    g.DrawLine(pen, 0.93f * val1, 0.13f * varactualhght, 0.93f * val1, varleftInVal);
                    g.DrawLine(pen, 0.93f * val1, varrightInVal, 0.93f * val1, 0.87f * varactualhght);
                }
            }

            // The middle post's edges and the crossbars' edges lie under the plate for every
            // overhang value, so they are always drawn.
            g.DrawLine(pen, 0.49f * val1, 0.13f * varactualhght, 0.49f * val1, varleftInVal);
            g.DrawLine(pen, 0.49f * val1, varrightInVal, 0.49f * val1, 0.87f * varactualhght);

            g.DrawLine(pen, 0.51f * val1, 0.13f * varactualhght, 0.51f * val1, varleftInVal);
            g.DrawLine(pen, 0.51f * val1, varrightInVal, 0.51f * val1, 0.87f * varactualhght);

            g.DrawLine(pen, 0.09f * val1, 0.3f * varactualhght, 0.49f * val1, 0.3f * varactualhght);
            g.DrawLine(pen, 0.09f * val1, 0.33f * varactualhght, 0.49f * val1, 0.33f * varactualhght);
            g.DrawLine(pen, 0.51f * val1, 0.3f * varactualhght, 0.91f * val1, 0.3f * varactualhght);
            g.DrawLine(pen, 0.51f * val1, 0.33f * varactualhght, 0.91f * val1, 0.33f * varactualhght);
        }

        /// <summary>
        /// Each edit writes into the current plate and then redraws. The redraw assigns Plate from
        /// Index again, copying that layer back into all six editors.
        /// </summary>
        private void txtTop_ValueChanged(object sender, EventArgs e)
        {
            Plate.t_over = (double)txtTop.Value;
            this.Refresh();
        }

        /// <summary>
        /// Only the sign of the left overhang changes the drawing.
        /// </summary>
        private void txtLeft_ValueChanged(object sender, EventArgs e)
        {
            Plate.l_over = (double)txtLeft.Value;
            Refresh();
        }

        private void txtBottom_ValueChanged(object sender, EventArgs e)
        {
            Plate.b_over = (double)txtBottom.Value;
            Refresh();
        }

        /// <summary>
        /// GapChanged fires only after the plate holds the new gap and the redraw has finished.
        /// </summary>
        private void txtVerGap_ValueChanged(object sender, EventArgs e)
        {
            Plate.gapV = (double)txtVerGap.Value;
            Refresh();
            if (this.GapChanged != null)
            {
                GapChanged();
            }
        }

        /// <summary>
        /// Only whether the horizontal gap is zero or not changes the drawing.
        /// </summary>
        private void txtHorGap_ValueChanged(object sender, EventArgs e)
        {
            Plate.gapH = (double)txtHorGap.Value;
            Refresh();
            if (this.GapChanged != null)
            {
                GapChanged();
            }
        }

        /// <summary>
        /// Only the sign of the right overhang changes the drawing.
        /// </summary>
        private void txtRight_ValueChanged(object sender, EventArgs e)
        {
            Plate.r_over = (double)txtRight.Value;
            Refresh();
        }      
    }
}
