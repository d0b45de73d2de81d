/*
 * Holds a loaded BOM dataset and builds its index tables from it. SetData stores the dataset and
 * reads its data version, and every other method reads that field, so SetData comes first.
 * NormaliseData rebuilds the timber and plate indexes. Each pass sorts and groups rows whose
 * drawing-relevant columns match, writes one group id into every member row, renders one image set
 * per group with the drawing classes, and stores it as an index row under that id. MakeReport
 * hands the whole dataset to a FastReport template and shows it.
 */
using FastReport;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;
using FENDATIX.WOOD.BOMInterfaces.bom.interfaces;
using FENDATIX.WOOD.BOMInterfaces.bom.items;
using FENDATIX.WOOD.qBOM.BomDrawing;
using FENDATIX.WOOD.qBOM.BomDrawing.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

namespace FENDATIX.WOOD.qBOM
{
    public class qBom: IBom
    {
        /// <summary>
        /// The dataset passed to SetData, shared by all methods. GetData returns this same
        /// instance, so changes made by NormaliseData are visible to the caller.
        /// </summary>
        BomDataSet Dataset;
        /// <summary>
        /// Version string from the dataset's first AppData row, or "1.0" when none can be read.
        /// </summary>
        string DataVer;

        public void SetData(BomDataSet dataset)
        {
            Dataset = dataset;
            try
            {
                // Only the first AppData row counts, because the loop breaks after one assignment.
                // An empty table, or any exception while reading, falls back to version "1.0"
                // instead of failing the load.
                var avr = from s in Dataset.AppData select s;
                if (avr.Any())
                {
                    foreach(BomDataSet.AppDataRow r in avr)
                    {
                        DataVer = r.BOMDataVersion;
                        break;
                    }
                }
                else
                {
                    DataVer = "1.0";
                }
            }
            catch (Exception ex)
            {
                DataVer = "1.0";
                Debug.Print(ex.StackTrace);
            }
        }

        public void NormaliseData()
        {
            // Clearing first makes repeated calls rebuild the indexes rather than append a second
            // set of rows. Timbers are normalised before plates, and each pass numbers its own ids
            // from 1.
            Dataset.PlateIndex.Clear();
            Dataset.TimberIndex.Clear();
            NormaliseTimbers();
            NormalisePlates();
        }

        /// <summary>
        /// Gives each group of plates with identical layout columns one id, starting at 1, and
        /// stores it in RefIDx of every Plate row that shares a member's PlateId. It adds one
        /// PlateIndex row per group carrying a drawing, or null for plain rectangles. GroupBy keeps
        /// the order in which keys first appear, so ids follow the sort: ArtNr, Code, rectangles
        /// first (IsRect descending), then LayerOrd, H and Lenght.
        /// </summary>
        void NormalisePlates()
        {
            FENDATIX.WOOD.qBOM.BomDrawing.BomPlateDrawing Drawing = new FENDATIX.WOOD.qBOM.BomDrawing.BomPlateDrawing();
            System.Data.DataTable table = Dataset.Plate;
            // Group all of the plates by layout view characteristics
            var plateGroups = table.AsEnumerable()
                    .OrderBy(p => p.Field<string>("ArtNr"))
                    .ThenBy(p => p.Field<string>("Code"))
                    .ThenByDescending(p => p.Field<int>("IsRect"))
                    .ThenBy(p => p.Field<int>("LayerOrd"))
                    .ThenBy(p => p.Field<double>("H"))
                    .ThenBy(p => p.Field<double>("Lenght"))
                    .GroupBy(p => new
                    {
                        Note = p.Field<string>("Note"),
                        ArtNrERP = p.Field<string>("ArtNrERP"),
                        ArtNr = p.Field<string>("ArtNr"),
                        Code = p.Field<string>("Code"),
                        IsRect = p.Field<int>("IsRect"),
                        H = p.Field<double>("H"),
                        Lenght = p.Field<double>("Lenght"),
                        NPoints = p.Field<int>("NPoints"),
                        PointsStr = p.Field<string>("PointsStr"),
                        HolesStr = p.Field<string>("HolesStr"),
                        Layer = p.Field<string>("Layer")
                    }
                    , (key, plates) => new { Key = key, Plates = plates.ToList() }
                    );

            // Raised once per group after its rows are processed, so all plates in a group share
            // one id; for example, the third group gets 3.
            int idPlate = 1;
            // Loop through all of the (unique) plate layout view groups
            foreach (var plateGroup in plateGroups)
            {
                var plateKey = plateGroup.Key;
                var plateList = plateGroup.Plates;
                FENDATIX.WOOD.BOMInterfaces.bom.items.Plate bplate = null;
                bool first = true;

                // Loop through all plates of this (specific) layout view group and normalise the Plate table
                foreach (DataRow dr in plateList)
                {
                    string tid = dr.Field<string>("PlateId");

                    // Every Plate row with this PlateId gets the group id, not only dr itself.
                    var plateRows = Dataset.Plate.Where(t => t.Field<string>("PlateId") == tid);
                    foreach (BomDataSet.PlateRow prow in plateRows)
                    {
                        prow.RefIDx = idPlate;
                        // The item used for drawing is built from the group's first matching row
                        // only, since the later rows share its layout columns.
                        if (bplate == null)
                        {
                            bplate = new FENDATIX.WOOD.BOMInterfaces.bom.items.Plate(prow.ArtNr, prow.Code, prow.B,
                                prow.H, prow.Lenght, prow.Copies, prow.IsRect, prow.PlateID, prow.RefIDx, "",
                                null, null, null
                            );
                        };
                    }
                    // first limits the shape, hole, dims and image work to the group's first
                    // plate, giving one PlateIndex row per group.
                    if (first == true)
                    {
                        Debug.WriteLine("Plate " + idPlate);

                        // Add layout view shape info
                        var shapeRows = from s in Dataset.PlateShape
                                        where s.Field<string>("PlateID") == bplate.PlateId
                                        orderby s.Field<Int32>("OrderNum")
                                        select s;
                        List<ObjShape> oshape = new List<ObjShape>();
                        foreach (BomDataSet.PlateShapeRow s in shapeRows)
                        {
                            oshape.Add(new FENDATIX.WOOD.BOMInterfaces.bom.items.ObjShape(s.ID, s.PlateID, s.X, s.Y, s.OrderNum, s.Angle));
                        }
                        bplate.Shape = oshape;

                        // Add layout view hole info
                        var holeRows = from s in Dataset.PlateHole
                                       where s.Field<string>("PlateID") == bplate.PlateId
                                       orderby s.Field<Int32>("HoleN"), s.Field<Int32>("HoleOrder")
                                       select s;
                        List<PlateHole> holes = new List<PlateHole>();
                        foreach (BomDataSet.PlateHoleRow s in holeRows)
                        {
                            holes.Add(new FENDATIX.WOOD.BOMInterfaces.bom.items.PlateHole(s.PlateID, s.HoleN, s.X, s.Y, s.Radius, s.HoleOrder));
                        }
                        bplate.Holes = holes;

                        // Add layout view dims info
                        var dimRows = from s in Dataset.PlateDims
                                      where s.Field<string>("PlateID") == bplate.PlateId
                                      orderby s.Field<int>("Side"), s.Field<int>("Value")
                                      select s;
                        List<ObjDim> odims = new List<ObjDim>();
                        foreach (BomDataSet.PlateDimsRow s in dimRows)
                        {
                            ObjDim odim = new ObjDim(s.PlateID, s.Side, s.Value);
                            // Duplicates are dropped through ObjDim's Equals, so a side/value pair
                            // listed twice appears only once.
                            if(!odims.Contains(odim)) odims.Add(odim);
                        }
                        bplate.OrdDims = odims;
                        // Generate image only for plate with shape or with holes


                        // Save image in Plate layout view table
                        if(bplate.IsRect == 1 && bplate.Holes.Count == 0)
                        {
                            Dataset.PlateIndex.AddPlateIndexRow(idPlate, null);
                        }
                        else
                        {
                            Dataset.PlateIndex.AddPlateIndexRow(idPlate, FENDATIX.WOOD.qBOM.BomDrawing.Tools.ImageConverter.imageToByteArray(Drawing.GetPlateImage(bplate)));
                        }
                        first = false;
                    }
                }
                idPlate++;
            }
            // Finalise table changes
            Dataset.Plate.AcceptChanges();
            // AcceptChanges marks the RefIDx edits and the new index rows as unchanged, so they no
            // longer show up as pending changes.
            Dataset.PlateIndex.AcceptChanges();
        }

        /// <summary>
        /// Groups timbers whose end cuts, section, note, codes, shape strings and holes all match,
        /// and gives each group one ReflDx id starting at 1. Within a group, rows are sorted by
        /// Length, and TimlDx counts length changes across the whole pass. Each group gets one
        /// TimberIndex row holding top, side and cross-section images plus its end codes.
        /// </summary>
        void NormaliseTimbers()
        {
            BomTimberDrawing Drawing = new BomTimberDrawing();
            BomTimberCSDrawing CSDrawing = new BomTimberCSDrawing();
            BomTimberNSSDrawing NSSDrawing = new BomTimberNSSDrawing();

            BomDataSet ds = Dataset;
            // This table is also cleared by NormaliseData; clearing it here stops a direct call
            // from appending to old rows.
            ds.TimberIndex.Clear();
            DataTable table = ds.Timber;

            // Only Shape orders the rows before grouping, so ids follow the groups' first
            // appearance in Shape order.
            var timberGroups = table.AsEnumerable()
                    .OrderBy(t => t.Field<string>("Shape"))
                    .GroupBy(t => new {
                        SL_EndCode = t.Field<string>("SL_EndCode"),
                        SL_Alfa = t.Field<double>("SL_Alfa"),
                        SL_Beta = t.Field<double>("SL_Beta"),
                        SL_A = t.Field<double>("SL_A"),
                        SL_B = t.Field<double>("SL_B"),
                        SL_C = t.Field<double>("SL_C"),
                        SL_D = t.Field<double>("SL_D"),

                        SR_EndCode = t.Field<String>("SR_EndCode"),
                        SR_Alfa = t.Field<double>("SR_Alfa"),
                        SR_Beta = t.Field<double>("SR_Beta"),
                        SR_A = t.Field<double>("SR_A"),
                        SR_B = t.Field<double>("SR_B"),
                        SR_C = t.Field<double>("SR_C"),
                        SR_D = t.Field<double>("SR_D"),

                        TL_EndCode = t.Field<string>("TL_EndCode"),
                        TL_Alfa = t.Field<double>("TL_Alfa"),
                        TL_Beta = t.Field<double>("TL_Beta"),
                        TL_A = t.Field<double>("TL_A"),
                        TL_B = t.Field<double>("TL_B"),
                        TL_C = t.Field<double>("TL_C"),
                        TL_D = t.Field<double>("TL_D"),

                        TR_EndCode = t.Field<string>("TR_EndCode"),
                        TR_Alfa = t.Field<double>("TR_Alfa"),
                        TR_Beta = t.Field<double>("TR_Beta"),
                        TR_A = t.Field<double>("TR_A"),
                        TR_B = t.Field<double>("TR_B"),
                        TR_C = t.Field<double>("TR_C"),
                        TR_D = t.Field<double>("TR_D"),

                        B = t.Field<double>("B"),
                        H = t.Field<double>("H"),

                        Note = t.Field<string>("Note"),
                        ArtNrERP = t.Field<string>("ArtNrERP"),
                        ArtNr = t.Field<string>("ArtNr"),
                        Code = t.Field<string>("Code"),
                        Shape = t.Field<string>("Shape"),
                        SidePointStr = t.Field<string>("SidePointStr"),
                        TopPointStr = t.Field<string>("TopPointStr"),
                        CSPointStr = t.Field<string>("CSPointStr"),
                        HolesStr = t.Field<string>("HolesStr")
                    },
                    (key, timbers) => new { Key = key, Timbers = timbers.ToList() }
                    );

            int idTimber = 1;
            // This counter is not reset per group, so length ids keep counting across groups.
            int idTimml = 0;
            // Loop through all of the (unique) timber layout view groups
            foreach (var timberGroup in timberGroups)
            {
                var timberKey = timberGroup.Key;
                var timberList = timberGroup.Timbers.OrderBy(row => row.Field<double>("Length"));
                double timberLength = 0;
                FENDATIX.WOOD.BOMInterfaces.bom.items.Timber timber = null;

                foreach (DataRow dr in timberList)
                {
                    string tid = dr.Field<string>("TimberId");
                    // A new length id starts at each group's first row, because timberLength is
                    // reset to 0, and again whenever Length changes. Example: a group with lengths
                    // 2000, 2000, 3000 that follows a group ending at 4 gets 5, 5, 6. A Length of
                    // exactly 0 increments the counter on every row.
                    if(timberLength==0 || timberLength!= dr.Field<double>("Length"))
                    {
                        timberLength = dr.Field<double>("Length");
                        idTimml++;
                    }

                    var timberRows = ds.Timber.Where(t => t.Field<string>("TimberId") == tid);
                    foreach (BomDataSet.TimberRow trow in timberRows)
                    {
                        // All rows with this TimberId get both ids, and the drawing item comes
                        // from the first matched row.
                        trow.ReflDx = idTimber;
                        trow.TimlDx = idTimml;
                        if (timber == null)
                            timber = FENDATIX.WOOD.BOMInterfaces.bom.items.Timber.ParseTimber(trow);
                    }
                }

                // Normalise the Timber IndexTable view table
                Debug.WriteLine("Timber " + timber.Refldx);
                Image topImage;
                // An explicit top shape is drawn as a free outline with its dims and holes.
                // Otherwise the view is built from the left and right top-end cut values in the
                // key, each paired with the matching side end code, plus the section height H.
                if (timber.TopShape.Count > 0)
                {
                    topImage = NSSDrawing.GetTimberNSSImage(timber, timber.TopShape, timber.TopShapeDims, timber.TopShapeHoles);
                }
                else
                {
                    topImage = Drawing.GetTopView(
                                        new TopEnd(timberKey.TL_EndCode, timberKey.TL_Alfa, timberKey.TL_Beta, timberKey.TL_A, timberKey.TL_B, timberKey.TL_C, timberKey.TL_D, timberKey.SL_EndCode),
                                        new TopEnd(timberKey.TR_EndCode, timberKey.TR_Alfa, timberKey.TR_Beta, timberKey.TR_A, timberKey.TR_B, timberKey.TR_C, timberKey.TR_D, timberKey.SR_EndCode),
                                        timberKey.H);
                }

                Image sideImage;
                // The side view makes the same choice; its ends also take the inclination parsed
                // from the timber and the matching top end code, plus the width B.
                if (timber.SideShape.Count > 0)
                {
                    sideImage = NSSDrawing.GetTimberNSSImage(timber, timber.SideShape, timber.SideShapeDims, timber.SideShapeHoles);
                }
                else
                {
                    sideImage = Drawing.GetSideView(
                                        new SideEnd(timberKey.SL_EndCode, timberKey.SL_Alfa, timberKey.SL_Beta, timberKey.SL_A, timberKey.SL_B, timberKey.SL_C, timberKey.SL_D, timber.SideLeftEnd.Inclin, timberKey.TL_EndCode),
                                        new SideEnd(timberKey.SR_EndCode, timberKey.SR_Alfa, timberKey.SR_Beta, timberKey.SR_A, timberKey.SR_B, timberKey.SR_C, timberKey.SR_D, timber.SideRightEnd.Inclin, timberKey.TR_EndCode),
                                        timberKey.B);
                }

                // A cross-section image exists only when the timber has a CS shape; otherwise its
                // column stays null.
                Image csImage = null;
                if (timber.CSShape.Count > 0)
                {
                    csImage = CSDrawing.GetTimberCSImage(timber);
                }

                byte[] topIamgeArray = null;
                byte[] sideIamgeArray = null;
                byte[] csIamgeArray = null;
                // Each view that produced no image is stored as null rather than as bytes.
                if (topImage != null) 
                    topIamgeArray = FENDATIX.WOOD.qBOM.BomDrawing.Tools.ImageConverter.imageToByteArray(topImage);
                if (sideImage != null) 
                    sideIamgeArray = FENDATIX.WOOD.qBOM.BomDrawing.Tools.ImageConverter.imageToByteArray(sideImage);
                if (csImage != null)
                    csIamgeArray = FENDATIX.WOOD.qBOM.BomDrawing.Tools.ImageConverter.imageToByteArray(csImage);

                // hasCS depends on the cross-section dims, not on the CS shape: it is -1 without
                // dims and 0 with them. The index row then takes the current idTimber,
                // post-incremented so the next group gets the next id, along with an end-code
                // label such as 'A/B/C/D' in SL, SR, TL, TR order.
                short hasCS = -1;
                if (timber.CSShapeDims.Count > 0)
                    hasCS = 0;

                // Add normalised view table
                ds.TimberIndex.AddTimberIndexRow(idTimber++,
                                                    topIamgeArray,
                                                    sideIamgeArray,
                                                    csIamgeArray,
                                                    timberKey.SL_EndCode + "/" + timberKey.SR_EndCode + "/" + timberKey.TL_EndCode + "/" + timberKey.TR_EndCode,
                                                    hasCS);

            }
            // Finalise table changes
            ds.Timber.AcceptChanges();
            // Marks the ReflDx and TimlDx edits and the new index rows as unchanged.
            ds.TimberIndex.AcceptChanges();
        }

        /// <summary>
        /// Loads the template from bom.frx, resolved against the current working directory,
        /// registers the whole dataset as its data source and shows the report.
        /// </summary>
        public void MakeReport()
        {
            Report Report1 = new Report();
            Report1.Load("bom.frx");
            Report1.RegisterData(Dataset);
            Report1.Show();
        }

        public void SaveData(string filename)
        {

        }

        /// <summary>
        /// Returns the same dataset instance that SetData received, including any normalisation
        /// done since.
        /// </summary>
        public BomDataSet GetData()
        {
            return Dataset;
        }

        /// <summary>
        /// Null until SetData has run.
        /// </summary>
        public string DataVersion()
        {
            return DataVer;
        }
    }
}
