// Stand-in for the host's plot-wizard module base: the class a plug-in's module derives from, on
// which the plug-in's RibbonPlotWizardMgr attribute tells the host its manager.
namespace WpfPlotWizardsHelper
{
    public class PlotModuleBase
    {
    }
}
