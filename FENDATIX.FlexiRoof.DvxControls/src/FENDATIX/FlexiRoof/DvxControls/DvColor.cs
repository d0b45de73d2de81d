using System.Drawing;
using System.Linq;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.DvxControls
{
    public static class DvColor
    {
        /// <summary>
        /// Reads a colour of a drawing: "r,g,b" or "a,r,g,b" in numbers, "#rrggbb" or
        /// "#aarrggbb", or a colour name such as "White".
        /// </summary>
        public static Color Parse(string value)
        {
            string[] parts = value.Split(',');
            if (parts.Length == 3 || parts.Length == 4)
            {
                int[] v = parts.Select(p => (int)Globals.ParseFloat(p.Trim())).ToArray();
                return v.Length == 3 ? Color.FromArgb(v[0], v[1], v[2]) : Color.FromArgb(v[0], v[1], v[2], v[3]);
            }
            if (value.StartsWith("#") && value.Length == 9)
                return Color.FromArgb(int.Parse(value.Substring(1), System.Globalization.NumberStyles.HexNumber));
            return ColorTranslator.FromHtml(value);
        }
    }
}
