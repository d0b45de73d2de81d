/*
 * Loads the tip and support button pictures by name from the assembly's embedded resources. One
 * ResourceManager is created lazily on first use and reused for every later lookup, and each
 * result is cast to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace FENDATIX.Wood.WH_WOOD_110.Properties
{
    /// <summary>
    /// The pictures of the frame tip and support buttons, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("FENDATIX.Wood.WH_WOOD_110.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static Bitmap imgSupp { get { return (Bitmap)ResourceManager.GetObject("imgSupp"); } }

        internal static Bitmap imgTip { get { return (Bitmap)ResourceManager.GetObject("imgTip"); } }
    }
}
