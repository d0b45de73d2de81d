// Stand-in for the CAD host's Autodesk.AutoCAD.DatabaseServices API (the host cannot be had
// here): typed values and result buffers. A ResultBuffer stores each value in the type its
// code stands for, as the host's native buffer does.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DxfCode
    {
        Operator = -4,
        Start = 0,
        BlockName = 2,
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001,
        ExtendedDataControlString = 1002,
        ExtendedDataLayerName = 1003,
        ExtendedDataBinaryChunk = 1004,
        ExtendedDataHandle = 1005,
        ExtendedDataXCoordinate = 1010,
        ExtendedDataReal = 1040,
        ExtendedDataDist = 1041,
        ExtendedDataScale = 1042,
        ExtendedDataInteger16 = 1070,
        ExtendedDataInteger32 = 1071
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode) : this(typeCode, null) { }

        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }

        public override string ToString() { return "(" + TypeCode + "," + Value + ")"; }
    }

    public class ResultBuffer : IEnumerable, IDisposable
    {
        private readonly List<TypedValue> values = new List<TypedValue>();

        public ResultBuffer() { }

        public ResultBuffer(params TypedValue[] values)
        {
            foreach (TypedValue v in values) Add(v);
        }

        public void Add(TypedValue value)
        {
            values.Add(new TypedValue(value.TypeCode, Coerce(value.TypeCode, value.Value)));
        }

        public TypedValue[] AsArray() { return values.ToArray(); }

        public ResultBufferEnumerator GetEnumerator() { return new ResultBufferEnumerator(values.ToArray()); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Where the host would hand a native buffer: a handle that leads back to this buffer
        /// (see Interop.cs), freed with Dispose.
        /// </summary>
        public IntPtr UnmanagedObject
        {
            get
            {
                Interop.Register();
                if (!handle.IsAllocated) handle = System.Runtime.InteropServices.GCHandle.Alloc(this);
                return System.Runtime.InteropServices.GCHandle.ToIntPtr(handle);
            }
        }

        private System.Runtime.InteropServices.GCHandle handle;

        /// <summary>
        /// This only frees the handle taken by UnmanagedObject. In the host, Dispose also releases
        /// the native result buffer list.
        /// </summary>
        public void Dispose()
        {
            if (handle.IsAllocated) handle.Free();
        }

        /// <summary>The type a code stands for: DXF group ranges and the Lisp codes.</summary>
        internal static Type ValueTypeOf(int code)
        {
            switch (code)
            {
                case (int)LispDataType.Double:
                case (int)LispDataType.Angle:
                case (int)LispDataType.Orientation: return typeof(double);
                case (int)LispDataType.Int16:
                case (int)LispDataType.DxfCode: return typeof(short);
                case (int)LispDataType.Int32: return typeof(int);
                case (int)LispDataType.Text: return typeof(string);
                case (int)LispDataType.Point3d: return typeof(Point3d);
                case (int)LispDataType.Point2d: return typeof(Point2d);
            }
            if ((code >= 0 && code <= 9) || (code >= 100 && code <= 102) || (code >= 300 && code <= 309)
                || (code >= 1000 && code <= 1003) || code == 1005) return typeof(string);
            if ((code >= 10 && code <= 39) || (code >= 1010 && code <= 1039)) return typeof(Point3d);
            if ((code >= 40 && code <= 59) || (code >= 140 && code <= 149) || (code >= 1040 && code <= 1042)) return typeof(double);
            if ((code >= 60 && code <= 79) || (code >= 170 && code <= 179) || (code >= 270 && code <= 289) || code == 1070) return typeof(short);
            if ((code >= 90 && code <= 99) || code == 1071) return typeof(int);
            return null;
        }

        internal static object Coerce(int code, object value)
        {
            if (code == (int)LispDataType.T_atom) return true;
            if (code == (int)LispDataType.Text && value == null) return "";
            Type t = ValueTypeOf(code);
            if (value == null || t == null || t.IsInstanceOfType(value)) return value;
            if (t == typeof(short) && value is IConvertible) return unchecked((short)Convert.ToInt64(value));
            if (t == typeof(int) && value is IConvertible) return unchecked((int)Convert.ToInt64(value));
            if (t == typeof(double) && value is IConvertible) return Convert.ToDouble(value);
            if (t == typeof(string)) return value.ToString();
            if (t == typeof(Point3d) && value is Point2d p) return new Point3d(p.X, p.Y, 0);
            return value;
        }
    }
}
