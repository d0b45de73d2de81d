/*
 * Defines a typed DataSet with a single table, TableDelivery. Its first column holds the part's
 * picture, followed by five read-only text columns and two integer copy counts. The two overrides
 * make the table build TableDeliveryRow objects, so the indexer and the row casts hold.
 */
using System;
using System.Data;
using System.Drawing;

namespace FENDATIX.Wood.WH_WOOD_973
{
    /// <summary>
    /// The delivery table that the dialog shows: one row per part, with its picture and the two
    /// copy counts that can be edited.
    /// </summary>
    public class DeliveryDataSet : DataSet
    {
        public DeliveryDataSet()
        {
            TableDelivery = new TableDeliveryDataTable();
            Tables.Add(TableDelivery);
        }

        public TableDeliveryDataTable TableDelivery { get; }

        public class TableDeliveryDataTable : DataTable
        {
            public TableDeliveryDataTable() : base("TableDelivery")
            {
                Columns.Add("Picture", typeof(Image));
                // ReadOnly here is also copied onto the grid's columns, which leaves only the two
                // copy counts editable.
                foreach (string name in new[] { "Name", "Type", "Sheet", "Date", "Status" })
                    Columns.Add(name, typeof(string)).ReadOnly = true;
                Columns.Add("Copies_As_Drawn", typeof(int));
                Columns.Add("Copies_As_Mirrored", typeof(int));
            }

            public TableDeliveryRow this[int index] => (TableDeliveryRow)Rows[index];

            public TableDeliveryRow AddTableDeliveryRow(string name, string type, string sheet, string date, string status, short copiesAsDrawn, short copiesAsMirrored, Image picture)
            {
                var row = (TableDeliveryRow)NewRow();
                // The array follows the column order of the constructor, picture first, although
                // the parameter list takes the picture last; the short counts go into the int
                // columns.
                row.ItemArray = new object[] { picture, name, type, sheet, date, status, copiesAsDrawn, copiesAsMirrored };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// GetRowType and NewRowFromBuilder together make NewRow return TableDeliveryRow;
            /// without them the casts at 276 and 280 would throw InvalidCastException.
            /// </summary>
            protected override Type GetRowType() => typeof(TableDeliveryRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new TableDeliveryRow(builder);
        }

        public class TableDeliveryRow : DataRow
        {
            internal TableDeliveryRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The getters cast straight to int, so a count left as DBNull throws
            /// InvalidCastException when read.
            /// </summary>
            public int Copies_As_Drawn { get => (int)this["Copies_As_Drawn"]; set => this["Copies_As_Drawn"] = value; }
            public int Copies_As_Mirrored { get => (int)this["Copies_As_Mirrored"]; set => this["Copies_As_Mirrored"] = value; }
        }
    }
}
