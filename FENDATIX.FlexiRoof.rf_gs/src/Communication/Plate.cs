/*
 * Holds one board layer's thickness, material and code for the setup's property grid.
 */
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// A board layer.
    /// </summary>
    public class Plate : IPlate
    {
        public double thickness { get; set; }
        public string material { get; set; }
        public string code { get; set; }
    }
}
