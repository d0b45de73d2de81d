/*
 * Plain window form, sized and titled only by its designer setup.
 */
using System.Windows.Forms;

namespace SimpleBom
{
    public partial class ReportForm : Form
    {
        public ReportForm()
        {
            InitializeComponent();
        }
    }
}
