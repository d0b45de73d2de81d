using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_972
{
	/// <summary>
	/// Dialog 972 (Show972). Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class Frm972 : PropertyListDialog
	{
	}
}
