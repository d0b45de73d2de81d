/*
 * Converts AutoCAD TypedValue entries exchanged with Lisp into .NET values, choosing by each
 * entry's Lisp type code. GetValue unboxes each supported code to its own type. Each Get method
 * coerces a related set of codes into one target type and throws when the code does not fit. Each
 * Is method reports, without throwing, whether the matching Get accepts that code.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using Autodesk.AutoCAD.Geometry;
using LispDataType = Autodesk.AutoCAD.Runtime.LispDataType;

namespace FENDATIX.Wood.Global
{
    public static class WTypedValues
    {
        public static object GetValue(TypedValue value)
        {
            // The casts unbox the stored object, so each case relies on the value matching its
            // code. Nil and T_atom map to false and true without reading Value.
            switch (value.TypeCode)
            {
                case (Int16) LispDataType.Double: return (double)(value.Value);
                case (Int16) LispDataType.Point2d: return (Point2d)(value.Value);
                case (Int16) LispDataType.Int16: return (short)(value.Value);
                case (Int16) LispDataType.Text: return (string)(value.Value);
                case (Int16) LispDataType.ObjectId: return (ObjectId)(value.Value);
                case (Int16) LispDataType.Point3d: return (Point3d)(value.Value);
                case (Int16) LispDataType.Nil: return false;
                case (Int16) LispDataType.T_atom: return true;
                // Any other code throws.
                default: throw new Exception("Cannot parse value");
            }
        }
        public static double GetDouble(TypedValue value)
        {
            switch (value.TypeCode)
            {
                case (Int16)LispDataType.Double: return (double)(value.Value);
                // A Lisp integer arrives as a short and is widened to double, so 7 becomes 7.0.
                case (Int16)LispDataType.Int16: return (short)(value.Value);
            }
            throw new Exception("Value isn't number");
        }
        public static bool IsDouble(TypedValue value)
        {
            switch (value.TypeCode)
            {
                case (Int16)LispDataType.Double: return true ;
                case (Int16)LispDataType.Int16: return true;
            }
            return false;
        }
        public static bool GetBoolean(TypedValue value)
        {
            switch (value.TypeCode)
            {
                // Only the Lisp nil and T atoms count as booleans; a number such as 0 throws
                // rather than reading as false.
                case (Int16)LispDataType.Nil: return false;
                case (Int16)LispDataType.T_atom: return true;
            }
            throw new Exception("Value isn't boolean");
        }
        public static bool IsBoolean(TypedValue value)
        {
            switch (value.TypeCode)
            {
                case (Int16)LispDataType.Nil: return true;
                case (Int16)LispDataType.T_atom: return true;
            }
            return false;
        }
        public static Point2d GetPoint2d(TypedValue value)
        {
            switch (value.TypeCode)
            {
                case (Int16)LispDataType.Point2d: return (Point2d)(value.Value);
                // A single number is treated as a point on the X axis, so 5 becomes (5, 0).
                case (Int16)LispDataType.Int16: return new Point2d((short)(value.Value),0);
                case (Int16)LispDataType.Double: return new Point2d((double)(value.Value), 0);
                case (Int16)LispDataType.Point3d:
                    {
                        // A 3D point loses its Z coordinate: (1, 2, 3) becomes (1, 2).
                        Point3d p = (Point3d)(value.Value);
                        return new Point2d(p.X, p.Y);
                    }
            }
            throw new Exception("Value isn't point");
        }
        public static Point3d GetPoint3d(TypedValue value)
        {
            switch (value.TypeCode)
            {
                case (Int16)LispDataType.Point2d: 
                    {
                        // A 2D point or a single number gets zero for the missing coordinates, so
                        // (1, 2) becomes (1, 2, 0) and 4.5 becomes (4.5, 0, 0).
                        Point2d p = (Point2d)(value.Value);
                        return new Point3d(p.X, p.Y,0);
                            }
                case (Int16)LispDataType.Point3d: return (Point3d)(value.Value);
                case (Int16)LispDataType.Int16: return new Point3d((short)(value.Value), 0,0);
                case (Int16)LispDataType.Double: return new Point3d((double)(value.Value), 0,0);

            }
            throw new Exception("Value isn't point");
        }
        public static bool IsPoint3d(TypedValue value)
        {
            switch (value.TypeCode)
            {
                // Accepts the same four codes that GetPoint3d converts, so a plain number counts
                // as a point.
                case (Int16)LispDataType.Point2d: return true ;
                case (Int16)LispDataType.Point3d: return true;
                case (Int16)LispDataType.Int16: return true;
                case (Int16)LispDataType.Double: return true;

            }
            return false; 
        }
        public static bool IsPoint2d(TypedValue value)
        {
            switch (value.TypeCode)
            {
                // Accepts the same four codes as IsPoint3d because GetPoint2d accepts them too,
                // dropping Z from a 3D point.
                case (Int16)LispDataType.Point2d: return true;
                case (Int16)LispDataType.Point3d: return true;
                case (Int16)LispDataType.Int16: return true;
                case (Int16)LispDataType.Double: return true;

            }
            return false;
        }
    }
}
