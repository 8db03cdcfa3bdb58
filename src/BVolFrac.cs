/*
 * Adds a bubble volume fraction plot to a ribbon-driven plot wizard by implementing
 * IRibbonPlotWizardType over an IHWizardPlot. The host first calls Context, which keeps the node
 * and the plot, then binds Output/STDVFRAC as the independent variable and Output/FHEIGHT as the
 * dependent one. Every field and style member reads _context or _wizardPlot, so Context must
 * already have run with non-null arguments. The ribbon shows one height-unit drop-down and two
 * style drop-downs. A unit pick is only stored until UpdateWizardData rebinds the variables, sets
 * the label and passes the unit to PlotwizardHelper, while style picks are written straight into
 * PlotVal.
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

    [ProgId("WpfPLFluidBed.BVolFrac")]
    public partial class BVolFrac : IRibbonPlotWizardType
    {
        /// <summary>
        /// Fills every field id and display text from localized resources, so the field-name
        /// comparisons below match whatever text the ribbon was given. It also loads the ribbon
        /// icon from an embedded resource.
        /// </summary>
        public BVolFrac()
        {
            _help = new PlotwizardHelper();
            _currentLengthUnit = string.Empty;

            // The same resource text is used as the initial TagID and as both tooltips.
            _uniqueId = PlotPWRResource.Bubble_Volume_Fraction;
            _lengthUnitFieldId = PlotPWRResource.Height;
            _axisOnFieldId = PlotPWRResource.Fraction_on;
            _axisOrderFieldId = PlotPWRResource.Fraction_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;

            // Both paths are looked up relative to the node that Context receives, and Context
            // rejects the plot when the X path has no elements.
            _varXName = "Output/STDVFRAC";
            _varYName = "Output/FHEIGHT";

            // Reported through HasInputDialog.
            _bHasInputDialog = false;
            if (_imgBitmap == null)
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream imgStream = asm.GetManifestResourceStream("WpfPLFluidBed.Images.BinaryTX.ico");
                _imgBitmap = new Bitmap(imgStream);
            }
        }

        public string TooltipContentForRibbonItem
        {
            get => PlotPWRResource.Bubble_Volume_Fraction;
        }

        public string TooltipHeaderForRibbonItem
        {
            get => PlotPWRResource.Bubble_Volume_Fraction;
        }

        #region IRibbonPlotWizardType Members

        string IRibbonPlotWizardType.TagID
        {
            get => _uniqueId;
            // The host may replace the initial resource-based id.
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
            // Builds a new list on each call, so a caller that edits it does not change the class.
            get
        => new List<string>()
          {
            _lengthUnitFieldId
          };
        }

        List<string> IRibbonPlotWizardType.SupportedStyleFields
        {
            get => new List<string>() { _axisOrderFieldId, _axisOnFieldId };
        }

        /// <summary>
        /// Returns the drop-down choices for a field: the helper's unit list for height, fixed
        /// ascending/descending or X/Y pairs for the style fields, and null for any other name.
        /// </summary>
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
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
        /// Only the height field writes sCurrentVal; for any other name the caller's value is left
        /// unchanged.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                sCurrentVal = _help.GetUnitString(_context.Application.Tree, _wizardPlot);
            }
        }

        /// <summary>
        /// Only stores the choice; nothing reaches the plot until UpdateWizardData.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                _currentLengthUnit = sValue;
            }
        }

        void IRibbonPlotWizardType.ShowInputDialog()
        {
        }

        /// <summary>
        /// The three known fields get a drop-down list and any other name gets an edit box.
        /// </summary>
        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            if (sField.CompareTo(_lengthUnitFieldId) == 0 || sField.CompareTo(_axisOrderFieldId) == 0
        || sField.CompareTo(_axisOnFieldId) == 0)
            {
                return RibbonControlType.ribbonDDLB;
            }

            return RibbonControlType.ribbonEdit;
        }

        /// <summary>
        /// Reads the current state back from PlotVal: ReverseXAxis true shows Descending, and
        /// SwapAxises true shows Y axis.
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
                // Any text that does not compare equal to the Ascending string reverses the axis.
                if (sValue.CompareTo(_ascending) == 0)
                    _wizardPlot.PlotVal.ReverseXAxis = false;
                else
                    _wizardPlot.PlotVal.ReverseXAxis = true;
            }
            else if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                // Only the Y-axis text swaps the axes, and any other value clears the swap.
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
        /// Sets ierror to 1 and returns early when either argument is null or the X variable has no
        /// data. On success ierror is left as the caller passed it.
        /// </summary>
        void IRibbonPlotWizardType.Context(object HNode, ref object HWizardPlot, ref int ierror)
        {
            if (HWizardPlot == null || HNode == null)
            {
                ierror = 1;
                return;
            }

            // Both fields are assigned before the node check, so they are still replaced when the
            // check fails.
            _context = HNode as IHNode;
            _wizardPlot = HWizardPlot as IHWizardPlot;

            IHNode velocityNode = _context.FindNode(_varXName);
            if (velocityNode == null || velocityNode.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            // Dependents are cleared before the height is added, so the height does not end up
            // beside dependents left from an earlier call.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);
        }

        /// <summary>
        /// Rebinds the same two variables, labels the first series and commits the stored height
        /// unit. If no unit was chosen, an empty string is passed to the helper.
        /// </summary>
        public void UpdateWizardData()
        {
            _wizardPlot.RemoveAllDependentVariable();

            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);
            _wizardPlot.PlotVal.Label[0] = PlotPWRResource.Bubble_Volume_Fraction;

            _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);
        }

        #endregion

        #region Fields

        private IHNode _context;
        private IHWizardPlot _wizardPlot;
        private PlotwizardHelper _help;
        private string _currentLengthUnit;
        private string _uniqueId;
        private string _plotName;
        private object _nodeCxs;
        private Image _imgBitmap;
        private bool _bHasInputDialog;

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
