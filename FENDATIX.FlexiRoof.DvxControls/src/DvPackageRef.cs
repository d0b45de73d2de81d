/*
 * Pairs a package with a visibility, a property and a value for that property, all set by the
 * constructor; the class only stores them and adds no behaviour.
 */
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;

namespace FENDATIX.FlexiRoof.DvxControls.Entities
{
    public class DvPackageRef
    {
        public DvPackageRef(DvPackage pack, DvVisibility vis, object paramvalue, DvProperty prop)
        {
            Package = pack;
            Visibility = vis;
            ParamValue = paramvalue;
            Param = prop;
        }

        public DvPackage Package { get; set; }
        public DvVisibility Visibility { get; set; }
        public object ParamValue { get; set; }
        public DvProperty Param { get; set; }
    }
}
