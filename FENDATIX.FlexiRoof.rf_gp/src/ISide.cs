using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gp.Communication
{
    /// <summary>
    /// Describes both the straight sides and the corners and channels of a panel.
    /// </summary>
    public interface ISide:IStructureProperty
    {
        string label { get; set; }

        //side overlap panlatten
        double overlap_panlatten { get; set; }

        //side overlap plates
        double overlap_plates { get; set; }

        //detail template name
        string detail_template { get; set; }

        //timbering ctc
        double timbering_ctc { get; set; }
    }
}
