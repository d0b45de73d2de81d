namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// A timber section with its material, code and density.
    /// </summary>
    public class Timber : ITimber
    {
        public int use { get; set; }
        public string material { get; set; }
        public string code { get; set; }
        public double B { get; set; }
        public double H { get; set; }
        public double density { get; set; }
    }
}
