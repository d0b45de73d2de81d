namespace FENDATIX.Wood.WH_WOOD_120.Comunication
{
    /// <summary>
    /// Placeholder side holding the values of one edge piece until a real side takes its place;
    /// art_nr is stored as it is given, so SetArt_Nr has nothing to do.
    /// </summary>
    public class EmpthySide : ISide
    {
        public int draw { get; set; }
        public int align { get; set; }
        public string type_mat { get; set; }
        public string code { get; set; }
        public string art_nr { get; set; }
        public double B { get; set; }
        public double H { get; set; }
        public double l_gap { get; set; }
        public double r_gap { get; set; }
        public double t_gap { get; set; }
        public double b_gap { get; set; }

        public void SetArt_Nr()
        {
        }
    }
}
