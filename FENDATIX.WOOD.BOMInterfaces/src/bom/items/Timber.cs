using System;
using System.Collections.Generic;
using System.Linq;
using FENDATIX.WOOD.BOMInterfaces.bom.dataset;

namespace FENDATIX.WOOD.BOMInterfaces.bom.items
{
    /// <summary>An end of a timber in its side view: the inclination is the top view's end angle, in degrees.</summary>
    public class TimberEnd
    {
        internal TimberEnd(double inclin) { Inclin = inclin; }

        public double Inclin { get; }
    }

    /// <summary>
    /// A timber of the bill of materials with its outlines, dimensions and holes in the three
    /// views: the cross-section (SideRef 0), the top (1) and the side (2).
    /// </summary>
    public class Timber : WObject
    {
        public string TimberId { get; private set; }
        public double B { get; private set; }
        public int Refldx { get; private set; }
        public TimberEnd SideLeftEnd { get; private set; }
        public TimberEnd SideRightEnd { get; private set; }
        public List<ObjShape> CSShape { get; private set; }
        public List<ObjShape> TopShape { get; private set; }
        public List<ObjShape> SideShape { get; private set; }
        public List<ObjDim> CSShapeDims { get; private set; }
        public List<ObjDim> TopShapeDims { get; private set; }
        public List<ObjDim> SideShapeDims { get; private set; }
        public List<TimberHole> TopShapeHoles { get; private set; }
        public List<TimberHole> SideShapeHoles { get; private set; }

        /// <summary>The timber of a row, with the shape, dimension and hole rows of its data set.</summary>
        public static Timber ParseTimber(BomDataSet.TimberRow row)
        {
            var ds = (BomDataSet)row.Table.DataSet;
            string id = row.TimberId;
            var shapes = ds.TimberShape.Where(s => s.TimberId == id).OrderBy(s => s.OrderNum).ToList();
            var dims = ds.TimberShapeDims.Where(d => d.TimberID == id).ToList();
            var holes = ds.TimberHole.Where(h => h.TimberId == id).OrderBy(h => h.HoleN).ThenBy(h => h.HoleOrder).ToList();
            Func<int, List<ObjShape>> shape = side => shapes.Where(s => s.SideRef == side)
                .Select(s => new ObjShape(0, id, s.X, s.Y, s.OrderNum, s.Angle)).ToList();
            Func<int, List<ObjDim>> dim = side => dims.Where(d => d.SideRef == side)
                .Select(d => new ObjDim(id, d.Side, d.Value)).Distinct().ToList();
            Func<int, List<TimberHole>> hole = side => holes.Where(h => h.SideRef == side)
                .Select(h => new TimberHole(id, h.SideRef, (int)h.HoleN, h.X, h.Y, h.Radius, h.HoleOrder)).ToList();
            return new Timber
            {
                TimberId = id,
                B = row.B,
                H = row.H,
                Length = row.Length,
                Refldx = row.ReflDx,
                SideLeftEnd = new TimberEnd(row.TL_Alfa * 180 / Math.PI),
                SideRightEnd = new TimberEnd(row.TR_Alfa * 180 / Math.PI),
                CSShape = shape(0),
                TopShape = shape(1),
                SideShape = shape(2),
                CSShapeDims = dim(0),
                TopShapeDims = dim(1),
                SideShapeDims = dim(2),
                TopShapeHoles = hole(1),
                SideShapeHoles = hole(2)
            };
        }
    }
}
