// Does the host simulator's part: reads a block's results into the stand-in's tree, creates the
// plug-in's object for a ProgId as the host's CreateObject would, and runs it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;
using WpfPLFluidBed;
using WpfPlotwizard;

namespace FluidBedHost
{
    /// <summary>
    /// Takes a results file and a ProgId from the command line, reads the file into a tree, and
    /// creates the type registered for that ProgId. A manager only gets the context and lists its
    /// plot types. A plot type is bound to the block, takes the remaining field=value settings and
    /// prints its fields and the wizard plot's axes. Exit codes: 2 for too few arguments, 1 for an
    /// unknown ProgId, a block with no data or an unknown field, and 0 otherwise.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: FluidBedHost.exe <results file> <ProgId> [<field>=<value> ...]");
                return 2;
            }
            HNode block;
            using (StreamReader reader = File.OpenText(args[0]))
            {
                // HNode.Read throws FormatException on a line that has only one word, and nothing
                // here catches it.
                block = HNode.Read(reader);
            }

            // ProgIds are matched case-insensitively, so any casing of a registered id on the
            // command line finds it.
            Dictionary<string, Type> progIds = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            // The manager from the module's attribute goes in before the scan below, so a
            // ProgIdAttribute with the same value on another type cannot replace it.
            RibbonPlotWizardMgrAttribute registration = typeof(FluidBedPlotWizardModule).GetCustomAttribute<RibbonPlotWizardMgrAttribute>();
            progIds[registration.Id] = registration.Type;
            foreach (Type type in PlugInTypes())
            {
                ProgIdAttribute progId = type.GetCustomAttribute<ProgIdAttribute>();
                // On duplicate ProgId values the first entry kept wins: the manager first, then
                // the types in the order GetTypes returns them.
                if (progId != null && !progIds.ContainsKey(progId.Value))
                {
                    progIds[progId.Value] = type;
                }
            }
            if (!progIds.TryGetValue(args[1], out Type created))
            {
                Console.Error.WriteLine("Unknown ProgId " + args[1] + "; known: " + string.Join(", ", progIds.Keys));
                return 1;
            }
            // Activator.CreateInstance needs a public parameterless constructor on the registered
            // type.
            object instance = Activator.CreateInstance(created);

            // The wizard plot is passed by ref to the plug-in, so later code reads it back from
            // this variable rather than assuming it is still this CHWizardPlot.
            object wizard = new CHWizardPlot();
            if (instance is IRibbonPlotWizardMgr manager)
            {
                manager.SetContext(block, ref wizard);
                List<string> tags = new List<string>();
                manager.SupportedPlotTypes(ref tags);
                Console.WriteLine("Plot types offered: " + string.Join(", ", tags));
                return 0;
            }
            // Any instance that is not a manager is cast to IRibbonPlotWizardType, and a type that
            // is neither throws InvalidCastException here.
            return RunPlotType((IRibbonPlotWizardType)instance, block, wizard, args.Skip(2));
        }

        /// <summary>
        /// Context must come first because it binds the node and wizard plot. The settings come
        /// next, and UpdateWizardData runs only after all of them so that every choice reaches the
        /// plot before it is printed.
        /// </summary>
        private static int RunPlotType(IRibbonPlotWizardType plotType, HNode block, object wizard, IEnumerable<string> settings)
        {
            int ierror = 0;
            plotType.Context(block, ref wizard, ref ierror);
            // A nonzero ierror stops the run before any field is set or read.
            if (ierror != 0)
            {
                Console.WriteLine("The block has no data for the " + plotType.TagID + " plot.");
                return 1;
            }
            foreach (string setting in settings)
            {
                // Splits at the first '=' only, so "a=b=c" gives field "a" and value "b=c", while
                // "a" alone gives an empty value.
                int equals = setting.IndexOf('=');
                string field = equals < 0 ? setting : setting.Substring(0, equals);
                string value = equals < 0 ? string.Empty : setting.Substring(equals + 1);
                // Data fields are checked before style fields, so a name in both lists is set as
                // data. List.Contains compares names case-sensitively.
                if (plotType.SupportedDataFields.Contains(field))
                {
                    plotType.SetFieldData(field, value);
                }
                else if (plotType.SupportedStyleFields.Contains(field))
                {
                    plotType.SetFieldStyle(field, value);
                }
                else
                {
                    // The first unknown field ends the run with 1, after earlier settings have
                    // already been applied but before anything is printed.
                    Console.Error.WriteLine("Unknown field " + field + "; the plot's fields are: "
                        + string.Join(", ", plotType.SupportedDataFields.Concat(plotType.SupportedStyleFields)));
                    return 1;
                }
            }
            plotType.UpdateWizardData();

            Console.WriteLine(plotType.TagID);
            foreach (string field in plotType.SupportedDataFields)
            {
                string value = string.Empty;
                plotType.GetFieldData(field, ref value);
                Console.WriteLine("  data  " + field + " = " + value + "  (" + string.Join(", ", plotType.FieldDataOptionList(field)) + ")");
            }
            foreach (string field in plotType.SupportedStyleFields)
            {
                string value = string.Empty;
                plotType.GetFieldStyle(field, ref value);
                Console.WriteLine("  style " + field + " = " + value + "  (" + string.Join(", ", plotType.FieldDataOptionList(field)) + ")");
            }

            // The wizard may have been swapped through the ref arguments, so it is cast back to
            // IHWizardPlot here.
            IHWizardPlot plot = (IHWizardPlot)wizard;
            PlotwizardHelper helper = new PlotwizardHelper();
            // The helper gives the chosen XUnit, or else the first unit listed under
            // Units/<quantity>. For example, with "UNITS LENGTH m ft" and no chosen unit it gives
            // "m".
            Console.WriteLine("  independent variable: " + plot.IndependentVariable.Label + " [" + helper.GetXUnitString(block, plot) + "]");
            Console.WriteLine("  dependent variables: " + string.Join(", ", plot.DependentVariables.Select(v => v.Label))
                + " [" + helper.GetUnitString(block, plot) + "]");
            Console.WriteLine("  Label[0]: " + plot.PlotVal.Label[0]);
            Console.WriteLine("  SwapAxises: " + plot.PlotVal.SwapAxises);
            Console.WriteLine("  ReverseXAxis: " + plot.PlotVal.ReverseXAxis);
            return 0;
        }

        /// <summary>The plug-in's types; those that need WPF, which Mono lacks, are left out.</summary>
        private static IEnumerable<Type> PlugInTypes()
        {
            try
            {
                // GetTypes throws ReflectionTypeLoadException when some types cannot load. The
                // exception's Types array holds the loaded ones and nulls for the failures, and
                // the nulls are dropped.
                return typeof(FluidBedPlotWizardModule).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
