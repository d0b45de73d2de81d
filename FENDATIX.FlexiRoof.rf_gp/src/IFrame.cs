/*
 * Pairs a replaceable construction with a read-only timber, as a structure property.
 */
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    public interface IFrame : IStructureProperty
    {
        IConstruction construction { get; set; }
        ITimber timber { get; }
    }
}
