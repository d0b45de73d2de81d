/*
 * Turns an AutoCAD 3D solid that carries property data into rows of a BOM dataset. Add3DSolidData
 * walks the property sets attached to the solid and uses each set definition's name to pick the
 * timber path or the accessory path. The timber path fills a Timber row from the set's values and
 * builds a rectangular cross-section from the rounded width and height. It then writes one
 * TimberShape row per corner and TimberShapeDims rows for four sides. The accessory path fills an
 * Accessory row and takes its ERP article number from a text note in the first entity's extension
 * dictionary. Both paths read panel fields from the XList and key their rows by the solid's
 * handle.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;
using FENDATIX.XData;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Aec.PropertyData.DatabaseServices;
using FENDATIX.WoodTimber.Tools;

namespace FENDATIX.Wood.BOMDatasetCreator
{
    public static class AC3DSolid
    {

        /// <summary>
        /// Matching ignores case because the name is upper-cased first. A name containing TIMBER
        /// wins over the accessory test, and a name holding both TOELEVERING and PLATE adds
        /// nothing. Each matching set adds its own row, so a solid with two timber sets yields two
        /// Timber rows with the same handle. Both paths cast the entity to Solid3d, which throws
        /// InvalidCastException for any other entity type.
        /// </summary>
        public static void Add3DSolidData(Autodesk.AutoCAD.DatabaseServices.Entity br, Autodesk.AutoCAD.DatabaseServices.Transaction tr, FENDATIX.WOOD.BOMInterfaces.bom.dataset.BomDataSet ds, FENDATIX.XData.XList pd, Autodesk.AutoCAD.DatabaseServices.Entity me)
        {
            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in PropertyDataServices.GetPropertySets(me))
            {
                Autodesk.Aec.PropertyData.DatabaseServices.PropertySet ps = (Autodesk.Aec.PropertyData.DatabaseServices.PropertySet)tr.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                string psName = ps.PropertySetDefinitionName.ToUpper();
                if (psName.Contains("TEKWOODS"))
                {
                    if (psName.Contains("TIMBER"))
                    {
                        Add3DSTimber(tr, ds, pd, (Autodesk.AutoCAD.DatabaseServices.Solid3d)me, ps);
                    }

                    else if (!psName.Contains("PLATE") && psName.Contains("TOELEVERING"))
                    {
                        Add3DSAccessory(br, tr, ds, pd, (Autodesk.AutoCAD.DatabaseServices.Solid3d)me, ps);
                    }
                }

            }
        }

        /// <summary>
        /// Builds one Accessory row keyed by the solid's handle. The article number comes from the
        /// first entity argument, not from the solid.
        /// </summary>
        private static void Add3DSAccessory(Autodesk.AutoCAD.DatabaseServices.Entity br, Autodesk.AutoCAD.DatabaseServices.Transaction tr, FENDATIX.WOOD.BOMInterfaces.bom.dataset.BomDataSet ds, FENDATIX.XData.XList pd, Autodesk.AutoCAD.DatabaseServices.Solid3d me, Autodesk.Aec.PropertyData.DatabaseServices.PropertySet ps)
        {
            double brepX;
            double brepY;

            //*************************
            //*     Accessory
            //*************************
            BomDataSet.AccessoryRow MyAccessoryRow = ds.Accessory.NewAccessoryRow();
            MyAccessoryRow.ID = ((Autodesk.AutoCAD.DatabaseServices.DBObject)me).Handle.ToString();
            MyAccessoryRow.PanelID = pd.GetStrValue("panel_id");

            brepX = pd.GetRealValue("x");
            brepY = pd.GetRealValue("y");

            // Any exception while reading the extension dictionary or the note is swallowed. The
            // row is then still added, but ArtNrERP is never assigned.
            try
            {
                Autodesk.AutoCAD.DatabaseServices.DBDictionary brEXD = (Autodesk.AutoCAD.DatabaseServices.DBDictionary)tr.GetObject(br.ExtensionDictionary, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false);
                if (brEXD.Contains("AEC_TEXT_NOTE"))
                {
                    Autodesk.AutoCAD.DatabaseServices.ObjectId txtId = brEXD.GetAt("AEC_TEXT_NOTE");
                    Autodesk.Aec.DatabaseServices.TextNote txt = (Autodesk.Aec.DatabaseServices.TextNote)tr.GetObject(txtId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead, false);
                    MyAccessoryRow.ArtNrERP = txt.Note;
                    txt.Dispose();
                }
                else
                {
                    // An empty string marks a dictionary that exists but holds no note.
                    MyAccessoryRow.ArtNrERP = "";
                }
                brEXD.Dispose();
            }
            catch (System.Exception)
            {
            }

            //*****************
            //* set toelevering properties
            //*****************
            Autodesk.Aec.PropertyData.DatabaseServices.PropertySetDefinition psD = (Autodesk.Aec.PropertyData.DatabaseServices.PropertySetDefinition)tr.GetObject(ps.PropertySetDefinition, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            // Only the NAME property is copied, and every other property is read and ignored. The
            // cast throws if the NAME value is not a string.
            foreach (Autodesk.Aec.PropertyData.DatabaseServices.PropertyDefinition def in psD.Definitions)
            {
                int hh = ps.PropertyNameToId(def.Name);
                Autodesk.Aec.PropertyData.DatabaseServices.PropertyValueUnitPair value = ps.GetValueAndUnitAt(hh);

                switch (def.Name.ToUpper())
                {

                    case "NAME":
                        MyAccessoryRow.Name = (string)value.Value;
                        break;
                }
            }

            ds.Accessory.AddAccessoryRow(MyAccessoryRow);
        }
        /// <summary>
        /// Builds a Timber row plus its shape and dimension rows, all keyed by the solid's handle.
        /// Angle and Copies are fixed at 0 and 1 for every row.
        /// </summary>
        private static void Add3DSTimber(Autodesk.AutoCAD.DatabaseServices.Transaction tr, FENDATIX.WOOD.BOMInterfaces.bom.dataset.BomDataSet ds, FENDATIX.XData.XList pd, Autodesk.AutoCAD.DatabaseServices.Solid3d me, Autodesk.Aec.PropertyData.DatabaseServices.PropertySet ps)
        {
            //*************************
            //*           Timber 
            //*************************
            BomDataSet.TimberRow MyTimberRow = ds.Timber.NewTimberRow();

            MyTimberRow.TimberId = ((Autodesk.AutoCAD.DatabaseServices.DBObject)me).Handle.ToString();
            MyTimberRow.PanelID = pd.GetStrValue("panel_id");
            MyTimberRow.PanelName = pd.GetStrValue("name");

            double brepX;
            double brepY;
            // Width and height stay 0 if the set lacks those properties, which gives a 0x0
            // section.
            double h = 0;
            double w = 0;

            brepX = pd.GetRealValue("x");
            brepY = pd.GetRealValue("y");

            MyTimberRow.Angle = 0;
            MyTimberRow.Copies = 1;

            Autodesk.Aec.PropertyData.DatabaseServices.PropertySetDefinition psD = (Autodesk.Aec.PropertyData.DatabaseServices.PropertySetDefinition)tr.GetObject(ps.PropertySetDefinition, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            foreach (Autodesk.Aec.PropertyData.DatabaseServices.PropertyDefinition def in psD.Definitions)
            {
                int hh = ps.PropertyNameToId(def.Name);
                Autodesk.Aec.PropertyData.DatabaseServices.PropertyValueUnitPair value = ps.GetValueAndUnitAt(hh);

                // Property names are matched after upper-casing. Each numeric case casts the boxed
                // value to double, so a value stored as another type throws.
                switch (def.Name.ToUpper())
                {
                    case "WIDTH": //W
                        w = (double)value.Value;
                        break;
                    case "HEIGHT": //H
                        h = (double)value.Value;
                        break;
                    case "ART_NR":
                        MyTimberRow.ArtNr = (string)value.Value;
                        break;
                    case "CODE":
                        MyTimberRow.Code = (string)value.Value;
                        break;
                    case "LENGTH":
                        MyTimberRow.Length = BOMDatasetCreator.RoundLength((double)value.Value);
                        break;
                    case "ARTIKELNUMMER_ERP":
                        MyTimberRow.ArtNrERP = (string)value.Value;
                        break;
                    case "NOTES":
                        MyTimberRow.Note = (string)value.Value;
                        break;

                }
            }

            // B takes the larger of width and height and H the smaller, compared before rounding.
            // For example, width 45 and height 145 take the else branch, giving B=145, H=45 and
            // Section "145x45". Equal values also take the else branch, with the same result.
            if (w > h)
            {
                MyTimberRow.B = BOMDatasetCreator.Round(w, 0);
                MyTimberRow.H = BOMDatasetCreator.Round(h, 0);
                MyTimberRow.Section = BOMDatasetCreator.Round(w, 0) + "x" + BOMDatasetCreator.Round(h, 0);
            }
            else
            {
                MyTimberRow.B = BOMDatasetCreator.Round(h, 0);
                MyTimberRow.H = BOMDatasetCreator.Round(w, 0);
                MyTimberRow.Section = BOMDatasetCreator.Round(h, 0) + "x" + BOMDatasetCreator.Round(w, 0);
            }

            MyTimberRow.SL_EndCode = "1";
            MyTimberRow.SR_EndCode = "1";
            MyTimberRow.TL_EndCode = "1";
            MyTimberRow.TR_EndCode = "1";

            // A rectangle H long along X and B long along Y.
            Autodesk.AutoCAD.Geometry.Point2d[] shape = new Autodesk.AutoCAD.Geometry.Point2d[]{
                new Autodesk.AutoCAD.Geometry.Point2d(0,0)
                ,new Autodesk.AutoCAD.Geometry.Point2d(MyTimberRow.H,0)
                ,new Autodesk.AutoCAD.Geometry.Point2d(MyTimberRow.H,MyTimberRow.B)
                ,new Autodesk.AutoCAD.Geometry.Point2d(0,MyTimberRow.B)
            };
            WPoint2dCollection shapePoints = new WPoint2dCollection();

            foreach (Point2d sp in shape)
            {
                // The swap runs whenever H is not greater than B. For B=145 and H=45 the corners
                // become (0,0),(0,45),(145,45),(145,0), so X runs along the larger side.
                if (MyTimberRow.H > MyTimberRow.B) shapePoints.Add(new Autodesk.AutoCAD.Geometry.Point2d(sp.X, sp.Y));
                else shapePoints.Add(new Autodesk.AutoCAD.Geometry.Point2d(sp.Y, sp.X));
            }

            string csStr = "";
            int j = 0;
            // These four calls run before the loops below, which read angles, minX, minY and the
            // four dimension lists from the collection.
            shapePoints.SetCounterClockwise();
            shapePoints.SetStartToMinimal();
            shapePoints.CalcAngles();
            shapePoints.CalcOrdDims();

            // j serves both as OrderNum and as the index into angles, so angles must hold at least
            // one entry per point.
            foreach (Point2d pt in shapePoints)
            {
                BomDataSet.TimberShapeRow sr = ds.TimberShape.NewTimberShapeRow();
                sr.TimberId = MyTimberRow.TimberId;
                sr.OrderNum = j;
                // Shape rows are stored relative to the collection's minimum corner. CSPointStr
                // instead uses the raw coordinates rounded to one decimal, so corners (0,0) then
                // (0,45) give "0,0;0,45;".
                sr.X = BOMDatasetCreator.RoundLength(pt.X - shapePoints.minX);
                sr.Y = BOMDatasetCreator.RoundLength(pt.Y - shapePoints.minY);
                sr.SideRef = 0;
                ds.TimberShape.AddTimberShapeRow(sr);
                csStr = csStr + "" + System.Math.Round(pt.X, 1) + "," + System.Math.Round(pt.Y, 1) + ";";
                // Angle is set after the row joins the table, and the assignment still reaches the
                // stored row. The value is converted from radians and rounded to one decimal.
                sr.Angle = BOMDatasetCreator.Round(FENDATIX.Wood.Global.NumParse.RadToDeg(shapePoints.angles[j]), 1);
                j++;
            }

            MyTimberRow.CSPointStr = csStr;

            //shapeDimensions
            foreach (double dim in shapePoints.rightDims)
            {
                BomDataSet.TimberShapeDimsRow dimRow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                dimRow.TimberID = MyTimberRow.TimberId;
                dimRow.Side = 0;
                // The cast to int truncates toward zero, so a dim of 145.7 with minX 0 stores 145.
                // Side codes are 0 right, 1 top, 2 left and 3 bottom. Right and left values are
                // offset by minX, while top and bottom values are offset by minY.
                dimRow.Value = (int)(dim - shapePoints.minX);
                dimRow.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(dimRow);
            }
            foreach (double dim in shapePoints.topDims)
            {
                BomDataSet.TimberShapeDimsRow dimRow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                dimRow.TimberID = MyTimberRow.TimberId;
                dimRow.Side = 1;
                dimRow.Value = (int)(dim - shapePoints.minY);
                dimRow.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(dimRow);
            }
            foreach (double dim in shapePoints.leftDims)
            {
                BomDataSet.TimberShapeDimsRow dimRow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                dimRow.TimberID = MyTimberRow.TimberId;
                dimRow.Side = 2;
                dimRow.Value = (int)(dim - shapePoints.minX);
                dimRow.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(dimRow);
            }
            foreach (double dim in shapePoints.bottomDims)
            {
                BomDataSet.TimberShapeDimsRow dimRow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                dimRow.TimberID = MyTimberRow.TimberId;
                dimRow.Side = 3;
                dimRow.Value = (int)(dim - shapePoints.minY);
                dimRow.SideRef = 0;
                ds.TimberShapeDims.AddTimberShapeDimsRow(dimRow);
            }

            // The Timber row is added only after all of its shape and dimension rows.
            ds.Timber.AddTimberRow(MyTimberRow);
        }
    }
}
