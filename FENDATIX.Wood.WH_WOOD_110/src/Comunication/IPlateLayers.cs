/*
 * Holds four concrete Plate values, F1, F2, B1 and B2, as a structure property.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_110.Comunication
{
    public interface IPlateLayers: IStructureProperty
    {
        Plate F1 { get; set; }
        Plate F2 { get; set; }
        Plate B1 { get; set; }
        Plate B2 { get; set; }
    }
}
