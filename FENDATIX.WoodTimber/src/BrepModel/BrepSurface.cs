/*
 * Base class for faces of a timber's boundary model, holding classification flags, a reference
 * side and an attached operation. Its virtual hooks do nothing or return an empty list, so only
 * derived faces such as BrepPlane link neighbours or set indices.
 */
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;

namespace FENDATIX.WoodTimber.BrepModel
{
    public class BrepSurface
    {
        public int SideIndex { get; set; }
        public eReferenceSide ReferenceSide { get; set; }
        public bool IsTopSurface { get; set; }
        public bool IsEndSurface { get; set; }
        public bool IsPlane { get; set; }
        public bool IsCylinder { get; set; }
        public TOperation Operation { get; set; }
     
        public enum eReferenceSide { NoReference = 0, SideTop = 3, TopBottom = 2, SideBottom = 1, TopTop = 4 }

        public virtual void AddNextSurface(BrepSurface bs)
        {
        }

        public virtual List<BrepSurface> GetPerpendicularNextSurfaces(bool SkipBase, bool csOnly = false)
        {
            return new List<BrepSurface>();
        }
        public virtual void SetIndex(Timber parentTimber)
        {
        }

        public BrepSurface(ExternalBoundedSurface surface)
        {
        }
    }
}
