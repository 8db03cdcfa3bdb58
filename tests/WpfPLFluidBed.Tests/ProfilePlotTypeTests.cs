/*
 * xUnit theories run every profile plot type against a small tree built by Block. Bound creates
 * the type, calls Context with a fresh CHWizardPlot and requires ierror 0. The tests check which
 * variables Context binds, that missing data or a null wizard gives ierror 1, that field options
 * come from the tree's Units nodes and the style texts, that chosen units reach the plot and its
 * label, and that the two style fields drive ReverseXAxis and SwapAxises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;
using Xunit;

namespace WpfPLFluidBed.Tests
{
    /// <summary>
    /// The eight profile plot types, each against a block read by the stand-in's reader: the
    /// plotted quantity's units are "xa xb", the bed height's "m ft".
    /// </summary>
    public class ProfilePlotTypeTests
    {
        /// <summary>
        /// Each row gives the plot type, the path of its plotted quantity, the label of the
        /// bed-height variable expected as the single dependent variable, and whether the quantity
        /// has its own unit field. Only SVolFrac and BVolFrac have no unit field.
        /// </summary>
        public static IEnumerable<object[]> PlotTypes => new[]
        {
            new object[] { typeof(SuperVel), "Output/VELOC_LOC", "HEIGHT", true },
            new object[] { typeof(InterVel), "Output/FLUID_VEL", "HEIGHT", true },
            new object[] { typeof(SVolFrac), "Output/VOLFRAC", "HEIGHT", false },
            new object[] { typeof(Pressure), "Output/PRES", "HEIGHT", true },
            new object[] { typeof(BVolFrac), "Output/STDVFRAC", "FHEIGHT", false },
            new object[] { typeof(BubbleVel), "Output/OUT_VELOC", "FHEIGHT", true },
            new object[] { typeof(BubbleDiam), "Output/DIAM", "FHEIGHT", true },
            new object[] { typeof(BubbleFlow), "Output/GAS_FLOW", "FHEIGHT", true },
        };

        /// <summary>
        /// The variable line sits between the unit lines and the two height variables. Each height
        /// has three points, and for example "Output/VELOC_LOC QX 1 2 3" becomes node VELOC_LOC
        /// under Output, with quantity QX and elements "1", "2", "3".
        /// </summary>
        private static HNode Block(string variableLine)
        {
            return HNode.Read(new StringReader(string.Join("\n",
                "UNITS QX xa xb",
                "UNITS LENGTH m ft",
                variableLine,
                "Output/HEIGHT LENGTH 0 0.5 1",
                "Output/FHEIGHT LENGTH 0 0.4 0.8")));
        }

        private static IRibbonPlotWizardType Bound(Type type, string xVar, out IHWizardPlot plot)
        {
            IRibbonPlotWizardType plotType = (IRibbonPlotWizardType)Activator.CreateInstance(type);
            object wizard = new CHWizardPlot();
            int ierror = 0;
            plotType.Context(Block(xVar + " QX 1 2 3"), ref wizard, ref ierror);
            Assert.Equal(0, ierror);
            plot = (IHWizardPlot)wizard;
            return plotType;
        }

        [Theory]
        [MemberData(nameof(PlotTypes))]
        public void ContextPlotsTheQuantityAgainstBedHeight(Type type, string xVar, string height, bool xHasUnit)
        {
            IRibbonPlotWizardType plotType = Bound(type, xVar, out IHWizardPlot plot);
            // A second Context on the same plot does not add the bed height twice.
            object wizard = plot;
            int ierror = 0;
            // Application.Tree is the root of the same tree, so this second Context rebinds the
            // same block, and Assert.Single below shows the bed height was not added again.
            plotType.Context(plot.IndependentVariable.Application.Tree, ref wizard, ref ierror);

            // The independent variable's label is the last path segment, for example
            // "Output/VELOC_LOC" gives "VELOC_LOC".
            Assert.Equal(xVar.Substring("Output/".Length), plot.IndependentVariable.Label);
            Assert.Single(plot.DependentVariables);
            Assert.Equal(height, plot.DependentVariables[0].Label);
            Assert.NotNull(plotType.ImageIcon);
        }

        [Theory]
        [MemberData(nameof(PlotTypes))]
        public void ContextWithoutDataGivesIerror(Type type, string xVar, string height, bool xHasUnit)
        {
            IRibbonPlotWizardType plotType = (IRibbonPlotWizardType)Activator.CreateInstance(type);
            // There are two no-data cases: the quantity's variable is absent, or it is present
            // with zero points. Both must give 1 and leave the independent variable unset.
            foreach (string variableLine in new[] { "Output/OTHER QX 1 2", xVar + " QX" })
            {
                object wizard = new CHWizardPlot();
                int ierror = 0;
                plotType.Context(Block(variableLine), ref wizard, ref ierror);
                Assert.Equal(1, ierror);
                Assert.Null(((IHWizardPlot)wizard).IndependentVariable);
            }

            object noPlot = null;
            int error = 0;
            // A null wizard gives ierror 1 even though the block has data.
            plotType.Context(Block(xVar + " QX 1"), ref noPlot, ref error);
            Assert.Equal(1, error);
        }

        [Theory]
        [MemberData(nameof(PlotTypes))]
        public void FieldOptionsComeFromTheTreeAndTheStyles(Type type, string xVar, string height, bool xHasUnit)
        {
            IRibbonPlotWizardType plotType = Bound(type, xVar, out IHWizardPlot plot);
            List<string> dataFields = plotType.SupportedDataFields;
            List<string> styleFields = plotType.SupportedStyleFields;

            // The quantity's unit field, when present, comes first, and the length field is always
            // last.
            Assert.Equal(xHasUnit ? 2 : 1, dataFields.Count);
            Assert.Equal(new[] { "m", "ft" }, plotType.FieldDataOptionList(dataFields[dataFields.Count - 1]));
            if (xHasUnit)
            {
                Assert.Equal(new[] { "xa", "xb" }, plotType.FieldDataOptionList(dataFields[0]));
            }
            // Style field 0 is the order and field 1 is the axis placement, with options taken
            // from the stub resource texts.
            Assert.Equal(new[] { "Ascending", "Descending" }, plotType.FieldDataOptionList(styleFields[0]));
            Assert.Equal(new[] { "X axis", "Y axis" }, plotType.FieldDataOptionList(styleFields[1]));
            // A field name the plot type does not have gives null rather than an empty list.
            Assert.Null(plotType.FieldDataOptionList("Temperature"));
        }

        [Theory]
        [MemberData(nameof(PlotTypes))]
        public void ChosenUnitsReachThePlotAndLabel(Type type, string xVar, string height, bool xHasUnit)
        {
            IRibbonPlotWizardType plotType = Bound(type, xVar, out IHWizardPlot plot);
            List<string> dataFields = plotType.SupportedDataFields;
            string lengthField = dataFields[dataFields.Count - 1];
            string caption = plotType.TagID;

            plotType.UpdateWizardData();
            // Before any choice, the label is the TagID plus the first unit of QX, so for SuperVel
            // it is TagID + " xa". Types without a unit field keep the bare TagID.
            Assert.Equal(xHasUnit ? caption + " xa" : caption, plot.PlotVal.Label[0]);

            // The bed height is the dependent variable, so the length choice "ft" becomes YUnit,
            // and the quantity's "xb" becomes XUnit.
            plotType.SetFieldData(lengthField, "ft");
            if (xHasUnit)
            {
                plotType.SetFieldData(dataFields[0], "xb");
            }
            plotType.UpdateWizardData();

            string value = null;
            plotType.GetFieldData(lengthField, ref value);
            Assert.Equal("ft", value);
            Assert.Equal("ft", plot.YUnit);
            // A second UpdateWizardData leaves a single dependent variable.
            Assert.Single(plot.DependentVariables);
            if (xHasUnit)
            {
                plotType.GetFieldData(dataFields[0], ref value);
                Assert.Equal("xb", value);
                Assert.Equal("xb", plot.XUnit);
            }
            Assert.Equal(xHasUnit ? caption + " xb" : caption, plot.PlotVal.Label[0]);
        }

        [Theory]
        [MemberData(nameof(PlotTypes))]
        public void StyleFieldsSetAndReadTheAxes(Type type, string xVar, string height, bool xHasUnit)
        {
            IRibbonPlotWizardType plotType = Bound(type, xVar, out IHWizardPlot plot);
            string order = plotType.SupportedStyleFields[0];
            string placement = plotType.SupportedStyleFields[1];
            string value = null;

            // The first pass sets Descending and Y axis, which must turn both flags on. The second
            // pass sets Ascending and X axis to turn them off, and each pass reads the texts back.
            foreach (bool turned in new[] { true, false })
            {
                string orderText = turned ? "Descending" : "Ascending";
                string placementText = turned ? "Y axis" : "X axis";
                plotType.SetFieldStyle(order, orderText);
                plotType.SetFieldStyle(placement, placementText);
                Assert.Equal(turned, plot.PlotVal.ReverseXAxis);
                Assert.Equal(turned, plot.PlotVal.SwapAxises);
                plotType.GetFieldStyle(order, ref value);
                Assert.Equal(orderText, value);
                plotType.GetFieldStyle(placement, ref value);
                Assert.Equal(placementText, value);
            }

            // Any other text counts as descending, and as the X axis.
            plotType.SetFieldStyle(placement, "Y axis");
            plotType.SetFieldStyle(order, "other");
            plotType.SetFieldStyle(placement, "other");
            // Placement was set to "Y axis" just before, so "other" must visibly turn SwapAxises
            // off, while ReverseXAxis, off after the loop, turns on.
            Assert.True(plot.PlotVal.ReverseXAxis);
            Assert.False(plot.PlotVal.SwapAxises);
        }
    }
}
