/*
 * Declares an isolation layer's thickness, density and material as read-write structure property
 * values.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface IIsolation: IStructureProperty
    {
        double thickness { get; set; } 
        double density { get; set; }
        string material { get; set; }
    }
}
