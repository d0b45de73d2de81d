/*
 * Renders a timber cross-section as a 340×132 bitmap. ComputeRatio first fixes the scale and
 * vertical shift from the timber's B, H and lowest shape Y. ComputePoint, ComputeX and ComputeY
 * read those fields, so the scale must be set before any point is mapped. The shape points are
 * then joined into a closed outline of 2-pixel black edges, with an arc and an angle label at each
 * corner whose stored angle is not 90. Each entry of CSShapeDims is then drawn on its side as a
 * tick, a leader and a value label, and running offsets spread apart labels that would crowd.
 */
using FENDATIX.WOOD.BOMInterfaces.bom.items;
using FENDATIX.WOOD.qBom.BomDrawing.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;

namespace FENDATIX.WOOD.qBOM.BomDrawing
{
    public class BomTimberCSDrawing
    {
        #region sizes
        /// <summary>
        /// Bitmap size in pixels; PicSizeY also serves as the bottom edge from which ComputeY
        /// counts upward.
        /// </summary>
        private int PicSizeX = 340;
        private int PicSizeY = 132;

        //***
        private int OuterOffsetYT = 20;
        private int OuterOffsetXR = 10;
        private int OuterOffsetYB = 20;
        private int OuterOffsetXL;
        //***

        //***
        private int InnerOffsetXL = 25;
        /// <summary>
        /// Inner margins bound the drawing area: XL and XR are taken off the width and YT and YB
        /// off the height in ComputeRatio, giving 340-25-30 = 285 by 132-30-40 = 62 pixels; XL
        /// shifts every X and YB lifts every Y.
        /// </summary>
        private int InnerOffsetYT = 40;
        private int InnerOffsetXR = 30;
        private int InnerOffsetYB = 30;
        //***

        private float CSLength;
        /// <summary>
        /// CSLength and CSWidth hold the timber's B and H as set by ComputeRatio; besides the scale
        /// they locate the edges where Right and Bottom dimensions are anchored.
        /// </summary>
        private float CSWidth;

        //posunuti kvuli isnegativnim souradnicim v CSu
        private float OffsetY;

        /// <summary>
        /// Pixels per model unit, the smaller of the two axis ratios, so the section fits both
        /// ways.
        /// </summary>
        private float ratio;

        //***
        private int OrdLineOffset = 4;
        /// <summary>
        /// Dimension geometry in pixels: gap from edge to tick, tick length, leader length, and the
        /// minimum spacing kept between neighbouring labels on one side.
        /// </summary>
        private int OrdLineLen = 4;
        private int OrdLeadLen = 8;
        private int OrdStep = 12;

        #endregion sizes

        /// <summary>
        /// Corner angles are read from each point's Angle as stored; an empty CSShape throws, first
        /// in ComputeRatio's Min and again at CSShape[0].
        /// </summary>
        public Bitmap GetTimberCSImage(Timber timber)
        {
            Bitmap bmp = new Bitmap(PicSizeX, PicSizeY);
            Graphics gr = Graphics.FromImage(bmp);

            // Fast, non-antialiased settings; the outline is drawn with plain pixel lines.
            gr.SmoothingMode = SmoothingMode.HighSpeed;
            gr.TextContrast = 0;
            gr.TextRenderingHint = TextRenderingHint.SystemDefault;

            //computing ratio
            ComputeRatio(timber);          

            #region cs
            // firstPoint is kept to close the polygon after the loop; pastPoint trails curPoint so
            // each pass draws the edge that ends at the current vertex.
            Point firstPoint = new Point();
            Point pastPoint = new Point();
            Point curPoint = new Point();
            bool firstFlag = true;
            foreach (ObjShape point in timber.CSShape)
            {
                if (firstFlag)
                {
                    // The first point only seeds the walk; its corner is drawn after the loop,
                    // once the last point is known.
                    firstPoint = ComputePoint(point.X, point.Y);
                    pastPoint = firstPoint;
                    firstFlag = false;
                    continue;
                }

                curPoint = ComputePoint(point.X, point.Y);
                gr.DrawLine(new Pen(Color.Black, 2), pastPoint, curPoint);

                //rotating arc
                //if angle is 90 no need to draw arc, it would be so small

                if (point.Angle != 90 && new Vector2d(curPoint.X - pastPoint.X, curPoint.Y - pastPoint.Y).Lenght > 0)
                {
                    // The arc bitmap holds a 30-pixel circle, so placing it 15 pixels up and left
                    // centres the arc on the vertex; the length check skips corners where two
                    // consecutive points map to the same pixel.
                    gr.DrawImage(DrawArc(curPoint, pastPoint, Convert.ToSingle(point.Angle)), curPoint.X - 15, curPoint.Y - 15);
                    DrawAngleText(gr, curPoint, pastPoint, point.Angle);
                }

                pastPoint = curPoint;
            }

            // Closing edge from the last point back to the first; the first point's corner uses
            // CSShape[0].Angle and, unlike corners drawn in the loop, has no zero-length check.
            gr.DrawLine(new Pen(Color.Black, 2), pastPoint, firstPoint);
            //Last point to origin
            if (timber.CSShape[0].Angle != 90)
            {
                Vector2d _ =  new Vector2d( firstPoint.X - pastPoint.X, firstPoint.Y - pastPoint.Y);
                gr.DrawImage(DrawArc(firstPoint, pastPoint, Convert.ToSingle(timber.CSShape[0].Angle)), firstPoint.X - 15, firstPoint.Y - 15);
                DrawAngleText(gr, firstPoint, pastPoint, timber.CSShape[0].Angle);
            }

            #endregion cs

            //odsazeni pokud dimenzi je vic na jedne strane
            float pomX = 0;
            // Running label positions, all starting at 0: pomX for Bottom, pomY for Top, and pomYY
            // shared by Left and Right, so a Left label can be pushed by a Right label at a
            // similar height.
            float pomY = 0;
            float pomYY = 0;

            #region dimensions

            foreach (ObjDim objDim in timber.CSShapeDims)
            {
                PointF pointA;
                switch (objDim.Side)
                {
                    case ObjDim.ObjDimSide.Top:
                        // Top dimensions anchor at model y 0 along the length; their tick and
                        // leader run toward larger screen Y.
                        pointA = new PointF(ComputeX(objDim.Value), ComputeY(0));

                        //ord start y
                        if (pointA.X - pomY < OrdStep)
                        {
                            // An anchor closer than OrdStep to the last label moves the label
                            // OrdStep past it. With anchors at 100 and 105: pomY becomes 100, then
                            // 105-100 = 5 < 12 gives pomY = 112. An anchor left of the last label
                            // also gives a difference below 12 and steps right.
                            pomY += OrdStep;
                        }
                        else
                        {
                            pomY = pointA.X;
                        }

                        //ord line
                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X, pointA.Y + OrdLineOffset),
                            new PointF(pointA.X, pointA.Y + (OrdLineOffset + OrdLineLen)));

                        // The leader runs diagonally from the tick end to the label's X, so a
                        // shifted label still points at its true anchor.
                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X, pointA.Y + OrdLineOffset + OrdLineLen),
                            new PointF(pomY, pointA.Y + OrdLineOffset + OrdLineLen + OrdLeadLen));

                        // Value text uses BomTimberDrawing.LENGHTFORMAT, rotated 270 and
                        // right-aligned 2 pixels past the leader end.
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall,
                            String.Format(BomTimberDrawing.LENGHTFORMAT, objDim.Value),
                            new Point((int)pomY, (int)pointA.Y + OrdLineOffset + OrdLineLen + OrdLeadLen + 2),
                            270,
                            GraphicTools.AlignText.MiddleRight);

                        break;
                    case ObjDim.ObjDimSide.Right:
                        // Right dimensions anchor on the x = CSLength edge at height Value.
                        pointA = new PointF(ComputeX(CSLength), ComputeY(objDim.Value));

                        //OrdStart y
                        if (Math.Abs(pointA.Y - pomYY) < OrdStep)
                        {
                            // Left and Right compare absolute distance and step toward smaller
                            // screen Y, moving crowded labels up on the image.
                            pomYY -= OrdStep;
                        }
                        else
                        {
                            pomYY = pointA.Y;
                        }

                        //ord line
                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X + OrdLineOffset, pointA.Y),
                            new PointF(pointA.X + OrdLineOffset + OrdLineLen, pointA.Y ));

                        // The tick is horizontal; the leader then slants to the label row pomYY.
                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X + OrdLineOffset + OrdLineLen , pointA.Y),
                            new PointF(pointA.X + OrdLineOffset + OrdLineLen + OrdLeadLen, pomYY));

                        // Horizontal text, left-aligned 2 pixels beyond the leader end.
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall,
                                String.Format(BomTimberDrawing.LENGHTFORMAT, objDim.Value),
                                new Point((int)pointA.X + OrdLineOffset + OrdLineLen + OrdLeadLen + 2, (int)pomYY),
                                0,
                                GraphicTools.AlignText.MiddleLeft);
                        break;
                    case ObjDim.ObjDimSide.Bottom:
                        // Bottom dimensions anchor at model y CSWidth; their tick and leader run
                        // toward smaller screen Y.
                        pointA = new PointF(ComputeX(objDim.Value), ComputeY(CSWidth));

                        //OrdStart x
                        if (pointA.X - pomX < OrdStep)
                        {
                            // Same stepping rule as Top, with its own counter pomX.
                            pomX += OrdStep;
                        }
                        else
                        {
                            pomX = pointA.X;
                        }

                        //ord line
                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X, pointA.Y - OrdLineOffset),
                            new PointF(pointA.X, pointA.Y - OrdLineOffset - OrdLineLen));

                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X, pointA.Y - OrdLineOffset - OrdLineLen),
                            new PointF(pomX, pointA.Y - OrdLineOffset - OrdLineLen - OrdLeadLen));

                        // Rotated 270 and left-aligned 2 pixels beyond the leader end in the
                        // upward direction.
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall,
                                String.Format(BomTimberDrawing.LENGHTFORMAT, objDim.Value),
                                new Point((int)pomX, (int)pointA.Y - OrdLineOffset - OrdLineLen - OrdLeadLen - 2),
                                270,
                                GraphicTools.AlignText.MiddleLeft);

                        break;
                    case ObjDim.ObjDimSide.Left:
                        // Left dimensions anchor on the x = 0 edge at height Value.
                        pointA = new PointF(ComputeX(0), ComputeY(objDim.Value));

                        //OrdStart y

                        if (Math.Abs(pointA.Y - pomYY) < OrdStep)
                        {
                            pomYY -= OrdStep;
                        }
                        else
                        {
                            pomYY = pointA.Y;
                        }

                        //ord line
                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X - OrdLineOffset, pointA.Y),
                            new PointF(pointA.X - OrdLineOffset - OrdLineLen, pointA.Y));

                        gr.DrawLine(new Pen(Color.Black, 1),
                            new PointF(pointA.X - OrdLineOffset - OrdLineLen, pointA.Y),
                            new PointF(pointA.X - OrdLineOffset - OrdLineLen - OrdLeadLen, pomYY));

                        // Right-aligned at a point 2 pixels back from the leader end toward the
                        // section.
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall,
                            String.Format(BomTimberDrawing.LENGHTFORMAT, objDim.Value),
                            new Point((int)pointA.X - OrdLineOffset - OrdLineLen - OrdLeadLen + 2 , (int)pomYY),
                            0,
                            GraphicTools.AlignText.MiddleRight);

                        break;
                }
            }

            #endregion dimensions
            // The Graphics is released here; the caller owns the returned bitmap.
            gr.Flush();

            gr.Dispose();

            return bmp;
        }

        #region compute

        /// <summary>
        /// Sets each point's Angle from its neighbours in pixel space, so ComputeRatio must have
        /// run first. Index 0 uses the last point as its predecessor and the last index uses point
        /// 0 as its successor. Lists of two or fewer points are left unchanged.
        /// </summary>
        private void ComputeAngles(List<ObjShape> shape)
        {
            if (shape.Count > 2)
            {
                for (int i = 0; i < shape.Count; i++)
                {
                    if (i == 0)
                    {
                        shape[i].Angle = ComputeAngle(
                            ComputePoint(shape[shape.Count - 1].X, shape[shape.Count - 1].Y),
                            ComputePoint(shape[i].X, shape[i].Y),
                            ComputePoint(shape[i + 1].X, shape[i + 1].Y)
                            );
                    }
                    else if (i == shape.Count - 1)
                    {
                        shape[i].Angle = ComputeAngle(
                            ComputePoint(shape[i - 1].X, shape[i - 1].Y),
                            ComputePoint(shape[i].X, shape[i].Y),
                            ComputePoint(shape[0].X, shape[0].Y)); ;
                    }
                    else
                    {
                        shape[i].Angle = ComputeAngle(
                            ComputePoint(shape[i - 1].X, shape[i - 1].Y),
                            ComputePoint(shape[i].X, shape[i].Y),
                            ComputePoint(shape[i + 1].X, shape[i + 1].Y));
                    }
                }
            }
        }

        /// <summary>
        /// Example: B = 100 and H = 50 give ratX = 285/100 = 2.85 and ratY = 62/50 = 1.24, so ratio
        /// is 1.24 and the height limits the drawing. A zero B makes ratX infinite, so ratY is
        /// used.
        /// </summary>
        private void ComputeRatio(Timber tim)
        {
            CSLength = (float)tim.B;
            CSWidth = (float)tim.H;

            // Adding the absolute lowest Y to every Y lifts negative coordinates above the bottom
            // margin: a minimum of -10 maps to model 0. A positive minimum is also added, so a
            // minimum of 5 ends up at 10.
            OffsetY = (float)Math.Abs(tim.CSShape.Min(i => i.Y));

            double ratX = ((PicSizeX - InnerOffsetXL - InnerOffsetXR) / CSLength);
            double ratY = ((PicSizeY - InnerOffsetYB - InnerOffsetYT) / CSWidth);

            if (ratX < ratY)
            {
                ratio = (float)ratX;
            }
            else
            {
                ratio = (float)ratY;
            }
        }

        private Point ComputePoint(double x, double y)
        {
            // Convert.ToInt32 rounds to the nearest integer, with ties to even, rather than
            // truncating.
            int posX = Convert.ToInt32(ComputeX(x));
            int posY = Convert.ToInt32(ComputeY(y));            

            Point pp = new Point(posX, posY);
            return pp;
        }

        private float ComputeX(double x)
        {
            // Left margin plus the scaled model X.
            return (float)((double)InnerOffsetXL + x * ratio);
        }

        private float ComputeY(double y)
        {
            // Flips the axis so model Y grows upward on the image. With ratio 1.24 and OffsetY 0:
            // y = 0 gives 132-30 = 102, and y = 50 gives 102-62 = 40, the top margin.
            return (float)((double)PicSizeY - InnerOffsetYB - (y + OffsetY) * ratio);
        }

        #endregion compute

        #region drawings

        /// <summary>
        /// ony for rotation purpose (not CCW angle)
        /// </summary>
        private void DrawAngleText(Graphics gr, Point vertex, Point previous, double sweepAngle)
        {            
            // Takes the direction from the vertex to the previous point as an angle in degrees
            // from the x axis, then adds half the sweep so the label sits at the middle of the arc
            // DrawArc starts from that same direction. Negative results are wrapped by 360. The
            // label point lies 33 pixels from the vertex, outside the 15-pixel arc; a short red
            // mark is drawn there and the text is rotated by the same angle.
            Vector2d vert = new Vector2d(previous.X - vertex.X, previous.Y - vertex.Y);
            double a = (float)(vert.AngleTo(new Vector2d(1, 0)) * 180.0 / Math.PI) +  0.5 * sweepAngle;
          
            if (a < 0)
            {
                a += 360;
            }

            //startangle is right
            double dd = 33;

            double px = vertex.X + dd * Math.Cos(a * Math.PI / 180);
            double py = vertex.Y + dd * Math.Sin(a * Math.PI / 180);

            gr.DrawLine(new Pen(Color.Red, 2), new Point((int)px, (int)py), new Point((int)px + 3, (int)py));

            GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall,
                        String.Format(BomTimberDrawing.ANGLEFORMAT, sweepAngle),
                        new Point((int)px, (int)py),
                        a,
                        GraphicTools.AlignText.MiddleCenter
                        );
        }

        /// <summary>
        /// Measures the text on a throwaway 10×10 bitmap, then draws it on a bitmap of exactly that
        /// size over an orange-red fill. When rotation is non-zero the text is rotated about the
        /// centre. A green start mark and a border outline the text box.
        /// </summary>
        private Bitmap DrawText(string text, int rotation, Font f)
        {
            Bitmap bmp = new Bitmap(10, 10);
            Graphics gr = Graphics.FromImage(bmp);

            int width = (int)gr.MeasureString(text, f).Width;
            int height = (int)gr.MeasureString(text, f).Height;

            bmp = new Bitmap(width, height);
            gr = Graphics.FromImage(bmp);

            gr.SmoothingMode = SmoothingMode.HighQuality;
            gr.TextRenderingHint = TextRenderingHint.AntiAlias;

            gr.FillRectangle(new SolidBrush(Color.OrangeRed), 0, 0, width, height);

            SizeF textsize = gr.MeasureString(text, f);

            if (rotation != 0)
            {
                gr.TranslateTransform(bmp.Width / 2, bmp.Height / 2);
                gr.RotateTransform(rotation);

                gr.DrawString(text, f, new SolidBrush(Color.Black),
                 -textsize.Width / 2,
                 -textsize.Height / 2,
                 StringFormat.GenericDefault);
            }
            else
            {
                gr.DrawString(text, f, new SolidBrush(Color.Black),
                 0, 0, StringFormat.GenericDefault);
            }

            //mark start
            gr.DrawLine(new Pen(Color.Green, 2), new Point(0, 0), new Point(3, 0));
            gr.DrawRectangle(new Pen(Color.DarkOliveGreen), new Rectangle(0, 0, bmp.Width - 1, bmp.Height - 1));

            gr.ResetTransform();
            gr.Flush();

            return bmp;
        }

        private Bitmap DrawTriangle(int rotation)
        {
            // A 16×16 filled arrowhead pointing right for 0, up for 90, left for 180 and down for
            // 270; any other value yields an empty bitmap.
            Bitmap bmp = new Bitmap(16, 16);
            Graphics gr = Graphics.FromImage(bmp);

            switch (rotation)
            {
                case 0:
                    gr.FillPolygon(new SolidBrush(Color.Black), new Point[]{
                    new Point(0, 3),
                    new Point(0, 16 - 3),
                    new Point(16, 16/2)});
                    break;
                case 90:
                    gr.FillPolygon(new SolidBrush(Color.Black), new Point[]{
                    new Point(3,16),
                    new Point(16/2,0),
                    new Point(16-3,16)});
                    break;
                case 180:
                    gr.FillPolygon(new SolidBrush(Color.Black), new Point[]{
                    new Point(0, 16/2),
                    new Point(16, 3),
                    new Point(16, 16-3)});
                    break;
                case 270:
                    gr.FillPolygon(new SolidBrush(Color.Black), new Point[]{
                    new Point(3,0),
                    new Point(16/2,16),
                    new Point(16-3,0)});
                    break;
            }
            gr.Flush();

            return bmp;
        }

        private Bitmap DrawArc(float startAngle, float sweepAngle)
        {
            // Arc on a 40-pixel circle inside a 42-pixel bitmap, with the angles passed straight
            // to Graphics.DrawArc.
            Bitmap bmp = new Bitmap(42, 42);
            Graphics gr = Graphics.FromImage(bmp);

            Rectangle rec = new Rectangle(0, 0, 40, 40);
            gr.DrawArc(new Pen(Color.Black, 1), rec, startAngle, sweepAngle);

            gr.Flush();

            return bmp;
        }

        private Bitmap DrawArc(Point vertex, Point previous, double sweepAngle)
        {
            // The start angle is the direction from the vertex to the previous point, the same
            // base DrawAngleText uses, so its label lands at half the sweep along this arc.
            Vector2d vert = new Vector2d(previous.X - vertex.X, previous.Y - vertex.Y);
            double startAngle = (float)(vert.AngleTo(new Vector2d(1, 0)) * 180.0 / Math.PI);

            Bitmap bmp = new Bitmap(32, 32);
            Graphics gr = Graphics.FromImage(bmp);

            Rectangle rec = new Rectangle(0, 0, 30, 30);
            gr.DrawArc(new Pen(Color.Black, 1), rec, (float)startAngle, (float)sweepAngle);

            gr.Flush();

            return bmp;
        }

        #endregion drawings

        /// <summary>
        /// F, C and N are the previous, current and next vertices; the result is AngleTo between
        /// the edge vectors F→C and C→N, converted to degrees.
        /// </summary>
        private double ComputeAngle(Point F, Point C, Point N)
        {
            Vector2d LeftSegment = new Vector2d(C.X - F.X, C.Y - F.Y);
            Vector2d RightSegment = new Vector2d(N.X - C.X, N.Y - C.Y);

            return LeftSegment.AngleTo(RightSegment) * (180.0 / Math.PI);
        }
    }
}
