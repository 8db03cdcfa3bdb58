// Stand-in for the host's plot-wizard helper: help ids, the unit lists and chosen units of a
// wizard plot's axes, read from the data tree under Units/<quantity>, and closing a dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AspenTech.AspenPlus.Happ;

namespace WpfPlotwizard
{
    public class PlotwizardHelper
    {
        private readonly string _helpFile;
        private readonly long _helpId;

        public PlotwizardHelper() : this(string.Empty, 0)
        {
        }

        public PlotwizardHelper(string helpFile, long helpId)
        {
            _helpFile = helpFile;
            _helpId = helpId;
        }

        public string GetHelpFileName() => _helpFile;

        public long GetHelpID() => _helpId;

        /// <summary>Adds the units of the independent variable's quantity.</summary>
        public void LoadXUnitsList(IHNode tree, IHWizardPlot plot, List<string> units)
        {
            units.AddRange(Units(tree, plot.IndependentVariable));
        }

        /// <summary>Adds the units of the first dependent variable's quantity.</summary>
        public void LoadUnitsList(IHNode tree, IHWizardPlot plot, List<string> units)
        {
            units.AddRange(Units(tree, plot.DependentVariables.FirstOrDefault()));
        }

        /// <summary>The X unit chosen, else the first unit of the independent variable's quantity.</summary>
        public string GetXUnitString(IHNode tree, IHWizardPlot plot)
        {
            return string.IsNullOrEmpty(plot.XUnit) ? Units(tree, plot.IndependentVariable).FirstOrDefault() : plot.XUnit;
        }

        /// <summary>The Y unit chosen, else the first unit of the first dependent variable's quantity.</summary>
        public string GetUnitString(IHNode tree, IHWizardPlot plot)
        {
            return string.IsNullOrEmpty(plot.YUnit) ? Units(tree, plot.DependentVariables.FirstOrDefault()).FirstOrDefault() : plot.YUnit;
        }

        /// <summary>A non-empty text becomes the chosen X unit; an empty one leaves it as it is.</summary>
        public void SaveXUnitsComboText(IHNode tree, IHWizardPlot plot, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                plot.XUnit = text;
            }
        }

        /// <summary>A non-empty text becomes the chosen Y unit; an empty one leaves it as it is.</summary>
        public void SaveUnitsComboText(IHNode tree, IHWizardPlot plot, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                plot.YUnit = text;
            }
        }

        /// <summary>Closes the dialog window that holds the control with that result.</summary>
        public void CloseForm(DependencyObject control, bool result)
        {
            Window.GetWindow(control).DialogResult = result;
        }

        private static List<string> Units(IHNode tree, HNode variable)
        {
            List<string> units = new List<string>();
            IHNode node = variable == null ? null : tree.FindNode("Units/" + variable.Quantity);
            for (int i = 0; node != null && i < node.Elements.Count; i++)
            {
                units.Add(node.Elements.get_Label(0, i, Type.Missing));
            }
            return units;
        }
    }
}
