/*
 * Holds one block reference's attributes as parallel arrays indexed by slot: name, value,
 * attribute ObjectId and the modified and copied flags. Slots are filled by position and later
 * changed by name or by position. Any change also raises the list-level IsModified flag, which
 * nothing here clears.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
namespace FENDATIX.Wood.MultiPlot
{
    public class AttributeList
    {
        public String BlockName { get; set; }
        public ObjectId OID { get; set; }
        public Boolean IsModified { get; set; }
        public String[] AttributeName { get; set; }
		public String[] AttributeValue { get; set; }
		public ObjectId[] AttributeOID { get; set; }
        public Boolean[] IsModifiedAttribute { get; set; }
        public Boolean[] IsCopiedAttribute { get; set; }
		public int Count { get; set; }
        /// <summary>
        /// Every value starts as the placeholder "-" and every name as null. A slot that
        /// SetAttribute never fills therefore keeps a null name.
        /// </summary>
        public AttributeList(int att_count)
        {
            this.AttributeName = new String[att_count];
            this.AttributeValue = new String[att_count];
			this.AttributeOID = new ObjectId[att_count];
            this.IsModifiedAttribute = new Boolean[att_count];
            this.IsCopiedAttribute = new Boolean[att_count];
			this.Count = att_count;
            for (int i = 0; i < this.Count; i++){this.AttributeValue[i] = "-"; this.IsModifiedAttribute[i] = false;}
		}
		public void SetAttribute(int index, String att_name, String att_value, ObjectId oid)
		{
			this.AttributeName[index] = att_name;
			this.AttributeValue[index] = att_value;
            this.AttributeOID[index] = oid;
		}

        /// <summary>
        /// Takes the first slot with this name. The name must already be stored, because a missing
        /// one gives IndexOf -1 and the array write throws.
        /// </summary>
        public void SetAttribute(String att_name, String att_value)
        {
            int index = this.AttributeName.ToList().IndexOf(att_name);
            this.AttributeValue[index] = att_value;
        }

        /// <summary>
        /// Uses the same lookup rule as the name-based SetAttribute. It also marks the slot and the
        /// whole list as modified and records whether the value was copied.
        /// </summary>
        public void ModifyAttribute(String att_name, String att_value, Boolean copy_val)
        {
            int index = this.AttributeName.ToList().IndexOf(att_name);
            this.AttributeValue[index] = att_value;
            this.IsModifiedAttribute[index] = true;
            this.IsCopiedAttribute[index] = copy_val;
            this.IsModified = true;
        }
        /// <summary>
        /// Skips slots whose name is still null, so an unfilled slot is never marked modified. An
        /// index outside 0..Count-1 still throws.
        /// </summary>
        public void ModifyAttribute(int index, String att_value, Boolean copy_val)
        {
            if (this.AttributeName[index] != null)
            {
                
                this.AttributeValue[index] = att_value;
                this.IsModifiedAttribute[index] = true;
                this.IsCopiedAttribute[index] = copy_val;
                this.IsModified = true;
            }
        }
    } 
}
