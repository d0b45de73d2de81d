/*
 * Holds four ValueString values (page number, project name, date, project number) as an
 * IStructureProperty. Each value is created with the object and exposed through a getter only, so
 * callers change the contents of each ValueString but can't replace the instance.
 */
using FENDATIX.Wood.Global;
namespace FENDATIX.FlexiRoof.RF_EF
{
    public class  Attributes : IStructureProperty
    {
        private ValueString valueString1 = new ValueString();
        public ValueString PageNumber
        {
            get { return valueString1; }
        }
        private ValueString valueString2 = new ValueString();
        public ValueString ProjectName
        {
            get { return valueString2; }
        }
        private ValueString valueString3 = new ValueString();
        public ValueString Date
        {
            get { return valueString3; }
        }
        private ValueString valueString4 = new ValueString();
        public ValueString ProjectNumber
        {
            get { return valueString4; }
        }
    }
}
