/*
 * Draws a string on a GDI+ Graphics, placed at a point and rotated about it. The point becomes the
 * origin of a translated and rotated transform. The alignment value picks which corner, edge
 * midpoint or centre of the measured text box sits on that origin. Unless backward text is
 * allowed, angles that would read upside down are turned by 180 degrees and the alignment is
 * mirrored.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FENDATIX.WOOD.qBom.BomDrawing.Tools
{
    public static class GraphicTools
    {
        /// <summary>
        /// Left, Center and Right put the text above the point with its bottom edge on it; Middle
        /// values centre it vertically; Top values hang it below.
        /// </summary>
        public enum AlignText
        {
            Left,
            Center,
            Right,
            MiddleLeft = 10,
            MiddleCenter = 11,
            MiddleRight = 12,
            TopLeft = 20,
            TopCenter = 21,
            TopRight = 22
        }

        public static void DrawAlignText(this Graphics gr, Font f, string text, Point ip, double rotation, AlignText al = AlignText.Left, bool AllowBackward = false, bool fillback = false)
        {
            // Any transform the caller had set is discarded here and again after drawing.
            gr.ResetTransform();
            int textWidth = (int)gr.MeasureString(text, f).Width;
            int textHeight = (int)gr.MeasureString(text, f).Height;

            Point p = ip;
            Point pf = new Point();

            // Example: rotation 120 becomes 300, and 260 becomes 440, wrapped to 80. The extra
            // half turn moves the box to the other side of the point, so the alignment is swapped
            // to the opposite edge or corner.
            if (!AllowBackward && rotation >= 90 && rotation < 270)
            {
                rotation += 180;
                if (rotation > 360)
                    rotation -= 360;

                switch (al)
                {
                    case AlignText.MiddleCenter: break;
                    case AlignText.Left: al = AlignText.TopRight; break;
                    case AlignText.Center: al = AlignText.TopCenter; break;
                    case AlignText.Right: al = AlignText.TopLeft; break;
                    case AlignText.MiddleLeft: al = AlignText.MiddleRight; break;
                    case AlignText.MiddleRight: al = AlignText.MiddleLeft; break;
                    case AlignText.TopLeft: al = AlignText.Right; break;
                    case AlignText.TopCenter: al = AlignText.Center; break;
                    case AlignText.TopRight: al = AlignText.Left; break;
                }
            }

            gr.TranslateTransform(p.X, p.Y);
            gr.RotateTransform((float)rotation);
            // This hint stays set on gr after the call returns.
            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            // pf is the box's top-left corner relative to the point in the rotated frame; Center
            // with a 40 by 12 box gives (-20, -12).
            switch (al)
            {
                case AlignText.Left: pf = new Point(0, -textHeight); break;
                case AlignText.Center: pf = new Point(-textWidth / 2, -textHeight); break;
                case AlignText.Right: pf = new Point(-textWidth, -textHeight); break;
                case AlignText.MiddleLeft: pf = new Point(0, -textHeight / 2); break;
                case AlignText.MiddleCenter: pf = new Point(-textWidth / 2, -textHeight / 2); break;
                case AlignText.MiddleRight: pf = new Point(-textWidth, -textHeight / 2); break;
                case AlignText.TopLeft: pf = new Point(0, 0); break;
                case AlignText.TopCenter: pf = new Point(-textWidth / 2, 0); break;
                case AlignText.TopRight: pf = new Point(-textWidth, 0); break;
            }

            if (fillback)
                gr.FillRectangle(new SolidBrush(Color.White), pf.X, pf.Y - 1, textWidth, textHeight);

            gr.DrawString(text, f, new SolidBrush(Color.Black), pf.X, pf.Y, StringFormat.GenericDefault);
            gr.ResetTransform();

        }
    }
}
