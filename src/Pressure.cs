/*
 * Provides a ribbon plot-wizard type that plots Output/PRES as the independent variable against
 * Output/HEIGHT as the dependent variable. Context has to run before any other field or update
 * call, because it binds the node and wizard plot those calls dereference, and it refuses a node
 * whose PRES child is absent or empty. A pressure unit and a height unit are exposed as data
 * combos, and axis order and axis placement as style combos. Style changes are written into
 * PlotVal at once, while the units wait in fields until UpdateWizardData saves them and relabels
 * the axis.
 */
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;

using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;

using AspenTech.AspenPlus.Localization.WpfPlotWizards;
using WpfPlotwizard;

namespace WpfPLFluidBed
{
    [System.Runtime.InteropServices.ProgId("WpfPLFluidBed.Pressure")]
    public partial class Pressure : IRibbonPlotWizardType
    {
        /// <summary>
        /// Assigned only in Context; the tree and PlotVal accesses in the other methods rely on
        /// them.
        /// </summary>
        private IHNode _context;
        private IHWizardPlot _wizardPlot;
        private PlotwizardHelper _help;
        /// <summary>
        /// Cached by SetFieldData and empty by default; UpdateWizardData is the only place they are
        /// applied.
        /// </summary>
        private string _currentPresUnit;
        private string _currentLengthUnit;

        private string _uniqueId;
        private string _plotName;
        private object _nodeCxs;
        private Image _imgBitmap;
        private bool _bHasInputDialog;

        /// <summary>
        /// Resource strings used as field keys and matched with CompareTo. The pressure field id is
        /// the same resource text as the default TagID.
        /// </summary>
        private readonly string _presUnitFieldId;
        private readonly string _lengthUnitFieldId;
        private readonly string _axisOnFieldId;
        private readonly string _axisOrderFieldId;
        private readonly string _yAxis, _xAxis, _ascending, _descending;

        /// <summary>
        /// HEIGHT is the dependent variable and PRES the independent one, both found from the
        /// context node.
        /// </summary>
        private string _varXName, _varYName;
        private bool _bCheckDataOnly;

        public Pressure()
        {
            _help = new PlotwizardHelper();
            _currentPresUnit = string.Empty;
            _currentLengthUnit = string.Empty;
            _uniqueId = WpfPLRadFracResources.Pressure;
            _presUnitFieldId = WpfPLRadFracResources.Pressure;
            _lengthUnitFieldId = PlotPWRResource.Height;
            _axisOnFieldId = PlotPWRResource.Pressure_on;
            _axisOrderFieldId = PlotPWRResource.Pressure_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;
            _varYName = "Output/HEIGHT";
            _varXName = "Output/PRES";
            _bHasInputDialog = false;
            // Reads the ico resource embedded in this assembly into a Bitmap served by ImageIcon.
            if (_imgBitmap == null)
            {
                Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
                Stream icoStream = assem.GetManifestResourceStream("WpfPLFluidBed.Images.BinaryTX.ico");
                _imgBitmap = new Bitmap(icoStream);
            }

        }
        //RibbonButton related methods
        public string TooltipContentForRibbonItem
        {
            get { return WpfPLRadFracResources.Pressure; }
        }
        public string TooltipHeaderForRibbonItem
        {
            get { return WpfPLRadFracResources.Pressure; }
        }

        /// <summary>
        /// Defaults to the Pressure resource text and can be overwritten by the host. Name is null
        /// until assigned.
        /// </summary>
        string IRibbonPlotWizardType.TagID
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        string IRibbonPlotWizardType.Name
        {
            get { return _plotName; }
            set { _plotName = value; }
        }
        /// <summary>
        /// The as cast turns any value that is not an IHWizardPlot into null.
        /// </summary>
        object IRibbonPlotWizardType.WizardPlot
        {
            get { return _wizardPlot; }
            set { _wizardPlot = value as IHWizardPlot; }
        }
        object IRibbonPlotWizardType.CxsNode
        {
            get { return _nodeCxs; }
            set { _nodeCxs = value; }
        }
        Image IRibbonPlotWizardType.ImageIcon
        {
            get { return _imgBitmap; }
        }
        bool IRibbonPlotWizardType.HasInputDialog { get { return _bHasInputDialog; } }
        string IRibbonPlotWizardType.HelpFile { get { return _help.GetHelpFileName(); } }
        long IRibbonPlotWizardType.HelpID { get { return _help.GetHelpID(); } }

        /// <summary>
        /// Each read returns a fresh list, so editing it has no effect here.
        /// </summary>
        List<string> IRibbonPlotWizardType.SupportedDataFields
        {
            get { return new List<string>() { _presUnitFieldId, _lengthUnitFieldId }; }
        }
        List<string> IRibbonPlotWizardType.SupportedStyleFields
        {
            get { return new List<string>() { _axisOrderFieldId, _axisOnFieldId }; }
        }
        /// <summary>
        /// The pressure field is filled by the helper's X-unit loader and the height field by its
        /// plain unit loader. The two style fields return fixed pairs, and an unknown name returns
        /// null.
        /// </summary>
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.CompareTo(_presUnitFieldId) == 0)
            {
                List<string> tempUnitsList = new List<string>();
                _help.LoadXUnitsList(_context.Application.Tree, _wizardPlot, tempUnitsList);
                return tempUnitsList;
            }
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                List<string> tempUnitsList = new List<string>();
                _help.LoadUnitsList(_context.Application.Tree, _wizardPlot, tempUnitsList);
                return tempUnitsList;
            }
            if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
            {
                return new List<string>() { _ascending, _descending };
            }
            if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                return new List<string>() { _xAxis, _yAxis };
            }
            return null;
        }
        /// <summary>
        /// Returns the plot's present unit rather than the cached choice. Unrecognized names leave
        /// sCurrentVal unchanged.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(_presUnitFieldId) == 0)
            {
                sCurrentVal = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
                return;
            }
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                sCurrentVal = _help.GetUnitString(_context.Application.Tree, _wizardPlot);
                return;
            }
        }
        /// <summary>
        /// Stores the chosen unit for UpdateWizardData and ignores unknown fields.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_presUnitFieldId) == 0)
            {
                _currentPresUnit = sValue;
                return;
            }
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                _currentLengthUnit = sValue;
                return;
            }
        }
        void IRibbonPlotWizardType.ShowInputDialog()
        {
        }
        /// <summary>
        /// Combo box for the four known fields; unknown control type for anything else.
        /// </summary>
        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            if (sField.CompareTo(_presUnitFieldId) == 0 ||
               sField.CompareTo(_lengthUnitFieldId) == 0 ||
               sField.CompareTo(_axisOrderFieldId) == 0 ||
               sField.CompareTo(_axisOnFieldId) == 0)
                return RibbonControlType.RIBBON_CONTROL_COMBOX;
            return RibbonControlType.RIBBON_CONTROL_UNKNOWN;
        }
        /// <summary>
        /// Maps ReverseXAxis true to Descending and SwapAxises true to Y axis; otherwise it reports
        /// Ascending or X axis.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldStyle(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
            {
                if (_wizardPlot.PlotVal.ReverseXAxis == true)
                    sCurrentVal = _descending;
                else
                    sCurrentVal = _ascending;
                return;
            }
            if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                if(_wizardPlot.PlotVal.SwapAxises == true)
                    sCurrentVal = _yAxis;
                else
                    sCurrentVal = _xAxis;
                return;
            }
        }
        /// <summary>
        /// Only an exact Ascending clears ReverseXAxis and only an exact Y axis sets SwapAxises.
        /// For instance, passing X axis or any unexpected text leaves the axes unswapped.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldStyle(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
            {
                if (sValue.CompareTo(_ascending) == 0)
                    _wizardPlot.PlotVal.ReverseXAxis = false;
                else
                    _wizardPlot.PlotVal.ReverseXAxis = true;
                return;
            }
            if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                if (sValue.CompareTo(_yAxis) == 0)
                    _wizardPlot.PlotVal.SwapAxises = true;
                else
                    _wizardPlot.PlotVal.SwapAxises = false;
                return;
            }
        }
        void IRibbonPlotWizardType.GetConfigData(ref string sConfigValue)
        {

        }
        void IRibbonPlotWizardType.SetConfigData(string sValue)
        {

        }
        public bool CheckDataOnly
        {
            get { return _bCheckDataOnly; }
            set { _bCheckDataOnly = value; }
        }

        /// <summary>
        /// Sets ierror to 1 and returns when an argument is null or the PRES node is missing or has
        /// no elements; on success ierror keeps its incoming value. Both fields are stored before
        /// that check, so they remain set even on failure.
        /// </summary>
        void IRibbonPlotWizardType.Context(object HNode, ref object HWizardPlot, ref int ierror)
        {
            if (HWizardPlot == null || HNode == null)
            {
                ierror = 1;
                return;
            }


            _context = HNode as IHNode;
            _wizardPlot = HWizardPlot as IHWizardPlot;

            IHNode xNode = _context.FindNode(_varXName);
            if (xNode == null || xNode.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            //Add Block variables
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);

        }

        /// <summary>
        /// Rebinds the variables as Context does, saves the height unit and then the pressure unit,
        /// and sets Label[0] to the Pressure text, a space and the unit. With no cached pressure
        /// unit, the plot's current X unit is used instead; for example, a cached bar yields a
        /// label ending in " bar".
        /// </summary>
        public void UpdateWizardData()
        {
            //Add Block variables
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);

            _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);
            _help.SaveXUnitsComboText(_context.Application.Tree, _wizardPlot, _currentPresUnit);

            string uomX = _currentPresUnit;
            if (string.IsNullOrEmpty(uomX) == true)
                uomX = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
            _wizardPlot.PlotVal.Label[0] = WpfPLRadFracResources.Pressure + " " + uomX;
        }
    }
}
