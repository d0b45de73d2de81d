/*
 * User control showing a 22-pixel status picture beside an auto-sized text label, both built by
 * InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace Updater
{
    public partial class LicenceStatus : UserControl
    {
        public LicenceStatus()
        {
            // Creates lblLicStatus and picLicStatus and hooks the Load event.
            InitializeComponent();
        }

        private string AppKey { get; set; }
        private string AppKoef { get; set; }
        private void LicenceStatus_Load(object sender, EventArgs e)
        {
            
        }
    }
}
