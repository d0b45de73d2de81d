/*
 * Starts the viewer: takes a BOM file path from the command line or from an open-file dialog,
 * reads it into a typed dataset along with its inline schema, and passes the dataset to a qBom. It
 * then shows Form1 modally, and any failure while loading or displaying ends in an error box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;

namespace FENDATIX.WOOD.qBOM
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string fileName = "";

            // The dialog is skipped only when there is exactly one argument and it names an
            // existing file. If the user cancels the dialog, fileName stays empty and the program
            // exits without showing a window.
            if (args.Length == 1 && System.IO.File.Exists(args[0]))
            {
                fileName = args[0];
            }
            else
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.InitialDirectory = "c:\\";
                openFileDialog1.Filter = "Evnoria BOM files (.twsbdb)|*.twsbdb|XML BOM files (.xml)|*.xml";
                openFileDialog1.FilterIndex = 1;
                openFileDialog1.RestoreDirectory = true;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    fileName = openFileDialog1.FileName;
                }
            }
            if (fileName != "")
            {
                Form1 t = new Form1();
                t.ib = new qBom();
                BomDataSet ds = new BomDataSet();
                try
                {
                    ds.ReadXml(fileName, XmlReadMode.ReadSchema);
                    t.fileName = fileName;
                    t.ib.SetData(ds);
                    t.ShowDialog();

                }
                catch (Exception ex)
                {
                    MessageBox.Show("EVNORIA.3DBIM iBOM error:\n\nSource:" + ex.Source + "\n\nStack:\n" + ex.StackTrace
                        , "EVNORIA.3DBIM iBOM"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error);
                }

            }
        }
    }
}
