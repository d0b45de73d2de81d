namespace FENDATIX.WOOD.BOMInterfaces.bom.items
{
    /// <summary>
    /// An ordinate dimension of a part, on one side of its drawing; equal when the part, the side
    /// and the value are.
    /// </summary>
    public class ObjDim
    {
        public enum ObjDimSide { Left, Right, Top, Bottom }

        public ObjDim(string objId, int side, int value)
        {
            ObjID = objId;
            Side = (ObjDimSide)side;
            Value = value;
        }

        public string ObjID { get; }
        public ObjDimSide Side { get; }
        public int Value { get; }

        public override bool Equals(object obj)
        {
            return obj is ObjDim d && d.ObjID == ObjID && d.Side == Side && d.Value == Value;
        }

        public override int GetHashCode()
        {
            return (ObjID ?? "").GetHashCode() ^ ((int)Side * 397) ^ Value;
        }
    }
}
