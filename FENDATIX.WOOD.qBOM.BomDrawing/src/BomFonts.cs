/*
 * Holds one lazily created, shared set of Arial fonts, sized in pixels, that the drawing classes
 * use for dimension and label text.
 */
using System.Drawing;

namespace FENDATIX.WOOD.qBOM.BomDrawing
{
  public class BomFonts
  {
    private static BomFonts instance;
    public static BomFonts Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new BomFonts();
        }
        return instance;
      }
    }

    /// <summary>
    /// Sizes are in pixels (GraphicsUnit.Pixel), so text size stays fixed on the bitmaps whatever
    /// the screen DPI.
    /// </summary>
    private BomFonts()
    {
      Big = new Font("Arial", 18, FontStyle.Regular, GraphicsUnit.Pixel);
      Small = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
      Big24 = new Font("Arial", 24, FontStyle.Regular, GraphicsUnit.Pixel);
      ExtraSmall = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Pixel);
    }

    public Font Big;
    public Font Small;
    public Font Big24;
    public Font ExtraSmall;
  }
}
