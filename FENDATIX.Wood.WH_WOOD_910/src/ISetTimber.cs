namespace FENDATIX.Wood.WH_WOOD_910
{
    /// <summary>
    /// The timber setup: section (B, H), material, code, the way the timber lies (flat "SIDE" or
    /// "TOP"), the processing mark (proc 0, 0.5 or 1) and the global defaults (*_main) the reset
    /// buttons go back to.
    /// </summary>
    public interface ISetTimber
    {
        void SetControl();

        string material { get; set; }
        string code { get; set; }
        int B { get; set; }
        int H { get; set; }
        string flat { get; set; }
        double proc { get; set; }
        int B_main { get; set; }
        int H_main { get; set; }
        string material_main { get; set; }
        string code_main { get; set; }
    }
}
