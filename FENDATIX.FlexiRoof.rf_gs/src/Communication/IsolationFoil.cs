using System.ComponentModel;

namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// An insulation layer with the foils above and below it, which are the setup's foil boxes.
    /// </summary>
    public class IsolationFoil : IIsolationFoil
    {
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IIsolation isolation { get; set; } = new Isolation();
        [Browsable(false)]
        public IFoil top_foil { get; set; }
        [Browsable(false)]
        public IFoil bottom_foil { get; set; }
    }
}
