using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.PlottingServices;
using FendaTix.AutoCAD.Tools;

namespace FENDATIX.Wood.MultiPlot
{
    /// <summary>
    /// Interaction logic for frmSort.xaml
    /// </summary>
    public partial class frmSort : Window
    {
        
        #region variables

        /// <summary>
        /// ReadBlocks runs on this worker's thread. The progress and completion handlers are raised
        /// back on the UI thread, which is why only they touch pgbProgress and lstAttributes.
        /// </summary>
        private BackgroundWorker backgroundWorker = new BackgroundWorker();
        public ObservableCollection<AttributeList> lvitems;
        /// <summary>
        /// Union of attribute tags over all selected blocks, in first-seen order. A tag's index
        /// here is both its grid column and its slot in every AttributeList.
        /// </summary>
        List<string> attnameslist;

        public int DialogRes;
        #endregion

        #region Constructor
        public frmSort()
        {
            this.InitializeComponent();
            // Insert code required on object creation below this point.
            this.BlockCol = new BlockCollection();
            lvitems = new ObservableCollection<AttributeList>();
            attnameslist = new List<string>();
            
            // set the background worker
            backgroundWorker.WorkerReportsProgress = true;
            // Assign the event handlers for the background worker
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
            backgroundWorker.DoWork += new DoWorkEventHandler(DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
        }

        public BlockCollection BlockCol { get; set; }
        #endregion

        #region eventhandlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region reading data from drawing
        /// <summary>
        /// Read the BlockCollection and add the valid blocks to the listview
        /// </summary>
        private void ReadBlocks()
        {
            // Two passes over the same blocks. The first collects every tag so each AttributeList
            // can be sized to the full column count before any value is placed. Without it, an
            // early block would have no slot for a tag found later.
            using (Transaction tr = GlobalTools.Db.TransactionManager.StartTransaction())
            {
                foreach (KeyValuePair<string, List<ObjectId>> item1 in BlockCol)
                {
                    int aantal = 0;
                    // Report the percentage progress as zero. This will reset the 
                    // progress dialog and ensure it displays correctly.
                    backgroundWorker.ReportProgress(0);
                    foreach (ObjectId item2 in item1.Value)
                    {
                        var blocref = (BlockReference)tr.GetObject(item2, OpenMode.ForRead);
                        
                        // get the attribute names
                        if (blocref.AttributeCollection.Count > 0)
                        {
                            foreach (ObjectId attref in blocref.AttributeCollection)
                            {
                                AttributeReference attrib = (AttributeReference)tr.GetObject(attref, OpenMode.ForRead);
                                if (!attnameslist.Contains(attrib.Tag))
                                {
                                    attnameslist.Add(attrib.Tag);
                                }
                            }
                        }
                        aantal++;

                        // Get the percentage complete
                        int perc = (int)System.Math.Round((100.0 * aantal / item1.Value.Count));

                        // Report progress
                        backgroundWorker.ReportProgress(perc);
                                      
                    }
                }

                // read the attributes in lvdata
                foreach (KeyValuePair<string, List<ObjectId>> item1 in BlockCol)
                {
                    
                    int aantal = 0;
                    // Report the percentage progress as zero. This will reset the 
                    // progress dialog and ensure it displays correctly.
                    backgroundWorker.ReportProgress(0);
                    foreach (ObjectId item2 in item1.Value)
                    {
                        var blocref = (BlockReference)tr.GetObject(item2, OpenMode.ForRead);
                        
                        // prepare new lvItem
                        AttributeList lvi = new AttributeList(attnameslist.Count);

                        // set the blockname
                        lvi.BlockName = blocref.Name;

                        // set the blockreference objectid to retrieve it from the drawing
                        lvi.OID = item2;
                        

                        if (blocref.AttributeCollection.Count > 0)
                        {
                            foreach (ObjectId attref in blocref.AttributeCollection)
                            {
                                AttributeReference attrib = (AttributeReference)tr.GetObject(attref, OpenMode.ForRead);
                                int indx = attnameslist.IndexOf(attrib.Tag);
                                // The first pass already added every tag of these same blocks, so
                                // indx is found here. A tag repeated within one block lands in the
                                // same slot, and the last value read wins.
                                lvi.SetAttribute(indx, attrib.Tag, attrib.TextString, attrib.ObjectId);
                            }
                        }
                        
                        aantal++;

                        // Get the percentage complete
                        int perc = (int)System.Math.Round((100.0 * aantal / item1.Value.Count));

                        // Report progress
                        backgroundWorker.ReportProgress(perc);
                        
                        // add our itme to listview
                        lvitems.Add(lvi);
                    }
                }
                
                // Nothing is opened for write, so committing only ends the transaction.
                tr.Commit();
                
            }
        }

        /// <summary>
        /// Column 0 shows the block name. Column i+1 binds AttributeValue[i] by position, so its
        /// header must be attnameslist[i] for the values to line up.
        /// </summary>
        private void PrepareView()
        {
            GridView grid = new GridView();
            grid.AllowsColumnReorder = true;

            GridViewColumn column = new GridViewColumn();
            column.DisplayMemberBinding = new Binding("BlockName");
            column.Header = "Block Name";
            column.Width = 100;
            grid.Columns.Add(column);

            // add the attribute columns
            for (int i = 0; i < attnameslist.Count; i++)
            {
                column = new GridViewColumn();
                column.DisplayMemberBinding = new Binding(String.Format("AttributeValue[{0}]", i.ToString()));
                column.Header = attnameslist[i];
                column.Width = double.NaN; // width automatically adjusts to content
                grid.Columns.Add(column);

            }
            lstAttributes.View = grid;
            lstAttributes.ItemsSource = lvitems;
        }
        #endregion
        
        #region buttons
        private void butClose_Click(object sender, RoutedEventArgs e)
        {
            DialogRes = 0;
            this.Close();
        }

        private void butPlot_Click(object sender, RoutedEventArgs e)
        {
            SaveAttributeChanges();
            // DialogRes 1 marks a plot request. Hide, unlike Close in butClose_Click, leaves the
            // window and its fields in place.
            DialogRes = 1;
            this.Hide();
        }
        #endregion

        #region grid

        /// <summary>
        /// Clicking the same header again flips the direction; a different header always starts
        /// ascending. The Padding header is the empty filler right of the last column and does not
        /// sort.
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                {

                    ListSortDirection direction;
                    if (headerClicked != _lastHeaderClicked)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (_lastDirection == ListSortDirection.Ascending)
                        {
                            direction = ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = ListSortDirection.Ascending;
                        }
                    }
                    // Sort gets the header text, not the binding path, and maps it back to an
                    // attribute index by matching AttributeName.
                    string columnBinding = headerClicked.Column.Header as string;
                    Sort(columnBinding, direction);

                    _lastHeaderClicked = headerClicked;
                    _lastDirection = direction;
                }
            }
        }
        GridViewColumnHeader _lastHeaderClicked = null;
        ListSortDirection _lastDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Rebuilds lvitems in the new order and rebinds it, instead of adding sort descriptions to
        /// the view.
        /// </summary>
        private void Sort(string sortBy, ListSortDirection direction)
        {
            ICollectionView dataView = CollectionViewSource.GetDefaultView(lstAttributes.ItemsSource);
            SortedDictionary<int, string> SD = new SortedDictionary<int, string>();
            ObservableCollection<AttributeList> newlvitems = new ObservableCollection<AttributeList>();
            // find column to sort
            int indx = attnameslist.IndexOf(sortBy);
            foreach (AttributeList item in dataView)
            {
                for (int i = 0; i < ((AttributeList)item).Count; i++)
                {
                    if (sortBy == ((AttributeList)item).AttributeName[i])
                    {
                        indx = i;
                        break;
                    }
                }
                break;
            }
                      
            // add to sorted list plus index
            int j = 0;
            foreach (AttributeList item in dataView)
            {
                // Keys are view positions. lvitems[kvp.Key] below relies on the default view
                // having no sort or filter, so view position j is list index j.
                SD.Add(j, indx < 0 ? ((AttributeList)item).BlockName : ((AttributeList)item).AttributeValue[indx]);
                j++;
            }

            // sort
            if (direction == ListSortDirection.Ascending)
            {
                
                // OrderBy is stable, so blocks with equal values keep their current order. A
                // repeated click on another column therefore acts as a secondary sort.
                foreach (KeyValuePair<int,string> kvp in SD.OrderBy(kvp => kvp.Value))
                {
                    newlvitems.Add(lvitems[kvp.Key]);
                }
            }
            else
            {
                foreach (KeyValuePair<int, string> kvp in SD.OrderByDescending(kvp => kvp.Value))
                {
                    newlvitems.Add(lvitems[kvp.Key]);
                }
            }
            
            // Both lvitems and ItemsSource must point to the new collection, because the
            // double-click handler indexes lvitems with the ListView's SelectedIndex.
            lvitems = newlvitems;
            lstAttributes.ItemsSource = lvitems;
        }
        #endregion

        #region background worker

        /// <summary>
        /// The work event handler of the background worker.
        /// This is where the timing-consuming process is executed in a background thread.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // read the blocks and their attributes from the drawing
            ReadBlocks();
        }

        /// <summary>
        /// The progress changed event handler of the background worker.
        /// This is where the progress bar will be updated.
        /// </summary>
        void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Update the progress on the progress dialog
            pgbProgress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// The run worker completed event handler of the background worker.
        /// This is where the listview is built and the progress bar is hidden.
        /// </summary>
        void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // build the listview
            this.PrepareView();          
            // Ensure the progress bar is reset
            this.pgbProgress.Value = 0;
            // Hide the progress bar
            this.pgbProgress.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Started only after the first render, so the progress bar is on screen while the blocks
        /// are read.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            pgbProgress.Visibility = System.Windows.Visibility.Visible;
            backgroundWorker.RunWorkerAsync();
        }
        #endregion

        #region edit window

        private void lstAttributes_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (((ListView)sender).SelectedIndex < 0)
            {
                return;
            }
            frmEditAtt frm = new frmEditAtt();
            frm.SelectedIndex = ((ListView)sender).SelectedIndex;
            // SelectedIndex matches lvitems because ItemsSource is always lvitems, including after
            // Sort.
            frm.Atts = this.lvitems[frm.SelectedIndex];
            frm.ShowDialog();
            // check if a copied attribute has been made, and should be applied as well
            foreach (AttributeList att in lstAttributes.ItemsSource)
            {
                for (int i = 0; i < att.Count; i++)
                {
                    // A copied value is written to the same attribute slot of every row. The flag
                    // is then cleared, so the copy is applied once, not again on the next edit.
                    if (att.IsCopiedAttribute[i])
                    {
                        // get copied attribute value
                        string CopiedAttributeValue = att.AttributeValue[i];
                        // apply to each item in collection
                        foreach (var item in lstAttributes.ItemsSource)
                        {
                            ((AttributeList)item).ModifyAttribute(i, CopiedAttributeValue, false);
                        }
                        // reset iscopied property of the attribute
                        att.IsCopiedAttribute[i] = false;
                        
                    }
                }
            }

            // refresh the listview
            CollectionViewSource.GetDefaultView(lstAttributes.ItemsSource).Refresh();
        }
        #endregion
        #region save attribute changes to drawing
        /// <summary>
        /// Writes back only rows flagged IsModified, and within them only slots flagged
        /// IsModifiedAttribute. Each write goes to the AttributeReference stored when the row was
        /// read.
        /// </summary>
        private void SaveAttributeChanges()
        {
            // always lock the document when you change it
            DocumentLock docLock = GlobalTools.Lock();
            using (Transaction tr = GlobalTools.Db.TransactionManager.StartTransaction())
            {
                foreach (AttributeList item in lstAttributes.ItemsSource)
                {
                    if (item.IsModified)
                    {
                        BlockReference bref = (BlockReference)tr.GetObject(item.OID, OpenMode.ForWrite);
                        // find attribute changes
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item.IsModifiedAttribute[i] == true)
                            {
                                AttributeReference attref = (AttributeReference)tr.GetObject(item.AttributeOID[i], OpenMode.ForWrite);
                                attref.TextString = item.AttributeValue[i];
                                attref.Dispose();
                            }
                        }
                        bref.Dispose();
                    }
                }
                tr.Commit();
                tr.Dispose();
            }
            
            // Returns keyboard focus to the drawing after the WPF window had it.
            Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();
            // finally lets dispose
            docLock.Dispose();    
        }
        #endregion

        private void butSave_Click(object sender, RoutedEventArgs e)
        {
            SaveAttributeChanges();
            // Same result code as Close, so the changes are saved but nothing is plotted.
            DialogRes = 0;
            this.Hide();
        }

        
    }
}
