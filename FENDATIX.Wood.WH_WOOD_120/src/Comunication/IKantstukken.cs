/*
 * Groups four corner strings with four ISide members as one structure property, reached from
 * IWindow through kantstukken.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_120.Comunication
{
    /// <summary>
    /// Interface : IKantstukken
    /// </summary>
    public interface IKantstukken : IStructureProperty
    {
        string lt_corn { get; set; }
        string lb_corn { get; set; }
        string rt_corn { get; set; }
        string rb_corn { get; set; }
        /// <summary>
        /// Each ISide carries its own sizes and gaps.
        /// </summary>
        ISide l_side { get; set; }
        ISide r_side { get; set; }
        ISide b_side { get; set; }
        ISide t_side { get; set; }
    }
}
