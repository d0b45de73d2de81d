/*
 * Loads the button bitmaps by name from the assembly's embedded resources, through one
 * ResourceManager made on first use.
 */
using System.Drawing;
using System.Resources;

namespace FENDATIX.FlexiRoof.DvxControls.Properties
{
    /// <summary>
    /// The bitmaps of the edit box's buttons, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // Created on the first read and kept, so each later bitmap lookup reuses the same
            // manager.
            get { return resourceMan ?? (resourceMan = new ResourceManager("FENDATIX.FlexiRoof.DvxControls.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static Bitmap DeleteHS { get { return (Bitmap)ResourceManager.GetObject("DeleteHS"); } }

        internal static Bitmap dimSet { get { return (Bitmap)ResourceManager.GetObject("dimSet"); } }
    }
}
