using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_951
{
	/// <summary>
	/// Dialog 951 NCi (Show951NCi), opened without a mode. Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class NCi : PropertyListDialog
	{
	}
}
