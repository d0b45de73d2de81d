/*
 * Declares tengel settings: an integer use value, material and code texts, the doubles B and H,
 * and a timber section.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface ITengel : IStructureProperty
    {
        int use { get; set; }
        string material { get; set; }
        string code { get; set; }
        double B { get; set; }
        double H { get; set; }
        ITimber timber { get; set; }
    }
}
