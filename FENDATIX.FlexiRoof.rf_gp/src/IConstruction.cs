/*
 * Declares a structure property that holds four integer join values: bottom left, bottom right,
 * top left and top right.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    public interface IConstruction : IStructureProperty
    {
        int join_bottom_left { get; set; }
        int join_bottom_right { get; set; }
        int join_top_left { get; set; }
        int join_top_right { get; set; }
    }
}
