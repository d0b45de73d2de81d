/*
 * Drilling operation data: reference side index, drill diameter and hole depth.
 */
namespace FENDATIX.WoodTimber.BrepModel
{
    public class TODrill : TOperation
    {
        public int ReferenceSide;
        public double DrillDiam;
        public double HoleDepth;
    }
}
