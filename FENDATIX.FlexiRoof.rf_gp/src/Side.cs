namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    /// <summary>
    /// A side, corner or channel of the panel.
    /// </summary>
    public class Side : ISide
    {
        public string label { get; set; }
        public double overlap_panlatten { get; set; }
        public double overlap_plates { get; set; }
        public string detail_template { get; set; }
        public double timbering_ctc { get; set; }
    }
}
