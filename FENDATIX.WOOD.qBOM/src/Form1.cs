using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FENDATIX.WOOD.BOMInterfaces.bom.interfaces;

namespace FENDATIX.WOOD.qBOM
{
    /// <summary>
    /// The qBOM window: the report set of info.xml as a tree of books and reports; the checked
    /// reports are remembered in info.xml and made from the BOM file's data.
    /// </summary>
    public class Form1 : Form
    {
        public IBom ib;
        public string fileName;

        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
        private XmlReportSet reportSet;

        public Form1()
        {
            Text = "iBOM";
            Width = 480;
            Height = 520;
            StartPosition = FormStartPosition.CenterScreen;
            // Icons 0 to 3: a book, a title report, a table report and a picture report.
            tree.ImageList = new ImageList();
            for (int i = 0; i < 4; i++) tree.ImageList.Images.Add(new Bitmap(16, 16));
            tree.AfterCheck += Tree_AfterCheck;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            var btnMake = new Button { Text = "Make report", AutoSize = true };
            btnMake.Click += BtnMake_Click;
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnMake);
            Controls.Add(tree);
            Controls.Add(buttons);
            CancelButton = btnClose;
            Load += Form1_Load;
        }

        /// <summary>info.xml lies in the report folder of the qBOM settings, or beside the program.</summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string folder = modRegistry.getRegSettingLocal("", "Path", AppDomain.CurrentDomain.BaseDirectory);
            reportSet = new XmlReportSet(Path.Combine(folder, "info.xml"));
            Text = reportSet.ReportSetName + " - " + Path.GetFileName(fileName);
            foreach (XmlReportBook book in reportSet.Books)
                tree.Nodes.Add(book);
            tree.ExpandAll();
        }

        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node is XmlReport report)
            {
                report.SetChecked();
                reportSet.Save();
            }
        }

        private XmlReport[] CheckedReports()
        {
            return reportSet.Books.SelectMany(b => b.Reports).Where(r => r.Checked).ToArray();
        }

        /// <summary>With a report checked, the parts are grouped and drawn and the report is shown from its folder.</summary>
        private void BtnMake_Click(object sender, EventArgs e)
        {
            XmlReport[] reports = CheckedReports();
            if (reports.Length == 0) return;
            ib.NormaliseData();
            Directory.SetCurrentDirectory(Path.GetDirectoryName(reports[0].FileName));
            ib.MakeReport();
        }
    }
}
