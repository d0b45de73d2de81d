/*
 * Saw cut operation data that adds only a left or right orientation.
 */
namespace FENDATIX.WoodTimber.BrepModel
{
    public class TOSaw : TOperation
    {
        public TOperation.TOOrientation Orientation;
    }
}
