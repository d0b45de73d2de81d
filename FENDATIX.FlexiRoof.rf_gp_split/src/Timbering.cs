/*
 * Stores a mutable record of numbers for IStructureProperty: two heights, two spacings, a
 * direction code, and count, ctc and offset values repeated in single and double variants for
 * standard, start and end groups. No logic or validation lives here.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp_split
{
	public	class	Timbering : IStructureProperty
	{
		public	double	timbering_H
		{ get; set; }

		public	double	frame_H
		{ get; set; }


		public	double	double_start
		{ get; set; }

		public	double	double_end
		{ get; set; }


		public	double	ctc_design
		{ get; set; }

		public	double	ctc_standard
		{ get; set; }

		/// <summary>
		/// Plain int with no range check, so any set of allowed codes has to be enforced by
		/// whatever reads it.
		/// </summary>
		public	int	plates_dir
		{ get; set; }


		/// <summary>
		/// The std, start and end groups share one field pattern; keep them in step when adding or
		/// renaming a field.
		/// </summary>
		public	int	std_count_single
		{ get; set; }

		public	double	std_ctc_single
		{ get; set; }

		public	double	std_offset_single
		{ get; set; }

		public	int	std_count_double
		{ get; set; }

		public	double	std_ctc_double
		{ get; set; }

		public	double	std_offset_double
		{ get; set; }


		public	int	start_count_single
		{ get; set; }

		public	int	start_count_double
		{ get; set; }

		public	double	start_ctc_single
		{ get; set; }

		public	double	start_offset_single
		{ get; set; }

		public	double	start_ctc_double
		{ get; set; }

		public	double	start_offset_double
		{ get; set; }


		public	int	end_count_single
		{ get; set; }

		public	int	end_count_double
		{ get; set; }

		public	double	end_ctc_single
		{ get; set; }

		public	double	end_offset_single
		{ get; set; }

		public	double	end_ctc_double
		{ get; set; }

		public	double	end_offset_double
		{ get; set; }
	}
}
