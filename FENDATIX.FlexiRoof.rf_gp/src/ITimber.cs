/*
 * Holds timber data: the doubles B, H and density, plus the strings code and material.
 */
namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    public interface ITimber
    {
        double B { get; set; }
        double H { get; set; }
        double density { get; set; }
        string code { get; set; }
        string material { get; set; }
    }
}
