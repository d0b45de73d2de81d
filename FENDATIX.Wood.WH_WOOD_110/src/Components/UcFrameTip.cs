/*
 * Paints a top-tip frame outline as white lines on black and lets a mouse click step through its
 * shape variants. Paint scales the whole canvas from a 126 by 125 reference, and DrawFrTopTip
 * builds its points from a fixed apex at (607, 150) along angles of 45 and 135 degrees. A key made
 * from the left and right flags and CfgFrm.TopTip selects the extra lines; TopTip 7 hands over to
 * DrawFrTopTipSym. Each mouse-up advances TopTip within the limit CheckConn sets, may jump to 7,
 * and repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using FENDATIX.Wood.WH_WOOD_110.Comunication;


namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public partial class UcFrameTip : UserControl
    {
        /// <summary>
        /// These factors scale the whole canvas in Paint, so every fixed coordinate and the pen
        /// width grow with the control.
        /// </summary>
        private float scaleX;
        private float scaleY;
        private const int ST = 120;
        
        public UcFrameTip()
        {
            InitializeComponent();
            PenWidth = 20;
            CfgFrm = new EmpthyCfgFrm();
            this.SizeChanged += new EventHandler(UcFrameTip_SizeChanged);
            // Seeds the scale factors before the first paint; without this call they would remain
            // 0 until the first resize.
            UcFrameTip_SizeChanged(this, EventArgs.Empty);
        }

        private void UcFrameTip_SizeChanged(object sender, EventArgs e)
        {
            this.scaleX = this.Width / 126f;
            this.scaleY = this.Height / 125f;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICfgFrm CfgFrm { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float PenWidth { private get; set; }

        private readonly Color TmbOutlineColor = Color.White;

        private void UcFrameTip_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Example: a 252 by 250 control gives factors of 2, so the apex (607, 150) lands at
            // about (121.4, 30) pixels and the 20-unit pen becomes 4 pixels wide.
            g.ScaleTransform(0.1f * scaleX, 0.1f * scaleY);
            g.Clear(Color.Black);
            DrawFrTopTip(g);
        }
        
        private void DrawFrTopTip(Graphics g)
        {
            if (CfgFrm.TopTip == 7)
            {
                DrawFrTopTipSym(g);
                return;
            }
            long w1, h1;
            String conn;
            PointF n1 = new PointF(), n2, n3, n4, n5, n6 ,n7, n8, n9, n10, n11, n12, n13, n14, n15;
            float gen1 = 0, gen2 = 0;
            // Example: DoubIm21Left 1, DoubIm23Right 0 and TopTip 3 give "21_3". With flags of 0
            // or 1, each digit is 1 for an absent side and 2 for a present one. The cases under
            // the prefixes 11, 12, 21 and 22 run to 2, 3, 3 and 6, matching the limit that
            // CheckConn applies to TopTip. A flag above 1 yields a digit of 3 or more, which no
            // case lists.
            conn = CfgFrm.DoubIm21Left + 1 + "" + (CfgFrm.DoubIm23Right + 1) + "_" + CfgFrm.TopTip;   
             n1.X = 607;
             n1.Y = 150;
             h1 = 120;
            w1 = 600;
            gen2 = GlobalFunctions.DegToRad(45);
            gen1 = GlobalFunctions.DegToRad(135);

            // n2 and n6 end the two tip edges, each w1 from n1 at 135 and 45 degrees. The other
            // points are offsets of h1, 2*h1 or slightly more from n1, n2, n6 and n9 along the
            // same two angles.
            n2 = GlobalFunctions.Polar(n1, gen1, w1);
            n2.Y = n2.Y + 10;  // rematar pedra
            n5 = GlobalFunctions.Polar(n2, gen2, h1);
            n3 = GlobalFunctions.Polar(n2, gen2, 2 * h1);

            n6 = GlobalFunctions.Polar(n1, gen2, w1);

            n7 = GlobalFunctions.Polar(n6, gen1, h1);
            n10 = GlobalFunctions.Polar(n6, gen1, 2 * h1);

            n12 = GlobalFunctions.Polar(n1, gen1, h1);

            n4 = GlobalFunctions.Polar(n1, gen1, 2.05F * h1);
            n9 = GlobalFunctions.Polar(n1, gen2, 1.1F * h1);
            n13 = GlobalFunctions.Polar(n1, gen2, 2.05F * h1);
            n8 = GlobalFunctions.Polar(n9, gen1, h1);
            n11 = GlobalFunctions.Polar(n9, gen1, 2 * h1);

            // n14 leaves n12 at 2% more than gen2 and 2.06*h1, rather than exactly 45 degrees and
            // 2*h1, so it lies slightly off the spacing of the other points.
            n14 = GlobalFunctions.Polar(n12, gen2 * 1.02f, 2.06F * h1);// buscar intercepcion
            n15 = GlobalFunctions.Polar(n4, gen2, 2 * h1);
            n15.Y = n15.Y + 5; // rematar pedra
            Draw2Lines(n1, n6, n1, n2, g);  // Top Tip
            switch (conn)
            {
                case "11_1":
                    Draw2Lines(n5, n9, n8, n7, g);
                    break;
                case "11_2":
                    Draw2Lines(n12, n7, n8, n5, g);
                    break;
                case "12_1":
                    Draw3Lines(n5, n9, n8, n7, n11, n10, g);
                    break;
                case "12_2":
                    Draw3Lines(n12, n7, n4, n10, n11, n5, g);
                    break;
                case "12_3":
                    Draw3Lines(n12, n7, n11, n10, n8, n5, g);
                    break;
                case "21_1":
                    Draw3Lines(n5, n9, n3, n13, n14, n7, g);
                    break;
                case "21_2":
                    Draw3Lines(n5, n8, n3, GlobalFunctions.Polar(n14, GlobalFunctions.DegToRad(90), 10), n12, n7, g);
                    break;
                case "21_3":
                    Draw3Lines(n5, n9, n3, GlobalFunctions.Polar(n14, GlobalFunctions.DegToRad(90), 10), n8, n7, g);
                    break;
                case "22_1":
                    Draw4Lines(n5, n9, n3, n13, n15, n10, n14, n7, g);
                    break;
                case "22_2":
                    Draw4Lines(n5, n11, n3, GlobalFunctions.Polar(n15, GlobalFunctions.DegToRad(90), 10), n4, n10, n12, n7, g);
                    break;
                case "22_3":
                    Draw4Lines(n5, n9, n8, n7, n11, n10, GlobalFunctions.Polar(n15, GlobalFunctions.DegToRad(90), 10), n3, g);
                    break;
                case "22_4":
                    Draw4Lines(n12, n7, n5, n8, n11, n10, GlobalFunctions.Polar(n15, GlobalFunctions.DegToRad(90), 10), n3, g);
                    break;
                case "22_5":
                    Draw4Lines(n9, n5, n7, n8, n3, GlobalFunctions.Polar(n14, GlobalFunctions.DegToRad(90), 10), n15, n10, g);
                    break;
                case "22_6":
                    Draw4Lines(n12, n7, n5, n8, n3, GlobalFunctions.Polar(n14, GlobalFunctions.DegToRad(90), 10), n15, n10, g);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the same points as DrawFrTopTip, except that n13 here is computed like n15 there,
        /// and neither n14 nor that method's n13 is built. The key carries no TopTip suffix, so
        /// only "11" and "22" add lines beyond the two tip edges.
        /// </summary>
        private void DrawFrTopTipSym(Graphics g)
        {
            
            long w1, h1;
            string conn;

            PointF n1 = new PointF(), n2, n3, n4, n5, n6, n7, n8, n9, n10, n11, n12, n13;
            float gen1 = 0, gen2 = 0;
            conn = CfgFrm.DoubIm21Left + 1 + "" + (CfgFrm.DoubIm23Right + 1);

            n1.X = 607;
            n1.Y = 150;
            h1 = 120;
            w1 = 600;
            gen2 = GlobalFunctions.DegToRad(45);
            gen1 = GlobalFunctions.DegToRad(135);


            n2 = GlobalFunctions.Polar(n1, gen1, w1);
            n2.Y = n2.Y + 10;  // rematar pedra
            n5 = GlobalFunctions.Polar(n2, gen2, h1);
            n3 = GlobalFunctions.Polar(n2, gen2, 2 * h1);

            n6 = GlobalFunctions.Polar(n1, gen2, w1);

            n7 = GlobalFunctions.Polar(n6, gen1, h1);
            n10 = GlobalFunctions.Polar(n6, gen1, 2 * h1);

            n12 = GlobalFunctions.Polar(n1, gen1, h1);
            n4 = GlobalFunctions.Polar(n1, gen1, 2.05F * h1);

            n9 = GlobalFunctions.Polar(n1, gen2, 1.1F * h1);

            n8 = GlobalFunctions.Polar(n9, gen1, h1);
            n11 = GlobalFunctions.Polar(n9, gen1, 2 * h1);
            n13 = GlobalFunctions.Polar(n4, gen2, 2 * h1);
            n13.Y = n13.Y + 5; // rematar pedra
            Draw2Lines(n1, n6, n1, n2, g);  // Top Tip
            switch (conn)
            {
                case "11":
                    // In "11", all three lines meet at n8.
                    Draw3Lines(n5, n8, n8, n7, n1, n8, g);
                    break;
                case "22":
                    // Three of the five lines share the point 10 units from n13 along 90 degrees.
                    Draw5Lines(n5, n8, n3, GlobalFunctions.Polar(n13, GlobalFunctions.DegToRad(90), 10),
                        GlobalFunctions.Polar(n13, GlobalFunctions.DegToRad(90), 10), n10, n8, n7, n1,
                        GlobalFunctions.Polar(n13, GlobalFunctions.DegToRad(90), 10), g);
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

        private void Draw5Lines(PointF s1, PointF e1, PointF s2, PointF e2, PointF s3, PointF e3, PointF s4, PointF e4, PointF s5, PointF e5, Graphics g)
        {
            var pen = new Pen(new SolidBrush(TmbOutlineColor), PenWidth);
            g.DrawLine(pen, s1, e1);
            g.DrawLine(pen, s2, e2);
            g.DrawLine(pen, s3, e3);
            g.DrawLine(pen, s4, e4);
            g.DrawLine(pen, s5, e5);
        }

        /// <summary>
        /// Example: both flags equal and above 0, with ends "Shapes". Clicks step TopTip from 1 to
        /// 6, and the next click wraps 6 to 1 in CheckConn; because 1 is below 6 and 6 is not 7,
        /// TopTip becomes 7. From 7 the wrap gives 1 and the 7 guard keeps it, so the cycle is 1 to
        /// 6, then 7, then 1. If ends is not "Shapes" or the flags differ, 6 goes straight to 1.
        /// </summary>
        private void UcFrameTip_MouseUp(object sender, MouseEventArgs e)
        {
            int tmp = 0;
            tmp = CheckConnTopTip(CfgFrm.TopTip + 1);
            // tmp falls below TopTip when CheckConn has wrapped to 1, which ties the jump to 7 to
            // the end of the normal cycle.
            if (CfgFrm.ends == "Shapes" && CfgFrm.DoubIm21Left == CfgFrm.DoubIm23Right && tmp < CfgFrm.TopTip && CfgFrm.TopTip != 7)
            {
                tmp = 7;
            }
            CfgFrm.TopTip = tmp;
            this.Refresh();
        }


        /// <summary>
        /// Returns what CheckConn makes of the given code for the current left and right flags,
        /// without changing TopTip.
        /// </summary>
        public int CheckConnTopTip(int code)
        {
            return CheckConn(code, CfgFrm.DoubIm21Left, CfgFrm.DoubIm23Right);
        }

       
        /// <summary>
        /// A flag above 0 counts as present. Both sides present allow codes up to 6, one side
        /// allows 3 and none allows 2. The four conditions exclude each other and cover every case,
        /// so maxcode never stays 0. A code past the limit returns 1, so 4 with one side present
        /// becomes 1. Codes at or below the limit, including 0 or negative ones, are returned
        /// unchanged.
        /// </summary>
        private int CheckConn(int code, int doub1, int doub2)
        {
            bool LeftTmbExist = doub1 > 0;
            bool RigthTmbExist = doub2 > 0;
            int maxcode = 0;

            if (LeftTmbExist & RigthTmbExist)
            {
                maxcode = 6;
            }
            if (LeftTmbExist && RigthTmbExist == false)
            {
                maxcode = 3;
            }
            if (LeftTmbExist == false && RigthTmbExist)
            {
                maxcode = 3;
            }
            if (LeftTmbExist == false && RigthTmbExist == false)
            {
                maxcode = 2;
            }

            if (code > maxcode)
            {
                code = 1;
            }
            return code;
        }
    }
}
