/*
 * Turns a BOM data set into index tables and a report. SetData stores the data set that every
 * other member reads, so it must be called first. NormaliseData rebuilds the plate index, then the
 * timber index. Each rebuild groups identical rows, writes a shared group id back into every
 * member row, and adds one index row per group carrying a drawing as PNG bytes. MakeReport binds
 * the same data set to a report template, and SaveData writes it out as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using FENDATIX.WOOD.BOMInterfaces.bom.interfaces;
using FENDATIX.WOOD.BOMInterfaces.bom.items;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;
using FENDATIX.WOOD.BOMInterfaces.common;

using System.Data;
using FENDATIX.WOOD.qBOM;
using FastReport;
using FENDATIX.WOOD.qBOM.BomDrawing;

namespace SimpleBom
{
    public class SimpleBomImpl : IBom
    {
        /// <summary>
        /// Null until SetData runs; normalising edits this same object, so callers holding it see
        /// the new ids and index rows.
        /// </summary>
        BomDataSet Dataset;
        /// <summary>
        /// Returned unchanged by IBom.DataVersion.
        /// </summary>
        string DataVer;
        public void SetData(BomDataSet dataset)
        {
            this.Dataset = dataset;

        }

        public void NormaliseData()
        {
            // Both indexes are emptied first, so repeated calls rebuild them rather than append
            // duplicate group ids.
            Dataset.PlateIndex.Clear();
            Dataset.TimberIndex.Clear();
            NormalisePlates();
            NormaliseTimbers();
        }

        private void NormalisePlates()
        {
            var bpd = new BomPlateDrawing();
            // GroupBy keeps the order in which keys first appear, so sorting first makes group ids
            // follow ArtNr, Code, rectangular-first, LayerOrd, H, Lenght. Rows fall into one group
            // only if article, size, point and hole strings and layer all match.
            var plateg = Dataset.Plate.AsEnumerable().OrderBy(p => p.Field<string>("ArtNr"))
                .ThenBy(p => p.Field<string>("Code"))  
                .ThenByDescending(p => p.Field<int>("IsRect")) 
                .ThenBy(p => p.Field<int>("LayerOrd"))
                .ThenBy(p => p.Field<double>("H")) 
                .ThenBy(p => p.Field<double>("Lenght"))
                .GroupBy(p => new {
                    ArtNr = p.Field<string>("ArtNr"),
                    Code = p.Field<string>("Code"),
                    IsRect = p.Field<int>("IsRect"),
                    h = p.Field<double>("H"),
                    lenght = p.Field<double>("Lenght"),
                    NPoints = p.Field<int>("NPoints"),
                    PointsStr = p.Field<string>("PointsStr"),
                    HolesStr = p.Field<string>("HolesStr"),
                    Layer = p.Field<string>("Layer")
                })
                .Select(g => new { Key = g.Key, Plates = g.ToList() });
            // Ids start at 1 and rise by one per group, matching the PlateIndex row added for that
            // group.
            int id = 1;
            foreach (var P in plateg)
            {


                var key = P.Key;
                var dataP = P.Plates;
                Plate bplate=null;
                foreach (var dataRow in dataP)
                {
                    var tid = dataRow.Field<string>("PlateId");
                    // Every row sharing this PlateId receives the group id, not only the grouped
                    // row itself.
                    foreach (var t in Dataset.Plate.Where(t => t.Field<string>("PlateId") == tid))
                    {
                        t.RefIDx = id;
                        // The first matching row of the group becomes the representative plate;
                        // later rows only receive the id.
                        if (bplate == null)
                        {
                            bplate = new Plate(t.ArtNr, t.Code, t.B, t.H, t.Lenght, t.Copies, t.IsRect, t.PlateID, t.RefIDx, "", null, null, null);
                        }
                    }
                    // Shapes and holes are looked up by the representative's PlateId, so each pass
                    // over the group rebuilds the same lists.
                    var shapes = Dataset.PlateShape.Where(s => s.Field<string>("PlateID") == bplate.PlateId).OrderBy(s => s.Field<int>("OrderNum"));
                    var pshapes = new List<ObjShape>();
                    foreach (BomDataSet.PlateShapeRow shape in shapes)
                    {
                        pshapes.Add(new ObjShape(shape.ID, shape.PlateID, shape.X, shape.Y, shape.OrderNum, shape.Angle));
                    }
                    bplate.Shape = pshapes;
                    var holes = new List<PlateHole>();
                    // Holes are ordered by hole number, then by HoleOrder within that number.
                    foreach (BomDataSet.PlateHoleRow hole in Dataset.PlateHole.Where(s => s.Field<string>("PlateID") == bplate.PlateId).OrderBy(s => s.Field<int>("HoleN")).ThenBy(s => s.Field<int>("HoleOrder")))
                    {
                        holes.Add(new PlateHole(hole.PlateID, hole.HoleN, hole.X, hole.Y, hole.Radius, hole.HoleOrder));
                    }
                    bplate.Holes = holes;
                }
                // A rectangular plate without holes gets a null picture; every other plate is
                // drawn and stored as PNG.
                if (bplate.IsRect == 1 && bplate.Holes.Count == 0)
                {
                    Dataset.PlateIndex.AddPlateIndexRow(id, null);
                }
                else
                {
                    Dataset.PlateIndex.AddPlateIndexRow(id, ImageConverter.imageToByteArray(bpd.GetPlateImage(bplate)));
                }
                id++;
            }
            // AcceptChanges marks the id edits and new index rows as unchanged in the data set's
            // change tracking.
            Dataset.Plate.AcceptChanges();
            Dataset.PlateIndex.AcceptChanges();
        }


        private void NormaliseTimbers()
        {
            var btd = new BomTimberDrawing();
            var bcd = new BomTimberCSDrawing();
            var d = Dataset;
            // Cleared here as well, so this method also starts from an empty index when run on its
            // own.
            d.TimberIndex.Clear();
            // Grouping uses the four end descriptions plus cross-section B and H, with no sort, so
            // ids follow each key's first appearance in the Timber table.
            var timbertg = d.Timber.AsEnumerable()
                .GroupBy(p => new {
                    SL_EndCode = p.Field<string>("SL_EndCode"),
                    SL_Alfa = p.Field<double>("SL_Alfa"),
                    SL_Beta = p.Field<double>("SL_Beta"),
                    SL_A = p.Field<double>("SL_A"),
                    SL_B = p.Field<double>("SL_B"),
                    SL_C = p.Field<double>("SL_C"),
                    SL_D = p.Field<double>("SL_D"),
                    SR_EndCode = p.Field<string>("SR_EndCode"),
                    SR_Alfa = p.Field<double>("SR_Alfa"),
                    SR_Beta = p.Field<double>("SR_Beta"),
                    SR_A = p.Field<double>("SR_A"),
                    SR_B = p.Field<double>("SR_B"),
                    SR_C = p.Field<double>("SR_C"),
                    SR_D = p.Field<double>("SR_D"),
                    TL_EndCode = p.Field<string>("TL_EndCode"),
                    TL_Alfa = p.Field<double>("TL_Alfa"),
                    TL_Beta = p.Field<double>("TL_Beta"),
                    TL_A = p.Field<double>("TL_A"),
                    TL_B = p.Field<double>("TL_B"),
                    TL_C = p.Field<double>("TL_C"),
                    TL_D = p.Field<double>("TL_D"),

                    TR_EndCode = p.Field<string>("TR_EndCode"),
                    TR_Alfa = p.Field<double>("TR_Alfa"),
                    TR_Beta = p.Field<double>("TR_Beta"),
                    TR_A = p.Field<double>("TR_A"),
                    TR_B = p.Field<double>("TR_B"),
                    TR_C = p.Field<double>("TR_C"),
                    TR_D = p.Field<double>("TR_D"),
                    B = p.Field<double>("B"),
                    H = p.Field<double>("H")
                })
                .Select(g => new { Key = g.Key, Timbers = g.ToList() });
            int id = 1;
            foreach (var T in timbertg)
            {
                var key = T.Key;
                var dataT = T.Timbers;
                Timber timber = null;

                foreach (var dataRow in dataT)
                {
                    var tid = dataRow.Field<string>("TimberId");
                    foreach (var t in d.Timber.Where(t => t.Field<string>("TimberId") == tid))
                    {
                        t.ReflDx = id;
                        if (timber == null)
                        {
                            // The first matching row supplies the timber used for the group's
                            // drawing and flags.
                            timber = Timber.ParseTimber(t);
                        }
                    }
                }
                var tcsimage = bcd.GetTimberCSImage(timber);
                // The label joins the four end codes with slashes, e.g. E1, E2, E3, E4 give
                // "E1/E2/E3/E4". The last value is 0 when CSShapeDims has entries, otherwise -1.
                d.TimberIndex.AddTimberIndexRow(id, null, null, ImageConverter.imageToByteArray(tcsimage),
                    key.SL_EndCode + "/" + key.SR_EndCode + "/" + key.TL_EndCode + "/" + key.TR_EndCode,
                    (short)(timber.CSShapeDims.Count > 0 ? 0 : -1));
                id++;
            }
            d.Timber.AcceptChanges();
            d.TimberIndex.AcceptChanges();
        }

        public void MakeReport()
        {
            var df = new FastReport.Report();
            // The template path is relative, so it resolves against the process working directory.
            df.Load("bom.frx");
            // Registering the data set lets the template bind to its tables, including the rebuilt
            // index tables.
            df.RegisterData(Dataset);
            df.Show();
        }

        public void SaveData(string fileName)
        {
            // DataSet.WriteXml with only a file name writes the data without its schema.
            Dataset.WriteXml(fileName);

        }

        public static void Main()
        {

        }

        public BomDataSet GetData()
        {
            return Dataset;
        }


        /// <summary>
        /// Explicit interface implementation, reachable only through an IBom reference.
        /// </summary>
        String IBom.DataVersion()
        {
            return DataVer;
        }
    }
}
