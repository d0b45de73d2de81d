using FENDATIX.WOOD.BOMInterfaces.bom.dataset;

namespace FENDATIX.WOOD.BOMInterfaces.bom.interfaces
{
    /// <summary>
    /// A bill of materials over a BomDataSet: it takes the data, groups equal parts
    /// (NormaliseData), shows the report and saves the data.
    /// </summary>
    public interface IBom
    {
        void SetData(BomDataSet dataset);
        void NormaliseData();
        void MakeReport();
        void SaveData(string fileName);
        BomDataSet GetData();
        string DataVersion();
    }
}
