/*
 * Turns a polygon from the view's XML into a clickable area that switches which of several
 * packages is shown, keyed by the value of one property. LoadData builds a table from each
 * package-ref's parsed param-value to a DvPackageRef, hides every referenced package, and then
 * shows the one matching the property's current value. MouseClick and outside changes to the
 * property move the selection, and the SelectedPackage setter keeps exactly one package visible
 * and raises SelectedChanged. CreateClickPoly must run after the polyline is loaded, because
 * MouseOverTest hit-tests against the placed outline it builds.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Clickable
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using FENDATIX.FlexiRoof.DvxControls.Components;

    public class DvClickShapeArea : DvShape
    {
        public delegate void DvClickAreaEventHandler(DvClickShapeArea area);

        /// <summary>
        /// Keys are the parsed param-value of each package-ref, boxed as int, float or string
        /// according to Param.Type. A lookup with Param.Value only matches when the runtime type
        /// and the value are both equal, so a key of 2 (int) does not match 2f.
        /// </summary>
        private Dictionary<object, DvPackageRef> refs = new Dictionary<object, DvPackageRef>();

        private DvPackage selectedPackage;

        /// <summary>
        /// The outline after it is rotated by Rotation and moved by BasePoint, as built in
        /// CreateClickPoly. It stays null until a polyline with at least one point has been
        /// processed.
        /// </summary>
        protected PointF[] ClickablePoly;

        public DvClickShapeArea()
        {
        }

        public DvClickShapeArea(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            this.LoadData(dvview, xml, props, package);
        }

        public string Action
        {
            get;
            set;
        }

        public string ToolTip
        {
            get;
            set;
        }

        public DvProperty Param
        {
            get;
            set;
        }

        public Dictionary<object, DvPackageRef> References
        {
            get
            {
                return this.refs;
            }
        }

        /// <summary>
        /// An Action of "none" disables hit testing. Otherwise the mouse position is tested against
        /// a copy of ClickablePoly. Any exception, such as ClickablePoly still being null, counts
        /// as a miss.
        /// </summary>
        public bool MouseOverTest(System.Windows.Forms.MouseEventArgs e, System.Drawing.Drawing2D.Matrix matrix)
        {
            if (this.Action == "none")
            {
                return false;
            }

            try
            {
                return DvPolyline.PointInPolygon(new PointF(e.X, e.Y), (PointF[])this.ClickablePoly.Clone());
            }
            catch
            {
                return false;
            }
        }

        public bool Highlight
        {
            get; set;
        }

        /// <summary>
        /// Fills and outlines the local, untransformed pointfordraw, so the caller's Graphics
        /// transform decides where it lands. Alpha 100 keeps the purple and white overlays partly
        /// see-through, and the white Highlight layer is painted over the purple one.
        /// </summary>
        public override void Draw(Graphics g, bool showDims, bool showClicks)
        {
            if (showClicks)
            {
                g.FillPolygon(new SolidBrush(Color.FromArgb(100, Color.Purple)), this.pointfordraw);
                g.DrawPolygon(new Pen(Color.Purple) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash }, this.pointfordraw);
            }

            if (this.Highlight)
            {
                g.FillPolygon(new SolidBrush(Color.FromArgb(100, Color.White)), this.pointfordraw);
            }
        }

        public event DvClickAreaEventHandler SelectedChanged;

        public event DvClickAreaEventHandler Click;

        public DvPackage SelectedPackage
        {
            get
            {
                return this.selectedPackage;
            }

            // The previous package is hidden before the new one is shown, so only the selected
            // package stays visible. The value must not be null, because Showed is set on it
            // before SelectedChanged is raised.
            set
            {
                if (this.selectedPackage != null)
                {
                    this.selectedPackage.Showed = false;
                }
                this.selectedPackage = value;
                this.selectedPackage.Showed = true;
                if (this.SelectedChanged != null)
                {
                    this.SelectedChanged(this);
                }
            }
        }

        /// <summary>
        /// The action attribute and the package-refs element with its param-name are required, and
        /// XML without them throws here. Param is bound only when props holds that name, and its
        /// ValueSet handler keeps the selection in step with later changes.
        /// </summary>
        public override void LoadData(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            base.LoadData(dvview, xml, props, package);
            this.Action = xml.Attributes["action"].Value;

            this.ToolTip = xml["tooltip-text"] != null ? xml["tooltip-text"].Attributes["value"].Value : "";

            string param_name = xml["package-refs"].Attributes["param-name"].Value;
            if (props.ContainsKey(param_name))
            {
                this.Param = props[param_name];
                this.Param.ValueSet += Param_ValueSet;
            }
            this.References.Clear();
            // Each package-ref is matched by name to the first package in dvview.Packages with
            // that name. A ref with no matching package is skipped silently.
            foreach (System.Xml.XmlNode pckref_node in xml.GetElementsByTagName("package-ref"))
            {
                string pckname = pckref_node.Attributes["package-name"].Value;
                foreach (DvPackage package2 in dvview.Packages)
                {
                    if (package2.Name == pckname)
                    {
                        object pckval;
                        // The text is parsed to the same type the property holds, so keys can be
                        // compared with Param.Value. For example, INTEGER refs "1", "2", "3" give
                        // keys 1, 2, 3.
                        switch (Param.Type)
                        {
                            case DvPropertyType.INTEGER:
                                pckval = int.Parse(pckref_node.Attributes["param-value"].Value); 
                                break;
                            case DvPropertyType.REAL:
                                pckval = FENDATIX.Wood.Global.NumParse.GetFloat(pckref_node.Attributes["param-value"].Value);
                                break;
                            default:
                                pckval = pckref_node.Attributes["param-value"].Value; 
                                break;
                        }

                        // Every referenced package starts hidden; the selection step below shows
                        // just one of them.
                        package2.Showed = false;
                        DvPackageRef pckref = new DvPackageRef(package2, new DvVisibility(pckref_node["visibility-condition"], props), pckval, props[pckref_node.Attributes["param-name"].Value]);
                        // Add throws if two refs parse to the same value.
                        this.References.Add(pckval, pckref);
                        break;
                    }
                }
            }

            // A missing key, or a null Param.Value, falls through to the first key the dictionary
            // enumerates. With no references at all, First throws from inside the catch.
            try
            {
                this.SelectedPackage = this.References[this.Param.Value].Package;
            }
            catch (Exception ex)
            {
                Param.Value = this.References.Keys.First();
                this.SelectedPackage = this.References[this.Param.Value].Package;
            }

            this.Highlight = false;
            this.LinePen = new Pen(Color.Purple);
            this.LinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.FillStyle = new SolidBrush(System.Drawing.Color.FromArgb(100, Color.Purple));
            this.CreateClickPoly();
        }

        /// <summary>
        /// Click is raised before the value changes. Then Param.Value steps through the keys in
        /// enumeration order: a left click moves to the next key, a right click to the previous
        /// one, and both wrap around. With keys [1, 2, 3], a left click on 3 gives 1 and a right
        /// click on 1 gives 3. Other buttons leave the value unchanged.
        /// </summary>
        public void MouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            if (Click != null)
                Click(this);

            if (References != null && References.Count > 0)
            {
                var refarray = this.References.Keys.ToArray();
                for (int i = 0; i < refarray.Length; i++)
                {
                    // Equals is used because the keys are boxed objects, and == would compare
                    // references.
                    if (refarray[i].Equals(Param.Value))
                    {
                        if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        {
                            if (i != refarray.Length - 1)
                            {
                                Param.Value = refarray[i + 1];
                                break;
                            }
                            else
                            {
                                Param.Value = refarray[0];
                                break;
                            }
                        }
                        else if (e.Button == System.Windows.Forms.MouseButtons.Right)
                        {
                            if (i != 0)
                            {
                                Param.Value = refarray[i - 1];
                                break;
                            }
                            else
                            {
                                Param.Value = refarray[refarray.Length - 1];
                                break;
                            }
                        }
                    }
                }
                // If Param.Value matches no key, the current package stays selected.
                if (this.References.ContainsKey(this.Param.Value))
                    this.SelectedPackage = this.References[this.Param.Value].Package;
            }
        }

        /// <summary>
        /// Runs when the bound property is set elsewhere. Values with no matching reference leave
        /// the selection as it is.
        /// </summary>
        void Param_ValueSet(object sender, EventArgs e)
        {
            if (References.ContainsKey(Param.Value))
                SelectedPackage = References[Param.Value].Package;
        }

        /// <summary>
        /// Does nothing for an empty polyline. Otherwise it builds two separate arrays:
        /// pointfordraw in local coordinates for Draw, and ClickablePoly placed in the view for
        /// MouseOverTest.
        /// </summary>
        public void CreateClickPoly()
        {
            if (this.Polyline.Points.Length != 0)
            {
                this.pointfordraw = this.Polyline.GetPointForDraw();

                try
                {
                    // Apply rtans and rotate
                    this.ClickablePoly = this.Polyline.GetPointForDraw();

                    // Translate and then Rotate with the default prepend order rotates the points
                    // about the origin first, in degrees, and then moves them by BasePoint. For
                    // example, (10,0) with Rotation 90 and BasePoint (100,50) becomes (0,10) and
                    // then (100,60).
                    Matrix matrix = new Matrix();
                    matrix.Translate(this.BasePoint.X, this.BasePoint.Y);
                    matrix.Rotate(this.Rotation);
                    matrix.TransformPoints(ClickablePoly);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }


    }
}
