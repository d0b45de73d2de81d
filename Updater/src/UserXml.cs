/*
 * Keeps the list of registered applications and their modules in memory, and stores it as an
 * encrypted XML file in the app-data folder. LoadXml reads and decrypts the file, and ParseXmlText
 * fills Applications; each UserAppXml then parses its own modules. SaveXml rebuilds the whole
 * document through CreateXml and the nested PutIntoXml methods, encrypts it and overwrites the
 * file. All state is static and shared, and _xml is replaced on every load and every save.
 * RenewApps downloads the server's application list, reloads the file, carries per-application
 * licence data over to the new entries and saves the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Share;
using Updater.Activate;
using System.Windows.Forms;

namespace Updater
{
    static class UserXml
    {
        /// <summary>
        /// Format version written into the root element. ParseXmlText reads it back into
        /// _xmlVersion and hands it to each UserAppXml, which reads the collapsed attribute only
        /// from version 2 onwards.
        /// </summary>
        private const int XML_VERSION = 2;

        public delegate void dlgLicenceProhibition(string Message);

        /// <summary>
        /// Raised by SaveXml when the date stored in the file is later than the current time. With
        /// no subscriber the invocation throws, and SaveXml turns that, like any exception thrown
        /// by a handler, into a LicenceException.
        /// </summary>
        public static event dlgLicenceProhibition LicenceProhibition;

        /// <summary>
        /// File name inside the app-data folder. Despite the extension, the content is encrypted
        /// XML text written as UTF-16.
        /// </summary>
        private const string XMLNAME = "settings.hex";

        /// <summary>
        /// Document built or loaded most recently. CreateXml and ParseXmlText each replace it, and
        /// UserAppXml.PutIntoXml creates its module elements through it.
        /// </summary>
        private static XmlDocument _xml = new XmlDocument();
        private static int _xmlVersion;

        /// <summary>
        /// Set to a new GUID on every SaveXml, so LoadXml reads back the value from the last save.
        /// </summary>
        private static string _uuId;

        public static string UuId
        {
            get { return _uuId; }
            set { _uuId = value; }
        }

        /// <summary>
        /// Latest date seen, as a UTC file time (100-nanosecond ticks since 1601). It is read from
        /// the file, and CreateXml never lowers it because it writes the later of this value and
        /// the current time.
        /// </summary>
        private static long _date;

        public static int XmlVersion
        {
            get { return _xmlVersion; }
            set { _xmlVersion = value; }
        }

        /// <summary>
        /// LoadXml resets this to a new list before parsing; if the file does not exist, the list
        /// stays empty.
        /// </summary>
        private static List<UserAppXml> _applications = new List<UserAppXml>();

        public static List<UserAppXml> Applications
        {
            get { return _applications; }
            set { _applications = value; }
        }

        /// <summary>
        /// Regenerates the document from the static state and checks that the encrypted text
        /// decrypts back to the same text before it overwrites the file. If the round trip fails,
        /// it shows a message box and logs the plain XML, but writes nothing and throws nothing. An
        /// I/O error is wrapped in an UpdaterException.
        /// </summary>
        public static void SaveXml()
        {
            // The new identifier is set before CreateXml so that the new document carries it.
            _uuId = Guid.NewGuid().ToString();
            CreateXml();

            string xmlText = GetXmlString();
          
            string crxXmlText = AES.EnCrypt(xmlText);
            string path = ExternalProperties.GetAppDataFolder() + "\\" + XMLNAME;       
 
            LicenceCheck licence = new LicenceCheck();
            try
            {
                // ======== Added check that ensures we do not save unreadable User Data ===========
                bool writeFile = true;
                try
                {
                  // Round-trip check: if decrypting the ciphertext does not return the exact XML
                  // text, or throws, the existing file is left untouched.
                  if (xmlText != AES.DeCrypt(crxXmlText)) writeFile = false;
                }
                catch
                {
                  writeFile = false;
                }
                if (!writeFile)
                {
                  MessageBox.Show("Error during crypting");
                  Log.MsgLog.Log("ERROR during crypting");
                  Log.MsgLog.Log("XMLTEXT: " + xmlText);
                }
                // =================================================================
                if (writeFile)
                {
                  // UnicodeEncoding(true, true) writes big-endian UTF-16 with a byte order mark,
                  // and LoadXml relies on that mark to detect the encoding. Passing false for
                  // append replaces the previous content.
                  using (StreamWriter writer = new StreamWriter(path, false, new UnicodeEncoding(true, true)))
                  {
                    writer.Write(crxXmlText);
                  }
                }
            }
            catch (Exception ex)
            {
                throw new UpdaterException(Messages.ERROR_USERXML_CANNOT_WRITE_USER_DATA + ex.Message);
            }

            // Runs after the file is written. _date comes from the loaded file; if it is still
            // later than now, the clock is behind a time already recorded, and the prohibition is
            // reported. If nothing was loaded, _date is 0 and this never fires.
            if (_date > DateTime.Now.ToFileTimeUtc())
            {
                try
                {
                    LicenceProhibition("Date is older.");
                }
                catch
                {
                    throw new LicenceException("Date is older.");
                }

            }
        }

        /// <summary>
        /// Reads and decrypts the settings file into Applications. A missing file is not an error:
        /// the method returns with an empty list and keeps the previous identifier, date and
        /// version. Read errors become an UpdaterException; decryption and parsing run outside the
        /// try, so their errors propagate unchanged.
        /// </summary>
        public static void LoadXml()
        {
            string path = ExternalProperties.GetAppDataFolder() + "\\" + XMLNAME;
            string crxText= "";
            _applications = new List<UserAppXml>();

            try
            {
                if (!File.Exists(path))
                {
                    return;
                }

                using (FileStream reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // UTF8 is only the fallback: with detection on, the byte order mark written by
                    // SaveXml selects big-endian UTF-16.
                    StreamReader se = new StreamReader(reader, Encoding.UTF8, true);

                    // Lines are joined without separators, so any line breaks in the stored
                    // ciphertext are dropped before decryption.
                    while (se.Peek() > -1)
                    {
                        string line = se.ReadLine();//cte radek           
                        crxText += line;//prida na konec                        
                    }
                }
            }
            catch (Exception ex)
            {
                throw new UpdaterException(Messages.ERROR_USERXML_CANNOT_LOAD_USER_DATA + ex.Message);
            }

            ParseXmlText(AES.DeCrypt(crxText));
        }

        /// <summary>
        /// Linear search that returns the first entry with this ID, or null when none matches.
        /// </summary>
        public static UserAppXml GetApplicationByID(string id)
        {
            for (int i = 0; i < _applications.Count; i++)
            {
                if (_applications[i].ID == id)
                    return _applications[i];
            }
            return null;
        }

        /// <summary>
        /// Same as GetApplicationByID but matches on AppKey. RenewApps calls it repeatedly to
        /// remove every entry that shares a key.
        /// </summary>
        public static UserAppXml GetApplicationByKey(string key)
        {
            for (int i = 0; i < _applications.Count; i++)
            {
                if (_applications[i].AppKey == key)
                    return _applications[i];
            }
            return null;
        }

        /// <summary>
        /// Expects a root updater element with a version attribute, and a uuid element with value
        /// and date attributes. If any of these is missing, the indexer yields null and the access
        /// throws. Applications are appended to the list that LoadXml has just reset.
        /// </summary>
        private static void ParseXmlText(string xmlText)
        {
            _xml = new XmlDocument();
            _xml.LoadXml(xmlText);

            _xmlVersion = int.Parse(_xml.GetElementsByTagName("updater")[0].Attributes["version"].Value);//nacte xml verzi updaetru

            var uuid = _xml.GetElementsByTagName("uuid")[0];
            _uuId = uuid.Attributes["value"].Value;//nacte identifikaci počítače
            _date = long.Parse(uuid.Attributes["date"].Value);
            var now = DateTime.Now.ToFileTimeUtc();

            // GetElementsByTagName searches the whole document, so every application element is
            // found wherever it sits.
            var applications = _xml.GetElementsByTagName("application");//projde všechny aplikace

            for (int i = 0; i < applications.Count; i++)
            {
                // Each entry receives the file's version so it knows which attributes to expect.
                UserAppXml ua = new UserAppXml(_xmlVersion);
                ua.Parse(applications[i]);
                _applications.Add(ua);
            }
        }

        /// <summary>
        /// Builds the document in this order: the declaration, the root updater element with the
        /// current XML_VERSION, uuid, the applications wrapper placed first under the root, and
        /// then one application element per entry. The wrapper must exist before the loop because
        /// UserAppXml.PutIntoXml appends into DocumentElement["applications"].
        /// </summary>
        private static void CreateXml()
        {
            _xml = new XmlDocument();
            _xml.CreateXmlDeclaration("1.0", "utf-8", null);

            XmlDeclaration xmldecl = _xml.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement xml=_xml.CreateElement("updater");
            xml.SetAttribute("version",XML_VERSION.ToString());

            // The document is still empty at this point, so DocumentElement is null and the
            // declaration becomes the first node.
            _xml.InsertBefore(xmldecl, _xml.DocumentElement);
            _xml.AppendChild(xml);

            XmlElement uuid = _xml.CreateElement("uuid");
            uuid.SetAttribute("value", _uuId);
            // Keeps the later of the stored date and now. For example, a stored value above the
            // current file time is written back unchanged, so the check in SaveXml keeps firing
            // until the clock passes it.
            if (_date < DateTime.Now.ToFileTimeUtc())
                uuid.SetAttribute("date", DateTime.Now.ToFileTimeUtc().ToString());
            else
                uuid.SetAttribute("date", _date.ToString());
            _xml.DocumentElement.AppendChild(uuid);

            XmlElement applications = _xml.CreateElement("applications");//obal všech aplikací
            // Prepended so that it comes before uuid under the root.
            _xml.DocumentElement.PrependChild(applications);                        

            for (int i = 0; i < _applications.Count; i++)
            {
                _applications[i].PutIntoXml(_xml);//ulozi aplikace
            }
        }

        /// <summary>
        /// Serializes _xml to a string. SaveXml encrypts this text and compares it with the result
        /// of decryption.
        /// </summary>
        private static string GetXmlString()
        {
            TextWriter writer = new StringWriter();
            _xml.Save(writer);
            return writer.ToString();
        }

        /// <summary>
        /// One module of an application together with its installed version details, stored as a
        /// module element that holds a single version child.
        /// </summary>
        public class ModuleXml
        {
            private string _name;

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            private string _iD;

            public string ID
            {
                get { return _iD; }
                set { _iD = value; }
            }

            private string _fileName;

            public string FileName
            {
                get { return _fileName; }
                set { _fileName = value; }
            }

            private string _versionName;

            public string VersionName
            {
                get { return _versionName; }
                set { _versionName = value; }
            }

            private string _versionID;

            public string VersionID
            {
                get { return _versionID; }
                set { _versionID = value; }
            }

            private DateTime _dateOfRelease;

            public DateTime DateOfRelease
            {
                get { return _dateOfRelease; }
                set { _dateOfRelease = value; }
            }

            private DateTime _dateOfInstall;

            public DateTime DateOfInstall
            {
                get { return _dateOfInstall; }
                set { _dateOfInstall = value; }
            }

            private string _revision;

            public string Revision
            {
                get { return _revision; }
                set { _revision = value; }
            }

            private string _release;

            public string Release
            {
                get { return _release; }
                set { _release = value; }            
            }

            /// <summary>
            /// Creates the module element with its version child and appends it to the modules
            /// wrapper supplied by UserAppXml.PutIntoXml.
            /// </summary>
            public void PutIntoXml(XmlDocument xml, XmlElement modules)
            {
                XmlElement module = xml.CreateElement("module");
                module.SetAttribute("name", _name);
                module.SetAttribute("id", _iD);
                module.SetAttribute("filename", _fileName);

                CreateVersion(xml, module);

                modules.AppendChild(module);
            }

            private void CreateVersion(XmlDocument xml, XmlElement module)
            {
                XmlElement version = xml.CreateElement("version");
                version.SetAttribute("name", _versionName);
                version.SetAttribute("id", _versionID);
                // Dates are written in the current culture's short date format, so the time of day
                // is dropped, and DateTime.Parse in ParseModuleElements reads them back under the
                // same culture.
                version.SetAttribute("dateofrelease", _dateOfRelease.ToShortDateString());
                version.SetAttribute("dateofinstall", _dateOfInstall.ToShortDateString());
                version.SetAttribute("revision", _revision);
                version.SetAttribute("release", _release);


                module.AppendChild(version);
            }

            private string _activationCode;

            public string ActivationCode
            {
                get { return _activationCode; }
                set { _activationCode = value; }
            }

            /// <summary>
            /// The name, id and filename attributes are required, and a missing one throws. Child
            /// elements not named version are ignored by ParseModuleElements.
            /// </summary>
            public void Parse(XmlNode module)
            {
                _name = module.Attributes["name"].Value;
                _iD = module.Attributes["id"].Value;
                _fileName = module.Attributes["filename"].Value;

                for (int i = 0; i < module.ChildNodes.Count; i++)
                {
                    ParseModuleElements(module.ChildNodes[i]);
                }
            }

            private void ParseModuleElements(XmlNode node)
            {

                if (node.Name == "version")
                {
                    // Every attribute here is required; a missing one yields a null attribute, and
                    // reading its Value throws.
                    _versionID = node.Attributes["id"].Value;
                    _versionName = node.Attributes["name"].Value;
                    var dateofrelease = node.Attributes["dateofrelease"].Value;

                    var dateofinstall = node.Attributes["dateofinstall"].Value;
                    _revision= node.Attributes["revision"].Value;
                    _release = node.Attributes["release"].Value;

                    // A date that fails to parse is swallowed, and the field keeps its previous
                    // value, which is DateTime.MinValue for a new object.
                    if (dateofrelease != null)
                        try
                        {
                            _dateOfRelease = DateTime.Parse(dateofrelease);
                        }
                        catch { }

                    if (dateofinstall != null)
                        try
                        {
                            _dateOfInstall = DateTime.Parse(dateofinstall);
                        }
                        catch { }
                }                                   
            }
        }

        /// <summary>
        /// One registered application: its identity and version strings, collapsed state, licence
        /// hash, last floating time and modules. The format version given to the constructor
        /// affects only Parse.
        /// </summary>
        public class UserAppXml
        {
            public UserAppXml(int xmlVersion)
            {
                _xmlVersion = xmlVersion;
            }

            /// <summary>
            /// Format version of the file being parsed. Version 1 has no collapsed attribute.
            /// </summary>
            int _xmlVersion;         

            private string _appName;

            public string AppName
            {
                get { return _appName; }
                set { _appName = value; }
            }

            private string _appVersionName;

            public string AppVersionName
            {
                get { return _appVersionName; }
                set { _appVersionName = value; }
            }


            private bool _collapsed;

            public bool Collapsed
            {
                get { return _collapsed; }
                set { _collapsed = value; }
            }

            private string _iD;

            public string ID
            {
                get { return _iD; }
                set { _iD = value; }
            }

            private string _major;

            public string Major
            {
                get { return _major; }
                set { _major = value; }
            }

            private string _minor;

            public string Minor
            {
                get { return _minor; }
                set { _minor = value; }
            }



            private string _licenceHash;

            public string LicenceHash
            {
                get { return _licenceHash; }
                set { _licenceHash = value; }
            }

            /// <summary>
            /// Written with DateTime.ToString and read with DateTime.Parse, both in the current
            /// culture. Parse resets it to DateTime.MinValue first, so an entry without a
            /// lastfloatingtime element gets that value.
            /// </summary>
            public DateTime LastFloatingTime { get; set; }

            private List<ModuleXml> _modules = new List<ModuleXml>();

            public List<ModuleXml> Modules
            {
                get { return _modules; }
                set { _modules = value; }
            }


            private string _appKey;

            public string AppKey
            {
                get { return _appKey; }
                set { _appKey = value; }
            }

            /// <summary>
            /// Produces an application element with its attributes and licencehash,
            /// lastfloatingtime and modules children, then appends it to the applications wrapper,
            /// which must already exist under the root.
            /// </summary>
            public void PutIntoXml(XmlDocument xml)
            {
                XmlElement application = xml.CreateElement("application");

                application.SetAttribute("appname", _appName);
                application.SetAttribute("appversionname", _appVersionName);
                application.SetAttribute("id", _iD);
                application.SetAttribute("major", _major);
                application.SetAttribute("minor", _minor);
               
                application.SetAttribute("appkey", _appKey);
                // bool.ToString gives "True" or "False", and bool.Parse in Parse accepts both.
                application.SetAttribute("collapsed", _collapsed.ToString());

                XmlElement licencehash = xml.CreateElement("licencehash");
                licencehash.SetAttribute("value", _licenceHash);
                application.AppendChild(licencehash);

                XmlElement lastFloatingTime = xml.CreateElement("lastfloatingtime");
                lastFloatingTime.SetAttribute("value", LastFloatingTime.ToString());
                application.AppendChild(lastFloatingTime);

                XmlElement modules = xml.CreateElement("modules");//obal modulu

                for (int i = 0; i < _modules.Count; i++)
                {
                    // Modules are created through the outer class's _xml. When CreateXml is the
                    // caller, that is the same document as xml, so the elements can be appended
                    // here.
                    _modules[i].PutIntoXml(_xml, modules);//ulozi modulu do modules
                }

                application.AppendChild(modules);//prida obal modulu k aplikaci

                xml.DocumentElement["applications"].AppendChild(application);
            }

            /// <summary>
            /// Resets the modules and LastFloatingTime, reads the attributes, then dispatches on
            /// each child element's name; unknown children are skipped.
            /// </summary>
            public void Parse(XmlNode application)
            {
                LastFloatingTime = new DateTime();

                _modules = new List<ModuleXml>();

                _appName = application.Attributes["appname"].Value;
                _appVersionName = application.Attributes["appversionname"].Value;
                _iD = application.Attributes["id"].Value;
                _major = application.Attributes["major"].Value;
                _minor = application.Attributes["minor"].Value;

                _appKey = application.Attributes["appkey"].Value;

                // Version 1 files have no collapsed attribute, so Collapsed keeps its current
                // value, which is false for a new entry.
                if (_xmlVersion >= 2)
                    _collapsed = bool.Parse(application.Attributes["collapsed"].Value);

                for (int i = 0; i < application.ChildNodes.Count; i++)
                {
                    switch (application.ChildNodes[i].Name)
                    {
                        case "modules": ParseModules(application.ChildNodes[i]);                                                      
                            break;
                        case "licencehash": ParseLicenceHash(application.ChildNodes[i]);
                            break;
                        case "lastfloatingtime": LastFloatingTime = DateTime.Parse(application.ChildNodes[i].Attributes["value"].Value);
                            break;
                    }
                }
            }

            public ModuleXml GetModuleByID(string id)
            {
                for (int i = 0; i < _modules.Count; i++)
                {
                    if (_modules[i].ID == id)
                        return _modules[i];
                }
                return null;
            }

            private void ParseLicenceHash(XmlNode licencehash)
            {
                _licenceHash = licencehash.Attributes["value"].Value;
                // The literal text "null" is read back as an empty hash.
                if (_licenceHash == "null") _licenceHash = "";
            }

            /// <summary>
            /// Every child node is parsed as a module, with no check on its name.
            /// </summary>
            private void ParseModules(XmlNode modules)
            {
                for (int j = 0; j < modules.ChildNodes.Count; j++)
                {
                    ModuleXml module = new ModuleXml();

                    module.Parse(modules.ChildNodes[j]);
                    _modules.Add(module);
                }
            }
        }

        /// <summary>
        /// Brings the stored list into line with the server's: downloads the application list,
        /// reloads the file, and replaces each entry with a fresh one built from server data. Only
        /// LastFloatingTime and LicenceHash are kept from the old entry with the same key. Entries
        /// whose key the server no longer lists are dropped, and the result is saved. Nothing
        /// changes when the response is empty or its Status is not zero. Example: stored keys A, B,
        /// B and server keys A, C give A (keeping A's hash) and C.
        /// </summary>
        public static void RenewApps()
        {
            XmlRequest.GetXml("aplikace");
            string xmlText = XmlRequest.XmlText;

            if (!string.IsNullOrWhiteSpace(xmlText))
            {
                AppXml newApp = new AppXml(xmlText);

                if (newApp.Status == 0x00)
                {
                    // Reloads from disk, discarding any unsaved changes in Applications.
                    LoadXml();

                    AppXml.AppNode n;
                    AppXml.ModuleNode m;

                    UserXml.UserAppXml user;
                    UserXml.ModuleXml userModule;

                    for (int i = 0; i < newApp.Applications.Count; i++)
                    {
                        n = newApp.Applications[i];

                        // The version passed here matters only to Parse, which is never called on
                        // this object. Collapsed starts as false and is not copied from the old
                        // entry.
                        user = new UserXml.UserAppXml(1);
                        user.AppKey = n.AppKey;
                        user.AppName = n.AppName;
                        user.AppVersionName = n.AppVersionName;
                        user.ID = n.Id;
                        user.Major = n.Major;
                        user.Minor = n.Minor;

                        for (int j = 0; j < n.Modules.Count; j++)
                        {
                            m = n.Modules[j];

                            // FileName, DateOfInstall and Release are not copied, so they keep
                            // their defaults in the saved module.
                            userModule = new ModuleXml();
                            userModule.ID = m.Id;
                            userModule.Name = m.Name;
                            userModule.VersionID = m.VersionID;
                            userModule.VersionName = m.VersionName;
                            userModule.DateOfRelease = m.DateOfRelease;
                            userModule.Revision = m.Revision;
                            user.Modules.Add(userModule);
                        }

                        UserXml.UserAppXml foundApp = GetApplicationByKey(user.AppKey);
                        if (foundApp != null)
                        {
                            user.LastFloatingTime = foundApp.LastFloatingTime;                            
                            user.LicenceHash = foundApp.LicenceHash;

                            // Removes the matched entry and then every further entry with the same
                            // key, so only one remains once the new entry is added.
                            Applications.Remove(foundApp);

                            foundApp = GetApplicationByKey(user.AppKey);
                            while (foundApp != null)
                            {
                                Applications.Remove(foundApp);
                                foundApp = GetApplicationByKey(user.AppKey);
                            }
                        }

                        Applications.Add(user);
                    }

                    // Walks backwards so that removing an item does not shift the items still to
                    // be checked.
                    for (int i = Applications.Count - 1; i >= 0; i--)
                    {
                        UserAppXml app = Applications[i];

                        bool isThere = false;
                        foreach (var appNow in newApp.Applications)
                        {
                            if (appNow.AppKey == app.AppKey)
                            {
                                isThere = true;
                                break;
                            }
                        }

                        if (!isThere)
                            Applications.Remove(app);
                    }

                    // SaveXml also gives the file a new uuid.
                    SaveXml();
                }
            }
        }
    }
}
