/*
 * Keeps a timber's geometry and its local coordinate system in step, and derives data from that
 * geometry. MoveP1Z shifts a solid so it sits on Z = 0 and is centred on X and Y, and moves the
 * block reference the other way to make up for it. Conversion helpers go between the local system
 * and the world through ReferenceMatrix, BlockMatrix, P1, Direction and Rotangle.
 * GetRegionForExtend and CreatePlineFromRegion take a full-footprint cross-section from a solid
 * and turn it into a closed outline. CalcEnds, AddHole and the Make overloads build the ends, the
 * hole list and new timbers from the shapes and the global defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using FENDATIX.WoodTimber.Tools;
using FendaTix.AutoCAD.Tools;
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using Wood = FENDATIX.Wood;

namespace FENDATIX.WoodTimber
{
	public partial class Timber
	{
		private static void MoveP1Z(BlockReference br, Solid3d solid)
		{
			// Step one: if the lowest Z is not 0, lower the solid by that amount and move the
			// reference by the same value along its normal to offset it.
			if (!PointsTools.IsSameValue(solid.Bounds.Value.MinPoint.Z, 0))
			{
				double val = solid.Bounds.Value.MinPoint.Z;
				solid.TransformBy(Matrix3d.Displacement(new Vector3d(0, 0, -val)));
				Vector3d normal = br.Normal;
				br.TransformBy(Matrix3d.Displacement(normal.MultiplyBy(val)));
			}

			// The bounds are read after the Z shift, so the X and Y spans below match the lowered
			// solid.
			Extents3d ext = solid.Bounds.Value;

			// Max plus min is twice the midpoint, so half of it re-centres the solid. For example,
			// Y from -10 to 30 gives len 20, and a shift of -10 gives -20 to 20.
			double len = ext.MaxPoint.Y + ext.MinPoint.Y;
			if (!PointsTools.IsSameValue(len, 0))
			{
				Vector3d disp = new Vector3d(0, -len / 2, 0);
				solid.TransformBy(Matrix3d.Displacement(disp));

				disp = new Vector3d(0, len / 2, 0);
				// The opposite offset is turned into the block's orientation before it is applied
				// to the reference.
				disp = disp.TransformBy(br.BlockTransform);
				br.TransformBy(Matrix3d.Displacement(disp));
			}

			double wid = ext.MaxPoint.X + ext.MinPoint.X;
			if (!PointsTools.IsSameValue(wid, 0))
			{
				Vector3d disp = new Vector3d(-wid / 2, 0, 0);
				solid.TransformBy(Matrix3d.Displacement(disp));

				disp = new Vector3d(wid / 2, 0, 0);
				disp = disp.TransformBy(br.BlockTransform);
				br.TransformBy(Matrix3d.Displacement(disp));
			}
		}

		public Entity ConvertToUCS(Entity ent)
		{
			Entity entc = (Entity)ent.Clone();
			try
			{
				// If the transform throws, the error is logged and the clone is returned without
				// the transform.
				entc.TransformBy(ReferenceMatrix.Inverse());
			}
			catch (System.Exception e)
			{
				FENDATIX.Wood.Global.Tools.Logger.WriteErrorIntoFile("Timber.ConvertToUCS", e.Message, ent.GetType().ToString(), e.StackTrace);
			}
			return entc;
		}

		public Entity3d ConvertToUCS(Entity3d ent)
		{
			Entity3d entc = (Entity3d)ent.Clone();
			// Unlike the Entity overload, an exception here is not caught.
			entc.TransformBy(ReferenceMatrix.Inverse());
			return entc;
		}

		public Entity3d ConvertToWCS(Entity3d ent)
		{
			Entity3d entc = (Entity3d)ent.Clone();
			entc.TransformBy(
				Matrix3d.Rotation(Rotangle, Vector3d.ZAxis, Point3d.Origin));
			// After the rotation by Rotangle, this alignment exchanges the X and Z coordinates: a
			// point (1,2,3) becomes (3,2,1).
			entc.TransformBy(Matrix3d.AlignCoordinateSystem(new Point3d(0,0,0), 
				Vector3d.ZAxis, Vector3d.YAxis, Vector3d.XAxis, 
				new Point3d(0, 0, 0), Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis));
			return entc;
		}

		public Entity ConvertToWCS(Entity ent)
		{
			Entity entc = (Entity)ent.Clone();
			entc.TransformBy(BlockMatrix);
			return entc;
		}

		private Region GetRegionForExtend(Solid3d solid, bool negativeExt)
		{
			Region result = null;

			Stack<IDisposable> sdisp = new Stack<IDisposable>();

			try
			{
				// The solid's XY bounds; a section counts as the full footprint only if its own
				// bounds match these four values.
				double maxX = solid.Bounds.Value.MaxPoint.X;
				double maxY = solid.Bounds.Value.MaxPoint.Y;
				double minX = solid.Bounds.Value.MinPoint.X;
				double minY = solid.Bounds.Value.MinPoint.Y;

				double ext = 0;
				Region prevReg = null;

				List<double> zList = new List<double>();

				DBObjectCollection coll1 = new DBObjectCollection();
				sdisp.Push(coll1);
				// The solid is assumed to explode into regions; any other entity fails the cast,
				// the outer catch makes the result null, and the finally block still disposes
				// everything on the stack.
				solid.Explode(coll1);

				foreach (Entity ent1 in coll1)
				{
					Region reg1 = (Region)ent1;
					sdisp.Push(reg1);
					DBObjectCollection coll2 = new DBObjectCollection();
					sdisp.Push(coll2);
					reg1.Explode(coll2);
					foreach (Entity ent2 in coll2)
					{
						sdisp.Push(ent2);

						if (ent2 is Line)
						{
							Line line = (Line)ent2;

							// zList keeps each Z from being sectioned more than once; a Z is
							// recorded only after its section succeeds.
							if (!zList.Contains(line.StartPoint.Z))
							{
								try
								{
									double x = line.StartPoint.X;
									double y = line.StartPoint.Y;
									double z = line.StartPoint.Z;

									double dz;
									// A Z within 0.001 of the bottom or top face is moved 0.1
									// inward, so the plane cuts through the solid instead of lying
									// on that face.
									if (Math.Abs(z - solid.Bounds.Value.MinPoint.Z) < 0.001)
										dz = line.StartPoint.Z + 0.1;
									else if (Math.Abs(z - solid.Bounds.Value.MaxPoint.Z) < 0.001)
										dz = line.StartPoint.Z - 0.1;
									else dz = line.StartPoint.Z;

									Point3d pt3d = new Point3d(x, y, dz);

									// If GetSection throws InvalidOperationException, the catch
									// below ignores it and the Z stays unrecorded, so the same Z
									// can be tried again from a later line.
									var reg = solid.GetSection (new Plane(pt3d, Vector3d.ZAxis));
									sdisp.Push(reg);

									if (reg.Bounds.Value.MaxPoint.X.IsEqual(maxX))
										if (reg.Bounds.Value.MaxPoint.Y.IsEqual(maxY))
											if (reg.Bounds.Value.MinPoint.X.IsEqual(minX))
												if (reg.Bounds.Value.MinPoint.Y.IsEqual(minY))
												{
													// ext starts at 0, so with negativeExt only Z values
													// below 0 change it, and otherwise only values above
													// 0 do.
													if (negativeExt)
													{
														if (ext > line.StartPoint.Z)
															ext = line.StartPoint.Z;
													}
													else
													{
														if (ext < line.StartPoint.Z)
															ext = line.StartPoint.Z;
													}

													if (prevReg != null)
														prevReg.Dispose();

													// Only this clone is kept off the disposal stack, so
													// it outlives the finally block and the caller owns
													// the returned region.
													prevReg = (Region)reg.Clone();
												}

									zList.Add(line.StartPoint.Z);
								}
								catch (System.InvalidOperationException)
								{
								}
							}

							// Same steps as above, for the line's end point.
							if (!zList.Contains(line.EndPoint.Z))
							{
								try
								{
									double x = line.EndPoint.X;
									double y = line.EndPoint.Y;
									double z = line.EndPoint.Z;

									double dz;
									if (Math.Abs(z - solid.Bounds.Value.MinPoint.Z) < 0.001)
										dz = line.EndPoint.Z + 0.1;
									else if (Math.Abs(z - solid.Bounds.Value.MaxPoint.Z) < 0.001)
										dz = line.EndPoint.Z - 0.1;
									else dz = line.EndPoint.Z;

									Point3d pt3d = new Point3d(x, y, dz);

									var reg = solid.GetSection (new Plane(pt3d, Vector3d.ZAxis));
									sdisp.Push(reg);

									if (reg.Bounds.Value.MaxPoint.X.IsEqual(maxX))
										if (reg.Bounds.Value.MaxPoint.Y.IsEqual(maxY))
											if (reg.Bounds.Value.MinPoint.X.IsEqual(minX))
												if (reg.Bounds.Value.MinPoint.Y.IsEqual(minY))
												{
													if (negativeExt)
													{
														if (ext > line.EndPoint.Z)
															ext = line.EndPoint.Z;
													}
													else
													{
														if (ext < line.EndPoint.Z)
															ext = line.EndPoint.Z;
													}

													if (prevReg != null)
														prevReg.Dispose();

													prevReg = (Region)reg.Clone();
												}

									zList.Add(line.EndPoint.Z);
								}
								catch (System.InvalidOperationException)
								{
								}
							}
						}
					}
					ent1.Dispose();
				}

				// This is the last full-footprint section found in the order of the explode, or
				// null if none matched.
				result = prevReg;
			}
			catch (System.Exception)
			{
				result = null;
			}
			finally
			{
				FendaTix.AutoCAD.Tools.GlobalTools.DisposeDBObjects(sdisp);
			}

			return result;
		}

		private Polyline CreatePlineFromRegion(Region r)
		{
			Polyline pline = new Polyline();
			DBObjectCollection coll1 = new DBObjectCollection();
			// The region's edges are assumed to come out as lines, each one starting where the one
			// before it ends.
			r.Explode(coll1);
			Line l = (Line)coll1[0];
			// The first vertex is the start of the first edge, and each loop pass adds an edge's
			// end point. Four chained edges give five vertices, the last one on top of the first.
			pline.AddVertexAt(pline.NumberOfVertices, new Point2d(l.StartPoint.X, l.StartPoint.Y), 0, 0, 0);
			for (int i = 0; i < coll1.Count; i++)
			{
				try
				{
					Line l1 = (Line)coll1[i];
					pline.AddVertexAt(pline.NumberOfVertices, new Point2d(l1.EndPoint.X, l1.EndPoint.Y), 0, 0, 0);
					l1.Dispose();
				}
				catch
				{
					// An item that is not a Line fails the cast, adds no vertex and is only
					// disposed.
					coll1[i].Dispose();
				}
			}
			l.Dispose();
			coll1.Dispose();

			pline.Closed = true;
			return pline;
		}

		// Convert a WCS point to UCS
		private Point3d WCSPointToUCS(Point3d wcspoint)
		{
			Vector3d npt;
			Point3d setupPt = this.P1;
			// The point is taken relative to P1, then turned by minus the angle from the X axis to
			// Direction, so Direction lies along +X. With Direction along Y and the point at
			// P1+(0,5,0), the result is (5,0,0).
			Vector3d ptvect = setupPt.GetVectorTo(wcspoint);
			// Rotate about the Z axis
			npt = (ptvect.RotateBy(-Vector3d.XAxis.GetAngleTo(this.Direction, Vector3d.ZAxis), Vector3d.ZAxis));
			return new Point3d(npt.X, npt.Y, npt.Z);
		}

		//==========================================================
		//Converts Point3d from WCS to ECS coordinate system.
		//==========================================================
		private Point3d ConvertPoint3dToECS(Point3d pt)
		{
			// Point and vector conversions use BlockMatrix: the inverse to go into the block's
			// system, the matrix itself to come back.
			return pt.TransformBy(this.BlockMatrix.Inverse());
		}

		// Convert a WCS point from ECS
		private Point3d ConvertPoint3dFromECS(Point3d pt)
		{
			return pt.TransformBy(this.BlockMatrix);
		}

		//==========================================================
		//Converts Vector3d from WCS to ECS coordinate system.
		//ECS is a relative coordinate system used in various 
		//entities.
		//==========================================================
		private Vector3d ConvertVector3dToECS(Vector3d vec)
		{
			return vec.TransformBy(this.BlockMatrix.Inverse());
		}

		// Convert a WCS vector from ECS
		private Vector3d ConvertVector3dFromECS(Vector3d vec)
		{
			return vec.TransformBy(this.BlockMatrix);
		}

		public void CalcEnds(bool opt_rot)
		{
			//create WPoint2dColection for calculation of longest ends
			WPoint2dCollection ucs_top, ucs_side;
			this.GetTopShapeAndSideShape(out ucs_top, out ucs_side);
			// Both outlines pass through IgnoreLinePoints before the ends are calculated.
			ucs_top.IgnoreLinePoints();
			ucs_side.IgnoreLinePoints();

			// Each call replaces Ends with a new TEnds instead of updating the old one.
			Ends = new TEnds();
			Ends.CalcEnds(H, B, Angle, Rotangle, ucs_top, ucs_side, opt_rot, Holes);
		}

		public void AddHole(WPoint2dCollection shp, THole.THoleRefSide rs)
		{
			THole holenew = new THole();
			// The id is the next number after the current hole count; a duplicate is never added,
			// so it leaves no gap.
			holenew.hid = this.Holes.Count + 1;
			holenew.side = rs;

			if (shp.Count == 4)
			{
				if (shp.bulges.Count == 4)
				{
					//rectangular hole or circle
					if (shp.IsRectangular() && 
						CompareTools.IsSameValue(shp.bulges[0], Math.PI / 2) && 
						CompareTools.IsSameValue(shp.bulges[1], Math.PI / 2) && 
						CompareTools.IsSameValue(shp.bulges[2], Math.PI / 2) && 
						CompareTools.IsSameValue(shp.bulges[3], Math.PI / 2))
					{
						holenew.type = THole.THoleType.Round;

						THoleParam thhp = new THoleParam();
						// For a round hole the centre X is the midpoint of points 0 and 2, the
						// centre Y is the midpoint of points 1 and 3, and the radius is half the X
						// span. Points (0,5),(5,10),(10,5),(5,0) give centre (5,5) and radius 5.
						thhp.X = (shp[0].X + shp[2].X) / 2;
						thhp.Y = (shp[1].Y + shp[3].Y) / 2;
						thhp.radius = Math.Abs(shp[2].X - shp[0].X) / 2;
						thhp.order = 1;

						holenew.thparams.Add(thhp);
					}
				}
				else
				{
					//rectangular hole
					if (shp.IsRectangular())
					{
						// A rectangle whose first edge is parallel to an axis is a Rectangle; a
						// turned one is stored as a Polygon.
						Vector2d difVec = new Vector2d(shp[1].X - shp[0].X, shp[1].Y - shp[0].Y);
						if (CompareTools.IsSameValue(difVec.X, 0) || CompareTools.IsSameValue(difVec.Y, 0))
							holenew.type = THole.THoleType.Rectangle;
						else holenew.type = THole.THoleType.Polygon;
					}
					else
						holenew.type = THole.THoleType.Polygon;
				}
			}
			else
			{
				//polygon
				holenew.type = THole.THoleType.Polygon;
			}

			// Every point is appended with order 1 to n. For a round hole this comes after the
			// centre entry, so it has five parameters and two of them have order 1.
			if (holenew.type != THole.THoleType.None)
			{
				int i = 1;
				foreach(Point2d pt in shp)
				{
					THoleParam thhp = new THoleParam();
					thhp.X = pt.X;
					thhp.Y = pt.Y;
					thhp.order = i;
					i++;
					holenew.thparams.Add(thhp);
				}
			}

			bool existHole = false;
			foreach(THole tholder in this.Holes)
			{
				// A hole is a duplicate when side, type and parameter count match and every
				// parameter matches X, Y and radius at the same index.
				if (tholder.side == holenew.side && 
					tholder.type == holenew.type && 
					tholder.thparams.Count == holenew.thparams.Count)
				{
					bool sameParams = true;
					for (int i = 0; i < holenew.thparams.Count; i++)
					{
						if (!(CompareTools.IsSameValue(tholder.thparams[i].X, holenew.thparams[i].X) && 
							CompareTools.IsSameValue(tholder.thparams[i].Y, holenew.thparams[i].Y) && 
							CompareTools.IsSameValue(tholder.thparams[i].radius, holenew.thparams[i].radius)))
						{
							sameParams = false;
						}
					}
					if (sameParams)
						existHole = true;
				}
			}

			if (!existHole)
				this.Holes.Add(holenew);
		}

		public event EventHandler ModifyEnded;

		void Timber_ModifyEnded(object sender, EventArgs e)
		{
			// The cached entry for this timber is removed before LoadTimberData runs, so the data
			// it loaded earlier is dropped.
			if (Cache.ContainsKey(this.TimberId))
				Cache.Remove(this.TimberId);
			LoadTimberData();
		}

		public static ObjectId Make(Point3d p1, int ext1, Point3d p2, int ext2,  Point2d axis)
		{
			// With no rotation angle given, the rotation is 0.
			return Make(p1, ext1, p2, ext2, axis, 0);
		}

		public static ObjectId Make(Point3d p1, int ext1, Point3d p2, int ext2,  Point2d axis, double rotang)
		{
			
			// Width, height, Lay, Obj, Code and Art_nr are taken from the current GlobalTimber
			// values.
			return Make(p1, ext1, p2, ext2, axis, rotang, GlobalTimber.B, GlobalTimber.H, GlobalTimber.Lay, GlobalTimber.Obj, GlobalTimber.Code, GlobalTimber.Art_nr);
		}
	}
}
