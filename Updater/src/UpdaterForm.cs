/*
 * Login dialog shown by Updater.CheckLicence. It pre-fills the stored credentials when remembering
 * is on. On Login it sends a test request with the typed credentials, and only when TestXml
 * reports StatusId 0 does it save the settings and close with DialogResult OK.
 */
using System;
using System.Windows.Forms;
using Share;

namespace Updater
{
    public partial class UpdaterForm : Form
    {
        public UpdaterForm()
        {
            InitializeComponent();

            // Each new form adds another subscription to this static event; the handler below does
            // nothing.
            XmlRequest.NewRequest += new XmlRequest.DlgRequest(XmlRequest_NewRequest);

            if (UserRegistry.Values.RememberPass)
            {
                txtLogin.Text = UserRegistry.Values.UserName;
                txtPasswd.Text = UserRegistry.Values.Pass;
            }

            chkRem.Checked = UserRegistry.Values.RememberPass;

        }

        void XmlRequest_NewRequest(string request, string xmlText)
        {
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The credentials go into the shared in-memory values at once, but reach the settings
            // file only after a successful test.
            UserRegistry.Values.UserName = txtLogin.Text;
            UserRegistry.Values.Pass = txtPasswd.Text;            
            // The stored server address is kept; without one, the update server's address is taken.
            if (string.IsNullOrEmpty(UserRegistry.Values.Server))
                UserRegistry.Values.Server = "https://updater.example/Updater/Klient";

            XmlRequest.UserName = txtLogin.Text;
            XmlRequest.Password = txtPasswd.Text;
            XmlRequest.ServerAdress = UserRegistry.Values.Server;
            

            // An InstallException from the request or the parser is swallowed, and the dialog
            // stays open showing "Testing user...".
            try
            {
                lblStatus.Text = "Testing user...";
                XmlRequest.GetXml("test");

                TestXml result = new TestXml(XmlRequest.XmlText);
                if (result.StatusId == 0)
                {
                    lblStatus.Text = "User authorised, downloading applications";
                    UserRegistry.SaveValues();

                    DialogResult = DialogResult.OK;
                }
                else
                {
                    lblStatus.Text = "Wrong User name or Password";
                }
            }
            catch (Share.InstallException)
            {
            }

        }

        private void chkRem_CheckedChanged(object sender, EventArgs e)
        {
            // Changes only the in-memory value; it is written to the settings file when SaveValues
            // runs after a successful login.
            UserRegistry.Values.RememberPass = chkRem.Checked;
        }        
    }
}
