/*
 * Paints a support-frame outline as white line segments on a black background, in two mirrored
 * halves. The size handler computes width and height factors against a 322 by 125 reference.
 * DrawFrSupp multiplies only its overall width w3 and height h4 by those factors, then builds a
 * left and a right set of points. Each set goes to DrawFrSupp1, which draws four base lines and
 * then adds up to four more, chosen by a key string built from CfgFrm values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using FENDATIX.Wood.WH_WOOD_110.Comunication;

namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public partial class UcFrameSupp : UserControl
    {
        private float scaleX;
        private float scaleY;
        private const int ST = 120;

        public UcFrameSupp()
        {
            InitializeComponent();
            PenWidth = 20;
            CfgFrm = new EmpthyCfgFrm();
            // Calling the handler here sets the scale factors before the first paint; without it
            // they stay 0 until a resize, and w3 and h4 come out as 0.
            this.SizeChanged += new EventHandler(UcFrameSupp_SizeChanged);
            UcFrameSupp_SizeChanged(this, EventArgs.Empty);
        }

        private void UcFrameSupp_SizeChanged(object sender, EventArgs e)
        {
            // Example: a 644 by 250 control gives scaleX and scaleY of 2, so w3 is 6350 and h4 is
            // 2190 drawing units, or about 635 by 219 pixels after the tenth scale in Paint.
            this.scaleX = this.Width / 322f;
            this.scaleY = this.Height / 125f;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float PenWidth { private get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICfgFrm CfgFrm { get; set; }

        private readonly Color TmbOutlineColor = Color.White;

        private void UcFrameSupp_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.Black);

            // Only a fixed tenth is applied here, and pen widths shrink with it. The size factors
            // enter through w3 and h4 alone, so lh1, ll1 and the other fixed offsets keep their
            // size as the control grows.
            g.ScaleTransform(0.1f, 0.1f);
            DrawFrSupp(g);
        }


        
        /// <summary>
        /// Computes the left half first, then moves the same variables to mirrored positions for
        /// the right half; values not reassigned carry over, such as the Y values of n1, n11, p4,
        /// p5 and n14. With both factors 1, w3 is 3175 and h4 is 1095, so n11 starts at (1587.5,
        /// 895), n1.Y is 975 and the upper row sits at Y 120.
        /// </summary>
        private void DrawFrSupp(Graphics g)
        {
            PointF n1 = new PointF(), n2, n3, n4, n5, n6, n11 = new PointF(), n12, n13, n14 = new PointF(), p4 = new PointF(), p5 = new PointF();
            string conn;
            float ast, gst;
            long ll1, lh1;
            lh1 = 120;
            ll1 = 600;
            float w3 = 3175 * scaleX;// forzar a float // ( longa distancia entra o eixo do doube e final da pedra
            float h4 = 1095 * scaleY;   // ( altura do tombador

            g.Clear(Color.Black);
            gst = GlobalFunctions.DegToRad(270); //  angulo diagonal da pedra de aresta
            n11.X = w3 / 2;
            n11.Y = h4 - 200; //y0

            n12 = GlobalFunctions.Polar(n11, gst, lh1);
            n13 = GlobalFunctions.Polar(n11, gst, 2 * lh1);
            n1.Y = h4 - lh1;
            p5.Y = lh1;
            p4.Y = lh1;
            n14.Y = lh1;
            ast = GlobalFunctions.DegToRad(300); //  angulo diagonal da pedra de aresta
            float gen2 = GlobalFunctions.DegToRad(210);
            float radh = (float)Math.PI;
            n1.X = 2 * lh1;

            n2 = GlobalFunctions.Polar(n1, ast, ll1);
            n3 = GlobalFunctions.Polar(n1, gen2, lh1);
            n4 = GlobalFunctions.Polar(n2, gen2, lh1);

            // n5 and n6 are where the diagonal n1-n2 crosses 1000-unit helper segments from n11
            // and n12 in direction radh; DrawFrSupp1 joins n11 to n5 and n12 to n6.
            n5 = GlobalFunctions.Inters(n1, n2, n11, GlobalFunctions.Polar(n11, radh, 1000));
            n6 = GlobalFunctions.Inters(n1, n2, n12, GlobalFunctions.Polar(n12, radh, 1000));
            // With w3 3175, p4.X is 793.75, p5.X is 673.75 and n14.X is 913.75.
            p4.X = 1f / 4 * w3;
            p5.X = p4.X - lh1;
            n14.X = p4.X + lh1;
            // The key has the form "XY_Z": one is added to each of the first two values before
            // they are joined, and the third is appended as is. DrawFrSupp1 matches the key
            // against fixed labels.
            conn = CfgFrm.DoubIm12Top + 1 + "" + (CfgFrm.DoubIm21Left + 1) + "_" + CfgFrm.LHRIm11;
            DrawFrSupp1(n1, n2, n3, n4, n5, n6, n11, n12, n13, n14, p4, p5, conn, g);

            // The right half shifts n11 ten units left and moves n12 and n13 to the same X,
            // keeping the Y values from the left-half computation.
            n11.X = n11.X - 10;
            n12.X = n11.X;
            n13.X = n11.X;
            // Angles 240 and 330 mirror the left half's 300 and 210 about 270 degrees, and radh 0
            // points the helper segments opposite to the left half's PI.
            ast = GlobalFunctions.DegToRad(240); //  angulo diagonal da pedra de aresta
            gen2 = GlobalFunctions.DegToRad(330);
            radh = 0;
            n1.X = w3 - 2 * lh1;

            n2 = GlobalFunctions.Polar(n1, ast, ll1);
            n3 = GlobalFunctions.Polar(n1, gen2, lh1);
            n4 = GlobalFunctions.Polar(n2, gen2, lh1);

            n5 = GlobalFunctions.Inters(n1, n2, n11, GlobalFunctions.Polar(n11, radh, 1000));
            n6 = GlobalFunctions.Inters(n1, n2, n12, GlobalFunctions.Polar(n12, radh, 1000));
            p4.X = 3f / 4 * w3;
            p5.X = p4.X + lh1;
            n14.X = p4.X - lh1;
            conn = CfgFrm.DoubIm12Top + 1 + "" + (CfgFrm.DoubIm23Right + 1) + "_" + CfgFrm.RHRIm13;
            DrawFrSupp1(n1, n2, n3, n4, n5, n6, n11, n12, n13, n14, p4, p5, conn, g);
        }

        /// <summary>
        /// p0 to p3 receive n11, n12, n13 and n14 from DrawFrSupp. The side points combine the X
        /// values of p3, p4 and p5 with the Y values of p1 and p2, so each added line from the
        /// upper row shares its X with its end point.
        /// </summary>
        private void DrawFrSupp1(PointF n1, PointF n2, PointF n3, PointF n4, PointF n5, PointF n6,
                                 PointF p0, PointF p1, PointF p2, PointF p3, PointF p4, PointF p5, string conn, Graphics g)
        {
            PointF side6 = new PointF(), side5 = new PointF(), side4 = new PointF(), side3 = new PointF(), side2 = new PointF(), side1 = new PointF();
            side5.Y = p1.Y;
            side4.Y = p1.Y;
            side1.Y = p1.Y;
            side2.Y = p2.Y;
            side3.Y = p2.Y;
            side6.Y = p2.Y;
            side5.X = p5.X;
            side4.X = p4.X;
            side1.X = p3.X;
            side2.X = p5.X;
            side3.X = p4.X;
            side6.X = p3.X;
            // These four base lines are drawn for every key, including a key that no case matches.
            Draw4Lines(p0, n5, p1, n6, n1, n2, n3, n4, g);

            // Several keys draw identical lines, for example "12_1", "12_2" and "12_3". An unknown
            // key adds nothing.
            switch (conn)
            {
                case "11_1":
                    Draw2Lines(p3, side1, p4, side4, g);
                    break;
                case "11_2":
                    Draw2Lines(p3, side1, p4, side4, g);
                    break;
                case "12_1":
                    Draw3Lines(p3, side1, p4, side4, p5, side5, g);
                    break;
                case "12_2":
                    Draw3Lines(p3, side1, p4, side4, p5, side5, g); // horizontal left
                    break;
                case "12_3":
                    Draw3Lines(p3, side1, p4, side4, p5, side5, g);  // horizontal rigth
                    break;
                case "21_1":
                    Draw3Lines(p3, side6, p4, side4, side3, p2, g);
                    break;
                case "21_2": // vertical left
                    Draw3Lines(p3, side1, p4, side4, side6, p2, g);
                    break;
                case "21_3": // vertical rigth
                    Draw3Lines(p3, side1, p4, side4, side6, p2, g);
                    break;
                case "22_1":
                    Draw4Lines(p3, side6, p4, side3, p5, side5, side2, p2, g);
                    break;
                case "22_2":
                    Draw4Lines(p3, side1, p4, side4, p5, side5, side6, p2, g);
                    break;
                case "22_3":
                    Draw4Lines(p3, side1, p4, side4, p5, side5, side6, p2, g);
                    break;
                case "22_4":
                    Draw4Lines(p3, side1, p4, side4, p5, side5, side6, p2, g);
                    break;
                case "22_5":
                    Draw4Lines(p3, side6, p4, side4, p5, side5, side3, p2, g);
                    break;
                case "22_6":
                    Draw4Lines(p3, side6, p4, side4, p5, side5, side3, p2, g);
                    break;
                default:
                    break;
            }
        }

        private void Draw2Lines(PointF s1, PointF e1, PointF s2, PointF e2, Graphics g)
        {
            var pen = new Pen(new SolidBrush(TmbOutlineColor), PenWidth);
            g.DrawLine(pen, s1, e1);
            g.DrawLine(pen, s2, e2);
        }
        private void Draw3Lines(PointF s1, PointF e1, PointF s2, PointF e2, PointF s3, PointF e3, Graphics g)
        {
            var pen = new Pen(new SolidBrush(TmbOutlineColor), PenWidth);
            g.DrawLine(pen, s1, e1);
            g.DrawLine(pen, s2, e2);
            g.DrawLine(pen, s3, e3);
        }
        private void Draw4Lines(PointF s1, PointF e1, PointF s2, PointF e2, PointF s3, PointF e3, PointF s4, PointF e4, Graphics g)
        {
            var pen = new Pen(new SolidBrush(TmbOutlineColor), PenWidth);
            g.DrawLine(pen, s1, e1);
            g.DrawLine(pen, s2, e2);
            g.DrawLine(pen, s3, e3);
            g.DrawLine(pen, s4, e4);
        }
    }
}
