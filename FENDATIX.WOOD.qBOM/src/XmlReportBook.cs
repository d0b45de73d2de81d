/*
 * Builds a tree node for one ReportBook element. It reads the book's Name attribute, wraps each
 * Report element found under the book as a child XmlReport node, and uses the name as its label.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace FENDATIX.WOOD.qBOM
{
    public class XmlReportBook:TreeNode
    {
        public XmlReportBook(XmlElement book,string path)
        {
            Reports = new List<XmlReport>();
            // A missing Name attribute makes the indexer return null, so reading Value throws.
            this.BookName = book.Attributes["Name"].Value;
            // GetElementsByTagName searches all descendants, not just direct children.
            foreach (XmlElement report in book.GetElementsByTagName("Report"))
            {

                Reports.Add(new XmlReport(report,path));
            }

            this.Text = BookName;
            this.ImageIndex = 0;
            foreach (var r in this.Reports)
                this.Nodes.Add(r);


        }
        public string BookName { get; set; }
        public List<XmlReport> Reports { get; set; }
    }
}
