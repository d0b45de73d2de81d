/*
 * Parses the reply to the login test request by scanning the first test element anywhere in the
 * document for status children. Their text and type number become Status and StatusId, with the
 * last one winning. UpdaterForm treats StatusId 0 as a successful login.
 */
using System;
using System.Xml;

namespace Updater
{
    public class TestXml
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
        public TestXml(string xml)
        {
            _xml = new XmlDocument();

            try
            {
                _xml.LoadXml(xml);
                Parse();
            }
            catch (Exception)
            {
                throw new Share.InstallException(Share.Messages.ERROR_CANNOT_PARSE_XML);
            }
        }

        private void Parse()
        {
            XmlNodeList list = _xml.GetElementsByTagName("test");
            // No test element at all counts as a refusal with StatusId 1. A test element without a
            // status child instead leaves StatusId at 0.
            if (list.Count == 0)
            {
                _status = "Not authorised";
                _statusId = 1;
                return;
            }

            XmlNode testNode = list[0];

            for (int i = 0; i < testNode.ChildNodes.Count; i++)
            {
                XmlNode node = testNode.ChildNodes[i];

                if (node.Name == "status")
                {
                    _status = node.InnerText;
                    _statusId = int.Parse(node.Attributes["type"].Value);
                }
            }
        }
    }
}
