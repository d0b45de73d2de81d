/*
 * Exposes the scale, the default name prefix and the label offsets as plain values that read and
 * write straight through to editor controls, so this class stores no copies. Each box must be
 * assigned before its value property is used, because every getter and setter dereferences its box
 * and throws on null. All members are hidden from the property grid and from designer
 * serialization, so the designer never writes them into generated code.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FENDATIX.Wood.Global;
using FENDATIX.Wood.Global.Components;

namespace FENDATIX.FlexiRoof.rf_gs.Component;

public class CommonData : IStructureProperty
{
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public ScaleBox scalebox { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public double scale { get => scalebox.Value; set => scalebox.Value = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public TextBox prefixbox { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string default_name_prefix { get => prefixbox.Text; set => prefixbox.Text = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public DoubleBox xoffsetbox { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public DoubleBox yoffsetbox { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public double label_x_offset { get => xoffsetbox.Value; set => xoffsetbox.Value = value; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public double label_y_offset { get => yoffsetbox.Value; set => yoffsetbox.Value = value; }
}
