/*
 * Pairs an expected element kind with a flag that lets Globals.CompareResultBufferWithStructure
 * accept a Nil value in its place.
 */
namespace FENDATIX.Wood.Global
{
	public class ElementType
	{
		private EElementType eetype;
		private bool isOptional;

		public EElementType Type
		{
			get { return eetype; }
			set { eetype = value; }
		}

		public bool IsOptional
		{
			get { return isOptional; }
			set { isOptional = value; }
		}

		public ElementType(EElementType eetype, bool isOptional)
		{
			Type = eetype;
			IsOptional = isOptional;
		}
	}
}
