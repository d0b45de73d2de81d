/*
 * Declares an empty public class with no fields or methods.
 */
namespace FENDATIX.WoodTimber.Tools
{
    public class EName
    {
    }
}
