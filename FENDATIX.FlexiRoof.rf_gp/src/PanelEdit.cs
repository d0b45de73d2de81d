/*
 * Holds one panel's values as the panel editor shows them. The frame and each of the eight sides
 * start as their own new objects, so no two sides share an object unless a caller sets one into
 * both. Each carries ExpandableObjectConverter, so the grid shows its members under an expandable
 * node.
 */
using System.ComponentModel;

namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    /// <summary>
    /// One panel as the panel editor reads and writes it.
    /// </summary>
    public class PanelEdit : IPanelEdit
    {
        public int copies { get; set; }
        public int copies_mirr { get; set; }
        public string name { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        /// <summary>
        /// Setting another frame replaces its construction and timber as well, since both live
        /// inside the frame object.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IFrame frame { get; set; } = new Frame();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide left_side { get; set; } = new Side();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide right_side { get; set; } = new Side();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide top_edge { get; set; } = new Side();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide bottom_edge { get; set; } = new Side();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide left_corner { get; set; } = new Side();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide right_channel { get; set; } = new Side();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide left_channel { get; set; } = new Side();
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISide right_corner { get; set; } = new Side();
        public int plates_dir { get; set; }
    }
}
