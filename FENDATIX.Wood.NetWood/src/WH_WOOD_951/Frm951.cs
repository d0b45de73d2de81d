using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_951
{
	/// <summary>
	/// Dialog 951 (Show951). Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class Frm951 : PropertyListDialog
	{
	}
}
