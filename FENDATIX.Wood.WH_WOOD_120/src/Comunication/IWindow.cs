namespace FENDATIX.Wood.WH_WOOD_120.Comunication
{
    /// <summary>
    /// Sizes are in millimetres where marked; several are int, so fractional values cannot be
    /// stored in them.
    /// </summary>
    public interface IWindow
    {
        /// <summary>
        /// Šířka křídla [mm]
        /// </summary>
        double sirka { set; get; }
        /// <summary>
        /// výška křídla [mm]
        /// </summary>
        double vyska { set; get; }
        /// <summary>
        /// rám - materiál
        /// </summary>
        string material { set; get; }
        /// <summary>
        /// rám - kód
        /// </summary>
        string code { set; get; }
        /// <summary>
        /// výška [mm]
        /// </summary>
        int H { set; get; }
        /// <summary>
        /// šíršla [mm]
        /// </summary>
        int B { set; get; }
        /// <summary>
        /// zarazeni spodni lista
        /// </summary>
        int L_BotYes { set; get; }
        /// <summary>
        /// Int flag beside L_BotYes and L_TopYes, with no unit given.
        /// </summary>
        int L_KYes { set; get; }
        /// <summary>
        /// zarazeni horniho lista [mm]
        /// </summary>
        int L_TopYes { set; get; }
        /// <summary>
        /// Left and right counts are kept apart so the two sides can differ.
        /// </summary>
        int L_VerCntL { set; get; }
        int L_VerCntR { set; get; }
        /// <summary>
        /// lema - materiál
        /// </summary>
        string lmaterial { set; get; }
        /// <summary>
        /// leta - kód 
        /// </summary>
        string lcode { set; get; }
        /// <summary>
        /// šířka [mm]
        /// </summary>
        int Bl { set; get; }
        /// <summary>
        /// výška [mm]
        /// </summary>
        int Hl { set; get; }
        /// <summary>
        /// počet listů
        /// </summary>
        int lint_num { set; get; }
        /// <summary>
        /// Bottom and top counts are kept apart from lint_num.
        /// </summary>
        int L_BottomCnt { set; get; }
        int L_TopCnt { set; get; }
        /// <summary>
        /// odsazení lema z kraje rámu v levé straně [mm]
        /// </summary>
        int side_l { set; get; }
        /// <summary>
        /// odsazení lema z kraje rámu v pravé straně [mm]
        /// </summary>
        int side_r { set; get; }
        /// <summary>
        /// bočna levá - šířka
        /// </summary>
        int pruch_lh { set; get; }
        /// <summary>
        /// bočna pravá - šířka
        /// </summary>
        int pruch_rh { set; get; }
        /// <summary>
        /// Left and right bottom counts are stored separately.
        /// </summary>
        int bot_ver_l_num { set; get; }
        int bot_ver_r_num { set; get; }
        /// <summary>
        /// bočna levá - šířka
        /// </summary>
        int pruch_ld { set; get; }
        /// <summary>
        /// bočna pravá - šířka
        /// </summary>
        int pruch_rd { set; get; }
        /// <summary>
        /// konfigurace rámů
        /// </summary>
        ICfgDet cfg_det { set; get; }
        /// <summary>
        /// Koncovka zeď vlevo
        /// </summary>
        double front_lw_over { set; get; }
        /// <summary>
        /// Koncovka zeď vpravo
        /// </summary>
        double front_rw_over { set; get; }
        /// <summary>
        /// Koncovka zeď nahoře
        /// </summary>
        double front_tw_over { set; get; }
        /// <summary>
        /// Koncovka zeď dole
        /// </summary>
        double front_bw_over { set; get; }
        /// <summary>
        /// Koncovka seď vlevo
        /// </summary>
        double back_lw_over { set; get; }
        /// <summary>
        /// Koncovka seď vpravo
        /// </summary>
        double back_rw_over { set; get; }
        /// <summary>
        /// Koncovka seď nahoře
        /// </summary>
        double back_tw_over { set; get; }
        /// <summary>
        /// Koncovka seď dole
        /// </summary>
        double back_bw_over { set; get; }
        /// <summary>
        /// Edge-piece settings for all four sides and corners, held beside the wall-end overhangs.
        /// </summary>
        IKantstukken kantstukken { set; get; }
    }
}
