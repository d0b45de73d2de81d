/*
 * Maps two DvProperty objects to integer settings: outer holds a count, and inner packs two flags
 * as 0 for off, 1 for drawn, and 2 for drawn and shortened.
 */
using System.ComponentModel;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.Wood.Global;
using System.Xml.Serialization;

namespace FENDATIX.FlexiRoof.rf_gs.Component
{
    public class WindowSide: IStructureProperty
    {
        /// <summary>
        /// Must be non-null before supp_draw or supp_shorten is used.
        /// </summary>
        public DvProperty inner
        {
            get;
            set;
        }
        public DvProperty outer
        {
            get;
            set;
        }

        public int count
        {
            get { return (int)outer.Value; }
            set { outer.Value = value; }
        }

        public int supp_draw
        {
            // Reads 1 when inner is 1 or 2, and 0 otherwise.
            get { return ((int)inner.Value > 0 ? 1 : 0); }
            set
            {
                // Enabling drawing keeps any existing shorten state: an inner value of 2 stays 2,
                // and anything else becomes 1.
                if (value == 0)
                {
                    inner.Value = 0;
                }
                else if (supp_shorten == 1)
                {
                    inner.Value = 2;
                }
                else
                {
                    inner.Value = 1;
                }
            }
        }

        public int supp_shorten
        {
            get { return ((int)inner.Value == 2 ? 1 : 0); }
            set
            {
                // Shortening needs drawing: while inner is 0, setting 1 leaves it at 0, so set
                // supp_draw first.
                if (supp_draw == 0)
                {
                    inner.Value = 0;
                }
                else if (value == 1)
                {
                    inner.Value = 2;
                }
                else
                {
                    inner.Value = 1;
                }
            }
        }
    }
}
