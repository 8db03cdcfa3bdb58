namespace WpfPLFluidBed
{
    /// <summary>
    /// One entry of the pwr text: a plot type's tag and the default values of its wizard plot.
    /// </summary>
    public class PWRPlotType
    {
        public string TagId { get; set; }

        public string Label { get; set; }

        public bool SwapAxises { get; set; }

        public bool ReverseXAxis { get; set; }
    }
}
