/*
 * These tests cover how the plot wizard manager is exposed: its registration attribute on the
 * module, the embedded plot-type text resource parsed by PWRParser, lookup of an entry by tag, and
 * copying an entry's settings onto a wizard plot. ReadEmbeddedPwr parses the resource afresh for
 * each test, so no state is shared between them.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;
using Xunit;

namespace WpfPLFluidBed.Tests
{
    public class RegistrationAndPwrTests
    {
        [Fact]
        public void ModuleRegistersTheManagerUnderItsId()
        {
            RibbonPlotWizardMgrAttribute registration = typeof(FluidBedPlotWizardModule).GetCustomAttribute<RibbonPlotWizardMgrAttribute>();

            Assert.Equal("WpfPLFLUIDBED.RibbonPlotWizardMgr", registration.Id);
            Assert.Equal(typeof(RibbonPlotWizardMgr), registration.Type);
            Assert.True(typeof(IRibbonPlotWizardMgr).IsAssignableFrom(registration.Type));
        }

        private static List<PWRPlotType> ReadEmbeddedPwr()
        {
            List<PWRPlotType> plotTypes = new List<PWRPlotType>();
            // If this resource name does not match, the stream is null and the StreamReader
            // constructor throws, failing every test that uses this helper.
            Stream stream = typeof(RibbonPlotWizardMgr).Assembly.GetManifestResourceStream("WpfPLFluidBed.Text.FluidBedpwr.txt");
            new PWRParser().ParsePwrFile(new StreamReader(stream), ref plotTypes);
            return plotTypes;
        }

        [Fact]
        public void EmbeddedPwrHasAnEntryForEverySupportedTag()
        {
            List<PWRPlotType> plotTypes = ReadEmbeddedPwr();
            // Reads the private static array by reflection, so renaming that field breaks this
            // test.
            string[] supportedTypes = (string[])typeof(RibbonPlotWizardMgr)
                .GetField("supportedTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            // Sequence equality is order-sensitive, so the resource must list entries in the same
            // order as the array.
            Assert.Equal(supportedTypes, plotTypes.ConvertAll(p => p.TagId));
            foreach (PWRPlotType plotType in plotTypes)
            {
                Assert.Equal(plotType.TagId, plotType.Label);
                Assert.False(plotType.SwapAxises);
                Assert.False(plotType.ReverseXAxis);
            }
        }

        [Fact]
        public void FindPlotTypeGivesTheEntryOrNull()
        {
            List<PWRPlotType> plotTypes = ReadEmbeddedPwr();
            PWRParser parser = new PWRParser();
            PWRPlotType found = null;

            parser.FindPlotType("Bubble diameter", ref plotTypes, ref found);
            // Assert.Same requires the very list element, and index 6 ties the test to that
            // entry's position in the resource.
            Assert.Same(plotTypes[6], found);

            // Reuses found, so a miss must overwrite the earlier match with null.
            parser.FindPlotType("Temperature", ref plotTypes, ref found);
            Assert.Null(found);
        }

        [Fact]
        public void FillDefaultPlotValPutsTheEntryOnThePlot()
        {
            IHNode node = null;
            IHWizardPlot plot = new CHWizardPlot();
            // Label differs from TagId, and both flags are true, unlike the embedded entries, so
            // the asserts show these exact properties are copied.
            PWRPlotType plotType = new PWRPlotType { TagId = "T", Label = "Caption", SwapAxises = true, ReverseXAxis = true };

            new PWRParser().FillDefaultPlotVal(plotType, ref node, ref plot);

            Assert.Equal("Caption", plot.PlotVal.Label[0]);
            Assert.True(plot.PlotVal.SwapAxises);
            Assert.True(plot.PlotVal.ReverseXAxis);
        }
    }
}
