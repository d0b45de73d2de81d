/*
 * Builds an AutoLISP-typed ResultBuffer by appending TypedValue entries one call at a time. The
 * caller must pair list openings and closings in the order they should appear. Scalars, key/value
 * dotted pairs, keyed 3D points and keyed point lists all go into the one buffer the instance
 * holds, and GetBuffer returns that same buffer.
 */
namespace FENDATIX.WoodTimber.Tools
{
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.Runtime;


    public class ResultBufferBuilder
    {
        /// <summary>
        /// Created once per builder and never replaced, so every Add call appends to it, even after
        /// GetBuffer has been called.
        /// </summary>
        private ResultBuffer _buffer = new ResultBuffer();

        public void AddListBegin()
        {
            _buffer.Add(new TypedValue((int)LispDataType.ListBegin));
        }

        public void AddListEnd()
        {
            _buffer.Add(new TypedValue((int)LispDataType.ListEnd));
        }

        public void AddValue(int value)
        {
            // An int is written under the Int16 type code, not Int32.
            _buffer.Add(new TypedValue((int)LispDataType.Int16, value));
        }

        public void AddValue(double value)
        {
            _buffer.Add(new TypedValue((int)LispDataType.Double, value));
        }

        public void AddValue(string value)
        {
            _buffer.Add(new TypedValue((int)LispDataType.Text, value));
        }

        public void AddPairValue(string name, object value)
        {
            // Opens a list that a DottedPair marker closes instead of ListEnd, giving the shape
            // (name . value).
            _buffer.Add(new TypedValue((int)LispDataType.ListBegin));
            AddValue(name);
            // Only int, double and string values are written; any other type, or null, leaves just
            // the name between the opening and the DottedPair marker.
            if (value is int)
                AddValue((int)value);
            else if (value is double)
                AddValue((double)value);
            else if (value is string)
                AddValue((string)value);
            _buffer.Add(new TypedValue((int)LispDataType.DottedPair));
        }

        public void AddKey3dPoint(string name, Point3d value)
        {
            // Writes a four-item list (name x y z) of one Text entry and three Double entries, not
            // a single Point3d typed value.
            _buffer.Add(new TypedValue((int)LispDataType.ListBegin));
            AddValue(name);
            AddValue(value.X);
            AddValue(value.Y);
            AddValue(value.Z);
            _buffer.Add(new TypedValue((int)LispDataType.ListEnd));
        }

        public void AddKey3dPointList(string name, WPoint2dCollection value)
        {
            AddKey3dPointList(name, value.ToArray());
        }

        public void AddKey3dPointList(string name, Point2d[] value)
        {
            // Produces (name p1 p2 ...), where each 2D point becomes one Point3d entry with Z set
            // to 0; an empty array gives (name).
            _buffer.Add(new TypedValue((int)LispDataType.ListBegin));
            AddValue(name);
            foreach (Point2d point in value)
                _buffer.Add(new TypedValue((int)LispDataType.Point3d, new Point3d(point.X, point.Y, 0)));
            _buffer.Add(new TypedValue((int)LispDataType.ListEnd));
        }

        /// <summary>
        /// Returns the live buffer, not a copy, so later Add calls on this builder still change
        /// what the caller holds.
        /// </summary>
        public ResultBuffer GetBuffer()
        {
            return _buffer;
        }
    }
}
