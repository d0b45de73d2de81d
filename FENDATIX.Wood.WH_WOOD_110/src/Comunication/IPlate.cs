/*
 * Declares one plate's settings: a material with double x and y sizes, integer draw, rot, auto_rot
 * and ignore_holes values, four per-side over values, an offset, horizontal and vertical gaps, and
 * a code.
 */
namespace FENDATIX.Wood.WH_WOOD_110.Comunication
{
    public interface IPlate
    {
        int draw { get; set; }
        string mater { get; set; }
        double mat_size_x { get; set; }
        double mat_size_y { get; set; }
        int rot { get; set; }
        int auto_rot { get; set; }
        int ignore_holes { get; set; }
        double l_over { get; set; }
        double r_over { get; set; }
        double t_over { get; set; }
        double b_over { get; set; }
        double offset2LA1 { get; set; }
        double gapH { get; set; }
        double gapV { get; set; }
        string code { get; set; }
    }
}
