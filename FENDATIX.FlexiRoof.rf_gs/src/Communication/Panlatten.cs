/*
 * Holds the batten layer's settings for the setup's property grid: its use, ends and overlaps,
 * three timbers and the spacing constraints, each timber and the constraints shown as an
 * expandable node.
 */
using System.ComponentModel;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// The batten layer with its timbers and spacing; its objects hold nothing the setup reads.
    /// </summary>
    public class Panlatten : IPanlatten
    {
        public int use { get; set; }
        public string ends { get; set; }
        public double overlap_left { get; set; }
        public double overlap_right { get; set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ITimber top_timber { get; set; } = new Timber();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ITimber bottom_timber { get; set; } = new Timber();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ITimber timber { get; set; } = new Timber();
        /// <summary>
        /// Get-only, so the grid edits this one Constraints object in place.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IConstraints constraints { get; } = new Constraints();
        [Browsable(false)]
        public IStructureProperty objects { get; } = new Objects();

        /// <summary>
        /// Has no members, so the hidden objects structure is always empty.
        /// </summary>
        private class Objects : IStructureProperty
        {
        }
    }
}
