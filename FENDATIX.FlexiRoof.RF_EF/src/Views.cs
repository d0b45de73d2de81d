using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.RF_EF
{
    /// <summary>
    /// Where the top and bottom views stand in the cell, and whether the bottom one is drawn.
    /// </summary>
    public class Views : IStructureProperty
    {
        public Views()
        {
            top = new ViewPosition();
            bottom = new ViewPosition();
        }

        public ViewPosition top { get; }
        public ViewPosition bottom { get; }
    }

    public class ViewPosition : IStructureProperty
    {
        public double x { get; set; }
        public double y { get; set; }
        public int use { get; set; }
    }
}
