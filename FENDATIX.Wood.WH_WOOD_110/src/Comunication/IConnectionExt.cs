/*
 * Defines two property containers for structure data with no behaviour beyond defaults.
 * EmpthyCfgFrm carries widths, heights, codes, article numbers and int flags for bottom, left,
 * right and top members, and sets eight of those flags to 1 when constructed. Plate carries sheet
 * settings such as material text, sheet size, rotation, overhangs and gaps, and guards its mater
 * text with a fixed-length check.
 */
namespace FENDATIX.Wood.WH_WOOD_110.Comunication
    {
    public class EmpthyCfgFrm : ICfgFrm, FENDATIX.Wood.Global.IStructureProperty
        {
        /// <summary>
        /// Only these eight flags start at 1; every other int, including the Doub flags and top_tip
        /// (separate from TopTip), stays 0, and every string stays null.
        /// </summary>
        public EmpthyCfgFrm ()
            {
            TopTip = 1;
            DsxIm32 = 1;
            LDRIm31 = 1;
            LSXIm21 = 1;

            LHRIm11 = 1;
            RHRIm13 = 1;
            RDRIm33 = 1;
            RSXIm23 = 1;
            }

        public int bott_B { set; get; }

        public int bott_H { set; get; }

        public string bott_code { set; get; }

        public string bott_art_nr { set; get; }

        public string im32 { set; get; }

        public int le_B { set; get; }

        public int le_H { set; get; }

        public string le_art_nr { set; get; }

        public string le_code { set; get; }

        public string im21 { set; get; }

        public string im11 { set; get; }

        public string im31 { set; get; }

        public int ri_B { set; get; }

        public int ri_H { set; get; }

        public string ri_art_nr { set; get; }

        public string ri_code { set; get; }

        public string im23 { set; get; }

        public string im13 { set; get; }

        public string im33 { set; get; }

        public int top_B { set; get; }

        public int top_H { set; get; }

        public string top_art_nr { set; get; }

        public string top_code { set; get; }

        public string im12 { set; get; }

        public string ends { set; get; }

        public int top_tip { set; get; }

        public int DoubIm32Bottom { set; get; }

        public int DoubIm23Right { set; get; }

        public int DoubIm21Left { set; get; }

        public int DoubIm12Top { set; get; }

        public int LHRIm11 { set; get; }

        public int RHRIm13 { set; get; }

        public int TopTip { set; get; }

        public int DsxIm32 { set; get; }

        public int LSXIm21 { set; get; }

        public int LDRIm31 { set; get; }

        public int RDRIm33 { set; get; }

        public int RSXIm23 { set; get; }
        }

    public class Plate : IPlate, FENDATIX.Wood.Global.IStructureProperty
        {
        /// <summary>
        /// Because _mater starts empty, mater reads as the default text until a 46-character value
        /// is assigned.
        /// </summary>
        string _mater = "";
        public Plate ()
            {
            // code alone starts as an empty string; the other properties keep their zero defaults.
            code = "";
            }
        public int draw { set; get; }

        /// <summary>
        /// Any assigned value whose length is not exactly 46 is swapped for the default text, and
        /// the getter repeats the check on _mater. For example, assigning a 10-character string
        /// stores the default. Assigning null throws on value.Length instead of falling back.
        /// </summary>
        public string mater { set { if (value.Length != 46) { _mater = "12 mm Fermacell                      1200x3600"; } else { _mater = value; } } get { if (_mater.Length != 46) { return "12 mm Fermacell                      1200x3600"; } else { return _mater; } } }

        public double mat_size_x { set; get; }

        public double mat_size_y { set; get; }

        public int rot { set; get; }

        public int auto_rot { set; get; }

        public int ignore_holes { set; get; }

        public double l_over { set; get; }

        public double r_over { set; get; }

        public double t_over { set; get; }

        public double b_over { set; get; }

        public double offset2LA1 { set; get; }

        public double gapH { set; get; }

        public double gapV { set; get; }

        public string code { set; get; }
        }
    }
