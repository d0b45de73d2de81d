using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_901
{
	/// <summary>
	/// The wall setup dialog (Show901). Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class FrmGSetWall : PropertyListDialog
	{
	}
}
