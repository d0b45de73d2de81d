using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.RF_EF
{
    /// <summary>
    /// One text of the attributes, filled from its ("value" . "…") pair.
    /// </summary>
    public class ValueString : IStructureProperty
    {
        public ValueString()
        {
            this.value = "";
        }
        public string value { get; set; }
    }
}
