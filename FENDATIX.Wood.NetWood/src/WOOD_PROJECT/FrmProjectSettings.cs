using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WOOD_PROJECT
{
	/// <summary>
	/// The project settings dialog (TWSProject). Nothing of it is known but its call: it shows the pairs of the Lisp list.
	/// </summary>
	public class FrmProjectSettings : PropertyListDialog
	{
	}
}
