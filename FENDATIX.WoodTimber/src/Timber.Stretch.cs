/*
 * Reshapes the solid inside a timber or plate block reference and tags it with property data. Each
 * edit opens a transaction, reads the block definition the reference points at, passes it through
 * CloneBTR and then works on the first Solid3d found in it. StretchWithoutBrep cuts and re-joins
 * the solid along a plane, CreateHole subtracts a through-prism built from a curve, and Stretch
 * rebuilds the solid from three projected silhouettes. UpdateED attaches the matching property set
 * in one transaction and fills in its values in a second. AddPolyToRegion and AddRegion build up
 * the silhouettes for Stretch.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using FendaTix.AutoCAD.Tools;
using FENDATIX.WoodTimber.Tools;

namespace FENDATIX.WoodTimber
{
    public partial class Timber
    {
        #region Methods
        #region Stretch without brep
        /// <summary>
        /// Moves the part of the solid beyond a plane by moveVectorUCS and then either fills or
        /// trims the gap. pointOnPlane1 locates the cutting plane. length is the filler depth when
        /// extending and the kept size when cutting to size. plane2 trims the solid when
        /// shortening. plane2 is disposed here on success, so callers must not use it afterwards.
        /// Any exception is rethrown after the edit is rolled back.
        /// </summary>
        private void StretchWithoutBrep(Vector3d moveVectorUCS, Point3d pointOnPlane1, bool extending, Plane plane2, double length, bool cutingToSizeSmallerThanSelected)
        {
            using (Transaction transactionMTP = GlobalTools.NewTrans())
            {
                // Set only in the catch block, so the finally commits only when the whole edit
                // ran. Otherwise the transaction is disposed without a commit and every change is
                // discarded.
                bool failedMTP = false;
                try
                {
                    BlockTable blockTableMTP = (BlockTable)transactionMTP.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForWrite);
                    BlockTableRecord blockTableRecordMTP = (BlockTableRecord)transactionMTP.GetObject(blockTableMTP[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    BlockReference blockReferenceMTP = (BlockReference)transactionMTP.GetObject(this.TimberId, OpenMode.ForWrite);
                    BlockTableRecord blockTableRecordMTP2 = (BlockTableRecord)transactionMTP.GetObject(blockReferenceMTP.BlockTableRecord, OpenMode.ForWrite);
                    // Everything below edits the definition returned by CloneBTR, not the one the
                    // reference was opened with.
                    blockTableRecordMTP2 = CloneBTR(blockTableRecordMTP2, transactionMTP, blockReferenceMTP);
                    Solid3d solid3d = null;
                    Solid3d solid3d2 = null;
                    // Maps world points into the block's own coordinates. Only the cut-to-size
                    // branch uses it, to express P1 and P2 in the solid's frame.
                    Matrix3d inverseMTP = blockReferenceMTP.BlockTransform.Inverse();
                    // Takes the first Solid3d in the definition and disposes non-solid entities
                    // opened on the way. If the definition has no solid, solid3d stays null, so
                    // its first use below throws and the transaction rolls back.
                    foreach (ObjectId item in blockTableRecordMTP2)
                    {
                        Entity entity = (Entity)transactionMTP.GetObject(item, OpenMode.ForWrite);
                        if (entity is Solid3d solid)
                        {
                            solid3d = solid;
                            break;
                        }

                        entity.Dispose();
                    }

                    if (!cutingToSizeSmallerThanSelected)
                    {
                        // The clone keeps the untouched shape. The piece beyond the plane is cut
                        // from the clone and moved, while the original solid receives the fill or
                        // the trim.
                        solid3d2 = (Solid3d)solid3d.Clone();
                        Point3d originMTP = pointOnPlane1;
                        // The normal follows the move when extending and opposes it when
                        // shortening. That choice decides which half of the clone Slice keeps.
                        Vector3d normalMTP = extending ? moveVectorUCS : moveVectorUCS.Negate();
                        Plane planeMTP = new Plane(originMTP, normalMTP);
                        Region regionMTP = new Region();
                        // The cross-section at the plane is extruded by length. This gives the
                        // filler block that bridges the gap opened by the move.
                        regionMTP = solid3d.GetSection(planeMTP);
                        Solid3d solid3dMTP = new Solid3d();
                        solid3dMTP.Extrude(regionMTP, length, 0);
                        solid3dMTP.Color = Color.FromColor(System.Drawing.Color.Red);
                        solid3d2.Slice(planeMTP);
                        // Shifts the cut piece by the full move vector. For example, a move of 500
                        // along the axis puts its end face 500 units further out.
                        solid3d2.TransformBy(Matrix3d.Displacement(moveVectorUCS));
                        if (extending)
                        {
                            // Extending: the original, the filler and the moved end are united
                            // into one solid, which closes the gap left by the move.
                            solid3d.BooleanOperation(BooleanOperationType.BoolUnite, solid3dMTP);
                            solid3d.BooleanOperation(BooleanOperationType.BoolUnite, solid3d2);
                            ContaisNULLSolids(this.TimberId);
                        }
                        else
                        {
                            // Shortening: the original is cut back at plane2 and the moved end is
                            // united onto it. The filler is not used on this path.
                            solid3d.Slice(plane2);
                            solid3d.BooleanOperation(BooleanOperationType.BoolUnite, solid3d2);
                        }

                        regionMTP?.Dispose();
                        planeMTP?.Dispose();
                        solid3dMTP?.Dispose();
                    }
                    else
                    {
                        // Cut-to-size: P1 and P2 are taken into block coordinates to get the
                        // element axis. The solid is then sliced at a distance along that axis and
                        // moved.
                        Point3d location = this.P1;
                        location = location.TransformBy(inverseMTP);
                        Vector3d vectorDirMTP = location.GetVectorTo(this.P2.TransformBy(inverseMTP));
                        bool isCodirectional = moveVectorUCS.IsCodirectionalTo(vectorDirMTP);
                        // Example: with Length 3000 and length 1000, a move along P1→P2 puts the
                        // cut at Z 2000 with the normal pointing back toward P1. A move the other
                        // way puts the cut at Z 1000 with the normal along the axis.
                        double distanceMTP = isCodirectional ? this.Length - length : length;
                        // X and Y come from pointOnPlane1, but Z is replaced by the computed
                        // distance, so the cut position is measured along the block's Z axis.
                        Point3d originMTP = new Point3d(pointOnPlane1.X, pointOnPlane1.Y, distanceMTP);
                        Vector3d vectorDirMTP2 = isCodirectional ? vectorDirMTP.Negate() : vectorDirMTP;
                        Plane planeMTP = new Plane(originMTP, vectorDirMTP2);
                        // The plane normal selects which side of the solid is kept, and the kept
                        // piece is then moved by moveVectorUCS.
                        solid3d.Slice(planeMTP);
                        solid3d.TransformBy(Matrix3d.Displacement(moveVectorUCS));
                        planeMTP?.Dispose();
                    }

                    solid3d.Color = solid3d.Color;
                    MoveP1Z(blockReferenceMTP, solid3d);
                    plane2?.Dispose();
                    solid3d2?.Dispose();
                    solid3d?.Dispose();
                    blockTableRecordMTP2?.Dispose();
                    blockReferenceMTP?.Dispose();
                    blockTableRecordMTP?.Dispose();
                }
                catch (Exception)
                {
                    failedMTP = true;
                    throw;
                }
                finally
                {
                    if (!failedMTP)
                    {
                        transactionMTP.Commit();
                    }
                }
            }
        }
        #endregion

        #region Update ED - Protection property
        /// <summary>
        /// Updates the ed.
        /// </summary>
        /// <param name="elname">The elname.</param>
        /// <param name="buildinglayer">The buildinglayer.</param>
        public void UpdateED(string elname, string buildinglayer)
        {
            // First transaction: checks the property set definitions, points the reference at the
            // definition returned by CloneBTR, and attaches the definition matching ObjTyp to both
            // the reference and its first solid. Any error is swallowed and the transaction always
            // commits.
            using (Transaction trans = GlobalTools.NewTrans())
            {
                try
                {
                    Autodesk.Aec.PropertyData.DatabaseServices.DictionaryPropertySetDefinitions dict = new Autodesk.Aec.PropertyData.DatabaseServices.DictionaryPropertySetDefinitions(GlobalTools.Db);
                    Tools.WPropertySet.CheckPropertySetDef(dict, trans);

                    BlockReference blockRef = (BlockReference)trans.GetObject(this.TimberId, OpenMode.ForWrite);
                    BlockTableRecord bTR = (BlockTableRecord)trans.GetObject(blockRef.BlockTableRecord, OpenMode.ForWrite);
                    bTR = CloneBTR(bTR, trans, blockRef);
                    // Repointing the reference means the second transaction, which reads
                    // blockRef.BlockTableRecord again, finds the same definition and solid.
                    blockRef.BlockTableRecord = bTR.ObjectId;
                    Solid3d solid = null;
                    foreach (ObjectId id in bTR)
                    {
                        Entity entity = (Entity)trans.GetObject(id, OpenMode.ForWrite);
                        if (entity is Solid3d solid3d)
                        {
                            solid = solid3d;
                            break;
                        }

                        entity.Dispose();
                    }

                    if (solid != null)
                    {
                        // Only two pairs match: TIMBER3D with the Timber definition and PLATE3D
                        // with the Plate definition. Any other ObjTyp attaches nothing, and the
                        // second pass then writes nothing either.
                        foreach (ObjectId id in dict.Records)
                        {
                            Autodesk.Aec.PropertyData.DatabaseServices.PropertySetDefinition def = (Autodesk.Aec.PropertyData.DatabaseServices.PropertySetDefinition)trans.GetObject(id, OpenMode.ForWrite);
                            if (this.ObjTyp == "TIMBER3D" && def.Name == "TEKWOODS 3D BIM - Timber")
                            {
                                Autodesk.Aec.PropertyData.DatabaseServices.PropertyDataServices.AddPropertySet(solid, id);
                                Autodesk.Aec.PropertyData.DatabaseServices.PropertyDataServices.AddPropertySet(blockRef, id);
                            }
                            else if (this.ObjTyp == "PLATE3D" && def.Name == "TEKWOODS 3D BIM - Plate")
                            {
                                Autodesk.Aec.PropertyData.DatabaseServices.PropertyDataServices.AddPropertySet(solid, id);
                                Autodesk.Aec.PropertyData.DatabaseServices.PropertyDataServices.AddPropertySet(blockRef, id);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally { trans.Commit(); }
            }

            // Second transaction: writes values into the property sets, which the first
            // transaction has already committed. Exceptions are again ignored and the commit is
            // unconditional.
            using (Transaction trans = GlobalTools.NewTrans())
            {
                try
                {
                    BlockReference blockRef = (BlockReference)trans.GetObject(this.TimberId, OpenMode.ForWrite);

                    BlockTableRecord bTR = (BlockTableRecord)trans.GetObject(blockRef.BlockTableRecord, OpenMode.ForWrite);

                    Solid3d solid = null;
                    foreach (ObjectId id in bTR)
                    {
                        Entity entity = (Entity)trans.GetObject(id, OpenMode.ForWrite);
                        if (entity is Solid3d solid3d)
                        {
                            solid = solid3d;
                            break;
                        }

                        entity.Dispose();
                    }

                    if (solid != null)
                    {
                        // The same data is written to the block reference and to the solid, so
                        // both carry it.
                        if (this.ObjTyp == "TIMBER3D")
                        {
                            WPropertySet.UpdateTimberPropertyData(blockRef, this, trans, elname, buildinglayer);
                            WPropertySet.UpdateTimberPropertyData(solid, this, trans, elname, buildinglayer);
                        }
                        else if (this.ObjTyp == "PLATE3D")
                        {
                            WPropertySet.UpdatePlatePropertyData(blockRef, this, trans, elname, buildinglayer);
                            WPropertySet.UpdatePlatePropertyData(solid, this, trans, elname, buildinglayer);
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally { trans.Commit(); }
            }
        }

        #endregion

        #region Create hole
        /// <summary>
        /// Creates a hole from a selected polyline.
        /// </summary>
        /// <param name="hole">The hole.</param>
        public void CreateHole(ObjectId hole)
        {
            // Performs the whole cut in one transaction. Temporary objects are pushed on
            // disposableStack and released in the finally before the commit, whether or not a step
            // failed.
            using (Transaction transactionMTP = GlobalTools.NewTrans())
            {
                Stack<IDisposable> disposableStack = new Stack<IDisposable>();
                try
                {
                    BlockReference blockReferenceMTP = (BlockReference)transactionMTP.GetObject(this.TimberId, OpenMode.ForWrite);
                    BlockTableRecord blockTableRecordMTP = (BlockTableRecord)transactionMTP.GetObject(blockReferenceMTP.BlockTableRecord, OpenMode.ForWrite);
                    blockTableRecordMTP = CloneBTR(blockTableRecordMTP, transactionMTP, blockReferenceMTP);
                    Solid3d solid3d = null;
                    disposableStack.Push(solid3d);
                    foreach (ObjectId item in blockTableRecordMTP)
                    {
                        Entity entity = (Entity)transactionMTP.GetObject(item, OpenMode.ForWrite);
                        if (entity is Solid3d solid)
                        {
                            solid3d = solid;
                            break;
                        }
                    }

                    Entity entityMTP = (Entity)transactionMTP.GetObject(hole, OpenMode.ForWrite);
                    // The selected curve is cloned, so the drawing's own curve stays where it is.
                    // The clone is moved into block coordinates with the inverse of BlockMatrix so
                    // it lines up with the solid.
                    entityMTP = (Entity)entityMTP.Clone();
                    disposableStack.Push(entityMTP);
                    entityMTP.TransformBy(this.BlockMatrix.Inverse());
                    DBObjectCollection dBObjectCollection = new DBObjectCollection();
                    disposableStack.Push(dBObjectCollection);
                    dBObjectCollection.Add(entityMTP);
                    // If no region results, the count is 0 and the solid is left as it was. If the
                    // call throws, the exception is swallowed and the commit still runs.
                    DBObjectCollection dBObjectCollection2 = Region.CreateFromCurves(dBObjectCollection);
                    disposableStack.Push(dBObjectCollection2);
                    if (dBObjectCollection2.Count > 0)
                    {
                        Region region = (Region)dBObjectCollection2[0];
                        Solid3d solid3d2 = new Solid3d();
                        Solid3d solid3d3 = new Solid3d();
                        disposableStack.Push(region);
                        disposableStack.Push(solid3d2);
                        disposableStack.Push(solid3d3);
                        // Extruding the region 10000 each way and uniting the two halves gives a
                        // prism 20000 units long, centred on the curve's plane. It therefore
                        // passes through any part of the solid within 10000 of that plane.
                        solid3d2.Extrude(region, 10000.0, 0.0);
                        solid3d3.Extrude(region, -10000.0, 0.0);
                        solid3d2.BooleanOperation(BooleanOperationType.BoolUnite, solid3d3);
                        Solid3d solid3d4 = (Solid3d)solid3d2.Clone();
                        disposableStack.Push(solid3d3);
                        // Subtracting the prism cuts the hole into the solid held in the cloned
                        // definition, and the commit in the finally keeps the change.
                        solid3d.BooleanOperation(BooleanOperationType.BoolSubtract, solid3d2);
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Disposal runs before Commit, so the temporaries are released before the
                    // transaction closes.
                    GlobalTools.DisposeDBObjects(disposableStack);
                    transactionMTP.Commit();
                    transactionMTP.Dispose();
                }
            }

            // Raised after the transaction has been committed and disposed, so listeners see the
            // modified solid.
            ModifyEnded(this, new EventArgs());
        }
        #endregion

        #region Stretch
        /// <summary>
        /// Stretches this timber element to the supplied point , along the UCS xy selected plane.
        /// </summary>
        /// <param name="selection">The list.</param>
        /// <param name="p">The p.</param>
        public void Stretch(Point3dCollection selection, Point3d p)
        {
            // Rebuilds the solid from three orthographic silhouettes. The silhouettes are extruded
            // and intersected, and the result replaces the old solid in the cloned definition. Any
            // exception is swallowed and the commit still runs, so edits made before a failure are
            // kept.
            using (Transaction transactionMTP = GlobalTools.NewTrans())
            {
                try
                {
                    // p becomes the vector from the origin to p. It is passed by ref, so
                    // PreparePointsFromBrep may change it.
                    Vector3d vector3d = p.GetAsVector();
                    BlockTable blockTableMTP = (BlockTable)transactionMTP.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForWrite);
                    BlockTableRecord blockTableRecordMTP = (BlockTableRecord)transactionMTP.GetObject(blockTableMTP[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    BlockReference blockReferenceMTP = (BlockReference)transactionMTP.GetObject(this.TimberId, OpenMode.ForWrite);
                    BlockTableRecord blockTableRecordMTP2 = (BlockTableRecord)transactionMTP.GetObject(blockReferenceMTP.BlockTableRecord, OpenMode.ForWrite);
                    blockTableRecordMTP2 = CloneBTR(blockTableRecordMTP2, transactionMTP, blockReferenceMTP);
                    Solid3d solid3d = null;
                    Solid3d solid3d2 = null;
                    Matrix3d blockTransform = blockReferenceMTP.BlockTransform;
                    Matrix3d matrix3d = blockReferenceMTP.BlockTransform.Inverse();
                    foreach (ObjectId item in blockTableRecordMTP2)
                    {
                        Entity entity = (Entity)transactionMTP.GetObject(item, OpenMode.ForWrite);
                        if (entity is Solid3d solid)
                        {
                            solid3d = solid;
                            // The copy is moved into world coordinates while the original stays in
                            // block coordinates. The helpers are therefore computed from
                            // world-space geometry.
                            solid3d2 = (Solid3d)solid3d.Clone();
                            solid3d2.TransformBy(blockReferenceMTP.BlockTransform);
                            break;
                        }

                        entity.Dispose();
                    }

                    // The selection points are wrapped in a SelectionWindow. The window, the
                    // displacement and the inverse block transform are handed to
                    // PreparePointsFromBrep, which fills list with the BrepHelper items the
                    // silhouettes are built from.
                    SelectionWindow selectionWindowMTP = new SelectionWindow(selection);
                    List<BrepHelper> list = new List<BrepHelper>();
                    PreparePointsFromBrep(ref vector3d, solid3d2, selectionWindowMTP, list, ref matrix3d);
                    Region outregion = null;
                    Region region = null;
                    Region region2 = null;
                    bool first = true;
                    bool first2 = true;
                    bool first3 = true;
                    WPoint2dCollection wPoint2dCollection = new WPoint2dCollection();
                    WPoint2dCollection wPoint2dCollection2 = new WPoint2dCollection();
                    WPoint2dCollection wPoint2dCollection3 = new WPoint2dCollection();
                    // A bounding-box extent at or below 1e-5 means the helper collapses to a line
                    // on that plane, so it is skipped. AddPolyToRegion uses the same value to drop
                    // tiny projected areas.
                    double areaprec = 1E-05;
                    foreach (BrepHelper item2 in list)
                    {
                        Point3d maxPoint = item2.GetMaxPoint();
                        Point3d minPoint = item2.GetMinPoint();
                        Vector3d vector3d2 = maxPoint - minPoint;
                        // Example: a helper with extents (0, 200, 100) is flat in X, so it adds
                        // only to the YZ silhouette in outregion. One with (200, 200, 0) adds only
                        // to region2.
                        if (vector3d2.Y > areaprec && vector3d2.Z > areaprec)
                        {
                            AddPolyToRegion(item2, areaprec, ref outregion, ref first2, new Plane(Point3d.Origin, Vector3d.XAxis));
                        }

                        if (vector3d2.X > areaprec && vector3d2.Z > areaprec)
                        {
                            AddPolyToRegion(item2, areaprec, ref region, ref first, new Plane(Point3d.Origin, Vector3d.YAxis));
                        }

                        if (vector3d2.X > areaprec && vector3d2.Y > areaprec)
                        {
                            AddPolyToRegion(item2, areaprec, ref region2, ref first3, new Plane(Point3d.Origin, Vector3d.ZAxis));
                        }
                    }

                    // Quarter-turn rotations and a mirror re-orient the first two silhouettes
                    // before extrusion; region2 is used as projected. If no helper reached
                    // outregion or region, it is still null here, and the exception ends the edit
                    // before the old solid is erased.
                    outregion.TransformBy(Matrix3d.Rotation(Math.PI / 2.0, Vector3d.XAxis, Point3d.Origin));
                    outregion.TransformBy(Matrix3d.Rotation(Math.PI / 2.0, Vector3d.ZAxis, Point3d.Origin));
                    region.TransformBy(Matrix3d.Rotation(Math.PI / 2.0, Vector3d.XAxis, Point3d.Origin));
                    region.TransformBy(Matrix3d.Mirroring(new Plane(Point3d.Origin, Vector3d.XAxis)));
                    Solid3d solid3d3 = new Solid3d();
                    Solid3d solid3d4 = new Solid3d();
                    Solid3d solid3d5 = new Solid3d();
                    // Each silhouette becomes a 50000-unit prism displaced 25000 along X, Y or Z.
                    // Intersecting the three keeps only the volume that lies inside every
                    // silhouette.
                    solid3d3.Extrude(outregion, 50000.0, 0.0);
                    solid3d3.TransformBy(Matrix3d.Displacement(new Vector3d(-25000.0, 0.0, 0.0)));
                    solid3d4.Extrude(region, 50000.0, 0.0);
                    solid3d4.TransformBy(Matrix3d.Displacement(new Vector3d(0.0, 25000.0, 0.0)));
                    solid3d5.Extrude(region2, 50000.0, 0.0);
                    solid3d5.TransformBy(Matrix3d.Displacement(new Vector3d(0.0, 0.0, -25000.0)));
                    solid3d3.BooleanOperation(BooleanOperationType.BoolIntersect, solid3d4);
                    solid3d3.BooleanOperation(BooleanOperationType.BoolIntersect, solid3d5);
                    // The new solid takes the old solid's color and layer and is appended to the
                    // cloned definition and registered with the transaction. The old solid is
                    // erased afterwards, so the definition keeps the new solid in its place.
                    solid3d3.Color = solid3d.Color;
                    solid3d3.Layer = solid3d.Layer;
                    blockTableRecordMTP2.AppendEntity(solid3d3);
                    transactionMTP.AddNewlyCreatedDBObject(solid3d3, add: true);
                    solid3d3.Dispose();
                    solid3d4.Dispose();
                    solid3d5.Dispose();
                    region2?.Dispose();
                    region?.Dispose();
                    outregion?.Dispose();
                    solid3d.Erase();
                    solid3d2?.Dispose();
                    solid3d?.Dispose();
                    blockTableRecordMTP2?.Dispose();
                    blockReferenceMTP?.Dispose();
                    blockTableRecordMTP?.Dispose();
                    blockTableMTP?.Dispose();
                }
                catch (Exception)
                {
                }
                finally
                {
                    transactionMTP.Commit();
                }
            }
        }

        /// <summary>
        /// Builds a closed polyline with one straight, zero-width vertex per point, in enumeration
        /// order. An empty collection gives a closed polyline with no vertices.
        /// </summary>
        private static Polyline ConvertToPolyline(WPoint2dCollection topCollection)
        {
            var polyline = new Polyline();
            var enumerator = topCollection.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var pointTop = enumerator.Current;
                polyline.AddVertexAt(polyline.NumberOfVertices, pointTop, 0, 0, 0);
            }

            polyline.Closed = true;
            return polyline;
        }

        /// <summary>
        /// Projects a helper onto projectedPlane and merges the resulting region into outregion.
        /// Outlines with area at or below areaprec are dropped. Failures while making the region
        /// are ignored, and the projected polyline is disposed on every path.
        /// </summary>
        private static void AddPolyToRegion(BrepHelper brep, double areaprec, ref Region outregion, ref bool first, Plane projectedPlane)
        {
            Polyline polyline = brep.GetPolylineProjectedOn(projectedPlane);
            if (polyline.Area <= areaprec)
            {
                polyline.Dispose();
                return;
            }

            try
            {
                DBObjectCollection dBObjectCollection = new DBObjectCollection();
                dBObjectCollection.Add(polyline);
                DBObjectCollection dBObjectCollection2 = Region.CreateFromCurves(dBObjectCollection);
                Region region = (Region)dBObjectCollection2[0];
                // A zero-area region is never merged, so first stays set and the next region with
                // area becomes the start of the silhouette.
                if (region.Area != 0.0)
                {
                    AddRegion(ref outregion, region, ref first);
                }

                // If AddRegion adopted this region as the first outregion, it must stay alive.
                // Otherwise it was only an operand of the union and is released.
                if (region != outregion)
                {
                    region.Dispose();
                }

                dBObjectCollection.Dispose();
                dBObjectCollection2.Dispose();
            }
            catch
            {
            }

            polyline.Dispose();
        }

        /// <summary>
        /// The first region with area is adopted as outregion, any earlier value is disposed, and
        /// first is cleared. Later regions are united into it. A failed union is ignored and the
        /// caller's loop carries on with the next helper.
        /// </summary>
        private static void AddRegion(ref Region outregion, Region reg, ref bool first)
        {
            if (first)
            {
                outregion?.Dispose();
                outregion = reg;
                first = false;
                return;
            }

            try
            {
                outregion.BooleanOperation(BooleanOperationType.BoolUnite, reg);
            }
            catch
            {
            }
        }
        #endregion 
        #endregion
    }
}
