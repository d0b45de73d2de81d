/*
 * Opens the installed compiled help file, passing the string as keyword.
 */
using System.Windows.Forms;

namespace FENDATIX.Wood.Global
{
	public static class HelpAccess
	{
		public static void ShowHelp(string url)
		{
			Help.ShowHelp(null, AppDefaults.InstalationPath + @"\tws3dbim.chm", url);
		}
	}
}
