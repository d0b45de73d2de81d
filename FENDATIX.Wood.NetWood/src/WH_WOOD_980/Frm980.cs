using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_980
{
	/// <summary>
	/// Dialog 980 (Show980), shown modeless. Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class Frm980 : PropertyListDialog
	{
	}
}
