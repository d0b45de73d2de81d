/*
 * Holds the board layout's rotation, offsets, gaps and density, with an economy timber and two
 * plates, each its own object shown as an expandable node.
 */
using System.ComponentModel;

namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// The board layout with its economy timber, bottom plate and extra top plate.
    /// </summary>
    public class Plates : IPlates
    {
        public int rotation { get; set; }
        public double offset_top { get; set; }
        public double offset_bottom { get; set; }
        public double gap_vertical { get; set; }
        public double gap_horizontal { get; set; }
        public double density { get; set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ITimber economy_timber { get; set; } = new Timber();
        /// <summary>
        /// bottom_plate and extra_top_plate are separate Plate objects, so editing one leaves the
        /// other as it was.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IPlate bottom_plate { get; set; } = new Plate();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IPlate extra_top_plate { get; set; } = new Plate();
    }
}
