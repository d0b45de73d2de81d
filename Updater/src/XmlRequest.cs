/*
 * Sends form-encoded POST requests to the update server and keeps the last response text in shared
 * static state. GetXml builds the body from the request name, credentials, a client key, the
 * platform and a fixed version parameter, then tries up to three times. The reply goes into
 * XmlText, where callers such as UserXml.RenewApps read it after the call returns. When
 * UserRegistry enables the licence server, GetUserNameAndPassword fetches the credentials from it
 * first, and the requests named aktivace and deaktivace go there instead. NewRequest reports the
 * final outcome of each call.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Share;

namespace Updater
{
    static class XmlRequest
    {
        private static string _userName = "";
        /// <summary>
        /// Uzivatelska jmeno
        /// </summary>
        public static string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private static string _password = "";
        /// <summary>
        /// Heslo
        /// </summary>
        public static string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private static string _serverAdress = "";
        /// <summary>
        /// Adresa webove stranky
        /// </summary>
        public static string ServerAdress
        {
            get { return _serverAdress; }
            set { _serverAdress = value; }
        }

        /// <summary>
        /// Response of the latest successful GetXml. Every call overwrites it, so all callers share
        /// one value.
        /// </summary>
        private static string _xmlText = "";

        public static string XmlText
        {
            get { return _xmlText; }
            set { _xmlText = value; }
        }

        public static void GetAppXml()
        {
            GetXml("aplikace");
        }

        public static void OpenFtp()
        {
            GetXml("otevritftp");
        }
        public static void OpenFtp(string moduleVersion)
        {
            GetXml("otevritftp", "moduleversion=" + moduleVersion);
        }

        public static void CloseFtp()
        {
            GetXml("zavritftp");
        }

        public static void GetXml(string request)
        {
            GetXml(request, "");
        }

        /// <summary>
        /// Reparses XmlText and writes it to fileName; throws if the response is not well-formed
        /// XML.
        /// </summary>
        public static void SaveXml(string fileName)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(_xmlText);
            xml.Save(fileName);
        }

        public delegate void DlgRequest(string request, string xmlText);

        /// <summary>
        /// Receives the exact request body, together with either the response text or, after the
        /// last failed attempt, the exception text.
        /// </summary>
        public static event DlgRequest NewRequest;

        public static void GetXml(string request, string otherparams)
        {
            string server = _serverAdress;
            string password = _password;
            string username = _userName;

            // When the licence server is enabled, credentials fetched from it replace UserName and
            // Password for every request.
            if (UserRegistry.Values.UseLicenseServer)
            {
                GetUserNameAndPassword(out password, out username);
                if (request=="aktivace" || request=="deaktivace")
                {
                    server = UserRegistry.Values.LicenseServerAddress;
                }
            }

            Exception ex = new Exception("none");
            string text;
            // Without extra parameters and with a null username or password, only the page name is
            // sent; with extra parameters, credentials are always included. Example: OpenFtp("5")
            // sends page=otevritftp&login=<user>&passwd=<md5 of password>&clientkey=<key in lower
            // case>&moduleversion=5, followed by the platform and version parameters.
            if (otherparams == "")
            {
                if (username == null || password == null)
                {
                    text = "page=" + request;
                }
                else
                {
                    text = "page=" + request + "&login=" + username + "&passwd=" +
                    md5.code(password) + "&clientkey=" + ExternalProperties.UpdKey.ToLower();
                }
            }
            else
            {
                text = "page=" + request + "&login=" + username + "&passwd=" +
                    md5.code(password) + "&clientkey=" + ExternalProperties.UpdKey.ToLower() + "&" + otherparams;                        
            }
            string xmlVersion = "&version=2.0.7.419";

            string platform = "&platform=";
            // IntPtr.Size is 8 in a 64-bit process, so this reports the bitness of the process,
            // not of the operating system.
            if (IntPtr.Size == 8)
                platform += "x64";
            else
                platform += "x32";

            // Up to three attempts, each with a 10-second timeout. Success breaks out of the loop;
            // after the third failure, the last exception is reported and thrown as an
            // InstallException.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    WebRequest wr = WebRequest.Create(server);
                    wr.Method = "POST";

                    byte[] byteArray = Encoding.UTF8.GetBytes(text + platform + xmlVersion);
                    wr.ContentType = "application/x-www-form-urlencoded";

                    wr.ContentLength = byteArray.Length;
                    wr.Timeout = 10000;

                    Stream stream = wr.GetRequestStream();
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();

                    StreamReader strReader = new StreamReader(wr.GetResponse().GetResponseStream());

                    _xmlText = strReader.ReadToEnd();
                    strReader.Close();
                    // Only replies from the licence server address are decrypted. This also
                    // applies when ServerAdress itself equals that address.
                    if (server == UserRegistry.Values.LicenseServerAddress)
                        _xmlText = AES.DeCrypt(_xmlText);

                    if (NewRequest != null)
                        NewRequest.Invoke(text + platform + xmlVersion, _xmlText);
                    break;
                }
                catch (Exception e)
                {
                    ex = e;
                }
                if (i==2)
                {
                    if (NewRequest != null)
                        NewRequest.Invoke(text + platform + xmlVersion, ex.ToString());
                    throw new InstallException(Messages.ERROR_XMLREQUEST_CANNOT_DOWNLOAD_XML + request + Messages.ERROR + ex.Message);
                }
            }
        }

        /// <summary>
        /// Posts page=getpassword to the licence server, decrypts the reply, and reads password and
        /// username from the first updater element. Any failure, including a missing attribute,
        /// counts as a failed attempt; after three attempts the method throws an InstallException.
        /// </summary>
        private static void GetUserNameAndPassword(out string password, out string username)
        {
            Exception ex = new Exception("none");
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    WebRequest wr = WebRequest.Create(UserRegistry.Values.LicenseServerAddress);
                    wr.Method = "POST";
                    byte[] byteArray = Encoding.UTF8.GetBytes("page=getpassword");
                    wr.ContentType = "application/x-www-form-urlencoded";

                    wr.ContentLength = byteArray.Length;
                    wr.Timeout = 10000;

                    Stream stream = wr.GetRequestStream();

                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();

                    StreamReader strReader = new StreamReader(wr.GetResponse().GetResponseStream());

                    var xmlText = AES.DeCrypt(strReader.ReadToEnd());

                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(xmlText);

                    XmlElement el = (XmlElement)(xml.GetElementsByTagName("updater")[0]);
                    password = el.Attributes["password"].Value;
                    username = el.Attributes["username"].Value;
                    return;
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            throw new InstallException(Messages.ERROR_XMLREQUEST_CANNOT_DOWNLOAD_XML + "getpassowrd" + Messages.ERROR + ex.Message);
        }
    }
}
