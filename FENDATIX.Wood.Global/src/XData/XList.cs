/*
 * An untyped ArrayList that holds SimpleValue, PairValue and nested XList entries, plus other
 * objects added directly, with helpers for adding entries and finding pair values by name. Lookups
 * scan direct entries in order and return the first match or null. FindPairValue(string) also
 * recognises a direct child list whose first element is the name string.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace FENDATIX.XData
{
    public class XList : ArrayList
    {
        public XList()
            : base() { }

        /// <summary>
        /// Copies the entries of list into a new XList. The entries themselves are shared, not
        /// duplicated.
        /// </summary>
        public XList(XList list)
            : base(list) { }

        public void AddPairValue(string name, object value)
        {
            Add(new PairValue(name, value));
        }

        public void AddPairValue(int name, object value)
        {
            Add(new PairValue(name, value));
        }

        public void AddPairValue(PairValue value)
        {
            Add(value);
        }

        public void AddSimpleValue(object value)
        {
            Add(new SimpleValue(value));
        }

        public void AddXDataList(XList list)
        {
            Add(list);
        }

        public object this[string name]
        {
            // Delegates to FindPairValue, so an unknown name yields null.
            get { return FindPairValue(name); }
        }

        /// <summary>
        /// Find value by name of type string
        /// </summary>
        public string GetStrValue(string name)
        {
            // A missing name gives null, since a null cast to string stays null.
            return (string)FindPairValue(name);
        }

        /// <summary>
        /// Find value by name of type int
        /// </summary>
        public short GetIntValue(string name)
        {
            // The value is unboxed as short. A missing name, or a value stored as a boxed int,
            // throws.
            return (short)FindPairValue(name);
        }

        /// <summary>
        /// Find value by name of type double
        /// </summary>
        public double GetRealValue(string name)
        {
            // The value is unboxed as double, so a missing name or a non-double value throws.
            return (double)FindPairValue(name);
        }

        public object FindPairValue(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] is PairValue) 
                {
                    if (((PairValue)this[i]).Name.Equals(name))
                        return ((PairValue)this[i]).Value;
                }
                else if (this[i] is XList)
                {
                    XList xlist = (XList)this[i];
                    // A child list tagged by a leading string is returned as a copy without the
                    // tag. For a child ("Beams", a, b), searching "Beams" gives (a, b). An empty
                    // child list makes xlist[0] throw.
                    if (xlist[0] is String && (string)xlist[0] == name)
                    {
                        XList tmp1 = (XList)xlist.Clone();
                        tmp1.RemoveAt(0);
                        return tmp1;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Find value by name of type int
        /// </summary>
        public object FindPairValue(int name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // IntName throws for string-named pairs, so the scan throws if it reaches one
                // before a match.
                if (this[i] is PairValue && ((PairValue)this[i]).IntName == name)
                    return ((PairValue)this[i]).Value;
            }
            return null;
        }

        /// <summary>
        /// Returns the PairValue object itself and checks only direct PairValue entries, not child
        /// lists.
        /// </summary>
        public PairValue Find(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] is PairValue && ((PairValue)this[i]).Name.Equals(name))
                    return (PairValue)this[i];
            }
            return null;
        }

        public override object Clone()
        {
            // The base clone's entries are copied into a new XList so the result keeps the XList
            // type. Entries are shared, not copied.
            XList ret = new XList();
            ArrayList tmp = (ArrayList)base.Clone();
            ret.AddRange(tmp);
            return ret;
        }
    }
}
