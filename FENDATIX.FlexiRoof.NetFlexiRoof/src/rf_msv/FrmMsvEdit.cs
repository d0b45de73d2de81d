using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_msv
{
    /// <summary>
    /// Dialog MSV (ShowRFMSV), shown without the measure loop. Nothing of it is known but its call: it shows the pairs of the Lisp list.
    /// </summary>
    public class FrmMsvEdit : PropertyListDialog
    {
    }
}
