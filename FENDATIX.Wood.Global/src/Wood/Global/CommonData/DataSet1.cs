/*
 * Declares an empty internal class with only a parameterless constructor.
 */
using System.Xml.Serialization;

namespace FENDATIX.Wood.Global.CommonData
{
	internal class DataSet1
	{
		public DataSet1()
		{
		}
	}
}
