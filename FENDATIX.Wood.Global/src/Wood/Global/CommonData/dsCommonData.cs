using System.Data;

namespace FENDATIX.Wood.Global.CommonData
{
	/// <summary>
	/// The shared lookup lists that CommonData reads from and saves to CommonData.xml: one table a
	/// list, each row one entry, held as a string in column 0.
	/// </summary>
	public class dsCommonData : DataSet
	{
		private static readonly string[] tableNames =
		{
			"Code", "Ctc", "Folie", "Material", "PlatExt", "PlateMaterial", "Scale", "Section",
			"IsolationMaterial", "FolieVO", "FolieVB"
		};

		public dsCommonData()
		{
			DataSetName = "dsCommonData";
			foreach (string name in tableNames)
				Tables.Add(name).Columns.Add("Value", typeof(string));
		}

		public DataTable Code { get { return Tables["Code"]; } }
		public DataTable Ctc { get { return Tables["Ctc"]; } }
		public DataTable Folie { get { return Tables["Folie"]; } }
		public DataTable Material { get { return Tables["Material"]; } }
		public DataTable PlatExt { get { return Tables["PlatExt"]; } }
		public DataTable PlateMaterial { get { return Tables["PlateMaterial"]; } }
		public DataTable Scale { get { return Tables["Scale"]; } }
		public DataTable Section { get { return Tables["Section"]; } }
		public DataTable IsolationMaterial { get { return Tables["IsolationMaterial"]; } }
		public DataTable FolieVO { get { return Tables["FolieVO"]; } }
		public DataTable FolieVB { get { return Tables["FolieVB"]; } }
	}
}
