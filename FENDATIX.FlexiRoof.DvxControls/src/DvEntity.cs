/*
 * Base type for drawable entities. LoadData reads the settings that every entity shares from its
 * XML element, and subclasses override it, calling this version first, then add their own fields.
 * Draw does nothing here; DvPackage wraps each call in a translate to BasePoint and a rotate by
 * Rotation.
 */
using System;
using System.Xml;
using System.Drawing;
using FENDATIX.Wood.Global;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;

namespace FENDATIX.FlexiRoof.DvxControls.Entities
{
    public class DvEntity
    {
        public DvVisibility Visibility { get; set; }
        public Boolean TreatAsDim { get; set; }
        public DvPoint BasePoint { get; set; }

        public DvPackage ParentPackage { get; set; }
        public DvEntity ParentEntity { get; set; }
        public float Rotation { get; set; }

        public virtual void Draw(Graphics g, bool showDims, bool showClicks) {
        }

        public virtual void LoadData(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package) {
            ParentPackage = package;
            Visibility = new DvVisibility(xml["visibility-conditions"], props);
            TreatAsDim = (xml["treat-as-dim"] != null) ? ((xml["treat-as-dim"].Attributes["value"].Value == "true") ? true : false) : false;
            BasePoint = (xml["base-point"] != null) ? new DvPoint(xml["base-point"]) : new DvPoint(0F, 0F);
            // The XML angle is in radians and is converted to degrees for
            // Graphics.RotateTransform; for example, 1.5708 gives about 90.
            Rotation = (xml["rotation"] != null) ? ((Globals.ParseFloat(xml["rotation"].Attributes["value"].Value) * 180) / (float)Math.PI) : 0;
        }
    }
}
