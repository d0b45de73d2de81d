/*
 * Wraps one report XML element as a tree node. The constructor copies the element's attributes
 * into properties and picks an icon from the report type. SetChecked later writes the node's
 * checkbox state back into that same element.
 */
using System.Xml;
using System.Windows.Forms;

namespace FENDATIX.WOOD.qBOM
{
    public class XmlReport : TreeNode
    {
        XmlElement Report;

        public XmlReport(XmlElement report, string path)
        {
            Report = report;
            // Name, FileName and Type must all be present, because a missing one gives a null
            // attribute and the Value access throws. Paths are joined by plain concatenation, so
            // path needs its own trailing separator.
            ReportName = report.Attributes["Name"].Value;
            FileName = path + report.Attributes["FileName"].Value;
            Type = Report.Attributes["Type"].Value;

            if (Report.Attributes["Logo"] != null)
                Logo = path + report.Attributes["Logo"].Value;
            if (Report.Attributes["DataObject"] != null)
                DataObject = report.Attributes["DataObject"].Value;
            if (Report.Attributes["DataSource"] != null)
                DataSource = report.Attributes["DataSource"].Value.Split(',');
            if (Report.Attributes["IsOrder"] != null)
                IsOrder = report.Attributes["IsOrder"].Value == "true";

            if (Report.HasAttribute("Checked") && Report.Attributes["Checked"].Value == "true")
            {
                Checked = true;
            }

            Text = ReportName;

            // Pick the tree icon by report type
            int icon = -1;
            if (Type == "title_report")
                icon = 1;
            else if (Type == "table_report")
                icon = 2;
            else if (Type == "picture_report")
                icon = 3;

            // Any other report type keeps the node's default image index.
            if (icon >= 0)
            {
                ImageIndex = icon;
                SelectedImageIndex = icon;
            }
        }

        public void SetChecked()
        {
            Report.SetAttribute("Checked", Checked ? "true" : "false");
        }

        public string ReportName { get; set; }

        public string FileName { get; set; }

        public string Type { get; set; }

        public string Logo { get; set; }

        public string DataObject { get; set; }

        public string[] DataSource { get; set; }

        public bool IsOrder { get; set; }
    }
}
