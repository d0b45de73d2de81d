/*
 * Lists six comparison operators: equality, inequality and four orderings.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Properties
{
    public enum DvOperator
    {
        Equal,
        NoEqual,
        Less,
        Greather,
        LessEqual,
        GreatherEqual
    }
}
