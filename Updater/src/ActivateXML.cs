using System;
using System.Xml;

namespace Updater
{
    /// <summary>
    /// Parses an activate reply: the text and integer type of its status child, whether the
    /// licence is floating, and the licence hash.
    /// </summary>
    class ActivateXML
    {
        private XmlDocument _xml;

        string _status;
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        int _statusId;
        public int StatusId
        {
            get { return _statusId; }
            set { _statusId = value; }
        }

        bool _floating;
        public bool Floating
        {
            get { return _floating; }
            set { _floating = value; }
        }

        string _licenceHash;
        public string LicenceHash
        {
            get { return _licenceHash; }
            set { _licenceHash = value; }
        }

        /// <summary>
        /// Any load or parse failure, including a missing activate element or type attribute,
        /// surfaces as InstallException with the generic parse message.
        /// </summary>
        public ActivateXML(string xmlText)
        {
            _xml = new XmlDocument();

            try
            {
                _xml.LoadXml(xmlText);
                Parse();
            }
            catch (Exception)
            {
                throw new Share.InstallException(Share.Messages.ERROR_CANNOT_PARSE_XML);
            }
        }

        private void Parse()
        {
            XmlNode activateNode = _xml.GetElementsByTagName("activate")[0];

            for (int i = 0; i < activateNode.ChildNodes.Count; i++)
            {
                XmlNode node = activateNode.ChildNodes[i];

                if (node.Name == "status")
                {
                    _status = node.InnerText;
                    _statusId = int.Parse(node.Attributes["type"].Value);
                }
                else if (node.Name == "floating")
                    _floating = bool.Parse(node.InnerText);
                else if (node.Name == "licencehash")
                    _licenceHash = node.InnerText;
            }
        }
    }
}
