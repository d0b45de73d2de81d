using System.Drawing;
using System.Resources;

namespace FENDATIX.Wood.WH_WOOD_973.Properties
{
    /// <summary>
    /// The pictures of the delivery table: a roof and a wall, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("FENDATIX.Wood.WH_WOOD_973.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static Bitmap roof { get { return (Bitmap)ResourceManager.GetObject("roof"); } }

        internal static Bitmap wall { get { return (Bitmap)ResourceManager.GetObject("wall"); } }
    }
}
