using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    /// <summary>
    /// The frame's timber; a structure of the list, so that all its members are read.
    /// </summary>
    public class Timber : ITimber, IStructureProperty
    {
        public double B { get; set; }
        public double H { get; set; }
        public double density { get; set; }
        public string code { get; set; }
        public string material { get; set; }
    }
}
