/*
 * Groups the entities parsed from one package element and draws them. LoadData reads the name,
 * static flag, layer and visibility, then turns each "entity" element into a typed entity. Text
 * and dimension types go in TextEntities and the rest in Entities, so callers can draw the two
 * lists in separate passes with Draw and DrawTexts. Both passes skip dimension entities unless
 * dims are shown, and skip any entity whose package, parent entity or own visibility fails.
 * Packages named in the statics list always report Showed as true; others start hidden until
 * Showed is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using FENDATIX.Wood.Global;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;

namespace FENDATIX.FlexiRoof.DvxControls.Entities
{
    public class DvPackage
    {
        /// <summary>
        /// Filled only by LoadEntity; the public properties return these same lists, not copies.
        /// </summary>
        private List<DvEntity> textentities = new List<DvEntity>();
        private List<DvEntity> entities = new List<DvEntity>();
        /// <summary>
        /// Starts true, but LoadData sets it to false for non-static packages.
        /// </summary>
        private Boolean showed = true;

        public DvPackage()
        {

        }

        /// <summary>
        /// Everything is read in LoadData; the parameterless constructor leaves Visibility and Name
        /// null until LoadData is called.
        /// </summary>
        public DvPackage(DvView dvview, XmlElement xml, DvPropertiesList props, List<string> statics)
        {
            LoadData(dvview, xml, props, statics);
        }

        public DvVisibility Visibility { get; set; }
        public String Name { get; set; }
        public Boolean Static { get; set; } 

        public List<DvEntity> TextEntities
        {
            get
            {
                return textentities;
            }
        }

        public List<DvEntity> Entities
        {
            get
            {
                return entities;
            }
        }

        public DvLayer Layer { get; set; }
        /// <summary>
        /// A static package ignores writes and always reads as shown; for example, setting Showed =
        /// false on it has no effect.
        /// </summary>
        public Boolean Showed
        {
            get
            {
                if (Static) return true;
                return showed;
            }

            set
            {
                if (!Static) showed = value;
            }
        }

        /// <summary>
        /// Draws the non-text list. Each entity is wrapped in its own try, so an entity that
        /// throws, or whose visibility check throws, is skipped and the rest still draw.
        /// </summary>
        public void Draw(Graphics g, Boolean ShowDims, Boolean ShowClickAreas)
        {
            foreach (DvEntity ent in Entities)
            {
                if ((!ent.TreatAsDim) || (ShowDims))
                {
                    try
                    {
                        // An entity without a package skips only this check; otherwise the
                        // package's Showed flag and its conditions must both pass.
                        if (ent.ParentPackage != null)
                        {
                            if (!ent.ParentPackage.Visibility.Visible || !ent.ParentPackage.Showed) continue;
                        }

                        if (ent.ParentEntity != null && !ent.ParentEntity.Visibility.Visible) continue;
                        if (!ent.Visibility.Visible) continue;

                        // The transform is undone in reverse order afterwards, even if Draw
                        // throws, so each entity starts from the same coordinate frame.
                        g.TranslateTransform(ent.BasePoint.X, ent.BasePoint.Y);
                        g.RotateTransform(ent.Rotation);
                        try
                        {
                            ent.Draw(g, ShowDims, ShowClickAreas);
                        }
                        finally
                        {
                            g.RotateTransform(-ent.Rotation);
                            g.TranslateTransform(-ent.BasePoint.X, -ent.BasePoint.Y);
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Same checks and transforms as Draw, but over TextEntities, which hold the text and
        /// dimension entities.
        /// </summary>
        public void DrawTexts(Graphics g, Boolean ShowDims, Boolean ShowClickAreas)
        {
            foreach (DvEntity ent in TextEntities)
            {
                if ((!ent.TreatAsDim) || (ShowDims))
                {
                    try
                    {
                        if (ent.ParentPackage != null)
                        {
                            if (!ent.ParentPackage.Visibility.Visible || !ent.ParentPackage.Showed) continue;
                        }

                        if (ent.ParentEntity != null && !ent.ParentEntity.Visibility.Visible) continue;
                        if (!ent.Visibility.Visible) continue;


                        g.TranslateTransform(ent.BasePoint.X, ent.BasePoint.Y);
                        g.RotateTransform(ent.Rotation);
                        try
                        {
                            ent.Draw(g, ShowDims, ShowClickAreas);
                        }
                        finally
                        {
                            g.RotateTransform(-ent.Rotation);
                            g.TranslateTransform(-ent.BasePoint.X, -ent.BasePoint.Y);
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Static must be set before Showed. Once Static is true the setter ignores the write and
        /// the getter returns true, while a non-static package stores false and starts hidden. A
        /// missing name attribute throws here.
        /// </summary>
        public void LoadData(DvView dvview, XmlElement xml, DvPropertiesList props, List<String> statics)
        {
            Name = xml.Attributes["name"].Value;
            if (statics.Contains(Name))
            {
                Static = true;
                Showed = true;
            }
            else
            {
                Showed = false;
            }
            SetLayer(xml);

            XmlElement viscond = xml["visibility-conditions"];
            Visibility = new DvVisibility(viscond, props);

            // Passes this package as each entity's parent, which Draw checks before drawing the
            // entity.
            LoadEntity(dvview, xml, props, this);
        }


        private void LoadEntity(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            // GetElementsByTagName returns matching descendants at any depth, in document order,
            // not only direct children. Each type value maps to one class; unknown types are
            // ignored, and a missing type attribute throws.
            foreach (XmlElement element in xml.GetElementsByTagName("entity"))
            {
                switch (element.Attributes["type"].Value)
                {
                    case "text":
                        DvText text = new DvText(dvview, element, props, package);
                        textentities.Add(text);
                        break;
                    case "line":
                        DvLine line = new DvLine(dvview, element, props, package);
                        entities.Add(line);
                        break;
                    case "circle":
                        DvCircle circle = new DvCircle(dvview, element, props, package);
                        entities.Add(circle);
                        break;
                    case "shape":
                        DvShape shape = new DvShape(dvview, element, props, package);
                        entities.Add(shape);
                        break;
                    case "rectangle":
                        DvRectangle rect = new DvRectangle(dvview, element, props,package);
                        entities.Add(rect);
                        break;
                    // Dimensions go into the text list, so they are drawn in the DrawTexts pass
                    // with the texts.
                    case "dim-linear":
                        Dimensions.DvDimLinear dimlin = new Dimensions.DvDimLinear(dvview, element, props,package);
                        textentities.Add(dimlin);
                        break;
                    case "dim-angular":
                        Dimensions.DvDimAngular dimang = new Dimensions.DvDimAngular(dvview, element, props,package);
                        textentities.Add(dimang);
                        break;
                    case "dim-leader":
                        Dimensions.DvDimLeader dimleader = new Dimensions.DvDimLeader(dvview, element, props, package);
                        textentities.Add(dimleader);
                        break;
                }
            }
        }

        /// <summary>
        /// Upper-cases the layer name so it matches case-insensitively, then tries it as an enum
        /// name and, if that fails, with an "L" prefix; for example, "top" is tried as "TOP" and
        /// then "LTOP". A missing attribute, or two failed parses, gives BACKGROUND.
        /// </summary>
        private void SetLayer(XmlElement xml)
        {
            if (xml.Attributes["layer"] == null)
            {
                Layer = DvLayer.BACKGROUND;
                return;
            }
            
            try
            {
                string laystr = xml.Attributes["layer"].Value.ToUpper();
                try
                {
                    Layer = (DvLayer)Enum.Parse(typeof(DvLayer), laystr);
                }
                catch
                {
                    Layer = (DvLayer)Enum.Parse(typeof(DvLayer), "L" + laystr);
                }
            }
            catch
            {
                Layer = DvLayer.BACKGROUND;
            }
        }
        
    }
}
