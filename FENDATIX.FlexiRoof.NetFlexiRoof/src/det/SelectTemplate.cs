using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.det
{
    /// <summary>
    /// The choice of a detail template (ShowDET with "select_template"). Nothing of it is known but its call: it shows the pairs of the Lisp list.
    /// </summary>
    public class SelectTemplate : PropertyListDialog
    {
    }
}
