/*
 * Renders a plate as a 717×377 bitmap. It draws the outline polygon, marks every corner whose
 * angle is not 90, and adds round and polygonal holes, the overall length and width dimensions and
 * ordinate labels along the sides. GetPlateImage first calls ComputeRatio, which stores the
 * plate's length, width, vertical offset and scale in fields. Every later ComputePoint, ComputeX
 * and ComputeY call reads those fields to map plate units to pixels, with plate Y pointing up.
 * Small helper bitmaps for arcs and arrowheads are built on their own and stamped onto the main
 * Graphics, which is disposed before the bitmap is returned.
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
  public class BomPlateDrawing
  {
    private int PicSizeX = 717;
    private int PicSizeY = 377;

    private int OuterOffsetXL;
    private int OuterOffsetYT = 20;
    private int OuterOffsetYB;
    private int OuterOffsetXR = 10;

    /// <summary>
    /// Margins in pixels between the bitmap edge and the plate drawing; the top and right ones
    /// leave room for the length and width dimension lines.
    /// </summary>
    private int InnerOffsetXL = 45;
    private int InnerOffsetYT = 70;
    private int InnerOffsetXR = 75;
    private int InnerOffsetYB = 45;
 
    /// <summary>
    /// These three fields and ratio are overwritten by ComputeRatio on each GetPlateImage call.
    /// </summary>
    private float PlateLength;
    private float PlateWidth;
    private float OffsetY;

    /// <summary>
    /// Ordinate dimension layout in pixels: the gap from the plate edge, the tick length, the
    /// slanted leader length and the minimum spacing between neighbouring labels.
    /// </summary>
    private int OrdLineOffset = 4;
    private int OrdLineLen = 4;
    private int OrdLeadLen = 8;
    private int OrdStep = 12;

    /// <summary>
    /// Pixels per plate unit, as chosen by ComputeRatio.
    /// </summary>
    private float ratio;

    public BomPlateDrawing()
    {
    }

    public Bitmap GetPlateImage(Plate plate)
    {
      Bitmap bm = new Bitmap(PicSizeX, PicSizeY);

      Graphics g = Graphics.FromImage(bm);

      g.SmoothingMode = SmoothingMode.HighSpeed;
      g.TextContrast = 0;
      g.TextRenderingHint = TextRenderingHint.SystemDefault;

      // Must run before any ComputePoint, ComputeX or ComputeY call, because those read ratio and
      // OffsetY.
      ComputeRatio(plate);
      

      Point pstart = new Point();
      Point pstartEnd = new Point();
      Point pend = new Point();

      bool first = true;

      // The outline is walked in list order: the first point is kept so the polygon can be closed
      // after the loop, and each later point draws an edge from the previous one.
      foreach (ObjShape s in plate.Shape)
      {
        if (first)
        {
          pstart = ComputePoint(s.X, s.Y);
          pstartEnd = pstart;
          first = false;
        }
        else
        {
          pend = ComputePoint(s.X, s.Y);
          g.DrawLine(new Pen(Color.Black, 2), pstart, pend);

          Vector2d d = new Vector2d((float)(pend.X - pstart.X), (float)(pend.Y - pstart.Y));

          // A corner arc and its label are drawn only for non-right angles and non-zero edges. The
          // 32×32 arc bitmap is placed 15 px up and left of the vertex, so its 30 px circle is
          // centred on the corner.
          if (s.Angle != 90 && d.Lenght > 0)
          {
            g.DrawImage(DrawArc(pend, pstart, Convert.ToSingle(s.Angle)), pend.X - 15, pend.Y - 15);
            DrawAngleText(g, pend, pstart, s.Angle);
          }
          pstart = pend;

        }
      }

      // This closing edge runs from the last point back to the first, and the first point's angle
      // is marked here. An empty Shape list never gets this far, because Min in ComputeRatio
      // throws on an empty sequence.
      g.DrawLine(new Pen(Color.Black, 2), pstart, pstartEnd);

      Vector2d dd = new Vector2d((float)(pstartEnd.X - pstart.X), (float)(pstartEnd.Y - pstart.Y));

      if (plate.Shape[0].Angle != 90 && dd.Lenght > 0)
      {
        g.DrawImage(DrawArc(pstartEnd, pstart, (float)plate.Shape[0].Angle), pstartEnd.X - 15, pstartEnd.Y - 15);
        DrawAngleText(g, pstartEnd, pstart, plate.Shape[0].Angle);
      }

      if (plate.Holes != null)
      {
        foreach (PlateHole hole in plate.Holes.Where(p => p.Radius > 0))
        {
          // Plate Y is flipped, so (X−r, Y−r) maps to the circle's lower-left corner in pixels.
          // The negative height −2r makes the ellipse extend upward from there, and the centre is
          // at (pc.X+r, pc.Y−r).
          Point pc = ComputePoint(hole.X - hole.Radius, hole.Y - hole.Radius);
          int r = Convert.ToInt32(hole.Radius * ratio);
          g.DrawEllipse(new Pen(Color.Black, 2), pc.X, pc.Y, r + r, -r - r);
          // These two 10 px lines draw a crosshair at the hole centre, and the label to the right
          // shows the diameter (2×Radius).
          g.DrawLine(new Pen(Color.Black, 1), pc.X+r-5, pc.Y-r, pc.X + r + 5, pc.Y - r);
          g.DrawLine(new Pen(Color.Black, 1), pc.X + r, pc.Y - r - 5, pc.X + r, pc.Y - r + 5);
          g.DrawAlignText(BomFonts.Instance.Small, "ø" + string.Format(BomTimberDrawing.LENGHTFORMAT, hole.Radius + hole.Radius), new Point(pc.X + r + r + 5, pc.Y - r), 0, GraphicTools.AlignText.Left, false, true);
        } 

        Point pstart_m = new Point();
        Point pstartEnd_m = new Point();
        int nstart = -1;

        // Holes with zero radius are polygon contours: points are grouped by HoleN and ordered by
        // HoleOrder, and each contour must start with HoleOrder 1.
        foreach (PlateHole hole in plate.Holes.Where(p => p.Radius == 0).OrderBy(p => p.HoleN).ThenBy(p => p.HoleOrder))
        {
          // A HoleOrder 1 point starts a new contour. nstart keeps only the first HoleN, so every
          // later contour start closes the previous contour back to its first point before moving
          // on.
          if (hole.HoleOrder == 1)
          {
            if (nstart == -1)
              nstart = hole.HoleN;
            if (nstart != hole.HoleN)
              g.DrawLine(new Pen(Color.Black, 2), pstart_m, pstartEnd_m);
            pstart_m = ComputePoint(hole.X, hole.Y);
            pstartEnd_m = pstart_m;
          }
          else
          {
            Point p = ComputePoint(hole.X, hole.Y);
            g.DrawLine(new Pen(Color.Black, 2), pstart_m, p);
            pstart_m = p;
          }
        }
        // This closes the last contour, which the loop never closes itself.
        g.DrawLine(new Pen(Color.Black, 2), pstart_m, pstartEnd_m);
      }

      // The length dimension runs along the top at y = OuterOffsetYT. The arrowhead bitmaps are
      // shifted 8 px up so their tips (at y 8 within 16) sit on the line.
      g.DrawLine(new Pen(Color.Black, 1), (float)InnerOffsetXL, (float)OuterOffsetYT, ComputeX(PlateLength), (float)OuterOffsetYT);
      g.DrawImage(DrawTriangle(180), InnerOffsetXL, OuterOffsetYT-8);
      g.DrawImage(DrawTriangle(0), ComputeX(PlateLength) - 15, OuterOffsetYT-8);
      g.DrawAlignText(BomFonts.Instance.Small, string.Format(BomTimberDrawing.LENGHTFORMAT, PlateLength), new Point((int)(InnerOffsetXL + PlateLength * ratio * 0.5), OuterOffsetYT - 1), 0, GraphicTools.AlignText.Center);


      //Vertical line
      float XV = ComputeX(PlateLength) + InnerOffsetXR - OuterOffsetXR;

      g.DrawLine(new Pen(Color.Black, 1), XV, ComputeY(0), XV, ComputeY(PlateWidth));
      // The 270 arrow points down and is drawn 15 px above the bottom edge so its tip touches it.
      // The 90 arrow points up from the top edge.
      g.DrawImage(DrawTriangle(270), XV - 8, ComputeY(0) - 15);
      g.DrawImage(DrawTriangle(90), XV - 8, ComputeY(PlateWidth));

      g.DrawAlignText(BomFonts.Instance.Small, string.Format(BomTimberDrawing.LENGHTFORMAT, PlateWidth), new Point((int)(XV - 1), (int)(PicSizeY - InnerOffsetYT - (PlateWidth + OffsetY) * ratio * 0.5)), 270, GraphicTools.AlignText.Center);
      
      // yprev and xprev2 hold the last label's x for the Left and Top sides. yprev1 holds the last
      // label's y and is shared by the Right and Bottom cases, so labels from those two sides are
      // spaced against each other.
      float x; float y; float yprev = 0; float yprev1 = 0; float xprev2 = 0;

      foreach (var od in plate.OrdDims)
      {
        switch (od.Side)
        {
          // Left ordinates are measured along the length and ticked downward from the bottom edge,
          // with labels rotated 270°.
          case ObjDim.ObjDimSide.Left:
            x = ComputeX(od.Value);
            y = ComputeY(0);

            // Any x closer than OrdStep past the last label, or to its left, pushes the label 12
            // px right of that label. Example: x = 100, 105, 130 gives labels at 100, 112, 130.
            if ((x - yprev) < OrdStep)
              yprev+= OrdStep;
            else
              yprev = x;


            g.DrawLine(new Pen(Color.Black, 1), x, y + OrdLineOffset, x, y + OrdLineOffset + OrdLineLen);
            g.DrawLine(new Pen(Color.Black, 1), x, y + OrdLineOffset + OrdLineLen, yprev, y + OrdLineOffset + OrdLineLen + OrdLeadLen);
            g.DrawAlignText(BomFonts.Instance.ExtraSmall, string.Format(BomTimberDrawing.LENGHTFORMAT, od.Value), 
              new Point((int)yprev, (int)y + OrdLineOffset + OrdLineLen + OrdLeadLen + 2), 270, GraphicTools.AlignText.MiddleRight);

            break;
          // Right ordinates are measured up the width and ticked rightward from the right edge. A
          // label within 12 px of the previous one moves 12 px up (pixel y − 12).
          case ObjDim.ObjDimSide.Right:

            x = ComputeX(PlateLength);
            y = ComputeY(od.Value);

            if (Math.Abs(y-yprev1) < OrdStep)
              yprev1-= OrdStep;
            else
              yprev1 = y;

            g.DrawLine(new Pen(Color.Black, 1), x + OrdLineOffset, y, x + OrdLineOffset + OrdLineLen, y);
            g.DrawLine(new Pen(Color.Black, 1), x + OrdLineOffset + OrdLineLen, y, x + OrdLineOffset + OrdLineLen + OrdLeadLen, yprev1);
            g.DrawAlignText(BomFonts.Instance.ExtraSmall, string.Format(BomTimberDrawing.LENGHTFORMAT, od.Value), 
              new Point((int)x + OrdLineOffset + OrdLineLen + OrdLeadLen + 2, (int)yprev1), 0, GraphicTools.AlignText.MiddleLeft);
            
            break;
          // Top ordinates mirror the Left case on the top edge, with ticks going upward and the
          // same 12 px push-right spacing.
          case ObjDim.ObjDimSide.Top:

            x = ComputeX(od.Value);
            y = ComputeY(PlateWidth);

            if ((x - xprev2) < 12)
              xprev2 += 12;
            else
              xprev2 = x;
            

            g.DrawLine(new Pen(Color.Black, 1), x, y - OrdLineOffset, x, y - OrdLineOffset - OrdLineLen);
            g.DrawLine(new Pen(Color.Black, 1), x, y - OrdLineOffset - OrdLineLen, xprev2, y - OrdLineOffset - OrdLineLen- OrdLeadLen);
            g.DrawAlignText(BomFonts.Instance.ExtraSmall, string.Format(BomTimberDrawing.LENGHTFORMAT, od.Value), 
              new Point((int)xprev2, (int)y- OrdLineOffset- OrdLineLen- OrdLeadLen - 2), 270, GraphicTools.AlignText.MiddleLeft);
            
            break;
          // This case ticks leftward from the plate's left edge (x of 0) at height od.Value, with
          // the same 12 px upward spacing as the Right case.
          case ObjDim.ObjDimSide.Bottom:
            
            x = ComputeX(0);
            y = ComputeY(od.Value);

            if (Math.Abs(y - yprev1) < OrdStep)
              yprev1 -= OrdStep;
            else
              yprev1 = y;
            

            g.DrawLine(new Pen(Color.Black, 1), x - OrdLineOffset, y, x - OrdLineOffset - OrdLineLen, y);
            g.DrawLine(new Pen(Color.Black, 1), x - OrdLineOffset - OrdLineLen, y, x - OrdLineOffset - OrdLineLen - OrdLeadLen, yprev1);

            g.DrawAlignText(BomFonts.Instance.ExtraSmall, string.Format(BomTimberDrawing.LENGHTFORMAT, od.Value),
              new Point((int)x - OrdLineOffset - OrdLineLen - OrdLeadLen+2, (int)yprev1), 0, GraphicTools.AlignText.MiddleRight);
            

            break;
        }
      }


      g.Flush();
      g.Dispose();

      return bm;
    }

    /// <summary>
    /// Stores into each point's Angle the turn between its incoming and outgoing edge, wrapping
    /// around at both ends. Nothing is set when there are two points or fewer.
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
              ComputePoint(shape[i + 1].X, shape[i + 1].Y));
          }
          else if (i == shape.Count - 1)
          {
            shape[i].Angle = ComputeAngle(
              ComputePoint(shape[i - 1].X, shape[i - 1].Y),
              ComputePoint(shape[i].X, shape[i].Y),
              ComputePoint(shape[0].X, shape[0].Y));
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
    /// The smaller of the two axis scales is used, so the whole plate fits inside the inner
    /// margins. Example: a 2000×300 plate gives ratioX 597/2000 = 0.2985 and ratioY 262/300 ≈
    /// 0.873, so ratio is 0.2985. A zero width makes ratioY infinite, so ratioX is chosen.
    /// </summary>
    private void ComputeRatio(Plate plt)
    {
      PlateLength = (float)((WObject)plt).Length;
      PlateWidth = (float)((WObject)plt).H;

      // Adding |min Y| to every Y shifts the outline. For example, with a minimum Y of −50, that
      // point lands on the baseline 45 px above the bitmap bottom.
      OffsetY = Math.Abs((float)plt.Shape.Min(i => i.Y));

      double ratioX = (PicSizeX - InnerOffsetXL-InnerOffsetXR) / PlateLength;
      double ratioY = (PicSizeY - InnerOffsetYB - InnerOffsetYT) / PlateWidth;


      if (ratioX < ratioY)
        ratio = (float)ratioX;
      else
        ratio = (float)ratioY;
    }

    private Point ComputePoint(double x,double y)
    {
      int xx = Convert.ToInt32(ComputeX(x));
      int yy= Convert.ToInt32(ComputeY(y));
      return new Point(xx, yy);
    }

    private float ComputeX(double x)
    {
      return (float)(InnerOffsetXL+ x * ratio);
    }

    private float ComputeY(double y)
    {
      // Pixel Y grows downward, so plate Y is subtracted from the bottom baseline (PicSizeY −
      // InnerOffsetYB = 332) to make it point up.
      return (float)(PicSizeY-InnerOffsetYB-(y+OffsetY)*ratio);
    }

    /// <summary>
    /// Places the angle label 33 px from the vertex. The direction is the edge toward the previous
    /// point, turned by half the sweep, and a negative result is wrapped by adding 360. A short red
    /// mark is drawn there and the text is rotated to the same angle.
    /// </summary>
    private void DrawAngleText(Graphics gr, Point vertex, Point previous, double sweepAngle)
    {
      Vector2d vec = new Vector2d((float)(previous.X-vertex.X), (float)(previous.Y-vertex.Y));

      double angle = (float)(vec.AngleTo(new Vector2d(1, 0)) * 180 / Math.PI) + 0.5*sweepAngle;
      if (angle < 0) 
        angle = angle + 360;

      double x = vertex.X+33 * Math.Cos(angle * Math.PI / 180);
      double y = vertex.Y + 33 * Math.Sin(angle * Math.PI / 180);

      gr.DrawLine(new Pen(Color.Red, 2), new Point((int)x, (int)y), new Point((int)x + 3, (int)y));

      gr.DrawAlignText(BomFonts.Instance.ExtraSmall, string.Format(BomTimberDrawing.ANGLEFORMAT, sweepAngle), 
        new Point((int)x , (int)y ), angle, GraphicTools.AlignText.MiddleCenter);
    }

    /// <summary>
    /// Measures the text on a throwaway 10×10 bitmap to size the real one. It then draws the text
    /// on an orange-red background, rotated about the centre when rotation is non-zero, with a
    /// green corner mark and a border.
    /// </summary>
    private Bitmap DrawText(string text, int rotation, Font f)
    {
      Bitmap bm = new Bitmap(10, 10);
      Graphics gr = Graphics.FromImage(bm);

      int sizeX = (int)gr.MeasureString(text, f).Width;
      int sizeY = (int)gr.MeasureString(text, f).Height;

      bm = new Bitmap(sizeX, sizeY);
      gr = Graphics.FromImage(bm);

      gr.SmoothingMode = SmoothingMode.HighQuality;
      gr.TextRenderingHint = TextRenderingHint.AntiAlias;

      gr.FillRectangle(new SolidBrush(Color.OrangeRed), 0, 0, sizeX, sizeY);
      
      SizeF strSize = gr.MeasureString(text, f);

      if (rotation != 0)
      {
        gr.TranslateTransform(bm.Width / 2, bm.Height / 2);
        gr.RotateTransform(rotation);
        gr.DrawString(text, f, new SolidBrush(Color.Black), (-strSize.Width / 2), -(strSize.Height / 2), StringFormat.GenericDefault);
      }
      else
        gr.DrawString(text, f, new SolidBrush(Color.Black), 0, 0, StringFormat.GenericDefault);

      gr.DrawLine(new Pen(Color.Green, 2), new Point(0, 0), new Point(3, 0));
      gr.DrawRectangle(new Pen(Color.DarkOliveGreen), 0, 0, bm.Width - 1, bm.Height - 1);
      gr.ResetTransform();
      gr.Flush();
      return bm;
    }

    /// <summary>
    /// Returns a 16×16 filled arrowhead. 0 points right, 90 up, 180 left and 270 down; any other
    /// value gives an empty bitmap.
    /// </summary>
    private Bitmap DrawTriangle(int rotation)
    {
      Bitmap bm = new Bitmap(16, 16);
      Graphics gr = Graphics.FromImage(bm);

      switch (rotation)
      {
        case 0:
          gr.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(0, 3), new Point(0, 13), new Point(16, 8) });
          break;
        case 90:
          gr.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(3, 16), new Point(8, 0), new Point(13, 16) });
          break;
        case 180:
          gr.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(0, 8), new Point(16, 3), new Point(16, 13) });
          break;
        case 270:
          gr.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(3, 0), new Point(8, 16), new Point(13, 0) });
          break;
      }

      gr.Flush();
      return bm;
    }

    private Bitmap DrawArc(float startAngle, float sweepAngle)
    {
      Bitmap bm = new Bitmap(42, 42);
      Graphics gr = Graphics.FromImage(bm);

      Rectangle r = new Rectangle(0, 0, 40, 40);

      gr.DrawArc(new Pen(Color.Black, 1), r, startAngle, sweepAngle);

      gr.Flush();
      return bm;
    }

    /// <summary>
    /// The arc starts along the direction from the vertex to the previous point. AngleTo's result
    /// is turned into degrees by 180/π, and the arc sweeps sweepAngle degrees on a 30 px circle.
    /// </summary>
    private Bitmap DrawArc(Point vertex, Point previous, double sweepAngle)
    {
      Vector2d vec = new Vector2d((float)(previous.X - vertex.X), (float)(previous.Y - vertex.Y));
      double ang = (float)(vec.AngleTo(new Vector2d(1, 0)) * 180 / Math.PI);

      Bitmap bm = new Bitmap(32, 32);
      Graphics gr = Graphics.FromImage(bm);

      Rectangle r = new Rectangle(0, 0, 30, 30);

      gr.DrawArc(new Pen(Color.Black, 1), r, (float)ang, (float)sweepAngle);

      gr.Flush();
      return bm;
    }

    /// <summary>
    /// Returns, in degrees, the angle between the incoming edge F→C and the outgoing edge C→N, both
    /// measured in pixel space.
    /// </summary>
    private double ComputeAngle(Point F, Point C, Point N)
    {
      Vector2d fc = new Vector2d((float)(C.X-F.X), (float)(C.Y - F.Y));
      Vector2d cn = new Vector2d((float)(N.X - C.X), (float)(N.Y - C.Y));
      return fc.AngleTo(cn) * 180/Math.PI;
    }
  }
}
