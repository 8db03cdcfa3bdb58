/*
 * Adds a bubble rise velocity plot to a ribbon-driven plot wizard through IRibbonPlotWizardType,
 * with Output/OUT_VELOC as the independent variable and Output/FHEIGHT as the dependent one.
 * Context must run first. It stores the node and the plot, checks that the velocity output has
 * elements and binds both variables. The ribbon offers two unit drop-downs, velocity (handled by
 * the helper's X-unit methods) and height (handled by its plain unit methods), plus axis-order and
 * axis-placement style drop-downs. Unit choices stay in fields until UpdateWizardData saves them
 * and builds a label that includes the velocity unit. Style choices change PlotVal immediately.
 */
namespace WpfPLFluidBed
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using AspenTech.AspenPlus.Happ;
    using AspenTech.AspenPlus.Infrastructure;
    using AspenTech.AspenPlus.Localization.WpfPlotWizards;
    using WpfPlotwizard;

    [ProgId("WpfPLFluidBed.BubbleVel")]
    public partial class BubbleVel : IRibbonPlotWizardType
    {
        /// <summary>
        /// Loads every field id and display text from localized resources, sets both unit choices
        /// to empty strings and loads the ribbon icon from an embedded resource.
        /// </summary>
        public BubbleVel()
        {
            _help = new PlotwizardHelper();
            _currentvelocityUnit = string.Empty;
            _currentLengthUnit = string.Empty;

            // The same resource text serves as the initial TagID and as both tooltips.
            _uniqueId = PlotPWRResource.Bubble_Rise_Velocity;
            _velocityUnitFieldId = PlotPWRResource.Velocity;
            _lengthUnitFieldId = PlotPWRResource.Height;
            _axisOnFieldId = PlotPWRResource.Velocity_on;
            _axisOrderFieldId = PlotPWRResource.Velocity_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;

            // These paths are resolved against the node given to Context. The velocity path is the
            // one Context checks for elements.
            _varXName = "Output/OUT_VELOC";
            _varYName = "Output/FHEIGHT";

            // Reported through HasInputDialog.
            _bHasInputDialog = false;
            if (_imgBitmap == null)
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream imgStream = asm.GetManifestResourceStream("WpfPLFluidBed.Images.BinaryPX.ico");
                _imgBitmap = new Bitmap(imgStream);
            }
        }

        public string TooltipContentForRibbonItem
        {
            get => PlotPWRResource.Bubble_Rise_Velocity;
        }

        public string TooltipHeaderForRibbonItem
        {
            get => PlotPWRResource.Bubble_Rise_Velocity;
        }

        #region IRibbonPlotWizardType Members

        string IRibbonPlotWizardType.TagID
        {
            get => _uniqueId;
            // The host may overwrite the initial resource-based id.
            set => _uniqueId = value;
        }

        string IRibbonPlotWizardType.Name
        {
            get => _plotName;
            set => _plotName = value;
        }

        object IRibbonPlotWizardType.WizardPlot
        {
            get => _wizardPlot;
            // The "as" cast stores null for any object that is not an IHWizardPlot.
            set => _wizardPlot = value as IHWizardPlot;
        }

        object IRibbonPlotWizardType.CxsNode
        {
            get => _nodeCxs;
            set => _nodeCxs = value;
        }


        Image IRibbonPlotWizardType.ImageIcon
        {
            get => _imgBitmap;
        }

        bool IRibbonPlotWizardType.HasInputDialog
        {
            get => _bHasInputDialog;
        }

        string IRibbonPlotWizardType.HelpFile
        {
            get => _help.GetHelpFileName();
        }

        long IRibbonPlotWizardType.HelpID
        {
            get => _help.GetHelpID();
        }

        List<string> IRibbonPlotWizardType.SupportedDataFields
        {
            // Returns a new list on each call, in the order velocity unit, then height unit.
            get
        => new List<string>()
          {
            _velocityUnitFieldId,
            _lengthUnitFieldId
          };
        }

        List<string> IRibbonPlotWizardType.SupportedStyleFields
        {
            get => new List<string>() { _axisOrderFieldId, _axisOnFieldId };
        }

        /// <summary>
        /// The velocity field is filled by the helper's X-unit list and the height field by its
        /// plain unit list, both read through _context. The style fields get fixed two-item lists,
        /// and any other name returns null.
        /// </summary>
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
            {
                List<string> lstUnits = new List<string>();
                _help.LoadXUnitsList(_context.Application.Tree, _wizardPlot, lstUnits);
                return lstUnits;
            }

            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                List<string> lstUnits = new List<string>();
                _help.LoadUnitsList(_context.Application.Tree, _wizardPlot, lstUnits);
                return lstUnits;
            }

            if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
                return new List<string>() { _ascending, _descending };

            if (sFieldName.CompareTo(_axisOnFieldId) == 0)
                return new List<string>() { _xAxis, _yAxis };

            return null;
        }

        /// <summary>
        /// For a name matching neither unit field, sCurrentVal keeps whatever the caller passed in.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
            {
                sCurrentVal = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
            }
            else if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                sCurrentVal = _help.GetUnitString(_context.Application.Tree, _wizardPlot);
            }
        }

        /// <summary>
        /// Only records the pick, which UpdateWizardData later applies. An unknown field name is
        /// ignored.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
            {
                _currentvelocityUnit = sValue;
            }
            else if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                _currentLengthUnit = sValue;
            }
        }

        void IRibbonPlotWizardType.ShowInputDialog()
        {
        }

        /// <summary>
        /// All four known fields use a drop-down list, and anything else falls back to an edit box.
        /// </summary>
        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            if (sField.CompareTo(_velocityUnitFieldId) == 0 || sField.CompareTo(_lengthUnitFieldId) == 0
        || sField.CompareTo(_axisOrderFieldId) == 0 || sField.CompareTo(_axisOnFieldId) == 0)
            {
                return RibbonControlType.ribbonDDLB;
            }

            return RibbonControlType.ribbonEdit;
        }

        /// <summary>
        /// Maps PlotVal back to display text: ReverseXAxis true gives Descending, and SwapAxises
        /// true gives Y axis.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldStyle(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
            {
                if (_wizardPlot.PlotVal.ReverseXAxis)
                    sCurrentVal = _descending;
                else
                    sCurrentVal = _ascending;
            }
            else if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                if (_wizardPlot.PlotVal.SwapAxises)
                    sCurrentVal = _yAxis;
                else
                    sCurrentVal = _xAxis;
            }
        }

        void IRibbonPlotWizardType.SetFieldStyle(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
            {
                // Any value other than the Ascending text, including an unexpected one, turns on
                // ReverseXAxis.
                if (sValue.CompareTo(_ascending) == 0)
                    _wizardPlot.PlotVal.ReverseXAxis = false;
                else
                    _wizardPlot.PlotVal.ReverseXAxis = true;
            }
            else if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                // Only the Y-axis text sets SwapAxises, and every other value clears it.
                if (sValue.CompareTo(_yAxis) == 0)
                    _wizardPlot.PlotVal.SwapAxises = true;
                else
                    _wizardPlot.PlotVal.SwapAxises = false;
            }
        }

        void IRibbonPlotWizardType.GetConfigData(ref string sConfigValue)
        {
        }

        void IRibbonPlotWizardType.SetConfigData(string sValue)
        {
        }

        bool _bCheckDataOnly;

        public bool CheckDataOnly
        {
            get => _bCheckDataOnly;
            set => _bCheckDataOnly = value;
        }

        /// <summary>
        /// Writes 1 to ierror and returns when an argument is null or the velocity output is
        /// missing or empty. After a successful bind ierror is left untouched.
        /// </summary>
        void IRibbonPlotWizardType.Context(object HNode, ref object HWizardPlot, ref int ierror)
        {
            if (HWizardPlot == null || HNode == null)
            {
                ierror = 1;
                return;
            }

            // These assignments happen before the velocity check, so a failed check still replaces
            // the stored node and plot.
            _context = HNode as IHNode;
            _wizardPlot = HWizardPlot as IHWizardPlot;

            IHNode velocityNode = _context.FindNode(_varXName);
            if (velocityNode == null || velocityNode.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            // The earlier dependents are cleared first, so the height added next does not join
            // dependents from a previous call.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);
        }

        /// <summary>
        /// Rebinds the variables, saves both unit choices through the helper and then labels the
        /// first series.
        /// </summary>
        public void UpdateWizardData()
        {
            _wizardPlot.RemoveAllDependentVariable();

            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);

            _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);
            _help.SaveXUnitsComboText(_context.Application.Tree, _wizardPlot, _currentvelocityUnit);

            // If no velocity unit was picked, the label falls back to the unit the helper reports.
            // Because this runs after both saves, it reads the unit as it stands after saving. For
            // example, an empty choice with the helper reporting "ft/s" gives the rise-velocity
            // text followed by " ft/s".
            string strUnit = _currentvelocityUnit;
            if (string.IsNullOrEmpty(strUnit))
                strUnit = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);

            _wizardPlot.PlotVal.Label[0] = PlotPWRResource.Bubble_Rise_Velocity + " " + strUnit;
        }

        #endregion

        #region Fields

        private IHNode _context;
        private IHWizardPlot _wizardPlot;
        private PlotwizardHelper _help;
        private string _currentvelocityUnit;
        private string _currentLengthUnit;
        private string _uniqueId;
        private string _plotName;
        private object _nodeCxs;
        private Image _imgBitmap;
        private bool _bHasInputDialog;

        private readonly string _velocityUnitFieldId;
        private readonly string _lengthUnitFieldId;
        private readonly string _axisOnFieldId;
        private readonly string _axisOrderFieldId;
        private readonly string _yAxis;
        private readonly string _xAxis;
        private readonly string _ascending;
        private readonly string _descending;

        private string _varXName;
        private string _varYName;

        #endregion
    }
}
