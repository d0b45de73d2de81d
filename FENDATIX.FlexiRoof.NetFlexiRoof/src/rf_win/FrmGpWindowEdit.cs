using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_win
{
    /// <summary>
    /// The window of a roof panel (ShowGPWIN). Nothing of it is known but its call: it shows the pairs of the Lisp list.
    /// </summary>
    public class FrmGpWindowEdit : PropertyListDialog
    {
    }
}
