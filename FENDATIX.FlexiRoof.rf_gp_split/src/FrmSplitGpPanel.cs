using System.ComponentModel;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp_split
{
	/// <summary>
	/// The split of a roof panel (ShowRFGPSPLIT): its split into elements and its timbering, in a
	/// property grid.
	/// </summary>
	public class FrmSplitGpPanel : PropertyListDialog
	{
		private readonly Panel panel = new Panel();

		protected override object Data
		{
			get { return panel; }
		}

		private class Panel
		{
			[TypeConverter(typeof(ExpandableObjectConverter))]
			public Split split { get; } = new Split();

			[TypeConverter(typeof(ExpandableObjectConverter))]
			public Timbering timbering { get; } = new Timbering();
		}
	}
}
