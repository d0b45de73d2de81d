/*
 * Holds two string lists, r_double and l_double, as a structure property.
 */
using FENDATIX.Wood.Global;
using System.Collections.Generic;

namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public class T2_lst : IStructureProperty
    {
        public T2_lst()
        {
            // Both lists start empty, not null, though the public setters can still replace them.
            r_double = new List<string>();
            l_double = new List<string>();
        }
        public List<string> r_double { get; set; }
        public List<string> l_double { get; set; }
    }
}
