/*
 * Draws a cross-section picture of a Timber into a fixed 717×113 bitmap. The picture has a red
 * bounding rectangle, the black outline from the ObjShape vertices with angle arcs and labels,
 * holes given as circles or as polylines, and staggered dimension labels from the ObjDim list.
 * GetTimberNSSImage must call ComputeRatio before any ComputePoint, ComputeX or ComputeY call,
 * because those read the scale and offset fields that ComputeRatio sets. These fields are
 * overwritten on every call, so one instance carries state from one drawing to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using FENDATIX.WOOD.qBom.BomDrawing.Tools;
using FENDATIX.WOOD.BOMInterfaces.bom.items;

namespace FENDATIX.WOOD.qBOM.BomDrawing
{
    public class BomTimberNSSDrawing
    {
        private int PicSizeX = 717; // Divisible by 3
        private int PicSizeY = 113;

        private int OuterOffsetXL = 20; // >05
        private int OuterOffsetYT = 20; // >05
        private int OuterOffsetXR = 20; // >05
        private int OuterOffsetYB = 20; // >05
        /// <summary>
        /// Inner offsets are the pixel margins used for scaling: XL shifts every X, and YB fixes
        /// the pixel row that Y = -OffsetY maps to.
        /// </summary>
        private int InnerOffsetXL = 40; // >25
        private int InnerOffsetYT = 50; // >30
        private int InnerOffsetXR = 40; // >25
        private int InnerOffsetYB = 45; // >30
        /// <summary>
        /// Dimension geometry in pixels: a tick starts OrdLineOffset from the reference line and is
        /// OrdLineLen long, then a slanted leader of OrdLeadLen runs to the label, and labels on
        /// one side are kept at least OrdStep apart.
        /// </summary>
        private int OrdLineOffset = 4; // >=02
        private int OrdLineLen = 3;
        private int OrdLeadLen = 6; // >=06
        private int OrdStep = 12;

        /// <summary>
        /// Per-drawing state written by ComputeRatio: section length and width in model units,
        /// vertical shift so negative Y values fit, and pixels per model unit.
        /// </summary>
        private float CSLength = 0.0F;
        private float CSWidth = 0.0F;
        private float OffsetY = 0.0f;
        private float ratio = 0.0f;

        /// <summary>
        /// Requires a non-empty oshps, because oshps[0] is read for the closing edge; tholes may be
        /// null, which skips holes.
        /// </summary>
        public System.Drawing.Bitmap GetTimberNSSImage(Timber timber, List<ObjShape> oshps,
            List<ObjDim> odims, List<TimberHole> tholes)
        {
            Bitmap img = new Bitmap(PicSizeX, PicSizeY);
            Graphics gr = Graphics.FromImage(img);

            gr.SmoothingMode = SmoothingMode.HighSpeed;
            gr.TextContrast = 0;
            gr.TextRenderingHint = TextRenderingHint.SystemDefault;

            ComputeRatio(timber, oshps);

            // The maximum X and Y over the vertices start at 0, so the red rectangle always
            // includes the origin.
            float px = 0.0f;
            float py = 0.0f;
            foreach (ObjShape oshp in oshps)
            {
                if (oshp.X > px) { px = (float)oshp.X; }
                if (oshp.Y > py) { py = (float)oshp.Y; }
            }
            Point start = new Point(); Point F = new Point(); Point C = new Point(); bool first = true;
            gr.DrawLine(new System.Drawing.Pen(Color.Red, 2.0f), ComputePoint(0.0, 0.0), ComputePoint(px, 0.0));
            gr.DrawLine(new System.Drawing.Pen(Color.Red, 2.0f), ComputePoint(px, 0.0), ComputePoint(px, py));
            gr.DrawLine(new System.Drawing.Pen(Color.Red, 2.0f), ComputePoint(px, py), ComputePoint(0, py));
            gr.DrawLine(new System.Drawing.Pen(Color.Red, 2.0f), ComputePoint(0.0, py), ComputePoint(0.0, 0.0));

            // Walks the vertices in order: the first becomes both the running start and F, the
            // first vertex. Each later vertex that maps to a different pixel than start gets an
            // edge and becomes the new start, and a vertex landing on the same pixel is skipped.
            foreach (ObjShape oshp in oshps)
            {
                if (first)
                {
                    start = ComputePoint(oshp.X, oshp.Y);
                    F = start;
                    first = false;
                }
                else
                {
                    C = ComputePoint(oshp.X, oshp.Y);
                    if (!(C.Equals(start)))
                    {
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 2.0f), start, C);
                        // Right angles (90 or 270) get no arc; other angles get a 20 px arc
                        // centred on C (hence the -10 offset) and a label on the bisector.
                        if (oshp.Angle != 90.0 && oshp.Angle != 270.0 &&
                            new Vector2d(C.X - start.X, C.Y - start.Y).Lenght > 0.0)
                        {
                            gr.DrawImage(DrawArc(C, start, Convert.ToSingle(oshp.Angle)), C.X - 10, C.Y - 10);
                            DrawAngleText(gr, C, start, oshp.Angle);
                        }
                        start = C;
                    }
                }
            }
            // Closes the outline from the last drawn vertex back to the first, using the first
            // vertex's Angle for its arc.
            gr.DrawLine(new System.Drawing.Pen(Color.Black, 2.0f), start, F);
            if (oshps[0].Angle != 90.0 && new Vector2d(F.X - start.X, F.Y - start.Y).Lenght > 0.0)
            {
                gr.DrawImage(DrawArc(F, start, (float)oshps[0].Angle), F.X - 10, F.Y - 10);
                DrawAngleText(gr, F, start, (float)oshps[0].Angle);
            }

            if (tholes != null)
            {
                // Circular holes: only entries with a positive Radius are drawn this way.
                foreach (TimberHole th in tholes.Where(p => p.Radius > 0.0))
                {
                    // Maps the model point (X−R, Y−R); with the flipped Y axis this is the
                    // lower-left corner of the circle's box, so the height is passed as negative
                    // and the cross at (+rPx, −rPx) sits on the centre.
                    Point thCenter = ComputePoint(th.X - th.Radius, th.Y - th.Radius);
                    Int32 rPx = Convert.ToInt32(th.Radius * ratio);
                    gr.DrawEllipse(new System.Drawing.Pen(Color.Black, 2.0f), thCenter.X, thCenter.Y, rPx + rPx, 0 - rPx - rPx);
                    gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), thCenter.X + rPx - 5, thCenter.Y - rPx, thCenter.X + rPx + 5, thCenter.Y - rPx);
                    gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), thCenter.X + rPx, thCenter.Y - rPx - 5, thCenter.X + rPx, thCenter.Y - rPx + 5);
                    // The label shows the diameter, twice the radius, placed to the right of the
                    // circle.
                    GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall,
                        "ø" + String.Format(BomTimberDrawing.LENGHTFORMAT, th.Radius + th.Radius),
                        new Point(thCenter.X + rPx + rPx + 5, thCenter.Y - rPx),
                        0.0f, GraphicTools.AlignText.Left, false, true);
                }

                // Polyline holes have Radius 0; sorting by HoleN then HoleOrder groups each hole's
                // vertices in drawing order.
                var tholesLines = from th in tholes where th.Radius == 0 orderby th.HoleN, th.HoleOrder select th;
                Point hPrevious = new Point();
                Point hStart = new Point();
                Int32 hHoleId = -1;
                foreach (TimberHole th in tholesLines)
                {
                    // A HoleOrder of 1 starts a new polygon. If this is not the first hole, the
                    // previous polygon is closed first by joining its last point to its start.
                    if (th.HoleOrder == 1)
                    {
                        if (hHoleId == -1) { hHoleId = th.HoleN; }
                        if (hHoleId != th.HoleN) { gr.DrawLine(new System.Drawing.Pen(Color.Black, 2.0f), hPrevious, hStart); }
                        hPrevious = ComputePoint(th.X, th.Y);
                        hStart = hPrevious;
                    }
                    else
                    {
                        Point next = ComputePoint(th.X, th.Y);
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 2.0f), hPrevious, next);
                        hPrevious = next;
                    }
                }
                // Closes the last polygon. With no polyline holes both points are still default
                // (0,0), so this draws a zero-length line at the corner.
                gr.DrawLine(new System.Drawing.Pen(Color.Black, 2.0f), hPrevious, hStart);
            }

            // dx, dh and dy keep the last label position for the top, bottom and side dimensions.
            // For example, top values mapping to x = 100 and x = 105 give dx = 100, then 112, so
            // the second label shifts right and its leader slants from 105 to 112.
            float x, y;
            float dx = 0.0f, dy = 0.0f, dh = 0.0f;
            foreach (ObjDim od in odims)
            {
                switch (od.Side)
                {
                    // Ticks at the Y = 0 line grow downward in pixels, and labels are rotated
                    // 270°.
                    case ObjDim.ObjDimSide.Top: //--------);      
                        x = ComputeX(od.Value);
                        y = ComputeY(0.0);
                        if ((x - dx) < OrdStep) { dx += OrdStep; } else { dx = x; }
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x, y + OrdLineOffset, x, y + OrdLineOffset + OrdLineLen);
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x, y + OrdLineOffset + OrdLineLen, dx, y + OrdLineOffset + OrdLineLen + OrdLeadLen);
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall, String.Format(BomTimberDrawing.LENGHTFORMAT, od.Value),
                            new Point((int)dx, (int)y + OrdLineOffset + OrdLineLen + OrdLeadLen + 1),
                            270.0, GraphicTools.AlignText.MiddleRight, false, true);
                        break;
                    // Ticks at the X = CSLength line grow to the right. Left and Right share dy,
                    // so labels on both sides step upward together when closer than OrdStep.
                    case ObjDim.ObjDimSide.Right: //|        
                        x = ComputeX(CSLength);
                        y = ComputeY(od.Value);
                        if (Math.Abs(y - dy) < OrdStep) { dy -= OrdStep; } else { dy = y; }
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x + OrdLineOffset, y, x + OrdLineOffset + OrdLineLen, y);
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x + OrdLineOffset + OrdLineLen, y, x + OrdLineOffset + OrdLineLen + OrdLeadLen, dy);
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall, String.Format(BomTimberDrawing.LENGHTFORMAT, od.Value),
                            new Point((int)x + OrdLineOffset + OrdLineLen + OrdLeadLen + 1, (int)dy),
                            0.0, GraphicTools.AlignText.MiddleLeft, false, true);
                        break;
                    // Ticks at the Y = CSWidth line grow upward in pixels. The literal 12 here
                    // equals OrdStep.
                    case ObjDim.ObjDimSide.Bottom: //    --------              
                        x = ComputeX(od.Value);
                        y = ComputeY(CSWidth);
                        if ((x - dh) < 12) { dh += 12; } else { dh = x; }
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x, y - OrdLineOffset, x, y - OrdLineOffset - OrdLineLen);
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x, y - OrdLineOffset - OrdLineLen, dh, y - OrdLineOffset - OrdLineLen - OrdLeadLen);
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall, String.Format(BomTimberDrawing.LENGHTFORMAT, od.Value),
                            new Point((int)dh, (int)y - OrdLineOffset - OrdLineLen - OrdLeadLen - 1),
                            270.0, GraphicTools.AlignText.MiddleLeft, false, true);
                        break;
                    // Ticks at the X = 0 line grow to the left, with labels right-aligned toward
                    // the section.
                    case ObjDim.ObjDimSide.Left:
                        x = ComputeX(0);
                        y = ComputeY(od.Value);
                        if (Math.Abs(y - dy) < OrdStep) { dy -= OrdStep; } else { dy = y; }
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x - OrdLineOffset, y, x - OrdLineOffset - OrdLineLen, y);
                        gr.DrawLine(new System.Drawing.Pen(Color.Black, 1.0f), x - OrdLineOffset - OrdLineLen, y, x - OrdLineOffset - OrdLineLen - OrdLeadLen, dy);
                        GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall, String.Format(BomTimberDrawing.LENGHTFORMAT, od.Value),
                            new Point((int)x - OrdLineOffset - OrdLineLen - OrdLeadLen + 1, (int)dy),
                            0.0, GraphicTools.AlignText.MiddleRight, false, true);
                        break;
                }
            }
            // The Graphics is disposed here, but the bitmap is returned to the caller, who owns
            // it.
            gr.Flush();
            gr.Dispose();
            return img;
        }

        /// <summary>
        /// Scale is the smaller of the horizontal and vertical fits, so the whole section fits both
        /// ways. Example: length 2000 gives 637/2000 ≈ 0.3185 and width 80 gives 18/80 = 0.225, so
        /// ratio is 0.225.
        /// </summary>
        private void ComputeRatio(Timber tim, List<ObjShape> oshps)
        {
            CSLength = (float)tim.Length;
            CSWidth = (float)tim.B;
            //offset to zero because min of all Y value could be negetive...
            OffsetY = (float)Math.Abs(oshps.Min((ObjShape i) => i.Y));
            //compute desired ratio
            double ratioX = (PicSizeX - InnerOffsetXL - InnerOffsetXR) / CSLength;
            // The int margin difference divided by the float width is done in floating point. With
            // the current sizes only 18 px of height is available.
            double ratioY = (PicSizeY - InnerOffsetYB - InnerOffsetYT) / CSWidth;
            //pick smaller of these ratios
            if (ratioX < ratioY) { ratio = (float)ratioX; } else { ratio = (float)ratioY; }
        }

        /// <summary>
        /// Rounds the mapped coordinates to whole pixels, so nearby vertices can coincide; the
        /// outline loop relies on this to skip duplicates.
        /// </summary>
        private Point ComputePoint(double x, double y)
        {
            int x2 = Convert.ToInt32(ComputeX(x));
            int y2 = Convert.ToInt32(ComputeY(y));
            return new Point(x2, y2);
        }
        /// <summary>
        /// X needs no flip: model X grows to the right from the left margin.
        /// </summary>
        private float ComputeX(double x)
        {
            return (float)(InnerOffsetXL + x * ratio);
        }
        /// <summary>
        /// Flips Y, because bitmap rows grow downward, and stretches small scales vertically.
        /// Example: ratio 0.225 gives dRatio 1.2; Y = -OffsetY maps to row 113 − 45 = 68.
        /// </summary>
        private float ComputeY(double y)
        {
            double dRatio = 1.0;
            if (ratio < 0.15) { dRatio = 1.4; } else if (ratio < 0.2) { dRatio = 1.25; } else if (ratio < 0.25) { dRatio = 1.2; } else if (ratio < 0.3) { dRatio = 1.1; }
            return (float)(PicSizeY - InnerOffsetYB - ((y + OffsetY) * ratio * dRatio));
        }

        /// <summary>
        /// Places the angle label 33 px from the vertex on the bisector. That bisector is the
        /// direction toward the previous vertex plus half the sweep, with negative results wrapped
        /// by +360.
        /// </summary>
        private void DrawAngleText(Graphics gr, Point vertex, Point previous, double sweepAngle)
        {
            double a;
            Vector2d P = new Vector2d(previous.X - vertex.X, previous.Y - vertex.Y);
            if (P.Lenght > 0.0)
            {
                // Example: a direction of 30° and a sweep of 120° put the label at 90°. The text
                // is also rotated by this same angle.
                a = (float)(P.AngleTo(new Vector2d(1.0f, 0.0f)) * 180.0 / Math.PI) + 0.5 * sweepAngle;
                if (a < 0.0) { a = a + 360.0; }
                double r = 33.0;
                double x = vertex.X + r * Math.Cos(a * Math.PI / 180.0);
                double y = vertex.Y + r * Math.Sin(a * Math.PI / 180.0);
                // Short red tick marking the label anchor.
                gr.DrawLine(new System.Drawing.Pen(Color.Red, 2.0f), new Point((int)x, (int)y), new Point((int)x + 3, (int)y));
                GraphicTools.DrawAlignText(gr, BomFonts.Instance.ExtraSmall,
                    String.Format(BomTimberDrawing.ANGLEFORMAT, sweepAngle),
                    new Point((int)x, (int)y), a, GraphicTools.AlignText.MiddleCenter, false, true);
            }
        }

        /// <summary>
        /// Measures the text on a 10×10 scratch bitmap first, because the measurement needs a
        /// Graphics object. The result is truncated to int pixels for the final bitmap.
        /// </summary>
        private Bitmap DrawText(String text, int rotation, Font f)
        {
            Bitmap areaBmp = new Bitmap(10, 10);
            Graphics grTest = Graphics.FromImage(areaBmp);
            int txtWidth = (int)grTest.MeasureString(text, f).Width;
            int txtHeight = (int)grTest.MeasureString(text, f).Height;
            areaBmp = new Bitmap(txtWidth, txtHeight);
            grTest = Graphics.FromImage(areaBmp);
            grTest.SmoothingMode = SmoothingMode.HighQuality;
            grTest.TextRenderingHint = TextRenderingHint.AntiAlias;
            grTest.FillRectangle(new SolidBrush(Color.OrangeRed), 0, 0, txtWidth, txtHeight);
            System.Drawing.SizeF Size = grTest.MeasureString(text, f);
            // Nonzero rotation turns the text about the bitmap centre, but the bitmap keeps its
            // unrotated size.
            if (rotation != 0)
            {
                grTest.TranslateTransform(areaBmp.Width / 2, areaBmp.Height / 2);
                grTest.RotateTransform(rotation);
                grTest.DrawString(text, f, new SolidBrush(Color.Black), -Size.Width / 2, -Size.Height / 2, StringFormat.GenericDefault);
            }
            else
            {
                grTest.DrawString(text, f, new SolidBrush(Color.Black), 0.0f, 0.0f, StringFormat.GenericDefault);
            }
            // Green tick at the origin and a border rectangle outline the bitmap on top of the
            // orange-red fill.
            grTest.DrawLine(new System.Drawing.Pen(Color.Green, 2.0f), new Point(0, 0), new Point(3, 0));
            grTest.DrawRectangle(new System.Drawing.Pen(Color.DarkOliveGreen), 0, 0, areaBmp.Width - 1, areaBmp.Height - 1);
            grTest.ResetTransform();
            grTest.Flush();
            return areaBmp;
        }

        /// <summary>
        /// 16×16 filled arrowhead pointing right at 0, up at 90, left at 180 and down at 270. Any
        /// other value returns an empty bitmap.
        /// </summary>
        private Bitmap DrawTriangle(int rotation)
        {
            Bitmap bmp = new Bitmap(16, 16);
            Graphics gr = Graphics.FromImage(bmp);
            switch (rotation)
            {
                case 0:
                    gr.FillPolygon(new SolidBrush(Color.Black),
                        new Point[] { new Point(0, 3), new Point(0, 13), new Point(16, 8) });
                    break;
                case 90:
                    gr.FillPolygon(new SolidBrush(Color.Black),
                        new Point[] { new Point(3, 16), new Point(8, 0), new Point(13, 16) });
                    break;
                case 180:
                    gr.FillPolygon(new SolidBrush(Color.Black),
                        new Point[] { new Point(0, 8), new Point(16, 3), new Point(16, 13) });
                    break;
                case 270:
                    gr.FillPolygon(new SolidBrush(Color.Black),
                        new Point[] { new Point(3, 0), new Point(8, 16), new Point(13, 0) });
                    break;
            }
            gr.Flush();
            return bmp;
        }

        /// <summary>
        /// Arc inside a 40×40 box on a 42×42 bitmap, leaving room for the 1 px pen.
        /// </summary>
        private Bitmap DrawArc(float startAngle, float sweepAngle)
        {
            Bitmap bmp = new Bitmap(42, 42);
            Graphics gr = Graphics.FromImage(bmp);
            Rectangle rct = new Rectangle(0, 0, 40, 40);
            gr.DrawArc(new System.Drawing.Pen(Color.Black, 1.0f), rct, startAngle, sweepAngle);
            gr.Flush();
            return bmp;
        }
        /// <summary>
        /// The start angle is the direction from vertex to previous, in degrees, as given by
        /// AngleTo against the unit X vector. The 21×21 bitmap is meant to be drawn at vertex −10
        /// so the arc centres on the vertex.
        /// </summary>
        private Bitmap DrawArc(Point vertex, Point previous, double sweepAngle)
        {
            Vector2d P = new Vector2d(previous.X - vertex.X, previous.Y - vertex.Y);
            double a = (float)(P.AngleTo(new Vector2d(1.0f, 0.0f)) * 180.0 / Math.PI);
            Bitmap bmp = new Bitmap(21, 21);
            Graphics gr = Graphics.FromImage(bmp);
            Rectangle rct = new Rectangle(0, 0, 20, 20);
            gr.DrawArc(new System.Drawing.Pen(Color.Black, 1.0f), rct, (float)a, (float)sweepAngle);
            gr.Flush();
            return bmp;
        }

        /// <summary>
        /// Turn angle in degrees between edge F→C and the following edge C→N, as returned by
        /// Vector2d.AngleTo.
        /// </summary>
        private double ComputeAngle(Point F, Point C, Point N)
        {
            Vector2d v2 = new Vector2d(C.X - F.X, C.Y - F.Y);
            Vector2d v3 = new Vector2d(N.X - C.X, N.Y - C.Y);
            return v2.AngleTo(v3) * 180.0 / Math.PI;
        }
    }
}
