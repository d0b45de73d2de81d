namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    /// <summary>
    /// The batten spacing limits and the offsets from the top and bottom timbers.
    /// </summary>
    public class Constraints : IConstraints
    {
        public double interval_max { get; set; }
        public double interval_min { get; set; }
        public double interval { get; set; }
        public double bottom_timber_offset { get; set; }
        public double bottom_interval { get; set; }
        public double top_timber_offset { get; set; }
    }
}
