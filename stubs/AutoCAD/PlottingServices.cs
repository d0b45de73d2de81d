// Stand-in for the CAD host's plotting services (the host cannot be had here): no real
// plotting; the plot engine writes each page it is asked to plot (its plot type, window, device,
// sheet, rotation and where it goes) to the command line, and the progress dialog shows nothing.
using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.PlottingServices
{
    public enum MatchingPolicy { MatchDisabled, MatchEnabled, MatchEnabledCustom, MatchEnabledTmpCustom }

    public enum PlotMessageIndex { DialogTitle, CancelJobButtonMessage, CancelSheetButtonMessage, SheetSetProgressCaption, SheetProgressCaption }

    public class PlotInfo : IDisposable
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        public bool IsValidated { get; internal set; }
        public void Dispose() { }
    }

    public class PlotInfoValidator : IDisposable
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; }

        /// <summary>A plot needs a layout and a device with a sheet.</summary>
        public void Validate(PlotInfo info)
        {
            PlotSettings ps = info.OverrideSettings ?? (PlotSettings)info.Layout.Object;
            if (info.Layout.IsNull || ps.PlotConfigurationName == "None" || ps.CanonicalMediaName == "") throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            info.IsValidated = true;
        }

        public void Dispose() { }
    }

    public class PlotPageInfo : IDisposable
    {
        public void Dispose() { }
    }

    public class PlotProgressDialog : IDisposable
    {
        public PlotProgressDialog(bool isPreview, int sheetCount, bool showCancelSheetButton) { }

        public void set_PlotMsgString(PlotMessageIndex index, string message) { }
        public bool IsVisible { get; set; }
        public string StatusMsgString { get; set; }
        public int LowerPlotProgressRange { get; set; }
        public int UpperPlotProgressRange { get; set; }
        public int PlotProgressPos { get; set; }
        public int LowerSheetProgressRange { get; set; }
        public int UpperSheetProgressRange { get; set; }
        public int SheetProgressPos { get; set; }
        public void OnBeginPlot() { }
        public void OnEndPlot() { }
        public void OnBeginSheet() { }
        public void OnEndSheet() { }
        public void Dispose() { }
    }

    public class PlotEngine : IDisposable
    {
        private int pages;
        private string output;

        public void BeginPlot(PlotProgressDialog dialog, object parameters) { }

        public void BeginDocument(PlotInfo info, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            if (!info.IsValidated) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            output = plotToFile ? fileName : "the device";
        }

        public void BeginPage(PlotPageInfo page, PlotInfo info, bool lastPage, object parameters)
        {
            if (output == null || !info.IsValidated) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            PlotSettings ps = info.OverrideSettings;
            Extents2d w = ps.PlotWindowArea;
            Console.Out.WriteLine("Plot page {0}: {1} {2} {3} on {4}, {5}, {6}, to {7}", ++pages, ps.PlotType,
                w.MinPoint, w.MaxPoint, ps.PlotConfigurationName, ps.CanonicalMediaName, ps.PlotRotation, output);
        }

        public void BeginGenerateGraphics(object parameters) { }
        public void EndGenerateGraphics(object parameters) { }
        public void EndPage(object parameters) { }
        public void EndDocument(object parameters) { output = null; }
        public void EndPlot(object parameters) { }
        public void Dispose() { }
    }

    public static class PlotFactory
    {
        public static PlotEngine CreatePublishEngine() { return new PlotEngine(); }
    }
}
