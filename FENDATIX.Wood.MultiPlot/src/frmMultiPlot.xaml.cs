/*
 * Runs a WPF window inside AutoCAD for picking block references ("frames") by name and plotting
 * each one as a window plot. The chosen block references are kept in BlockCol, grouped by block
 * name, and shown as one row per name with a count. Device, media and plot style choices go into
 * PPlotSettings through the combo handlers, and all options are saved to and loaded from the user
 * registry. At plot time the phase option first switches layers on or off, using lists read from
 * LISP symbols. PlotFrames then drives the publish engine through one document, with one page per
 * frame and per copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.PlottingServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using FENDATIX.Wood.Global;
using FendaTix.AutoCAD.Tools;

using ctlOver = FENDATIX.XData.XList;
using System.IO;
using Microsoft.Win32;
using System.Windows.Interop;

namespace FENDATIX.Wood.MultiPlot
{
    /// <summary>
    /// Interaction logic for frmMultiPlot.xaml
    /// </summary>
    public partial class frmMultiPlot : Window
    {

        /// <summary>
        /// Set to false in Window_Loaded once the plotter and plot style combos are filled.
        /// </summary>
        private bool formLoading = true;

        #region SelectionForm
        /// <summary>
        /// Current selection, keyed by block name, with each key holding the ObjectIds of the
        /// chosen references.
        /// </summary>
        BlockCollection BlockCol;
        /// <summary>
        /// Plot order for a single run; PlotFrames rebuilds it every time under the single key
        /// "plot".
        /// </summary>
        BlockCollection PlotCol;
        /// <summary>
        /// Filled by the combo and checkbox handlers; PlotFrames reads Device, MediaName and
        /// PlotStyle from it.
        /// </summary>
        Settings PPlotSettings;
        /// <summary>
        /// Phase layer lists built from LISP symbols; any of them stays null when its symbol is not
        /// set, and ApplyWoodLayers then does nothing.
        /// </summary>
        FENDATIX.XData.XList layerListKontrole;
        FENDATIX.XData.XList layerListDefinitief;
        FENDATIX.XData.XList layerListVoorlopig;
        FENDATIX.XData.XList layerListTerBeord;

        /// <summary>
        /// Bound to lstBlocks in Window_Loaded, so rebuilding this collection refreshes the list
        /// view.
        /// </summary>
        ObservableCollection<SFListIViewtem> lvitems;

        /// <summary>
        /// Only creates empty collections; stored settings and layer lists are loaded later, in
        /// Window_Loaded.
        /// </summary>
        public frmMultiPlot()
        {
            InitializeComponent();
            PPlotSettings = new Settings();
            BlockCol = new BlockCollection();
            PlotCol = new BlockCollection();
            lvitems = new ObservableCollection<SFListIViewtem>();
        }
        /// <summary>
        /// Saves settings and hides the window rather than closing it, so the instance and its
        /// current selection remain for the next show.
        /// </summary>
        private void butClose_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            this.Hide();
        }



        /// <summary>
        /// The combos are filled before LoadSettings so the stored names can match items already in
        /// them. Layer lists are read on every load, so later changes to the LISP symbols are
        /// picked up only on the next load.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PlotTools.fillPloterCombo(cboDevice, "");
            PlotTools.fillPlotStylesCombo(cboPlotStyle, "");

            formLoading = false;

            LoadSettings();
            lstBlocks.ItemsSource = lvitems;
            LoadWoodLayers();
        }

        /// <summary>
        /// Reads four LISP globals from the active document as TypedValue arrays and converts each
        /// into an XList. A missing symbol leaves its field as it was. The result is true only when
        /// all four lists are present.
        /// </summary>
        bool LoadWoodLayers()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            try
            {

                TypedValue[] layerlist;
                layerlist = (TypedValue[])doc.GetLispSymbol("##WTOOLS:LAYER_LIST_KONTROLE");
                if (layerlist != null) layerListKontrole = ArgumentListBuilder.Build(layerlist);

                layerlist = (TypedValue[])doc.GetLispSymbol("##WTOOLS:LAYER_LIST_DEFINITIEF");
                if (layerlist != null) layerListDefinitief = ArgumentListBuilder.Build(layerlist);

                layerlist = (TypedValue[])doc.GetLispSymbol("##WTOOLS:LAYER_LIST_VOORLOPIG");
                if (layerlist != null) layerListVoorlopig = ArgumentListBuilder.Build(layerlist);

                layerlist = (TypedValue[])doc.GetLispSymbol("##WTOOLS:LAYER_LIST_TER_BEOORDELING");
                if (layerlist != null) layerListTerBeord = ArgumentListBuilder.Build(layerlist);
            }
            catch (System.Exception)
            {
                throw;
            }
            return layerListKontrole != null && layerListDefinitief != null && layerListVoorlopig != null && layerListTerBeord != null;
        }

        /// <summary>
        /// Each entry of the XList at index 0 is expected to be a pair of a layer name and a short
        /// toggle. A toggle of 1 turns the layer on, and any other value turns it off.
        /// </summary>
        void ApplyWoodLayers(FENDATIX.XData.XList llist)
        {
            if (llist != null)
            {
                Transaction tr = GlobalTools.NewTrans();
                Database db = GlobalTools.Db;
                using (tr)
                {

                    try
                    {

                        LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                        foreach (FENDATIX.XData.XList lay in (FENDATIX.XData.XList)llist[0])
                        {
                            // An entry with a layer name not in the table, or with values of the
                            // wrong type, throws here and is skipped, so one bad entry does not
                            // stop the rest.
                            try
                            {
                                string lname = (string)lay[0];
                                short toggle = (short)lay[1];
                                LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(lt[lname], OpenMode.ForWrite);
                                if (toggle == 1)
                                    ltr.IsOff = false;
                                else
                                    ltr.IsOff = true;
                            }
                            catch { }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Cannot set wood status layers!\n" + ex.Message, "Multiplot error");
                    }
                    // Committed even after the outer catch, so layers already changed before a
                    // failure keep their new state.
                    tr.Commit();
                }
                tr.Dispose();
            }
        }

        /// <summary>
        /// Turns on every layer that is off. Each record is opened for read and upgraded only when
        /// it must change. Only IsOff is touched; frozen or locked states stay as they are.
        /// </summary>
        void AllLayersOn()
        {
            Transaction tr = GlobalTools.NewTrans();
            Database db = GlobalTools.Db;
            using(tr)
            {
                try
                {
                    LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                    foreach (ObjectId id in lt)
                    {
                        try
                        {
                            LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead);
                            if (ltr.IsOff)
                            {
                                ltr.UpgradeOpen();
                                ltr.IsOff = false;
                            }
                                
                        }
                        catch { }
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show("Cannot set wood status layers!\n" + ex.Message, "Multiplot error");
                }
                tr.Commit();
            }
            tr.Dispose();
        }

        #endregion SelectionForm

        #region MainForm
        /// <summary>
        /// The guard skips events where the selection is not one of the items, for example while
        /// the combo is cleared. Refilling the media combo for the new device passes "A3" as the
        /// preferred medium.
        /// </summary>
        private void cboDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboDevice.Items.Contains(cboDevice.SelectedItem))
            {
                string dev = cboDevice.Items[cboDevice.SelectedIndex].ToString();
                PPlotSettings.Device = dev;
                PlotTools.fillMediaCombo(cboMedium, dev, "A3");
            }
        }

        /// <summary>
        /// Hides the window so the user can pick in the drawing. The text box is split on commas
        /// and each name is trimmed, so "A, B" becomes "A" and "B"; empty text becomes the wildcard
        /// "*". On OK the selection is replaced; on cancel it is kept, and the window is shown
        /// again either way.
        /// </summary>
        private void butSelNew_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            Editor ed = GlobalTools.Ed;



            List<string> blocknames = new List<string>();
            string frnames = this.txtBlocks.Text;
            if (frnames == "") frnames = "*";
            string[] ls = frnames.Split(',');
            foreach (string frname in ls)
                blocknames.Add(frname.Trim());
            PromptSelectionResult selres = SelectTools.SelectBlocks(blocknames.ToArray());
            if (selres.Status == PromptStatus.OK)
            {
                BlockCol.Clear();
                BlockCol.FillBySSet(selres.Value);
                fillSelectedBlockList();
            }


            this.Show();
        }

        /// <summary>
        /// Same name handling as a new selection, but the picked references are added to the
        /// existing collection instead of replacing it.
        /// </summary>
        private void butSelAdd_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            Editor ed = GlobalTools.Ed;



            List<string> blocknames = new List<string>();
            string frnames = this.txtBlocks.Text;
            if (frnames == "") frnames = "*";
            string[] ls = frnames.Split(',');
            foreach (string frname in ls)
                blocknames.Add(frname.Trim());
            PromptSelectionResult selres = SelectTools.SelectBlocks(blocknames.ToArray());
            if (selres.Status == PromptStatus.OK)
            {
                BlockCol.AddBySSet(selres.Value);
                fillSelectedBlockList();
            }


            this.Show();
        }

        /// <summary>
        /// Here the names go to SelectBlocks exactly as split from the text box, without trimming
        /// and without the "*" default. On OK the picked references are removed from the
        /// collection.
        /// </summary>
        private void butSelRemove_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
            Editor ed = GlobalTools.Ed;


            List<string> blocknames = new List<string>();
            foreach (string name in this.txtBlocks.Text.Split(','))
                blocknames.Add(name);
            PromptSelectionResult selres = SelectTools.SelectBlocks(blocknames.ToArray());
            if (selres.Status == PromptStatus.OK)
            {
                BlockCol.RemoveBySSet(selres.Value);
                fillSelectedBlockList();
            }


            this.Show();
        }


        /// <summary>
        /// Rebuilds the bound list with one row per block name and the number of its references.
        /// Both plot buttons are enabled only while the collection is not empty.
        /// </summary>
        private void fillSelectedBlockList()
        {
            lvitems.Clear();
            foreach (string key in BlockCol.Keys)
                lvitems.Add(new SFListIViewtem
                {
                    Frame_name = key,
                    Frame_count = BlockCol[key].Count().ToString()
                });
            butPlot.IsEnabled = (BlockCol.Count > 0);
            butSortAndPlot.IsEnabled = (BlockCol.Count > 0);
        }

        /// <summary>
        /// Stores the medium only when the combo text names one of its items.
        /// </summary>
        private void cboMedium_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboMedium.Items.Contains(cboMedium.Text))
            {
                string medium = cboMedium.Items[cboMedium.SelectedIndex].ToString();
                PPlotSettings.MediaName = medium;

            }
        }

        /// <summary>
        /// Stores the plot style only when the combo text names one of its items.
        /// </summary>
        private void cboPlotStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboPlotStyle.Items.Contains(cboPlotStyle.Text))
            {
                string plotstyle = cboPlotStyle.Items[cboPlotStyle.SelectedIndex].ToString();
                PPlotSettings.PlotStyle = plotstyle;

            }
        }

        /// <summary>
        /// int.Parse assumes every copies item is numeric text.
        /// </summary>
        private void cboCopies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboCopies.Items.Contains(cboCopies.Text))
            {
                int copies = int.Parse(cboCopies.Items[cboCopies.SelectedIndex].ToString());
                PPlotSettings.Copies = copies;

            }
        }

        /// <summary>
        /// PlotFrames reads the checkbox itself when plotting; this only keeps PPlotSettings in
        /// step.
        /// </summary>
        private void chkHEdges_Checked(object sender, RoutedEventArgs e)
        {
            PPlotSettings.HideEdges = (bool)chkHEdges.IsChecked;
        }

        /// <summary>
        /// Saves on a real close too, including the Close call in butSortAndPlot_Click.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            SaveSettings();
        }



        /// <summary>
        /// Each value comes from the user registry section "MultiPlot", with the given default when
        /// it is absent. TryParse leaves bv false for unparseable text, so a stored "" (saved from
        /// an unset checkbox) loads as unchecked.
        /// </summary>
        private void LoadSettings()
        {
            cboDevice.Text = modRegistry.getRegSettingUser(@"MultiPlot", "Device", "");
            cboMedium.Text = modRegistry.getRegSettingUser(@"MultiPlot", "Medium", "A3");
            cboPlotStyle.Text = modRegistry.getRegSettingUser(@"MultiPlot", "PlotStyle", "tekwoods");
            txtBlocks.Text = modRegistry.getRegSettingUser(@"MultiPlot", "BlockNames", "TEKWOODS,TEKWOODSBV,TEKWOODS_staand");
            cboCopies.Text = modRegistry.getRegSettingUser(@"MultiPlot", "Copies", "1");
            bool bv;
            bool.TryParse(modRegistry.getRegSettingUser(@"MultiPlot", "HideEdges", "False"), out bv);
            chkHEdges.IsChecked = bv;
            bool.TryParse(modRegistry.getRegSettingUser(@"MultiPlot", "UseLineWeight", "True"), out bv);
            chkUseLw.IsChecked = bv;
            bool.TryParse(modRegistry.getRegSettingUser(@"MultiPlot", "UsePlotStyles", "True"), out bv);
            chkUsePlotStyles.IsChecked = bv;
        }

        /// <summary>
        /// Combo values are written only when an item is selected, so an empty combo does not
        /// overwrite the stored value. Text and checkbox states are always written. A null
        /// IsChecked is saved as an empty string.
        /// </summary>
        private void SaveSettings()
        {
            if (cboDevice.SelectedIndex >= 0)
                modRegistry.saveRegSettingUser(@"MultiPlot", "Device", cboDevice.SelectedItem.ToString());
            if (cboMedium.SelectedIndex >= 0)
                modRegistry.saveRegSettingUser(@"MultiPlot", "Medium", cboMedium.SelectedItem.ToString());
            if (cboPlotStyle.SelectedIndex >= 0)
                modRegistry.saveRegSettingUser(@"MultiPlot", "PlotStyle", cboPlotStyle.SelectedItem.ToString());

            modRegistry.saveRegSettingUser(@"MultiPlot", "BlockNames", this.txtBlocks.Text);
            modRegistry.saveRegSettingUser(@"MultiPlot", "Copies", this.cboCopies.Text);
            modRegistry.saveRegSettingUser(@"MultiPlot", "HideEdges", this.chkHEdges.IsChecked.ToString());
            modRegistry.saveRegSettingUser(@"MultiPlot", "UseLineWeight", this.chkUseLw.IsChecked.ToString());
            modRegistry.saveRegSettingUser(@"MultiPlot", "UsePlotStyles", this.chkUsePlotStyles.IsChecked.ToString());

        }

        #endregion MainForm

        /// <summary>
        /// Wraps every selected ObjectId from all name groups in an AttributeList that has only OID
        /// set. It then plots with simple_sort true, so PlotFrames orders the sheets with
        /// SortByBALDNR.
        /// </summary>
        private void butPlot_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            this.Hide();

            ObservableCollection<AttributeList> fr_colection = new ObservableCollection<AttributeList>();
            foreach (KeyValuePair<string, List<ObjectId>> pair in BlockCol)
                foreach (ObjectId id in pair.Value)
                {
                    AttributeList frm = new AttributeList(0);
                    frm.OID = id;
                    fr_colection.Add(frm);
                }
            PlotFrames(fr_colection, true);
        }

        /// <summary>
        /// Options are tested in the order all-on, Def, Vor, Kon, TBO, and the first checked one
        /// wins. When none is checked, layer states stay as they are.
        /// </summary>
        private void setWHPhaseLayers()
        {
            if (optAllOn.IsChecked.Value == true)
            {
                AllLayersOn();
                return;
            }
            
            if (optDef.IsChecked.Value == true)
            {
                ApplyWoodLayers(layerListDefinitief);
                return;
            }
            if (optVor.IsChecked.Value == true)
            {
                ApplyWoodLayers(layerListVoorlopig);
                return;
            }
            if (optKon.IsChecked.Value == true)
            {
                ApplyWoodLayers(layerListKontrole);
                return;
            }
            if (optTBO.IsChecked.Value == true)
            {
                ApplyWoodLayers(layerListTerBeord);
                return;
            }

        }

        /// <summary>
        /// The modal frmSort works on the same BlockCol. A DialogRes of 1 plots its list items in
        /// the order shown there, without the BALDNR sort. Any other result closes this window.
        /// </summary>
        private void butSortAndPlot_Click(object sender, RoutedEventArgs e)
        {
            SaveSettings();
            frmSort frs = new frmSort();
            frs.BlockCol = BlockCol;
            frs.ShowDialog();
            if (frs.DialogRes == 1)
            {
                this.Hide();
                PlotFrames((ObservableCollection<AttributeList>)frs.lstAttributes.ItemsSource, false);
            }
            else this.Close();
        }

        /// <summary>
        /// Treats a file as in use when it cannot be opened for exclusive read/write, which shows
        /// up as an IOException. A file that does not exist counts as free. Exceptions of other
        /// types are not caught here.
        /// </summary>
        protected virtual bool IsFileinUse(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            FileStream fs = null;
            if (File.Exists(filename))
            {
                try
                {
                    fs = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    return true; //file is in use by another process
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
            return false;//file is not in use
        }

        /// <summary>
        /// Locks the document and plots every frame inside one transaction, publishing all sheets
        /// as one document. Errors on a sheet are collected rather than thrown, and only the first
        /// message is shown at the end. A cancel from the PDF file dialog stops all loops and skips
        /// EndDocument.
        /// </summary>
        private void PlotFrames(ObservableCollection<AttributeList> fr_colection, bool simple_sort)
        {
            DocumentLock doclock = GlobalTools.Lock();

            string pdf_file_path = "";
            bool cancel = false;
            string plot_error = null;
            bool print_preview_file = false;


            Database db = GlobalTools.Db;
            Transaction tr = GlobalTools.NewTrans();


            using (tr)
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                Layout lt = (Layout)tr.GetObject(btr.LayoutId, OpenMode.ForRead);


                // Builds the default PDF base path by cutting the last four characters (the
                // extension) from the drawing path, so "C:\p\plan.dwg" gives "C:\p\plan". An
                // unsaved drawing, whose OriginalFileName is empty, uses "pdfplot" in the user's
                // documents folder.
                string pdfpath = db.OriginalFileName;
                if (pdfpath == "")
                    pdfpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\pdfplot";
                else
                    pdfpath = pdfpath.Substring(0, pdfpath.Length - 4);


                // Layer visibility is set before any sheet is generated, so every page uses the
                // chosen phase.
                setWHPhaseLayers();


                // All frames go under one key, so the plot order is simply the order of
                // fr_colection, unless it is sorted next.
                PlotCol.Clear();
                foreach (AttributeList mfr in fr_colection)
                    PlotCol.Add("plot", mfr.OID);

                if (simple_sort)
                    PlotCol.SortByBALDNR();

                int plots_total = 0;
                int frcount = 0;
                foreach (string key in PlotCol.Keys)
                    foreach (ObjectId id in PlotCol[key])
                        frcount += 1;

                // Copies come from the combo index and assume the item at index i reads i+1. Index
                // 2 gives 3 copies. With nothing selected the index is -1, so copies is 0 and no
                // sheet is plotted.
                int copies = cboCopies.SelectedIndex + 1;
                // Total sheet count, for example 4 frames times 2 copies gives 8, which also sets
                // the progress range and marks the last page.
                frcount *= copies;

                PlotProgressDialog ppd = new PlotProgressDialog(false, frcount, true);
                using (ppd)
                {
                    ppd.set_PlotMsgString(PlotMessageIndex.DialogTitle, "MultiPlot Plot Progress");
                    ppd.set_PlotMsgString(PlotMessageIndex.CancelJobButtonMessage, "Cancel Job");
                    ppd.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, "Cancel Sheet");
                    ppd.set_PlotMsgString(PlotMessageIndex.SheetSetProgressCaption, "Sheet Set Progress");
                    ppd.set_PlotMsgString(PlotMessageIndex.SheetProgressCaption, "Sheet Progress");
                    ppd.OnBeginPlot();
                    ppd.IsVisible = true;
                    // The engine calls must follow the order BeginPlot, BeginDocument, then
                    // BeginPage, generate graphics and EndPage for each sheet, then EndDocument
                    // and EndPlot.
                    PlotEngine pe = PlotFactory.CreatePublishEngine();
                    using (pe)
                    {
                        pe.BeginPlot(ppd, null);
                        ppd.OnBeginPlot();
                        ppd.LowerPlotProgressRange = 0;
                        ppd.UpperPlotProgressRange = frcount;
                        ppd.PlotProgressPos = 0;
                        // Let's start plotting
                        ppd.StatusMsgString = "Plotting...";
                        ppd.OnBeginSheet();
                        // Every copy repeats the whole frame order, so copies are collated rather
                        // than grouped by page.
                        for (int copy_cntr = 0; copy_cntr < copies; copy_cntr++)
                        { 
                        foreach (string blockname in PlotCol.Keys)
                        {
                            foreach (ObjectId fr_id in PlotCol[blockname])
                            {
                                plots_total += 1;
                                try
                                {
                                    BlockReference br = (BlockReference)tr.GetObject(fr_id, OpenMode.ForWrite);



                                    //layoutsettings
                                    PlotSettings ps = new PlotSettings(lt.ModelType);
                                    // Each sheet starts from a fresh copy of the current layout's
                                    // settings, so overrides from one frame never carry over to
                                    // the next.
                                    ps.CopyFrom(lt);

                                    PlotInfo pfi = new PlotInfo();
                                    pfi.Layout = btr.LayoutId;




                                    PlotSettingsValidator psv = PlotSettingsValidator.Current;
                                    var l = psv.GetPlotStyleSheetList();
                                    psv.SetPlotConfigurationName(ps, PPlotSettings.Device, PPlotSettings.MediaName);


                                    psv.SetCurrentStyleSheet(ps, PPlotSettings.PlotStyle);
                                    // Refreshes the validator lists after the device and style
                                    // change, so later media and rotation settings are checked
                                    // against the new device.
                                    psv.RefreshLists(ps);


                                    //framen margins
                                    Point3d frManm = br.GeometricExtents.MinPoint, frManM = br.GeometricExtents.MaxPoint;
                                    Point2d paperSize = ps.PlotPaperSize;
                                    // Orientation flags compare width with height. With a paper
                                    // size of 420 by 297, the paper is landscape (0); a frame 100
                                    // wide and 200 tall is portrait (1). Because the flags differ,
                                    // the sheet is rotated 90 degrees.
                                    int paperOrientation = paperSize.X < paperSize.Y ? 1 : 0; // 1 = portrait, 0 = landscape;

                                    int frameOrientation = frManM.X - frManm.X < frManM.Y - frManm.Y ? 1 : 0; // 1 = portrait, 0 = landscape;

                                    // The corners are transformed into the coordinate system used
                                    // for the plot window area before the extents are built.
                                    frManm = GlobalTools.Trans3DPoint(frManm, GlobalTools.UCSTypes.World, GlobalTools.UCSTypes.Block);
                                    frManM = GlobalTools.Trans3DPoint(frManM, GlobalTools.UCSTypes.World, GlobalTools.UCSTypes.Block);

                                    if (frameOrientation == paperOrientation)
                                        psv.SetPlotRotation(ps, PlotRotation.Degrees000);
                                    else
                                    {
                                        psv.SetPlotRotation(ps, PlotRotation.Degrees090);
                                    }

                                    Extents2d ext = new Extents2d(frManm.X, frManm.Y, frManM.X, frManM.Y);
                                    psv.SetPlotWindowArea(ps, ext);
                                    psv.SetPlotType(ps, Autodesk.AutoCAD.DatabaseServices.PlotType.Window);

                                    if (chkUsePlotStyles.IsChecked == true) ps.PlotPlotStyles = true;
                                    if (chkUseLw.IsChecked == true) ps.PrintLineweights = true;

                                    psv.SetPlotCentered(ps, true);
                                    // Hidden shading is set only when the checkbox is ticked;
                                    // otherwise the layout's own shade setting is kept.
                                    if (chkHEdges.IsChecked == true) ps.ShadePlot = PlotSettingsShadePlotType.Hidden;


                                    psv.RefreshLists(ps);



                                    ///page info
                                    pfi.OverrideSettings = ps;
                                    PlotInfoValidator piv = new PlotInfoValidator();
                                    // Validation fills in media details for the override settings
                                    // before BeginDocument and BeginPage use pfi.
                                    piv.MediaMatchingPolicy = MatchingPolicy.MatchEnabledCustom;
                                    piv.Validate(pfi);

                                    // The document is begun once, on the first sheet, with that
                                    // sheet's plot info.
                                    if (plots_total == 1)
                                    {
                                        // Only devices whose name contains "AutoCAD PDF" plot to a
                                        // file, and the user picks its name here. Cancelling sets
                                        // cancel and leaves the frame loop; the outer loops then
                                        // check the flag.
                                        if (PPlotSettings.Device.IndexOf("AutoCAD PDF") >= 0)
                                        {
                                            pdf_file_path = pdfpath + ".pdf";
                                            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                                            {
                                                saveFileDialog1.Filter = "PDF files (*.pdf)|*.pdf";
                                                saveFileDialog1.FilterIndex = 2;
                                                saveFileDialog1.RestoreDirectory = true;
                                                saveFileDialog1.InitialDirectory = Path.GetDirectoryName(pdf_file_path);
                                                saveFileDialog1.FileName = Path.GetFileName(pdf_file_path);
                                                if ((bool)saveFileDialog1.ShowDialog())
                                                {
                                                    pdf_file_path = saveFileDialog1.FileName;
                                                    print_preview_file = true;
                                                }
                                                else
                                                {
                                                    cancel = true;
                                                    break;
                                                }

                                                int counter = 1;

                                                // Repeats until a free file is chosen. Each proposal
                                                // appends "-" and counter to the current name, so
                                                // "plan.pdf" becomes "plan-1.pdf", and if that is in
                                                // use too, "plan-1-1.pdf".
                                                while (IsFileinUse(pdf_file_path))
                                                {
                                                    MessageBox.Show("The file " + Path.GetFileName(pdf_file_path) + " is used by other process. Rename the output file.",
                                                        "Multiplot", MessageBoxButton.OK, MessageBoxImage.Warning);
                                                saveFileDialog1.Filter = "PDF files (*.pdf)|*.pdf";
                                                saveFileDialog1.FilterIndex = 2;
                                                saveFileDialog1.RestoreDirectory = true;
                                                saveFileDialog1.InitialDirectory = Path.GetDirectoryName(pdf_file_path);
                                                saveFileDialog1.FileName =
                                                    Path.GetFileNameWithoutExtension(pdf_file_path) + "-" +
                                                    counter.ToString() + Path.GetExtension(pdf_file_path);
                                                    if ((bool)saveFileDialog1.ShowDialog())
                                                    {
                                                        pdf_file_path = saveFileDialog1.FileName;
                                                        print_preview_file = true;
                                                    }
                                                    else
                                                    {
                                                        cancel = true;
                                                        break;
                                                    }
                                                }
                                                // Handles a cancel from inside the while loop, whose
                                                // break only leaves that loop.
                                                if (cancel) break;
                                                pe.BeginDocument(pfi, Application.DocumentManager.MdiActiveDocument.Name, null, 1, true, pdf_file_path);
                                            }

                                        }
                                        else
                                        {
                                            // Other devices plot straight to the device without an
                                            // output file.
                                            pe.BeginDocument(pfi, Application.DocumentManager.MdiActiveDocument.Name, null, 1, false, "");
                                        }
                                    }
                                    ppd.OnBeginSheet();
                                    ppd.LowerSheetProgressRange = 0;
                                    ppd.UpperSheetProgressRange = 100;
                                    ppd.SheetProgressPos = 0;

                                    PlotPageInfo ppi = new PlotPageInfo();
                                    // Passes true only for the last expected sheet (plots_total
                                    // equal to frcount), which tells the engine that no more pages
                                    // follow.
                                    if (plots_total == frcount)
                                        pe.BeginPage(ppi, pfi, true, null);
                                    else
                                        pe.BeginPage(ppi, pfi, false, null);
                                    pe.BeginGenerateGraphics(null);
                                    ppd.SheetProgressPos = 50;
                                    pe.EndGenerateGraphics(null);
                                    pe.EndPage(null);
                                    ppi.Dispose();
                                    piv.Dispose();
                                    pfi.Dispose();
                                    psv.Dispose();
                                    ps.Dispose();
                                }
                                catch (System.Exception ex)
                                {
                                    // Keeps only the first error message and goes on with the
                                    // remaining sheets, so one bad frame does not stop the run.
                                    if (plot_error == null) plot_error = ex.Message;
                                }
                                // Progress is advanced even for failed sheets, so the bar still
                                // reaches frcount.
                                ppd.SheetProgressPos = 100;
                                ppd.OnEndSheet();
                                ppd.PlotProgressPos = plots_total;
                            }
                            if (cancel) break; //interrupt for blockname
                        }
                        if (cancel) break; //interrupt for copies
                        }
                        // EndDocument is skipped after a cancel. A failure here is reported as the
                        // output file being in use.
                        if (!cancel)
                            try
                            {
                                pe.EndDocument(null);
                            }
                            catch (System.Exception)
                            {
                                if (plot_error == null) plot_error = "The output file is used by other project.";
                            }
                        ppd.OnEndPlot();
                        pe.EndPlot(null);
                    }
                    pe.Dispose();
                }
                ppd.Dispose();
                tr.Commit();
                tr.Dispose();
            }
            // Cancel takes priority over errors. Only a run without cancel or errors opens the
            // chosen PDF with its default application, and only when that file exists.
            if (cancel) MessageBox.Show("Plot canceled.", "MultiPlot", MessageBoxButton.OK, MessageBoxImage.Warning);
            else if (plot_error != null) MessageBox.Show("Plot failed.\n" + plot_error, "MultiPlot", MessageBoxButton.OK, MessageBoxImage.Error);
            else
            {
                if (print_preview_file == true && System.IO.File.Exists(pdf_file_path))
                    System.Diagnostics.Process.Start(pdf_file_path);
                MessageBox.Show("Plot finished.", "MultiPlot", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            // The document lock is released only after all plotting and the result message have
            // finished.
            doclock.Dispose();
        }

    }


}
