/*
 * Lists the value kinds a property can have: integer, real and string.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Properties
{
    public enum DvPropertyType
    {
        INTEGER,
        REAL,
        STRING
    }
}
