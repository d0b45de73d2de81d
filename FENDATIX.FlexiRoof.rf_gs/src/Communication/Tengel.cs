using System.ComponentModel;

namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// The tengel with its own section and its timber.
    /// </summary>
    public class Tengel : ITengel
    {
        public int use { get; set; }
        public string material { get; set; }
        public string code { get; set; }
        public double B { get; set; }
        public double H { get; set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ITimber timber { get; set; } = new Timber();
    }
}
