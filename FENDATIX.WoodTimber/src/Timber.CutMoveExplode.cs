/*
 * Edits and queries one timber piece, stored as a block reference whose block definition holds its
 * solid. Most methods open their own transaction from GlobalTools, read the reference from
 * TimberId and use the first Solid3d in its definition. Trimming first gives the reference a
 * private copy of a shared definition through CloneBTR. Edits end by raising ModifyEnded, and a
 * piece trimmed away entirely is erased and dropped from the static Cache. Explode builds new
 * timbers from the separate bodies and then calls Delete on the original, while GetBounds,
 * GetTimberWCSSolid and GetShape only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;

namespace FENDATIX.WoodTimber
{
    public partial class Timber
    {
        /// <summary>
        /// Cuts the first Solid3d in the piece's definition with the given plane, used with no
        /// coordinate conversion here, then hands the reference and the solid to MoveP1Z and raises
        /// ModifyEnded. Errors are swallowed, yet the transaction is committed on every path, so a
        /// definition copy made by CloneBTR stays even when the slice fails.
        /// </summary>
        private void TrimByUCSPlane(Autodesk.AutoCAD.Geometry.Plane slicePlane)
        {
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                try
                {
                    BlockReference br = (BlockReference)tr.GetObject(this.TimberId, OpenMode.ForWrite);
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite);
                    // Must come before the solid is looked up, so the slice changes this piece's
                    // own definition; when several references share the definition, a copy is made
                    // and the others keep the uncut solid.
                    btr = this.CloneBTR(btr, tr, br);
                    br.BlockTableRecord = btr.ObjectId;

                    // Only the first solid found is cut; any further solids or other entities in
                    // the definition are left as they are.
                    Solid3d s = null;
                    foreach (ObjectId id in btr)
                    {
                        Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                        if (ent is Solid3d solid)
                        {
                            s = solid;
                            break;
                        }
                    }
                    try
                    {
                        // The normal is reversed before slicing, which decides which half of the
                        // solid Slice keeps. The reassigned plane is the one disposed at the end
                        // of the method, not the caller's, unless an error occurs before this
                        // line.
                        slicePlane = new Autodesk.AutoCAD.Geometry.Plane(slicePlane.PointOnPlane, slicePlane.Normal.Negate());
                        s.Slice(slicePlane);
                    }
                    catch  {}
                    MoveP1Z(br, s);
                    s.Dispose();
                   
                }
                catch (Exception) { }
                finally
                {
                    // Runs even after an error, so whatever was changed before the failure is
                    // kept.
                    tr.Commit();
                    tr.Dispose();
                }
            }
            // Raised after every outcome, including when the slice or the transaction work failed.
            this.ModifyEnded(this, new EventArgs());
            slicePlane.Dispose();
        }
        /// <summary>
        /// Makes sure the reference is the only user of the definition it points to. When
        /// GetBlockReferenceIds counts exactly one reference, the definition is returned as is;
        /// otherwise the record is cloned into the block table, each entity is cloned into it, and
        /// the reference is repointed. Example: two timbers share one definition; trimming the
        /// first gives it a new record with its own copies, and the second keeps the original.
        /// </summary>
        private BlockTableRecord CloneBTR(BlockTableRecord btr, Transaction tr, BlockReference br)
        {
            if (btr.GetBlockReferenceIds(true, true).Count == 1)
            {
                return btr;
            }
            BlockTable bt = (BlockTable)tr.GetObject(FendaTix.AutoCAD.Tools.GlobalTools.Db.BlockTableId, OpenMode.ForWrite);
            // The record is cloned, and its entities are copied one by one below, each clone
            // appended to the new record and registered with the transaction.
            BlockTableRecord newbtr = (BlockTableRecord)btr.Clone();
            bt.Add(newbtr);
            tr.AddNewlyCreatedDBObject(newbtr, true);
            foreach (ObjectId id in btr)
            {
                Entity ent = ((Entity)tr.GetObject(id, OpenMode.ForRead)).Clone() as Entity;
                newbtr.AppendEntity(ent);
                tr.AddNewlyCreatedDBObject(ent, true);
            }
            // The reference is repointed here, so callers that only use the returned record, such
            // as TrimByUCSSolid, still edit the reference's own definition.
            if (br.BlockTableRecord != newbtr.ObjectId)
            {
                br.BlockTableRecord = newbtr.ObjectId;
            }
            return newbtr;
        }
        /// <summary>
        /// Converts the cutter with ConvertToUCS, subtracts the converted copy from the piece and
        /// disposes that copy; the caller's solid is passed only to ConvertToUCS.
        /// </summary>
        public void TrimBySolid(Solid3d cutter)
        {
            Solid3d s = (Solid3d)this.ConvertToUCS(cutter);
            this.TrimByUCSSolid(s);
            s.Dispose();
        }
        /// <summary>
        /// Subtracts the cutter from the first solid of the piece's own definition. When nothing is
        /// left, the piece is erased with its definition and removed from Cache, isNull is set and
        /// ModifyEnded is not raised; otherwise the result goes to MoveP1Z and the event fires.
        /// Only SEHException is caught around the whole step, and the transaction is committed on
        /// every path.
        /// </summary>
        private void TrimByUCSSolid(Solid3d cutter)
        {
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                try
                {
                    BlockReference br = (BlockReference)tr.GetObject(this.TimberId, OpenMode.ForWrite);
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite);
                    btr = this.CloneBTR(btr, tr, br);

                    Solid3d s = null;
                    foreach (ObjectId id in btr)
                    {
                        Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                        if (ent is Solid3d solid)
                        {
                            s = solid;
                            break;
                        }
                    }
                    try
                    {
                        // A failed subtraction is ignored and the solid is kept unchanged.
                        s.BooleanOperation(BooleanOperationType.BoolSubtract, cutter);
                    }
                    catch { }
                    // IsNull is true when the subtraction removed all of the solid, for example
                    // when the cutter fully encloses the timber.
                    if (!s.IsNull)
                    {
                        MoveP1Z(br, s);
                        s.Dispose();
                    }
                    else
                    {
                        this.isNull = true;
                        br.Erase();
                        // The definition is erased only after CloneBTR has left this reference as
                        // its only user, so no other piece loses its geometry.
                        btr.Erase();
                        if (Timber.Cache.ContainsKey(this.TimberId))
                        {
                            Timber.Cache.Remove(this.TimberId);
                        }
                    }
                }
                catch (System.Runtime.InteropServices.SEHException) { }
                finally
                {
                    tr.Commit();
                    tr.Dispose();
                }
            }
            if (!this.isNull)
            {
                this.ModifyEnded(this, new EventArgs());
            }
        }
        /// <summary>
        /// Removes the piece from Cache before erasing its reference.
        /// </summary>
        public void Delete()
        {
            if (Timber.Cache.ContainsKey(this.TimberId))
            {
                Timber.Cache.Remove(this.TimberId);
            }
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                BlockReference br = (BlockReference)tr.GetObject(this.TimberId, OpenMode.ForWrite);
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite);
                // The count is taken before the reference is erased, so a value of 1 means this
                // reference is the definition's only user.
                bool ownDefinition = btr.GetBlockReferenceIds(true, true).Count == 1;
                br.Erase();
                // The definition is erased together with the reference only when no other
                // reference uses it.
                if (ownDefinition)
                {
                    btr.Erase();
                }
                tr.Commit();
                tr.Dispose();
            }
        }
        /// <summary>
        /// Shifts the reference's insertion point by the vector; the definition and its solid stay
        /// as they are. ModifyEnded is raised after the commit.
        /// </summary>
        public void Move(Autodesk.AutoCAD.Geometry.Vector3d move)
        {
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                BlockReference br = (BlockReference)tr.GetObject(this.TimberId, OpenMode.ForWrite);
                br.Position = br.Position.Add(move);
                tr.Commit();
                tr.Dispose();
            }
            this.ModifyEnded(this, new EventArgs());
        }
        /// <summary>
        /// Splits every solid into its separate bodies and makes each one a new timber that copies
        /// this piece's transform, properties and groups. The original piece is then deleted and
        /// the new ids are returned. Any error is swallowed; the pieces already made are erased,
        /// the original is kept and an empty array is returned.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.ObjectId[] Explode()
        {
            List<ObjectId> r = new List<ObjectId>();
            // Holds the clones and the original solid entities for disposal after the transaction
            // ends, whether or not the explode succeeded.
            Stack<IDisposable> ss = new Stack<IDisposable>();
            bool failed = false;
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                // Saved before the try so the finally block can put them back even if reading the
                // reference fails.
                ObjectId oldLayerId = FendaTix.AutoCAD.Tools.GlobalTools.Db.Clayer;
                Color oldColor = FendaTix.AutoCAD.Tools.GlobalTools.Db.Cecolor;
                try
                {
                    BlockReference br = (BlockReference)tr.GetObject(this.TimberId, OpenMode.ForWrite);
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite);
                    LayerTable layerTable = (LayerTable)tr.GetObject(FendaTix.AutoCAD.Tools.GlobalTools.Db.LayerTableId, OpenMode.ForRead);
                    // The current layer and color are set to the piece's own while the new blocks
                    // are made, so the new pieces pick them up. They are restored afterwards on
                    // every path.
                    FendaTix.AutoCAD.Tools.GlobalTools.Db.Clayer = layerTable[br.Layer];
                    FendaTix.AutoCAD.Tools.GlobalTools.Db.Cecolor = br.Color;
                    List<Solid3d> SolidList = new List<Solid3d>();
                    foreach (ObjectId id in btr)
                    {
                        Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                        if (ent is Solid3d solid)
                        {
                            // The solid is cloned so SeparateBody works on a copy and the
                            // definition's own solid stays whole. SeparateBody leaves one body in
                            // the clone and returns the rest, so the clone and the array together
                            // give every body once. Example: a solid of three unconnected lumps
                            // gives the clone plus two returned solids, three list entries and
                            // later three new timbers.
                            Solid3d newsolid = ((Solid3d)(ent.Clone()));
                            ss.Push(newsolid);
                            ss.Push(ent);
                            Solid3d[] newSolid = newsolid.SeparateBody();
                            SolidList.Add(newsolid);
                            SolidList.AddRange(newSolid);

                        }
                    }
                    // Each body is cloned again before Timber.Make gets it, and both the list
                    // entry and that clone are disposed right after.
                    foreach (Solid3d solid in SolidList)
                    {
                        Solid3d newsolid = solid.Clone() as Solid3d;

                        // The new piece gets the old reference's block transform, scale factors
                        // and rotation, plus this piece's P1, P2, Rotangle, BaseRotang, Lay,
                        // ObjTyp, Code, Art_nr and GroupIds.
                        ObjectId id = Timber.Make(newsolid,
                                                    br.BlockTransform,
                                                    br.ScaleFactors,
                                                    br.Rotation,
                                                    this.P1,
                                                    this.P2,
                                                    this.Rotangle,
                                                    this.BaseRotang,
                                                    this.Lay,
                                                    this.ObjTyp,
                                                    this.Code,
                                                    this.Art_nr,
                                                    this.GroupIds);
                        r.Add(id);
                        newsolid.Dispose();
                        solid.Dispose();
                    }
                }
                catch (Exception)
                {
                    // Every piece made so far is erased in the same transaction, which is still
                    // committed in the finally block.
                    failed = true;
                    foreach (ObjectId id in r)
                    {
                        try
                        {
                            if (!id.IsNull && !id.IsErased)
                            {
                                tr.GetObject(id, OpenMode.ForWrite).Erase();
                            }
                        }
                        catch (Exception) { }
                    }
                }
                finally
                {
                    // Restored on every path, including failure.
                    FendaTix.AutoCAD.Tools.GlobalTools.Db.Clayer = oldLayerId;
                    FendaTix.AutoCAD.Tools.GlobalTools.Db.Cecolor = oldColor;
                    tr.Commit();
                    tr.Dispose();
                }
            }
            FendaTix.AutoCAD.Tools.GlobalTools.DisposeDBObjects(ss);
            // An empty result with the original kept marks failure. When the definition holds no
            // solid, the list stays empty and the original is still deleted, so the same empty
            // array comes back.
            if (failed)
            {
                return new ObjectId[0];
            }
            // Runs only after the transaction has closed, since Delete opens its own.
            this.Delete();
            return r.ToArray();
        }
        /// <summary>
        /// Returns the reference's extents; when they cannot be read, a zero-size box at the origin
        /// is returned instead.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.Extents3d GetBounds()
        {
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                try
                {
                    try
                    {
                        Autodesk.AutoCAD.GraphicsInterface.Drawable br =
                            (BlockReference)tr.GetObject(this.TimberId, OpenMode.ForRead);
                        // Bounds is nullable; Value throws when it has none, and the catch below
                        // turns that into the origin box.
                        return br.Bounds.Value;
                    }
                    catch (Exception) { }
                    finally
                    {
                        tr.Commit();
                        tr.Dispose();
                    }
                }
                catch (Exception)
                {
                }
            }
            return new Extents3d(Autodesk.AutoCAD.Geometry.Point3d.Origin, Autodesk.AutoCAD.Geometry.Point3d.Origin);
        }
        /// <summary>
        /// Returns the first solid of the definition converted with ConvertToWCS, or null on any
        /// error. The returned solid is not disposed here; the definition's own solid is disposed
        /// after the conversion.
        /// </summary>
        public Solid3d GetTimberWCSSolid()
        {
            using (Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                try
                {
                    try
                    {

                        BlockReference br = (BlockReference)tr.GetObject(this.TimberId, OpenMode.ForRead);
                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForRead);

                        Solid3d s = null;
                        foreach (ObjectId id in btr)
                        {
                            Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                            if (ent is Solid3d solid)
                            {
                                s = solid;
                                break;
                            }
                        }
                        Solid3d cs = (Solid3d)this.ConvertToWCS(s);
                        s.Dispose();
                        return cs;
                    }
                    catch (Exception) { return null; }
                    finally
                    {
                        tr.Commit();
                        tr.Dispose();
                    }
                }
                catch (Exception) { return null; }
            }
        }
        /// <summary>
        /// Computes the plan outline of the piece: each face of the first solid is projected onto
        /// the XY plane, each closed projection becomes a region, and the regions are united; the
        /// points of the result come from WRegion.GetPoints. Returns null on any error.
        /// </summary>
        public Autodesk.AutoCAD.Geometry.Point2d[] GetShape()
        {
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
            {
                // Minimum area a projected face outline must enclose to be used.
                double tol = 0.00001;
                try
                {
                    Stack<IDisposable> resources = new Stack<IDisposable>();
                    try
                    {
                        Autodesk.AutoCAD.DatabaseServices.BlockReference br = (Autodesk.AutoCAD.DatabaseServices.BlockReference)tr.GetObject(this.TimberId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(br.BlockTableRecord, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);


                        Autodesk.AutoCAD.DatabaseServices.Solid3d s = null;
                        resources.Push(s);
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in btr)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Entity ent = (Autodesk.AutoCAD.DatabaseServices.Entity)tr.GetObject(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                            if (ent is Autodesk.AutoCAD.DatabaseServices.Solid3d)
                            {
                                s = (Autodesk.AutoCAD.DatabaseServices.Solid3d)ent;
                                break;
                            }
                        }
                        Autodesk.AutoCAD.DatabaseServices.Region lastRegion = null;
                        using (Autodesk.AutoCAD.BoundaryRepresentation.Brep brep = new Autodesk.AutoCAD.BoundaryRepresentation.Brep(s))
                        {
                            foreach (Autodesk.AutoCAD.BoundaryRepresentation.Face f in brep.Faces)
                            {

                                Autodesk.AutoCAD.Geometry.BoundBlock3d bb = f.BoundBlock;

                                Autodesk.AutoCAD.Geometry.ExternalBoundedSurface ebs = (Autodesk.AutoCAD.Geometry.ExternalBoundedSurface)f.Surface;


                                // Decided once per face, before its contours: only the first
                                // face's regions start lastRegion, and every later face is united
                                // into it.
                                bool isfirst = lastRegion == null ? true : false;
                                Autodesk.AutoCAD.Geometry.CurveBoundary[] l = ebs.GetContours();
                                List<Autodesk.AutoCAD.Geometry.Point3d> tessalatePoints = new List<Autodesk.AutoCAD.Geometry.Point3d>();
                                foreach (Autodesk.AutoCAD.Geometry.CurveBoundary cb in l)//対象面の各辺
                                {
                                    Autodesk.AutoCAD.Geometry.CurveBoundaryData cbd = cb.Contour;
                                    Autodesk.AutoCAD.Geometry.Entity3d[] e3ds = cbd.GetCurve3ds();
                                    FENDATIX.WoodTimber.Tools.WPoint2dCollection points = new FENDATIX.WoodTimber.Tools.WPoint2dCollection();
                                    foreach (Autodesk.AutoCAD.Geometry.Entity3d e3d in e3ds)
                                    {
                                        if (e3d is Autodesk.AutoCAD.Geometry.ExternalCurve3d)
                                        {
                                            // Contour curves give only their start points, mapped
                                            // with BlockMatrix and then flattened by dropping Z.
                                            Autodesk.AutoCAD.Geometry.Point3d startPoint = ((Autodesk.AutoCAD.Geometry.ExternalCurve3d)e3d).StartPoint.TransformBy(this.BlockMatrix);
                                            Autodesk.AutoCAD.Geometry.Point2d sp2 = new Autodesk.AutoCAD.Geometry.Point2d(startPoint.X, startPoint.Y);
                                            // A point that PrecisionContains reports as already
                                            // held is skipped, so the shared end and start of
                                            // neighbouring edges appear once.
                                            if (!(points.PrecisionContains(sp2)))
                                            {
                                                points.Add(sp2);//点の数だけ取得
                                            }
                                        }
                                        e3d.Dispose();
                                    }
                                    // Fewer than three distinct points cannot bound an area; for
                                    // example a vertical side face of a box flattens to just two
                                    // corners and is skipped.
                                    if (points.Count > 2)
                                    {
                                        try
                                        {
                                            // A failure to reorder the points is ignored and they
                                            // are used in their found order.
                                            points.SetCounterClockwise();
                                        }
                                        catch { }
                                        points.IgnoreLinePoints();//角度ラインになっている点を削除
                                        Autodesk.AutoCAD.DatabaseServices.Polyline pl = new Autodesk.AutoCAD.DatabaseServices.Polyline();
                                        resources.Push(pl);
                                        foreach (Autodesk.AutoCAD.Geometry.Point2d p2 in points)
                                        {
                                            pl.AddVertexAt(pl.NumberOfVertices, p2, 0, 0, 0);
                                        }
                                        pl.Closed = true;

                                        // Only outlines enclosing more than tol are used; points
                                        // left in a straight line give zero area. Example: a 10 by
                                        // 4 top face flattens to a rectangle of area 40 and is
                                        // kept.
                                        if (pl.Area > tol)
                                        {//　線の場合の対応
                                            try
                                            {
                                                Autodesk.AutoCAD.DatabaseServices.DBObjectCollection dbObjs = new Autodesk.AutoCAD.DatabaseServices.DBObjectCollection();
                                                resources.Push(dbObjs);
                                                dbObjs.Add(pl);
                                                Autodesk.AutoCAD.DatabaseServices.DBObjectCollection regions = Autodesk.AutoCAD.DatabaseServices.Region.CreateFromCurves(dbObjs);
                                                resources.Push(regions);
                                                // On the first face each contour replaces the
                                                // previous region, which is disposed, so only its
                                                // last usable contour starts the outline.
                                                if (isfirst)
                                                {
                                                    if (lastRegion != null)
                                                    {
                                                        lastRegion.Dispose();
                                                    }
                                                    lastRegion = (Autodesk.AutoCAD.DatabaseServices.Region)regions[0];
                                                }
                                                else
                                                {
                                                    Autodesk.AutoCAD.DatabaseServices.Region r = (Autodesk.AutoCAD.DatabaseServices.Region)regions[0];
                                                    resources.Push(r);
                                                    try
                                                    {
                                                        // The union grows lastRegion in place; a failed
                                                        // union is ignored and that face is left out.
                                                        // Example: a box's top and bottom faces flatten to
                                                        // the same rectangle, so uniting them leaves the
                                                        // outline unchanged.
                                                        lastRegion.BooleanOperation(Autodesk.AutoCAD.DatabaseServices.BooleanOperationType.BoolUnite, r);
                                                    }
                                                    catch { }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    cb.Dispose();
                                }
                                ebs.Dispose();
                                bb.Dispose();
                                f.Dispose();
                            }
                        }
                        resources.Push(lastRegion);
                        // If no face gave a usable outline, lastRegion is still null when passed
                        // here.
                        return FENDATIX.WoodTimber.Tools.WRegion.GetPoints(lastRegion);
                    }
                    catch (Exception) { }
                    finally
                    {
                        // Passes every pushed polyline, collection and region, lastRegion
                        // included, to DisposeDBObjects after GetPoints has read it.
                        FendaTix.AutoCAD.Tools.GlobalTools.DisposeDBObjects(resources);
                        tr.Commit();
                        tr.Dispose();
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached only after an error.
            return null;
        }
    }
}
