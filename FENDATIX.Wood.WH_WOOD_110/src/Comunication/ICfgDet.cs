/*
 * Declares four string properties, desc_L, desc_R, desc_B and desc_T, on a structure property
 * contract.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_110.Comunication
{
    public interface ICfgDet : IStructureProperty
    {
        string desc_L { get; set; }
        string desc_R { get; set; }
        string desc_B { get; set; }
        string desc_T { get; set; }
    }
}
