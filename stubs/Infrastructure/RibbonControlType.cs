// Stand-in for the host's ribbon plot-wizard plug-in contract: the control that shows a field.
namespace AspenTech.AspenPlus.Infrastructure
{
    public enum RibbonControlType
    {
        COMBOBOX,
        LABEL,
        TEXTBOX,
        RIBBON_CONTROL_COMBOX,
        RIBBON_CONTROL_UNKNOWN,
        ribbonDDLB,
        ribbonEdit,
        ListEditable,
        Button
    }
}
