using System;
using System.Collections.Generic;
using System.IO;

using AspenTech.AspenPlus.Happ;

namespace WpfPLFluidBed
{
    /// <summary>
    /// Reads the pwr text, whose lines are "TagId|Label|SwapAxises|ReverseXAxis"; blank lines and
    /// lines starting with '#' are skipped.
    /// </summary>
    public class PWRParser
    {
        public void ParsePwrFile(StreamReader reader, ref List<PWRPlotType> plotTypes)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] items = line.Split('|');
                plotTypes.Add(new PWRPlotType
                {
                    TagId = items[0].Trim(),
                    Label = items[1].Trim(),
                    SwapAxises = Convert.ToBoolean(items[2].Trim()),
                    ReverseXAxis = Convert.ToBoolean(items[3].Trim())
                });
            }
        }

        /// <summary>
        /// plotType is the entry with that tag, or null.
        /// </summary>
        public void FindPlotType(string tagId, ref List<PWRPlotType> plotTypes, ref PWRPlotType plotType)
        {
            plotType = plotTypes.Find(p => p.TagId == tagId);
        }

        /// <summary>
        /// Puts the entry's default label and axis settings on the wizard plot.
        /// </summary>
        public void FillDefaultPlotVal(PWRPlotType plotType, ref IHNode node, ref IHWizardPlot wizardPlot)
        {
            if (plotType == null)
            {
                return;
            }
            wizardPlot.PlotVal.Label[0] = plotType.Label;
            wizardPlot.PlotVal.SwapAxises = plotType.SwapAxises;
            wizardPlot.PlotVal.ReverseXAxis = plotType.ReverseXAxis;
        }
    }
}
