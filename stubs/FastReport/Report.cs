// Stand-in for the report library (no registry here serves it): a report is loaded from its
// template file, gets its data registered, and Show opens a window with the registered tables,
// one tab each with their rows (pictures shown as pictures, an empty cell where there is none),
// titled by the template's report name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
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
                    var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false, RowTemplate = { Height = 120 } };
                    foreach (DataColumn column in table.Columns)
                        if (column.DataType == typeof(byte[]))
                            grid.Columns.Add(new DataGridViewImageColumn { DataPropertyName = column.ColumnName, HeaderText = column.ColumnName, Width = 400 });
                    var none = new Bitmap(1, 1);
                    grid.CellFormatting += (s, e) =>
                    {
                        if (e.Value is byte[] bytes) e.Value = Image.FromStream(new MemoryStream(bytes));
                        else if (e.Value is DBNull && grid.Columns[e.ColumnIndex] is DataGridViewImageColumn) e.Value = none;
                    };
                    page.Controls.Add(grid);
                    tabs.TabPages.Add(page);
                }
                form.Controls.Add(tabs);
                form.ShowDialog();
            }
        }
    }
}

namespace FastReport.Data
{
    // The namespace of the library's data sources, which the viewer imports; nothing of it is
    // called.
    internal static class Namespace { }
}
