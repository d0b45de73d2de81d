/*
 * Combo box whose displayed Text doubles as the material value; SetControl fills it by passing the
 * file name FOLIE.DTA and this control to the shared FillJedDta helper.
 */
using System.ComponentModel;
using System.Windows.Forms;

using FENDATIX.FlexiRoof.rf_gs.Communication;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.rf_gs.Component;

public class UcFoil : ComboBox, IFoil, IStructureProperty
{
    #region StructureProperty Region

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string material { get => Text; set => Text = value; }

    #endregion

    #region SetControl Region

    public void SetControl() => FENDATIX.Wood.Global.CommonData.CommonData.FillJedDta("FOLIE.DTA", this);

    #endregion

}
