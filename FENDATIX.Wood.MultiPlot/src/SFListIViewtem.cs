/*
 * Holds one frame name and its count, both as settable strings.
 */
namespace FENDATIX.Wood.MultiPlot
{
    internal class SFListIViewtem
    {
        public string Frame_name
        {
            get;
            set;
        }
        public string Frame_count
        {
            get;
            set;
        }
    }
}
