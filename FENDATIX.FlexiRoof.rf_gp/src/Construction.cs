namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    /// <summary>
    /// The joints of the frame's four corners.
    /// </summary>
    public class Construction : IConstruction
    {
        public int join_bottom_left { get; set; }
        public int join_bottom_right { get; set; }
        public int join_top_left { get; set; }
        public int join_top_right { get; set; }
    }
}
