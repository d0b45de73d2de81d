/*
 * Declares a structure property with four settable description strings; IWindow exposes one
 * instance through cfg_det.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_120.Comunication
{
    /// <summary>
    /// Interface : ICfgDet
    /// </summary>
    public interface ICfgDet : IStructureProperty
    {
        string desc_L { get; set; }
        string desc_R { get; set; }
        string desc_B { get; set; }
        string desc_T { get; set; }
    }
}
