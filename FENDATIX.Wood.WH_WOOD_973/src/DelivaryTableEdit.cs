/*
 * Shows the delivery parts in a grid bound to a DeliveryDataSet table. SetDialog fills that table
 * from deliveryData after base.SetDialog, then binds it. GetControls commits the grid and writes
 * the table back into the same deliveryData, which Data hands to the base dialog.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_973
{
    /// <summary>
    /// The delivery table dialog (Show973): the parts of the delivery list in a grid, whose copy
    /// counts can be edited; the list names the members of DeliveryData.
    /// </summary>
    public class DelivaryTableEdit : LispDialog
    {
        private readonly DeliveryData deliveryData = new DeliveryData();
        private readonly DeliveryDataSet deliveryDataSet = new DeliveryDataSet();
        private readonly DataGridView grid = new DataGridView { Width = 860, Height = 300, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowTemplate = { Height = 40 } };

        public DelivaryTableEdit()
        {
            Text = "Delivery";
            grid.AutoGenerateColumns = false;
            grid.Columns.Add(new DataGridViewImageColumn { DataPropertyName = "Picture", HeaderText = "Picture" });
            // Skip(1) passes over Picture, which the image column above already shows; each other
            // column becomes a text column whose header replaces underscores with spaces, e.g.
            // "Copies As Drawn", and which is read-only wherever its data column is.
            foreach (DataColumn column in deliveryDataSet.TableDelivery.Columns.Cast<DataColumn>().Skip(1))
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = column.ColumnName, Name = column.ColumnName, HeaderText = column.ColumnName.Replace('_', ' '), ReadOnly = column.ReadOnly });
            Body.Controls.Add(grid);
        }

        protected override object Data
        {
            get { return deliveryData; }
        }

        public override void SetDialog(Autodesk.AutoCAD.DatabaseServices.ResultBuffer args)
        {
            base.SetDialog(args);
            deliveryData.FillDeliveryDataSet(deliveryDataSet);
            grid.DataSource = deliveryDataSet.TableDelivery;
        }

        protected override void GetControls()
        {
            // EndEdit commits a count still being typed in a cell, so it reaches the table before
            // RefreshDataFromDataSet reads it.
            grid.EndEdit();
            deliveryData.RefreshDataFromDataSet(deliveryDataSet);
        }
    }
}
