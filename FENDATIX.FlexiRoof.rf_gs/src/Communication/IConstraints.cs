/*
 * Declares a structure property's interval bounds, its interval and bottom interval, and the top
 * and bottom timber offsets as read-write doubles.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface IConstraints : IStructureProperty
    {
        double interval_max { get; set; }
        double interval_min { get; set; }
        double interval { get; set; }
        double bottom_timber_offset { get; set; }
        double bottom_interval { get; set; }
        double top_timber_offset { get; set; }
    }
}
