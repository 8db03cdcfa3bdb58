// Stand-in for the host's plot-wizard controls: the sizes and caption of a wizard's dialog.
namespace WpfPLControls
{
    public interface IPlotWizardTemplate
    {
        void SetCaption(ref string caption);

        void SetDefaultHeight(ref double defaultHeight);

        void SetDefaultWidth(ref double defaultWidth);

        void SetMinHeight(ref double minHeight);

        void SetMinWidth(ref double minWidth);
    }
}
