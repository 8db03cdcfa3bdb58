// Stand-in for the host's ribbon plot-wizard plug-in contract: the manager a plug-in registers.
using System.Collections.Generic;

namespace AspenTech.AspenPlus.Infrastructure
{
    public interface IRibbonPlotWizardMgr
    {
        /// <summary>Fills lsTagIds with the tags of the plot types that have data.</summary>
        long SupportedPlotTypes(ref List<string> lsTagIds);

        long GetPlotType(string sTagId, ref IRibbonPlotWizardType plwType);

        void SetContext(object oNode, ref object oWizard);

        void ShowInputDialog(string sPlotName);
    }
}
