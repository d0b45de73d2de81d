// Stand-in for the CAD host program (the host cannot be had here): reads Lisp input and prints
// typed values in Lisp form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace AcadStandIn
{
    public static class Reader
    {
        public class Symbol
        {
            public Symbol(string name) { Name = name; }
            public string Name { get; }
        }

        public class Quote
        {
            public Quote(object value) { Value = value; }
            public object Value { get; }
        }

        /// <summary>One datum: a list, a quoted datum, a string, a number or a symbol.</summary>
        public static object Read(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
            if (pos >= text.Length) throw new System.Exception("malformed list on input");
            char c = text[pos];
            if (c == '\'') { pos++; return new Quote(Read(text, ref pos)); }
            if (c == '(')
            {
                pos++;
                var list = new List<object>();
                while (true)
                {
                    while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
                    if (pos >= text.Length) throw new System.Exception("malformed list on input");
                    if (text[pos] == ')') { pos++; return list; }
                    list.Add(Read(text, ref pos));
                }
            }
            if (c == '"')
            {
                var sb = new StringBuilder();
                for (pos++; pos < text.Length && text[pos] != '"'; pos++)
                {
                    if (text[pos] == '\\' && pos + 1 < text.Length) pos++;
                    sb.Append(text[pos]);
                }
                pos++;
                return sb.ToString();
            }
            int start = pos;
            while (pos < text.Length && !char.IsWhiteSpace(text[pos]) && text[pos] != '(' && text[pos] != ')') pos++;
            string word = text.Substring(start, pos - start);
            if (long.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
            if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            return new Symbol(word);
        }
    }

    public static class Printer
    {
        /// <summary>The index of the end of the list or pair that opens at start.</summary>
        public static int End(TypedValue[] values, int start)
        {
            int level = 0;
            for (int i = start; i < values.Length; i++)
            {
                if (values[i].TypeCode == (short)LispDataType.ListBegin) level++;
                else if (values[i].TypeCode == (short)LispDataType.ListEnd || values[i].TypeCode == (short)LispDataType.DottedPair) level--;
                if (level == 0) return i;
            }
            return values.Length - 1;
        }

        public static string Print(TypedValue[] values)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0) sb.Append(' ');
                sb.Append(Atom(values, ref i));
            }
            return sb.ToString();
        }

        private static string Number(double d) { return d.ToString("0.0###########", CultureInfo.InvariantCulture); }

        private static string Atom(TypedValue[] values, ref int i)
        {
            TypedValue v = values[i];
            switch ((LispDataType)v.TypeCode)
            {
                case LispDataType.ListBegin:
                    int end = End(values, i);
                    var items = new List<string>();
                    for (int j = i + 1; j < end; j++) items.Add(Atom(values, ref j));
                    bool dotted = values[end].TypeCode == (short)LispDataType.DottedPair;
                    i = end;
                    return "(" + (dotted && items.Count == 2 ? items[0] + " . " + items[1] : string.Join(" ", items)) + ")";
                case LispDataType.Nil: return "nil";
                case LispDataType.T_atom: return "T";
                case LispDataType.Text: return "\"" + ((string)v.Value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                case LispDataType.Double:
                case LispDataType.Angle:
                case LispDataType.Orientation: return Number(Convert.ToDouble(v.Value));
                case LispDataType.Int16:
                case LispDataType.Int32: return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
                case LispDataType.Point3d: { var p = (Point3d)v.Value; return "(" + Number(p.X) + " " + Number(p.Y) + " " + Number(p.Z) + ")"; }
                case LispDataType.Point2d: { var p = (Point2d)v.Value; return "(" + Number(p.X) + " " + Number(p.Y) + ")"; }
                case LispDataType.ObjectId: return "<Entity name: " + ((ObjectId)v.Value).Handle + ">";
                case LispDataType.SelectionSet: return "<Selection set: " + ((SelectionSet)v.Value).Count + ">";
            }
            return Convert.ToString(v.Value, CultureInfo.InvariantCulture);
        }
    }
}
