using FENDATIX.FlexiRoof.RF_EF;

namespace FENDATIX.FlexiRoof.rf_fp_Batch
{
    /// <summary>
    /// Where the top and bottom views of the panels stand, and whether the bottom one is drawn.
    /// </summary>
    public class ViewData : Views
    {
    }
}
