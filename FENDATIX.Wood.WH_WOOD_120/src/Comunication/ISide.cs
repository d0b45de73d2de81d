/*
 * Declares the ISide members held by IKantstukken as a structure property: draw and align
 * integers, type_mat, code and art_nr strings, B and H sizes, four gaps, and SetArt_Nr.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_120.Comunication
{
    /// <summary>
    /// Interface : ISide
    /// </summary>
    public interface ISide : IStructureProperty
    {
        int draw { get; set; }
        int align { get; set; }
        string type_mat { get; set; }
        string code { get; set; }
        string art_nr { get; set; }
        double B { get; set; }
        double H { get; set; }
        double l_gap { get; set; }
        double r_gap { get; set; }
        double t_gap { get; set; }
        double b_gap { get; set; }
        void SetArt_Nr();
    }
}
