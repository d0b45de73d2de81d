// Stand-in for the report library (no registry here serves it): a report is loaded from its
// template file, gets its data registered, and Show opens a window with the registered tables,
// one tab each, titled by the template's report name.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace FastReport
{
    public class Report
    {
        private readonly List<DataTable> tables = new List<DataTable>();

        /// <summary>The report's name from the template (its ReportName attribute), or the file's.</summary>
        public string ReportName { get; private set; }

        public void Load(string fileName)
        {
            var doc = new XmlDocument();
            doc.Load(fileName);
            string name = doc.DocumentElement?.GetAttribute("ReportName");
            ReportName = string.IsNullOrEmpty(name) ? Path.GetFileNameWithoutExtension(fileName) : name;
        }

        public void RegisterData(DataSet data)
        {
            foreach (DataTable table in data.Tables) tables.Add(table);
        }

        public void Show()
        {
            using (var form = new Form { Text = ReportName, Width = 900, Height = 600 })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (DataTable table in tables)
                {
                    var page = new TabPage(table.TableName + " (" + table.Rows.Count + ")");
                    page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false });
                    tabs.TabPages.Add(page);
                }
                form.Controls.Add(tabs);
                form.ShowDialog();
            }
        }
    }
}
