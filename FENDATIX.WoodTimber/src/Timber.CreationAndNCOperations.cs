using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.BoundaryRepresentation;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using AcDb = Autodesk.AutoCAD.DatabaseServices;

using FendaTix.AutoCAD.Tools;
using FENDATIX.XData;
using FENDATIX.WoodTimber.BrepModel;
using FENDATIX.WoodTimber.Trace;

namespace FENDATIX.WoodTimber
{
    public partial class Timber
    {
        /// <summary>
        /// Caching is off by default.
        /// </summary>
        public static bool TimberCacheIsEnabled = false;

        /// <summary>
        /// The cache is keyed by ObjectId and shared by every document in the session.
        /// </summary>
        public static Dictionary<ObjectId, Timber> Cache = new Dictionary<ObjectId, Timber>();

        private static int iLastTimberNameIndex = 0;

        #region Creation methods
        /// <summary>
        /// Create a rectangular timber.
        /// </summary>
        /// <param name="p1">Start point</param>
        /// <param name="ext1">Extend the start</param>
        /// <param name="p2">End point</param>
        /// <param name="ext2">Extend the end</param>
        /// <param name="axis">Rectangle rotation axis</param>
        /// <param name="rotang">Rotation angle</param>
        /// <param name="b">Rectangle width</param>
        /// <param name="h">Rectangle height</param>
        /// <param name="lay">Timber layer name</param>
        /// <param name="obj">Timber object type</param>
        /// <param name="code">Timber code</param>
        /// <param name="artnr">Timber ART_NR</param>
        public static ObjectId Make(Point3d p1, int ext1, Point3d p2, int ext2, Point2d axis, double rotang, double b, double h, string lay, string obj, string code, string artnr)
        {
            BlockReference timber = null;
            // Lock the document
            DocumentLock dcl = GlobalTools.Lock();

            Stack<IDisposable> disposableStack = new Stack<IDisposable>();

            // Start a transaction
            using (Transaction trans = GlobalTools.NewTrans())
            {
                try
                {
                    // Open block table for write
                    BlockTable btb = trans.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    // Open the Block table record Model Space for write
                    BlockTableRecord acBlkTblRec = trans.GetObject(btb[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    // Create a new BlockTableRecord (the block) 
                    BlockTableRecord blockDefinition = new BlockTableRecord();
                    // The name "*U" makes this an anonymous block, and AutoCAD gives it a unique
                    // name when it is added to the block table. That lets many timbers share this
                    // code without name clashes.
                    blockDefinition.Name = "*U";

                    // Create an XData object
                    XDataCreator xData = new XDataCreator(timberAppName);
                    xData.Data.AddPairValue("LAY", lay);
                    xData.Data.AddPairValue("OBJ_TYP", obj);
                    xData.Data.AddPairValue("CODE", code);
                    xData.Data.AddPairValue("ART_NR", artnr);

                    btb.Add(blockDefinition);
                    trans.AddNewlyCreatedDBObject(blockDefinition, true);

                    // Create the timber rectangle
                    Polyline rect = new Polyline();
                    rect.AddVertexAt(0, new Point2d(0, 0), 0, 0, 0);
                    rect.AddVertexAt(1, new Point2d(b, 0), 0, 0, 0);
                    rect.AddVertexAt(2, new Point2d(b, h), 0, 0, 0);
                    rect.AddVertexAt(3, new Point2d(0, h), 0, 0, 0);
                    rect.Closed = true;
                    rect.SetDatabaseDefaults();
                    disposableStack.Push(rect);

                    DBObjectCollection curveCollection = new DBObjectCollection();
                    disposableStack.Push(curveCollection);

                    curveCollection.Add(rect);

                    try
                    {
                        // A single closed rectangle gives one region, so only index 0 is used. If
                        // no region is produced, indexing throws and the method returns
                        // ObjectId.Null.
                        DBObjectCollection plRegion = Autodesk.AutoCAD.DatabaseServices.Region.CreateFromCurves(curveCollection);
                        disposableStack.Push(plRegion);

                        Region pRegion = (Region)plRegion[0];
                        disposableStack.Push(pRegion);

                        Solid3d timber_model = new Solid3d();
                        disposableStack.Push(timber_model);

                        if (ext2 == 1)
                        {
                            // When ext2 is 1, the solid runs 10000 drawing units past p2. The end
                            // extension is just a longer extrusion of the same region.
                            timber_model.Extrude(pRegion, p1.DistanceTo(p2) + 10000, 0);
                        }
                        else
                        {
                            timber_model.Extrude(pRegion, p1.DistanceTo(p2), 0);
                        }

                        if (ext1 == 1)
                        {
                            Solid3d s1 = new Solid3d();
                            disposableStack.Push(s1);

                            // A negative height extrudes the same region backwards from the
                            // profile plane. This adds 10000 units before p1 when ext1 is 1.
                            s1.Extrude(pRegion, -10000, 0);

                            try
                            {
                                // If the union fails, the error is swallowed. The timber is then
                                // built without the start extension, and nothing reports it.
                                timber_model.BooleanOperation(BooleanOperationType.BoolUnite, s1);
                            }
                            catch
                            {
                            }
                        }

                        // This centres the profile on the block origin in X and Y, so the block's
                        // insertion point lies on the beam's centre line. For example, b=100 and
                        // h=200 shift the solid by (-50,-100,0).
                        timber_model.TransformBy(Matrix3d.Displacement(new Vector3d(-b * .5, -h * .5, 0)));
                        // Colour ByBlock and layer "0" let the solid take the colour and layer of
                        // the block reference that shows it.
                        timber_model.Color = Color.FromColorIndex(ColorMethod.ByBlock, 0);
                        timber_model.Layer = "0";

                        // Add the new object to the block table record and the transaction
                        blockDefinition.AppendEntity(timber_model);
                        trans.AddNewlyCreatedDBObject(timber_model, true);

                        // Create the Timber BlockReference
                        timber = new BlockReference(Point3d.Origin, blockDefinition.ObjectId);

                        // Align the block reference
                        timber.TransformBy(Matrix3d.AlignCoordinateSystem(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, Point3d.Origin, Vector3d.ZAxis, Vector3d.YAxis, Vector3d.XAxis));

                        // Set the normal of the Timber
                        timber.Normal = p1.GetVectorTo(p2).GetNormal();

                        // Move the Timber's Origin at p1.
                        Plane pl = new Plane(p1, timber.Normal);
                        // axis gives the insertion point as fractions of the section. The offset
                        // from p1 is (0.5-axis.X)*h and (0.5-axis.Y)*b, rotated by rotang. h and b
                        // are swapped here because the alignment above maps the block's X to Z and
                        // Z to X. For example, axis (0.5,0.5) gives no offset, so p1 is the
                        // centre. axis (0,0) with h=200 and b=100 gives (100,50).
                        p1 = pl.EvaluatePoint(new Point2d(0.5 * h + -h * axis.X, 0.5 * b + -b * axis.Y).RotateBy(rotang, Point2d.Origin));
                        pl.Dispose();

                        timber.Position = p1;

                        // Add XDatas and attach them to the Timber BlockReference
                        xData.Data.AddPairValue("BASEROTANGLE", timber.Rotation);
                        timber.XData = xData.Result();

                        // Rotate the timber by rotang after rendering its model
                        if (rotang != 0)
                            timber.TransformBy(Matrix3d.Rotation(rotang, timber.Normal, timber.Position));

                        // Add the new object to the block table record and the transaction
                        acBlkTblRec.AppendEntity(timber);
                        trans.AddNewlyCreatedDBObject(timber, true);

                        // This runs only after the reference and the solid are in the database,
                        // because it works on the placed timber and its model together.
                        MoveP1Z(timber, timber_model);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                catch (AccessViolationException)
                {
                }
                catch (System.Runtime.InteropServices.SEHException)
                {
                    // CATCH: clr20r3 The Application has failed to start.
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // The stack is emptied last-in, first-out, so the solid, region and
                    // collections go in the reverse of the order they were created.
                    GlobalTools.DisposeDBObjects(disposableStack);
                    // Save the new objects to the database
                    trans.Commit();
                    trans.Dispose();
                }
            }

            // unlock the document
            dcl.Dispose();

            // ObjectId.Null means the reference was never created, for example because the region
            // or extrusion threw before that point.
            return timber == null ? ObjectId.Null : timber.ObjectId;
        }

        /// <summary>
        /// Create a timber from a profile.
        /// </summary>
        /// <param name="p1">Start point</param>
        /// <param name="ext1">Extend the start</param>
        /// <param name="p2">End point</param>
        /// <param name="ext2">Extend the end</param>
        /// <param name="axis">Rectangle rotation axis</param>
        /// <param name="rotang">Rotation angle</param>
        /// <param name="cs_points">Profile Points collection</param>
        /// <param name="cs_bulges">Profile Points Bulges</param>
        /// <param name="lay">Timber layer name</param>
        /// <param name="obj">Timber object type</param>
        /// <param name="code">Timber code</param>
        /// <param name="artnr">Timber ART_NR</param>
        public static ObjectId Make(Point3d p1, int ext1, Point3d p2, int ext2, Point2d axis, double rotang, Point2dCollection cs_points, double[] cs_bulges, string lay, string obj, string code, string artnr)
        {
            BlockReference timber = null;
            // Lock the document
            DocumentLock dcl = GlobalTools.Lock();

            Stack<IDisposable> disposableStack = new Stack<IDisposable>();

            // Start a transaction
            using (Transaction trans = GlobalTools.NewTrans())
            {
                try
                {
                    // Open block table for write
                    BlockTable btb = trans.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    // Open the Block table record Model Space for write
                    BlockTableRecord acBlkTblRec = trans.GetObject(btb[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;


                    // Define a transformation matrix to align the vertices of the plane in
                    // such a way that it follows selected points.
                    Matrix3d planeClone = Matrix3d.AlignCoordinateSystem(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, Point3d.Origin, Vector3d.ZAxis, Vector3d.YAxis, Vector3d.XAxis);


                    // Create a new BlockTableRecord (the block) 
                    BlockTableRecord blockDefinition = new BlockTableRecord();
                    blockDefinition.Name = "*U";

                    // Create an XData object
                    XDataCreator xData = new XDataCreator(timberAppName);
                    xData.Data.AddPairValue("LAY", lay);
                    xData.Data.AddPairValue("OBJ_TYP", obj);
                    xData.Data.AddPairValue("CODE", code);
                    xData.Data.AddPairValue("ART_NR", artnr);

                    btb.Add(blockDefinition);
                    trans.AddNewlyCreatedDBObject(blockDefinition, true);


                    // Create the timber
                    Polyline line1 = new Polyline();
                    {
                        int iv = 0;
                        foreach (Point2d p2d in cs_points)
                        {
                            // cs_bulges needs at least as many entries as cs_points, or the index
                            // here throws. The outer catch then swallows it and no timber is
                            // created.
                            line1.AddVertexAt(iv, p2d, cs_bulges[iv], 0, 0);
                            iv++;
                        }
                        line1.Closed = true;
                        line1.SetDatabaseDefaults();

                        // w and h are the profile's bounding box. They play the roles of b and h
                        // in the rectangle overload for centring and for placing the axis.
                        double w = line1.GeometricExtents.MaxPoint.X - line1.GeometricExtents.MinPoint.X;
                        double h = line1.GeometricExtents.MaxPoint.Y - line1.GeometricExtents.MinPoint.Y;
                        {
                            disposableStack.Push(line1);

                            DBObjectCollection curveCollection = new DBObjectCollection();
                            disposableStack.Push(curveCollection);

                            curveCollection.Add(line1);

                            try
                            {
                                DBObjectCollection plRegion = Autodesk.AutoCAD.DatabaseServices.Region.CreateFromCurves(curveCollection);
                                disposableStack.Push(plRegion);

                                Region pRegion = (Region)plRegion[0];
                                disposableStack.Push(pRegion);

                                Solid3d timber_model = new Solid3d();
                                disposableStack.Push(timber_model);

                                if (ext2 == 1)
                                {
                                    timber_model.Extrude(pRegion, p1.DistanceTo(p2) + 10000, 0);
                                }
                                else
                                {
                                    timber_model.Extrude(pRegion, p1.DistanceTo(p2), 0);
                                }

                                if (ext1 == 1)
                                {
                                    Solid3d s1 = new Solid3d();
                                    disposableStack.Push(s1);

                                    s1.Extrude(pRegion, -10000, 0);

                                    try
                                    {
                                        timber_model.BooleanOperation(BooleanOperationType.BoolUnite, s1);
                                    }
                                    catch
                                    {
                                    }
                                }

                                // This centres the bounding box's size offset, not its actual
                                // position. The profile centres on the origin only if its points
                                // start at the box's minimum corner at (0,0).
                                timber_model.TransformBy(Matrix3d.Displacement(new Vector3d(-w * .5, -h * .5, 0)));
                                timber_model.Color = Color.FromColorIndex(ColorMethod.ByBlock, 0);
                                timber_model.Layer = "0";

                                // Add the new object to the block table record and the transaction
                                blockDefinition.AppendEntity(timber_model);
                                trans.AddNewlyCreatedDBObject(timber_model, true);

                                // Create the Timber BlockReference
                                timber = new BlockReference(Point3d.Origin, blockDefinition.ObjectId);

                                // Align the block reference
                                timber.TransformBy(planeClone);

                                // Set the normal of the Timber
                                timber.Normal = p1.GetVectorTo(p2).GetNormal();

                                // Move the Timber's Origin at p1.
                                Plane pl = new Plane(p1, timber.Normal);
                                // The same axis formula as the rectangle case, with w and h taken
                                // from the profile's extents. For example, w=120 and h=240 with
                                // axis (0,0) give an offset of (120,60) before rotation.
                                p1 = pl.EvaluatePoint(new Point2d(0.5 * h + -h * axis.X, 0.5 * w + -w * axis.Y).RotateBy(rotang, Point2d.Origin));
                                pl.Dispose();

                                timber.Position = p1;

                                ///////////////////////////////////////////////////

                                // Add XDatas and attach them to the Timber BlockReference
                                xData.Data.AddPairValue("BASEROTANGLE", timber.Rotation);
                                // BASEROTANGLE is stored before rotang is applied, as in the
                                // rectangle overload.
                                timber.XData = xData.Result();

                                // Rotate the timber by rotang after randering its model
                                if (rotang != 0)
                                    timber.TransformBy(Matrix3d.Rotation(rotang, timber.Normal, timber.Position));

                                // Add the new object to the block table record and the transaction
                                acBlkTblRec.AppendEntity(timber);
                                trans.AddNewlyCreatedDBObject(timber, true);

                                MoveP1Z(timber, timber_model);

                                ///////////////////////////////
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }
                catch (AccessViolationException)
                {
                }
                catch (System.Runtime.InteropServices.SEHException)
                {
                    // CATCH: clr20r3 The Application has failed to start.
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    GlobalTools.DisposeDBObjects(disposableStack);
                    // Save the new objects to the database
                    trans.Commit();
                    trans.Dispose();
                }
            }

            // unlock the document
            dcl.Dispose();

            return timber == null ? ObjectId.Null : timber.ObjectId;
        }

        /// <summary>
        /// Create a new Timber BlockReference using the Solid3d object "solid" as the timber's model.
        /// </summary>
        /// <param name="solid">The solid object.</param>
        /// <param name="bm">Block reference alignment matrix.</param>
        /// <param name="sf">The scale factors for X, Y and Z.</param>
        /// <param name="rot">Block reference rotation.</param>
        /// <param name="p1">Timber start point.</param>
        /// <param name="p2">Timber end point.</param>
        /// <param name="rotang">Rotation angle.</param>
        /// <param name="base_rotang">Base rotation angle.</param>
        /// <param name="lay">Layer name.</param>
        /// <param name="obj">Object name.</param>
        /// <param name="code">Code.</param>
        /// <param name="artnr">Art number.</param>
        /// <param name="groupsIds">Ids of the groups to add the timber to.</param>
        public static ObjectId Make(Solid3d solid, Matrix3d bm, Scale3d sf, double rot, Point3d p1, Point3d p2, double rotang, double base_rotang, string lay, string obj, string code, string artnr, List<ObjectId> groupsIds)
        {
            BlockReference timber = null;

            // Lock document
            DocumentLock dcl = GlobalTools.Lock();

            // Start a transaction
            using (Transaction trans = GlobalTools.NewTrans())
            {
                // Open block table for write
                BlockTable btb = trans.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                // Open the Block table record Model Space for write
                BlockTableRecord acBlkTblRec = trans.GetObject(btb[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                List<AcDb.Group> groups = new List<AcDb.Group>();
                // groupsIds must not be null. Each group is opened for write outside the try, so a
                // bad id or a non-group object throws out of this method with the document still
                // locked.
                foreach (ObjectId gid in groupsIds)
                {
                    groups.Add((AcDb.Group)trans.GetObject(gid, OpenMode.ForWrite));
                }

                try
                {
                    // Create a new BlockTableRecord (the block) 
                    BlockTableRecord blockDefinition = new BlockTableRecord();
                    blockDefinition.Name = "*U";

                    // Create an XData object
                    XDataCreator xData = new XDataCreator(timberAppName);
                    xData.Data.AddPairValue("LAY", lay);
                    xData.Data.AddPairValue("OBJ_TYP", obj);
                    xData.Data.AddPairValue("CODE", code);
                    xData.Data.AddPairValue("ART_NR", artnr);

                    btb.Add(blockDefinition);
                    trans.AddNewlyCreatedDBObject(blockDefinition, true);

                    // The given solid becomes owned by the new block definition. It must not
                    // already belong to another owner or database.
                    blockDefinition.AppendEntity(solid);
                    trans.AddNewlyCreatedDBObject(solid, true);

                    timber = new BlockReference(Point3d.Origin, blockDefinition.ObjectId);

                    // BlockTransform is set first. The normal, position, rotation and scale set
                    // afterwards override the matching parts of bm.
                    timber.BlockTransform = bm;
                    timber.ScaleFactors = sf;


                    // Set the normal of the Timber
                    timber.Normal = p1.GetVectorTo(p2).GetNormal();

                    // Set the Timber position.
                    timber.Position = p1;

                    // Set the Timber rotation.
                    timber.Rotation = rot;


                    // Add XDatas and attach them to the Timber BlockReference
                    xData.Data.AddPairValue("BASEROTANGLE", base_rotang);
                    timber.XData = xData.Result();

                    acBlkTblRec.AppendEntity(timber);
                    trans.AddNewlyCreatedDBObject(timber, true);

                    foreach (AcDb.Group grp in groups)
                    {
                        // A group can take the timber only after it has an ObjectId, which it gets
                        // from being appended to model space.
                        grp.Append(timber.ObjectId);
                    }

                    MoveP1Z(timber, solid);
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // Save the new objects to the database
                    trans.Commit();

                    // The groups were opened outside the try, so they are disposed on every path
                    // once the transaction commits.
                    foreach (AcDb.Group grp in groups)
                    {
                        grp.Dispose();
                    }

                    btb.Dispose();
                    acBlkTblRec.Dispose();
                    trans.Dispose();
                }
            }

            dcl.Dispose();

            return timber == null ? ObjectId.Null : timber.ObjectId;
        }
        #endregion

        /// <summary>
        /// Save the timber instance data to the database as xdatas.
        /// </summary>
        public void SaveX()
        {
            // Start a transaction
            using (Transaction trans = GlobalTools.NewTrans())
            {
                try
                {
                    // GetObject Timber BlockReference
                    BlockReference timber = (BlockReference)trans.GetObject(this.TimberId, OpenMode.ForWrite);

                    // Add XDatas and attach them to the Timber BlockReference
                    XDataCreator xData = new XDataCreator(timberAppName);
                    xData.Data.AddPairValue("LAY", Lay);
                    xData.Data.AddPairValue("OBJ_TYP", ObjTyp);
                    xData.Data.AddPairValue("CODE", Code);
                    xData.Data.AddPairValue("ART_NR", Art_nr);
                    // BASEROTANGLE keeps the base rotation that Make stored before rotating.
                    xData.Data.AddPairValue("BASEROTANGLE", BaseRotang);

                    timber.XData = xData.Result();
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    trans.Commit();
                    trans.Dispose();
                }
            }
        }

        #region Intersections and NC operations
        public bool IntersectWithPlane(Plane pl)
        {
            bool result = false;

            try
            {
                double dist1 = pl.GetSignedDistanceTo(P1);
                double dist2 = pl.GetSignedDistanceTo(P2);

                // P1 and P2 strictly on the same side means the beam does not cross the plane. A
                // distance of exactly zero on either end counts as intersecting.
                if ((dist1 > 0 && dist2 > 0) || (dist1 < 0 && dist2 < 0))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (System.Exception)
            {
            }

            // This is reached only when computing a distance threw, because both branches above
            // return first.
            pl.Dispose();

            return result;
        }

        public void CalcNCOperations()
        {
            // Start a transaction
            using (Transaction trans = GlobalTools.NewTrans())
            {
                try
                {
                    Stack<IDisposable> disposables = new Stack<IDisposable>();
                    try
                    {
                        // GetObject Timber BlockReference
                        BlockReference trmref = (BlockReference)trans.GetObject(TimberId, OpenMode.ForRead);

                        // GetObject Timber BlockReference base block
                        BlockTableRecord trmref_btb = (BlockTableRecord)trans.GetObject(trmref.BlockTableRecord, OpenMode.ForRead);


                        // Fetch the first solid of the trmref_btb
                        Solid3d sd = null;
                        // The stack receives the value null here, not the solid found below.
                        disposables.Push(sd);

                        foreach (ObjectId id in trmref_btb)
                        {
                            // The solid is opened for write so the scale and orientation
                            // transforms can be applied. The abort at the end rolls these changes
                            // back, so the drawing is never modified.
                            Entity ent = (Entity)trans.GetObject(id, OpenMode.ForWrite);

                            if (ent is Solid3d)
                            {
                                sd = (Solid3d)ent;


                                // This bakes the reference's scale factors into the solid, so that
                                // B, H and the B-rep measure real sizes and not block units.
                                sd.TransformBy(trmref.ScaleFactors.GetMatrix());


                                // Only the first Solid3d in the block is used. If the block has
                                // none, sd stays null and the code below throws into the catch.
                                break;
                            }
                        }

                        // Check orientation of the model
                        if (H > B)
                        {
                            sd.TransformBy(Matrix3d.Rotation(Math.PI * .5, new Vector3d(0, 0, 1), new Point3d(0, 0, 0)));
                            B = sd.Bounds.Value.MaxPoint.X - sd.Bounds.Value.MinPoint.X;
                            H = sd.Bounds.Value.MaxPoint.Y - sd.Bounds.Value.MinPoint.Y;
                        }



                        // Check axis position.
                        CheckAxisPosition(trmref, sd);


                        // The B-rep is built from the transformed solid, so the NC operations see
                        // the scaled and reoriented geometry.
                        using (Brep modelBrep = new Brep(sd))
                        {
                            // Create an array containg the NC operations of the timber.
                            Model = new BrepModel.BrepModel(this);

                            // Create a model for this timber.
                            this.Model.BuildModel(modelBrep);

                            // Generate NC to the created model.
                            this.Model.GenerateNCOperations();

                            modelBrep.Dispose();
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    finally
                    {
                        GlobalTools.DisposeDBObjects(disposables);
                    }
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // The transaction is always aborted. This method only computes the Model, and
                    // every edit made to the solid for that purpose is discarded.
                    trans.Abort();
                }
            }
        }
        #endregion

        /// <summary>
        /// Rename this timber instance.
        /// </summary>
        public void RenameBTR()
        {
            // Need to rename this timber and all its children blocks.
            // Start a transaction
            using (Transaction trans = GlobalTools.NewTrans())
            {
                Stack<IDisposable> disposableStack = new Stack<IDisposable>();
                try
                {
                    // GetObject Timber BlockReference.
                    BlockReference timber = (BlockReference)trans.GetObject(TimberId, OpenMode.ForWrite);
                    disposableStack.Push(timber);

                    // Get this timber BlockTableRecord.
                    BlockTableRecord btr = (BlockTableRecord)trans.GetObject(timber.BlockTableRecord, OpenMode.ForWrite);
                    disposableStack.Push(btr);

                    // Open block table for read
                    BlockTable btb = trans.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    disposableStack.Push(btb);

                    // The name is set on the record returned by CloneBTR, not on the one opened
                    // above.
                    btr = CloneBTR(btr, trans, timber);

                    // Names have the form TWS-TIMBER-0001. The counter is padded to four digits
                    // and simply grows wider after 9999.
                    string base_name = "TWS-TIMBER-";
                    // The counter is static, so it keeps counting across calls and documents in
                    // the session and starts from 1 after a restart. The loop skips names already
                    // in this drawing's block table.
                    iLastTimberNameIndex++;
                    string name = base_name + iLastTimberNameIndex.ToString("0000");
                    while (btb.Has(name))
                    {
                        iLastTimberNameIndex++;
                        name = base_name + iLastTimberNameIndex.ToString("0000");
                    }

                    btr.Name = name;
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    GlobalTools.DisposeDBObjects(disposableStack);
                    trans.Commit();
                    trans.Dispose();
                }
            }

            // ModifyEnded is raised after the transaction ends, even if the rename failed and was
            // swallowed.
            ModifyEnded(this, EventArgs.Empty);
        }
    }
}
