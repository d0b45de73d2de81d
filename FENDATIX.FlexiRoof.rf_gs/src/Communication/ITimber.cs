/*
 * Declares a timber section's use value, material, code, B, H and density as read-write structure
 * property values.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface ITimber: IStructureProperty
    {
        int use { get; set; }
        string material { get; set; }
        string code { get; set; }
        double B { get; set; }
        double H { get; set; }
        double density { get; set; }
    }
}
