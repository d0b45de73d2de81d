using System.Windows.Forms;

namespace FENDATIX.FlexiRoof.rf_fp_Batch
{
    /// <summary>
    /// The drawing part of the panel batch dialog; nothing of it is read or set by the dialog.
    /// </summary>
    public class UCDraw : UserControl
    {
    }
}
