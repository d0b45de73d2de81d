/*
 * Paints a white rectangle that stands upright when Rotate is false and lies flat when it is true,
 * swapping the X and Y labels between the two positions.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public partial class UcRotate : UserControl
    {
        public UcRotate()
        {
            InitializeComponent();
        }

         #region Properties
        /// <summary>
        /// Setting Rotate does not repaint the control; it must be invalidated for the change to
        /// show.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Rotate { get; set; }
        #endregion

        private void UcRotate_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // At this scale the upright rectangle is 24 by 60 pixels and the flat one 50 by 24,
            // and the 80-point font renders at about 8 points.
            g.ScaleTransform(0.1f, 0.1f);
            DrawRotate(g);
        }

        private void DrawRotate(Graphics g)
        {
            // The if statement is the body of the innermost using block, so the pen, brush and
            // font are disposed after either branch runs.
            using (Pen pen = new Pen(Color.Black))
            using (SolidBrush green = new SolidBrush(Color.White))
            using (Font f1 = new Font("MS Sans Serif", 80))
            if (!Rotate)
            {
                g.FillRectangle(green, 180, 0, 240, 600);
                g.DrawRectangle(pen, 180, 0, 240, 600);
                g.DrawString("X", f1, Brushes.Black, 270, 420);
                g.DrawString("Y", f1, Brushes.Black, 480, 220);
            }
            else
            {
                g.FillRectangle(green, 180, 180, 500, 240);
                g.DrawRectangle(pen, 180, 180, 500, 240);
                g.DrawString("Y", f1, Brushes.Black, 270, 420);
                g.DrawString("X", f1, Brushes.Black, 480, 220);
            }            
        } 
    }
}
