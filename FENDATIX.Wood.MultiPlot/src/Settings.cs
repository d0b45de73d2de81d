/*
 * Holds plot options as settable properties: device, media name, plot style, copy count and an
 * edge-hiding flag.
 */
namespace FENDATIX.Wood.MultiPlot
{
    internal class Settings
    {
        public string Device
        {
            get;
            set;
        }
        public string MediaName
        {
            get;
            set;
        }

        public string PlotStyle
        {
            get;
            set;
        }

        public int Copies
        {
            get;
            set;
        }

        public bool HideEdges
        {
            get;
            set;
        }       
    }
}
