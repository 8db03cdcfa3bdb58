// Stand-in for the host's localized plot-wizard strings, in English. A plot type's TagID is one
// of these texts, and field ids are matched by their text.
namespace AspenTech.AspenPlus.Localization.WpfPlotWizards
{
    public static class PlotPWRResource
    {
        public static string Superficial_Velocity => "Superficial velocity";
        public static string Interstitial_Velocity => "Interstitial velocity";
        public static string Solids_Volume_Fraction => "Solids volume fraction";
        public static string Bubble_Volume_Fraction => "Bubble volume fraction";
        public static string Bubble_Rise_Velocity => "Bubble rise velocity";
        public static string Bubble_Diameter => "Bubble diameter";
        public static string Volumetric_bubble_flow => "Volumetric bubble flow";
        public static string Height => "Height";
        public static string Velocity => "Velocity";
        public static string Velocity_on => "Velocity on";
        public static string Velocity_order => "Velocity order";
        public static string Fraction_on => "Fraction on";
        public static string Fraction_order => "Fraction order";
        public static string Pressure_on => "Pressure on";
        public static string Pressure_order => "Pressure order";
        public static string Diameter => "Diameter";
        public static string Diameter_on => "Diameter on";
        public static string Diameter_order => "Diameter order";
        public static string Volume_Flow => "Volume flow";
        public static string Volume_Flow_on => "Volume flow on";
        public static string Volume_Flow_order => "Volume flow order";
    }

    public static class WpfPLRadFracResources
    {
        public static string Pressure => "Pressure";
        public static string Composition_ID => "Composition";
        public static string Composition_WindowTitle => "Composition";
        public static string Composition_Title_Mole => "Mole fraction";
        public static string Composition_Title_Mass => "Mass fraction";
        public static string TooltipHeaderForRibbonItem_Comp => "Composition";
        public static string Select_Comp => "Select components";
        public static string Stage_number_on => "Stage number on";
        public static string Stage_numbering_order => "Stage numbering order";
        public static string X_axis => "X axis";
        public static string Y_axis => "Y axis";
        public static string Ascending => "Ascending";
        public static string Descending => "Descending";
    }

    public static class WpfPLDryerResources
    {
        public static string TooltipContentForRibbonItem_Comp => "Plot the gas composition against bed height";
        public static string ComponentList_Header => "Components";
        public static string Gas_composition => "Gas composition";
    }

    public static class WpfPLRPlugResources
    {
        public static string Length => "Length";
    }
}
