/*
 * Declares panlatten settings: a use value, ends, left and right overlaps, and top, bottom and a
 * third timber section.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface IPanlatten: IStructureProperty
    {
        int use { get; set; }
        string ends { get; set; }
        double overlap_left { get; set; }
        double overlap_right { get; set; }

        ITimber top_timber { get; set; }
        ITimber bottom_timber { get; set; }
        ITimber timber { get; set; }

        /// <summary>
        /// These are get-only, so callers change them through the returned objects rather than by
        /// replacing them.
        /// </summary>
        IConstraints constraints { get; }
        IStructureProperty objects { get; } 
    }
}
