/*
 * Holds one plate of the bill of materials: the constructor copies each argument into a property,
 * with the height and length going to the H and Length inherited from WObject. The outline, holes
 * and dimensions stay settable, so their lists can be replaced after construction, while every
 * other value is fixed once built.
 */
using System.Collections.Generic;

namespace FENDATIX.WOOD.BOMInterfaces.bom.items
{
    /// <summary>A plate of the bill of materials with its outline, holes and dimensions.</summary>
    public class Plate : WObject
    {
        public Plate(string artNr, string code, double b, double h, double lenght, int copies, int isRect, string plateId, int refIdx,
            string note, List<ObjShape> shape, List<PlateHole> holes, List<ObjDim> ordDims)
        {
            ArtNr = artNr;
            Code = code;
            B = b;
            H = h;
            Length = lenght;
            Copies = copies;
            IsRect = isRect;
            PlateId = plateId;
            RefIdx = refIdx;
            Note = note;
            // The lists are stored as passed, not copied, so the caller and the plate share the
            // same list objects.
            Shape = shape;
            Holes = holes;
            OrdDims = ordDims;
        }

        public string ArtNr { get; }
        public string Code { get; }
        public double B { get; }
        public int Copies { get; }
        public int IsRect { get; }
        public string PlateId { get; }
        public int RefIdx { get; }
        public string Note { get; }
        public List<ObjShape> Shape { get; set; }
        public List<PlateHole> Holes { get; set; }
        public List<ObjDim> OrdDims { get; set; }
    }
}
