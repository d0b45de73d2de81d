/*
 * Declares a structure property contract whose members fall into four prefix groups, bott, le, ri
 * and top, each with integer B and H values and art_nr and code strings. Strings named im plus two
 * digits and a set of integer settings sit beside these groups.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_110.Comunication
{
    public interface ICfgFrm : IStructureProperty
    {
        int bott_B { get; set; }
        int bott_H { get; set; }
        string bott_code { get; set; }
        string bott_art_nr { get; set; }
        string im32 { get; set; }
        int le_B { get; set; }
        int le_H { get; set; }
        string le_art_nr { get; set; }
        string le_code { get; set; }
        string im21 { get; set; }
        string im11 { get; set; }
        string im31 { get; set; }
        int ri_B { get; set; }
        int ri_H { get; set; }
        string ri_art_nr { get; set; }
        string ri_code { get; set; }
        string im23 { get; set; }
        string im13 { get; set; }
        string im33 { get; set; }
        int top_B { get; set; }
        int top_H { get; set; }
        string top_art_nr { get; set; }
        string top_code { get; set; }
        string im12 { get; set; }
        string ends { get; set; }
        /// <summary>
        /// top_tip and TopTip are separate properties, and nothing here keeps their values in step.
        /// </summary>
        int top_tip { get; set; }
        /// <summary>
        /// Most integers below carry an im number in their name that matches an im string above,
        /// such as DoubIm32Bottom and im32. The interface itself does not link them.
        /// </summary>
        int DoubIm32Bottom { get; set; }
        int DoubIm23Right { get; set; }
        int DoubIm21Left { get; set; }
        int DoubIm12Top { get; set; }
        int LHRIm11 { get; set; }
        int RHRIm13 { get; set; }
        int TopTip { get; set; }
        int DsxIm32 { get; set; }
        int LSXIm21 { get; set; }
        int LDRIm31 { get; set; }
        int RDRIm33 { get; set; }
        int RSXIm23 { get; set; }
    }
}
