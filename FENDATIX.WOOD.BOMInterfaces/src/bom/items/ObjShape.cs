namespace FENDATIX.WOOD.BOMInterfaces.bom.items
{
    /// <summary>A corner of a part's outline, with the angle there in degrees.</summary>
    public class ObjShape
    {
        public ObjShape(int id, string objId, double x, double y, int orderNum, double angle)
        {
            ID = id;
            ObjID = objId;
            X = x;
            Y = y;
            OrderNum = orderNum;
            Angle = angle;
        }

        public int ID { get; }
        public string ObjID { get; }
        public double X { get; }
        public double Y { get; }
        public int OrderNum { get; }
        public double Angle { get; set; }
    }
}
