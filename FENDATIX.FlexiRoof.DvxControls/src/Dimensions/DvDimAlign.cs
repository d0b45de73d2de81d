/*
 * Names the four alignment choices a dimension entity can take.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Dimensions
{
    public enum DvDimAlign
    {
        HORIZONTAL,
        VERTICAL,
        SLANTED,
        TOP
    }
}
