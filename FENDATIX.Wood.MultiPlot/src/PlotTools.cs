/*
 * Fills WPF combo boxes from AutoCAD's plot settings validator with the plot devices, the
 * canonical media names of one device and the .ctb plot style tables, preselecting an entry equal
 * to a given string. It also builds a PlotInfo for the layout of the current space. Each fill
 * clears the combo first. preparePlotInfo disposes the transaction it is given when it returns, so
 * callers must not use that transaction afterwards.
 */
using System.Windows.Controls;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.PlottingServices;

namespace FENDATIX.Wood.MultiPlot
{
    internal class PlotTools
    {
        public static void fillPloterCombo(ComboBox cbo, string device)
        {
            var Validator = PlotSettingsValidator.Current;
            var PlotterList = Validator.GetPlotDeviceList();

            cbo.Items.Clear();
            for (int i = 0; i < PlotterList.Count; i++)
            {
                cbo.Items.Add(PlotterList[i]);
                // Exact, case-sensitive match; when no entry matches, the loop sets no selection.
                if (PlotterList[i] == device)
                {
                    cbo.SelectedIndex = i;
                }
            }
        }

        public static void fillMediaCombo(ComboBox cbo, string device, string media)
        {
            var Validator = PlotSettingsValidator.Current;

            // Scratch model-type settings used only to query the device's media list; disposed at
            // the end of the block.
            var Test = new PlotSettings(true);
            using (Test)
            {
                Validator.SetPlotConfigurationName(Test, device, null);
                // Reloads the validator's lists for the device just set, so the media list read
                // next belongs to that device.
                Validator.RefreshLists(Test);

                var Medias = Validator.GetCanonicalMediaNameList(Test);
                cbo.Items.Clear();
                for (int i = 0; i < Medias.Count; i++)
                {
                    cbo.Items.Add(Medias[i]);
                    if (Medias[i] == media)
                    {
                        cbo.SelectedIndex = i;
                    }
                }
            }
        }

        public static void fillPlotStylesCombo(ComboBox cbo, string plotStyle)
        {
            var Validator = PlotSettingsValidator.Current;
            var StyleSheetList = Validator.GetPlotStyleSheetList();

            cbo.Items.Clear();
            for (int i = 0; i < StyleSheetList.Count; i++)
            {
                // Only .ctb tables are offered, compared without case; .stb tables are skipped.
                if (StyleSheetList[i].EndsWith(".ctb", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    cbo.Items.Add(StyleSheetList[i]);
                    if (StyleSheetList[i] == plotStyle)
                    {
                        // The index counts added items, not source entries: for [a.stb, b.ctb], a
                        // match on b.ctb selects 0.
                        cbo.SelectedIndex = cbo.Items.Count - 1;
                    }
                }
            }
            // Falls back to the first .ctb table when plotStyle matched none.
            if ( cbo.SelectedIndex == -1 && cbo.Items.Count > 0)
            {
                cbo.SelectedIndex = 0;
            }
        }

        public static PlotInfo preparePlotInfo(Autodesk.AutoCAD.DatabaseServices.Database db, Transaction tr, Settings pps)
        {
            // Nothing is committed because objects are only read; the caller's transaction is
            // disposed on return.
            using (tr)
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                Layout lo = (Layout)tr.GetObject(btr.LayoutId, OpenMode.ForRead);

                PlotInfo pInfo = new PlotInfo();
                pInfo.Layout = btr.LayoutId;

                // Copies the layout's own settings so only the values set below are overridden,
                // while the layout stays unchanged.
                PlotSettings ps = new PlotSettings(lo.ModelType);
                ps.CopyFrom(lo);
                PlotSettingsValidator psv = PlotSettingsValidator.Current;

                psv.SetPlotType(ps, Autodesk.AutoCAD.DatabaseServices.PlotType.Extents);
                psv.SetUseStandardScale(ps, true);
                psv.SetStdScaleType(ps, StdScaleType.ScaleToFit);
                psv.SetPlotCentered(ps, true);
                psv.SetPlotConfigurationName(ps, pps.Device, pps.MediaName);

                pInfo.OverrideSettings = ps;

                PlotInfoValidator piv = new PlotInfoValidator();
                piv.MediaMatchingPolicy = MatchingPolicy.MatchEnabled;
                piv.Validate(pInfo);
                return pInfo;
            }
        }
    }
}
