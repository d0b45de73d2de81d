/*
 * Registers AutoCAD commands and AutoLISP functions that create, query and reshape timber members
 * and pass the results back to LISP. Each LISP entry point turns its ResultBuffer into a
 * TypedValue array and checks type codes by position. It then resolves a Timber wrapper through
 * Timber.GetTimber, calls a geometry operation on it, and packs ids, points or key/value pairs
 * into a new buffer. Functions that trim, cut, extend, move or stretch take a document lock first
 * and release it in a finally block, usually together with the argument buffer. Defaults for new
 * timbers live in the static GlobalTimber: GLOBSET, T_Set and T_Get read or write them, and
 * T_MakeCode reads them. Exceptions are mostly caught and turned into a nil (null) result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;

using FENDATIX.WoodTimber.Tools;
using FendaTix.AutoCAD.Tools;
using Exception = System.Exception;

namespace FENDATIX.WoodTimber
{
    public partial class TimberCommands
    {
      
        /// <summary>
        /// Parses a non-numeric string, so double.Parse throws a FormatException, which the empty
        /// catch discards; the command ends with no output.
        /// </summary>
        [CommandMethod("TESTEX")]
        public void Test()
        {
            try
            {
                double hoj = double.Parse("a");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Edits the shared GlobalTimber defaults through the TimberSet dialog. The five current
        /// values are copied into the form first, and they are copied back only when the dialog
        /// returns OK, so Cancel leaves every default as it was.
        /// </summary>
        [CommandMethod("GLOBSET")]
        public void GlobSet()
        {
            TimberSet TS = new TimberSet();
            TS.H = GlobalTimber.H;
            TS.B = GlobalTimber.B;
            TS.Art_nr = GlobalTimber.Art_nr;
            TS.Code = GlobalTimber.Code;
            TS.Lay = GlobalTimber.Lay;
            if (TS.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                GlobalTimber.H = TS.H;
                GlobalTimber.B = TS.B;
                GlobalTimber.Art_nr = TS.Art_nr;
                GlobalTimber.Code = TS.Code;
                GlobalTimber.Lay = TS.Lay;
            }
        }

        /// <summary>
        /// Prompts for one timber and computes its section, top and side outlines while the
        /// document is locked. The two outline arrays stay in locals and the command returns
        /// nothing, so any visible effect comes from the Timber methods themselves.
        /// </summary>
        [CommandMethod("GETTOPSHAPE")]
        public void TopShape()
        {
            try
            {
                PromptEntityResult sel = GlobalTools.SelectObject("Select timber", true);
                if (sel.Status != PromptStatus.None)
                {
                    DocumentLock doclock = GlobalTools.Lock();

                    Timber ts = Timber.GetTimber( sel.ObjectId);

                    ts.GetSectionShape();

                    Point2d[] shape = ts.GetTopShape().ToArray();
                    Point2d[] sside = ts.GetSideShape().ToArray();

                    doclock.Dispose();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Uses the same selection and locking sequence as GETTOPSHAPE, but only calls
        /// GetSectionShape on the chosen timber.
        /// </summary>
        [CommandMethod("GETSECTIONSHAPE")]
        public void SectionShape()
        {
            try
            {
                PromptEntityResult sel = GlobalTools.SelectObject("Select timber", true);
                if (sel.Status != PromptStatus.None)
                {
                    DocumentLock doclock = GlobalTools.Lock();

                    Timber.GetTimber( sel.ObjectId).GetSectionShape();

                    doclock.Dispose();
                }
            }
            catch (Exception ex)
            {
            }
        }

         // Input polyline, trim timber by polyline
        [CommandMethod("TrimTim")]
        public void TrimTim()
        {
            try
            {
                // The two prompts come in a fixed order: the cutting polyline first, then the
                // timber. The timber prompt's pick point is passed to Timber.Trim together with
                // the polyline.
                PromptEntityResult plnres = GlobalTools.SelectObject("Select line", true);
                if (plnres.Status != PromptStatus.None)
                {
                    PromptEntityResult sel = GlobalTools.SelectObject("Select timber", true);
                    if (sel.Status != PromptStatus.None)
                    {
                        // The transaction is opened before the lock, and the lock is released in
                        // the inner finally. This frees the lock before the using block disposes
                        // the transaction.
                        using (Transaction trans = GlobalTools.NewTrans())
                        {
                            DocumentLock doclock = GlobalTools.Lock();
                            try
                            {
                                // The cast requires the first selection to be a Polyline. Any
                                // other curve type throws InvalidCastException, which the inner
                                // catch swallows. Commit is then never reached, so the transaction
                                // is disposed without committing.
                                Polyline pln = (Polyline)trans.GetObject(plnres.ObjectId, OpenMode.ForWrite);

                                Timber.GetTimber( sel.ObjectId).Trim(pln, sel.PickedPoint);

                                pln.Dispose();

                                // Commit follows Trim, so an exception from Trim skips it and none
                                // of the transaction's changes are saved.
                                trans.Commit();
                            }
                            catch (Exception ex)
                            {
                            }
                            finally
                            {
                                doclock.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }


        //Extend solid by line
        [CommandMethod("Exttim")]
        public void ExtTrim()
        {
            try
            {
                // Follows TrimTim's prompt order, transaction and lock handling, but calls
                // Timber.Extend with the polyline and does not pass the pick point.
                PromptEntityResult plnres = GlobalTools.SelectObject("Select line", true);
                if (plnres.Status != PromptStatus.None)
                {
                    PromptEntityResult sel = GlobalTools.SelectObject("Select timber", true);
                    if (sel.Status != PromptStatus.None)
                    {
                        using (Transaction trans = GlobalTools.NewTrans())
                        {
                            DocumentLock doclock = GlobalTools.Lock();
                            try
                            {
                                Polyline pln = (Polyline)trans.GetObject(plnres.ObjectId, OpenMode.ForWrite);

                                Timber.GetTimber( sel.ObjectId).Extend(pln);

                                pln.Dispose();

                                trans.Commit();
                            }
                            catch (Exception ex)
                            {
                            }
                            finally
                            {
                                doclock.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        [LispFunction("T_Open", "openID")]
        public object Open(ResultBuffer args)
        {
            return null;
        }

        [LispFunction("T_Close", "closeID")]
        public object Close(ResultBuffer args)
        {
            return true;
        }

        /// <summary>
        /// Returns the value of the first argument unchanged. An empty argument list makes click[0]
        /// throw IndexOutOfRangeException, and nothing here catches it.
        /// </summary>
        [LispFunction("T_Rotang", "rotangID")]
        public object Rotang(ResultBuffer args)
        {
            TypedValue[] click = args.AsArray();
            return click[0].Value;
        }

        [LispFunction("T_GetPlane", "getplaneID")]
        public object GetPlane(ResultBuffer args)
        {
            return null;
        }

        [LispFunction("T_AddEnt", "addEntID")]
        public object AddEnt(ResultBuffer args)
        {
            return true;
        }

        /// <summary>
        /// Returns the timber outline from GetShape as a flat list of 3D points with Z set to 0.
        /// Only a call with exactly one ObjectId argument is processed. Any other argument shape,
        /// or an exception while reading the outline, gives nil.
        /// </summary>
        [LispFunction("T_Shape", "shapeID")]
        public object Shape(ResultBuffer args)
        {
            TypedValue[] click = args.AsArray();
            // The buffer can be disposed this early because every value needed below has already
            // been copied into the click array.
            args.Dispose();

            if (click.Length == 1 && click[0].Value is ObjectId)
            {
                ResultBuffer buffer = new ResultBuffer();
                Timber timb = Timber.GetTimber( (ObjectId)click[0].Value);
                try
                {
                    foreach (Point2d pnt in timb.GetShape())
                    {
                        buffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(pnt.X,pnt.Y,0.0)));
                    }
                    return buffer;
                }
                catch { }
                
            }
            
            return null;
        }

        /// <summary>
        /// Creates a new timber from an existing one's P1, P2, Rotangle, B, H, Lay, ObjTyp, Code
        /// and Art_nr. One or two arguments are accepted, but only the first is read, and it must
        /// be an ObjectId. Both end codes are passed as 0 and the reference point as (0.5, 0.5).
        /// Whatever Timber.Make returns goes straight back to LISP.
        /// </summary>
        [LispFunction("T_Copy", "copyID")]
        public object Copy(ResultBuffer args)
        {
            // The lock is taken before the try, so the finally can release it and the argument
            // buffer on every path, including the early nil returns.
            DocumentLock doclock = GlobalTools.Lock();
            try
            {
                TypedValue[] click = args.AsArray();

                if (click.Length == 1 || click.Length == 2)
                {
                    if (click[0].TypeCode == (short)LispDataType.ObjectId)
                    {
                        Timber timber = Timber.GetTimber((ObjectId)click[0].Value);

                        return Timber.Make(
                            timber.P1, 0, timber.P2, 0, new Point2d(0.5,.5), timber.Rotangle,
                            timber.B,timber.H,timber.Lay,timber.ObjTyp,timber.Code,
                            timber.Art_nr
                            );
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                doclock.Dispose();
                args.Dispose();
            }
        }

        /// <summary>
        /// Moves a timber by the vector from a base point to a destination point. The arguments are
        /// (id base destination), with both points in 3D.
        /// </summary>
        [LispFunction("T_Move", "moveID")]
        public object Move(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();

            try
            {
                TypedValue[] click = args.AsArray();
                args.Dispose();


                if (click.Length == 3)
                {
                    
                    // The call is rejected with nil unless the three arguments are, in order, an
                    // ObjectId and two Point3d values.
                    if (click[0].TypeCode == (short)LispDataType.ObjectId && click[1].TypeCode == (short)LispDataType.Point3d && click[2].TypeCode == (short)LispDataType.Point3d)
                    {
                        Timber timber = Timber.GetTimber( (ObjectId)click[0].Value);
                     
                        // The two Move calls add up to destination minus base, because (dest − P1)
                        // + (P1 − base) = dest − base. Example: P1 = (10,0,0), base = (2,0,0),
                        // dest = (7,0,0) gives moves of (−3,0,0) and (8,0,0), a net shift of
                        // (5,0,0).
                        Vector3d vec = timber.P1 - (Point3d)(click[1].Value);

                        timber.Move((Point3d)(click[2].Value) - timber.P1);

                        timber.Move(vec);


                        return true;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                doclock.Dispose();
            }
        }
     
        [LispFunction("T_Mirror", "mirrorID")]
        public object Mirror(ResultBuffer args)
        {
            return null;
        }

        [LispFunction("T_Rotate", "rotateID")]
        public object Rotate(ResultBuffer args)
        {
            return null;
        }
    
        /// <summary>
        /// Cuts many timbers with a prism built from a closed 2D outline. The arguments are the
        /// timbers (an id, a list of ids or a selection set), then a point list, then one item that
        /// is skipped, then "ON" or "OFF", then an optional flag. Temporary geometry is pushed on
        /// dbobjects so the finally block can hand all of it to GlobalTools.DisposeDBObjects.
        /// </summary>
        [LispFunction("T_CutAll", "cutallID")]
        public object CutAll(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();
            Stack<IDisposable> dbobjects = new Stack<IDisposable>();

            try
            {
                TypedValue[] click = args.AsArray();

                // Only the first item's type is checked here. The rest of the timber arguments are
                // read by GetTimbers, which also receives the list that the loops below use.
                if (click[0].TypeCode != (short)LispDataType.ObjectId && click[0].TypeCode != (short)LispDataType.ListBegin && click[0].TypeCode != (short)LispDataType.SelectionSet)
                    return null;

                int i = 0;

                
                List<Timber> timbers = new List<Timber>();

                i = GetTimbers(click, timbers);

                // After this increment, click[i - 1] is the item at the index GetTimbers returned,
                // and i points at the first outline point.
                i++;

                // The argument after the timbers must open the point list.
                if (click[i - 1].TypeCode != (short)LispDataType.ListBegin)
                    return null;

                Polyline pln = new Polyline();

                dbobjects.Push(pln);

                int n = 0;
                // Reads points until ListEnd, flattening 3D points to their X and Y. Any item that
                // is not a point returns nil. n is left on the ListEnd index. If no ListEnd
                // appears, n ends at click.Length, the later read of click[n + 2] throws, and the
                // catch returns nil.
                for (n = i; n < click.Length; n++)
                {
                    if (click[n].TypeCode == (short)LispDataType.ListEnd)
                        break;
                    if (click[n].TypeCode != (short)LispDataType.Point2d && click[n].TypeCode != (short)LispDataType.Point3d)
                        return null;
                    Point2d point;

                    if (click[n].TypeCode == (short)LispDataType.Point3d)
                    {
                        Point3d p3d = (Point3d)(click[n].Value);
                        point = new Point2d(p3d.X,p3d.Y);
                    }
                    else
                        point = (Point2d)click[n].Value;

                    // Once two vertices exist, a point equal to the first vertex is skipped, so a
                    // closing repeat of the start point adds no duplicate vertex. Example: (0,0)
                    // (10,0) (10,5) (0,0) yields three vertices, and Closed closes the shape.
                    if (pln.NumberOfVertices > 1 && pln.GetPoint2dAt(0) == point)
                        continue;


                    pln.AddVertexAt(pln.NumberOfVertices, point, 0, 0, 0);
                }

                // The polyline must be closed for Region.CreateFromCurves to build a region from
                // it.
                pln.Closed = true;

                // The loop below grows these values into the union of all timber extents. If the
                // timber list is empty they keep their starting extremes.
                double minX = double.MaxValue;
                double minY = double.MaxValue;
                double minZ = double.MaxValue;
                double maxX = double.MinValue;
                double maxY = double.MinValue;
                double maxZ = double.MinValue;

                foreach (Timber ts in timbers)
                {
                    Extents3d ext = ts.GetBounds();

                    if (ext.MaxPoint.X > maxX)
                        maxX = ext.MaxPoint.X;
                    if (ext.MaxPoint.Y > maxY)
                        maxY = ext.MaxPoint.Y;
                    if (ext.MaxPoint.Z > maxZ)
                        maxZ = ext.MaxPoint.Z;

                    if (ext.MinPoint.X < minX)
                        minX = ext.MinPoint.X;
                    if (ext.MinPoint.Y < minY)
                        minY = ext.MinPoint.Y;
                    if (ext.MinPoint.Z < minZ)
                        minZ = ext.MinPoint.Z;
                }

                DBObjectCollection dbcol = new DBObjectCollection();
                dbobjects.Push(dbcol);

                dbcol.Add(pln);

                // The region is built from the single closed outline, and its first result is used
                // as the extrusion profile.
                DBObjectCollection regcol = Region.CreateFromCurves(dbcol);
                dbobjects.Push(regcol);

                Region reg = (Region)regcol[0];
                dbobjects.Push(reg);

                Solid3d cut = new Solid3d();
                dbobjects.Push(cut);

                // The polyline lies at elevation 0, so the prism is extruded upward by the full Z
                // range of the timbers with no taper, then shifted up by minZ. Example: timbers
                // spanning Z 100 to 350 give a height of 250 and a shift of 100, so the prism
                // covers 100 to 350.
                cut.Extrude(reg, maxZ - minZ, 0);
                cut.TransformBy(Matrix3d.Displacement(new Vector3d(0, 0, minZ)));


                Solid3d sld = new Solid3d();
                dbobjects.Push(sld);

                // The mode string sits two places after ListEnd. With "ON", the prism is
                // subtracted from a larger box, so the cutting solid is everything around the
                // outline. With "OFF", the outline prism itself cuts. Any other string leaves sld
                // as the new, empty Solid3d. A non-string value throws and returns nil.
                switch ((string)click[n + 2].Value)
                {
                    case ("ON"):
                        Polyline pln2 = new Polyline();
                        // The box extends 100 units past the XY bounds on every side. Example: X
                        // bounds 0 to 500 give corners at −100 and 600.
                        pln2.AddVertexAt(0, new Point2d(minX - 100, minY - 100), 0, 0, 0);
                        pln2.AddVertexAt(1, new Point2d(maxX + 100, minY - 100), 0, 0, 0);
                        pln2.AddVertexAt(2, new Point2d(maxX + 100, maxY + 100), 0, 0, 0);
                        pln2.AddVertexAt(3, new Point2d(minX - 100, maxY + 100), 0, 0, 0);
                        pln2.Closed = true;

                        DBObjectCollection doc2 = new DBObjectCollection();
                        doc2.Add(pln2);

                        DBObjectCollection regDoc2 = Region.CreateFromCurves(doc2);

                        Region reg2 = (Region)regDoc2[0];

                        dbobjects.Push(sld);
                        sld.Extrude(reg2, maxZ - minZ, 0);
                        sld.TransformBy(Matrix3d.Displacement(new Vector3d(0, 0, minZ)));

                        reg2.Dispose();
                        regDoc2.Dispose();
                        doc2.Dispose();
                        pln2.Dispose();

                        sld.BooleanOperation(BooleanOperationType.BoolSubtract, cut);
                        break;
                    case ("OFF"):
                        // sld and cut now refer to the same solid. The Solid3d first created for
                        // sld is still on the stack, so it is still disposed in finally.
                        sld = cut;
                        break;
                }


                List<ObjectId> ids = new List<ObjectId>();

                foreach (Timber ts in timbers)
                {
                    // Each timber is trimmed by the same solid. Timbers whose isNull is true after
                    // trimming add no ids to the result.
                    ts.TrimBySolid(sld);

                    if (!ts.isNull)
                    {
                        // The flag three places after ListEnd decides what is returned for each
                        // timber. If the flag is absent or nil, the ids from Explode are returned.
                        // If it is non-nil, the timber's own id is returned.
                        if (click.Length != n + 4)
                            ids.AddRange(ts.Explode());
                        else if (click[n + 3].Value == null)
                            ids.AddRange(ts.Explode());
                        else
                            ids.Add(ts.TimberId);
                    }
                }

                // An empty id list gives nil rather than an empty list.
                if (ids.Count > 0)
                {
                    ResultBuffer rb = new ResultBuffer();

                    foreach (ObjectId id in ids)
                    {
                        rb.Add(new TypedValue((int)LispDataType.ObjectId, id));
                    }

                    return rb;

                }

                return null;
            }
            catch (System.Runtime.InteropServices.SEHException ex)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                // Temporary geometry is released first, then the document lock, then the argument
                // buffer.
                GlobalTools.DisposeDBObjects(dbobjects);
                doclock.Dispose();
                args.Dispose();
            }
        }

        /// <summary>
        /// Trims a set of timbers with the solid of another timber and returns the resulting ids.
        /// The argument count must be 4 to 6. The cutting timber's id must sit at index 2. The
        /// optional items at 4 and 5 act as flags.
        /// </summary>
        [LispFunction("T_CutByTimber", "cutbytimberID")]
        public object CutByTimber(ResultBuffer args)
        {
            ResultBuffer rb = new ResultBuffer();
            DocumentLock doclock = GlobalTools.Lock();
	        Stack<IDisposable> dbobjects = new Stack<IDisposable>();

            try
            {
                TypedValue[] click = args.AsArray();

                // rb is created before the try, so a valid call with no timbers returns an empty
                // buffer, not nil.
                if (click.Length < 4 || click.Length > 6)
                    return null;

                List<Timber> timbers = new List<Timber>();

                GetTimbers(click, timbers);

                if (click[2].TypeCode != (short)LispDataType.ObjectId)
                    return null;

                // GetTimbers fills the target list from the leading arguments, and its return
                // value is not used here.
                Timber timb = Timber.GetTimber((ObjectId)(click[2].Value));

                bool explode = false;


                // A non-nil Int16 at index 4, or a non-nil T, Int16 or nil-typed item at index 5,
                // sets explode. Any other type code at either place returns nil, and a Text item
                // at index 4 leaves explode unchanged.
                if (click.Length >= 5)
                {
                    if (click[4].TypeCode == (short)LispDataType.Text)
                    {
                        if (click[4].Value != null)
                        {
                            string typ = (string)( click[4].Value);
                        }
                    }
                    else if (click[4].TypeCode == (short)LispDataType.Int16 || click[4].TypeCode == (short)LispDataType.Nil)
                    {
                        if (click[4].Value != null)
                            explode = true;
                    }
                    else
                        return null;

                    if (click.Length == 6)
                    {
                        if (click[5].TypeCode != (short)LispDataType.T_atom && click[5].TypeCode != (short)LispDataType.Int16 && click[5].TypeCode != (short)LispDataType.Nil)
                            return null;

                        if (click[5].Value != null)
                            explode = true;
                    }

                }


                // The solid is pushed before the null check, so whatever the call returns goes
                // through the disposal in finally.
                Solid3d sld = timb.GetTimberWCSSolid();
                dbobjects.Push(sld);
                if (sld == null)
                    return null;


                List<ObjectId> ids = new List<ObjectId>();
                foreach (Timber ts in timbers)
                {
                    ts.TrimBySolid(sld);

                    // When explode is false, the pieces from Explode are returned. When it is
                    // true, each timber's own TimberId is returned.
                    if (!explode)
                        ids.AddRange(ts.Explode());
                    else
                        ids.Add(ts.TimberId);
                }

                foreach (ObjectId id in ids)
                {
                    rb.Add(new TypedValue((int)LispDataType.ObjectId, id));
                }

                return rb;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                GlobalTools.DisposeDBObjects(dbobjects);
                doclock.Dispose();
                args.Dispose();
            }
        }

        /// <summary>
        /// Extends a timber to a plane given as (id (point normal) [flag]), with the normal passed
        /// as a Point3d. If both ends lie on the negative side of the working plane, the timber is
        /// deleted instead. The result is T, or nil on bad input or any exception.
        /// </summary>
        [LispFunction("T_ExtToPlane", "exttoplaneID")]
        public object ExtendToPlane(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();
            
            try
            {
                TypedValue[] click = args.AsArray();


                if (click.Length != 5 && click.Length != 6)
                    return null;

                if (click[0].TypeCode != (short)LispDataType.ObjectId || click[1].TypeCode != (short)LispDataType.ListBegin ||
                    !click[2].IsPoint3d() || !click[3].IsPoint3d() || click[4].TypeCode != (short)LispDataType.ListEnd)
                    return null;

                Timber timb = Timber.GetTimber((ObjectId)(click[0].Value));


                Point3d plsp = ((Point3d)click[2].Value);

                // LISP has no vector type, so the normal arrives as a point and is read as the
                // vector from the origin.
                Vector3d nor = ((Point3d)click[3].Value).GetAsVector();

                bool vecOrien = false;

                // A non-nil sixth argument keeps the normal as given. Without it, the working
                // plane's normal is reversed.
                if(click.Length == 6 && click[5].Value != null)
                    vecOrien = true;

                Plane pln0 = new Plane(plsp, nor);
                Plane plnPlus = new Plane(plsp, vecOrien ? nor : nor.Negate());

                // Example: a plane through the origin with normal (0,0,1) and no flag gives a
                // working normal of (0,0,−1). A timber with P1 at Z 5 and P2 at Z 10 then has
                // signed distances −5 and −10, both negative, so it is deleted rather than
                // extended.
                if (plnPlus.GetSignedDistanceTo(timb.P1) < 0 && plnPlus.GetSignedDistanceTo(timb.P2) < 0)
                    timb.Delete();
                else
                    timb.Extend(plnPlus);


                plnPlus.Dispose();

                return true;
            }
            catch
            {
                return null;
            }
            finally
            {
                doclock.Dispose();
                args.Dispose();
            }

        }

        /// <summary>
        /// Trims a timber with a plane given as (id (point normal) [extra]). The result is T, or
        /// nil on bad input or any exception.
        /// </summary>
        [LispFunction("T_CutByPlane", "cutbyplaneID")]
        public object CutByPlane(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();

            try
            {
                TypedValue[] click = args.AsArray();
                
                if (click.Length != 5 && click.Length != 6)
                    return null;

                if (click[0].TypeCode != (short)LispDataType.ObjectId || click[1].TypeCode != (short)LispDataType.ListBegin || 
                    !click[2].IsPoint3d() || !click[3].IsPoint3d() || click[4].TypeCode != (short)LispDataType.ListEnd)
                    return null;

                Timber timb = Timber.GetTimber((ObjectId)(click[0].Value));


                Point3d plsp = ((Point3d)click[2].Value);
                Vector3d nor = ((Point3d)click[3].Value).GetAsVector();
                // Any sixth argument reverses the normal, whatever its value, even nil. Only the
                // argument count is checked, so this flips which side of the plane Timber.Trim
                // treats as positive.
                if(click.Length == 6)
                    nor = nor.Negate();

                Plane pln = new Plane(plsp,nor);

                timb.Trim(pln);

                return true;

            }
            catch
            {
                return null;
            }
            finally
            {
                doclock.Dispose();
                args.Dispose();
            }
        }

        /// <summary>
        /// Adds a hole to timbers. With two ids, the first is the timber and the second is the
        /// object passed to CreateHole.
        /// </summary>
        [LispFunction("T_CreateHole", "createholeID")]
        public object CreateHole(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();

            try
            {
                TypedValue[] click = args.AsArray();
                
                // A single argument, or two arguments that are not both ObjectIds, gives nil.
                if(click.Length == 2)
                {
                    if (click[0].TypeCode == (short)LispDataType.ObjectId && click[1].TypeCode == (short)LispDataType.ObjectId)
                    {
                        Timber.GetTimber( (ObjectId)(click[0].Value)).CreateHole((ObjectId)(click[1].Value));

                        return true; 
                    }
                }
                else if(click.Length > 2)
                {
                    // With more ids the last one is the hole object applied to each timber.
                    for (int i = 0; i < click.Length - 1; i++)
	                {
		                 Timber.GetTimber( (ObjectId)(click[i].Value)).CreateHole((ObjectId)(click[click.Length-1].Value));
	                }
                    return true;
                }

                return null;
            }
            catch(Exception ex)
            {
                return null;
            }
            finally
            {
                doclock.Dispose();

                args.Dispose();
            }
        }

        /// <summary>
        /// Explodes one timber and returns the resulting ids. There is no lock and no catch, so any
        /// exception, including a non-id first argument, propagates to the LISP caller.
        /// </summary>
        [LispFunction("T_Explode","explodeID")]
        public object Explode(ResultBuffer args)
        {
            Timber timb = Timber.GetTimber((ObjectId)args.AsArray()[0].Value);

            List<ObjectId> ids = new List<ObjectId>();

            ids.AddRange(timb.Explode());

            ResultBuffer rb = new ResultBuffer();

            foreach (ObjectId id in ids)
            {
                rb.Add(new TypedValue((int)LispDataType.ObjectId, id));
            }

            args.Dispose();

            return rb;
        }

        /// <summary>
        /// Builds a plane and returns it as (point normal) in one of two forms. Three arguments
        /// (start end angle) give a plane that contains the start-to-end line after rotation. Four
        /// points give the plane through the first three, with the normal turned toward the fourth.
        /// Any other input, or an exception, gives nil.
        /// </summary>
        [LispFunction("T_CreatePlane", "createplaneID")]
        public object CreatePlane(ResultBuffer args)
        {
            ResultBuffer newBuffer = new ResultBuffer();

            try
            {
                TypedValue[] click = args.AsArray();

                if(click.Length == 3)
                {
                    if(click[0].IsPoint3d() && click[1].IsPoint3d() && click[2].IsDouble())
                    {
                        Point3d start = click[0].GetPoint3d();
                        Point3d end = click[1].GetPoint3d();
                 
                        // Giving end the start point's Z makes the line horizontal, so the
                        // rotation axis below lies in the XY plane.
                        end = new Point3d(end.X, end.Y, start.Z);

                        // The normal is the negated 2D perpendicular of the line direction, which
                        // puts it on the right-hand side of the direction. Example: start (0,0),
                        // end (10,0) gives direction (1,0), perpendicular (0,1) and normal
                        // (0,−1,0).
                        Vector2d ux = new Line2d(new Point2d(start.X, start.Y), new Point2d(end.X, end.Y)).Direction.GetPerpendicularVector();

                        Vector3d normal = new Vector3d(-ux.X, -ux.Y, 0);

                        Plane pln = new Plane(start, normal);
                        double angle = click[2].GetDouble();

                        // Rotates the vertical plane about the start-to-end line through start by
                        // the given angle in radians, which tilts the normal. An angle of 0 keeps
                        // the plane vertical.
                        pln.TransformBy(Matrix3d.Rotation(angle, start.GetVectorTo(end), start));
                        newBuffer.Add(new TypedValue((int)LispDataType.Point3d, pln.PointOnPlane));
                        Vector3d nor = pln.Normal;
                        newBuffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(nor.X, nor.Y, nor.Z)));
                        return newBuffer;
                    }
                }
                else if(click.Length == 4)
                {
                    if (click[0].IsPoint3d() && click[1].IsPoint3d() && click[2].IsPoint3d() && click[3].IsPoint3d())
                    {
                        Point3d p1 = click[0].GetPoint3d();
                        Point3d p2 = click[1].GetPoint3d();
                        Point3d p3 = click[2].GetPoint3d();
                        Point3d p4 = click[3].GetPoint3d();

                        // The plane passes through p1, p2 and p3. If p4 has a negative signed
                        // distance, the normal is reversed about p1, which lies on the same plane,
                        // so p4 ends up on the positive side. If p4 lies on the plane, the normal
                        // is kept.
                        Plane pln = new Plane(p2, p1, p3);

                        if (pln.GetSignedDistanceTo(p4) < 0)
                            pln = new Plane(p1, pln.Normal.Negate());

                        newBuffer.Add(new TypedValue((int)LispDataType.Point3d, pln.PointOnPlane));
                        Vector3d nor = pln.Normal;
                        newBuffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(nor.X, nor.Y, nor.Z)));

                        return newBuffer;
                    }
                }
     
                return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                args.Dispose();
            }
        }

        /// <summary>
        /// Draws a closed orange square with corners at ±500 in model space. The square is moved to
        /// the plane's point and given the plane's normal, which gives a visible marker for a
        /// plane.
        /// </summary>
        private void DrawPlane(Plane plane)
        {
            try
            {
                using (Transaction trans = GlobalTools.NewTrans())
                {
                    try
                    {
                        BlockTable btr = (BlockTable)trans.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForWrite);
                        BlockTableRecord ms = (BlockTableRecord)trans.GetObject(btr[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                        Polyline pln = new Polyline();
                        pln.AddVertexAt(0, new Point2d(-500, -500), 0, 0, 0);
                        pln.AddVertexAt(1, new Point2d(-500,  500), 0, 0, 0);
                        pln.AddVertexAt(2, new Point2d( 500,  500), 0, 0, 0);
                        pln.AddVertexAt(3, new Point2d( 500, -500), 0, 0, 0);
                        pln.Closed = true;
                        pln.Color = Color.FromColor(System.Drawing.Color.Orange);

                        pln.TransformBy(Matrix3d.Displacement(Point3d.Origin.GetVectorTo(plane.PointOnPlane)));
                        pln.Normal = plane.Normal;

                        ms.AppendEntity(pln);
                        trans.AddNewlyCreatedDBObject(pln, true);

                        pln.Dispose();
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        // Commit sits in finally, so the transaction is committed even when an
                        // earlier step has thrown inside the inner try.
                        trans.Commit();
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Offsets a plane given as ((point normal) side offset) and returns the moved plane as
        /// (point normal). The side is either an Int16 or a point. The returned normal always faces
        /// the direction the plane was moved in.
        /// </summary>
        [LispFunction("T_OffsetPlane", "offsetplaneID")]
        public object OffsetPlane(ResultBuffer args)
        {
            ResultBuffer newBuffer = new ResultBuffer();

            try
            {
                TypedValue[] click = args.AsArray();
                args.Dispose();

                if (click.Length == 6)
                {
                    if (click[0].TypeCode == (short)LispDataType.ListBegin && click[1].IsPoint3d() && click[2].IsPoint3d() &&
                        click[3].TypeCode == (short)LispDataType.ListEnd && click[4].IsPoint3d() && click[5].IsDouble())
                    {
                        // The normal arrives as a point and is read as the vector from the origin.
                        Plane pln = new Plane(click[1].GetPoint3d(), click[2].GetPoint3d().GetAsVector());

                        bool isNormal;

                        // A negative Int16 selects the side against the normal, and zero or
                        // positive selects the normal side. For a point, a positive signed
                        // distance selects the normal side, and zero or negative selects the
                        // opposite side.
                        if (click[4].TypeCode == (short)LispDataType.Int16)
                        {
                            if ((short)(click[4].Value) >= 0)
                                isNormal = false;
                            else
                                isNormal = true;
                        }
                        else
                        {
                            Point3d point = click[4].GetPoint3d();

                            if (pln.GetSignedDistanceTo(point) > 0)
                                isNormal = false;
                            else
                                isNormal = true;
                        }

                        double offset = click[5].GetDouble();

                        Vector3d normal;

                        // Example: a plane at Z 0 with normal (0,0,1) and offset 20. A side point
                        // at Z 5 moves the plane to Z 20, keeping the normal. A side point at Z −5
                        // moves it to Z −20 and reverses the normal to (0,0,−1).
                        if (isNormal)
                        {
                            normal = pln.Normal.MultiplyBy(-offset);
                            pln.TransformBy(Matrix3d.Displacement(normal));

                            pln = new Plane(pln.PointOnPlane, pln.Normal.Negate());
                        }
                        else
                        {
                            normal = pln.Normal.MultiplyBy(offset);
                            pln.TransformBy(Matrix3d.Displacement(normal));
                        }

                        newBuffer.Add(new TypedValue((int)LispDataType.Point3d, pln.PointOnPlane));
                        Vector3d nor = pln.Normal;
                        newBuffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(nor.X, nor.Y, nor.Z)));


                        return newBuffer;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Builds a two-vertex polyline from the 2D points at indices 3 and 4 and passes it to
        /// Timber.Extend. Every path of this function returns nil.
        /// </summary>
        [LispFunction("T_Extend", "extendID")]
        public object Extend(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();

            try
            {
                TypedValue[] click = args.AsArray();
                Timber timb = Timber.GetTimber( (ObjectId)click[0].Value);

                //Start points
                Point3d startPoint = Point3d.Origin;
                if (click[1].TypeCode == (short)LispDataType.Point3d)
                    startPoint = (Point3d)click[1].Value;
                else if (click[1].TypeCode == (short)LispDataType.Point2d)
                {
                    Point2d p2d = (Point2d)click[1].Value;
                    new Point3d(p2d.X,p2d.Y,0.0);
                }
                else
                    return null;

                // Index 2 must open a list. Otherwise the function returns before any change is
                // made.
                if (click[2].TypeCode == (short)LispDataType.ListBegin)
                {
                    Polyline pln = new Polyline();
                    pln.AddVertexAt(0, (Point2d)click[3].Value, 0, 0, 0);
                    pln.AddVertexAt(1, (Point2d)click[4].Value, 0, 0, 0);

                    timb.Extend(pln);

                    pln.Dispose();
                }
                else
                    return null;
                
                return null;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                doclock.Dispose();
                args.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Calls OrthoEnd on a timber with a point given as (id point). A 2D point gets Z 0.
        /// </summary>
        [LispFunction("T_OrthoEnd", "orthoendID")]
        public object OrthoEnd(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();

            try
            {
                TypedValue[] click = args.AsArray();

                if (click.Length == 2 && click[0].TypeCode == (short)LispDataType.ObjectId)
                {
                    if (click[1].TypeCode == (short)LispDataType.Point2d || click[1].TypeCode == (short)LispDataType.Point3d)
                    {
                        Timber timb = Timber.GetTimber((ObjectId)click[0].Value);
                        Point3d point = new Point3d();
                        if (click[1].TypeCode == (short)LispDataType.Point2d)
                        {
                            Point2d pnt2d = (Point2d)click[1].Value;
                            point = new Point3d(pnt2d.X, pnt2d.Y, 0);
                        }
                        else
                        {
                            point = (Point3d)click[1].Value;
                        }

                        // The point is moved into the timber's own frame by the inverse of
                        // ReferenceMatrix before OrthoEnd is called.
                        point = point.TransformBy(timb.ReferenceMatrix.Inverse());
                        timb.OrthoEnd(point);
                        

                        return true;
                    }

                }
                // Wrong argument counts or types print this message and give nil. Exceptions give
                // nil with no message.
                GlobalTools.Ed.WriteMessage("\nIncorrect input parameters.");
                return null;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                doclock.Dispose();
                args.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Writes a setting in one of two forms. ("GLOB" key value) updates the GlobalTimber
        /// defaults. (id key value) updates a timber and then calls SaveX. Keys are matched without
        /// regard to case, and unknown keys are ignored. True is returned for any input that does
        /// not throw. False is returned only on an exception, for example a value that does not fit
        /// the cast for its key.
        /// </summary>
        [LispFunction("T_Set", "setID")]
        public bool Set(ResultBuffer args)
        {
            try
            {
                TypedValue[] click = args.AsArray();
                args.Dispose();

                if (click.Length == 3)
                {
                    if (click[0].Value is string && click[1].Value is string)
                    {
                        // Any first string other than GLOB, in any letter case, changes nothing
                        // but still returns true.
                        if (((string)click[0].Value).ToUpper() == "GLOB")
                        {
                            switch (((string)click[1].Value).ToUpper())
                            {
                                case "OBJ_TYP":
                                    GlobalTimber.Obj = (string)click[2].Value;
                                    break;
                                case "LAY":
                                    GlobalTimber.Lay = (string)click[2].Value;
                                    break;
                                case "CODE":
                                    GlobalTimber.Code = (string)click[2].Value;
                                    break;
                                case "ART_NR":
                                    GlobalTimber.Art_nr = (string)click[2].Value;
                                    break;
                                case "H":
                                    GlobalTimber.H = click[2].GetDouble();
                                    break;
                                case "B":
                                    GlobalTimber.B = click[2].GetDouble();
                                    break;
                            }
                        }
                    }
                    else if (click[0].TypeCode == (short)LispDataType.ObjectId && click[1].TypeCode == (short)LispDataType.Text)
                    {
                        // H and B are not settable through this timber form. Those keys fall
                        // through the switch unchanged.
                        Timber timb = Timber.GetTimber( (ObjectId)click[0].Value);
                        switch (((string)click[1].Value).ToUpper())
                        {
                            case "OBJ_TYP":
                                timb.ObjTyp = (string)click[2].Value;
                                break;
                            case "LAY":
                                timb.Lay = (string)click[2].Value;
                                break;
                            case "CODE":
                                timb.Code = (string)click[2].Value;
                                break;
                            case "ART_NR":
                                timb.Art_nr = (string)click[2].Value;
                                break;
                        }
                        // SaveX runs after any key, including ones the switch ignored.
                        timb.SaveX();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Reads settings in one of two forms. Two arguments, ("GLOB" key) or (id key), return one
        /// value or one list. With any other count, if the third item is a string, a set of keys
        /// from index 2 onward returns key/value pairs. Unknown keys, a non-matching form or an
        /// exception give nil.
        /// </summary>
        [LispFunction("T_Get", "getID")]
        public object Get(ResultBuffer args)
        {
            try
            {
                TypedValue[] click = args.AsArray();

                args.Dispose();

                if (click.Length == 2)
                {
                    if (click[0].Value is string && click[1].Value is string)
                    {
                        if (((string)click[0].Value).ToUpper() == "GLOB")
                        {
                            switch (((string)click[1].Value).ToUpper())
                            {
                                case "OBJ_TYP":
                                    return GlobalTimber.Obj;
                                case "LAY":
                                    return GlobalTimber.Lay;
                                case "CODE":
                                    return GlobalTimber.Code;
                                case "ART_NR":
                                    return GlobalTimber.Art_nr;
                                case "H":
                                    return (double)GlobalTimber.H;
                                case "B":
                                    return (double)GlobalTimber.B;
                                // The global form has no direction setting, so DIRECTION always
                                // returns the origin.
                                case "DIRECTION":
                                    return Point3d.Origin;
                            }
                        }
                    }
                    else if (click[0].Value is ObjectId && click[1].Value is string)
                    {
                        ResultBuffer buffer = new ResultBuffer();

                        FENDATIX.XData.XList push = new FENDATIX.XData.XList();

                        Timber timb = Timber.GetTimber((ObjectId)click[0].Value);
                        switch (((string)click[1].Value).ToUpper())
                        {
                            case "OBJ_TYP":
                                return timb.ObjTyp;
                            case "OBJ":
                                return "TIMBER";
                            case "LAY":
                                return timb.Lay;
                            case "CODE":
                                return timb.Code;
                            // COPIES is always reported as 1 and OBJ always as "TIMBER", whatever
                            // the timber holds.
                            case "COPIES":
                                return 1;
                            case "ART_NR":
                                return timb.Art_nr;
                            case "H":
                                return timb.H;
                            case "B":
                                return timb.B;
                            // LISP has no vector type, so the Up vector's components are returned
                            // as a Point3d.
                            case "UP":
                                Vector3d vec2;
                                vec2 = timb.Up;
                                double x = vec2.X;
                                vec2 = timb.Up;
                                double y = vec2.Y;
                                vec2 = timb.Up;
                                double z = vec2.Z;
                                Point3d up = new Point3d(x, y, z);
                                return up;
                            case "P1":
                                return timb.P1;
                            case "P2":
                                return timb.P2;
                            case "DIRECTION":
                                vec2 = timb.Direction;
                                x = vec2.X;
                                vec2 = timb.Direction;
                                y = vec2.Y;
                                vec2 = timb.Direction;
                                z = vec2.Z;
                                Point3d dir = new Point3d(x, y, z);
                                return dir;
                            case "LENGTH":
                                return timb.Length;
                            // If reading the outline throws, points added before the error are
                            // discarded, and a single origin point is returned instead of nil.
                            case "SHP_LST":
                                {
                                    {
                                        try
                                        {
                                            foreach (Point2d pnt in timb.GetShape())
                                            {
                                                buffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(pnt.X,pnt.Y,0.0)));
                                            }
                                        }
                                        catch
                                        {
                                            buffer = new ResultBuffer(new TypedValue[] { new TypedValue((int)LispDataType.Point3d, new Point3d(0, 0, 0)) });
                                        }

                                        return buffer;
                                    }
                                }
                            case "TOP_SHAPE":
                                {
                                    try
                                    {
                                        foreach (Point2d pnt in timb.GetTopShape())
                                        {
                                            buffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(pnt.X, pnt.Y, 0.0)));
                                        }
                                    }
                                    catch
                                    {
                                        buffer = new ResultBuffer(new TypedValue[] { new TypedValue((int)LispDataType.Point3d, new Point3d(0, 0, 0)) });
                                    }
                                   
                                    return buffer;
                                }
                            case "SIDE_SHAPE":
                                {
                                    try
                                    {
                                        foreach (Point2d pnt in timb.GetSideShape())
                                        {
                                            buffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(pnt.X, pnt.Y, 0.0)));
                                        }
                                    }
                                    catch
                                    {
                                        buffer = new ResultBuffer(new TypedValue[] { new TypedValue((int)LispDataType.Point3d, new Point3d(0, 0, 0)) });
                                    }

                                    return buffer;
                                }
                            case "DIM_DATA":
                                {
                                    // The start point is (B, H/2, 0) in block coordinates, with
                                    // the sign of H/2 following the sign of ScaleFactors.X. It is
                                    // taken into world coordinates with BlockMatrix, and its Z is
                                    // then replaced by P1's Z.
                                    Point3d s = new Point3d(timb.B, timb.ScaleFactors.X < 0 ? -timb.H/2 : timb.H/2, 0);

                                    s = s.TransformBy(timb.BlockMatrix);
                                    buffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(s.X, s.Y, timb.P1.Z)));//Start point
                                    // The direction is projected onto the world XY plane before
                                    // its angle is measured.
                                    Vector2d vec = timb.Direction.Convert2d(new Plane(new Point3d(0, 0, 0), new Vector3d(0, 0, 1)));

                                    double ang = 0;

                                    // GetAngleTo only returns 0 to π, so angles with negative Y
                                    // are mirrored to 2π minus that value, giving a
                                    // counterclockwise angle from 0 to 2π. Example: direction
                                    // (0,−1) measures π/2 and is reported as 3π/2.
                                    if(vec.X >= 0 && vec.Y >= 0)
                                        ang = Vector2d.XAxis.GetAngleTo(vec);
                                    else if(vec.X < 0 && vec.Y >= 0)
                                        ang = Vector2d.XAxis.GetAngleTo(vec);
                                    else if (vec.X < 0 && vec.Y < 0)
                                        ang = 2 * Math.PI - Vector2d.XAxis.GetAngleTo(vec);
                                    else if (vec.X >= 0 && vec.Y < 0)
                                        ang = 2 * Math.PI - Vector2d.XAxis.GetAngleTo(vec);

                                    buffer.Add(new TypedValue((int)LispDataType.Double,ang));//Angle
                                    buffer.Add(new TypedValue((int)LispDataType.Double,timb.Length));//Length

                                    // The reported width is the smaller of B and H.
                                    if (timb.B < timb.H)
                                        buffer.Add(new TypedValue((int)LispDataType.Double,timb.B));//Width
                                    else
                                        buffer.Add(new TypedValue((int)LispDataType.Double, timb.H));//Width

                                    // A Rotangle of exactly 0 or exactly π/2 is reported as 0. Any
                                    // other value is passed through unchanged.
                                    buffer.Add(new TypedValue((int)LispDataType.Double,timb.Rotangle == 0 || timb.Rotangle == Math.PI / 2 ? 0 : timb.Rotangle));//Rotang

                                }
                                return buffer;
                            // Returns a fixed eight-item list: Art_nr, Code, B, H, two empty
                            // strings, the length as a short integer, and 1.0.
                            case "BOM_DATA":
                                {
                                    buffer.Add(new TypedValue((int)LispDataType.Text, timb.Art_nr));
                                    buffer.Add(new TypedValue((int)LispDataType.Text, timb.Code));
                                    buffer.Add(new TypedValue((int)LispDataType.Double, timb.B));
                                    buffer.Add(new TypedValue((int)LispDataType.Double, timb.H));
                                    buffer.Add(new TypedValue((int)LispDataType.Text, ""));
                                    buffer.Add(new TypedValue((int)LispDataType.Text, ""));
                                    // Convert.ToInt16 rounds half to even, so 2400.5 gives 2400
                                    // and 2401.5 gives 2402. Lengths above 32767 throw
                                    // OverflowException, and the catch turns that into nil.
                                    buffer.Add(new TypedValue((int)LispDataType.Int16, Convert.ToInt16(timb.Length)));
                                    buffer.Add(new TypedValue((int)LispDataType.Double, 1.0));
                                    return buffer;
                                }
                            // Returns the full property list as key/value pairs. The pairs are P1,
                            // P2, the section and the direction and up vectors, each vector
                            // written as a point.
                            case "ALL":
                                {
                                    ResultBufferBuilder RC = new ResultBufferBuilder();
                                    RC.AddPairValue("OBJ_TYP", timb.ObjTyp);
                                    RC.AddPairValue("OBJ", "TIMBER");
                                    RC.AddPairValue("LAY", timb.Lay);
                                    RC.AddPairValue("CODE", timb.Code);
                                    RC.AddPairValue("COPIES", 1);
                                    RC.AddPairValue("ART_NR", timb.Art_nr);
                                    RC.AddPairValue("H", timb.H);
                                    RC.AddPairValue("B", timb.B);
                                    RC.AddKey3dPoint("P1", timb.P1);
                                    RC.AddKey3dPoint("P2", timb.P2);
                                    if (timb.B < timb.H)
                                    {
                                        RC.AddPairValue("HEIGHT", timb.B);
                                        // SECTION lists the smaller dimension first, each rounded
                                        // to a whole number. Example: B 45 and H 195 give
                                        // "45x195", and B 195.4 and H 45 also give "45x195".
                                        RC.AddPairValue("SECTION", Math.Round(timb.B, 0).ToString() + "x" + Math.Round(timb.H, 0).ToString());
                                    }
                                    else
                                    {
                                        RC.AddPairValue("HEIGTH", timb.H);
                                        RC.AddPairValue("SECTION", Math.Round(timb.H, 0).ToString() + "x" + Math.Round(timb.B, 0).ToString());
                                    }
                                    RC.AddKey3dPoint("direction", new Point3d(timb.Direction.X, timb.Direction.Y, timb.Direction.Z));
                                    RC.AddKey3dPoint("up", new Point3d(timb.Up.X, timb.Up.Y, timb.Up.Z));
                                    return RC.GetBuffer();
                                }
                            // Returns the same pairs as ALL, followed by the outline from GetShape
                            // under SHP_LST. Unlike the SHP_LST case, an exception from GetShape
                            // here gives nil.
                            case "ALL_SHP":
                                {
                                    ResultBufferBuilder RC = new ResultBufferBuilder();
                                    RC.AddPairValue("OBJ_TYP", timb.ObjTyp);
                                    RC.AddPairValue("OBJ", "TIMBER");
                                    RC.AddPairValue("LAY", timb.Lay);
                                    RC.AddPairValue("CODE", timb.Code);
                                    RC.AddPairValue("COPIES", 1);
                                    RC.AddPairValue("ART_NR", timb.Art_nr);
                                    RC.AddPairValue("H", timb.H);
                                    RC.AddPairValue("B", timb.B);
                                    RC.AddKey3dPoint("P1", timb.P1);
                                    RC.AddKey3dPoint("P2", timb.P2);
                                    if (timb.B < timb.H)
                                    {
                                        RC.AddPairValue("HEIGHT", timb.B);
                                        RC.AddPairValue("SECTION", Math.Round(timb.B, 0).ToString() + "x" + Math.Round(timb.H, 0).ToString());
                                    }
                                    else
                                    {
                                        RC.AddPairValue("HEIGTH", timb.H);
                                        RC.AddPairValue("SECTION", Math.Round(timb.H, 0).ToString() + "x" + Math.Round(timb.B, 0).ToString());
                                    }
                                    RC.AddKey3dPoint("direction", new Point3d(timb.Direction.X, timb.Direction.Y, timb.Direction.Z));
                                    RC.AddKey3dPoint("up", new Point3d(timb.Up.X, timb.Up.Y, timb.Up.Z));
                                    Point2d[] shp = timb.GetShape();
                                    RC.AddKey3dPointList("SHP_LST", shp);
                                    return RC.GetBuffer();
                                }
                            case "END_CODE":
                                {
                                    ResultBufferBuilder RC = new ResultBufferBuilder();
                                    // CalcEnds must run first so that Ends holds current values
                                    // for the four end records read below.
                                    timb.CalcEnds(true);

                                    //cut[0] = A; cut[1] = B; cut[2] = C; cut[3] = D; cut[4] = ALFA; cut[5] = BETA;
                                    RC.AddListBegin();

                                    // Builds two lists, one headed "TOP" and one headed "SIDE".
                                    // Each holds a "LEFT" and a "RIGHT" sublist of CODE, A, B, C,
                                    // D, ALFA and BETA pairs. The begin and end calls must stay
                                    // balanced for the buffer to form valid nested lists.
                                    RC.AddValue("TOP");   //TOP
                                    RC.AddListBegin();
                                    RC.AddValue("LEFT");//LEFT
                                    RC.AddPairValue("CODE", timb.Ends.LeftTop.code);

                                    RC.AddPairValue("A", timb.Ends.LeftTop.a);
                                    RC.AddPairValue("B", timb.Ends.LeftTop.b);
                                    RC.AddPairValue("C", timb.Ends.LeftTop.c);
                                    RC.AddPairValue("D", timb.Ends.LeftTop.d);
                                    RC.AddPairValue("ALFA", timb.Ends.LeftTop.alfa);
                                    RC.AddPairValue("BETA", timb.Ends.LeftTop.beta);

                                    RC.AddListEnd();

                                    RC.AddListBegin();
                                    RC.AddValue("RIGHT");//RIGHT
                                    RC.AddPairValue("CODE", timb.Ends.RightTop.code);

                                    RC.AddPairValue("A", timb.Ends.RightTop.a);
                                    RC.AddPairValue("B", timb.Ends.RightTop.b);
                                    RC.AddPairValue("C", timb.Ends.RightTop.c);
                                    RC.AddPairValue("D", timb.Ends.RightTop.d);
                                    RC.AddPairValue("ALFA", timb.Ends.RightTop.alfa);
                                    RC.AddPairValue("BETA", timb.Ends.RightTop.beta);

                                    RC.AddListEnd();


                                    RC.AddListEnd();


                                    RC.AddListBegin();

                                    RC.AddValue("SIDE");	//SIDE
                                    RC.AddListBegin();
                                    RC.AddValue("LEFT");	//LEFT
                                    RC.AddPairValue("CODE", timb.Ends.LeftSide.code);

                                    RC.AddPairValue("A", timb.Ends.LeftSide.a);
                                    RC.AddPairValue("B", timb.Ends.LeftSide.b);
                                    RC.AddPairValue("C", timb.Ends.LeftSide.c);
                                    RC.AddPairValue("D", timb.Ends.LeftSide.d);
                                    RC.AddPairValue("ALFA", timb.Ends.LeftSide.alfa);
                                    RC.AddPairValue("BETA", timb.Ends.LeftSide.beta);

                                    RC.AddListEnd();

                                    RC.AddListBegin();
                                    RC.AddValue("RIGHT");	//RIGHT
                                    RC.AddPairValue("CODE", timb.Ends.RightSide.code);

                                    RC.AddPairValue("A", timb.Ends.RightSide.a);
                                    RC.AddPairValue("B", timb.Ends.RightSide.b);
                                    RC.AddPairValue("C", timb.Ends.RightSide.c);
                                    RC.AddPairValue("D", timb.Ends.RightSide.d);
                                    RC.AddPairValue("ALFA", timb.Ends.RightSide.alfa);
                                    RC.AddPairValue("BETA", timb.Ends.RightSide.beta);

                                    RC.AddListEnd();


                                    RC.AddListEnd();
                                    return RC.GetBuffer();
                                }
                        }
                    }
                }
                else if (click[2].Value is string)
                {
                    // In this form, index 0 is the target and index 2 starts the key names, which
                    // are collected in upper case. The reply can be filtered to just the needed
                    // properties.
                    List<string> par = new List<string>();

                    int i;
                    // The loop runs until it meets a value that is not a string or the end of the
                    // arguments.
                    for (i = 2; i < click.Length && click[i].Value is string; i++)
                    {
                        par.Add(((string)click[i].Value).ToUpper());
                    }

                    // Pairs are added in the fixed order of the checks below, not in the order the
                    // keys were given. Repeated keys produce a single pair.
                    ResultBufferBuilder rb = new ResultBufferBuilder();

                    if (click[0].Value is ObjectId)
                    {

                        Timber timb = Timber.GetTimber((ObjectId)click[0].Value);

                        if (par.Contains("OBJ_TYP"))
                            rb.AddPairValue("OBJ_TYP", timb.ObjTyp);
                        if (par.Contains("OBJ"))
                            rb.AddPairValue("OBJ", "TIMBER");
                        if (par.Contains("LAY"))
                            rb.AddPairValue("LAY", timb.Lay);
                        if (par.Contains("CODE"))
                            rb.AddPairValue("CODE", timb.Code);
                        if (par.Contains("COPIES"))
                            rb.AddPairValue("COPIES", 1);
                        if (par.Contains("ART_NR"))
                            rb.AddPairValue("ART_NR", timb.Art_nr);
                        if (par.Contains("H"))
                            rb.AddPairValue("H", timb.H);
                        if (par.Contains("B"))
                            rb.AddPairValue("B", timb.B);
                        if (par.Contains("DIRECTION"))
                            rb.AddKey3dPoint("direction", new Point3d(timb.Direction.X, timb.Direction.Y, timb.Direction.Z));
                        if (par.Contains("P1"))
                            rb.AddKey3dPoint("p1", timb.P1);
                        if (par.Contains("P2"))
                            rb.AddKey3dPoint("p2", timb.P2);
                        if (par.Contains("LENGTH"))
                            rb.AddPairValue("LENGTH", timb.Length);


                        if (par.Contains("SHP_LST"))
                        {
                            Point2d[] shp = timb.GetShape();
                            rb.AddKey3dPointList("SHP_LST", shp);
                        }

                        // When both outlines are requested, a single call to
                        // GetTopShapeAndSideShape produces them together instead of two separate
                        // calls.
                        if (par.Contains("TOP_SHAPE"))
                        {
                            if (par.Contains("SIDE_SHAPE"))
                            {
                                WPoint2dCollection top;
                                WPoint2dCollection side;
                                timb.GetTopShapeAndSideShape(out top, out side);

                                rb.AddKey3dPointList("TOP_SHAPE", top);
                                rb.AddKey3dPointList("SIDE_SHAPE", side);
                            }
                            else
                            {
                                WPoint2dCollection top = timb.GetTopShape();
                                rb.AddKey3dPointList("TOP_SHAPE", top);
                            }
                        }
                        else if (par.Contains("SIDE_SHAPE"))
                        {
                            WPoint2dCollection side = timb.GetSideShape();
                            rb.AddKey3dPointList("SIDE_SHAPE", side);
                        }

                        // The pair is keyed by which dimension is smaller: B is written under
                        // HEIGHT when it is smaller, otherwise H is written under HEIGTH.
                        if (par.Contains("HEIGHT"))
                        {
                            if (timb.B < timb.H)
                                rb.AddPairValue("HEIGHT", timb.B);
                            else
                                rb.AddPairValue("HEIGTH", timb.H);
                        }
                        if (par.Contains("SECTION"))
                        {
                            if (timb.B < timb.H)
                                rb.AddPairValue("SECTION", Math.Round(timb.B, 0).ToString() + "x" + Math.Round(timb.H, 0).ToString());
                            else
                                rb.AddPairValue("SECTION", Math.Round(timb.H, 0).ToString() + "x" + Math.Round(timb.B, 0).ToString());
                        }

                        return rb.GetBuffer();
                    }
                    else if (((string)click[0].Value).ToUpper() == "GLOB")
                    {
                        // The global form supports fewer keys than the timber form. DIRECTION is
                        // always the origin here.
                        if (par.Contains("OBJ_TYP"))
                            rb.AddPairValue("OBJ_TYP", GlobalTimber.Obj);
                        if (par.Contains("LAY"))
                            rb.AddPairValue("LAY", GlobalTimber.Lay);
                        if (par.Contains("CODE"))
                            rb.AddPairValue("CODE", GlobalTimber.Code);
                        if (par.Contains("ART_NR"))
                            rb.AddPairValue("ART_NR", GlobalTimber.Art_nr);
                        if (par.Contains("H"))
                            rb.AddPairValue("H", GlobalTimber.H);
                        if (par.Contains("B"))
                            rb.AddPairValue("B", GlobalTimber.B);
                        if (par.Contains("DIRECTION"))
                            rb.AddKey3dPoint("direction", Point3d.Origin);

                        return rb.GetBuffer();
                    }
                }
                // A string target other than GLOB falls through to nil, and a target that is
                // neither a string nor an id throws in the cast and also gives nil.
                return null;
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Creates a timber from (id-or-nil (start code) (end code) reference [rotang]) and returns
        /// whatever Timber.Make gives. Each position's type is checked in turn, and any mismatch
        /// gives nil. The reference is a 2D point, and rotang may be a Double or an Int16.
        /// </summary>
        [LispFunction("T_Make", "makeID")]
        public object Make(ResultBuffer args)
        {
            try
            {
                TypedValue[] click = args.AsArray();
                args.Dispose();

                // A valid call has exactly 10 items, or 11 with the rotation angle.
                if (click.Length < 10 || click.Length > 11)
                    return null;

                if (click[0].TypeCode == (short)LispDataType.ObjectId || click[0].TypeCode == (short)LispDataType.Nil)
                {
                    if (click[1].TypeCode == (short)LispDataType.ListBegin)
                    {
                        if (click[2].TypeCode == (short)LispDataType.Point3d || click[2].TypeCode == (short)LispDataType.Point2d)
                        {
                            if (click[3].TypeCode == (short)LispDataType.Int16 && click[4].TypeCode == (short)LispDataType.ListEnd && click[5].TypeCode == (short)LispDataType.ListBegin)
                            {
                                if (click[6].TypeCode == (short)LispDataType.Point3d || click[6].TypeCode == (short)LispDataType.Point2d)
                                {
                                    if (click[7].TypeCode == (short)LispDataType.Int16 && click[8].TypeCode == (short)LispDataType.ListEnd && click[9].TypeCode == (short)LispDataType.Point2d)
                                    {

                                        // The item at index 0 only has to be an ObjectId or nil;
                                        // its value is not used.
                                        Point3d start = click[2].GetPoint3d();
                                        Point3d end = click[6].GetPoint3d();
                                        short startEnd = (short)click[3].Value;
                                        short endEnd = (short)click[7].Value;
                                        Point2d referencePoint = click[9].GetPoint2d();

                                        // If the eleventh item is present but is neither a Double
                                        // nor an Int16, the call falls through to nil.
                                        if (click.Length == 11)
                                        {
                                            if (click[10].TypeCode == (short)LispDataType.Double || click[10].TypeCode == (short)LispDataType.Int16)
                                            {
                                                double rotang = click[10].GetDouble();
                                                return Timber.Make(start, startEnd, end, endEnd, referencePoint, rotang);
                                            }
                                        }
                                        else
                                            return Timber.Make(start, startEnd, end, endEnd, referencePoint);
                                    }
                                }
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                args.Dispose();
            }

            
        }

        /// <summary>
        /// Creates a timber with an outline. Start and end points sit at indices 2 and 6, with
        /// their codes at 3 and 7. Consecutive 3D outline points start at index 10, followed by one
        /// skipped item, the reference point and an optional rotation. Layer, type, code and Art_nr
        /// come from the GlobalTimber defaults.
        /// </summary>
        [LispFunction("T_MakeCode", "makecodeID")]
        public object MakeCode(ResultBuffer args)
        {
            try
            {
                TypedValue[] click = args.AsArray();
                args.Dispose();

                if (click[0].TypeCode == (short)LispDataType.ObjectId || click[0].TypeCode == (short)LispDataType.Nil)
                {
                    if (click[1].TypeCode == (short)LispDataType.ListBegin)
                    {
                        if (click[2].TypeCode == (short)LispDataType.Point3d || click[2].TypeCode == (short)LispDataType.Point2d)
                        {
                            if (click[3].TypeCode == (short)LispDataType.Int16 && click[4].TypeCode == (short)LispDataType.ListEnd)
                            {

                                // Only indices 0 to 4 are type-checked. The end point and end code
                                // at 6 and 7 are read without checks, and a wrong type there
                                // throws and gives nil.
                                Point3d start = click[2].GetPoint3d();
                                Point3d end = click[6].GetPoint3d();
                                short startEnd = (short)click[3].Value;
                                short endEnd = (short)click[7].Value;

                                int i = 10;
                                Point2dCollection collection = new Point2dCollection();
                                // Each outline point's Z goes into elevations at the same index as
                                // its XY point in collection. The array has 100 slots, so a 101st
                                // point throws and gives nil.
                                double[] elevations = new double[100];
                                while ((short)click[i].TypeCode == (short)LispDataType.Point3d)
                                {
                                    Point3d p3d = (Point3d)click[i].Value;
                                    collection.Add(new Point2d(p3d.X, p3d.Y));
                                    elevations[i - 10] = p3d.Z;
                                    i++;
                                }
                                // Steps over the item that ended the run of points, landing on the
                                // reference point. Example: points at indices 10 to 12 with the
                                // end at 13 put the reference at 14.
                                i++;
                                Point2d referencePoint = click[i].GetPoint2d();

                                // A rotation is read only when exactly one item follows the
                                // reference point. If that item is not numeric, the call gives
                                // nil, and with no item the rotation is 0.0.
                                if (click.Length == i+2)
                                {
                                    i++;
                                    if (click[i].TypeCode == (short)LispDataType.Double || click[i].TypeCode == (short)LispDataType.Int16)
                                    {
                                        double rotang = click[i].GetDouble();
                                        return Timber.Make(start, startEnd, end, endEnd, referencePoint, rotang, collection, elevations, GlobalTimber.Lay, GlobalTimber.Obj, GlobalTimber.Code, GlobalTimber.Art_nr);
                                    }
                                }
                                else
                                    return Timber.Make(start, startEnd, end, endEnd, referencePoint, 0.0, collection, elevations, GlobalTimber.Lay, GlobalTimber.Obj, GlobalTimber.Code, GlobalTimber.Art_nr);
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                args.Dispose();
            }


        }

        /// <summary>
        /// Trims a timber given as (id pick (points...)). Three or more points form a polyline trim
        /// that also uses the pick point. Exactly two points define a vertical cutting plane
        /// through their line, with the normal turned toward the pick point. The timber id is
        /// returned in a list.
        /// </summary>
        [LispFunction("T_Trim", "trimID")]
        public object Trim(ResultBuffer args)
        {
            DocumentLock doclock = GlobalTools.Lock();

            try
            {
                TypedValue[] click = args.AsArray();
                args.Dispose();

                // Six items is the smallest valid call: id, pick point, list start, two points and
                // list end.
                if (click.Length < 6)
                {
                    GlobalTools.Ed.WriteMessage("Špatný počet parametrů\n");
                    return null;
                }

                if (click[0].TypeCode == (short)LispDataType.ObjectId)
                {
                    if (click[1].TypeCode == (short)LispDataType.Point2d || click[1].TypeCode == (short)LispDataType.Point3d)
                    {
                        if (click[2].TypeCode == (short)LispDataType.ListBegin && click[click.Length - 1].TypeCode == (short)LispDataType.ListEnd)
                        {
                            Timber timb = Timber.GetTimber( (ObjectId)click[0].Value);
                            Point3d plsp = click[1].GetPoint3d();


                            Polyline pln = new Polyline();

                            // Points run from index 3 up to just before the closing ListEnd.
                            for (int i = 3; i < click.Length - 1; i++)
                            {
                                pln.AddVertexAt(i - 3, click[i].GetPoint2d(), 0, 0, 0);
                            }

                            if (pln.NumberOfVertices > 2)
                            {
                                timb.Trim(pln, plsp);
                            }
                            else{
                                Point3d p1 = pln.GetPoint3dAt(0);
                                Point3d p2 = pln.GetPoint3dAt(1);
                                // Raising p2 by 1000 in Z gives a third point straight above the
                                // line, so the plane through the three points is vertical.
                                Point3d p2plus = new Point3d(p2.X, p2.Y, p2.Z + 1000);

                                Point3d pp = plsp;

                                Plane pp0 = new Plane(p2,p1,p2plus);

                                // If the pick point lies on the negative side, the normal is
                                // reversed about p1, which lies on the same plane. The pick point
                                // then sits on the positive side.
                                if (pp0.GetSignedDistanceTo(pp) < 0)
                                    pp0 = new Plane(p1, pp0.Normal.Negate());


                                timb.Trim(pp0);
                            }   

                            pln.Dispose();

                            // TimberId is read after the trim, so the list carries the id the
                            // timber holds at that point.
                            ResultBuffer rb = new ResultBuffer();
                            rb.Add(new TypedValue((int)LispDataType.ObjectId, timb.TimberId));
                            return rb;
                        }
                    }
                }
                GlobalTools.Ed.WriteMessage("Špatné parametry\n");
                return null;
            }
            catch (Exception ex)
            {
                GlobalTools.Ed.WriteMessage("Chyba: " + ex.Message + "\n");
                return null;
            }
            finally
            {
                doclock.Dispose();
            }


        }

        /// <summary>
        /// Breaks a timber along a polyline given as (id (points...)), then returns the ids
        /// produced by Explode. Five items is the minimum, which allows two points.
        /// </summary>
        [LispFunction("T_Break", "breakID")]
        public object Break(ResultBuffer args)
        {
            FENDATIX.Wood.Global.Tools.Logger.WriteINFOIntoFile("Start break >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            DocumentLock doclock = GlobalTools.Lock();

            try
            {
                TypedValue[] click = args.AsArray();
                args.Dispose();

                if (click.Length < 5)
                {
                    GlobalTools.Ed.WriteMessage("Špatný počet parametrů\n");
                    return null;
                }

                if (click[0].TypeCode == (short)LispDataType.ObjectId)
                {
                    if (click[1].TypeCode == (short)LispDataType.ListBegin && click[click.Length - 1].TypeCode == (short)LispDataType.ListEnd)
                    {
                        Timber timb = Timber.GetTimber( (ObjectId)click[0].Value);

                        Polyline pln = new Polyline();
                        // Points run from index 2 up to just before the closing ListEnd.
                        for (int i = 2; i < click.Length - 1; i++)
                        {
                            pln.AddVertexAt(i - 2, click[i].GetPoint2d(), 0, 0, 0);
                        }
                        timb.Break(pln);
                        List<ObjectId> ids = new List<ObjectId>();

                        ids.AddRange(timb.Explode());

                        ResultBuffer rb = new ResultBuffer();


                        foreach (ObjectId id in ids)
                        {
                            rb.Add(new TypedValue((int)LispDataType.ObjectId, id));
                        }

                        pln.Dispose();

                        return rb;
                    }
                }
                GlobalTools.Ed.WriteMessage("Špatné parametry\n");
                return null;
            }
            catch (Exception ex)
            {
                GlobalTools.Ed.WriteMessage("Chyba: " + ex.Message + "\n");
                return null;
            }
            finally
            {
                doclock.Dispose();
            }
        }

        /// <summary>
        /// Stretches one or more timbers. The arguments are the ids (one id or a list), one
        /// orientation item, a list of 3D points, one skipped item and a final point. Every timber
        /// gets the same point collection and final point. The ids are returned in a list, or nil
        /// with a message on an exception.
        /// </summary>
        [LispFunction("T_Stretch", "stretchID")]
        public object Stretch(ResultBuffer args)
        {
            using (GlobalTools.Lock())
            {
                try
                {
                    TypedValue[] click = args.AsArray();

                    List<ObjectId> ids = new List<ObjectId>();

                    int i = 1;
                    // The first argument is one id or a list of ids. Index i is left on the
                    // item after the single id or after the list's closing end.
                    if (click[0].TypeCode == (short)LispDataType.ListBegin && click[1].TypeCode == (short)LispDataType.ObjectId)
                    {
                        while (click[i].TypeCode != (short)LispDataType.ListEnd)
                        {
                            ids.Add((ObjectId)click[i].Value);
                            i++;
                        }
                        i++;
                    }
                    else if (click[0].TypeCode == (short)LispDataType.ObjectId)
                    {
                        ids.Add((ObjectId)click[0].Value);
                    }

                    // The orientation item is stepped over without being read, and so is the
                    // list-start item after it, which is not checked.
                    i++;//Orientation

                    i++;//ListStart

                    Point3dCollection col = new Point3dCollection();

                    while (click[i].TypeCode != (short)LispDataType.ListEnd)
                    {
                        Point3d now = click[i].GetPoint3d();
                        col.Add(now);
                        i++;
                    }

                    // i is on the ListEnd of the point list, so the final point is two places
                    // further on. Example: id, orientation, list start, points at 3 to 5 and
                    // ListEnd at 6 put the point at index 8.
                    Point3d point = click[i + 2].GetPoint3d();

                    ResultBuffer buffer = new ResultBuffer();

                    foreach (ObjectId id in ids)
                    {
                        Timber timb = Timber.GetTimber( id);
                        // If the first argument was neither an id nor a list of ids, ids is empty
                        // and an empty buffer is returned.
                        timb.StretchNew(col, point);

                        buffer.Add(new TypedValue((int)LispDataType.ObjectId,timb.TimberId));
                    }

                    col.Dispose();
                  

                    return buffer;
                }
                catch (Exception ex)
                {
                    GlobalTools.Ed.WriteMessage("Chyba: " + ex.Message + "\n");
                }

            }

            return null;
        }

        /// <summary>
        /// Returns the angle between the up vector and a vector perpendicular to the d1-to-d2 axis,
        /// minus π/2. GetAngleTo gives 0 to π, so the result lies between −π/2 and π/2. There is no
        /// lock and no catch, so bad arguments throw to the caller.
        /// </summary>
        [LispFunction("GET_ROTANG","getrotangID")]
        public object GetRotang(ResultBuffer args)
        {
            TypedValue[] click = args.AsArray();

            Point3d d1 = click[0].GetPoint3d();
            Point3d d2 = click[1].GetPoint3d();
            Point3d up = click[2].GetPoint3d();
            Vector3d vec2 = new Vector3d(up.X, up.Y, up.Z);

            Plane plane = new Plane(d1, new Vector3d(d2.X - d1.X, d2.Y - d1.Y, d2.Z - d1.Z));

            return vec2.GetAngleTo(plane.Normal.GetPerpendicularVector()) - Math.PI / 2;
        }

        /// <summary>
        /// Updates data on a set of objects. The arguments are (app data (ids)), ((ids)) or a
        /// single id. Block references are updated through Timber.UpdateED. 3D solids and mass
        /// elements go through WPropertySet.UpdateAccessoryPropertyData in their own transaction.
        /// Objects of other classes are skipped.
        /// </summary>
        [LispFunction("UPDATE_ED", "updateedID")]
        public object UpdateED(ResultBuffer args)
        {
            using (GlobalTools.Lock())
            {
                try
                {
                    TypedValue[] click = args.AsArray();

                    List<ObjectId> ids = new List<ObjectId>();

                    string appName = "";
                    string data = "";

                    int i = 2;

                    // Only this first form sets appName and data. The other two forms pass empty
                    // strings to every update.
                    if (click[0].TypeCode == (short)LispDataType.Text && click[1].TypeCode == (short)LispDataType.Text && click[2].TypeCode == (short)LispDataType.ListBegin && click[3].TypeCode == (short)LispDataType.ObjectId)
                    {
                        i++;
                        appName = (string)click[0].Value;
                        data = (string)click[1].Value;

                        while (click[i].TypeCode != (short)LispDataType.ListEnd)
                        {
                            ids.Add((ObjectId)click[i].Value);
                            i++;
                        }
                    }
                    else if (click[0].TypeCode == (short)LispDataType.ListBegin && click[1].TypeCode == (short)LispDataType.ObjectId)
                    {
                        i = 1;

                        while (click[i].TypeCode != (short)LispDataType.ListEnd)
                        {
                            ids.Add((ObjectId)click[i].Value);
                            i++;
                        }
                    }
                    else if (click[0].TypeCode == (short)LispDataType.ObjectId)
                    {
                        ids.Add((ObjectId)click[0].Value);
                    }

                    i = 0;

                    foreach (ObjectId id in ids)
                    {
                        // Failures on a block reference are swallowed per id, so the remaining ids
                        // are still processed. An exception on a solid or mass element is not
                        // caught inside the loop, so it stops the whole loop and prints the error
                        // message.
                        if (id.ObjectClass.Name == "AcDbBlockReference")
                        {
                            try
                            {
                                Timber timb = Timber.GetTimber(id);

                                timb.UpdateED(appName, data);
                                i++;
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        else if (id.ObjectClass.Name == "AcDb3dSolid" || id.ObjectClass.Name == "AecDbMassElem")
                        {
                            using (Transaction trans = GlobalTools.NewTrans())
                            {
                                WPropertySet.UpdateAccessoryPropertyData((Entity)trans.GetObject(id,OpenMode.ForWrite), trans, appName);
                                trans.Commit();
                            }
                        }
                    }
                    ResultBuffer rb = new ResultBuffer();

                    // The result is nil on every path, so callers get no indication of how many
                    // objects were updated.
                    return null;
                }
                catch (Exception ex)
                {
                    GlobalTools.Ed.WriteMessage("Chyba: " + ex.Message + "\n");
                }

            }

            return null;
        }

        /// <summary>
        /// Calls RenameBTR on the timber when exactly one id is given. Any other argument count
        /// does nothing. The result is always nil.
        /// </summary>
        [LispFunction("RENAME_BTR", "renamebtrID")]
        public object RenameBTR(ResultBuffer args)
        {
            using (GlobalTools.Lock())
            {
                try
                {
                    TypedValue[] click = args.AsArray();
                    if (click.Length == 1)
                        Timber.GetTimber((ObjectId)click[0].Value).RenameBTR();
                }
                catch (Exception ex)
                {
                    GlobalTools.Ed.WriteMessage("Chyba: " + ex.Message + "\n");
                }

            }

            return null;
        }

        /// <summary>
        /// TimberCacheIsEnabled is static, so switching it affects every later Timber.GetTimber
        /// lookup in the session, whichever command makes it.
        /// </summary>
        [CommandMethod("TIMBERCACHE_ENABLE")]
        public void EnableTimberCache()
        {
            Timber.TimberCacheIsEnabled = true;
            GlobalTools.Ed.WriteMessage("\n" + string.Format("TimberCacheState is set to {0}", Timber.TimberCacheIsEnabled));
        }

        [CommandMethod("TIMBERCACHE_DISABLE")]
        public void DisableTimberCache()
        {
            Timber.TimberCacheIsEnabled = false;
            GlobalTools.Ed.WriteMessage("\n" + string.Format("TimberCacheState is set to {0}", Timber.TimberCacheIsEnabled));
        }

        /// <summary>
        /// Only prints the current value of the static cache flag and changes nothing.
        /// </summary>
        [CommandMethod("TIMBERCACHE_STATE")]
        public void TimberCacheState()
        {
            GlobalTools.Ed.WriteMessage("\n" + string.Format("TimberCacheState is set to {0}", Timber.TimberCacheIsEnabled));
        }
    }
}
