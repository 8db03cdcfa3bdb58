/*
 * Describes a ribbon plot wizard that charts solids volume fraction against height. It gives the
 * ribbon a title, icon and help data, and answers its field queries with combo box options for the
 * height unit, axis order and axis placement. Context must run first: it stores the tree node and
 * wizard plot, checks that the volume fraction node has elements, and binds that node as the
 * independent variable with height as the dependent one. Style edits change the plot's axis flags
 * at once. The chosen unit is held until UpdateWizardData rebinds the variables, sets the label
 * and saves the unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WpfPlotwizard;
using System.Reflection;
using AspenTech.AspenPlus.Infrastructure;
using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Localization.WpfPlotWizards;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using WpfPLFluidBed.Properties;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace WpfPLFluidBed
{
    /// <summary>
    /// Bubbling Fluid Bed - Solids Volume Fraction
    /// </summary>
    [ProgId("WpfPLFluidBed.SVolFrac")]
    public partial class SVolFrac : IRibbonPlotWizardType
    {
        #region constructor
        /// <summary>
        /// Field ids, option texts and variable paths are set here from resource strings. Later
        /// methods match incoming names exactly against these strings, so all of them must be set
        /// before any ribbon query arrives.
        /// </summary>
        public SVolFrac()
        {
            _help = new PlotwizardHelper();
            _currentLengthUnit = string.Empty;
            _uniqueId = PlotPWRResource.Solids_Volume_Fraction;
            _lengthUnitFieldId = PlotPWRResource.Height;
            _axisOnFieldId = PlotPWRResource.Fraction_on;
            _axisOrderFieldId = PlotPWRResource.Fraction_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;
            // Tree paths relative to the context node. The volume fraction output becomes the
            // independent variable and the height output the dependent one.
            _varXName = "Output/VOLFRAC";
            _varYName = "Output/HEIGHT";
            // No input dialog is offered, which is why ShowInputDialog has an empty body.
            _bHasInputDialog = false;


            if (_imgBitmap == null)
            {
                // The icon is read from an embedded resource of this assembly, and the stream goes
                // straight to the Bitmap constructor.
                Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("WpfPLFluidBed.Images.BinaryTX.ico");
                _imgBitmap = new Bitmap(s);
            }

        }
        #endregion

        #region IRibbonPlotWizardType Members

        public string TooltipContentForRibbonItem
        {
            get { return PlotPWRResource.Solids_Volume_Fraction; }
        }

        public string TooltipHeaderForRibbonItem
        {
            get { return PlotPWRResource.Solids_Volume_Fraction; }
        }

        /// <summary>
        /// Starts as the volume fraction resource string set in the constructor, and the host may
        /// replace it.
        /// </summary>
        string IRibbonPlotWizardType.TagID
        {
            get
            {
                return _uniqueId;
            }
            set
            {
                _uniqueId = value;
            }
        }

        string IRibbonPlotWizardType.Name
        {
            get
            {
                return _plotName;
            }
            set
            {
                _plotName = value;
            }
        }

        object IRibbonPlotWizardType.WizardPlot
        {
            get
            {
                return _wizardPlot;
            }
            set
            {
                // The as cast stores null for any value that is not an IHWizardPlot.
                _wizardPlot = value as IHWizardPlot;
            }
        }

        object IRibbonPlotWizardType.CxsNode
        {
            get
            {
                return _nodeCxs;
            }
            set
            {
                _nodeCxs = value;
            }
        }

        System.Drawing.Image IRibbonPlotWizardType.ImageIcon
        {
            get { return _imgBitmap; }
        }

        bool IRibbonPlotWizardType.HasInputDialog
        {
            get { return _bHasInputDialog; }
        }
        string IRibbonPlotWizardType.HelpFile
        {
            get { return _help.GetHelpFileName(); }
        }
        long IRibbonPlotWizardType.HelpID
        {
            get { return _help.GetHelpID(); }
        }

        #region Support DataField
        /// <summary>
        /// Only the height unit is a data field. The two axis fields are listed as style fields,
        /// yet FieldDataOptionList and GetFieldCtrlType answer for all three.
        /// </summary>
        List<string> IRibbonPlotWizardType.SupportedDataFields
        {
            get
            {
                return new List<string> { _lengthUnitFieldId };
            }
        }
        /// <summary>
        /// Returns the choices for a combo box field, or null for an unknown name. CompareTo is
        /// called on sFieldName, so a null name throws. The unit branch reads _context, which only
        /// Context assigns.
        /// </summary>
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                List<string> values = new List<string>();
                // The helper fills the empty list in place from the application tree and the
                // current plot.
                _help.LoadUnitsList(_context.Application.Tree, _wizardPlot, values);
                return values;
            }
            else if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
            {
                return new List<string> { _ascending, _descending };
            }
            else if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                return new List<string> { _xAxis, _yAxis };
            }
            return null;
        }

        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            // Any other field name leaves sCurrentVal as the caller passed it.
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
                sCurrentVal = _help.GetUnitString(_context.Application.Tree, _wizardPlot);
        }

        /// <summary>
        /// Only records the chosen unit. Nothing reaches the plot until UpdateWizardData saves it.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
                _currentLengthUnit = sValue;
        }

        void IRibbonPlotWizardType.ShowInputDialog()
        {
        }

        /// <summary>
        /// The three fields that have option lists get a combo box, and every other name falls back
        /// to a label.
        /// </summary>
        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            if (sField.CompareTo(_lengthUnitFieldId) == 0 ||
                sField.CompareTo(_axisOrderFieldId) == 0 ||
                sField.CompareTo(_axisOnFieldId) == 0)
            {
                return RibbonControlType.COMBOBOX;
            }
            return RibbonControlType.LABEL;
        }
        #endregion


        #region Support StyleField
        List<string> IRibbonPlotWizardType.SupportedStyleFields
        {
            get
            {
                return new List<string> { _axisOrderFieldId, _axisOnFieldId };
            }
        }
        /// <summary>
        /// Reads the state back from the plot flags, so the ribbon shows what the plot holds.
        /// ReverseXAxis true shows the descending text, and SwapAxises true shows the Y axis text.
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
        /// <summary>
        /// Writes the plot flags directly. Only an exact match with the ascending text clears
        /// ReverseXAxis; any other value, even an empty one, sets it. Likewise only the Y axis text
        /// sets SwapAxises, and anything else clears it.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldStyle(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
            {
                if (sValue.CompareTo(_ascending) == 0)
                {
                    _wizardPlot.PlotVal.ReverseXAxis = false;
                }
                else
                {
                    _wizardPlot.PlotVal.ReverseXAxis = true;
                }
            }
            else if (sFieldName.CompareTo(_axisOnFieldId) == 0)
            {
                if (sValue.CompareTo(_yAxis) == 0)
                {
                    _wizardPlot.PlotVal.SwapAxises = true;
                }
                else
                {
                    _wizardPlot.PlotVal.SwapAxises = false;
                }
            }
        }
        #endregion


        #region Support ConfigData
        /// <summary>
        /// No config data is kept, so both config methods leave their arguments and state
        /// untouched.
        /// </summary>
        void IRibbonPlotWizardType.GetConfigData(ref string sConfigValue)
        {
        }

        void IRibbonPlotWizardType.SetConfigData(string sValue)
        {
        }
        #endregion


        #region Additional Members
        /// <summary>
        /// If this interface is only used to check dependent variables
        /// </summary>
        public bool CheckDataOnly
        {
            get
            {
                return _bCheckDataOnly;
            }
            set
            {
                _bCheckDataOnly = value;
            }
        }
        #endregion
        /// <summary>
        /// Set context for variables
        /// </summary>
        /// <param name="HNode">Current plot wizard node in NodeTree</param>
        /// <param name="HWizardPlot">Current BlockPlotWizard in WPF Data Plot</param>
        /// <param name="ierror">Setting Error</param>
        void IRibbonPlotWizardType.Context(object HNode, ref object HWizardPlot,
                                           ref Int32 ierror)
        {
            // When either argument is null, ierror becomes 1 and the method returns before any
            // field is stored. On success ierror is left as passed in.
            if (HWizardPlot == null || HNode == null)
            {
                ierror = 1;
                return;
            }
            _context = HNode as IHNode;
            _wizardPlot = HWizardPlot as IHWizardPlot;
            // If the volume fraction node is missing or has no elements, the plot stays unbound
            // and ierror is 1. _context and _wizardPlot are already stored by then.
            IHNode node = _context.FindNode(_varXName);
            if (node == null || node.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            // Dependents are cleared first, so repeated calls do not add height more than once.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);
        }

        /// <summary>
        /// Update wizard data
        /// </summary>
        public void UpdateWizardData()
        {
            // Rebinds the same variables as Context before labelling, and relies on Context having
            // stored _context and _wizardPlot.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);
            // Label[0] gets the title text alone, with no unit appended.
            _wizardPlot.PlotVal.Label[0] = PlotPWRResource.Solids_Volume_Fraction;

            // Passes the unit chosen through SetFieldData. This is still an empty string if no
            // unit was ever picked.
            _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);
        }
        #endregion

        #region Members
        /// <summary>
        /// Set only by Context. Every method that reads the application tree goes through it.
        /// </summary>
        IHNode _context;
        IHWizardPlot _wizardPlot;
        PlotwizardHelper _help;
        /// <summary>
        /// Holds the last height unit from SetFieldData until UpdateWizardData saves it.
        /// </summary>
        string _currentLengthUnit;
        string _uniqueId;
        string _plotName;
        object _nodeCxs;
        System.Drawing.Image _imgBitmap;
        bool _bHasInputDialog;
        /// <summary>
        /// Resource texts that serve both as field ids and as option values. Lookups compare
        /// against them exactly.
        /// </summary>
        readonly string _lengthUnitFieldId;
        readonly string _axisOnFieldId;
        readonly string _axisOrderFieldId;
        readonly string _yAxis;
        readonly string _xAxis;
        readonly string _ascending;
        readonly string _descending;

        string _varXName;
        string _varYName;

        bool _bCheckDataOnly;
        #endregion
    }
}
