using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using FENDATIX.Wood.Global;
using FENDATIX.WoodTimber;

namespace FENDATIX.Wood.TWS3DBIM_LIB
{
	/// <summary>
	/// The horizontal sections of a wall: where a section is cut (a section line) and what the cut
	/// shows (the outlines of the wall's timbers at the cut height), drawn into the current space.
	/// </summary>
	public class WallSections
	{
		private static ObjectId Add(Transaction tr, Entity entity)
		{
			var space = (BlockTableRecord)tr.GetObject(Globals.Db.CurrentSpaceId, OpenMode.ForWrite);
			entity.SetDatabaseDefaults();
			ObjectId id = space.AppendEntity(entity);
			tr.AddNewlyCreatedDBObject(entity, true);
			return id;
		}

		/// <summary>
		/// The section line across the wall from low to high, at the cut height; with a view it
		/// also shows the direction looked in, a tick at each end to the left of low to high, a
		/// tenth of the line long. Gives the section line.
		/// </summary>
		public object DrawSectionLine(Point3d low, Point3d high, double cut_z, bool has_cam)
		{
			var from = new Point3d(low.X, low.Y, cut_z);
			var to = new Point3d(high.X, high.Y, cut_z);
			using (Transaction tr = Globals.NewTrans())
			{
				ObjectId id = Add(tr, new Line(from, to));
				if (has_cam)
				{
					Vector3d look = (to - from).CrossProduct(Vector3d.ZAxis).Negate() / 10;
					Add(tr, new Line(from, from + look));
					Add(tr, new Line(to, to + look));
				}
				tr.Commit();
				return id;
			}
		}

		/// <summary>
		/// Cuts the timbers with the horizontal plane cut_z above the horizontal line (or above 0
		/// without one) and draws each cut outline, moved so that the crosshair's centre (or the
		/// origin without one) lands on secPoint. A cut outside the wall's height (0 to totalH)
		/// draws nothing, and so does a timber the plane misses.
		/// </summary>
		public void GenerateWallSections(ObjectIdCollection timbers, ObjectId crosshair, ObjectId horLine, Point3d secPoint, double cut_z, double totalH)
		{
			if (cut_z < 0 || cut_z > totalH)
				return;
			using (Transaction tr = Globals.NewTrans())
			{
				double level = horLine.IsNull ? 0 : ((Curve)tr.GetObject(horLine, OpenMode.ForRead)).StartPoint.Z;
				Point3d origin = Point3d.Origin;
				if (!crosshair.IsNull)
				{
					Extents3d ext = ((Entity)tr.GetObject(crosshair, OpenMode.ForRead)).GeometricExtents;
					origin = ext.MinPoint + (ext.MaxPoint - ext.MinPoint) / 2;
				}
				Matrix3d move = Matrix3d.Displacement(secPoint - origin);
				var plane = new Plane(new Point3d(0, 0, level + cut_z), Vector3d.ZAxis);
				foreach (ObjectId id in timbers)
				{
					if (!Timber.IsTimber(id))
						continue;
					try
					{
						using (Solid3d solid = Timber.GetTimber(id).GetTimberWCSSolid())
						using (Region section = solid.GetSection(plane))
						{
							var outline = new DBObjectCollection();
							section.Explode(outline);
							foreach (Entity edge in outline)
							{
								edge.TransformBy(move);
								Add(tr, edge);
							}
						}
					}
					catch (Exception)
					{
					}
				}
				tr.Commit();
			}
		}
	}
}
