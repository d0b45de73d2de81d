// Stand-in for the CAD host's colour API (the host cannot be had here).
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195,
        None = 200
    }

    public class Color
    {
        private Color(ColorMethod method, short index, System.Drawing.Color rgb) { ColorMethod = method; ColorIndex = index; Rgb = rgb; }

        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        internal System.Drawing.Color Rgb { get; }

        public static Color FromColorIndex(ColorMethod method, short index) { return new Color(method, index, System.Drawing.Color.Empty); }

        public static Color FromColor(System.Drawing.Color color) { return new Color(ColorMethod.ByColor, 256, color); }

        public override string ToString()
        {
            switch (ColorMethod)
            {
                case ColorMethod.ByLayer: return "BYLAYER";
                case ColorMethod.ByBlock: return "BYBLOCK";
                case ColorMethod.ByColor: return Rgb.R + "," + Rgb.G + "," + Rgb.B;
                default: return ColorIndex.ToString();
            }
        }
    }
}
