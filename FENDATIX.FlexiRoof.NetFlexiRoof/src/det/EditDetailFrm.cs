using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.det
{
    /// <summary>
    /// A detail (ShowDETEDIT). Nothing of it is known but its call: it shows the pairs of the Lisp list.
    /// </summary>
    public class EditDetailFrm : PropertyListDialog
    {
    }
}
