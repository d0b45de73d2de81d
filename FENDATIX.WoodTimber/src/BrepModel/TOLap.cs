/*
 * Lap operation data: length, rotation, reference side, an open-lap flag and its own left, centre
 * or right orientation.
 */
namespace FENDATIX.WoodTimber.BrepModel
{
    public class TOLap : TOperation
    {
        public double Length;
        public double Rotation;
        public int ReferenceSide;
        public bool OpenLap;
        
        public TOLOrientation Orientation;

        public enum TOLOrientation
        {
            Left = -1,
            Center = 0,
            Right = 1
        }
    }
}
