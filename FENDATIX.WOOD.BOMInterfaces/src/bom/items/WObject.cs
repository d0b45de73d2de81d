namespace FENDATIX.WOOD.BOMInterfaces.bom.items
{
    /// <summary>A part of the bill of materials, by its size.</summary>
    public class WObject
    {
        public double H { get; set; }
        public double Length { get; set; }
    }
}
