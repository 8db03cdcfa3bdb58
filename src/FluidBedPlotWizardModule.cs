/*
 * Declares a plot module that derives from PlotModuleBase, carries a RibbonPlotWizardMgr attribute
 * naming the RibbonPlotWizardMgr type, and whose constructor only calls the base.
 */
using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;
using AspenTech.AspenPlus.Localization.WpfPlotWizards;
using WpfPlotWizardsHelper;


namespace WpfPLFluidBed
{
    [RibbonPlotWizardMgr("WpfPLFLUIDBED.RibbonPlotWizardMgr", typeof(RibbonPlotWizardMgr))]
    public class FluidBedPlotWizardModule : PlotModuleBase
    {
        public FluidBedPlotWizardModule() : base()
        {
        }

    }
}
