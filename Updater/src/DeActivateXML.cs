/*
 * Parses a deactivation reply by scanning the first deactivate element anywhere in the document
 * for status children. Each status child sets Status to its text and StatusId to its type number,
 * so the last one wins, and with none they stay null and 0. A document without a deactivate
 * element, or any other failure, throws InstallException from the constructor.
 */
using System;
using System.Xml;

namespace Updater
{
    class DeActivateXML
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
        public DeActivateXML(string xmlText)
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
            XmlNode deactivateNode = _xml.GetElementsByTagName("deactivate")[0];

            for (int i = 0; i < deactivateNode.ChildNodes.Count; i++)
            {
                XmlNode node = deactivateNode.ChildNodes[i];

                if (node.Name == "status")
                {
                    _status = node.InnerText;
                    _statusId = int.Parse(node.Attributes["type"].Value);
                }
            }
        }
    }
}
