/*
 * Keeps six drawing-wide timber values, under the keys OBJ_TYP, LAY, B, H, ART_NR and CODE, as
 * XData pairs on an Xrecord named APPLICATION. That Xrecord sits in a WOODTIMBER dictionary inside
 * the current database's named objects dictionary. Each static property goes through GetValue or
 * SetValue; both fall back to CreateXData with default values when the dictionary or record cannot
 * be opened, then read again. SetValue reads all six pairs, swaps in the one being set and has
 * CreateXData rewrite the whole record. Written values also go into a static cache keyed by
 * drawing and name, which GetValue checks before opening a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDATIX.XData;
using FendaTix.AutoCAD.Tools;
using Autodesk.AutoCAD.DatabaseServices;

namespace FENDATIX.WoodTimber
{
    /// <summary>
    /// Represents the GlobalTimber class.
    /// </summary>
    public class GlobalTimber
    {
        /// <summary>
        /// Timber application name.
        /// </summary>
        public const string globalTimberAppName = "WOODTIMBER";

        /// <summary>
        /// Per-drawing, per-name values already written this session; once a name is here, later gets
        /// skip the drawing, so they do not see changes made to the dictionary by other code.
        /// </summary>
        private static Dictionary<string, object> PropertyCache = new Dictionary<string, object>();

        /// <summary>
        /// Joins the current database's UnmanagedObject pointer, as text, with "|" and the name as
        /// passed, so setting B in two open drawings makes two entries; the name is not upper-cased
        /// here.
        /// </summary>
        private static string CacheKey(string name)
        {
            return FendaTix.AutoCAD.Tools.GlobalTools.Db.UnmanagedObject.ToString() + "|" + name;
        }

        public int Ext_len { get; set; }

        /// <summary>
        /// Return object type from XData.
        /// </summary>
        public static string Obj
        {
            get { return (string)GetValue("OBJ_TYP"); }
            set { SetValue("OBJ_TYP", value); }
        }

        /// <summary>
        /// Returns layer from xdata
        /// </summary>
        public static string Lay
        {
            get { return (string)GetValue("LAY"); }
            set { SetValue("LAY", value); }
        }

        /// <summary>
        /// Returns b
        /// </summary>
        public static double B
        {
            // GetValue returns null when the reader has no data, and unboxing null to double
            // throws, so B and H need a stored number; the unboxing also fails if the stored
            // object is not a double.
            get { return (double)GetValue("B"); }
            set { SetValue("B", value); }
        }

        /// <summary>
        /// Returns h
        /// </summary>
        public static double H
        {
            get { return (double)GetValue("H"); }
            set { SetValue("H", value); }
        }

        /// <summary>
        /// Retuns art_nr
        /// </summary>
        public static string Art_nr
        {
            get { return (string)GetValue("ART_NR"); }
            set { SetValue("ART_NR", value); }
        }

        /// <summary>
        /// Returns code
        /// </summary>
        public static string Code
        {
            get { return (string)GetValue("CODE"); }
            set { SetValue("CODE", value); }
        }

        /// <summary>
        /// name must be one of the six uppercase keys in the switch below; any other name rewrites
        /// the pairs unchanged yet still caches value under that name. value must be a string or a
        /// double matching the key, or the cast throws.
        /// </summary>
        private static void SetValue(string name, object value)
        {
            XData.XDataReader reader = null;
            using (Transaction trans = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                DBDictionary namedDict = trans.GetObject(FendaTix.AutoCAD.Tools.GlobalTools.Db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                // Get application dictionary
                try
                {
                    DBDictionary timberdict = trans.GetObject(namedDict.GetAt(globalTimberAppName), OpenMode.ForRead) as DBDictionary;
                    reader = new XDataReader(((Xrecord)trans.GetObject(timberdict.GetAt("APPLICATION"), OpenMode.ForRead)).XData, globalTimberAppName);
                }
                catch (Exception)
                {
                    // Reached on any failure to open the dictionary or the record: CreateXData
                    // writes defaults (TIMBER3D, empty strings, B and H of 100), and the lookup is
                    // then repeated.
                    CreateXData("TIMBER3D", "", 100, 100, "", "");
                    DBDictionary timberdict = trans.GetObject(namedDict.GetAt(globalTimberAppName), OpenMode.ForRead) as DBDictionary;
                    reader = new XDataReader(((Xrecord)trans.GetObject(timberdict.GetAt("APPLICATION"), OpenMode.ForRead)).XData, globalTimberAppName);
                }
                trans.Commit();
            }
            // change a value
            if (reader.Data != null)
            {
                // All six current values are read so the rewrite below keeps the ones not being
                // set.
                string obj = (string)reader.Data["OBJ_TYP"];
                string lay = (string)reader.Data["LAY"];
                string art = (string)reader.Data["ART_NR"];
                string code = (string)reader.Data["CODE"];
                double h = (double)reader.Data["H"];
                double b = (double)reader.Data["B"];
                switch (name)
                {
                    case "OBJ_TYP": obj = (string)value; break;
                    case "LAY": lay = (string)value; break;
                    case "CODE": code = (string)value; break;
                    case "ART_NR": art = (string)value; break;
                    case "H": h = (double)value; break;
                    case "B": b = (double)value; break;
                }
                CreateXData(obj, lay, b, h, art, code);
                // Caching after the rewrite lets later gets of this name in this drawing return
                // value without reading the record.
                PropertyCache[CacheKey(name)] = value;
            }
        }

        /// <summary>
        /// Builds the six pairs in a fixed order and stores them on the APPLICATION Xrecord,
        /// creating the WOODTIMBER dictionary and the record when they cannot be opened.
        /// </summary>
        private static void CreateXData(string obj, string lay, double b, double h, string art_nr, string code)
        {
            XData.XDataCreator creator = new XData.XDataCreator(globalTimberAppName);
            creator.Data.AddPairValue("OBJ_TYP", obj);
            creator.Data.AddPairValue("LAY", lay);
            creator.Data.AddPairValue("B", b);
            creator.Data.AddPairValue("H", h);
            creator.Data.AddPairValue("ART_NR", art_nr);
            creator.Data.AddPairValue("CODE", code);
            using (Transaction trans = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                DBDictionary namedDict = trans.GetObject(FendaTix.AutoCAD.Tools.GlobalTools.Db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                Xrecord xr = null;
                // Get/create application dictionary
                try
                {
                    DBDictionary timberdict = trans.GetObject(namedDict.GetAt(globalTimberAppName), OpenMode.ForWrite) as DBDictionary;
                    xr = (Xrecord)trans.GetObject(timberdict.GetAt("APPLICATION"), OpenMode.ForWrite);
                }
                catch (Exception)
                {
                    // Any failure lands here, including a WOODTIMBER dictionary that exists
                    // without the record. A new dictionary and record are then always set under
                    // the same names, and each is registered with the transaction after it is
                    // added to its owner.
                    xr = new Xrecord();
                    DBDictionary timberdict = new DBDictionary();
                    namedDict.SetAt(globalTimberAppName, timberdict);
                    trans.AddNewlyCreatedDBObject(timberdict, true);

                    timberdict.SetAt("APPLICATION", xr);
                    trans.AddNewlyCreatedDBObject(xr, true);
                }
                // Update the Xrecord's data
                if (xr != null)
                {
                    // The pairs go into the Xrecord's XData, which is what GetValue and SetValue
                    // open, not its Data.
                    xr.XData = creator.Result();
                }
                trans.Commit();
            }
        }

        private static object GetValue(string name)
        {
            // Only SetValue fills the cache, so a name never set in this drawing is read from the
            // record on every get.
            if (PropertyCache.TryGetValue(CacheKey(name), out object cached))
                return cached;

            XData.XDataReader reader = null;
            using (Transaction trans = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                DBDictionary namedDict = trans.GetObject(FendaTix.AutoCAD.Tools.GlobalTools.Db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                // Get application dictionary
                try
                {
                    DBDictionary timberdict = trans.GetObject(namedDict.GetAt(globalTimberAppName), OpenMode.ForRead) as DBDictionary;
                    reader = new XDataReader(((Xrecord)trans.GetObject(timberdict.GetAt("APPLICATION"), OpenMode.ForRead)).XData, globalTimberAppName);
                }
                catch (Exception)
                {
                    // Same default fallback as SetValue, so reading from a drawing without the
                    // record creates it first.
                    CreateXData("TIMBER3D", "", 100, 100, "", "");
                    DBDictionary timberdict = trans.GetObject(namedDict.GetAt(globalTimberAppName), OpenMode.ForRead) as DBDictionary;
                    reader = new XDataReader(((Xrecord)trans.GetObject(timberdict.GetAt("APPLICATION"), OpenMode.ForRead)).XData, globalTimberAppName);
                }
                trans.Commit();
            }
            // get a value
            if (reader.Data != null)
            {
                // The key is looked up upper-cased, so lowercase names also match here.
                return reader.Data[name.ToUpper()];
            }
            else
                return null;
        }
    }
}
