/*
 * Lists two logical operators, AND and OR.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Properties
{
    public enum DvLogicOperator
    {
        AND,
        OR
    }
}
