/*
 * Prompts for a selection in the editor held by GlobalTools, limited by a DXF filter to block
 * references (INSERT) and, when names are given, to those block names. The filter wraps the entity
 * type and an optional OR group of names inside one AND group. The prompt result is returned as
 * is, so callers check its status.
 */
using FendaTix.AutoCAD.Tools;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System.Linq;

namespace FENDATIX.Wood.MultiPlot
{
    internal class SelectTools
    {

        public static PromptSelectionResult SelectBlocks()
        {
            // An empty name list takes the unrestricted branch.
            return SelectBlocks(new string[] {});
        }

        public static PromptSelectionResult SelectBlocks(string[] blockFilter)
        {
            PromptSelectionResult psr;
            if (blockFilter.Count() > 0)
            {
                TypedValue[] filter1 = BuildFilterListOr(blockFilter);

                // With two names the OR group holds 4 values, so there are 7 slots: <and, INSERT,
                // the group in 2 to 5, and and> in 6.
                TypedValue[] filter = new TypedValue[3 + filter1.Count()];
                int i = 0;
                // first add the insert
                filter[0] = new TypedValue((int)DxfCode.Operator, "<and");
                filter[1] = new TypedValue((int)DxfCode.Start, "INSERT");
                for (i = 0; i < filter1.Count(); i++)
                {
                    filter[i + 2] = filter1[i];
                }
                // The loop leaves i equal to the group length, so i + 2 is the last slot.
                filter[i + 2] = new TypedValue((int)DxfCode.Operator, "and>");

                SelectionFilter mySelectionFilter = new SelectionFilter(filter);

                psr = GlobalTools.Ed.GetSelection(mySelectionFilter);
            }
            else
            {
                // add filter
                SelectionFilter mySelectionFilter = new SelectionFilter(new TypedValue[] { 
                                                                        new TypedValue((int)DxfCode.Operator, "<and"),                                                                    
                                                                        new TypedValue((int)DxfCode.Start, "INSERT"),                                                    
                                                                        new TypedValue((int)DxfCode.Operator, "and>")
                            });
                psr = GlobalTools.Ed.GetSelection(mySelectionFilter);
            }
            return psr;
        }
        
        private static TypedValue[] BuildFilterListOr(string[] filterList)
        {
            // Two extra slots hold the <or and or> markers around one BlockName value per name.
            TypedValue[] filter = new TypedValue[2 + filterList.Count()];

            filter[0] = new TypedValue((int)DxfCode.Operator, "<or");
            for (int i = 0; i < filterList.Count(); i++)
            {
                filter[i + 1] = new TypedValue((int)DxfCode.BlockName, filterList[i]);
            }
            filter[filterList.Count() + 1] = new TypedValue((int)DxfCode.Operator, "or>");

            return filter;
        }
    }
}
