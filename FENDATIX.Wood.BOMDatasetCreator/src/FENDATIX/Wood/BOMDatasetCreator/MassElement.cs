/*
 * Turns AEC mass elements into rows of a BOM dataset. AddMassElementData walks the property sets
 * attached to an entity and picks a builder from each set's definition name: timber, plate or
 * accessory. Each builder fills one row from the set's property values and places it relative to
 * the panel origin stored in the XList. The timber and plate builders also build a rectangular
 * outline whose vertices, angles and side dimensions go into separate shape and dimension tables
 * keyed by the element handle. All builders read through the caller's open transaction, while
 * IsMassElement opens and commits its own.
 */
using System;
using System.Linq;
using Autodesk.Aec.DatabaseServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using FendaTix.AutoCAD.Drawing;
using FendaTix.AutoCAD.Tools;
using FENDATIX.Wood.Global;
using FENDATIX.WoodTimber.Tools;
using FENDATIX.XData;
using FENDATIX.WOOD.BOMInterfaces.bom;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;
using static FENDATIX.Wood.BOMDatasetCreator.BOMDatasetCreator;
using Autodesk.Aec.PropertyData.DatabaseServices;

namespace FENDATIX.Wood.BOMDatasetCreator
{
    public static class MassElement
    {
        
        /// <summary>
        /// Opens a fresh transaction, reads the object and commits in both branches, so nothing is
        /// changed. The check compares only the runtime type's short name, so any class called
        /// MassElement matches whatever its namespace.
        /// </summary>
        public static bool IsMassElement(ObjectId id)
        {
            using (Transaction tr = GlobalTools.NewTrans())
            {
                DBObject dbObj = tr.GetObject(id, OpenMode.ForRead);
                if (dbObj.GetType().Name == "MassElement")
                {
                    dbObj.Dispose();
                    tr.Commit();
                    tr.Dispose();
                    return true;
                }
                dbObj.Dispose();
                tr.Commit();
                tr.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Set names are upper-cased first, so matching ignores case. A set name must contain
        /// TEKWOODS and then is tested for TIMBER, PLATE and TOELEVERING in that order, so a name
        /// holding both TIMBER and PLATE goes to the timber builder. Each matching set adds its own
        /// row. An element with two matching sets therefore yields two rows carrying the same
        /// handle. The entity is cast to the AEC mass element on every match, so a non-mass-element
        /// entity throws there.
        /// </summary>
        public static void AddMassElementData(Entity br, Transaction tr, BomDataSet ds, XList pd, Entity me)
        {
            ObjectIdCollection psIds = PropertyDataServices.GetPropertySets(me);
            
            foreach (ObjectId psId in psIds)
            {
                PropertySet ps = (PropertySet)tr.GetObject(psId, OpenMode.ForRead);
                string psName = ps.PropertySetDefinitionName.ToUpper();
                if (psName.Contains("TEKWOODS"))
                {
                    if (psName.Contains("TIMBER"))
                        AddMETimber(tr, ds, pd, (Autodesk.Aec.DatabaseServices.MassElement)me, ps);
                    else if (psName.Contains("PLATE"))
                        AddMEPlate(tr, ds, pd, (Autodesk.Aec.DatabaseServices.MassElement)me, ps);
                    else if (psName.Contains("TOELEVERING"))
                        AddMEAccessory(br, tr, ds, pd, (Autodesk.Aec.DatabaseServices.MassElement)me, ps);
                }
            }
        }

        /// <summary>
        /// Builds one Timber row plus its TimberShape and TimberShapeDims rows, all tied together
        /// by the element handle in TimberId.
        /// </summary>
        private static void AddMETimber(Transaction tr, BomDataSet ds, XList pd, Autodesk.Aec.DatabaseServices.MassElement me, PropertySet ps)
        {
            BomDataSet.TimberRow row = ds.Timber.NewTimberRow();
            row.TimberId = me.Handle.ToString();
            row.PanelID = pd.GetStrValue("panel_id");
            row.PanelName = pd.GetStrValue("name");
            double panelX = pd.GetRealValue("x");
            double panelY = pd.GetRealValue("y");
            double width = 0;
            double height = 0;
            row.Angle = 0;
            row.Copies = 1;
            row.Rotation = me.Rotation;
            PropertySetDefinition psDef = (PropertySetDefinition)tr.GetObject(ps.PropertySetDefinition, OpenMode.ForRead);
            // Each property value is fetched by name and cast directly: WIDTH, HEIGHT and LENGTH
            // must hold doubles and the text fields strings, or the cast throws. Unlisted
            // properties are ignored. Width and height stay 0 when their property is absent.
            foreach (PropertyDefinition pDef in psDef.Definitions)
            {
                int pId = ps.PropertyNameToId(pDef.Name);
                PropertyValueUnitPair pVal = ps.GetValueAndUnitAt(pId);
                switch (pDef.Name.ToUpper())
                {
                    case "WIDTH":
                        width = (double)pVal.Value;
                        break;
                    case "HEIGHT":
                        height = (double)pVal.Value;
                        break;
                    case "ART_NR":
                        row.ArtNr = (string)pVal.Value;
                        break;
                    case "CODE":
                        row.Code = (string)pVal.Value;
                        break;
                    case "LENGTH":
                        row.Length = RoundLength((double)pVal.Value);
                        break;
                    case "ARTIKELNUMMER_ERP":
                        row.ArtNrERP = (string)pVal.Value;
                        break;
                    case "NOTES":
                        row.Note = (string)pVal.Value;
                        break;
                }
            }
            double startX = me.StartPoint.X;
            double startY = me.StartPoint.Y;
            double startZ = me.StartPoint.Z;
            
            // B always gets the larger rounded side and H the smaller. For example, width 38 and
            // height 140 give B=140, H=38 and Section "140x38". Equal sides take the else branch,
            // with the same result.
            if (width > height)
            {
                row.B = BOMDatasetCreator.Round(width, 0);
                row.H = BOMDatasetCreator.Round(height, 0);
                row.Section = BOMDatasetCreator.Round(width, 0).ToString() + "x" + BOMDatasetCreator.Round(height, 0).ToString();
            }
            else
            {
                row.B = BOMDatasetCreator.Round(height, 0);
                row.H = BOMDatasetCreator.Round(width, 0);
                row.Section = BOMDatasetCreator.Round(height, 0).ToString() + "x" + BOMDatasetCreator.Round(width, 0).ToString();
            }
            // X and Y are made relative to the panel origin read from the XList keys "x" and "y",
            // while Z stays absolute.
            row.X = startX - panelX;
            row.Y = startY - panelY;
            row.Z = startZ;
            // All four end codes are fixed to "1" for mass-element timbers.
            row.SL_EndCode = "1";
            row.SR_EndCode = "1";
            row.TL_EndCode = "1";
            row.TR_EndCode = "1";

            // The corners form an H by B rectangle in the order (0,0), (H,0), (H,B), (0,B).
            Point2d[] pts = new Point2d[]
            {
                new Point2d(0, 0), 
                new Point2d(row.H, 0), 
                new Point2d(row.H, row.B), 
                new Point2d(0, row.B)
            };
            WPoint2dCollection pl = new WPoint2dCollection();
            foreach (Point2d p in pts)
            {
                // Because B was set to the larger side above, this test is false and coordinates
                // are swapped. With B=140 and H=38 the points become (0,0), (0,38), (140,38),
                // (140,0), so B runs along X.
                if (row.H > row.B)
                    pl.Add(new Point2d(p.X, p.Y));
                else
                    pl.Add(new Point2d(p.Y, p.X));
            }
            string csPointStr = "";
            int i = 0;
            // Orientation and start vertex are fixed before angles and dimensions are calculated.
            // The loop below then reads angles[i] by the same index as the vertex order it
            // enumerates.
            pl.SetCounterClockwise();
            pl.SetStartToMinimal();
            pl.CalcAngles();
            pl.CalcOrdDims();
            foreach (Point2d p in pl)
            {
                BomDataSet.TimberShapeRow sr = ds.TimberShape.NewTimberShapeRow();
                sr.TimberId = row.TimberId;
                sr.OrderNum = i;
                // Shape points are shifted by the outline minimum so its lowest corner sits at
                // 0,0. CSPointStr keeps the unshifted coordinates rounded to one decimal, as
                // "x,y;" pairs with a trailing semicolon.
                sr.X = BOMDatasetCreator.RoundLength(p.X - pl.minX);
                sr.Y = BOMDatasetCreator.RoundLength(p.Y - pl.minY);
                sr.SideRef = 0;
                ds.TimberShape.AddTimberShapeRow(sr);
                csPointStr = csPointStr + String.Format("{0},{1};", Math.Round(p.X, 1), Math.Round(p.Y, 1));
                // The angle is set after the row is added. A typed DataRow stays the same object
                // once it is in the table, so the value still lands in the table.
                sr.Angle = Round(NumParse.RadToDeg(pl.angles[i]), 1);
                i = i + 1;
            }
            row.CSPointStr = csPointStr;
            // Side codes follow the source lists: 0 right, 1 top, 2 left, 3 bottom. Right and left
            // values are offset by minX, top and bottom by minY. The int cast truncates, so 37.9
            // is stored as 37.
            foreach (double d in pl.rightDims)
            {
                BomDataSet.TimberShapeDimsRow ddr = ds.TimberShapeDims.NewTimberShapeDimsRow();
                ddr.TimberID = row.TimberId;
                ddr.Side = 0;
                ddr.Value = (int)(d - pl.minX);
                ddr.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(ddr);
            }
            foreach (double d in pl.topDims)
            {
                BomDataSet.TimberShapeDimsRow ddr = ds.TimberShapeDims.NewTimberShapeDimsRow();
                ddr.TimberID = row.TimberId;
                ddr.Side = 1;
                ddr.Value = (int)(d - pl.minY);
                ddr.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(ddr);
            }
            foreach (double d in pl.leftDims)
            {
                BomDataSet.TimberShapeDimsRow ddr = ds.TimberShapeDims.NewTimberShapeDimsRow();
                ddr.TimberID = row.TimberId;
                ddr.Side = 2;
                ddr.Value = (int)(d - pl.minX);
                ddr.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(ddr);
            }
            foreach (double d in pl.bottomDims)
            {
                BomDataSet.TimberShapeDimsRow ddr = ds.TimberShapeDims.NewTimberShapeDimsRow();
                ddr.TimberID = row.TimberId;
                ddr.Side = 3;
                ddr.Value = (int)(d - pl.minY);
                ddr.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(ddr);
            }
            // The parent row is added only after its shape and dimension rows have been written.
            ds.Timber.AddTimberRow(row);
        }

        /// <summary>
        /// Builds one Plate row plus its PlateShape and PlateDims rows, keyed by the element handle
        /// in PlateID.
        /// </summary>
        private static void AddMEPlate(Transaction tr, BomDataSet ds, XList pd, Autodesk.Aec.DatabaseServices.MassElement me, PropertySet ps)
        {
            BomDataSet.PlateRow row = ds.Plate.NewPlateRow();
            row.PlateID = me.Handle.ToString();
            row.PanelID = pd.GetStrValue("panel_id");
            double panelX = pd.GetRealValue("x");
            double panelY = pd.GetRealValue("y");
            double width = 0;
            double height = 0;
            row.Angle = 0;
            row.Copies = 1;
            string layer = "";
            
            PropertySetDefinition psDef = (PropertySetDefinition)tr.GetObject(ps.PropertySetDefinition, OpenMode.ForRead);
            foreach (PropertyDefinition pDef in psDef.Definitions)
            {
                int pId = ps.PropertyNameToId(pDef.Name);
                PropertyValueUnitPair pVal = ps.GetValueAndUnitAt(pId);
                switch (pDef.Name.ToUpper())
                {
                    case "WIDTH":
                        width = (double)pVal.Value;
                        break;
                    case "HEIGHT":
                        height = (double)pVal.Value;
                        break;
                    case "TYPE_PLAAT":
                        row.ArtNr = (string)pVal.Value;
                        break;
                    case "CODE":
                        row.Code = (string)pVal.Value;
                        break;
                    case "LAYER":
                        // Keeps only the first two characters, so "F1_outer" becomes "F1". A value
                        // shorter than two characters makes Substring throw.
                        row.Layer = ((string)pVal.Value).Substring(0, 2);
                        break;
                    case "LENGTH":
                        row.Lenght = RoundLength((double)pVal.Value);
                        break;
                    case "DESCRIPTION":
                        // DESCRIPTION is held in a local here and used only as the fallback
                        // article text below.
                        layer = (string)pVal.Value;
                        break;
                    case "ARTIKELNUMMER_ERP":
                        row.ArtNrERP = (string)pVal.Value;
                        break;
                    case "NOTES":
                        row.Note = (string)pVal.Value;
                        break;
                }
            }
            // Unlike the timber case, B gets the smaller side, treated as thickness. For example,
            // width 1200 and height 18 give B=18 and H=1200.
            if (height > width)
            {
                row.B = BOMDatasetCreator.Round(width, 0);
                row.H = BOMDatasetCreator.Round(height, 0);
            }
            else
            {
                row.B = BOMDatasetCreator.Round(height, 0);
                row.H = BOMDatasetCreator.Round(width, 0);
            }
            // The article text is prefixed with the thickness. With B=18 and TYPE_PLAAT "OSB" it
            // becomes "18mm OSB". When ArtNr is the empty string, the DESCRIPTION value takes its
            // place.
            row.ArtNr = BOMDatasetCreator.Round(row.B, 0).ToString() + "mm " + (row.ArtNr == "" ? layer : row.ArtNr);
            double startX = me.StartPoint.X;
            double startY = me.StartPoint.Y;
            double startZ = me.StartPoint.Z;
            row.X = startX - panelX;
            row.Y = startY - panelY;
            row.Z = startZ;
            // LayerOrd sorts layers as F1, F2, B1, B2 (1 to 4), and any other layer code gets 0.
            switch (row.Layer)
            {
                case "F1":
                    row.LayerOrd = 1;
                    break;
                case "F2":
                    row.LayerOrd = 2;
                    break;
                case "B1":
                    row.LayerOrd = 3;
                    break;
                case "B2":
                    row.LayerOrd = 4;
                    break;
                default:
                    row.LayerOrd = 0;
                    break;
            }
            // The outline is H wide and Lenght long, the LENGTH property rounded by RoundLength.
            WPoint2dCollection pl = new WPoint2dCollection();
            pl.Add(new Point2d(0, 0));
            pl.Add(new Point2d(row.H, 0));
            pl.Add(new Point2d(row.H, row.Lenght));
            pl.Add(new Point2d(0, row.Lenght));
            string pointsStr = "";
            int i = 0;
            // B-side layers are mirrored about the Y axis before the orientation and start vertex
            // are normalised.
            if (row.Layer == "B1" || row.Layer == "B2")
                pl.MirrorY();
            
            pl.SetCounterClockwise();
            pl.SetStartToMinimal();
            pl.CalcAngles();
            pl.CalcOrdDims();
            foreach (Point2d p in pl)
            {
                BomDataSet.PlateShapeRow sr = ds.PlateShape.NewPlateShapeRow();
                sr.PlateID = row.PlateID;
                sr.OrderNum = i;
                // Plate shape points use Round to one decimal, not the RoundLength used for timber
                // shapes.
                sr.X = BOMDatasetCreator.Round(p.X - pl.minX, 1);
                sr.Y = BOMDatasetCreator.Round(p.Y - pl.minY, 1);
                ds.PlateShape.AddPlateShapeRow(sr);
                pointsStr = pointsStr + String.Format("{0},{1};", Math.Round(p.X, 1), Math.Round(p.Y, 1));
                sr.Angle = Round(NumParse.RadToDeg(pl.angles[i]), 1);
                i = i + 1;
            }
            // IsRect is computed after the outline has been normalised.
            row.IsRect = pl.IsRectangular() ? 1 : 0;
            row.PointsStr = pointsStr;
            foreach (double d in pl.rightDims)
            {
                BomDataSet.PlateDimsRow ddr = ds.PlateDims.NewPlateDimsRow();
                ddr.PlateID = row.PlateID;
                ddr.Side = 0;
                ddr.Value = (int)(d - pl.minX);
                ds.PlateDims.AddPlateDimsRow(ddr);
            }
            foreach (double d in pl.topDims)
            {
                BomDataSet.PlateDimsRow ddr = ds.PlateDims.NewPlateDimsRow();
                ddr.PlateID = row.PlateID;
                ddr.Side = 1;
                ddr.Value = (int)(d - pl.minY);
                ds.PlateDims.AddPlateDimsRow(ddr);
            }
            foreach (double d in pl.leftDims)
            {
                BomDataSet.PlateDimsRow ddr = ds.PlateDims.NewPlateDimsRow();
                ddr.PlateID = row.PlateID;
                ddr.Side = 2;
                ddr.Value = (int)(d - pl.minX);
                ds.PlateDims.AddPlateDimsRow(ddr);
            }
            foreach (double d in pl.bottomDims)
            {
                BomDataSet.PlateDimsRow ddr = ds.PlateDims.NewPlateDimsRow();
                ddr.PlateID = row.PlateID;
                ddr.Side = 3;
                ddr.Value = (int)(d - pl.minY);
                ds.PlateDims.AddPlateDimsRow(ddr);
            }
            // Rectangular plates copy the gross area as net area, so AreaNetto is computed only
            // for other shapes.
            row.AreaBrutto = (double)pl.AreaBrutto();
            if (row.IsRect == 1)
                row.AreaNetto = row.AreaBrutto;
            else
                row.AreaNetto = (double)pl.AreaNetto();
            // The outline is disposed only after its areas, dimensions and angles have all been
            // read.
            pl.Dispose();
            ds.Plate.AddPlateRow(row);
        }

        /// <summary>
        /// Builds one Accessory row. The ERP article number comes from the outer entity br, not
        /// from the mass element, while name and length come from the property set.
        /// </summary>
        private static void AddMEAccessory(Entity br, Transaction tr, BomDataSet ds, XList pd, Autodesk.Aec.DatabaseServices.MassElement me, PropertySet ps)
        {
            BomDataSet.AccessoryRow row = ds.Accessory.NewAccessoryRow();
            row.ID = me.Handle.ToString();
            row.PanelID = pd.GetStrValue("panel_id");
            double panelX = pd.GetRealValue("x");
            double panelY = pd.GetRealValue("y");
            // Looks for a text note under the key "AEC_TEXT_NOTE" in br's extension dictionary and
            // uses its text as ArtNrERP, or "" when the key is absent. Any exception during this,
            // for example when br has no extension dictionary, is caught and discarded. In that
            // case ArtNrERP stays unassigned and the row is still built.
            try
            {
                DBDictionary brDict = (DBDictionary)tr.GetObject(br.ExtensionDictionary, OpenMode.ForRead, false);
                if (brDict.Contains("AEC_TEXT_NOTE"))
                {
                    ObjectId noteId = brDict.GetAt("AEC_TEXT_NOTE");
                    TextNote note = (TextNote)tr.GetObject(noteId, OpenMode.ForRead, false);
                    row.ArtNrERP = note.Note;
                    note.Dispose();
                }
                else
                    row.ArtNrERP = "";
                brDict.Dispose();
            }
            catch (Exception)
            {

            }
            PropertySetDefinition psDef = (PropertySetDefinition)tr.GetObject(ps.PropertySetDefinition, OpenMode.ForRead);
            foreach (PropertyDefinition pDef in psDef.Definitions)
            {
                int pId = ps.PropertyNameToId(pDef.Name);
                PropertyValueUnitPair pVal = ps.GetValueAndUnitAt(pId);
                // Only NAME and HEIGHT are read here, and HEIGHT is stored unrounded as the
                // accessory Length.
                switch (pDef.Name.ToUpper())
                {
                    case "NAME":
                        row.Name = (string)pVal.Value;
                        break;
                    case "HEIGHT":
                        row.Length = (double)pVal.Value;
                        break;
                }
            }
            ds.Accessory.AddAccessoryRow(row);
        }
    }
}
