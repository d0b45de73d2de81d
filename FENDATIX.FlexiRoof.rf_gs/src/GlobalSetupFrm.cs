/*
 * Builds the roof's global setup dialog from two parts: a GlobalSetup object handed to the base
 * dialog through Data, and a table of boxes added to Body. The constructor stores the foil boxes
 * in the setup's isolation_foil and the scale, prefix and offset boxes in its common_data. These
 * members are hidden from the grid, so code that reads the setup reaches the same controls the
 * user fills. SetControl fills the lists of the foil and scale boxes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.FlexiRoof.rf_gs.Communication;
using FENDATIX.FlexiRoof.rf_gs.Component;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.Global.Components;

namespace FENDATIX.FlexiRoof.rf_gs
{
    /// <summary>
    /// The roof's global setup (ShowRFGS): its timber, battens, plates, insulation with its
    /// foils, tengel and window sides in a property grid, and the common data (scale, name
    /// prefix, label offsets) and the foils in their boxes.
    /// </summary>
    public class GlobalSetupFrm : PropertyListDialog
    {
        private readonly UcFoil top_foil = new UcFoil { Name = "top_foil" };
        private readonly UcFoil bottom_foil = new UcFoil { Name = "bottom_foil" };
        private readonly ScaleBox scalebox = new ScaleBox { Name = "scalebox" };
        private readonly TextBox prefixbox = new TextBox { Name = "prefixbox" };
        private readonly DoubleBox xoffsetbox = new DoubleBox { Name = "xoffsetbox" };
        private readonly DoubleBox yoffsetbox = new DoubleBox { Name = "yoffsetbox" };
        /// <summary>
        /// Made once per dialog, so Data always returns this one object.
        /// </summary>
        private readonly GlobalSetup setup = new GlobalSetup();

        public GlobalSetupFrm()
        {
            // The foil boxes themselves are stored as the foils, so the setup holds the controls,
            // not copies of their values.
            setup.isolation_foil.top_foil = top_foil;
            setup.isolation_foil.bottom_foil = bottom_foil;
            setup.common_data = new CommonData { scalebox = scalebox, prefixbox = prefixbox, xoffsetbox = xoffsetbox, yoffsetbox = yoffsetbox };
            // Four columns give each row two label and box pairs; AutoSize lets the table take the
            // boxes' size.
            var boxes = new TableLayoutPanel { ColumnCount = 4, AutoSize = true };
            AddRow(boxes, "Top foil", top_foil, "Bottom foil", bottom_foil);
            AddRow(boxes, "Scale", scalebox, "Name prefix", prefixbox);
            AddRow(boxes, "Label X offset", xoffsetbox, "Label Y offset", yoffsetbox);
            Body.Controls.Add(boxes);
        }

        protected override object Data
        {
            get { return setup; }
        }

        /// <summary>
        /// Fills the foil and scale lists.
        /// </summary>
        public void SetControl()
        {
            top_foil.SetControl();
            bottom_foil.SetControl();
            scalebox.SetControl();
        }

        /// <summary>
        /// A whole-number parameter, 0 to begin with, as a drawing's parameters are.
        /// </summary>
        private static DvProperty Parameter(string name)
        {
            // The element carries only the parameter's name and its int type; its document serves
            // just to create it.
            XmlElement xml = new XmlDocument().CreateElement("param");
            xml.SetAttribute("name", name);
            xml.SetAttribute("type", "int");
            return new DvProperty(xml, null, new Dictionary<string, string>());
        }

        private class GlobalSetup
        {
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public ITimber timber { get; } = new Timber();

            [TypeConverter(typeof(ExpandableObjectConverter))]
            public IPanlatten panlatten { get; } = new Panlatten();

            [TypeConverter(typeof(ExpandableObjectConverter))]
            public IPlates plates { get; } = new Plates();

            [TypeConverter(typeof(ExpandableObjectConverter))]
            public IIsolationFoil isolation_foil { get; } = new IsolationFoil();

            [TypeConverter(typeof(ExpandableObjectConverter))]
            public ITengel tengel { get; } = new Tengel();

            /// <summary>
            /// Each window side builds its own pair of parameters, so left and right are edited
            /// apart although both pairs are named inner and outer.
            /// </summary>
            [TypeConverter(typeof(ExpandableObjectConverter))]
            public WindowSide window_left { get; } = new WindowSide { inner = Parameter("inner"), outer = Parameter("outer") };

            [TypeConverter(typeof(ExpandableObjectConverter))]
            public WindowSide window_right { get; } = new WindowSide { inner = Parameter("inner"), outer = Parameter("outer") };

            /// <summary>
            /// Hidden from the grid; the constructor sets it to the dialog's boxes.
            /// </summary>
            [Browsable(false)]
            public CommonData common_data { get; set; }
        }
    }
}
