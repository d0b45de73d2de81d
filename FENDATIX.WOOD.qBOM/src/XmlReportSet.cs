/*
 * Loads an XML report-set file and reads the Name of its first ReportSet element. It turns every
 * ReportBook element into an XmlReportBook tree node, passing each one the file path minus its
 * last eight characters. Save writes the document back to the same file it was loaded from.
 */
using FastReport.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace FENDATIX.WOOD.qBOM
{
    public class XmlReportSet : XmlDocument
    {
        string filepath;
        string fileName;
        public XmlReportSet(string filename)
        {

            if (File.Exists(filename))
            {
                this.fileName = filename;
                this.Load(filename);
                // This removes the last eight characters, so for example "C:\set\info.xml" becomes
                // "C:\set\".
                this.filepath = filename.Remove(filename.Length - 8);
                this.Books = new List<XmlReportBook>();
                // With no ReportSet element the index yields null, so the next line throws.
                XmlElement e = (XmlElement)this.GetElementsByTagName("ReportSet")[0];

                this.ReportSetName = e.Attributes["Name"].Value;
                
                foreach (XmlElement book in this.GetElementsByTagName("ReportBook"))
                    this.Books.Add(new XmlReportBook(book,filepath));



            }
            else throw new Exception("Nebyl nalezen info.xml");

        }

        public void Save()
        {
            base.Save(fileName);
        }

        public string ReportSetName { get; set; }
        public List<XmlReportBook> Books { get; set; }
        public string FilePath { get; set; }
    }
}
