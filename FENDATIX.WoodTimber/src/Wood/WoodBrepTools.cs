namespace FENDATIX.WoodTimber.Wood
{
    using Autodesk.AutoCAD.DatabaseServices;

    using FENDATIX.WoodTimber.Tools;

    /// <summary>
    /// The tolerance and outline helpers of Tools, called as extensions.
    /// </summary>
    public static class WoodBrepTools
    {
        public static bool IsSameValue(this double v1, double v2)
        {
            return PointsTools.IsSameValue(v1, v2);
        }

        public static WPoint2dCollection GetWPoints(this Region region)
        {
            return WRegion.GetWPoints(region);
        }
    }
}
