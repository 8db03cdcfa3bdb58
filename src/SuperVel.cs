/*
 * Describes a ribbon plot wizard that charts local superficial velocity against height. Besides
 * the axis order and axis placement style fields, it offers separate combo boxes for the velocity
 * unit and the height unit. Context must run first: it stores the tree node and wizard plot,
 * checks that the velocity node has elements, and binds velocity as the independent variable with
 * height as the dependent one. Style choices flip plot flags at once. Both unit choices wait in
 * fields until UpdateWizardData saves them and builds a label that carries the velocity unit.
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
    /// Superficial Velocity
    /// </summary>
    [ProgId("WpfPLFluidBed.SuperVel")]
    public partial class SuperVel : IRibbonPlotWizardType
    {
        #region constructor
        /// <summary>
        /// Both unit fields start empty. UpdateWizardData treats an empty velocity unit as a cue to
        /// ask the helper for the plot's current one.
        /// </summary>
        public SuperVel()
        {
            _help = new PlotwizardHelper();
            _currentvelocityUnit = string.Empty;
            _currentLengthUnit = string.Empty;
            _uniqueId = PlotPWRResource.Superficial_Velocity;
            _velocityUnitFieldId = PlotPWRResource.Velocity;
            _lengthUnitFieldId = PlotPWRResource.Height;
            _axisOnFieldId = PlotPWRResource.Velocity_on;
            _axisOrderFieldId = PlotPWRResource.Velocity_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;
            // Paths under the context node: local velocity becomes the independent variable and
            // height the dependent one.
            _varXName = "Output/VELOC_LOC";
            _varYName = "Output/HEIGHT";
            _bHasInputDialog = false;


            if (_imgBitmap == null)
            {
                // Loads the ribbon icon from an embedded resource of this assembly.
                Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("WpfPLFluidBed.Images.mw.ico");
                _imgBitmap = new Bitmap(s);
            }
        }
        #endregion
        #region IRibbonPlotWizardType Members

        public string TooltipContentForRibbonItem
        {
            get { return PlotPWRResource.Superficial_Velocity; }
        }

        public string TooltipHeaderForRibbonItem
        {
            get { return PlotPWRResource.Superficial_Velocity; }
        }

        /// <summary>
        /// Defaults to the superficial velocity resource string, and the host may overwrite it.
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
                // A value of any other type is stored as null by the as cast.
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
        /// Lists two unit fields. The velocity unit is handled through the helper's X unit calls
        /// and the height unit through its plain unit calls.
        /// </summary>
        List<string> IRibbonPlotWizardType.SupportedDataFields
        {
            get
            {
                return new List<string> { _velocityUnitFieldId, _lengthUnitFieldId };
            }
        }
        /// <summary>
        /// Returns combo options per field name, or null when none match. A null name throws on
        /// CompareTo, and both unit branches need _context from Context.
        /// </summary>
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
            {
                List<string> values = new List<string>();
                // The velocity field uses the helper's X unit list, filled in place into the new
                // list.
                _help.LoadXUnitsList(_context.Application.Tree, _wizardPlot, values);
                return values;
            }
            else if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
            {
                List<string> values = new List<string>();
                // The height field uses the helper's plain unit list, the same call the volume
                // fraction wizard makes.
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

        /// <summary>
        /// Velocity is matched first, then height. Any other name leaves sCurrentVal unchanged.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
            {
                sCurrentVal = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
            }
            else if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
                sCurrentVal = _help.GetUnitString(_context.Application.Tree, _wizardPlot);
        }

        /// <summary>
        /// Only stores the selection in the matching field. UpdateWizardData later saves both and
        /// uses the velocity one in the label.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(_velocityUnitFieldId) == 0)
            {
                _currentvelocityUnit = sValue;
            }
            else if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
                _currentLengthUnit = sValue;
        }

        void IRibbonPlotWizardType.ShowInputDialog()
        {
        }

        /// <summary>
        /// Four fields get combo boxes, one per option list above, and any other name gets a label.
        /// </summary>
        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            if (sField.CompareTo(_velocityUnitFieldId) == 0 ||
                sField.CompareTo(_lengthUnitFieldId) == 0 ||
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
        /// Maps plot flags to display text: ReverseXAxis selects descending over ascending, and
        /// SwapAxises selects the Y axis text over the X axis text.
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
        /// Any value except the exact ascending text sets ReverseXAxis. Only the exact Y axis text
        /// sets SwapAxises; all other values clear it.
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
        /// Configuration data is neither produced nor consumed here.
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
            // Null arguments report ierror 1 and leave every field as it was. A successful call
            // does not write ierror.
            if (HWizardPlot == null || HNode == null)
            {
                ierror = 1;
                return;
            }
            _context = HNode as IHNode;
            _wizardPlot = HWizardPlot as AspenTech.AspenPlus.Happ.IHWizardPlot;
            // A missing velocity node, or one with no elements, fails with ierror 1. _context and
            // _wizardPlot have already been replaced by then.
            IHNode node = _context.FindNode(_varXName);
            if (node == null || node.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            // Clearing dependents before adding height keeps the plot at a single dependent
            // variable, even when Context runs again.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);
        }

        /// <summary>
        /// Update wizard data
        /// </summary>
        public void UpdateWizardData()
        {
            // Same binding sequence as Context; it assumes _context and _wizardPlot were set
            // there.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);
            // velocity unit
            _help.SaveXUnitsComboText(_context.Application.Tree, _wizardPlot, _currentvelocityUnit);
            // Both units are saved before the label is built, so the fallback below reads the unit
            // after the velocity save.
            _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);

            // With no velocity unit chosen, the label takes the helper's current X unit string
            // instead.
            string xunit = _currentvelocityUnit;
            if (string.IsNullOrEmpty(xunit))
            {
                xunit = _help.GetXUnitString(_context.Application.Tree, this._wizardPlot);
            }
            // Example: with "m/s" chosen, the label is the superficial velocity text, a space,
            // then "m/s". If both the chosen and fallback units are empty, the label ends in a
            // trailing space.
            _wizardPlot.PlotVal.Label[0] = PlotPWRResource.Superficial_Velocity + " " + xunit;
        }
        #endregion
        #region Members
        /// <summary>
        /// Assigned only in Context. The unit helpers and variable binding all read the tree
        /// through it.
        /// </summary>
        IHNode _context;
        IHWizardPlot _wizardPlot;
        PlotwizardHelper _help;
        /// <summary>
        /// Last velocity unit from SetFieldData. An empty value makes UpdateWizardData fall back to
        /// the helper for the label.
        /// </summary>
        string _currentvelocityUnit;
        string _currentLengthUnit;
        string _uniqueId;
        string _plotName;
        object _nodeCxs;
        System.Drawing.Image _imgBitmap;
        bool _bHasInputDialog;

        /// <summary>
        /// Resource texts used as field ids and option values, compared exactly against ribbon
        /// input.
        /// </summary>
        readonly string _velocityUnitFieldId;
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
