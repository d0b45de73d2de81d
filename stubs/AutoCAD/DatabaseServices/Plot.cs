// Stand-in for the CAD host's plot settings API (the host cannot be had here): a layout's plot
// settings and the validator that sets them. The host's plotters are two devices that offer
// the ISO sheets, whose canonical media names carry their paper size; its plot style tables
// are the three named below.
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum PlotType { Display, Extents, Limits, View, Window, Layout }

    public enum StdScaleType { ScaleToFit, StdScale1To1 }

    public enum PlotRotation { Degrees000, Degrees090, Degrees180, Degrees270 }

    public enum PlotSettingsShadePlotType { AsDisplayed, Wireframe, Hidden, Rendered }

    public struct Extents2d
    {
        public Extents2d(double minX, double minY, double maxX, double maxY)
        {
            MinPoint = new Point2d(minX, minY);
            MaxPoint = new Point2d(maxX, maxY);
        }

        public Point2d MinPoint { get; }
        public Point2d MaxPoint { get; }
    }

    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { ModelType = modelType; }

        public bool ModelType { get; }
        public string PlotConfigurationName { get; internal set; } = "None";
        public string CanonicalMediaName { get; internal set; } = "";
        public PlotType PlotType { get; internal set; } = PlotType.Display;
        public PlotRotation PlotRotation { get; internal set; }
        public Extents2d PlotWindowArea { get; internal set; }
        public string CurrentStyleSheet { get; internal set; } = "";
        public bool PlotCentered { get; internal set; }
        public bool UseStandardScale { get; internal set; }
        public StdScaleType StdScaleType { get; internal set; }
        public bool PlotPlotStyles { get; set; }
        public bool PrintLineweights { get; set; }
        public PlotSettingsShadePlotType ShadePlot { get; set; }

        /// <summary>The sheet's width and height in millimetres, read from the media name.</summary>
        public Point2d PlotPaperSize
        {
            get
            {
                // The size is read from the media name here, unlike the host, which takes it from
                // the device's media data. ISO_full_bleed_A3_(420.00_x_297.00_MM) gives (420,
                // 297), and a name with no such size, as the empty one of device None, gives (0,
                // 0).
                Match m = Regex.Match(CanonicalMediaName, @"\((\d+(?:\.\d+)?)_x_(\d+(?:\.\d+)?)_MM\)");
                return m.Success ? new Point2d(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)) : new Point2d();
            }
        }

        public void CopyFrom(DBObject source)
        {
            var s = (PlotSettings)source;
            PlotConfigurationName = s.PlotConfigurationName;
            CanonicalMediaName = s.CanonicalMediaName;
            PlotType = s.PlotType;
            PlotRotation = s.PlotRotation;
            PlotWindowArea = s.PlotWindowArea;
            CurrentStyleSheet = s.CurrentStyleSheet;
            PlotCentered = s.PlotCentered;
            UseStandardScale = s.UseStandardScale;
            StdScaleType = s.StdScaleType;
            PlotPlotStyles = s.PlotPlotStyles;
            PrintLineweights = s.PrintLineweights;
            ShadePlot = s.ShadePlot;
        }
    }

    public class PlotSettingsValidator : System.IDisposable
    {
        /// <summary>
        /// These are fixed lists here, unlike the host, whose devices, sheets and style tables are
        /// those installed on the machine. Every device but None offers the same five sheets.
        /// </summary>
        private static readonly string[] Devices = { "None", "AutoCAD PDF (General Documentation).pc3" };
        private static readonly string[] Media = { "ISO_full_bleed_A4_(297.00_x_210.00_MM)", "ISO_full_bleed_A3_(420.00_x_297.00_MM)", "ISO_full_bleed_A2_(594.00_x_420.00_MM)", "ISO_full_bleed_A1_(841.00_x_594.00_MM)", "ISO_full_bleed_A0_(1189.00_x_841.00_MM)" };
        private static readonly string[] StyleSheets = { "acad.ctb", "monochrome.ctb", "acad.stb" };

        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        private static StringCollection List(string[] items)
        {
            var list = new StringCollection();
            list.AddRange(items);
            return list;
        }

        public StringCollection GetPlotDeviceList() { return List(Devices); }

        public StringCollection GetCanonicalMediaNameList(PlotSettings ps) { return List(ps.PlotConfigurationName == "None" ? new string[0] : Media); }

        public StringCollection GetPlotStyleSheetList() { return List(StyleSheets); }

        /// <summary>A device the host does not have, or a medium it does not offer, is refused; no medium keeps the first.</summary>
        public void SetPlotConfigurationName(PlotSettings ps, string device, string media)
        {
            if (!Devices.Contains(device) || (media != null && !Media.Contains(media))) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            ps.PlotConfigurationName = device;
            ps.CanonicalMediaName = media ?? (device == "None" ? "" : Media[0]);
        }

        /// <summary>
        /// This does nothing here, as the lists are fixed; the host reloads its device and media
        /// lists.
        /// </summary>
        public void RefreshLists(PlotSettings ps) { }

        public void SetPlotType(PlotSettings ps, PlotType type) { ps.PlotType = type; }

        public void SetUseStandardScale(PlotSettings ps, bool use) { ps.UseStandardScale = use; }

        public void SetStdScaleType(PlotSettings ps, StdScaleType type) { ps.StdScaleType = type; }

        public void SetPlotCentered(PlotSettings ps, bool centered) { ps.PlotCentered = centered; }

        public void SetPlotRotation(PlotSettings ps, PlotRotation rotation) { ps.PlotRotation = rotation; }

        public void SetPlotWindowArea(PlotSettings ps, Extents2d area) { ps.PlotWindowArea = area; }

        public void SetCurrentStyleSheet(PlotSettings ps, string name)
        {
            if (!StyleSheets.Contains(name)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
            ps.CurrentStyleSheet = name;
        }

        public void Dispose() { }
    }
}
