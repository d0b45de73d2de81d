/*
 * Writes extended entity data in a self-describing layout. A fixed header (registered app name, an
 * EED_ver tag and real, a CTSTR_len tag and short) is followed by a control string encoding the
 * shape of a nested XList, then by its values flattened in order. PairValue and SimpleValue wrap
 * values as TypedValues whose DXF code comes from XDataCreator.ValueType. Constructing a creator
 * registers the app name, and Result assembles the buffer. XDataReader parses the same layout
 * back.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using FENDATIX.Wood.Global;

namespace FENDATIX.XData
{
    /// <summary>
    /// Holds a name and value as two typed values. Data emits them consecutively: name first, then
    /// value.
    /// </summary>
    public class PairValue
    {
        private TypedValue name;
        private TypedValue value; 

        public PairValue(string _name, object _value)
        {
            name = new TypedValue(XDataCreator.ValueType(_name), _name);
            value = new TypedValue(XDataCreator.ValueType(_value), _value);
        }

        public PairValue(int _name, object _value)
        {
            name = new TypedValue(XDataCreator.ValueType(_name), _name);
            value = new TypedValue(XDataCreator.ValueType(_value), _value);
        }

        public TypedValue[] Data
        {
            get { return new TypedValue[] { name, value }; }
        }

        public string Name
        {
            get { return name.Value.ToString(); }
        }

        /// <summary>
        /// Only names stored with the 16-bit integer code are accepted. A string name throws, so
        /// string-named pairs must be read through Name.
        /// </summary>
        public int IntName
        {
            get 
            {
                if (name.TypeCode == (int)DxfCode.ExtendedDataInteger16)
                    return (int)name.Value;
                else
                    throw new Exception("Can't return IntName. Use \"Name\" propertie.");
            }
        }

        public object Value
        {
            get { return value.Value; }
        }
    }

    public class SimpleValue
    {
        private TypedValue value;

        public SimpleValue(object _value)
        {
            // The DXF code is derived from the value's .NET type, so unsupported types throw here.
            this.value = new TypedValue(XDataCreator.ValueType(_value), _value);
        }

        public object Value
        {
            get { return value.Value; }
        }

        public TypedValue Data
        {
            get { return value; }
        }
    }

    public class XDataCreator
    {
        /// <summary>
        /// eed_ver is written as the header's version real. XDataReader rejects data whose version
        /// differs from its own eed_ver. ctstr_len is written just before the control string.
        /// </summary>
        private int eed_ver = 1;
        private int ctstr_len = 1;
        /// <summary>
        /// head collects the header entries. Result appends the control section and data to it.
        /// </summary>
        private List<TypedValue> head = new List<TypedValue>();
        private XList mainList = new XList();

        public XDataCreator(string _appName)
        {
            AddRegAppTableRecord(_appName);
            head.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, _appName));
            head.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "EED_ver"));
            head.Add(new TypedValue((int)DxfCode.ExtendedDataReal, eed_ver));
            head.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "CTSTR_len"));
        }

        /// <summary>
        /// The caller's list object itself becomes mainList, so later changes to it appear in
        /// Result.
        /// </summary>
        public XDataCreator(string _appName, XList list)
        {
            AddRegAppTableRecord(_appName);
            head.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, _appName));
            head.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "EED_ver"));
            head.Add(new TypedValue((int)DxfCode.ExtendedDataReal, eed_ver));
            head.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "CTSTR_len"));

            this.mainList = list;
        }

        /// <summary>
        /// The table is opened ForRead and upgraded only when the name is absent, so an existing
        /// registration is left untouched. The transaction is committed either way.
        /// </summary>
        public static void AddRegAppTableRecord(string regAppName)
        {
            using (Transaction tr = Globals.NewTrans())
            {
                RegAppTable rat = (RegAppTable)tr.GetObject(Globals.Db.RegAppTableId, OpenMode.ForRead);
                if (!rat.Has(regAppName))
                {
                    rat.UpgradeOpen();
                    RegAppTableRecord ratr = new RegAppTableRecord();
                    ratr.Name = regAppName;
                    rat.Add(ratr);
                    tr.AddNewlyCreatedDBObject(ratr, true);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// int and short both map to the 16-bit code, long to 32-bit, double to real, string to
        /// ASCII, and ObjectId to the LISP ObjectId code. Any other type, or null, throws.
        /// </summary>
        public static int ValueType(object value)
        {
            if (value is string)
                return (int)DxfCode.ExtendedDataAsciiString;
            else if (value is int || value is short)
                return (int)DxfCode.ExtendedDataInteger16;
            else if (value is long)
                return (int)DxfCode.ExtendedDataInteger32;
            else if (value is double)
                return (int)DxfCode.ExtendedDataReal;
            else if (value is ObjectId)
                return (int)Autodesk.AutoCAD.Runtime.LispDataType.ObjectId;
            else 
                throw new Exception("Unknown value type.");
        }

        /// <summary>
        /// Returns a fresh empty list that is not attached to mainList. The caller must add it
        /// somewhere to include it.
        /// </summary>
        public XList CreateNewList()
        {
            return new XList();
        }

        public XList Data
        {
            get { return mainList; }
        }

        /// <summary>
        /// Run-length encodes each level: a count plus X for a run of SimpleValues, a count plus P
        /// for a run of PairValues, and nested lists recursed inside parentheses. For S, S, P,
        /// list(S), P, the result is "(2X1P(1X)1P)". Any entry that is neither wrapper is cast to
        /// XList.
        /// </summary>
        private string GetControlString(XList list)
        {
            string str = "(";
            int n = 0;
            string prev = "";
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] is SimpleValue)
                {
                    if (prev.Equals("X"))
                        n++;
                    else
                    {
                        if (n != 0)
                            str += n.ToString() + prev;
                        prev = "X";
                        n = 1;
                    }
                }
                else if (list[i] is PairValue)
                {
                    if (prev.Equals("P"))
                        n++;
                    else
                    {
                        if (n != 0)
                            str += n.ToString() + prev;
                        prev = "P";
                        n = 1;
                    }
                }
                else
                {
                    if (n != 0)
                        str += n.ToString() + prev;
                    str += GetControlString((XList)list[i]);
                    prev = "";
                    n = 0;
                }
            }
            if (n != 0 && !prev.Equals(""))
                str += n.ToString() + prev;
                
            str += ")";
            return str;
        }

        /// <summary>
        /// Flattens values in the same order as the control string: one TypedValue per SimpleValue
        /// and two per PairValue. Nested lists are spliced in without markers, so the structure
        /// survives only in the control string.
        /// </summary>
        private List<TypedValue> GetData(XList list)
        {
            List<TypedValue> tmps = new List<TypedValue>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] is SimpleValue)
                    tmps.Add(((SimpleValue)list[i]).Data);
                else if (list[i] is PairValue)
                    tmps.AddRange(((PairValue)list[i]).Data);
                else
                    tmps.AddRange(GetData((XList)list[i]));
            }
            return tmps;
        }

        /// <summary>
        /// Completes the header with ctstr_len and the control string of mainList, then the
        /// flattened values. This gives the six header entries followed by data that XDataReader
        /// expects.
        /// </summary>
        public ResultBuffer Result()
        {
            head.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, ctstr_len));
            head.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, GetControlString(mainList)));
            List<TypedValue> tmps = GetData(mainList);
            head.AddRange(tmps);
            return new ResultBuffer(head.ToArray());
        }
    }
}
