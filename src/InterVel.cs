/*
 * Provides a ribbon plot-wizard type that plots the node at Output/FLUID_VEL as the independent
 * variable against Output/HEIGHT as the dependent variable. The host must call Context first,
 * because it stores the node and wizard plot that every later data, style and update call reads.
 * Two unit fields and two style fields are offered, all as combo boxes keyed by localized resource
 * strings. Style choices go straight into PlotVal. Unit choices are only cached by SetFieldData
 * and are applied, together with the axis label, when UpdateWizardData runs.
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
    [System.Runtime.InteropServices.ProgId("WpfPLFluidBed.InterVel")]
    public partial class InterVel : IRibbonPlotWizardType
    {
        /// <summary>
        /// Set only by Context; every method that reads the tree or PlotVal depends on these two.
        /// </summary>
        private IHNode _context;
        private IHWizardPlot _wizardPlot;
        private PlotwizardHelper _help;
        /// <summary>
        /// Units chosen through SetFieldData; they stay empty until then and reach the plot only in
        /// UpdateWizardData.
        /// </summary>
        private string _currentvelocityUnit;
        private string _currentLengthUnit;

        private string _uniqueId;
        private string _plotName;
        private object _nodeCxs;
        private Image _imgBitmap;
        private bool _bHasInputDialog;

        /// <summary>
        /// Localized resource strings that every field method compares against its sFieldName with
        /// CompareTo, so the host has to pass these exact strings back.
        /// </summary>
        private readonly string _velocityUnitFieldId;
        private readonly string _lengthUnitFieldId;
        private readonly string _axisOnFieldId;
        private readonly string _axisOrderFieldId;
        private readonly string _yAxis, _xAxis, _ascending, _descending;

        /// <summary>
        /// Paths looked up from the context node: FLUID_VEL is the independent variable and HEIGHT
        /// the dependent one.
        /// </summary>
        private string _varXName, _varYName;
        private bool _bCheckDataOnly;

        public InterVel()
        {
            _help = new PlotwizardHelper();
            _currentvelocityUnit = string.Empty;
            _currentLengthUnit = string.Empty;
            _uniqueId = PlotPWRResource.Interstitial_Velocity;
            _velocityUnitFieldId = PlotPWRResource.Velocity;
            _lengthUnitFieldId = PlotPWRResource.Height;
            _axisOnFieldId = PlotPWRResource.Velocity_on;
            _axisOrderFieldId = PlotPWRResource.Velocity_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;
            _varXName = "Output/FLUID_VEL";
            _varYName = "Output/HEIGHT";
            _bHasInputDialog = false;
            // Loads the ribbon icon from the ico resource embedded in this assembly and keeps it
            // as a Bitmap for ImageIcon.
            if (_imgBitmap == null)
            {
                Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
                Stream icoStream = assem.GetManifestResourceStream("WpfPLFluidBed.Images.mw.ico");
                _imgBitmap = new Bitmap(icoStream);
            }

        }
        //RibbonButton related methods
        public string TooltipContentForRibbonItem
        {
            get { return PlotPWRResource.Interstitial_Velocity; }
        }
        public string TooltipHeaderForRibbonItem
        {
            get { return PlotPWRResource.Interstitial_Velocity; }
        }

        /// <summary>
        /// Starts as the Interstitial_Velocity resource text and can be replaced by the host. Name
        /// stays null until it is set.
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
        /// Because of the as cast, assigning anything that is not an IHWizardPlot stores null.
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
        /// A new list is built on each read, so a caller's changes to it do not reach this object.
        /// </summary>
        List<string> IRibbonPlotWizardType.SupportedDataFields
        {
            get { return new List<string>() { _velocityUnitFieldId, _lengthUnitFieldId }; }
        }
        List<string> IRibbonPlotWizardType.SupportedStyleFields
        {
            get { return new List<string>() { _axisOrderFieldId, _axisOnFieldId }; }
        }
        /// <summary>
        /// The velocity field is filled by the helper's X-unit loader and the height field by its
        /// plain unit loader, both reading the application tree and the current plot. Style fields
        /// get fixed two-item lists, and any other name gets null.
        /// </summary>
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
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
        /// Reports the unit the plot currently holds, not the value cached by SetFieldData, so the
        /// two can differ until UpdateWizardData runs. An unknown field name leaves sCurrentVal as
        /// it was passed in.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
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
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
            {
                _currentvelocityUnit = sValue;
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
        /// All four supported fields are combo boxes; any other name gets the unknown control type.
        /// </summary>
        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            if (sField.CompareTo(_velocityUnitFieldId) == 0 ||
               sField.CompareTo(_lengthUnitFieldId) == 0 ||
               sField.CompareTo(_axisOrderFieldId) == 0 ||
               sField.CompareTo(_axisOnFieldId) == 0)
                return RibbonControlType.RIBBON_CONTROL_COMBOX;
            return RibbonControlType.RIBBON_CONTROL_UNKNOWN;
        }
        /// <summary>
        /// ReverseXAxis true reads as Descending and SwapAxises true reads as Y axis; otherwise the
        /// field reads as Ascending or X axis.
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
        /// Any value other than exactly Ascending sets ReverseXAxis, and any value other than
        /// exactly Y axis clears SwapAxises. For example, an empty string for the order field
        /// reverses the axis.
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
        /// Null arguments, or a FLUID_VEL node that is missing or has no elements, set ierror to 1
        /// and return; success leaves ierror untouched. The two fields are assigned before the node
        /// check, so they stay set even when it fails. Clearing the dependents first leaves HEIGHT
        /// as the only dependent added here.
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
        /// Rebuilds the same variables as Context, saves both cached units through the helper, then
        /// writes the axis label. Label[0] is the Interstitial_Velocity text, a space, and the
        /// cached velocity unit, or the plot's current X unit when none was cached. For example, a
        /// cached ft/s gives a label ending in " ft/s".
        /// </summary>
        public void UpdateWizardData()
        {
            //Add Block variables
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);


            _help.SaveXUnitsComboText(_context.Application.Tree, _wizardPlot, _currentvelocityUnit);
            _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);
            string uomX = _currentvelocityUnit;
            if (string.IsNullOrEmpty(uomX) == true)
                uomX = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
            _wizardPlot.PlotVal.Label[0] = PlotPWRResource.Interstitial_Velocity + " " + uomX;
        }
    }
}
