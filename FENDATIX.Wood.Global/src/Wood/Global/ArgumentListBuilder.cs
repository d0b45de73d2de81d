/*
 * Turns AutoCAD LISP argument data, a flat TypedValue sequence with ListBegin, ListEnd and
 * DottedPair markers, into a nested XList tree. Scalars become plain entries, sublists become
 * child XLists and dotted pairs become PairValue entries. Build walks the top level and hands each
 * ListBegin to the recursive ParseList. ParseList reports the index of the marker it stopped on,
 * so the caller's loop resumes just after it.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using FENDATIX.XData;
using FENDATIX.Wood.Global;
using System.Linq;

namespace FENDATIX.Wood.Global
{
    public static class ArgumentListBuilder
    {
        /// <summary>
        /// Build argument list
        /// </summary>
        /// <param name="data">TypedValue array</param>
        /// <returns>returns argument list</returns>
        public static XList Build(TypedValue[] data)
        {
            // l is also ParseList's out parameter. After a sublist, l points at its closing marker
            // and the loop increment steps past it. For example, ListBegin, a, b, ListEnd, c gives
            // l = 3, then 4, producing a child XList of a and b followed by c.
            int l = 0;
            XList arglist = new XList();

            for (l = 0; l < data.Length; l++)
            {
                if (data[l].TypeCode == (int)LispDataType.ListBegin)
                    arglist.Add(ParseList(data, l, out l));
                else
                    arglist.Add(WTypedValues.GetValue(data[l]));
            }

            return arglist;
        }

        /// <summary>
        /// Build argument list
        /// </summary>
        /// <param name="buf">ResultBuffer</param>
        /// <returns>returns argument list</returns>
        public static XList Build(ResultBuffer buf)
        {
            // The ResultBuffer overload flattens the buffer and parses the array the same way.
            return ArgumentListBuilder.Build(buf.AsArray());
        }

        /// <summary>
        /// Check argument list
        /// </summary>
        /// <param name="arglist">Argument list</param>
        /// <param name="reqparams">Required params</param>
        /// <param name="optparams">Optinal params</param>
        /// <param name="resbuff">ResultBuffer</param>
        /// <returns>True if validation</returns>
        public static bool Validate(XList arglist, string[] reqparams, string[] optparams, out ResultBuffer resbuff)
        {
            resbuff = new ResultBuffer();

            if (arglist.Count >= reqparams.Length && arglist.Count <= (reqparams.Length + optparams.Length))
            {
                for (int i = 0; i < reqparams.Length; i++)
                {
                    
                }
            }
            return false;
        }

        /// <summary>
        /// On entry, index points at the ListBegin marker. On exit, resindex holds the position of
        /// the ListEnd or DottedPair that ended this level.
        /// </summary>
        private static XList ParseList(TypedValue[] data, int index, out int resindex)
        {
            XList tmplist = new XList();

            // пропуск 5016
            index++;

            for (; data[index].TypeCode != (int)LispDataType.ListEnd && data[index].TypeCode != (int)LispDataType.DottedPair; index++)
            {
                if (data[index].TypeCode == (int)LispDataType.ListBegin)
                {
                    // A ListBegin followed by a key, a value and a DottedPair is read as a dotted
                    // pair, with the key's text as the PairValue name. For ListBegin, "W", 2.5,
                    // DottedPair, index moves 3 onto the DottedPair, and the loop increment skips
                    // it.
                    if (index + 3 <= data.Length && data[index + 3].TypeCode == (int)LispDataType.DottedPair)
                    {
                        tmplist.AddPairValue(data[index + 1].Value.ToString(), WTypedValues.GetValue(data[index + 2]));
                        index += 3;
                    }
                    else
                        tmplist.Add(ParseList(data, index, out index));
                }
                else
                    tmplist.Add(WTypedValues.GetValue(data[index]));
            }
            resindex = index;
            return tmplist;
        }
    }
}
