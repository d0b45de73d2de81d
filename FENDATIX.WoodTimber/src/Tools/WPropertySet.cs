/*
 * Creates, version-checks and fills the AEC property set definitions used for timber and plate
 * objects. CheckPropertySetDef finds each definition by name in the drawing's property set
 * dictionary and reads the VER value stored in its XData. When that version is numerically lower
 * than the current constant, it erases the definition and builds a new one from scratch, so no
 * existing property is migrated. The Update...PropertyData methods walk every property set
 * attached to an entity and write values by property name. A set that lacks a name is skipped
 * without error, and failures while building definitions are swallowed.
 */
using System;
using System.Linq;
using Autodesk.Aec.DatabaseServices;
using Autodesk.Aec.PropertyData.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using FendaTix.AutoCAD.Tools;
using FENDATIX.XData;

namespace FENDATIX.WoodTimber.Tools
{
    public static class WPropertySet
    {
        /// <summary>
        /// Dictionary keys under which the two definitions are stored and looked up.
        /// </summary>
        public const string WPSTimberName = "TEKWOODS 3D BIM - Timber";
        public const string WPSPlateName = "TEKWOODS 3D BIM - Plate";
        /// <summary>
        /// Written into the Name property of each updated object's property sets.
        /// </summary>
        public const string WPSTimberObjectName = "TWS - Timber";
        public const string WPSPlateObjectName = "TWS - Plate";

        /// <summary>
        /// Stored as VER in each definition's XData; a stored value numerically below these
        /// triggers a rebuild.
        /// </summary>
        public const string WPSTimberVer = "2.0";
        public const string WPSPlateVer = "2.0";

        /// <summary>
        /// While false, CheckPropertySetDef runs its checks on every call; once true, it does
        /// nothing.
        /// </summary>
        public static bool WPSIsUpdated = false;

        public static void CheckPropertySetDef(DictionaryPropertySetDefinitions psds, Transaction tr)
        {
            string ver;
            if (!WPSIsUpdated)
            {
                // A missing definition is created in its own new transaction, not in the caller's
                // tr.
                if (!psds.Has(WPSTimberName, tr))
                {
                    AddTimberPropertySetDef();
                }
                else
                {
                    PropertySetDefinition propSetDef = (PropertySetDefinition)tr.GetObject(psds.GetAt(WPSTimberName), OpenMode.ForRead);
                    ver = "";
                    // A definition without XData is treated as version "", which the update step
                    // reads as 0, so it gets rebuilt.
                    if (propSetDef.XData != null)
                    {
                        XDataReader xr = new XDataReader(propSetDef.XData);
                        ver = xr.Data.GetStrValue("VER");

                    }
                    // Any mismatch reaches the update method, but only an older version leads to a
                    // rebuild; a stored "3.0" differs from "2.0" yet is left as it is.
                    if (ver != WPSTimberVer)
                    {
                        UpdateTimberPropertySetDef(propSetDef, ver);
                    }
                }
                if (!psds.Has(WPSPlateName, tr))
                {
                    AddPlatePropertySetDef();
                }
                else
                {
                    PropertySetDefinition propSetDef = (PropertySetDefinition)tr.GetObject(psds.GetAt(WPSPlateName), OpenMode.ForRead);
                    ver = "";
                    if (propSetDef.XData != null)
                    {
                        XDataReader xr = new XDataReader(propSetDef.XData);
                        ver = xr.Data.GetStrValue("VER");

                    }
                    if (ver != WPSPlateVer)
                    {
                        UpdatePlatePropertySetDef(propSetDef, ver);
                    }
                }
            }
        }

        private static void UpdateTimberPropertySetDef(PropertySetDefinition dictPropSetDef, string cver)
        {
            double curver = cver == "" ? 0 : Convert.ToDouble(cver);
            if (curver < Convert.ToDouble(WPSTimberVer))
            {
                // UpgradeOpen is needed because the caller opened the definition ForRead.
                dictPropSetDef.UpgradeOpen();
                dictPropSetDef.Erase();
                AddTimberPropertySetDef();
            }
        }


        /// <summary>
        /// Follows the same version rule as the timber update, but wraps the erase in its own new
        /// transaction, which is committed before the replacement is added.
        /// </summary>
        private static void UpdatePlatePropertySetDef(PropertySetDefinition dictPropSetDef, string cver)
        {
            double curver = cver == "" ? 0 : Convert.ToDouble(cver);
            if (curver < Convert.ToDouble(WPSPlateVer))
            {
                Transaction tr1 = GlobalTools.NewTrans();
                dictPropSetDef.UpgradeOpen();
                dictPropSetDef.Erase();
                tr1.Commit();
                AddPlatePropertySetDef();
            }
        }
        /// <summary>
        /// Builds a plate definition with fourteen text and real properties and a VER tag in its
        /// XData, then registers it under WPSPlateName and commits. If any step throws, the
        /// exception is swallowed and the transaction is disposed uncommitted, so nothing is added.
        /// </summary>
        public static void AddPlatePropertySetDef()
        {
            using (Transaction tr = GlobalTools.NewTrans())
            {
                try
                {
                    DictionaryPropertySetDefinitions psds = new DictionaryPropertySetDefinitions(GlobalTools.Db);
                    PropertySetDefinition dictPropSetDef = new PropertySetDefinition();
                    dictPropSetDef.SetToStandard(GlobalTools.Db);
                    dictPropSetDef.SubSetDatabaseDefaults(GlobalTools.Db);

                    dictPropSetDef.Description = "TEKWOODS 3D BIM plate property set";

                    // These names must match the ones UpdatePlatePropertyData writes, or those
                    // values are silently dropped.
                    AddTextPropertyDef(dictPropSetDef, "Name", "Name of the object");
                    AddTextPropertyDef(dictPropSetDef, "ArtNr", "Material property of the plate");
                    AddTextPropertyDef(dictPropSetDef, "Code", "Code of the plate");
                    AddRealPropertyDef(dictPropSetDef, "Thickness", "Thickness of the plate");
                    AddRealPropertyDef(dictPropSetDef, "Width", "Width of the plate");
                    AddRealPropertyDef(dictPropSetDef, "Length", "Length of the plate");
                    AddTextPropertyDef(dictPropSetDef, "Element", "Name of the element");
                    AddRealPropertyDef(dictPropSetDef, "Volume", "Volume of the plate");
                    AddRealPropertyDef(dictPropSetDef, "Area", "Brutto area of the plate");
                    AddTextPropertyDef(dictPropSetDef, "TypePlate", "Type property of the plate");
                    AddTextPropertyDef(dictPropSetDef, "ArtNrERP", "Material ERP property of the plate");
                    AddTextPropertyDef(dictPropSetDef, "Notes", "Notes property of the plate");
                    AddTextPropertyDef(dictPropSetDef, "Layer", "Layer of the timber");
                    AddTextPropertyDef(dictPropSetDef, "IfcBuildingStorey-Name", "Building layer");

                    //Additional general part
                    XDataCreator x = new XDataCreator("TWS_PRO_3D_TIMBER");
                    // CheckPropertySetDef reads this VER value back to decide whether the
                    // definition is current.
                    x.Data.AddPairValue("VER", WPSPlateVer);
                    dictPropSetDef.XData = x.Result();

                    // Add the property set definition to the database
                    psds.AddNewRecord(WPSPlateName, dictPropSetDef);
                    // Registers the new object with the transaction so the commit keeps it along
                    // with its dictionary entry.
                    tr.AddNewlyCreatedDBObject(dictPropSetDef, true);
                    tr.Commit();
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Looks up the property index by name and writes the value. If the set lacks that name or
        /// rejects the value, the set stays unchanged and no error is raised, so a set missing some
        /// fields still receives the others.
        /// </summary>
        private static void UpdatePropertyValue(PropertySet ps, string name, string value)
        {
            try
            {
                int nid = ps.PropertyNameToId(name);
                ps.SetAt(nid, value);
            }
            catch (Exception)
            {
            }
        }
        private static void UpdatePropertyValue(PropertySet ps, string name, double value)
        {
            try
            {
                int nid = ps.PropertyNameToId(name);
                ps.SetAt(nid, value);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes timber data into every attached property set that opens for write, wherever a
        /// property name matches, including sets of other definitions. B goes to Height and H goes
        /// to Width.
        /// </summary>
        public static void UpdateTimberPropertyData(Entity ent, Timber t, Transaction tr, string panelname, string buildinglayer)
        {
            ObjectIdCollection ids = PropertyDataServices.GetPropertySets(ent);
            foreach (ObjectId id in ids)
            {
                // With the last two arguments false, erased sets are not opened and entities on
                // locked layers are not forced open; only sets that end up write-enabled are
                // changed.
                PropertySet ps = (PropertySet)tr.GetObject(id, OpenMode.ForWrite, false, false);
                if (ps.IsWriteEnabled)
                {
                    UpdatePropertyValue(ps, "Name", WPSTimberObjectName);
                    UpdatePropertyValue(ps, "ArtNr", t.Art_nr);
                    UpdatePropertyValue(ps, "Code", t.Code);
                    string sh = "";
                    // Puts the smaller rounded side first, so H 200 with B 80, or H 80 with B 200,
                    // both give "80x200".
                    if (t.H < t.B)
                    {
                        sh = Math.Round(t.H) + "x" + Math.Round(t.B);
                    }
                    else
                    {
                        sh = Math.Round(t.B) + "x" + Math.Round(t.H);
                    }

                    UpdatePropertyValue(ps, "Section", sh);
                    UpdatePropertyValue(ps, "Element", panelname);

                    // Math.Round without a mode rounds halves to even, so 80.5 is stored as 80.
                    UpdatePropertyValue(ps, "Height", Math.Round(t.B, 0));
                    UpdatePropertyValue(ps, "Width", Math.Round(t.H, 0));
                    UpdatePropertyValue(ps, "Length", Math.Round(t.Length, 0));

                    UpdatePropertyValue(ps, "Volume", t.Volume);
                    // Only a null ERP number is filled in, built from section, article number and
                    // code (e.g. "80x200_C24_R"). It is stored back on t, so later updates reuse
                    // it instead of rebuilding it.
                    if (t.ArtNrERP == null)
                    {
                        t.ArtNrERP = sh + "_" + t.Art_nr + "_" + t.Code;
                    }
                    UpdatePropertyValue(ps, "ArtNrERP", t.ArtNrERP);
                    UpdatePropertyValue(ps, "Layer", t.ACLayer);
                    UpdatePropertyValue(ps, "Notes", t.Notes);
                    UpdatePropertyValue(ps, "IfcBuildingStorey-Name", buildinglayer);
                }
            }
        }

        /// <summary>
        /// Plate counterpart of the timber update: B is written as Thickness and H as Width, both
        /// rounded to whole units, and Area comes from AreaBrutto.
        /// </summary>
        public static void UpdatePlatePropertyData(Entity ent, Timber t, Transaction tr, string panelname, string buildinglayer)
        {
            ObjectIdCollection ids = PropertyDataServices.GetPropertySets(ent);
            foreach (ObjectId id in ids)
            {
                PropertySet ps = (PropertySet)tr.GetObject(id, OpenMode.ForWrite, false, false);
                if (ps.IsWriteEnabled)
                {
                    UpdatePropertyValue(ps, "Name", WPSPlateObjectName);
                    UpdatePropertyValue(ps, "ArtNr", t.Art_nr);
                    UpdatePropertyValue(ps, "Code", t.Code);

                    UpdatePropertyValue(ps, "Element", panelname);

                    UpdatePropertyValue(ps, "Thickness", Math.Round(t.B, 0));
                    UpdatePropertyValue(ps, "Width", Math.Round(t.H, 0));
                    UpdatePropertyValue(ps, "Length", Math.Round(t.Length, 0));
                    UpdatePropertyValue(ps, "Volume", t.Volume);
                    UpdatePropertyValue(ps, "Area", t.AreaBrutto);
                    // The plate type is Art_nr's third space-separated part, empty without one.
                    UpdatePropertyValue(ps, "TypePlate", t.Art_nr.Split(' ').ElementAtOrDefault(2) ?? "");
                    // The default ERP number here has no section part: Art_nr "X" with Code "Y"
                    // gives "X_Y". Like the timber case, it is stored back on t.
                    if (t.ArtNrERP == null)
                    {
                        t.ArtNrERP = t.Art_nr + "_" + t.Code;
                    }
                    UpdatePropertyValue(ps, "ArtNrERP", t.ArtNrERP);
                    UpdatePropertyValue(ps, "Layer", t.Lay);
                    UpdatePropertyValue(ps, "Notes", t.Notes);
                    UpdatePropertyValue(ps, "IfcBuildingStorey-Name", buildinglayer);
                }
            }
        }

        /// <summary>
        /// Sets only the Element property; every other property on the accessory's sets keeps its
        /// value.
        /// </summary>
        public static void UpdateAccessoryPropertyData(Entity ent, Transaction tr, string panelname)
        {
            ObjectIdCollection ids = PropertyDataServices.GetPropertySets(ent);
            foreach (ObjectId id in ids)
            {
                PropertySet ps = (PropertySet)tr.GetObject(id, OpenMode.ForWrite, false, false);
                if (ps.IsWriteEnabled)
                {
                    UpdatePropertyValue(ps, "Element", panelname);
                }
            }
        }

        /// <summary>
        /// Timber counterpart of AddPlatePropertySetDef with thirteen properties, using Section and
        /// Height in place of Thickness, Area and TypePlate. A failure likewise leaves nothing
        /// added.
        /// </summary>
        private static void AddTimberPropertySetDef()
        {
            using (Transaction tr = GlobalTools.NewTrans())
            {
                try
                {
                    DictionaryPropertySetDefinitions psds = new DictionaryPropertySetDefinitions(GlobalTools.Db);
                    PropertySetDefinition dictPropSetDef = new PropertySetDefinition();
                    dictPropSetDef.SetToStandard(GlobalTools.Db);
                    dictPropSetDef.SubSetDatabaseDefaults(GlobalTools.Db);

                    dictPropSetDef.Description = "TEKWOODS 3D BIM timber property set";

                    AddTextPropertyDef(dictPropSetDef, "Name", "Name of the object");
                    AddTextPropertyDef(dictPropSetDef, "ArtNr", "Material property of the timber");
                    AddTextPropertyDef(dictPropSetDef, "Code", "Cross section shape code of the timber");
                    AddTextPropertyDef(dictPropSetDef, "Section", "Cross section of the timber");
                    AddRealPropertyDef(dictPropSetDef, "Height", "Height of the timber");
                    AddRealPropertyDef(dictPropSetDef, "Width", "Width of the timber");
                    AddRealPropertyDef(dictPropSetDef, "Length", "Length of the timber");
                    AddTextPropertyDef(dictPropSetDef, "Element", "Name of the element");
                    AddRealPropertyDef(dictPropSetDef, "Volume", "Volume of the timber");
                    AddTextPropertyDef(dictPropSetDef, "ArtNrERP", "Material ERP property of the timber");
                    AddTextPropertyDef(dictPropSetDef, "Notes", "Notes property of the timber");
                    AddTextPropertyDef(dictPropSetDef, "Layer", "Layer of the timber");
                    AddTextPropertyDef(dictPropSetDef, "IfcBuildingStorey-Name", "Building layer");
                    //Additional general part
                    XDataCreator x = new XDataCreator("TWS_PRO_3D_TIMBER");
                    x.Data.AddPairValue("VER", WPSTimberVer);
                    dictPropSetDef.XData = x.Result();

                    // Add the property set definition to the database
                    psds.AddNewRecord(WPSTimberName, dictPropSetDef);
                    tr.AddNewlyCreatedDBObject(dictPropSetDef, true);
                    tr.Commit();
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Adds one Text property to the definition. If creating or adding it throws, that property
        /// is simply absent and the caller carries on building the rest.
        /// </summary>
        private static void AddTextPropertyDef(PropertySetDefinition psd, string name, string descr)
        {
            try
            {
                PropertyDefinition propDef = new PropertyDefinition();
                propDef.SetToStandard(GlobalTools.Db);
                propDef.SubSetDatabaseDefaults(GlobalTools.Db);
                propDef.Name = name;
                propDef.Description = descr;
                propDef.DataType = Autodesk.Aec.PropertyData.DataType.Text;
                psd.Definitions.Add(propDef);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Real-typed twin of AddTextPropertyDef, with the same silent handling of failures.
        /// </summary>
        private static void AddRealPropertyDef(PropertySetDefinition psd, string name, string descr)
        {
            try
            {
                PropertyDefinition propDef = new PropertyDefinition();
                propDef.SetToStandard(GlobalTools.Db);
                propDef.SubSetDatabaseDefaults(GlobalTools.Db);
                propDef.Name = name;
                propDef.Description = descr;
                propDef.DataType = Autodesk.Aec.PropertyData.DataType.Real;
                psd.Definitions.Add(propDef);
            }
            catch (Exception)
            {
            }
        }
    }
}
