/*
 * Declares plate layout settings: rotation, top and bottom offsets, vertical and horizontal gaps
 * and density, plus an economy timber, a bottom plate and an extra top plate.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface IPlates : IStructureProperty
    {
        int rotation { get; set; } 
        double offset_top { get; set; } 
        double offset_bottom { get; set; } 
        double gap_vertical { get; set; } 
        double gap_horizontal { get; set; } 
        double density { get; set; }

        ITimber economy_timber { get; set; }
        IPlate bottom_plate { get; set; }
        IPlate extra_top_plate { get; set; }
    }
}
