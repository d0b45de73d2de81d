namespace FENDATIX.WOOD.BOMInterfaces.bom.items
{
    /// <summary>A point of a plate's hole (or its centre, with the radius of a round one).</summary>
    public class PlateHole
    {
        public PlateHole(string plateId, int holeN, double x, double y, double radius, int holeOrder)
        {
            PlateID = plateId;
            HoleN = holeN;
            X = x;
            Y = y;
            Radius = radius;
            HoleOrder = holeOrder;
        }

        public string PlateID { get; }
        public int HoleN { get; }
        public double X { get; }
        public double Y { get; }
        public double Radius { get; }
        public int HoleOrder { get; }
    }

    /// <summary>A point of a timber's hole in one of its views.</summary>
    public class TimberHole
    {
        public TimberHole(string timberId, int sideRef, int holeN, double x, double y, double radius, int holeOrder)
        {
            TimberId = timberId;
            SideRef = sideRef;
            HoleN = holeN;
            X = x;
            Y = y;
            Radius = radius;
            HoleOrder = holeOrder;
        }

        public string TimberId { get; }
        public int SideRef { get; }
        public int HoleN { get; }
        public double X { get; }
        public double Y { get; }
        public double Radius { get; }
        public int HoleOrder { get; }
    }
}
