using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_610
{
	/// <summary>
	/// Dialog 610 (Show610). Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class Frm610 : PropertyListDialog
	{
	}
}
