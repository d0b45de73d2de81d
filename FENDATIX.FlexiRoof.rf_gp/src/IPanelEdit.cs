/*
 * Bundles the editable settings of one named panel: plain and mirrored copy counts, X and Y
 * values, its frame, eight side descriptions and an integer plates direction.
 */
namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    public interface IPanelEdit
    {
        int copies { get; set; }
        int copies_mirr { get; set; }
        string name { get; set; }

        double X { get; set; }
        double Y { get; set; }

        IFrame frame { get; set; }

        //line (side)
        ISide left_side { get; set; }
        /// <summary>
        /// All eight edges and corners share the ISide shape, so each carries its own label,
        /// overlaps, detail template and timbering_ctc.
        /// </summary>
        ISide right_side { get; set; }
        ISide top_edge { get; set; }
        ISide bottom_edge { get; set; }

        //corner (side)
        ISide left_corner { get; set; }
        ISide right_channel { get; set; }
        ISide left_channel { get; set; }
        ISide right_corner { get; set; }

        //roof plate
        int plates_dir { get; set; }
    }
}
