using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

namespace FENDATIX.Wood.Global
{
	/// <summary>
	/// A dialog that the plug-ins open from Lisp: it takes its values from the arguments, is shown,
	/// and while its exit code asks for a measure, gets the measured value and is shown again.
	/// </summary>
	public interface IDialog
	{
		void SetDialog(ResultBuffer args);

		void SetControls();

		DialogResult ShowDialog();

		Globals.ExitCode ExitCode { get; }

		/// <summary>"linear" or "angular": what the host is to measure.</summary>
		string MeasureType { get; }

		void SetValue(float value);
	}
}
