/*
 * Builds 400×112 top-view and side-view images of a timber piece. Each one places a centre image
 * stamped with the width text and then overlays left and right end images chosen from embedded
 * resources. The resource name is built from the end's type codes, and then the TopEnd or SideEnd
 * object draws its own text onto the result. The static format strings are also used by the plate
 * drawing for length and angle labels.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace FENDATIX.WOOD.qBOM.BomDrawing
{
  public class BomTimberDrawing
  {
    /// <summary>
    /// "{0:0°}" and "{0:0}" round to whole numbers, so 45.6 becomes "46°" or "46".
    /// </summary>
    public static string ANGLEFORMAT = "{0:0°}";
    public static string LENGHTFORMAT = "{0:0}";
    public BomTimberDrawing()
    {
    }

    /// <summary>
    /// The centre is drawn first, so the 200 px end images placed at x 20 and 300 overlap it and
    /// lie on top. The smoothing settings come after the images, so they affect only the text the
    /// ends insert.
    /// </summary>
    public Bitmap GetTopView(TopEnd tl,TopEnd tr, string width)
    {
      Bitmap bm = new Bitmap(400, 112);
      Graphics gr = Graphics.FromImage(bm);
      gr.FillRectangle(new SolidBrush(Color.White), 0, 0, 400, 112);
      gr.DrawImage(GetTopViewCenter(width), new Point(100, 0));
      gr.DrawImage(GetTopViewLeft(tl.Type, tl.SideType), new Point(20, 0));
      gr.DrawImage(GetTopViewRight(tr.Type, tr.SideType), new Point(300, 0));
      gr.SmoothingMode = SmoothingMode.HighQuality;
      gr.TextRenderingHint = TextRenderingHint.AntiAlias;
      tl.InsertTextLeft(gr);
      tr.InsertTextRight(gr);
      gr.Flush();
      return bm;
    }

    public Bitmap GetTopView(TopEnd tl, TopEnd tr, double width)
    {
      return GetTopView(tl, tr, string.Format(LENGHTFORMAT,width));
    }

    public Bitmap GetSideView(SideEnd sl, SideEnd sr, string width)
    {
      Bitmap bm = new Bitmap(400, 112);
      Graphics gr = Graphics.FromImage(bm);
      gr.FillRectangle(new SolidBrush(Color.White), 0, 0, 400, 112);
      gr.DrawImage(GetSideViewCenter(width), new Point(100, 0));
      gr.DrawImage(GetSideViewLeft(sl.Type, sl.TopType), new Point(20, 0));
      gr.DrawImage(GetSideViewRight(sr.Type, sr.TopType), new Point(300, 0));
      gr.SmoothingMode = SmoothingMode.HighQuality;
      gr.TextContrast = 10;
      gr.TextRenderingHint = TextRenderingHint.AntiAlias;
      sl.InsertTextLeft(gr);
      sr.InsertTextRight(gr);
      gr.Flush();
      return bm;
    }

    public Bitmap GetSideView(SideEnd sl, SideEnd sr, double width)
    {
      return GetSideView(sl, sr, string.Format(LENGHTFORMAT,width));
    }

    /// <summary>
    /// The combined name is used only when both codes are "2" or "-2". Example: si "-2", ti "2"
    /// gives "sv-22_L", which GetResImage turns into "sv_22_L"; otherwise the name is "sv"+si+"_L".
    /// </summary>
    private Bitmap GetSideViewLeft(string si, string ti)
    {
      Bitmap bm = new Bitmap(80, 112);

      if (ti == "2" || ti == "-2")
      {
        if (si == "2" || si == "-2")
          bm = GetResImage("sv" + si + ti + "_L");
        else
          bm = GetResImage("sv" + si + "_L");
      }
      else
      {
        bm = GetResImage("sv" + si + "_L");
      }

      return bm;
    }

    private Bitmap GetSideViewRight(string si, string ti)
    {
      Bitmap bm = new Bitmap(80, 112);

      if (ti == "2" || ti == "-2")
      {
        if (si == "2" || si == "-2")
          bm = GetResImage("sv" + si + ti + "_R");
        else
          bm = GetResImage("sv" + si + "_R");
      }
      else
      {
        bm = GetResImage("sv" + si + "_R");
      }
      return bm;
    }

    /// <summary>
    /// The resource is copied onto a fresh 200×112 canvas, and the width is written at (90, 45) in
    /// the 18 px font.
    /// </summary>
    private Bitmap GetSideViewCenter(string width)
    {
      Bitmap bm = new Bitmap(200, 112);
      bm = GetResImage("sv_center");
      Bitmap bm1 = new Bitmap(200, 112);
      Graphics gr = Graphics.FromImage(bm1);
      gr.DrawImage(bm, 0, 0);
      gr.SmoothingMode = SmoothingMode.HighQuality;
      gr.TextRenderingHint = TextRenderingHint.AntiAlias;
      gr.DrawString(width, BomFonts.Instance.Big, new SolidBrush(Color.Black), 90, 45, StringFormat.GenericDefault);
      gr.Flush();
      return bm1;
    }

    /// <summary>
    /// This works like the side-view selection, but here the first code comes first in the name
    /// ("tv"+ti+si+"_L"). The image is then copied onto a fresh 200×112 bitmap.
    /// </summary>
    private Bitmap GetTopViewLeft(string ti, string si)
    {
      Bitmap bm = new Bitmap(200, 112);

      if (ti == "2" || ti == "-2")
      {
        if (si == "2" || si == "-2")
          bm = GetResImage("tv" + ti + si + "_L");
        else
          bm = GetResImage("tv" + ti + "_L");
      }
      else
      {
        bm = GetResImage("tv" + ti + "_L");
      }

      Bitmap bm1 = new Bitmap(200, 112);
      Graphics gr = Graphics.FromImage(bm1);
      gr.DrawImage(bm, 0, 0);
      gr.SmoothingMode = SmoothingMode.HighQuality;
      gr.TextRenderingHint = TextRenderingHint.AntiAlias;
      gr.Flush();
      return bm1;
    }

    private Bitmap GetTopViewRight(string ti, string si)
    {
      Bitmap bm = new Bitmap(200, 112);

        if (ti == "2" || ti=="-2")
      {
        if (si=="2" || si == "-2")
          bm = GetResImage("tv"+ti+ si + "_R");
        else
          bm = GetResImage("tv" + ti + "_R");
      }
      else
      {
        bm = GetResImage("tv" + ti + "_R");
      }

      Bitmap bm1 = new Bitmap(200, 112);
      Graphics gr = Graphics.FromImage(bm1);
      gr.DrawImage(bm, 0, 0);
      gr.SmoothingMode = SmoothingMode.HighQuality;
      gr.TextRenderingHint = TextRenderingHint.AntiAlias;
      gr.Flush();
      return bm1;
    }

    private Bitmap GetTopViewCenter(string width)
    {
      Bitmap bm = new Bitmap(200, 112);
      bm = GetResImage("tv_center");
      Bitmap bm1 = new Bitmap(200, 112);
      Graphics gr = Graphics.FromImage(bm1);
      gr.DrawImage(bm, 0, 0);
      gr.SmoothingMode = SmoothingMode.HighQuality;
      gr.TextRenderingHint = TextRenderingHint.AntiAlias;
      gr.DrawString(width , BomFonts.Instance.Big, new SolidBrush(Color.Black), 90, 45, StringFormat.GenericDefault);
      gr.Flush();
      return bm1;
    }

    /// <summary>
    /// Hyphens become underscores before the lookup. A missing resource (null) or any non-image
    /// object yields a blank 200×112 bitmap, so callers always get an image.
    /// </summary>
    private Bitmap GetResImage(string name)
    {
      name = name.Replace("-", "_");

      object o = FENDATIX.WOOD.qBom.BomDrawing.Properties.Resources.ResourceManager.GetObject(name);

      if (o is Image)
        return (Bitmap)o;
      else
        return new Bitmap(200, 112);
    }
  }
}
