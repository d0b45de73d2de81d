/*
 * Groups one isolation layer with a top and a bottom foil into one structure property.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.rf_gs.Communication
{
    public interface IIsolationFoil: IStructureProperty
    {
        IIsolation isolation { get; set; }
        IFoil top_foil { get; set; }
        IFoil bottom_foil { get; set; }
    }
}
