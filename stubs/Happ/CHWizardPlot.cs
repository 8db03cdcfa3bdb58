// Stand-in for the host simulator's wizard plot: what a plot wizard sets for the host to draw.
using System;
using System.Collections.Generic;

namespace AspenTech.AspenPlus.Happ
{
    public interface IHWizardPlot
    {
        /// <summary>Drops the variables, the chosen units and the PlotVal values.</summary>
        void Clear();

        void RemoveAllDependentVariable();

        void SetIndependentVariable(IHNode node, string path);

        void AddDependentVariable(IHNode node, string path);

        HPlotVal PlotVal { get; }

        HNode IndependentVariable { get; }

        List<HNode> DependentVariables { get; }

        /// <summary>The unit chosen for the X axis (the independent variable), or null.</summary>
        string XUnit { get; set; }

        /// <summary>The unit chosen for the Y axis (the dependent variables), or null.</summary>
        string YUnit { get; set; }
    }

    public class HPlotVal
    {
        public bool ReverseXAxis { get; set; }

        public bool SwapAxises { get; set; }

        /// <summary>The plot's labels by position; 0 is the plotted quantity's.</summary>
        public string[] Label { get; } = new string[1];
    }

    public class CHWizardPlot : IHWizardPlot
    {
        public HPlotVal PlotVal { get; private set; } = new HPlotVal();

        public HNode IndependentVariable { get; private set; }

        public List<HNode> DependentVariables { get; } = new List<HNode>();

        public string XUnit { get; set; }

        public string YUnit { get; set; }

        public void Clear()
        {
            IndependentVariable = null;
            DependentVariables.Clear();
            XUnit = null;
            YUnit = null;
            PlotVal = new HPlotVal();
        }

        public void RemoveAllDependentVariable()
        {
            DependentVariables.Clear();
        }

        public void SetIndependentVariable(IHNode node, string path)
        {
            IndependentVariable = Resolve(node, path);
        }

        public void AddDependentVariable(IHNode node, string path)
        {
            DependentVariables.Add(Resolve(node, path));
        }

        private static HNode Resolve(IHNode node, string path)
        {
            return node.FindNode(path) as HNode ?? throw new ArgumentException("No variable at " + path);
        }
    }
}
