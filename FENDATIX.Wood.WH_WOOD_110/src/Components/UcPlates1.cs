/*
 * Draws a scaled side-view sketch of four plates (B1, B2 above; F1, F2 below) resting on four
 * support blocks, with dimension arrows and values, and highlights the plate chosen by Index in
 * red. Paint clears the surface, shrinks the coordinate system to tenths, and calls DrawPlates1,
 * which reads each plate's draw flag, rotation, sizes and offset. Refresh maps Index to a plate,
 * stores it in Plate and loads its offset into the hidden numeric editor. Editing that value
 * writes it back to the plate and repaints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using FENDATIX.Wood.Global;
using FENDATIX.Wood.WH_WOOD_110.Comunication;

namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public partial class UcPlates1 : UserControl, IPlateLayers, IStructureProperty
    {
        /// <summary>
        /// Ratios of the current size to a 559 by 130 reference layout; every coordinate in
        /// DrawPlates1 is multiplied by them so the sketch stretches with the control.
        /// </summary>
        float scaleX;
        float scaleY;

        public UcPlates1()
        {
            InitializeComponent();
            B1 = new Plate();
            B2 = new Plate();
            F1 = new Plate();
            F2 = new Plate();



            B1.draw = 1;
            B2.draw = 1;
            F1.draw = 1;
            F2.draw = 1;

            this.SizeChanged += UcPlates1_SizeChanged;
            // Initialises the scales at once; left at their default of zero, w and h would be zero
            // and the whole drawing would collapse onto the origin until the first resize.
            UcPlates1_SizeChanged(this, EventArgs.Empty);
        }
        void UcPlates1_SizeChanged(object sender, EventArgs e)
        {
            // At the designer size of 493 by 137, scaleX is about 0.882 and scaleY about 1.054.
            scaleX = (float)this.Width / (float)559;
            scaleY = (float)this.Height / (float)130;
        }


        /// <summary>
        /// Selected plate: 0 is F2, 1 is F1, 2 is B1, 3 is B2, the same mapping in Refresh and
        /// DrawPlates1.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index { set; get; }

        /// <summary>
        /// Only read inside this class; when positive, the F1 dimension label becomes a CTC value
        /// divided by it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int xctc { private get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate F1 { set; get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate F2 { set; get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate B1 { set; get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate B2 { set; get; }

        /// <summary>
        /// Plate picked by the last Refresh; the editor's ValueChanged handler writes into it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Plate Plate { set; get; }


        private void UcPlates1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.Clear(Color.Black);
            // All drawing coordinates are in tenths of a pixel, so a size-80 font renders like
            // size 8.
            g.ScaleTransform(0.1f, 0.1f);
            DrawPlates1(Index, g);
        }

        public override void Refresh()
        {
            Plate p = null;

            switch (Index)
            {
                case 0: p = F2; break;
                case 1: p = F1; break;
                case 2: p = B1; break;
                case 3: p = B2; break;
            }

            // Plate must be set before Value is changed, because changing Value raises
            // ValueChanged, whose handler writes to Plate.
            Plate = p;

            // The offset must lie within the editor's -2000 to 2000 range. When the handler calls
            // Refresh again, the value is unchanged, so no further event is raised and the loop
            // ends.
            txtPlORL.Value = (decimal)p.offset2LA1;

            base.Refresh();
        }
        private void DrawPlates1(int index, Graphics g)
        {
            float w = 0;
            float h = 0;
            float y = 0;
            double dim = 0;

            // At a width of 559 and a height of 130, scaleX and scaleY are 1, so w is 5415 and h
            // is 1335; after the 0.1 transform these are about 541.5 by 133.5 pixels. y is 534, or
            // about 53.4 pixels.
            w = (float)5415 * scaleX;
            h = (float)1335 * scaleY;
            y = 0.4f * h;

            Color fb_linea = Color.White;
            Color b1_linea = Color.White;
            Color b2_linea = Color.White;
            Color f2_linea = Color.White;

            switch (index)
            {
                case 0:
                    f2_linea = Color.Red;
                    break;
                case 1:
                    fb_linea = Color.Red;
                    break;
                case 2:
                    b1_linea = Color.Red;
                    break;
                case 3:
                    b2_linea = Color.Red;
                    break;
            }

            // The brush names do not match the plates they paint. brushB2 paints B1, brushB1
            // paints F1 and brushF1 paints B2, so each index turns the plate Refresh selects red.
            SolidBrush brushBlack = new SolidBrush(Color.FromArgb(192, 64, 0));
            SolidBrush brushB2 = new SolidBrush(b1_linea);
            SolidBrush brushB1 = new SolidBrush(fb_linea);
            SolidBrush brushF2 = new SolidBrush(f2_linea);
            SolidBrush brushF1 = new SolidBrush(b2_linea);

            Pen p1 = new Pen(Color.Yellow);

            SolidBrush brushYellow = new SolidBrush(Color.Yellow);

            PointF pt = new PointF();

            Font font1 = new Font("MS Sans Serif", 80);

            // Four support blocks, each 0.025w wide and 0.15h tall, starting at y.
            g.FillRectangle(brushBlack, 0.05f * w, y, 0.025f * w, 0.15f * h);
            g.DrawRectangle(p1, 0.05f * w, y, 0.025f * w, 0.15f * h);

            g.FillRectangle(brushBlack, 0.3416f * w, y, 0.025f * w, 0.15f * h);
            g.DrawRectangle(p1, 0.3416f * w, y, 0.025f * w, 0.15f * h);

            g.FillRectangle(brushBlack, 0.6333f * w, y, 0.025f * w, 0.15f * h);
            g.DrawRectangle(p1, 0.6333f * w, y, 0.025f * w, 0.15f * h);

            g.FillRectangle(brushBlack, 0.925f * w, y, 0.025f * w, 0.15f * h);
            g.DrawRectangle(p1, 0.925f * w, y, 0.025f * w, 0.15f * h);


            // Each plate is two strips with a gap. B1 and F1 split between 0.345w and 0.363w, just
            // above and below the blocks.
            if (B1.draw == 1)
            {
                g.FillRectangle(brushB2, 0.02f * w, y - 0.01f * h - 0.02f * h, 0.325f * w, 0.02f * h);
                g.FillRectangle(brushB2, 0.363f * w, y - 0.01f * h - 0.02f * h, 0.617f * w, 0.02f * h);
            }

            if (F1.draw == 1)
            {
                g.FillRectangle(brushB1, 0.02f * w, y + 0.16f * h, 0.325f * w, 0.02f * h);
                g.FillRectangle(brushB1, 0.363f * w, y + 0.16f * h, 0.617f * w, 0.02f * h);

            }

            // B2 and F2 sit one layer further out and split between 0.77w and 0.788w instead.
            if (B2.draw == 1)
            {
                g.FillRectangle(brushF1, 0.02f * w, y - 0.04f * h - 0.02f * h, 0.75f * w, 0.02f * h);
                g.FillRectangle(brushF1, 0.788f * w, y - 0.04f * h - 0.02f * h, 0.192f * w, 0.02f * h);
            }

            if (F2.draw == 1)
            {
                g.FillRectangle(brushF2, 0.02f * w, y + 0.19f * h, 0.75f * w, 0.02f * h);
                g.FillRectangle(brushF2, 0.788f * w, y + 0.19f * h, 0.192f * w, 0.02f * h);
            }

            // The span shown is F1's length along the view, which is its x size when unrotated and
            // its y size otherwise.
            if (F1.rot == 0)
            {
                dim = F1.mat_size_x;
            }
            else
            {
                dim = F1.mat_size_y;
            }

            // The extension lines stand at 0.0625w and 0.3541w, the centres of the first two
            // blocks. The arrow between them is drawn at y - 0.22h with two-stroke heads.
            g.DrawLine(p1, 0.3541f * w, y - 0.05f * h, 0.3541f * w, -0.2f * h + y - 0.05f * h);
            g.DrawLine(p1, 0.0625f * w, y - 0.05f * h, 0.0625f * w, -0.2f * h + y - 0.05f * h);

            g.DrawLine(p1, 0.0625f * w, y - 0.22f * h, 0.3541f * w, y - 0.22f * h);
            g.DrawLine(p1, 0.0625f * w, y - 0.22f * h, 0.025f * w + 0.0625f * w, 0.02f * h + y - 0.22f * h);
            g.DrawLine(p1, 0.0625f * w, y - 0.22f * h, 0.025f * w + 0.0625f * w, -0.02f * h + y - 0.22f * h);
            g.DrawLine(p1, 0.3541f * w, y - 0.22f * h, -0.025f * w + 0.3541f * w, 0.02f * h + y - 0.22f * h);
            g.DrawLine(p1, 0.3541f * w, y - 0.22f * h, -0.025f * w + 0.3541f * w, -0.02f * h + y - 0.22f * h);

            string text = "";

            // For example, a dim of 1200, a gapV of 20 and an xctc of 2 gives (1200 + 20) / 2 =
            // 610, shown as "CTC = 610".
            if (xctc > 0)
            {
                text = "CTC = " + ((dim + (double)F1.gapV) / ((double)xctc)).ToString("0");
            }
            else
            {
                text = dim.ToString("0");
            }

            // Centres the text on 0.2083w, the midpoint of the two extension lines.
            pt.X = 0.2083f * w - 0.5f * g.MeasureString(text, font1).Width;
            pt.Y = 0.05f * h;
            g.DrawString(text, font1, brushYellow, pt);


            // F2 dimension below the plates, from the second block centre to F2's split at 0.779w.
            if (F2.draw == 1)
            {
                g.DrawLine(p1, 0.3541f * w, y + 0.22f * h, 0.3541f * w, 0.25f * h + y + 0.22f * h);
                g.DrawLine(p1, 0.779f * w, y + 0.22f * h, 0.779f * w, 0.25f * h + y + 0.22f * h);

                g.DrawLine(p1, 0.3541f * w, y + 0.43f * h, 0.779f * w, y + 0.43f * h);
                g.DrawLine(p1, 0.3541f * w, y + 0.43f * h, 0.025f * w + 0.3541f * w, 0.02f * h + y + 0.43f * h);
                g.DrawLine(p1, 0.3541f * w, y + 0.43f * h, 0.025f * w + 0.3541f * w, -0.02f * h + y + 0.43f * h);
                g.DrawLine(p1, 0.779f * w, y + 0.43f * h, -0.025f * w + 0.779f * w, 0.02f * h + y + 0.43f * h);
                g.DrawLine(p1, 0.779f * w, y + 0.43f * h, -0.025f * w + 0.779f * w, -0.02f * h + y + 0.43f * h);

                text = F2.offset2LA1.ToString("0");

                pt.X = 0.5666f * w - 0.5f * g.MeasureString(text, font1).Width;
                pt.Y = 0.7f * h;
                g.DrawString(text, font1, brushYellow, pt);


                // Traced together with the B2 block below, the editor ends up visible only for
                // index 0 with F2 drawn or index 3 with B2 drawn. The empty branches stop one
                // block from hiding what the other showed.
                if (index == 0)
                {
                    // Top is in control pixels, unaffected by the Graphics transform, so the
                    // editor sits near the lower label.
                    txtPlORL.Top = 90;
                    txtPlORL.Visible = true;
                }
                else
                {
                    txtPlORL.Visible = false;
                }
            }
            else
                if (index == 3) { }
                else
                    txtPlORL.Visible = false;

            // B2 dimension above the plates, reusing the 0.3541w extension line drawn earlier. Its
            // value shares the text row of the F1 label.
            if (B2.draw == 1)
            {
                g.DrawLine(p1, 0.779f * w, y - 0.05f * h, 0.779f * w, -0.2f * h + y - 0.05f * h);

                g.DrawLine(p1, 0.3541f * w, y - 0.22f * h, 0.779f * w, y - 0.22f * h);
                g.DrawLine(p1, 0.3541f * w, y - 0.22f * h, 0.025f * w + 0.3541f * w, 0.02f * h + y - 0.22f * h);
                g.DrawLine(p1, 0.3541f * w, y - 0.22f * h, 0.025f * w + 0.3541f * w, -0.02f * h + y - 0.22f * h);
                g.DrawLine(p1, 0.779f * w, y - 0.22f * h, -0.025f * w + 0.779f * w, 0.02f * h + y - 0.22f * h);
                g.DrawLine(p1, 0.779f * w, y - 0.22f * h, -0.025f * w + 0.779f * w, -0.02f * h + y - 0.22f * h);

                text = B2.offset2LA1.ToString("0");

                pt.X = 0.5666f * w - 0.5f * g.MeasureString(text, font1).Width;
                pt.Y = 0.05f * h;
                g.DrawString(text, font1, brushYellow, pt);

                if (index == 3)
                {
                    // Places the editor near the upper label.
                    txtPlORL.Top = 6;
                    txtPlORL.Visible = true;
                }
                else
                    if (index == 0) { }
                    else
                        txtPlORL.Visible = false;
            }
            else
                if (index == 0) { }
                else
                    txtPlORL.Visible = false;

            font1 = new Font("MS Sans Serif", 80, FontStyle.Bold);
            SolidBrush brush1 = new SolidBrush(Color.FromArgb(0, 255, 0));
            dim = g.MeasureString("Back", font1).Width;
            // Right-aligns each label so that it ends at 0.98w.
            pt.X = 0.98f * w - (float)dim;
            pt.Y = 0.1f * h;
            g.DrawString("Back", font1, brush1, pt);
            dim = g.MeasureString("Front", font1).Width;
            pt.X = 0.98f * w - (float)dim;
            pt.Y = 0.7f * h;
            g.DrawString("Front", font1, brush1, pt);


        }


        /// <summary>
        /// Stores the edited offset in the selected plate and repaints, which also re-syncs the
        /// editor.
        /// </summary>
        private void txtPlORL_ValueChanged(object sender, EventArgs e)
        {
            Plate.offset2LA1 = (double)txtPlORL.Value;
            Refresh();
        }
    }
}
