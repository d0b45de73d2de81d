/*
 * Groups block references by block name, each name mapping to a list of their ObjectIds without
 * duplicates. Selection sets feed the groups through read-only transactions on GlobalTools.Db.
 * SortByBALDNR later reorders each group by the text of its BLADNUMMER attribute, which getBaldNr
 * looks up. A removal that empties a group also drops its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using FendaTix.AutoCAD.Tools;

namespace FENDATIX.Wood.MultiPlot
{
    public class BlockCollection : Dictionary<String, List<ObjectId>>
    {


        public BlockCollection()
        {
        }
        public void Add(String BlockName, ObjectId ObjId) {
            if (this.ContainsKey(BlockName))
            {
                if (!this[BlockName].Contains(ObjId))
                {
                    this[BlockName].Add(ObjId);
                }
            }
            else
            {
                // With a List argument this resolves to the base Dictionary.Add, which creates the
                // group before its first id is appended.
                Add(BlockName, new List<ObjectId>());
                this[BlockName].Add(ObjId);
            }
        }
        public void Remove(String BlockName, ObjectId ObjId) {
            if (this.ContainsKey(BlockName))
            {
                if (this[BlockName].Contains(ObjId))
                {
                    this[BlockName].Remove(ObjId);
                    if (this[BlockName].Count == 0)
                    {
                        this.Remove(BlockName);
                    }
                }
            }
            else
            {
                this.Remove(BlockName);
            }
        }
        /// <summary>
        /// Sums the group sizes. Add skips ids a group already holds, so each id is counted once
        /// per block name.
        /// </summary>
        public int TotalCount()
        {
            int count = 0;
            foreach (String key in this.Keys)
            {
                count += this[key].Count();
            }
            return count;
        }
        /// <summary>
        /// Each selected object is cast straight to BlockReference, so the selection must hold only
        /// block references. Ids are grouped under the reference's block name, and re-adding an id
        /// a group already holds has no effect.
        /// </summary>
        public void AddBySSet(SelectionSet ss)
        {
            using (Transaction tr = GlobalTools.Db.TransactionManager.StartTransaction())
            {
                foreach (SelectedObject ob in ss)
                {
                    BlockReference br = (BlockReference)tr.GetObject(ob.ObjectId, OpenMode.ForRead);
                    if (br != null)
                    {
                        Add(br.Name, ob.ObjectId);
                    }
                }
                tr.Commit();
            }
        }
        public void FillBySSet(SelectionSet ss)
        {
            using (Transaction tr = GlobalTools.Db.TransactionManager.StartTransaction())
            {
                foreach (SelectedObject ob in ss)
                {
                    BlockReference br = (BlockReference)tr.GetObject(ob.ObjectId, OpenMode.ForRead);
                    if (br != null)
                    {
                        this.Add(br.Name, ob.ObjectId);
                    }
                }
                tr.Commit();
            }
        }
        /// <summary>
        /// Reverses AddBySSet. Each id leaves its group, and a group emptied this way loses its
        /// key.
        /// </summary>
        public void RemoveBySSet(SelectionSet ss)
        {
            using (Transaction tr = GlobalTools.Db.TransactionManager.StartTransaction())
            {
                foreach (SelectedObject ob in ss)
                {
                    BlockReference br = (BlockReference)tr.GetObject(ob.ObjectId, OpenMode.ForRead);
                    if (br != null)
                    {
                        this.Remove(br.Name, ob.ObjectId);
                    }
                }
                tr.Commit();
            }
        }
        /// <summary>
        /// For each group, every handle (as hex text) is mapped to its BLADNUMMER value, and the
        /// pairs are ordered by that value as strings, not numbers. Values "9", "10", "2" come out
        /// as "10", "2", "9", and references without the attribute get "" and come first. Because
        /// orderby is stable, ties keep the handle-key order of the SortedDictionary.
        /// </summary>
        public void SortByBALDNR()
        {
            using (Transaction tr = GlobalTools.Db.TransactionManager.StartTransaction())
            {
                foreach (KeyValuePair<String, List<ObjectId>> kvp in this)
                {
                    SortedDictionary<String, String> sorted_list = new SortedDictionary<String, String>();
                    foreach (ObjectId oid in kvp.Value)
                    {
                        BlockReference br = (BlockReference)tr.GetObject(oid, OpenMode.ForRead);
                        String handle = br.Handle.ToString();
                        String baldnr = this.getBaldNr(tr, br);

                        // Keyed by handle, which is unique per object, so this Add meets no
                        // duplicate key.
                        sorted_list.Add(handle, baldnr);
                    }
                    var result = from pair in sorted_list
                                 orderby pair.Value
                                 select pair;

                    // Clearing comes only after the inner loop over this list has finished. The
                    // list is rebuilt in place, so the dictionary itself is not changed during the
                    // outer enumeration.
                    kvp.Value.Clear();
                    foreach (KeyValuePair<String, String> kvp_sl in result)
                    {
                        ObjectId oid;
                        // Parses the hex handle text back into a Handle and then into an ObjectId
                        // of the same database.
                        GlobalTools.Db.TryGetObjectId(new Handle(Convert.ToInt64(kvp_sl.Key, 16)), out oid);
                        kvp.Value.Add(oid);
                    }
                }
                tr.Commit();
            }
        }
        private String getBaldNr(Transaction tr, BlockReference br)
        {
            if (br.AttributeCollection.Count > 0)
            {
                foreach (ObjectId attrId in br.AttributeCollection)
                {
                    AttributeReference attr_ref = (AttributeReference)tr.GetObject(attrId, OpenMode.ForRead);
                    // The tag comparison ignores case, and the first matching attribute wins.
                    if (attr_ref.Tag.Equals("BLADNUMMER", StringComparison.CurrentCultureIgnoreCase))
                        return attr_ref.TextString;
                }
            }
            return "";
        }

    }
}
