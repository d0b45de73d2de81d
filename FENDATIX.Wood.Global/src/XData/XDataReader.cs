/*
 * Parses a ResultBuffer written in the XDataCreator layout back into a nested XList. The
 * constructors load eagerly. LoadHeader verifies the six header entries and stores the control
 * string. Load then walks that string, using each count and letter to consume entries from the
 * value array. The fields i (position in the control string) and akt (position in the array) are
 * cursors shared across recursive Load calls, so LoadData sets both before parsing. Any header
 * mismatch throws.
 */
using System;
using System.Collections;
using Autodesk.AutoCAD.DatabaseServices;

namespace FENDATIX.XData
{
	public class XDataReader
	{
        private ResultBuffer buff;
        private string ctstr="";
        private int eed_ver = 1;
        /// <summary>
        /// offset is the index of the app-name entry that starts the header being read.
        /// </summary>
        private int offset = 0;
        /// <summary>
        /// akt advances through the value array across all Load calls.
        /// </summary>
        private int akt = 0;
        /// <summary>
        /// i advances through the control string across all Load calls. Its position when a nested
        /// call returns is where the caller continues.
        /// </summary>
        private int i = 0;
        private string appName;
        private int ctstr_len;
        private XList dat;

        /// <summary>
        /// This overload locates the header of the named app anywhere in the buffer, so it works
        /// when the buffer holds data of several apps.
        /// </summary>
        public XDataReader(ResultBuffer buf, string findName)
        {
            try
            {
                buff = buf;
                LoadData(findName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This overload expects the header to start at index 0.
        /// </summary>
        public XDataReader(ResultBuffer buf)
        {
            try
            {
                buff = buf;
                LoadData();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Load
        private void LoadData(string findName)
		{
            try
            {
                TypedValue[] vals = buff.AsArray();
                LoadHeader(vals, findName);

                // Data begins six entries after the app-name entry. For example, an app name at
                // offset 4 puts the first value at 10.
                akt = offset + 6;
                i = 0;
                // The control string starts with "(", so Load returns one element, the outer
                // XList. For "(2X1P)" that list holds two SimpleValues and one PairValue.
                dat = (XList)(Load(ctstr, vals))[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
		}

        private void LoadData()
        {
            try
            {
                TypedValue[] vals = buff.AsArray();
                LoadHeader(vals);

                // The header sits at index 0, so data starts right after its six entries.
                akt = 6; 
                i = 0;
                dat = (XList)(Load(ctstr, vals))[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Digits accumulate into nc, so counts can have several digits. X takes n entries as
        /// SimpleValues, and P takes n pairs, that is 2n entries. "(" recurses into a new XList,
        /// and ")" returns what this level collected. After a recursive return, i is on the ")",
        /// and the loop increment moves past it.
        /// </summary>
        private object[] Load(string con, TypedValue[] vals)
        {
            try
            {
                ArrayList tmp = new ArrayList();
                string nc = "";
                for (; i < con.Length; i++)
                {
                    if (ctstr[i] == '0' || ctstr[i] == '1' || ctstr[i] == '2' || ctstr[i] == '3' || ctstr[i] == '4' || ctstr[i] == '5' || ctstr[i] == '6' || ctstr[i] == '7' || ctstr[i] == '8' || ctstr[i] == '9')
                        nc += ctstr[i];
                    else if (ctstr[i] == 'X')
                    {
                        int n = int.Parse(nc);
                        int n1 = akt;
                        for (; akt < n1 + n; akt++)
                            tmp.Add(new SimpleValue(vals[akt].Value));
                        nc = "";
                    }
                    else if (ctstr[i] == 'P')
                    {
                        int n = int.Parse(nc);
                        int n1 = akt;
                        for (; akt < n1 + n * 2; akt += 2)
                        {
                            // The name entry's code decides the pair kind: ASCII text gives a
                            // string-named pair, and any other code is converted to an int name.
                            if (vals[akt].TypeCode == (int)DxfCode.ExtendedDataAsciiString)
                                tmp.Add(new PairValue(vals[akt].Value.ToString(), vals[akt + 1].Value));
                            else
                                tmp.Add(new PairValue(Convert.ToInt32(vals[akt].Value), vals[akt + 1].Value));
                        }
                        nc = "";
                    }
                    else if (ctstr[i] == '(')
                    {
                        XList tmp1 = new XList();
                        i++;
                        tmp1.AddRange(Load(con, vals));
                        tmp.Add(tmp1);
                    }
                    else if (ctstr[i] == ')')
                        return tmp.ToArray();
                }
                return tmp.ToArray();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Header operation
        /// <summary>
        /// The scan stops at the first entry whose text equals findName. If none matches, offset
        /// ends at vals.Length, and indexing vals[offset] below throws.
        /// </summary>
        private void LoadHeader(TypedValue[] vals, string findName)
        {
            offset = 0;
            while (offset < vals.Length)
            {
                if (vals[0].TypeCode == (int)DxfCode.ExtendedDataRegAppName
                    && vals[offset].Value.ToString() == findName)
                    break;
                offset++;
            }

            // Each case checks one header slot relative to offset, in order, throwing on the first
            // mismatch.
            for (int i = 0; i < 6; i++)
            {
                switch (i)
                {
                    case 0:
                        if (vals[offset].TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                            appName = vals[offset].Value.ToString();
                        else
                            throw new Exception("Wrong AppName value.");
                        break;
                    case 1:
                        if (vals[offset+1].TypeCode != (int)DxfCode.ExtendedDataAsciiString
                            || !vals[offset+1].Value.Equals("EED_ver"))
                            throw new Exception("Wrong header.");
                        break;
                    case 2:
                        if (vals[offset+2].TypeCode != (int)DxfCode.ExtendedDataReal
                            || (double)vals[offset+2].Value != eed_ver)
                            throw new Exception("Wrong EED version.");
                        break;
                    case 3:
                        if (vals[offset+3].TypeCode != (int)DxfCode.ExtendedDataAsciiString
                            || !vals[offset+3].Value.Equals("CTSTR_len"))
                            throw new Exception("Wrong header.");
                        break;
                    case 4:
                        if (vals[offset+4].TypeCode == (int)DxfCode.ExtendedDataInteger16)
                            ctstr_len = (short)vals[offset+4].Value;
                        else
                            throw new Exception("Wrong CTSTR len value.");
                        break;
                    case 5:
                        if (vals[offset+5].TypeCode == (int)DxfCode.ExtendedDataAsciiString)
                            ctstr = vals[offset+5].Value.ToString();
                        else
                            throw new Exception("Wrong CTSTR value.");
                        break;
                }
            }
        }

        /// <summary>
        /// Performs the same six checks as the named overload, anchored at index 0.
        /// </summary>
        private void LoadHeader(TypedValue[] vals)
        {
            for (int i = 0; i < 6; i++)
            {
                switch (i)
                {
                    case 0:
                        if (vals[0].TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                            appName = vals[0].Value.ToString();
                        else
                            throw new Exception("Wrong AppName value.");
                        break;
                    case 1:
                        if (vals[1].TypeCode != (int)DxfCode.ExtendedDataAsciiString
                            || !vals[1].Value.Equals("EED_ver"))
                            throw new Exception("Wrong header.");
                        break;
                    case 2:
                        if (vals[2].TypeCode != (int)DxfCode.ExtendedDataReal
                            || (double)vals[2].Value != eed_ver)
                            throw new Exception("Wrong EED version.");
                        break;
                    case 3:
                        if (vals[3].TypeCode != (int)DxfCode.ExtendedDataAsciiString
                            || !vals[3].Value.Equals("CTSTR_len"))
                            throw new Exception("Wrong header.");
                        break;
                    case 4:
                        if (vals[4].TypeCode == (int)DxfCode.ExtendedDataInteger16)
                            ctstr_len = (short)vals[4].Value;
                        else
                            throw new Exception("Wrong CTSTR len value.");
                        break;
                    case 5:
                        if (vals[5].TypeCode == (int)DxfCode.ExtendedDataAsciiString)
                            ctstr = vals[5].Value.ToString();
                        else
                            throw new Exception("Wrong CTSTR value.");
                        break;
                }
            }
        }
        #endregion

        public XList Data
        {
            get { return dat; }
            // The setter replaces the parsed tree held by this reader.
            set { dat = value; }
        }

        public int CTSTR_len
        {
            get { return ctstr_len; }
        }

        public string AppName 
        {
            get { return appName; }
        }
	}
}
