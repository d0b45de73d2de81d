using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_430
{
	/// <summary>
	/// Dialog 430 (Show430). Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class Frm430 : PropertyListDialog
	{
	}
}
