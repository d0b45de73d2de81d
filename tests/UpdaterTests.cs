/*
 * Tests run the updater's licence check, login dialog, server-reply parsers and encrypted settings
 * file against a local HTTP licence server. xUnit builds a new instance for each test, so every
 * test gets a freshly emptied app-data folder and its own server on a free loopback port, which
 * Dispose stops. The stored server URL points at that port, so the updater's requests reach it.
 * The two constants are handed to CheckLicence as they are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Updater;
using Updater.Activate;
using Xunit;

namespace FENDATIX.Tests
{
    /// <summary>
    /// The licence check and login against the licence server stand-in, which refuses everything;
    /// the updater's files go to a folder of the tests' own under the common application data.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private const string Koef = "8.7153", Key = "EVNORIA.3DBIM_12-3";
        private readonly HttpListener server;
        private readonly string url;

        public UpdaterTests()
        {
            // The folder name must be set before GetAppDataFolder is called. Deleting and
            // recreating the folder means each test starts without a settings file or user XML,
            // which AFreshSettingsFileIsAFirstRun relies on.
            ExternalProperties.AppDataFolderName = "\\FENDATIX.Tests";
            string folder = ExternalProperties.GetAppDataFolder();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            // Binding to port 0 lets the operating system pick a free port. The probe is stopped
            // so that the server can listen on that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = LicenceServerStandIn.Server.Start(port);
            url = "http://127.0.0.1:" + port + "/Updater/Klient/";
        }

        public void Dispose() { server.Stop(); }

        /// <summary>Stores a user who has logged in before, so that no login dialog opens.</summary>
        internal void StoreUser()
        {
            // FirstRun false together with a stored name and password lets CheckLicence go to the
            // server without showing the login dialog.
            UserRegistry.Values = new UserRegistry.RegistryValues { FirstRun = false, UserName = "jan", Pass = "secret", Server = url };
            UserRegistry.SaveValues();
        }

        [Fact]
        public void TheServerRefusesTheLicenceCheckAndItGivesNoApplication()
        {
            StoreUser();
            var updater = new Updater.Updater();

            // A refused check returns -4, sets the no-application message, and leaves AppModules
            // null. It also saves no application to the user XML.
            Assert.Equal(-4, updater.CheckLicence(Koef, Key));
            Assert.Equal(Share.Messages.YOU_DONT_HAVE_THESE_APPLICATION, updater.StatusMsg);
            Assert.Null(updater.AppModules);
            UserXml.LoadXml();
            Assert.Empty(UserXml.Applications);
        }

        [Fact]
        public void OnTheFirstRunTheLoginDialogPostsTheUserAndShowsTheRefusal()
        {
            // FirstRun true makes CheckLicence open the modal UpdaterForm. The timer logs in
            // twice, first with a name and password and then with both fields empty, records the
            // status label after each click, and then closes the form. Both attempts show the same
            // refusal, CheckLicence still returns -4, and the refused name is not written to the
            // settings file.
            UserRegistry.Values = new UserRegistry.RegistryValues { FirstRun = true, Server = url };
            UserRegistry.SaveValues();
            var shown = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.OfType<UpdaterForm>().FirstOrDefault();
                if (form == null) return;
                foreach (string user in new[] { "jan", "" })
                {
                    form.Controls.Find("txtLogin", true)[0].Text = user;
                    form.Controls.Find("txtPasswd", true)[0].Text = user == "" ? "" : "secret";
                    ((Button)form.Controls.Find("btnLogin", true)[0]).PerformClick();
                    shown.Add(form.Controls.Find("lblStatus", true)[0].Text);
                }
                timer.Stop();
                form.Close();
            };
            timer.Start();

            Assert.Equal(-4, new Updater.Updater().CheckLicence(Koef, Key));
            Assert.Equal(new[] { "Wrong User name or Password", "Wrong User name or Password" }, shown);
            Assert.DoesNotContain("jan", File.ReadAllText(ExternalProperties.GetAppDataFolder() + "\\updsett.xml"));
        }

        [Fact]
        public void StatusRepliesAreReadAndAnUnreadableReplyIsAnError()
        {
            // StatusId is taken from the status element's type attribute. A reply with no status
            // gives 1, and text that is not XML throws InstallException. AppXml with no status
            // yields no applications, while a status without a type throws.
            Assert.Equal(1, new TestXml("<test><status type=\"1\">Wrong</status></test>").StatusId);
            Assert.Equal(0, new TestXml("<test><status type=\"0\">OK</status></test>").StatusId);
            Assert.Equal(1, new TestXml("<other/>").StatusId);
            Assert.Throws<Share.InstallException>(() => new TestXml("not xml"));

            Assert.Equal(2, new AppXml("<applications><status type=\"2\">None</status></applications>").Status);
            Assert.Empty(new AppXml("<applications/>").Applications);
            Assert.Throws<Share.InstallException>(() => new AppXml("<applications><status>no type</status></applications>"));

            Assert.Equal(3, new DeActivateXML("<deactivate><status type=\"3\">No</status></deactivate>").StatusId);
            Assert.Throws<Share.InstallException>(() => new DeActivateXML("<reply/>"));

            // ActivateXML reads the status type and text and parses floating as a bool.
            // LicenceHash stays null when absent. A wrong root element or a floating value that is
            // not a bool throws InstallException.
            var activate = new ActivateXML("<activate><status type=\"4\">No licence</status><floating>true</floating></activate>");
            Assert.Equal(new object[] { 4, "No licence", true, null }, new object[] { activate.StatusId, activate.Status, activate.Floating, activate.LicenceHash });
            Assert.Throws<Share.InstallException>(() => new ActivateXML("<reply><status type=\"1\"/></reply>"));
            Assert.Throws<Share.InstallException>(() => new ActivateXML("<activate><floating>maybe</floating></activate>"));
        }

        [Fact]
        public void SettingsGoToTheirFileEncryptedAndComeBack()
        {
            // The settings are saved, cleared and read back. All six fields survive the round
            // trip, yet the password text never appears in the file. DeCrypt returns null for null
            // and throws for a Base64 input that it cannot decrypt.
            UserRegistry.Values = new UserRegistry.RegistryValues { FirstRun = false, UserName = "jan", Pass = "secret", RememberPass = true, Server = url, LLTest = "42" };
            UserRegistry.SaveValues();
            UserRegistry.Values = new UserRegistry.RegistryValues();
            UserRegistry.ReadValues();

            Assert.DoesNotContain("secret", File.ReadAllText(ExternalProperties.GetAppDataFolder() + "\\updsett.xml"));
            Assert.Equal(new object[] { false, "jan", "secret", true, url, "42" }, new object[] { UserRegistry.Values.FirstRun, UserRegistry.Values.UserName, UserRegistry.Values.Pass, UserRegistry.Values.RememberPass, UserRegistry.Values.Server, UserRegistry.Values.LLTest });
            Assert.Null(AES.DeCrypt(null));
            Assert.ThrowsAny<Exception>(() => AES.DeCrypt("bm90IGVuY3J5cHRlZA=="));
        }

        [Fact]
        public void AFreshSettingsFileIsAFirstRun()
        {
            // With no settings file present, ReadValues replaces the whole Values: FirstRun
            // becomes true, the "old" name becomes null and RememberPass becomes false.
            UserRegistry.Values = new UserRegistry.RegistryValues { UserName = "old" };
            UserRegistry.ReadValues();

            Assert.True(UserRegistry.Values.FirstRun);
            Assert.Null(UserRegistry.Values.UserName);
            Assert.False(UserRegistry.Values.RememberPass);
        }

        [Fact]
        public void AStoredLicenceOfTheWrongFormIsRejected()
        {
            StoreUser();
            UserXml.LoadXml();
            // The stored application carries a LicenceHash that is not a valid licence.
            // LicenceCheck throws an ArgumentException or a subtype, so the assignment never runs
            // and result stays 0.
            UserXml.Applications.Add(new UserXml.UserAppXml(2) { AppKey = Key, AppName = "Wood", ID = "1", Major = "12", Minor = "3", LicenceHash = "not a licence" });
            UserXml.SaveXml();

            int result = 0;
            Assert.ThrowsAny<ArgumentException>(() => result = new LicenceCheck().CheckLicence(Koef, Key));
            Assert.Equal(0, result);
        }
    }
}
