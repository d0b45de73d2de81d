using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_fp
{
    /// <summary>
    /// A roof flat panel (ShowRFFP). Nothing of it is known but its call: it shows the pairs of the Lisp list.
    /// </summary>
    public class Form_rf_fp : PropertyListDialog
    {
    }
}
