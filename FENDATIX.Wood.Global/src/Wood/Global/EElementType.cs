namespace FENDATIX.Wood.Global
{
	/// <summary>
	/// The kinds of element that Globals.CompareResultBufferWithStructure tells apart in a result
	/// buffer: the Lisp value types, plus List and Pair for nested lists and dotted pairs.
	/// </summary>
	public enum EElementType
	{
		NoResult,
		Real,
		Point2D,
		Short,
		Angle,
		String,
		EntityName,
		Orientation,
		Point3D,
		Long,
		BlankSymbol,
		Nil,
		DFXCode,
		TAtom,
		List,
		Pair,
		MaybeEndOfFile,
		Unknown
	}
}
