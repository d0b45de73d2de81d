/*
 * Extension helpers that read numbers and points from AutoCAD TypedValue items by switching on
 * their LispDataType code. Each Get method accepts more types than its name suggests: it widens
 * shorts and turns scalars and 2D points into points. Each Is method returns true for the same
 * codes as its matching Get, so callers can test a value before reading it.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LispDataType = Autodesk.AutoCAD.Runtime.LispDataType;

namespace FENDATIX.WoodTimber.Tools
{
	public static class WTypedValues
	{

		/// <summary>
		/// An Int16 is unboxed as short and then widened, because casting a boxed short straight to
		/// double would throw. Any other code throws a plain Exception.
		/// </summary>
		public static double GetDouble(this TypedValue value)
		{
			switch (value.TypeCode)
			{
				case (short)LispDataType.Double:
					return (double)value.Value;
				case (short)LispDataType.Int16:
					return (short)value.Value;
				default:
					throw new Exception("Value isn't number");
			}
		}
		public static bool IsDouble(this TypedValue value)
		{
			switch (value.TypeCode)
			{
				case (short)LispDataType.Double:
					return true;
				case (short)LispDataType.Int16:
					return true;
			}
			return false;
		}
		/// <summary>
		/// A 3D point loses its Z. A scalar becomes (x, 0), so Int16 5 gives (5, 0).
		/// </summary>
		public static Point2d GetPoint2d(this TypedValue value)
		{
			switch (value.TypeCode)
			{
				case (short)LispDataType.Point2d:
					return (Point2d)value.Value;
				case (short)LispDataType.Point3d:
					var p = (Point3d)value.Value;
					return new Point2d(p.X, p.Y);
				case (short)LispDataType.Int16:
					return new Point2d((short)value.Value, 0);
				case (short)LispDataType.Double:
					return new Point2d((double)value.Value, 0);
				default:
					throw new Exception("Value isn't point");
			}
		}

		/// <summary>
		/// A 2D point gets Z = 0, and Double 2.5 becomes (2.5, 0, 0).
		/// </summary>
		public static Point3d GetPoint3d(this TypedValue value)
		{
			switch (value.TypeCode)
			{
				case (short)LispDataType.Point2d:
					var p = (Point2d)value.Value;
					return new Point3d(p.X, p.Y, 0);
				case (short)LispDataType.Point3d:
					return (Point3d)value.Value;
				case (short)LispDataType.Int16:
					return new Point3d((short)value.Value, 0, 0);
				case (short)LispDataType.Double:
					return new Point3d((double)value.Value, 0, 0);
				default:
					throw new Exception("Value isn't point");
			}
		}

		/// <summary>
		/// A true result means that both GetPoint3d and GetPoint2d can read the value without
		/// throwing.
		/// </summary>
		public static bool IsPoint3d(this TypedValue value)
		{
			switch (value.TypeCode)
			{
				case (short)LispDataType.Point2d:
					return true;
				case (short)LispDataType.Point3d:
					return true;
				case (short)LispDataType.Int16:
					return true;
				case (short)LispDataType.Double:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Not declared as an extension, so it is called as WTypedValues.IsPoint2d(v). It reuses
		/// IsPoint3d because both point getters accept the same codes.
		/// </summary>
		public static bool IsPoint2d(TypedValue value) => IsPoint3d(value);
	}


}
