/*
 * Holds a flat set of mutable settings (widths, a gap, a displacement and integer counts) as
 * auto-properties for IStructureProperty; the class neither validates nor derives any value.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp_split
{
	public	class	Split : IStructureProperty
	{
		public	double	manual_displacement
		{ get; set; }

		public	double	total_width
		{ get; set; }

		public	double	gap
		{ get; set; }

		public	double	element_width
		{ get; set; }

		public	int	split_rest_start
		{ get; set; }

		public	int	split_rest_end
		{ get; set; }

		public	double	end_width
		{ get; set; }

		public	double	start_width
		{ get; set; }

		public	int	std_count
		{ get; set; }

		public	double	max_element_width
		{ get; set; }
	}
}
