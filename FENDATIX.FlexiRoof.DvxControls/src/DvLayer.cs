/*
 * Names the drawing layers, from BACKGROUND through L1 to L16 up to FOREGROUND, TEXT, CLICKAREAS
 * and HIGHLIGHT.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities
{
    public enum DvLayer
    {
        BACKGROUND,
        L1,
        L2,
        L3,
        L4,
        L5,
        L6,
        L7,
        L8,
        L9,
        L10,
        L11,
        L12,
        L13,
        L14,
        L15,
        L16,
        FOREGROUND,
        TEXT,
        CLICKAREAS,
        HIGHLIGHT
    }
}
