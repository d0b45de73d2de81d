/*
 * Keeps delivery entries in seven parallel lists, one index per entry, and moves them to and from
 * a DeliveryDataSet: FillDeliveryDataSet writes one row per entry, and RefreshDataFromDataSet
 * reads copy counts back by the same index.
 */
using System.Collections.Generic;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.WH_WOOD_973.Properties;

namespace FENDATIX.Wood.WH_WOOD_973
{
    public class DeliveryData : IStructureProperty
    {
        /// <summary>
        /// All seven lists must hold equal counts, since both methods loop to names.Count and index
        /// the others with it.
        /// </summary>
        private List<string> names;
        private List<string> types;
        private List<string> sheets_number;
        private List<string> statusses;
        private List<string> dates;
        private List<short> asdrawn;
        private List<short> asmirrored;

        public DeliveryData()
        {
            names = new List<string>();
            types = new List<string>();
            statusses = new List<string>();
            dates = new List<string>();
            sheets_number = new List<string>();
            asdrawn = new List<short>();
            asmirrored = new List<short>();
        }
        /// <summary>
        /// Getters return the lists themselves, so callers fill entries through them.
        /// </summary>
        public List<string> name
        {
            get { return names; }
        }

        public List<string> type
        {
            get { return types; }
        }

        public List<string> status
        {
            get { return statusses; }
        }

        public List<string> date
        {
            get { return dates; }
        }

        public List<string> sheet_number
        {
            get { return sheets_number; }
        }

        public List<short> copies_asdrawn
        {
            get { return asdrawn; }
        }

        public List<short> copies_mirrored
        {
            get { return asmirrored; }
        }

        public void RefreshDataFromDataSet(DeliveryDataSet dds)
        {
            // Table row n is taken as entry n, so rows must stay in the order FillDeliveryDataSet
            // added them.
            for (int n=0; n < name.Count; n++)
            {
                copies_asdrawn[n] = (short)dds.TableDelivery[n].Copies_As_Drawn;
                copies_mirrored[n] = (short)dds.TableDelivery[n].Copies_As_Mirrored;
            }
        }

        public void FillDeliveryDataSet(DeliveryDataSet dds)
        {
            for (int n = 0; n < name.Count; n++)
            {
                // Any type but exactly "roof", such as "Roof", gets the wall image.
                dds.TableDelivery.AddTableDeliveryRow(name[n], type[n], sheet_number[n], date[n], status[n], copies_asdrawn[n], copies_mirrored[n], type[n]=="roof" ? Resources.roof : Resources.wall);
            }
        }
    }
}
