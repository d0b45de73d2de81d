/*
 * Hip operation data: a left or right orientation and a reference side index.
 */
namespace FENDATIX.WoodTimber.BrepModel
{
    public class TOHip : TOperation
    {
        public TOperation.TOOrientation Orientation;
        public int ReferenceSide;
    }
}
