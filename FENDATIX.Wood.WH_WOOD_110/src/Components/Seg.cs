/*
 * Holds four lists of Point2d vertices, podlaha, strop, rside and lside, each created empty in the
 * constructor so callers can append points without first allocating one; a setter can still
 * replace any list.
 */
using Autodesk.AutoCAD.Geometry;
using FENDATIX.Wood.Global;
using System.Collections.Generic;

namespace FENDATIX.Wood.WH_WOOD_110.Components
    {
    public class Seg : IStructureProperty
        {
        public Seg ()
            {
            podlaha= new List<Point2d> ();
            strop= new List<Point2d> ();
            rside= new List<Point2d> ();
            lside= new List<Point2d> ();
            }

        public List<Point2d> podlaha { set; get; }

        public List<Point2d> strop { set; get; }

        public List<Point2d> rside { set; get; }

        public List<Point2d> lside { set; get; }
        }
    }
