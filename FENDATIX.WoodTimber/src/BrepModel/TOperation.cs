/*
 * Common base for timber operations: position, cross measures and angles, plus shared left and
 * right orientation values.
 */
namespace FENDATIX.WoodTimber.BrepModel
{
    public class TOperation
    {
        public double LengthX;
        public double CrossMeasY;
        public double CrossMeasZ;
        public double Angle;
        public double Bevel;
        public double TopAngle;

        public enum TOOrientation
        {
            Left = -1,
            Right = 1
        }
	}

}
