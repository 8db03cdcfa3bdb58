// Stand-in for the host's ribbon plot-wizard plug-in contract: one plot type of the ribbon.
using System.Collections.Generic;
using System.Drawing;

namespace AspenTech.AspenPlus.Infrastructure
{
    public interface IRibbonPlotWizardType
    {
        string TagID { get; set; }

        string Name { get; set; }

        object WizardPlot { get; set; }

        object CxsNode { get; set; }

        Image ImageIcon { get; }

        bool HasInputDialog { get; }

        string HelpFile { get; }

        long HelpID { get; }

        List<string> SupportedDataFields { get; }

        List<string> SupportedStyleFields { get; }

        List<string> FieldDataOptionList(string sFieldName);

        void GetFieldData(string sFieldName, ref string sCurrentVal);

        void SetFieldData(string sFieldName, string sValue);

        void ShowInputDialog();

        RibbonControlType GetFieldCtrlType(string sField);

        void GetFieldStyle(string sFieldName, ref string sCurrentVal);

        void SetFieldStyle(string sFieldName, string sValue);

        void GetConfigData(ref string sConfigValue);

        void SetConfigData(string sValue);

        /// <summary>Binds the plot type to a node and a wizard plot; ierror 1 when it has no data.</summary>
        void Context(object HNode, ref object HWizardPlot, ref int ierror);

        /// <summary>Applies the data fields to the wizard plot.</summary>
        void UpdateWizardData();
    }
}
