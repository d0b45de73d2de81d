/*
 * Describes a foil by material name alone, without extending IStructureProperty.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface IFoil
    {
        string material { get; set; }
    }
}
