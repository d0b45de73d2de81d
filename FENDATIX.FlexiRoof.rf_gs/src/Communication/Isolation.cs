/*
 * Holds one insulation layer's thickness, density and material name for the setup's property grid.
 */
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// An insulation layer.
    /// </summary>
    public class Isolation : IIsolation
    {
        public double thickness { get; set; }
        public double density { get; set; }
        public string material { get; set; }
    }
}
