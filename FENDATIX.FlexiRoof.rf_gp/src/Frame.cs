using System.ComponentModel;

namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    /// <summary>
    /// The panel's frame: its corner joints and its timber.
    /// </summary>
    public class Frame : IFrame
    {
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IConstruction construction { get; set; } = new Construction();

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ITimber timber { get; } = new Timber();
    }
}
