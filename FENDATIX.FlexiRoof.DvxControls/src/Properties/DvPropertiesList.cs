/*
 * Builds a name-keyed dictionary of properties from the "param" elements, then loads each
 * property's conditions in a second pass, because a condition looks up other properties that must
 * already be in the list. A repeated name makes Add throw.
 */
using System.Collections.Generic;
using System.Xml;

namespace FENDATIX.FlexiRoof.DvxControls.Entities.Properties
{
    public class DvPropertiesList : Dictionary<string, DvProperty>
    {
        public DvPropertiesList(XmlElement xml, Dictionary<string, string> cfg)
        {
            if (xml != null)
            {
                foreach (XmlElement item in xml.GetElementsByTagName("param"))
                {
                    DvProperty prop = new DvProperty(item, this, cfg);
                    this.Add(prop.Name, prop);
                }
            }

            foreach(DvProperty item in this.Values) {
                item.LoadConditions();
            }
        }
    }
}
