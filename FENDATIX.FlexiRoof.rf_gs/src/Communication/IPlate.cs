/*
 * Declares one plate's thickness, material and code as read-write structure property values.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface IPlate: IStructureProperty
    {
        double thickness { get; set; }
        string material { get; set; }
        string code { get; set; }
    }
}
