namespace FENDATIX.Wood.Global
{
	/// <summary>
	/// Marks a property value that PropertiesParser fills member by member from a nested Lisp
	/// list, instead of setting it as one value.
	/// </summary>
	public interface IStructureProperty
	{
	}
}
