/*
 * Declares the values an IPanel carries: paths, mode and name, a double X and Y, copy counts, four
 * material, code, B and H groups, density values and three nested configurations.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_110.Comunication
{
    public interface IPanel
    {
        string GroupAppPath { get; set; }
        string DtaPath { get; set; }
        string Mode { get; set; }
        string name { get; set; }
        double X { get; set; }
        double Y { get; set; }
        int copies { get; set; }
        int copies_mirr { get; set; }
        /// <summary>
        /// cfg_det, cfg_frm and plate_layers are typed by interface, so any ICfgDet, ICfgFrm or
        /// IPlateLayers implementation fits.
        /// </summary>
        ICfgDet cfg_det { get; set; }
        int xctc { get; set; }
        /// <summary>
        /// ICfgFrm also declares ends, and the two are independent properties.
        /// </summary>
        string ends { get; set; }
        int double_supp { get; set; }
        /// <summary>
        /// This material, code, B and H group repeats below with _supp and _main suffixes and with
        /// an f prefix.
        /// </summary>
        string material { get; set; }
        string code { get; set; }
        int B { get; set; }
        int H { get; set; }
        string material_supp { get; set; }
        string code_supp { get; set; }
        int B_supp { get; set; }
        int H_supp { get; set; }
        string material_main { get; set; }
        string code_main { get; set; }
        int B_main { get; set; }
        int H_main { get; set; }
        string fmaterial { get; set; }
        string fcode { get; set; }
        int Bf { get; set; }
        int Hf { get; set; }
        ICfgFrm cfg_frm { get; set; }
        int CUT_STROP { get; set; }
        IPlateLayers plate_layers { get; set; }
        double WOOD_DENSITY { get; set; }
        double PLATES_DENSITY { get; set; }
        double ISOLATION_THICKNESS { get; set; }
        double ISOLATION_DENSITY { get; set; }
    }
}
