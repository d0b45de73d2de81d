using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_win
{
    /// <summary>
    /// A window (ShowWIN). Nothing of it is known but its call: it shows the pairs of the Lisp list.
    /// </summary>
    public class FrmMsvWindowEdit : PropertyListDialog
    {
    }
}
