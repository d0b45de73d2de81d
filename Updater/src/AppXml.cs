/*
 * Turns an XML reply text into a tree of plain objects. The constructor loads the text, and Parse
 * picks up every application element and the first status element. Each AppNode, ModuleNode,
 * Dependency and XmlProcess then reads its own attributes and children in its own constructor.
 * Attributes read through .Value are required, because a missing one yields a null node and
 * throws. Any exception raised while loading or parsing surfaces as a single InstallException, so
 * a reply is either fully parsed or rejected. Updater.CheckLicence reads Status and copies
 * Applications and their Modules into the user's stored list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;


namespace Updater
{
    class AppXml
    {
        private XmlDocument _xml;

        /// <summary>
        /// One entry per application element, in document order. The list is created in the
        /// constructor only after LoadXml has succeeded.
        /// </summary>
        List<AppNode> _applications;
        public List<AppNode> Applications
        {
            get { return _applications; }
            set { _applications = value; }
        }
        public AppXml(string xmlText)
        {
            _xml = new XmlDocument();


            // Every failure inside this block becomes InstallException with
            // ERROR_CANNOT_PARSE_XML, and the original detail is dropped. That covers malformed
            // XML, a missing required attribute (NullReferenceException) and a bad number or
            // boolean (FormatException), so callers see only one error type.
            try
            {
                _xml.LoadXml(xmlText);
                _applications = new List<AppNode>();

                Parse();

            }
            catch (Exception)
            {
                throw new Share.InstallException(Share.Messages.ERROR_CANNOT_PARSE_XML);
            }

        }
        /// <summary>
        /// Numeric type of the first status element, or 0 when the document has none.
        /// Updater.CheckLicence requires 0 before it stores the applications.
        /// </summary>
        int _status;
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }
       

        private void Parse()
        {
            // GetElementsByTagName searches the whole document at any depth, so application
            // elements nested anywhere are collected, not only direct children of the root.
            XmlNodeList appNodes = _xml.GetElementsByTagName("application");

            // The XmlNodeList indexer returns null rather than throwing when the list is empty, so
            // the null check below is the no-status case.
            XmlNode statusNode = _xml.GetElementsByTagName("status")[0];
            if (statusNode != null)
            {
                // A status element without a type attribute, or with a non-integer type such as
                // "ok", throws here and the whole parse fails.
                _status = int.Parse(statusNode.Attributes["type"].Value);
            }
            else
            {
                _status = 0;
            }


            for (int i = 0; i < appNodes.Count; i++)
            {
                
                AppNode appNode = new AppNode(appNodes[i]);             

                _applications.Add(appNode);
            }
        }

        /// <summary>
        /// One module of an application, filled from a module element's attributes and from its
        /// moduledescription and version children. Install and Remove are not set by parsing and
        /// keep their defaults of true and false.
        /// </summary>
        internal class ModuleNode
        {
            private bool _remove;
            private bool _install = true;
            public bool Install
            {
                get { return _install; }
                set { _install = value; }
            }

            public bool Remove
            {
                get { return _remove; }
                set { _remove = value; }
            }

            private string _changeLog;
            public string ChangeLog
            {
                get { return _changeLog; }
                set { _changeLog = value; }
            }

            private string _info;
            public string Info
            {
                get { return _info; }
                set { _info = value; }
            }

            private string _name;
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            private string _id;       
            public string Id
            {
                get { return _id; }
                set { _id = value; }
            }

            private string _moduleDescription;
            public string ModuleDescription
            {
                get { return _moduleDescription; }
                set { _moduleDescription = value; }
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

            private string _versionType;
            public string VersionType
            {
                get { return _versionType; }
                set { _versionType = value; }
            }

            private string _versionDescription;
            public string VersionDescription
            {
                get { return _versionDescription; }
                set { _versionDescription = value; }
            }

            private bool _main;
            public bool Main
            {
                get { return _main; }
                set { _main = value; }
            }

            private DateTime _dateOfRelease;
            public DateTime DateOfRelease
            {
                get { return _dateOfRelease; }
                set { _dateOfRelease = value; }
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

            private string _productName;
            public string ProductName
            {
                get { return _productName; }
                set { _productName = value; }
            }

            public ModuleNode(XmlNode module)
            {
                // name, id, changelog, info and productname are required; main is optional.
                _name = module.Attributes["name"].Value;
                _id = module.Attributes["id"].Value;

                _changeLog = module.Attributes["changelog"].Value;
                _info = module.Attributes["info"].Value;               

                _productName = module.Attributes["productname"].Value;

                if (module.Attributes["main"] != null)
                {
                    // The comparison is case-sensitive: only "true" sets Main. "True", "1" or a
                    // missing attribute all leave it false.
                    _main = module.Attributes["main"].Value == "true";
                }

                // Child nodes with any other name, such as comments, are passed on and ignored by
                // the switch.
                for (int i = 0; i < module.ChildNodes.Count; i++)
                {
                    ParseModuleElements(module.ChildNodes[i]);
                }
            }

            private void ParseModuleElements(XmlNode node)
            {
                switch (node.Name)
                {
                    case "moduledescription":
                        _moduleDescription = node.InnerText;
                        break;
                    // If several version children occur, each one overwrites the same fields and
                    // the last one wins.
                    case "version":
                        {
                            _versionID = node.Attributes["id"].Value;
                            _versionName = node.Attributes["name"].Value;
                            _versionType = node.Attributes["type"].Value;
                           

                            // dateofrelease, revision and release are required too; a missing one
                            // throws before the check below.
                            string ds = node.Attributes["dateofrelease"].Value;
                            _revision = node.Attributes["revision"].Value;
                            _release = node.Attributes["release"].Value;

                            // An existing attribute's Value is a string, possibly empty, so this
                            // check passes whenever the line above did. An empty or unparseable
                            // date is caught by the empty catch, and DateOfRelease keeps
                            // DateTime.MinValue.
                            if (ds != null)
                            {
                                try
                                {                                    
                                    // DateTime.Parse uses the current culture, so the same
                                    // day-and-month text can be read as different dates on
                                    // machines with different regional settings.
                                    _dateOfRelease = DateTime.Parse(ds);
                                }
                                catch { }
                            }

                            // Takes the InnerText of the whole version element, which includes any
                            // text inside its child elements.
                            _versionDescription = node.InnerText;

                        }
                        break;
                }
            }
        }

        /// <summary>
        /// One application element: its attributes, an optional description, and lists of modules,
        /// dependencies and processes parsed from the matching child sections.
        /// </summary>
        internal class AppNode
        {
            public enum PlatformEnum { x32, x64, all }

            public PlatformEnum Platform { get; set; }
            
            private List<ModuleNode> _modules;
            public List<ModuleNode> Modules
            {
                get { return _modules; }
                set { _modules = value; }
            }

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

            private string _id;
            public string Id
            {
                get { return _id; }
                set { _id = value; }
            }

            private string _appDescription;
            public string AppDescription
            {
                get { return _appDescription; }
                set { _appDescription = value; }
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

            private string _appKey;
            public string AppKey
            {
                get { return _appKey; }
                set { _appKey = value; }
            }

            private bool _activate;
            public bool Activate
            {
                get { return _activate; }
                set { _activate = value; }
            }

            private List<Dependency> _dependencies = new List<Dependency>();
            internal List<Dependency> Dependencies
            {
                get { return _dependencies; }
                set { _dependencies = value; }
            }

            private List<XmlProcess> _processes = new List<XmlProcess>();
            public List<XmlProcess> Processes
            {
                get { return _processes; }
                set { _processes = value; }
            }

            public AppNode(XmlNode application)
            {
                _modules = new List<ModuleNode>();

                _appName = application.Attributes["appname"].Value;
                _appVersionName = application.Attributes["appversionname"].Value;
                _id = application.Attributes["id"].Value;
                _major = application.Attributes["major"].Value;
                _minor = application.Attributes["minor"].Value;
                _appKey = application.Attributes["appkey"].Value;
                // bool.Parse accepts true or false in any letter case, with surrounding
                // whitespace. Anything else, including 1 or yes, throws and fails the whole
                // document.
                _activate = bool.Parse(application.Attributes["activate"].Value);

                string platf = application.Attributes["platform"].Value;
                // When platform holds anything other than all, x32 or x64, no case matches and
                // Platform keeps its default, x32, the enum's first member.
                switch (platf)
                {
                    case "all":
                        Platform = PlatformEnum.all;
                        break;
                    case "x32":
                        Platform = PlatformEnum.x32;
                        break;
                    case "x64":
                        Platform = PlatformEnum.x64;
                        break;
                }


                // Sections may repeat: a second modules, dependencies or processes element appends
                // to the same list. Unknown child names are skipped.
                for (int i = 0; i < application.ChildNodes.Count; i++)
                {
                    switch (application.ChildNodes[i].Name)
                    {
                        case "appdescription":
                            _appDescription = application.ChildNodes[i].InnerText;
                            break;

                        case "modules":

                            ParseModules(application.ChildNodes[i]);

                            break;

                        case "dependencies":

                            ParseDependencies(application.ChildNodes[i]);

                            break;

                        case "processes":

                            ParseProcesses(application.ChildNodes[i]);

                            break;
                    }
                }
            }

            private void ParseModules(XmlNode modules)
            {

                // Every child node becomes a ModuleNode, so the modules section may contain only
                // module elements that carry the required attributes. A comment node there has no
                // attributes and makes the whole parse fail.
                for (int i = 0; i < modules.ChildNodes.Count; i++)
                {
                    ModuleNode module = new ModuleNode(modules.ChildNodes[i]);

                    _modules.Add(module);
                }
            }

            private void ParseDependencies(XmlNode dependencies)
            {
                // Same rule as ParseModules: every child must be an element carrying all six
                // dependency attributes.
                for (int i = 0; i < dependencies.ChildNodes.Count; i++)
                {
                    Dependency dependency = new Dependency(dependencies.ChildNodes[i]);

                    _dependencies.Add(dependency);
                }
            }

            private void ParseProcesses(XmlNode processes)
            {
                // Each child must carry name, programname and a stop value that bool.Parse
                // accepts.
                for (int i = 0; i < processes.ChildNodes.Count; i++)
                {
                    XmlProcess process = new XmlProcess(processes.ChildNodes[i]);

                    _processes.Add(process);
                }
            }
            
            
        }

        /// <summary>
        /// A registry-related requirement of an application. All six attributes are required and
        /// kept as read, except Value, which is normalised in the constructor.
        /// </summary>
        internal class Dependency
        {
            private string _id;
            private string _regPath;
            private string _regValue;
            private string _name;
            private string _productName;
            private string _value;

            public Dependency(XmlNode dependency)
            {
                this._id = dependency.Attributes["id"].Value;
                this._regPath = dependency.Attributes["regpath"].Value;
                this._regValue = dependency.Attributes["regvalue"].Value;
                this._name = dependency.Attributes["name"].Value;
                this._productName = dependency.Attributes["productname"].Value;
                this._value = dependency.Attributes["value"].Value;

                // Leading and trailing backslashes are removed and the text is lower-cased with
                // the current culture; for example, \Software\Tools\ becomes software\tools. Two
                // values differing only in letter case or edge backslashes therefore end up equal.
                this._value = this._value.Trim('\\').ToLower();
            }

            public string Id
            {
                get { return _id; }
                set { _id = value; }
            }

            public string RegPath
            {
                get { return _regPath; }
                set { _regPath = value; }
            }

            public string RegValue
            {
                get { return _regValue; }
                set { _regValue = value; }
            }

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public string ProductName
            {
                get { return _productName; }
                set { _productName = value; }
            }

            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }

        /// <summary>
        /// A process entry of an application, read from name, programname and stop. stop goes
        /// through bool.Parse, with the same accepted forms as activate.
        /// </summary>
        internal class XmlProcess
        {
            private string _name;

            public XmlProcess(XmlNode process)
            {
                this._name = process.Attributes["name"].Value;
                this._programName = process.Attributes["programname"].Value;
                this._stop = bool.Parse(process.Attributes["stop"].Value);
            }

            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            private string _programName;

            public string ProgramName
            {
                get { return _programName; }
                set { _programName = value; }
            }
            private bool _stop;

            public bool Stop
            {
                get { return _stop; }
                set { _stop = value; }
            }
        }
    }
}
