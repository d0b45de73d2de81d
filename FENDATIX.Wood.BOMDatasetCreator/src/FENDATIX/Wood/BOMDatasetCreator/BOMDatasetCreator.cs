/*
 * Converts project, group and panel data collected from an AutoCAD drawing into a BomDataSet and
 * saves it through SimpleBomImpl to a path that arrives in the input. CreateDataset writes one
 * AppData row, one Project row and the group rows. It then walks the panels: sticker rows, each
 * timber, plate or solid subentity with its outlines, holes, dimensions and NC operations, and the
 * optional nail and screw data. Every stored length and angle passes through Round, RoundLength or
 * RoundAngle, which round via decimal. WriteTORow is called only after CalcNCOperations and reads
 * the operations from the timber's model.
 */
using System;
using System.Collections;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;

using FENDATIX.WOOD.BOMInterfaces.bom.interfaces;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;

using FENDATIX.XData;
using FENDATIX.WoodTimber;
using FENDATIX.WoodTimber.Tools;
using SimpleBom;
using FendaTix.AutoCAD.Tools;
using FENDATIX.Wood.Global;
using GlobalTools = FendaTix.AutoCAD.Tools.GlobalTools;

namespace FENDATIX.Wood.BOMDatasetCreator
{
    /// <summary>
    /// Holds no instance state, only constants, and each call to CreateDataset builds a fresh
    /// dataset, so one instance can serve repeated calls.
    /// </summary>
    public class BOMDatasetCreator
    {
        /// <summary>
        /// Decimal places for lengths, coordinates and hole radii. The shape angles in degrees are
        /// also rounded with this count, so they keep one decimal.
        /// </summary>
        private const int roundLengthDecimals = 1;
        /// <summary>
        /// Decimal places used only by RoundAngle, which serves the alfa and beta values of the
        /// four timber ends.
        /// </summary>
        private const int roundAngleDecimals = 3;
        /// <summary>
        /// Stored as BOMDataVersion in the single AppData row of every saved dataset.
        /// </summary>
        private const string BOMDataVer = "4.0";
        
        /// <summary>
        /// Returns true once the dataset has been saved. It returns false as soon as any panel
        /// throws, and in that case nothing is written. data must cast to ArrayList, with the
        /// output path at index 0 and the project, group and panel lists at 1, 2 and 3. A wrong
        /// shape throws from the casts below; those casts sit outside any try, so the exception
        /// reaches the caller.
        /// </summary>
        public bool CreateDataset(XList data)
        {
            ResultBuffer xd2 = new ResultBuffer();
            int i = 0;
            // The casts unbox and cast directly: a non-string path or a non-XList element throws
            // InvalidCastException, and a list with fewer than four items throws
            // ArgumentOutOfRangeException.
            string outpath = (string)((ArrayList)data)[0];
            XList projekt = (XList)((ArrayList)data)[1];
            XList skupiny = (XList)((ArrayList)data)[2];
            XList panely = (XList)((ArrayList)data)[3];

            // The first meter phase counts panels. Its limit is the panel count, and it advances
            // once per finished panel at the end of the panel loop.
            ProgressMeter pm = new ProgressMeter();
            pm.SetLimit(panely.Count);
            pm.Start("Generating iBOM data...");

            // All tables are filled in this one dataset, and child rows are linked to their
            // parents only through id columns such as PanelID, TimberId and PlateID.
            BomDataSet ds = new BomDataSet();

            // AppData
            BomDataSet.AppDataRow appDataRow = ds.AppData.NewAppDataRow();
            // AppData receives exactly one row per dataset.
            appDataRow.BOMDataVersion = BOMDataVer;
            ds.AppData.AddAppDataRow(appDataRow);

            // Project
            BomDataSet.ProjectRow projectRow = ds.Project.NewProjectRow();
            // Each project field is read by key from the project list. Keys and column names
            // differ in places, for example WERKNUMMER feeds ProjectNumber and PREFIX feeds
            // LogoPrefix, so match them by this list and not by name.
            projectRow.Address1 = projekt.GetStrValue("ADDRESS1");
            projectRow.Address2 = projekt.GetStrValue("ADDRESS2");
            projectRow.Company = projekt.GetStrValue("COMPANY");
            projectRow.CompanySr = projekt.GetStrValue("COMPANY_SR");
            projectRow.Company1 = projekt.GetStrValue("COMPANY1");
            projectRow.Company2 = projekt.GetStrValue("COMPANY2");
            projectRow.Email = projekt.GetStrValue("EMAIL");
            projectRow.Fax = projekt.GetStrValue("FAX");
            projectRow.ProjectName = projekt.GetStrValue("PROJECT");
            projectRow.Status = projekt.GetStrValue("STATUS");
            projectRow.Tel = projekt.GetStrValue("TEL");
            projectRow.ProjectNumber = projekt.GetStrValue("WERKNUMMER");
            projectRow.ContactPerson = projekt.GetStrValue("CONTACT_PERSON");
            projectRow.AppVersion = projekt.GetStrValue("APPVER");
            projectRow.OrderNumber = projekt.GetStrValue("ORDERNR");
            projectRow.LogoPrefix = projekt.GetStrValue("PREFIX");
            projectRow.Building = projekt.GetStrValue("BUILDING");
            ds.Project.AddProjectRow(projectRow);

            short isSeparDeliv = 0;//value of the last group, used when a panel's group is not listed
            // Maps each group name to its separate-delivery flag, for the lookup in the panel
            // loop. A null name is stored under the empty string. A later group with the same name
            // overwrites the earlier flag in the map, although both groups still get their own
            // Groups row.
            Hashtable groupSeparDeliv = new Hashtable();
            // Groups
            for (i = 0; i < skupiny.Count; i++)
            {
                XList skupina = (XList)skupiny[i];
                BomDataSet.GroupsRow groupsRow = ds.Groups.NewGroupsRow();
                groupsRow.GroupName = skupina.GetStrValue("name");
                groupsRow.Note1 = skupina.GetStrValue("note1");
                groupsRow.Note2 = skupina.GetStrValue("note2");
                // The same short value goes into the row, the fallback variable and the map. The
                // map therefore holds boxed shorts, which the unboxing cast in the panel loop
                // relies on.
                groupsRow.IsSeparDeliv = skupina.GetIntValue("separ_deliv");
                isSeparDeliv = skupina.GetIntValue("separ_deliv");
                groupSeparDeliv[skupina.GetStrValue("name") ?? ""] = isSeparDeliv;
                ds.Groups.AddGroupsRow(groupsRow);
            }

            // Panels
            for (i = 0; i < panely.Count; i++)
            {
                // The try covers one whole panel. Any exception from its fields, subentities or NC
                // data ends CreateDataset with false at once, so no file is written even when the
                // other panels were fine.
                try
                {
                    // Panel values are read by key. Numeric keys go through GetIntValue or
                    // GetRealValue, and their result on a missing key decides what the row
                    // receives.
                    XList panelek = (XList)panely[i];
                    BomDataSet.PanelRow panelRow = ds.Panel.NewPanelRow();
                    panelRow.PanelID = panelek.GetStrValue("panel_id");
                    panelRow.Name = panelek.GetStrValue("name");
                    panelRow.GroupName = panelek.GetStrValue("group_name");
                    panelRow.Copies = panelek.GetIntValue("copies");
                    panelRow.AreaBrutto = panelek.GetRealValue("area_brutto");
                    panelRow.AreaNetto = panelek.GetRealValue("area_netto");
                    panelRow.AreaHoles = panelek.GetRealValue("area_holes");
                    panelRow.IsRect = panelek.GetIntValue("is_rect");
                    panelRow.HeatTC = panelek.GetRealValue("HEAT_TC");
                    panelRow.FireResist = panelek.GetRealValue("FIRE_RESIST");
                    panelRow.CertName = panelek.GetStrValue("CERT_NAME");
                    panelRow.BuildObject = panelek.GetStrValue("build_object");
                    panelRow.BuildLayer = panelek.GetStrValue("build_layer");
                    panelRow.Ovvors = panelek.GetStrValue("ovvors");
                    // Every panel takes the separate-delivery flag of its own group_name. If that
                    // group is not listed it takes the last group's flag. With no groups it stays 0.
                    object groupFlag = groupSeparDeliv[panelek.GetStrValue("group_name") ?? ""];
                    // Unboxing to short works because every value in the map was inserted from the
                    // short variable isSeparDeliv.
                    panelRow.IsSeparDeliv = groupFlag != null ? (short)groupFlag : isSeparDeliv;
                    panelRow.IsolationMaterial = panelek.GetStrValue("ISOLATION_MATERIAL");
                    panelRow.IsolationThickness = panelek.GetRealValue("ISOLATION_THICKNESS");
                    panelRow.FoilVaporOpen = panelek.GetStrValue("FOLIE_VO");
                    panelRow.FoilVaporBarrier = panelek.GetStrValue("FOLIE_VB");
                    // Panel origin. Timber and plate X and Y below are stored relative to it,
                    // while Z stays absolute.
                    double panel_x = panelek.GetRealValue("x");
                    double panel_y = panelek.GetRealValue("y");

                    //sticker do tabulky
                    for (int j = 0; j < panelRow.Copies; j++)
                    {
                        BomDataSet.PanelStickerRow stickerRow = ds.PanelSticker.NewPanelStickerRow();
                        stickerRow.PanelID = panelRow.PanelID;
                        stickerRow.StickerID = panelRow.PanelID + "-" + j.ToString();
                        ds.PanelSticker.AddPanelStickerRow(stickerRow);
                    }//sticker do tabulky



                    // Subentities
                    XList subent = (XList)panelek["subentities"];
                    for (int j = 0; j < subent.Count; j++)
                    {
                        if (Timber.IsTimber((ObjectId)subent[j]))
                        {
                            // Only the three ObjTyp values below write rows. Any other value falls
                            // to default and the timber is skipped without error.
                            Timber tim = Timber.GetTimber((ObjectId)subent[j]);
                            BomDataSet.TimberRow timRow = null;
                            BomDataSet.PlateRow pltRow = null;

                            switch (tim.ObjTyp)
                            {
                                case "TIMBER3D":

                                    #region ZpracovaniTimber3D
                                    // CalcEnds fills tim.Ends, which the end fields, StandardSide,
                                    // StandardTop, TopShp and SideShp below all read, so it has to
                                    // run before them.
                                    tim.CalcEnds(true);

                                    timRow = ds.Timber.NewTimberRow();
                                    // Identification
                                    timRow.TimberId = tim.Hnd;
                                    // The panel id and name are repeated on every timber row, so
                                    // timbers can be grouped without joining the Panel table.
                                    timRow.PanelID = panelek.GetStrValue("panel_id");
                                    timRow.PanelName = panelek.GetStrValue("name");
                                    timRow.Angle = tim.Angle;
                                    timRow.ArtNr = tim.Art_nr;
                                    
                                    // Section
                                    if (tim.H > tim.B)
                                    {
                                        timRow.B = Round(tim.H, 0);
                                        timRow.H = Round(tim.B, 0);
                                        timRow.Section = Round(tim.B, 0).ToString() + "x" + Round(tim.H, 0).ToString();
                                    }
                                    else
                                    {
                                        timRow.B = Round(tim.B, 0);
                                        timRow.H = Round(tim.H, 0);
                                        timRow.Section = Round(tim.H, 0).ToString() + "x" + Round(tim.B, 0).ToString();
                                    }
                                    timRow.Code = tim.Code;
                                    // Each subentity is its own row with Copies 1; panel copies
                                    // are expressed by the panel row and its stickers, not here.
                                    timRow.Copies = 1;
                                    
                                    // Length and position
                                    timRow.Length = Round(tim.Length, roundLengthDecimals);
                                    timRow.Rotation = tim.Rotangle;
                                    // P1 is offset by the panel origin: a P1.X of 1250 with a
                                    // panel x of 1000 gives X 250.
                                    timRow.X = tim.P1.X - panel_x;
                                    timRow.Y = tim.P1.Y - panel_y;
                                    timRow.Z = tim.P1.Z;

                                    // Timber ends
                                    timRow.SL_A = RoundLength(tim.Ends.LeftSide.a);
                                    timRow.SL_Alfa = RoundAngle(tim.Ends.LeftSide.alfa);
                                    timRow.SL_B = RoundLength(tim.Ends.LeftSide.b);
                                    timRow.SL_Beta = RoundAngle(tim.Ends.LeftSide.beta);
                                    timRow.SL_C = RoundLength(tim.Ends.LeftSide.c);
                                    timRow.SL_D = RoundLength(tim.Ends.LeftSide.d);
                                    timRow.SL_EndCode = tim.Ends.LeftSide.code.ToString();
                                    timRow.SR_A = RoundLength(tim.Ends.RightSide.a);
                                    timRow.SR_Alfa = RoundAngle(tim.Ends.RightSide.alfa);
                                    timRow.SR_B = RoundLength(tim.Ends.RightSide.b);
                                    timRow.SR_Beta = RoundAngle(tim.Ends.RightSide.beta);
                                    timRow.SR_C = RoundLength(tim.Ends.RightSide.c);
                                    timRow.SR_D = RoundLength(tim.Ends.RightSide.d);
                                    timRow.SR_EndCode = tim.Ends.RightSide.code.ToString();
                                    timRow.TL_A = RoundLength(tim.Ends.LeftTop.a);
                                    timRow.TL_Alfa = RoundAngle(tim.Ends.LeftTop.alfa);
                                    timRow.TL_B = RoundLength(tim.Ends.LeftTop.b);
                                    timRow.TL_Beta = RoundAngle(tim.Ends.LeftTop.beta);
                                    timRow.TL_C = RoundLength(tim.Ends.LeftTop.c);
                                    timRow.TL_D = RoundLength(tim.Ends.LeftTop.d);
                                    timRow.TL_EndCode = tim.Ends.LeftTop.code.ToString();
                                    timRow.TR_A = RoundLength(tim.Ends.RightTop.a);
                                    timRow.TR_Alfa = RoundAngle(tim.Ends.RightTop.alfa);
                                    timRow.TR_B = RoundLength(tim.Ends.RightTop.b);
                                    timRow.TR_Beta = RoundAngle(tim.Ends.RightTop.beta);
                                    timRow.TR_C = RoundLength(tim.Ends.RightTop.c);
                                    timRow.TR_D = RoundLength(tim.Ends.RightTop.d);
                                    timRow.TR_EndCode = tim.Ends.RightTop.code.ToString();

                                    // Add
                                    ds.Timber.AddTimberRow(timRow);

                                    // The section outline is copied unchanged when H is larger
                                    // than B. Otherwise, including when H equals B, each point is
                                    // copied with X and Y swapped.
                                    Point2d[] box = tim.GetSectionShape();
                                    WPoint2dCollection shp = new WPoint2dCollection();
                                    foreach (Point2d item in box)
                                    {
                                        if (tim.H > tim.B)
                                        {
                                            shp.Add(new Point2d(item.X, item.Y));
                                        }
                                        else
                                        {
                                            shp.Add(new Point2d(item.Y, item.X));
                                        }
                                    }

                                    string strPoints = "";
                                    int p = 0;

                                    // Orientation and start point are fixed before CalcAngles and
                                    // CalcOrdDims run, so the angles indexed by p below and the
                                    // per-side dimension lists refer to the final point order.
                                    shp.SetCounterClockwise();
                                    shp.SetStartToMinimal();
                                    shp.CalcAngles();
                                    shp.CalcOrdDims();

                                    // Each point gives one TimberShape row, with SideRef 0 for the
                                    // section, stored relative to the outline's minimum corner.
                                    // strPoints instead keeps the absolute coordinates, written as
                                    // x,y; with one decimal.
                                    foreach (Point2d pnt in shp)
                                    {
                                        BomDataSet.TimberShapeRow row = ds.TimberShape.NewTimberShapeRow();
                                        row.TimberId = tim.Hnd;
                                        // OrderNum p is the point's position after
                                        // SetStartToMinimal, and the same p indexes shp.angles
                                        // below.
                                        row.OrderNum = p;
                                        row.X = RoundLength(pnt.X - shp.minX);
                                        row.Y = RoundLength(pnt.Y - shp.minY);
                                        row.SideRef = 0;
                                        ds.TimberShape.AddTimberShapeRow(row);
                                        strPoints = strPoints + Math.Round(pnt.X, roundLengthDecimals).ToString() +
                                                    "," +
                                                    Math.Round(pnt.Y, roundLengthDecimals).ToString() +
                                                    ";";

                                        // Set after the row is added. The row object is the one
                                        // the table holds, so the value still reaches the stored
                                        // row. The angle is converted from radians and kept to one
                                        // decimal in degrees.
                                        row.Angle = Round(NumParse.RadToDeg(shp.angles[p]), roundLengthDecimals);

                                        p++;
                                    }

                                    // CSPointStr is assigned after AddTimberRow, and because the
                                    // row is the table's own object the string still lands in the
                                    // stored row. TopPointStr, SidePointStr and HolesStr below
                                    // rely on the same behaviour.
                                    timRow.CSPointStr = strPoints;

                                    // CalcNCOperations fills the operation list on the timber's
                                    // model that WriteTORow reads, so the two calls must stay in
                                    // this order.
                                    tim.CalcNCOperations();

                                    WriteTORow(ds, tim);

                                    // Writes ordinate dimensions per side of the section. Right
                                    // and left values are measured from minX, top and bottom
                                    // values from minY, and they are written with Side 0 for
                                    // right, 1 for top, 2 for left and 3 for bottom, rounded to
                                    // whole numbers. The top and side outlines below reuse these
                                    // side codes.
                                    foreach (double x in shp.rightDims)
                                    {
                                        BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                        shprow.TimberID = tim.Hnd;
                                        shprow.Side = 0;
                                        // For example, a right dimension at x 145.6 with minX 20
                                        // gives 125.6, which rounds to 126.
                                        shprow.Value = (int)Round(x - shp.minX, 0);
                                        shprow.SideRef = 0;
                                        ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                    }

                                    foreach (double x in shp.topDims)
                                    {
                                        BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                        shprow.TimberID = tim.Hnd;
                                        shprow.Side = 1;
                                        shprow.Value = (int)Round(x - shp.minY, 0);
                                        shprow.SideRef = 0;
                                        ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                    }

                                    foreach (double x in shp.leftDims)
                                    {
                                        BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                        shprow.TimberID = tim.Hnd;
                                        shprow.Side = 2;
                                        shprow.Value = (int)Round(x - shp.minX, 0);
                                        shprow.SideRef = 0;
                                        ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                    }

                                    foreach (double x in shp.bottomDims)
                                    {
                                        BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                        shprow.TimberID = tim.Hnd;
                                        shprow.Side = 3;
                                        shprow.Value = (int)Round(x - shp.minY, 0);
                                        shprow.SideRef = 0;
                                        ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                    }

                                    // The top and side outlines, hole rows and HolesStr are
                                    // written only when an end is not standard or the timber has
                                    // holes. A plain timber gets only its section outline.
                                    if (!tim.Ends.StandardSide || !tim.Ends.StandardTop || tim.Holes.Count > 0)
                                    {
                                        //top shape
                                        WPoint2dCollection topShp = tim.Ends.TopShp;
                                        string topShpStr = "";
                                        string holesStr = "";
                                        // p is reset so that OrderNum and the angles index start
                                        // again from zero for this outline.
                                        p = 0;

                                        topShp.SetCounterClockwise();
                                        topShp.SetStartToMinimal();
                                        topShp.CalcAngles();
                                        topShp.CalcOrdDims();

                                        foreach (Point2d pnt in topShp)
                                        {
                                            BomDataSet.TimberShapeRow row = ds.TimberShape.NewTimberShapeRow();
                                            row.TimberId = tim.Hnd;
                                            row.OrderNum = p;
                                            row.X = RoundLength(pnt.X - topShp.minX);
                                            row.Y = RoundLength(pnt.Y - topShp.minY);
                                            row.SideRef = 1;
                                            ds.TimberShape.AddTimberShapeRow(row);
                                            topShpStr = topShpStr + Math.Round(pnt.X, roundLengthDecimals).ToString() +
                                                        "," +
                                                        Math.Round(pnt.Y, roundLengthDecimals).ToString() +
                                                        ";";

                                            row.Angle = Round(NumParse.RadToDeg(topShp.angles[p]), roundLengthDecimals);

                                            p++;
                                        }

                                        timRow.TopPointStr = topShpStr;

                                        // Only holes referenced to the top face are written here;
                                        // side-referenced holes are written after the side
                                        // outline. Both loops append to the same holesStr and put
                                        // ; between holes.
                                        foreach (THole hole in tim.Holes)
                                        {
                                            if (hole.side == THole.THoleRefSide.RefTop)
                                            {
                                                // The separator is added only when holesStr already
                                                // holds text, so the string has no leading ;.
                                                if (holesStr != "") holesStr = holesStr + ";";
                                                holesStr = holesStr + hole.hid.ToString() + "," + hole.type.ToString() +
                                                           "," + hole.side.ToString();

                                                foreach (THoleParam param in hole.thparams)
                                                {
                                                    // Writes one hole row per parameter, positioned
                                                    // relative to the top outline's minimum corner.
                                                    // SideRef is the numeric value of the hole's
                                                    // reference side.
                                                    BomDataSet.TimberHoleRow hrow = ds.TimberHole.NewTimberHoleRow();
                                                    hrow.TimberId = tim.Hnd;
                                                    hrow.HoleN = (uint)hole.hid;
                                                    hrow.HoleOrder = param.order;
                                                    hrow.X = RoundLength(param.X - topShp.minX);
                                                    hrow.Y = RoundLength(param.Y - topShp.minY);
                                                    hrow.Radius = RoundLength(param.radius);
                                                    hrow.SideRef = (int)hole.side;
                                                    ds.TimberHole.AddTimberHoleRow(hrow);
                                                    holesStr = holesStr + param.order.ToString() + "," + hrow.X + "," +
                                                               hrow.Y + "," + hrow.Radius;

                                                    // Each hole parameter also gets two dimension rows.
                                                    // The first goes on side 1 when X exceeds half of
                                                    // maxX, else on side 3, and stores the Y offset. The
                                                    // second goes on side 2 when the Y offset exceeds
                                                    // half the outline height, else on side 0, and
                                                    // stores the X offset. Example: with maxX 200, minX
                                                    // and minY 0 and height 100, a hole at (150, 30)
                                                    // gives side 1 with value 30 and side 0 with value
                                                    // 150.
                                                    BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                                    shprow.TimberID = tim.Hnd;
                                                    shprow.SideRef = hrow.SideRef;

                                                    if (param.X > (topShp.maxX / 2))
                                                        shprow.Side = 1;
                                                    else
                                                        shprow.Side = 3;

                                                    // Math.Round on a double rounds midpoints to even,
                                                    // so an offset of 2.5 stores 2 and 3.5 stores 4.
                                                    shprow.Value = (int)Math.Round((param.Y - topShp.minY), 0);
                                                    ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);

                                                    //2
                                                    shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                                    shprow.TimberID = tim.Hnd;
                                                    shprow.SideRef = hrow.SideRef;

                                                    // The Y test compares the offset from minY with half
                                                    // the height, whereas the X test above compares raw
                                                    // X with half of maxX.
                                                    if ((param.Y - topShp.minY) > ((topShp.maxY - topShp.minY) / 2))
                                                        shprow.Side = 2;
                                                    else
                                                        shprow.Side = 0;

                                                    shprow.Value = (int)Math.Round((param.X - topShp.minX), 0);
                                                    ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                                }
                                            }
                                        }

                                        foreach (double x in topShp.rightDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 0;
                                            shprow.Value = (int)Math.Round(x - topShp.minX, 0);
                                            shprow.SideRef = 1;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }

                                        foreach (double x in topShp.topDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 1;
                                            shprow.Value = (int)Math.Round(x - topShp.minY, 0);
                                            shprow.SideRef = 1;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }

                                        foreach (double x in topShp.leftDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 2;
                                            shprow.Value = (int)Math.Round(x - topShp.minX, 0);
                                            shprow.SideRef = 1;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }

                                        foreach (double x in topShp.bottomDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 3;
                                            shprow.Value = (int)Math.Round(x - topShp.minY, 0);
                                            shprow.SideRef = 1;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }
                                        //side shape
                                        WPoint2dCollection sideShp = tim.Ends.SideShp;
                                        string sideShpStr = "";
                                        p = 0;

                                        sideShp.SetCounterClockwise();
                                        sideShp.SetStartToMinimal();
                                        sideShp.CalcAngles();
                                        sideShp.CalcOrdDims();

                                        foreach (Point2d pnt in sideShp)
                                        {
                                            BomDataSet.TimberShapeRow row = ds.TimberShape.NewTimberShapeRow();
                                            row.TimberId = tim.Hnd;
                                            row.OrderNum = p;
                                            row.X = RoundLength(pnt.X - sideShp.minX);
                                            row.Y = RoundLength(pnt.Y - sideShp.minY);
                                            row.SideRef = 2;
                                            ds.TimberShape.AddTimberShapeRow(row);
                                            sideShpStr = sideShpStr + Math.Round(pnt.X, roundLengthDecimals).ToString() +
                                                         "," +
                                                         Math.Round(pnt.Y, roundLengthDecimals).ToString() +
                                                         ";";

                                            row.Angle = Round(NumParse.RadToDeg(sideShp.angles[p]), roundLengthDecimals);

                                            p++;
                                        }

                                        timRow.SidePointStr = sideShpStr;

                                        foreach (THole hole in tim.Holes)
                                        {
                                            if (hole.side == THole.THoleRefSide.RefSide)
                                            {
                                                if (holesStr != "") holesStr = holesStr + ";";
                                                holesStr = holesStr + hole.hid.ToString() + "," + hole.type.ToString() +
                                                           "," + hole.side.ToString();
                                                foreach (THoleParam param in hole.thparams)
                                                {
                                                    BomDataSet.TimberHoleRow hrow = ds.TimberHole.NewTimberHoleRow();
                                                    hrow.TimberId = tim.Hnd;
                                                    hrow.HoleN = (uint)hole.hid;
                                                    hrow.HoleOrder = param.order;
                                                    hrow.X = RoundLength(param.X - sideShp.minX);
                                                    hrow.Y = RoundLength(param.Y - sideShp.minY);
                                                    hrow.Radius = RoundLength(param.radius);
                                                    hrow.SideRef = (int)hole.side;
                                                    ds.TimberHole.AddTimberHoleRow(hrow);
                                                    holesStr = holesStr + param.order.ToString() + "," + hrow.X + "," +
                                                               hrow.Y + "," + hrow.Radius;

                                                    BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                                    shprow.TimberID = tim.Hnd;
                                                    shprow.SideRef = hrow.SideRef;

                                                    if (param.X > (sideShp.maxX / 2))
                                                        shprow.Side = 1;
                                                    else
                                                        shprow.Side = 3;

                                                    shprow.Value = (int)Math.Round((param.Y - sideShp.minY), 0);
                                                    ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);

                                                    //2
                                                    shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                                    shprow.TimberID = tim.Hnd;
                                                    shprow.SideRef = hrow.SideRef;

                                                    if ((param.Y - sideShp.minY) > ((sideShp.maxY - sideShp.minY) / 2))
                                                        shprow.Side = 2;
                                                    else
                                                        shprow.Side = 0;

                                                    shprow.Value = (int)Math.Round((param.X - sideShp.minX), 0);
                                                    ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                                }
                                            }
                                        }

                                        foreach (double x in sideShp.rightDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 0;
                                            shprow.Value = (int)Math.Round(x - sideShp.minX, 0);
                                            shprow.SideRef = 2;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }

                                        foreach (double x in sideShp.topDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 1;
                                            shprow.Value = (int)Math.Round(x - sideShp.minY, 0);
                                            shprow.SideRef = 2;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }

                                        foreach (double x in sideShp.leftDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 2;
                                            shprow.Value = (int)Math.Round(x - sideShp.minX, 0);
                                            shprow.SideRef = 2;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }

                                        foreach (double x in sideShp.bottomDims)
                                        {
                                            BomDataSet.TimberShapeDimsRow shprow = ds.TimberShapeDims.NewTimberShapeDimsRow();
                                            shprow.TimberID = tim.Hnd;
                                            shprow.Side = 3;
                                            shprow.Value = (int)Math.Round(x - sideShp.minY, 0);
                                            shprow.SideRef = 2;
                                            ds.TimberShapeDims.AddTimberShapeDimsRow(shprow);
                                        }

                                        // HolesStr is assigned only inside this branch, so a
                                        // timber without the extra outlines never sets it.
                                        timRow.HolesStr = holesStr;
                                    }

                                    break;
                                #endregion ZpracovaniTimber3D
                                case "PLATE3D":
                                    #region ZpracovaniPlate3D

                                    // A plate writes one Plate row plus outline, hole and
                                    // dimension rows keyed by its handle. Unlike a timber it has
                                    // no end data and no NC operations.
                                    pltRow = ds.Plate.NewPlateRow();

                                    pltRow.PlateID = tim.Hnd;
                                    pltRow.PanelID = panelek.GetStrValue("panel_id");
                                    pltRow.ArtNr = tim.Art_nr;
                                    pltRow.Code = tim.Code;
                                    // B, H and length keep one decimal here, whereas timbers use
                                    // whole numbers for B and H.
                                    pltRow.B = RoundLength(tim.B);

                                    pltRow.Copies = 1;
                                    pltRow.H = RoundLength(tim.H);
                                    pltRow.Lenght = RoundLength(tim.Length);
                                    pltRow.Angle = tim.Angle;
                                    pltRow.X = tim.P1.X - panel_x;
                                    pltRow.Y = tim.P1.Y - panel_y;
                                    pltRow.Z = tim.P1.Z;
                                    // The first two characters of the layer name pick LayerOrd: F1
                                    // gives 1, F2 gives 2, B1 gives 3, B2 gives 4 and anything
                                    // else gives 0. A layer name shorter than two characters
                                    // throws, and the panel catch turns that into a false result.
                                    pltRow.Layer = tim.Lay.Substring(0, 2);
                                    var holes = tim.Holes;

                                    switch (pltRow.Layer)
                                    {
                                        case "F1":
                                            pltRow.LayerOrd = 1;
                                            break;
                                        case "F2":
                                            pltRow.LayerOrd = 2;
                                            break;
                                        case "B1":
                                            pltRow.LayerOrd = 3;
                                            break;
                                        case "B2":
                                            pltRow.LayerOrd = 4;
                                            break;
                                        default:
                                            pltRow.LayerOrd = 0;
                                            break;
                                    }

                                    // The top outline and the holes are mirrored according to
                                    // Rotangle and Angle, in radians, with comparisons done
                                    // through CompareTools. Rotangle is split into 90-degree bands
                                    // starting at 45 degrees, and within each band an Angle in
                                    // (90, 270] degrees selects the mirror. Example: Rotangle 180
                                    // with Angle 0 falls in the 135 to 225 band with Angle outside
                                    // that range, so only the Y mirror applies.
                                    WPoint2dCollection box3 = tim.GetTopShape();

                                    //uprava pootoceni v DO
                                    if (CompareTools.IsBiggerOrSame(tim.Rotangle, 45 * (Math.PI / 180)) && CompareTools.IsSmaller(tim.Rotangle, 135 * (Math.PI / 180)))
                                    {
                                        if (CompareTools.IsBigger(tim.Angle, 90 * (Math.PI / 180)) && CompareTools.IsSmallerOrSame(tim.Angle, 270 * (Math.PI / 180)))
                                        {
                                            box3.MirrorX();
                                            box3.MirrorY();
                                            foreach (THole hole in holes)
                                            {
                                                // Holes are mirrored about the outline bounds read
                                                // after the outline itself has been mirrored.
                                                hole.MirrorY(box3.minY, box3.maxY, THole.THoleRefSide.RefTop);
                                                hole.MirrorX(box3.minX, box3.maxX, THole.THoleRefSide.RefTop);
                                            }
                                        }
                                    }
                                    else if (CompareTools.IsBiggerOrSame(tim.Rotangle, 135 * (Math.PI / 180)) && CompareTools.IsSmaller(tim.Rotangle, 225 * (Math.PI / 180)))
                                    {
                                        // Rotangle from 135 up to 225 degrees: mirrored in X when
                                        // Angle is in (90, 270], and in Y otherwise.
                                        if (CompareTools.IsBigger(tim.Angle, 90 * (Math.PI / 180)) && CompareTools.IsSmallerOrSame(tim.Angle, 270 * (Math.PI / 180)))
                                        {
                                            box3.MirrorX();
                                            //hole MirrorX
                                            foreach (THole hole in holes)
                                            {
                                                hole.MirrorX(box3.minX, box3.maxX, THole.THoleRefSide.RefTop);
                                            }
                                        }
                                        else
                                        {
                                            box3.MirrorY();
                                            //hole MirrorY
                                            foreach (THole hole in holes)
                                            {
                                                hole.MirrorY(box3.minY, box3.maxY, THole.THoleRefSide.RefTop);
                                            }
                                        }
                                    }
                                    else if (CompareTools.IsBiggerOrSame(tim.Rotangle, 225 * (Math.PI / 180)) && CompareTools.IsSmaller(tim.Rotangle, 315 * (Math.PI / 180)))
                                    {
                                        if (CompareTools.IsBigger(tim.Angle, 90 * (Math.PI / 180)) && CompareTools.IsSmallerOrSame(tim.Angle, 270 * (Math.PI / 180)))
                                        {
                                            box3.MirrorX();
                                            //hole MirrorX
                                            foreach (THole hole in holes)
                                            {
                                                hole.MirrorX(box3.minX, box3.maxX, THole.THoleRefSide.RefTop);
                                            }
                                        }
                                        else
                                        {
                                            box3.MirrorY();
                                            //hole MirrorY
                                            foreach (THole hole in holes)
                                            {
                                                hole.MirrorY(box3.minY, box3.maxY, THole.THoleRefSide.RefTop);
                                            }
                                        }
                                    }
                                    else if (CompareTools.IsBigger(tim.Angle, 90 * (Math.PI / 180)) && CompareTools.IsSmallerOrSame(tim.Angle, 270 * (Math.PI / 180)))
                                    {
                                        box3.MirrorX();
                                        box3.MirrorY();
                                        foreach (THole hole in holes)
                                        {
                                            hole.MirrorY(box3.minY, box3.maxY, THole.THoleRefSide.RefTop);
                                            hole.MirrorX(box3.minX, box3.maxX, THole.THoleRefSide.RefTop);
                                        }
                                    }

                                    string strPoints3 = "";
                                    int p3 = 0;

                                    // On layers whose name starts with B, only the outline is
                                    // mirrored in Y here; hole Y values are flipped later, when
                                    // written, as H minus their offset. Layers starting with R
                                    // mirror the outline and the holes together.
                                    if (tim.Lay[0] == 'B')
                                    {
                                        box3.MirrorY();
                                    }
                                    //color "blue" u bocnich dilcu je specifikovano v programu jako RED!
                                    if (tim.Lay[0] == 'R')
                                    {
                                        box3.MirrorY();
                                        foreach (THole hole in holes)
                                        {
                                            hole.MirrorY(box3.minY, box3.maxY, THole.THoleRefSide.RefTop);
                                        }
                                    }

                                    // Uses the same normalisation order as the timber outlines, so
                                    // OrderNum and box3.angles follow the final point order.
                                    box3.SetCounterClockwise();
                                    box3.SetStartToMinimal();
                                    box3.CalcAngles();
                                    box3.CalcOrdDims();

                                    foreach (Point2d pnt in box3)
                                    {
                                        BomDataSet.PlateShapeRow row = ds.PlateShape.NewPlateShapeRow();
                                        row.PlateID = tim.Hnd;
                                        row.OrderNum = p3;
                                        // Plate outline points are stored relative to the minimum
                                        // corner, while PointsStr keeps the absolute coordinates,
                                        // as x,y; per point.
                                        row.X = Round(pnt.X - box3.minX, roundLengthDecimals);
                                        row.Y = Round(pnt.Y - box3.minY, roundLengthDecimals);
                                        ds.PlateShape.AddPlateShapeRow(row);
                                        strPoints3 = strPoints3 + Math.Round(pnt.X, roundLengthDecimals).ToString() + "," + Math.Round(pnt.Y, roundLengthDecimals).ToString() + ";";

                                        row.Angle = Round(NumParse.RadToDeg(box3.angles[p3]), roundLengthDecimals);
                                        p3++;
                                    }


                                    // IsRect is 1 only for a rectangular outline with no holes,
                                    // and it also decides AreaNetto below.
                                    pltRow.IsRect = (box3.IsRectangular() && holes.Count == 0) ? 1 : 0;
                                    pltRow.PointsStr = strPoints3;
                                    // HolesStr is reset to empty only when holes exist. Each
                                    // parameter then appends hid,order,x,y,radius; to it.
                                    if (holes.Count > 0)
                                    {
                                        pltRow.HolesStr = "";
                                    }
                                    foreach (THole hole in holes)
                                    {
                                        foreach (THoleParam param in hole.thparams)
                                        {
                                            BomDataSet.PlateHoleRow hrow = ds.PlateHole.NewPlateHoleRow();
                                            hrow.PlateID = tim.Hnd;
                                            hrow.HoleN = hole.hid;
                                            hrow.HoleOrder = param.order;

                                            // B-layer flip example: with H 600 and a hole 150
                                            // above minY, the stored Y is 450. The rounded H from
                                            // the row is used, not tim.H.
                                            if (tim.Lay[0] == 'B')
                                            {
                                                hrow.X = RoundLength(param.X - box3.minX);
                                                hrow.Y = RoundLength(pltRow.H - (param.Y - box3.minY));
                                            }
                                            else
                                            {
                                                hrow.X = RoundLength(param.X - box3.minX);
                                                hrow.Y = RoundLength(param.Y - box3.minY);
                                            }
                                            hrow.Radius = Round(param.radius, roundLengthDecimals);
                                            ds.PlateHole.AddPlateHoleRow(hrow);
                                            pltRow.HolesStr = pltRow.HolesStr + hole.hid + "," + param.order + "," + hrow.X + "," + hrow.Y + "," +
                                                              hrow.Radius + ";";

                                            // Two dimension rows are written per hole parameter,
                                            // with sides chosen as for timber holes. Here the
                                            // values are cast to int, which truncates toward zero,
                                            // so 149.9 becomes 149.
                                            BomDataSet.PlateDimsRow pltrow = ds.PlateDims.NewPlateDimsRow();
                                            pltrow.PlateID = tim.Hnd;

                                            if (param.X > (box3.maxX / 2))
                                                pltrow.Side = 1;
                                            else
                                                pltrow.Side = 3;

                                            if (tim.Lay[0] == 'B')
                                            {
                                                pltrow.Value = (int)(pltRow.H - (param.Y - box3.minY));
                                            }
                                            else
                                            {
                                                pltrow.Value = (int)(param.Y - box3.minY);
                                            }

                                            ds.PlateDims.AddPlateDimsRow(pltrow);

                                            //2
                                            pltrow = ds.PlateDims.NewPlateDimsRow();
                                            pltrow.PlateID = tim.Hnd;

                                            // currY uses the same flipped offset as the hole row,
                                            // so the side test agrees with the stored Y.
                                            double currY;

                                            if (tim.Lay[0] == 'B')
                                            {
                                                currY = pltRow.H - (param.Y - box3.minY);
                                            }
                                            else
                                            {
                                                currY = param.Y - box3.minY;
                                            }

                                            if (currY > ((box3.maxY - box3.minY) / 2))
                                                pltrow.Side = 2;
                                            else
                                                pltrow.Side = 0;

                                            pltrow.Value = (int)(param.X - box3.minX);
                                            ds.PlateDims.AddPlateDimsRow(pltrow);
                                        }
                                    }

                                    // Outline dimensions use the same side codes as timbers, but
                                    // plate dimension rows have no SideRef and their values are
                                    // truncated rather than rounded.
                                    foreach (double x in box3.rightDims)
                                    {
                                        BomDataSet.PlateDimsRow pltrow = ds.PlateDims.NewPlateDimsRow();
                                        pltrow.PlateID = tim.Hnd;
                                        pltrow.Side = 0;
                                        pltrow.Value = (int)(x - box3.minX);
                                        ds.PlateDims.AddPlateDimsRow(pltrow);
                                    }

                                    foreach (double x in box3.topDims)
                                    {
                                        BomDataSet.PlateDimsRow pltrow = ds.PlateDims.NewPlateDimsRow();
                                        pltrow.PlateID = tim.Hnd;
                                        pltrow.Side = 1;
                                        pltrow.Value = (int)(x - box3.minY);
                                        ds.PlateDims.AddPlateDimsRow(pltrow);
                                    }

                                    foreach (double x in box3.leftDims)
                                    {
                                        BomDataSet.PlateDimsRow pltrow = ds.PlateDims.NewPlateDimsRow();
                                        pltrow.PlateID = tim.Hnd;
                                        pltrow.Side = 2;
                                        pltrow.Value = (int)(x - box3.minX);
                                        ds.PlateDims.AddPlateDimsRow(pltrow);
                                    }

                                    foreach (double x in box3.bottomDims)
                                    {
                                        BomDataSet.PlateDimsRow pltrow = ds.PlateDims.NewPlateDimsRow();
                                        pltrow.PlateID = tim.Hnd;
                                        pltrow.Side = 3;
                                        pltrow.Value = (int)(x - box3.minY);
                                        ds.PlateDims.AddPlateDimsRow(pltrow);
                                    }

                                    //PAREAB
                                    pltRow.AreaBrutto = (double)box3.AreaBrutto();

                                    if (pltRow.IsRect == 1)
                                    {
                                        pltRow.AreaNetto = pltRow.AreaBrutto;
                                    }
                                    else
                                    {
                                        pltRow.AreaNetto = (double)box3.AreaNetto();
                                    }

                                    // box3 is disposed once all its values have been read. The
                                    // Plate row is added only after its shape, hole and dimension
                                    // rows.
                                    box3.Dispose();

                                    ds.Plate.AddPlateRow(pltRow);

                                    #endregion ZpracovaniPlate3D
                                    break;
                                // Writes only a Timber row, using the same section, length and
                                // position rules as TIMBER3D. It calls no CalcEnds and writes no
                                // outline, hole or NC rows, and every end code is set to 1.
                                case "3DSOLIDTIMBER":
                                    #region Zpracovani3DSolidTimber

                                    //Timber
                                    timRow = ds.Timber.NewTimberRow();

                                    // Identification
                                    timRow.TimberId = tim.Hnd;
                                    timRow.PanelID = panelek.GetStrValue("panel_id");
                                    timRow.PanelName = panelek.GetStrValue("name");
                                    timRow.Angle = tim.Angle;
                                    timRow.ArtNr = tim.Art_nr;

                                    // Section
                                    if (tim.H > tim.B)
                                    {
                                        timRow.B = Round(tim.H, 0);
                                        timRow.H = Round(tim.B, 0);
                                        timRow.Section = Round(tim.B, 0).ToString() + "x" + Round(tim.H, 0).ToString();
                                    }
                                    else
                                    {
                                        timRow.B = Round(tim.B, 0);
                                        timRow.H = Round(tim.H, 0);
                                        timRow.Section = Round(tim.H, 0).ToString() + "x" + Round(tim.B, 0).ToString();
                                    }
                                    timRow.Code = tim.Code;
                                    timRow.Copies = 1;

                                    // Length and position
                                    timRow.Length = Round(tim.Length, roundLengthDecimals);
                                    timRow.Rotation = tim.Rotangle;
                                    timRow.X = tim.P1.X - panel_x;
                                    timRow.Y = tim.P1.Y - panel_y;
                                    timRow.Z = tim.P1.Z;

                                    // Timber ends
                                    timRow.SL_EndCode = "1";
                                    timRow.SR_EndCode = "1";
                                    timRow.TL_EndCode = "1";
                                    timRow.TR_EndCode = "1";

                                    // Add
                                    ds.Timber.AddTimberRow(timRow);

                                    #endregion Zpracovani3DSolidTimber
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Non-timber subentities are read in their own transaction. The RX
                            // class name selects the MassElement or AC3DSolid writer, and entities
                            // of any other class add nothing. Exceptions inside the block are
                            // discarded, so one failing entity does not fail the panel, and the
                            // transaction is committed either way.
                            using (Transaction tr = GlobalTools.NewTrans())
                            {
                                try
                                {
                                    Entity ent = (Entity)tr.GetObject((ObjectId)subent[j], OpenMode.ForRead);
                                    if (ent.GetRXClass().Name == "AecDbMassElem")
                                    {
                                        // The entity is passed both as Entity and cast to the AEC
                                        // MassElement type; the cast runs only after the
                                        // class-name check has matched.
                                        MassElement.AddMassElementData(ent, tr, ds, panelek, (Autodesk.Aec.DatabaseServices.MassElement)ent);
                                    }
                                    else if (ent.GetRXClass().Name == "AcDb3dSolid")
                                    {
                                        AC3DSolid.Add3DSolidData(ent, tr, ds, panelek, ent);
                                    }
                                    ent.Dispose();
                                }
                                catch (System.Exception exc)
                                { }

                                tr.Commit();
                            }
                        }
                    }

                    // NC123 data
                    XList ncdata=(XList)panelek["nc123_data"];

                    if (ncdata != null && ncdata.Count>0)
                    {
                        // Nails
                        XList nails = (XList)ncdata["nails"];
                        for (int j = 0; j < nails.Count; j++)
                        {
                            // Each nail entry is a list: X as a double, then four shorts for a
                            // nail on the bottom and top side and a support on the bottom and top.
                            // The unboxing casts need exactly these types; an int or float element
                            // throws.
                            XList noha = (XList)nails[j];
                            BomDataSet.NailsRow nailRow = ds.Nails.NewNailsRow();
                            nailRow.PanelID = panelRow.PanelID;
                            nailRow.X = RoundLength((double)noha[0]);
                            nailRow.NailOnBottomSide = (short)noha[1];
                            nailRow.NailOnTopSide = (short)noha[2];
                            nailRow.SupportOnBottom = (short)noha[3];
                            nailRow.SupportOnTop = (short)noha[4];
                            ds.Nails.AddNailsRow(nailRow);
                        }

                        // Screws - top
                        XList screwsFront = (XList)ncdata["screws-front"];
                        if (screwsFront != null)
                        {
                            for (int j = 0; j < screwsFront.Count; j++)
                            {
                                XList vrut = (XList)screwsFront[j];
                                BomDataSet.ScrewsRow screwRow = ds.Screws.NewScrewsRow();
                                screwRow.PanelID = panelRow.PanelID;
                                screwRow.X = RoundLength((double)vrut[0]);
                                screwRow.Y = RoundLength((double)vrut[1]);
                                screwRow.Side = 1;
                                ds.Screws.AddScrewsRow(screwRow);
                            }
                        }

                        // Screws - bottom
                        XList screwsBack = (XList)ncdata["screws-back"];
                        if (screwsBack != null)
                        {
                            for (int j = 0; j < screwsBack.Count; j++)
                            {
                                XList vrut = (XList)screwsBack[j];
                                BomDataSet.ScrewsRow screwRow = ds.Screws.NewScrewsRow();
                                screwRow.PanelID = panelRow.PanelID;
                                screwRow.X = RoundLength((double)vrut[0]);
                                screwRow.Y = RoundLength((double)vrut[1]);
                                screwRow.Side = -1;
                                ds.Screws.AddScrewsRow(screwRow);
                            }
                        }
                    }

                    // Add
                    ds.Panel.AddPanelRow(panelRow);
                }
                catch (System.Exception ex)
                {
                    return false;
                }

                // Advances the first meter phase by one finished panel.
                pm.MeterProgress();
            }

            pm.Stop();

            // Second meter phase, used while saving, with a limit of 3.
            pm.SetLimit(3);
            pm.Start("Saving iBOM data");

            // SimpleBomImpl, used through the IBom interface, receives the complete dataset and
            // writes it to outpath. An exception from SetData or SaveData is not caught here and
            // reaches the caller.
            IBom itfc = new SimpleBomImpl();
            itfc.SetData(ds);
            pm.MeterProgress();

            pm.MeterProgress();
            itfc.SaveData(outpath);

            pm.Stop();
            pm.Dispose();

            return true;
        }

        /// <summary>
        /// Rounds through decimal, so the default midpoint rule of Math.Round on decimal, round to
        /// even, applies: 2.25 to one decimal gives 2.2, and 2.35 gives 2.4. Casting a NaN,
        /// infinite or very large double to decimal throws OverflowException.
        /// </summary>
        public static double Round(double value, int decimals)
        {
            return (double)Math.Round((decimal)value, decimals);
        }

        /// <summary>
        /// Rounds a length, coordinate or radius to one decimal place: 12.34 becomes 12.3.
        /// </summary>
        public static double RoundLength(double value)
        {
            return Round(value, roundLengthDecimals);
        }

        /// <summary>
        /// Rounds an end angle to three decimal places: 1.23456 becomes 1.235.
        /// </summary>
        public static double RoundAngle(double value)
        {
            return Round(value, roundAngleDecimals);
        }

        /// <summary>
        /// Writes one TimberNCOperations row per operation in tim.Model.NCOperations, so
        /// CalcNCOperations must already have run on tim. The common measures are copied for every
        /// operation, and the exact runtime type name then sets OperationType and the type-specific
        /// fields.
        /// </summary>
        private static void WriteTORow(BomDataSet ds, Timber tim)
        {
            foreach (var op in tim.Model.NCOperations)
            {
                BomDataSet.TimberNCOperationsRow row = ds.TimberNCOperations.NewTimberNCOperationsRow();

                row.TimberId = tim.Hnd;

                row.LengthX = op.LengthX;
                row.CrossMeasY = op.CrossMeasY;
                row.CrossMeasZ = op.CrossMeasZ;
                row.Angle = op.Angle;
                row.Bevel = op.Bevel;
                row.TopAngle = op.TopAngle;

                // Matching on the full type name from GetType hits only these exact classes. A
                // subclass or any other type leaves OperationType and the specific fields unset,
                // but its row is still added. The codes are 1 for saw, 2 for lap, 3 for drill and
                // -1 for hip.
                switch (op.GetType().ToString())
                {
                    case "FENDATIX.WoodTimber.BrepModel.TOSaw":
                        row.OperationType = 1;
                        row.Orientation = (short)((FENDATIX.WoodTimber.BrepModel.TOSaw)op).Orientation;
                        break;
                    case "FENDATIX.WoodTimber.BrepModel.TOLap":
                        row.OperationType = 2;
                        // The lap's reference side and orientation are stored as short; Length,
                        // Rotation and OpenLap are copied as they are.
                        row.ReferenceSide = (short)((FENDATIX.WoodTimber.BrepModel.TOLap)op).ReferenceSide;
                        row.Orientation = (short)((FENDATIX.WoodTimber.BrepModel.TOLap)op).Orientation;
                        row.Length = ((FENDATIX.WoodTimber.BrepModel.TOLap)op).Length;
                        row.Rotation = ((FENDATIX.WoodTimber.BrepModel.TOLap)op).Rotation;
                        row.OpenLap = ((FENDATIX.WoodTimber.BrepModel.TOLap)op).OpenLap;
                        break;
                    case "FENDATIX.WoodTimber.BrepModel.TODrill":
                        row.OperationType = 3;
                        row.ReferenceSide = (short)((FENDATIX.WoodTimber.BrepModel.TODrill)op).ReferenceSide;
                        row.DrillDiam = (short)((FENDATIX.WoodTimber.BrepModel.TODrill)op).DrillDiam;
                        break;
                    case "FENDATIX.WoodTimber.BrepModel.TOHip":
                        row.OperationType = -1;
                        row.ReferenceSide = (short)((FENDATIX.WoodTimber.BrepModel.TOHip)op).ReferenceSide;
                        break;
                }

                ds.TimberNCOperations.AddTimberNCOperationsRow(row);
            }
        }
    }
}
