/*
 * Draws an editable schematic of a timber frame around a window opening and lets the user change
 * its timber counts with the mouse. The counts for the side columns, bottom verticals and lintel
 * overhangs, and the sirka/vyska dimensions, are plain properties. The Paint handler reads them
 * through KresliConstr and scales every shape to fractions of the control's current size.
 * MouseMove maps the pointer to a region and shows a tooltip for it; MouseUp maps the same
 * regions, adds one on a left click or removes one on a right click within fixed limits, then
 * calls Refresh so the new counts are drawn. The lintel counts and the four detail descriptions
 * are not stored here but read from and written to the designer's child controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FENDATIX.Wood.WH_WOOD_120.Comunication;
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    public partial class UcConstruction : UserControl, ICfgDet,IStructureProperty
    {

        /// <summary>
        /// Id of the region whose tooltip was set last: 1 to 8 for the timber regions, 9 and 10 for
        /// the width and height labels, 11 for anywhere else. Both mouse handlers compare against
        /// it so SetToolTip runs only when the pointer enters a new region; MouseUp sets it to 0
        /// first so the tooltip is rewritten with the changed count even within the same region.
        /// </summary>
        int toltip;
        public UcConstruction()
        {
            // Builds the child controls and wires the Paint, MouseMove and MouseUp handlers; until
            // a caller sets them, every int count starts at 0, so only the lintels and the opening
            // are drawn.
            InitializeComponent();
        }

       

        #region "Properties"


        /// <summary>
        /// Number of timber columns left of the opening. Browsable(false) with Hidden serialization
        /// keeps it off the property grid and out of designer-generated code, so its value comes
        /// only from callers and clicks. Clicks keep it within 1..5; a value set directly is used
        /// as is, and setting it does not repaint the control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int side_l { get; set; }


        /// <summary>
        /// Right-hand counterpart of side_l with the same 1..5 click range; it also caps pruch_rd
        /// and pruch_rh.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int side_r { get; set; }

        /// <summary>
        /// Short vertical timbers below the bottom lintel on the left half; clicks keep it within
        /// 0..5.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int bot_ver_l_num { get; set; }

        /// <summary>
        /// Short vertical timbers below the bottom lintel on the right half; clicks keep it within
        /// 0..5.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int bot_ver_r_num { get; set; }

        /// <summary>
        /// How many left columns the bottom lintel reaches over; clicks keep it within 0..side_l,
        /// and lowering side_l pulls it down too.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int pruch_ld { get; set; }

        /// <summary>
        /// How many right columns the bottom lintel reaches over; kept within 0..side_r.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int pruch_rd { get; set; }

        /// <summary>
        /// How many left columns the top lintel reaches over; kept within 0..side_l.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int pruch_lh { get; set; }

        /// <summary>
        /// How many right columns the top lintel reaches over; kept within 0..side_r.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int pruch_rh { get; set; }

        /// <summary>
        /// Opening width, drawn centred on the horizontal dimension arrow with one decimal, e.g.
        /// 1234.56 shows as 1234.6, using the current culture's separator.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double sirka { get; set; }

        /// <summary>
        /// Opening height, drawn beside the vertical dimension arrow in the same one-decimal
        /// format.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double vyska { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int L_BottomCnt
        {
            // Reads the lower NumericUpDown, whose designer range is 1..12 with default 1; the
            // cast from decimal to int drops any fraction.
            get { return (int)txtBottomLintelCount.Value; }
            // NumericUpDown.Value throws ArgumentOutOfRangeException for values outside 1..12, so
            // callers must stay in that range.
            set { txtBottomLintelCount.Value = value; }
        }


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int L_TopCnt
        { 
            // Same 1..12 NumericUpDown behaviour as L_BottomCnt, for the upper lintel count.
            get { return (int)txtTopLintelCount.Value; }
            set { txtTopLintelCount.Value = value; }
        }


        #endregion



        #region "Paint"

        void UcConstruction_Paint(object sender, PaintEventArgs e)
        {
            // DoubleBuffered is set in the designer, so the clear and the full redraw go to a
            // buffer before reaching the screen.
            Graphics myGraphs = e.Graphics;
            myGraphs.Clear(Color.Black);
            KresliConstr(myGraphs);
        }


        /// <summary>
        /// Every shape is placed at fractions of the current Width and Height, so the picture
        /// rescales with the control. The opening spans 0.25..0.75 of the width and 0.25..0.65 of
        /// the height; timbers are placed relative to those edges, each 0.025 of the width thick.
        /// </summary>
        void KresliConstr(Graphics g)
        {
            int width = 0;
            int height = 0;
            Int32 i = 0;
            float s = 0;
            float e = 0;
            width = this.Width;
            height = this.Height;
            Pen pYellow = new Pen(Color.Yellow);
            SolidBrush b = new SolidBrush(Color.FromArgb(192, 64, 0));
            //levy stlpec
            for (i = 0; i < this.side_l; i++)
            {
                // Column i starts at (0.225 - 0.025*i)*width, so columns grow outward from the
                // opening's left edge: at the designer width 554, column 0 starts at 124.65 and
                // column 1 at 110.8, each 13.85 wide and spanning 0.05..0.95 of the height.
                g.FillRectangle(b, (0.225f - 0.025f * i) * width, 0.05f * height, 0.025f * width, 0.9f * height); ;
                g.DrawRectangle(pYellow, (0.225f - 0.025f * i) * width, 0.05f * height, 0.025f * width, 0.9f * height);

            }

            //pravy stlpec
            for (i = 0; i < this.side_r; i++)
            {
                // Right columns start at the opening's right edge, 0.75 of the width, and grow
                // outward to the right.
                g.FillRectangle(b, (0.75f + 0.025f * i) * width, 0.05f * height, 0.025f * width, 0.9f * height);
                g.DrawRectangle(pYellow, (0.75f + 0.025f * i) * width, 0.05f * height, 0.025f * width, 0.9f * height);
            }
            //spodny lavy vertikal
            for (i = 0; i < this.bot_ver_l_num; i++)
            {
                // Bottom-left verticals start at the opening's left edge and grow inward, spanning
                // 0.7..0.95 of the height below the bottom lintel.
                g.FillRectangle(b, (0.25f + 0.025f * i) * width, 0.7f * height, 0.025f * width, 0.25f * height);
                g.DrawRectangle(pYellow, (0.25f + 0.025f * i) * width, 0.7f * height, 0.025f * width, 0.25f * height);
            }
            //spodny pravy vertikal
            for (i = 0; i < this.bot_ver_r_num; i++)
            {
                // The extra -0.025 shifts each piece left by its own width so the verticals end at
                // the opening's right edge and grow inward: piece 0 covers 0.725..0.75 of the
                // width.
                g.FillRectangle(b, (0.75f - 0.025f * i - 0.025f) * width, 0.7f * height, 0.025f * width, 0.25f * height);
                g.DrawRectangle(pYellow, (0.75f - 0.025f * i - 0.025f) * width, 0.7f * height, 0.025f * width, 0.25f * height);
            }
            //spodny vodorovny
            s = (0.25f - 0.025f * pruch_ld) * width;
            // The bottom lintel spans from the opening's edges out over pruch_ld left and pruch_rd
            // right columns, in the band 0.65..0.7 of the height; with pruch_ld = 2 at width 554,
            // s = 0.2*554 = 110.8, covering the two innermost left columns.
            e = (0.75f + 0.025f * pruch_rd) * width;
            g.FillRectangle(b, s, 0.65f * height, e - s, 0.05f * height);
            g.DrawRectangle(pYellow, s, 0.65f * height, e - s, 0.05f * height);

            //horny vodorovny
            s = (0.25f - 0.025f * pruch_lh) * width;
            // The top lintel is built the same way from pruch_lh and pruch_rh, in the band
            // 0.2..0.25 of the height.
            e = (0.75f + 0.025f * pruch_rh) * width;
            g.FillRectangle(b, s, 0.2f * height, e - s, 0.05f * height);
            g.DrawRectangle(pYellow, s, 0.2f * height, e - s, 0.05f * height);

            //otvor
            g.FillRectangle(new SolidBrush(Color.FromArgb(192, 255, 255)), 0.25f * width, 0.25f * height, 0.5f * width, 0.4f * height);
            // The opening fills exactly the space between the two lintels and between the column
            // edges, so no timber overlaps it; the dimension marks drawn next lie on top of it.
            g.DrawRectangle(pYellow, 0.25f * width, 0.25f * height, 0.5f * width, 0.4f * height);

            //udaje o rozmeroch
            Pen p = new Pen(Color.Black);
            PointF pt = new PointF();
            // Both dimension labels use this font, and MeasureString with it is what centres them.
            Font f = new Font("MS Sans Serif", 8);
            SolidBrush black = new SolidBrush(Color.Black);
            //sirka
            g.DrawLine(p, 0.27f * width, 0.545f * height, 0.25f * width, 0.55f * height);
            g.DrawLine(p, 0.25f * width, 0.55f * height, 0.275f * width, 0.56f * height);

            g.DrawLine(p, 0.25f * width, 0.55f * height, 0.42f * width, 0.55f * height);

            g.DrawLine(p, 0.73f * width, 0.545f * height, 0.75f * width, 0.55f * height);
            g.DrawLine(p, 0.75f * width, 0.55f * height, 0.725f * width, 0.56f * height);

            g.DrawLine(p, 0.75f * width, 0.55f * height, 0.58f * width, 0.55f * height);

            // Centres the label horizontally as (width - textWidth)/2; with width 554 and a
            // 40-pixel text this gives 257.
            pt.X = 0.5f * (width - g.MeasureString(sirka.ToString("0.0"), f).Width);
            pt.Y = 0.525f * height;

            g.DrawString(sirka.ToString("0.0"), f, black, pt);
            //vska
            g.DrawLine(p, 0.655f * width, 0.275f * height, 0.65f * width, 0.25f * height);
            g.DrawLine(p, 0.65f * width, 0.25f * height, 0.64f * width, 0.28f * height);

            g.DrawLine(p, 0.65f * width, 0.25f * height, 0.65f * width, 0.4f * height);

            g.DrawLine(p, 0.655f * width, 0.625f * height, 0.65f * width, 0.65f * height);
            g.DrawLine(p, 0.65f * width, 0.65f * height, 0.64f * width, 0.62f * height);

            g.DrawLine(p, 0.65f * width, 0.65f * height, 0.65f * width, 0.5f * height);

            // Centres the label on the vertical shaft: 0.65*width minus half the text width, at
            // 0.425 of the height.
            pt.X = 0.65f * width - 0.5f * g.MeasureString(vyska.ToString("0.0"), f).Width;
            pt.Y = 0.425f * height;

            g.DrawString(vyska.ToString("0.0"), f, black, pt);


        }



        #endregion




        #region ICfgDet Members

        /// <summary>
        /// levy lintel
        /// </summary>
        public string desc_L
        {
            // Backed by the text box drawn left of the opening.
            get { return this.txtDetDescL.Text; }
            set { this.txtDetDescL.Text = value; }
        }


        /// <summary>
        /// pravy lintel
        /// </summary>
        public string desc_R
        {

            // Backed by the text box drawn right of the opening.
            get { return this.txtDetDescR.Text; }
            set { this.txtDetDescR.Text = value; }

        }


        /// <summary>
        /// spodny lintel
        /// </summary>
        public string desc_B
        {

            // Backed by the text box next to the lower lintel counter.
            get { return this.txtDetDescB.Text; }
            set { this.txtDetDescB.Text = value; }
        }

        /// <summary>
        /// horny lintel
        /// </summary>
        public string desc_T
        {

            // Backed by the text box next to the upper lintel counter.
            get { return this.txtDetDescT.Text; }
            set { this.txtDetDescT.Text = value; }
        }

      
       

        #endregion






        #region "Nastavenie konstrukcie"


        /// <summary>
        /// Tests the regions in a fixed order and the first match wins. Because the side strips and
        /// the lintel and vertical bands come first, the Window height tooltip (x 0.6..0.7) only
        /// appears for y between 0.3 and 0.5 of the height; elsewhere in that strip the
        /// intersection or width tooltips take over.
        /// </summary>
        void UcConstruction_MouseMove(object sender, MouseEventArgs e)
        {
            Int32 width = 0, height = 0;
            Int32 mx = 0, my = 0;

            width = this.Width;
            height = this.Height;


            mx = e.X;
            my = e.Y;
            // The left strip covers the full height, including the lintels' left ends, so hovering
            // there always reports the left columns.
            if (mx >= 0 && mx <= 0.25f * width)
            {
                if (toltip != 1)
                {
                    toolTip1.SetToolTip(this, "Number of left-side timbers: " + side_l.ToString());
                }
                toltip = 1;
            }
            else if (mx >= 0.75f * width && mx <= width)
            {
                if (toltip != 2)
                {
                    toolTip1.SetToolTip(this, "Number of right-side timbers: " + side_r.ToString());
                }
                toltip = 2;
            }
            else if (mx >= 0.25f * width && mx <= 0.5f * width && my >= 0.7f * height)
            {

                // my >= 0.7*height is tested before the 0.6..0.7 band, so a pointer exactly at 0.7
                // counts as a bottom vertical.
                if (toltip != 3)
                {
                    toolTip1.SetToolTip(this, "Number of left-bottom timbers: " + bot_ver_l_num.ToString());
                }
                toltip = 3;
            }
            else if (mx >= 0.5f * width && mx <= 0.75f * width && my >= 0.7f * height)
            {
                if (toltip != 4)
                {
                    toolTip1.SetToolTip(this, "Number of right-bottom timbers: " + bot_ver_r_num.ToString());
                }
                toltip = 4;
            }
            else if (mx >= 0.25f * width && mx <= 0.5f * width && my >= 0.6f * height && my <= 0.7f * height)
            {
                // Each intersection band reaches 0.05 of the height past the drawn lintel into the
                // opening: 0.6..0.7 for the bottom lintel, 0.2..0.3 for the top.
                if (toltip != 5)
                {
                    toolTip1.SetToolTip(this, "Number of bottom-left intersections: " + pruch_ld.ToString());
                }
                toltip = 5;
            }
            else if (mx >= 0.5f * width && mx <= 0.75f * width && my >= 0.6f * height && my <= 0.7f * height)
            {
                if (toltip != 6)
                {
                    toolTip1.SetToolTip(this, "Number of bottom-right intersections: " + pruch_rd.ToString());
                }
                toltip = 6;
            }
            else if (mx >= 0.25f * width && mx <= 0.5f * width && my >= 0.2f * height && my <= 0.3f * height)
            {
                if (toltip != 7)
                {
                    toolTip1.SetToolTip(this, "Number of top-left intersections: " + pruch_lh.ToString());
                }
                toltip = 7;
            }
            else if (mx >= 0.5f * width && mx <= 0.75f * width && my >= 0.2f * height && my <= 0.3f * height)
            {
                if (toltip != 8)
                {
                    toolTip1.SetToolTip(this, "Number of top-right intersections: " + pruch_rh.ToString());
                }
                toltip = 8;
            }
            else if (mx >= 0.25f * width && mx <= 0.75f * width && my >= 0.5f * height && my <= 0.6f * height)
            {
                if (toltip != 9)
                {
                    // The width band 0.5..0.6 of the height surrounds the horizontal arrow at
                    // 0.55.
                    toolTip1.SetToolTip(this, "Window width");
                }
                toltip = 9;
            }
            else if (mx >= 0.6f * width && mx <= 0.7f * width && my >= 0.25f * height && my <= 0.65f * height)
            {
                if (toltip != 10)
                {
                    toolTip1.SetToolTip(this, "Window height");
                }
                toltip = 10;
            }
            else
            {
                if (toltip != 11)
                {
                    // Outside every region the tooltip is cleared with an empty string, once per
                    // exit.
                    toolTip1.SetToolTip(this, "");
                }
                toltip = 11;
            }
        }



        /// <summary>
        /// Uses the same region tests as MouseMove minus the width and height labels, so clicks
        /// there or in open space change nothing. A left click adds one and a right click removes
        /// one; other buttons match no case, leaving the count unchanged, but the tooltip is still
        /// reset. Refresh at the end repaints in every case.
        /// </summary>
        void UcConstruction_MouseUp(object sender, MouseEventArgs e)
        {
            Int32 width = 0, height = 0;
            Int32 mx = 0, my = 0;
            MouseButtons button;

            width = this.Width;
            height = this.Height;


            mx = e.X;
            my = e.Y;


            button = e.Button;


            if (mx >= 0 && mx <= 0.25f * width)
            {
                // Resetting to 0 makes the check below pass, so the tooltip shows the count just
                // changed.
                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.side_l += 1;
                        // A side has at most five columns.
                        if (this.side_l > 5)
                        {
                            this.side_l = 5;
                        }
                        break;

                    case MouseButtons.Right:
                        this.side_l -= 1;
                        // A side never drops below one column.
                        if (this.side_l < 1)
                        {
                            this.side_l = 1;
                        }
                        // Shrinking the side also pulls both left overhangs down to it: going from
                        // 3 columns to 2 with pruch_ld = 3 leaves pruch_ld = 2. A left click never
                        // raises them.
                        if (this.pruch_ld > this.side_l)
                        {
                            this.pruch_ld = this.side_l;
                        }

                        if (this.pruch_lh > this.side_l)
                        {
                            this.pruch_lh = this.side_l;
                        }

                        break;


                }
                if (toltip != 1)
                {
                    toolTip1.SetToolTip(this, "Number of left-side timbers: " + this.side_l.ToString());
                }
                toltip = 1;
            }
            else if (mx >= 0.75f * width && mx <= width)
            {
                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.side_r += 1;
                        if (this.side_r > 5)
                        {
                            this.side_r = 5;
                        }
                        break;

                    case MouseButtons.Right:
                        this.side_r -= 1;
                        if (this.side_r < 1)
                        {
                            this.side_r = 1;
                        }

                        // Same pull-down for the right overhangs, keeping pruch_rd and pruch_rh
                        // within side_r.
                        if (this.pruch_rd > this.side_r)
                        {
                            this.pruch_rd = this.side_r;
                        }

                        if (this.pruch_rh > this.side_r)
                        {
                            this.pruch_rh = this.side_r;
                        }

                        break;


                }
                if (toltip != 2)
                {
                    toolTip1.SetToolTip(this, "Number of right-side timbers: " + this.side_r.ToString());
                }
                toltip = 2;


            }
            else if (mx >= 0.25f * width && mx <= 0.5f * width && my >= 0.7f * height)
            {

                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.bot_ver_l_num += 1;
                        // Bottom verticals range 0..5; zero is allowed, unlike the side columns.
                        if (this.bot_ver_l_num > 5)
                        {
                            this.bot_ver_l_num = 5;
                        }
                        break;

                    case MouseButtons.Right:
                        this.bot_ver_l_num -= 1;
                        if (this.bot_ver_l_num < 0)
                        {
                            this.bot_ver_l_num = 0;
                        }
                        break;


                }
                if (toltip != 3)
                {
                    toolTip1.SetToolTip(this, "Number of left-bottom timbers: " + this.bot_ver_l_num.ToString());
                }
                toltip = 3;

            }
            else if (mx >= 0.5f * width && mx <= 0.75f * width && my >= 0.7f * height)
            {
                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.bot_ver_r_num += 1;
                        if (this.bot_ver_r_num > 5)
                        {
                            this.bot_ver_r_num = 5;
                        }
                        break;

                    case MouseButtons.Right:
                        this.bot_ver_r_num -= 1;
                        if (this.bot_ver_r_num < 0)
                        {
                            this.bot_ver_r_num = 0;
                        }
                        break;


                }
                if (toltip != 4)
                {
                    toolTip1.SetToolTip(this, "Number of right-bottom timbers: " + this.bot_ver_r_num.ToString());
                }
                toltip = 4;

            }
            else if (mx >= 0.25f * width && mx <= 0.5f * width && my >= 0.6f * height && my <= 0.7f * height)
            {
                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.pruch_ld += 1;
                        // An overhang can reach at most the current column count on its side;
                        // while side_l is still 0, pruch_ld stays 0.
                        if (this.pruch_ld > this.side_l)
                        {
                            this.pruch_ld = this.side_l;
                        }
                        break;

                    case MouseButtons.Right:
                        this.pruch_ld -= 1;
                        if (this.pruch_ld < 0)
                        {
                            this.pruch_ld = 0;
                        }
                        break;


                }
                if (toltip != 5)
                {
                    toolTip1.SetToolTip(this, "Number of bottom-left intersections: " + this.pruch_ld.ToString());
                }
                toltip = 5;
            }
            else if (mx >= 0.5f * width && mx <= 0.75f * width && my >= 0.6f * height && my <= 0.7f * height)
            {
                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.pruch_rd += 1;
                        if (this.pruch_rd > this.side_r)
                        {
                            this.pruch_rd = this.side_r;
                        }
                        break;

                    case MouseButtons.Right:
                        this.pruch_rd -= 1;
                        if (this.pruch_rd < 0)
                        {
                            this.pruch_rd = 0;
                        }
                        break;


                }
                if (toltip != 6)
                {
                    toolTip1.SetToolTip(this, "Number of bottom-right intersections: " + this.pruch_rd.ToString());
                }
                toltip = 6;

            }
            else if (mx >= 0.25f * width && mx <= 0.5f * width && my >= 0.2f * height && my <= 0.3f * height)
            {
                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.pruch_lh += 1;
                        if (this.pruch_lh > this.side_l)
                        {
                            this.pruch_lh = this.side_l;
                        }
                        break;

                    case MouseButtons.Right:
                        this.pruch_lh -= 1;
                        if (this.pruch_lh < 0)
                        {
                            this.pruch_lh = 0;
                        }
                        break;


                }
                if (toltip != 7)
                {
                    toolTip1.SetToolTip(this, "Number of top-left intersections: " + this.pruch_lh.ToString());
                }
                toltip = 7;

            }
            else if (mx >= 0.5f * width && mx <= 0.75f * width && my >= 0.2f * height && my <= 0.3f * height)
            {
                toltip = 0;
                switch (button)
                {
                    case MouseButtons.Left:
                        this.pruch_rh += 1;
                        if (this.pruch_rh > this.side_r)
                        {
                            this.pruch_rh = this.side_r;
                        }
                        break;

                    case MouseButtons.Right:
                        this.pruch_rh -= 1;
                        if (this.pruch_rh < 0)
                        {
                            this.pruch_rh = 0;
                        }
                        break;


                }
                if (toltip != 8)
                {
                    toolTip1.SetToolTip(this, "Number of top-right intersections: " + this.pruch_rh.ToString());
                }
                toltip = 8;
            }


            // Refresh invalidates and repaints at once, so the new count appears right after the
            // click, including clicks that matched no region.
            this.Refresh();
        }


        #endregion       
    }

}
