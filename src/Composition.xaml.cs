/*
 * Lets the user choose which components' gas composition to plot against bed height, on a mole or
 * mass basis, and writes that choice into a host wizard plot. The host first calls Context with a
 * node and a wizard plot. Context finds the first composition variable that has elements, fills
 * the curve list with its component labels, and then either picks defaults or restores the earlier
 * choice from the config string. OK runs UpdateWizardData, which rebuilds the plot's variables and
 * stores a semicolon-separated config string. The host reads that string through GetConfigData and
 * passes it back through SetConfigData before the next Context call. The length field is the only
 * ribbon data field; its value is held until OK and then applied as the plot's X unit.
 */
#region Using Directives

using System;             // for ArgumentException, Exception, STAThreadAttribute

using System.Collections.Generic;
using System.Drawing;    // For Icon resource
using System.Linq;
using System.Text;

using System.Reflection;
using System.IO;
using System.Windows;
using System.Windows.Controls;  // for UserControls
using System.Windows.Input;

using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;

using WpfPLControls;

using AspenTech.AspenPlus.Localization.WpfPlotWizards;

using Image = System.Drawing.Image;

#endregion

namespace WpfPLFluidBed
{
    /// <summary>
    /// The class for WpfPLFluidBed Composition plots.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("WpfPLFluidBed.Composition")]
    public partial class Composition : UserControl, IRibbonPlotWizardType, IPlotWizardTemplate
    {
        #region Private data

        /// <summary>
        /// Node given to Context. Variable lookups and the application tree used for units come
        /// from it, so the field-data methods and OK need Context to have run first.
        /// </summary>
        IHNode _context;
        IHWizardPlot _wizardPlot;      
        WpfPlotwizard.PlotwizardHelper _help;
        /// <summary>
        /// Saved dialog state, for example
        /// "BasisOption=0;BasisEnable=0,1;CompSelection=A,B;CheckAll=False;". Empty means nothing
        /// is saved, which makes Context pick default selections.
        /// </summary>
        string _currentConfigValue;
        readonly string _lengthUnitFieldId;
        private string _uniqueId;
        private string _plotName;
        private object _nodeCxs;
        /// <summary>
        /// Last value that SetFieldData gave for the length field. It stays empty until then and is
        /// passed to the helper as the X unit text on OK.
        /// </summary>
        private string _currentLengthUnit;
        private Image _imgBitmap;
        /// <summary>
        /// Starts true. Context clears it when there is no saved state and only one component
        /// exists, because then everything is preselected.
        /// </summary>
        private bool _bHasInputDialog;

        readonly string  _stageOnFieldId;                   // Id of the stage-number-on field
        readonly string  _stageOrderFieldId;                // Id of the stage-numbering-order field
        readonly string _yAxis;                      // Label for the Y axis option
        readonly string _xAxis;                      // Label for the X axis option
        readonly string _ascending;                  // Text of the Ascending label
        readonly string _descending;                 // Text of the Descending label
        
        /// <summary>
        /// Indexed by basis: 0 is the mole path and 1 is the mass path. Context searches these in
        /// order, and UpdateWizardData builds variable paths from the checked index.
        /// </summary>
        string [] _varNames;                 // Array of variable names for data retrieving	
        string [] _strTitle;                 // Array of plotting title strings
        /// <summary>
        /// Y axis titles, indexed by the same basis number as _varNames.
        /// </summary>
        string [] _strYAxisTitle;             // Array of Y axis title strings
        string [] _strYTitle;                 // Array of Y title strings
        /// <summary>
        /// Holds mole then mass, as filled by SetControls. A button's index is the basis number
        /// written into the config string and used to index _varNames and _strYAxisTitle.
        /// </summary>
        List<RadioButton> _basisRadBtnList;
		bool      _bCheckDataOnly;		        // Whether is check data only
        #endregion

        /// <summary>Command for the OK button.</summary>
        public static RoutedCommand OKCommand = new RoutedCommand();

        /// <summary>Command for the Cancel button.</summary>
        public static RoutedCommand CancelCommand = new RoutedCommand();

        /// <summary>Constructor for the Composition control.</summary>
        public Composition()
        {           
            // The helper supplies the help file name and ID that HelpFile and HelpID report. It
            // also loads and saves X unit lists and closes the form.
            _help = new WpfPlotwizard.PlotwizardHelper("plotwiz.chm",11);
            // Constructor
            _currentConfigValue = string.Empty;

            _lengthUnitFieldId = WpfPLRPlugResources.Length;
            _uniqueId = WpfPLRadFracResources.Composition_ID;
            _currentLengthUnit = string.Empty;
            _stageOnFieldId = WpfPLRadFracResources.Stage_number_on;
            _stageOrderFieldId = WpfPLRadFracResources.Stage_numbering_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;

            // Must run before SetControls and the CurveList header line, because those read
            // controls that loading the XAML creates.
            InitializeComponent();
            SetVariables();
            SetControls();

            this._bHasInputDialog = true;

            // Loads the ribbon icon from an embedded resource in this assembly. ImageIcon returns
            // it.
            if (null == this._imgBitmap)
            {
                Assembly currAssembly = Assembly.GetExecutingAssembly();
                Stream streamIcon = currAssembly.GetManifestResourceStream(
                    "WpfPLFluidBed.Images.BinaryPX.ico");
                this._imgBitmap = Image.FromStream(streamIcon);
            }

            //ok and cancel button event
            CommandBinding OKBind = new CommandBinding(OKCommand,
                                                   ExecuteOKCommand, CanExecuteOKCommand);

            CommandBinding CancelBind = new CommandBinding(CancelCommand,
                                                           ExecuteCancelCommand);
            this.CommandBindings.Add(OKBind);
            this.CommandBindings.Add(CancelBind);
            this.CurveList.Header = WpfPLRadFracResources.Select_Comp;
        }       

        #region Dialog settings

        /// <summary>
        /// Provides the Caption for the dialog.
        /// </summary>
        public void SetCaption(ref string caption)
        {
            // The dialog caption comes from a localized resource.
            caption = WpfPLRadFracResources.Composition_WindowTitle;
        }        

        /// <summary>
        /// Provides the initial height for the dialog.
        /// </summary>
        public void SetDefaultHeight(ref double defaultHeight)
        {
        }

        /// <summary>
        /// Provides the initial width for the dialog.
        /// </summary>
        public void SetDefaultWidth(ref double defaultWidth)
        {
        }

        /// <summary>
        /// Provides the minimum height for the dialog.
        /// </summary>
        public void SetMinHeight(ref double minHeight)
        {
        }

        /// <summary>
        /// Provides the minimum width for the dialog.
        /// </summary>
        public void SetMinWidth(ref double minWidth)
        {
            // Only the minimum width is set. The other size methods leave the caller's values
            // unchanged.
            minWidth = 300;
        }

        /// <summary>TooltipContentForRibbonItem.</summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065")]
        public string TooltipContentForRibbonItem
        {
            get
            {
                return WpfPLDryerResources.TooltipContentForRibbonItem_Comp;
            }
        }
        /// <summary>TooltipHeaderForRibbonItem.</summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065")]
        public string TooltipHeaderForRibbonItem
        {
            get
            {
                return WpfPLRadFracResources.TooltipHeaderForRibbonItem_Comp;
            }
        }
        #endregion

        #region Members of IRibbonPlotWizardType

        /// <summary>
        /// Starts as the composition resource ID set in the constructor, and the host may overwrite
        /// it.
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

        object IRibbonPlotWizardType.WizardPlot
        {
            get { return this._wizardPlot; }

            // An object that does not implement IHWizardPlot is stored as null.
            set { this._wizardPlot = value as IHWizardPlot; }
        }

        object IRibbonPlotWizardType.CxsNode
        {
            get
            {
                return this._nodeCxs;
            }

            set
            {
                this._nodeCxs = value;
            }
        }

        Image IRibbonPlotWizardType.ImageIcon
        {
            get
            {
                return this._imgBitmap;
            }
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

        /// <summary>
        /// The length field is the only data field the ribbon shows for this plot.
        /// </summary>
        List<string> IRibbonPlotWizardType.SupportedDataFields
        {
            get
            {
                List<string> fields = new List<string>();
                fields.Add(this._lengthUnitFieldId);
                return fields;
            }
        }

        List<string> IRibbonPlotWizardType.SupportedStyleFields
        {
            get
            {
                return new List<string>();                
            }
        }

        /// <summary>
        /// For the length field, the helper fills the option list from the context's tree and the
        /// wizard plot. Any other field name returns null. This reads _context, so Context must
        /// have been called first.
        /// </summary>
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.CompareTo(this._lengthUnitFieldId) == 0)
            {
                List<string> OptionList = new List<string>();
                _help.LoadXUnitsList(_context.Application.Tree, _wizardPlot, OptionList);

                return OptionList;
            }
            else
            {
                return null;
            }            
        }

        /// <summary>
        /// Field names other than the length field leave sCurrentVal as the caller passed it.
        /// </summary>
        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.CompareTo(this._lengthUnitFieldId) == 0)
            {
                sCurrentVal = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
            }            
        }

        /// <summary>
        /// The value is only stored here. It takes effect when UpdateWizardData saves it as the X
        /// unit.
        /// </summary>
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.CompareTo(this._lengthUnitFieldId) == 0)
            {
                this._currentLengthUnit = sValue;
            }            
        }       

        void IRibbonPlotWizardType.ShowInputDialog()
        {

        }

        /// <summary>
        /// The length field is an editable list; every other field name gets a button.
        /// </summary>
        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            if (sField.CompareTo(this._lengthUnitFieldId) == 0)
            {
                return RibbonControlType.ListEditable;
            }            
            else
            {
                return RibbonControlType.Button;
            }
        }

        /// <summary>
        /// no style filed that can be used
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="sCurrentVal"></param>
        void IRibbonPlotWizardType.GetFieldStyle(string sFieldName, ref string sCurrentVal)
        {
            ;
        }

        /// <summary>
        /// no style filed that can be used
        /// </summary>
        /// <param name="sFieldName"></param>
        /// <param name="sValue"></param>
        void IRibbonPlotWizardType.SetFieldStyle(string sFieldName, string sValue)
        {
            ;
        }

        /// <summary>
        /// Hands back the string saved by the last UpdateWizardData or SetConfigData.
        /// </summary>
        void IRibbonPlotWizardType.GetConfigData(ref string sConfigValue)
        {            
            sConfigValue = this._currentConfigValue;           
        }

        /// <summary>
        /// Context passes this value to RestoreConfigValue, so it must use the format that
        /// SaveConfigValue writes.
        /// </summary>
        void IRibbonPlotWizardType.SetConfigData(string sValue)
        {            
            _currentConfigValue = sValue;
        }
		/// <summary>
		/// CheckDataOnly.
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
        /// Sets ierror to 1 when either argument is null, when no basis variable has elements, or
        /// when, with no saved state, the first component has no elements of its own. Otherwise
        /// ierror is left as the caller passed it. The manager lists this plot type only when
        /// ierror stays 0.
        /// </summary>
        void IRibbonPlotWizardType.Context(object HNode, ref object HWizardPlot, ref int ierror)
        {
            if (null == HWizardPlot || null == HNode)
            {
                ierror = 1;
                return;
            }

            this._context = HNode as IHNode;
            this._wizardPlot = HWizardPlot as IHWizardPlot;
            IHNode varNode = null;
            bool bExist = false;

            // bExist becomes true if any of the basis variables (mole or mass) has elements. The
            // loop stops there, so varNode holds the first basis node that has elements.
            for (int i = 0; i < _varNames.GetLength(0); i++)
            {
                // Looks up the variable path under the context node. For example,
                // "Output/GASCOMP_ML" is tried first, then "Output/GASCOMP_MS".
                varNode = _context.FindNode(_varNames[i]);
                if (varNode != null && varNode.Elements.Count > 0)
                {
                    bExist = true;
                    break;
                }
            }

            if (!bExist)
            {
                ierror = 1;
                this.NoCompAvailable.Visibility = Visibility.Visible;
                this.CurveList.Visibility = Visibility.Hidden;
                this.BasisSelection.Visibility = Visibility.Hidden;                
                return;
            }
            List<string> compidList = new List<string>();

            // The component IDs are the labels along the first dimension of the basis variable's
            // elements, taken in element order.
            int len = varNode.Elements.Count;
            for (int i = 0; i < len; i++)
            {
                string compid = varNode.Elements.get_Label(0, i, System.Type.Missing);
                compidList.Add(compid);
            }

            this.CurveList.SetCurves(compidList.ToArray());
            this.CurveList.Header = WpfPLDryerResources.ComponentList_Header;

            List<string> selectedComplist = new List<string>();
            // With no saved state, the first component is preselected. The node is then stepped
            // down to that component's entry, and an empty entry counts as no data.
            if (string.IsNullOrEmpty(this._currentConfigValue))
            {
                selectedComplist.Add(compidList[0]);
                this.CurveList.SetSelectedCurves(selectedComplist.ToArray());
                
                // Indexes the elements by component label; the extra dimensions are passed as
                // Missing.
                varNode = varNode.Elements[selectedComplist[0], System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing];
                if (varNode == null || varNode.Elements.Count <= 0)
                {
                    ierror = 1;
                    return;
                }
            }

            // Default path: the mole basis is checked and varNode is reset to the mole variable.
            // With a single component, the dialog checks all and reports that no input dialog is
            // needed.
            if (string.IsNullOrEmpty(this._currentConfigValue))
            {
                this._basisRadBtnList[0].IsChecked = true;

                varNode = _context.FindNode(this._varNames[0]);

                if (compidList.Count == 1)
                {
                    this.CurveList.IsCheckAll = true;
                    this._bHasInputDialog = false;
                }
            }
            else
            {
                // With saved state, the basis, enabled bases, selected components and check-all
                // flag come from the config string.
                this.RestoreConfigValue(this._currentConfigValue);
            }

            // The "no components" notice replaces the list and the basis choice when the curve
            // list ends up empty.
            if (this.CurveList.Curves.Count == 0)
            {
                this.NoCompAvailable.Visibility = Visibility.Visible;
                this.CurveList.Visibility = Visibility.Hidden;
                this.BasisSelection.Visibility = Visibility.Hidden;
            }
            else
            {
                this.NoCompAvailable.Visibility = Visibility.Hidden;
                this.BasisSelection.Visibility = Visibility.Visible;
                this.CurveList.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Plots one curve per selected component against the bed height, on the checked basis
        /// (0 mole, 1 mass), and keeps the dialog's state in _currentConfigValue.
        /// </summary>
        public void UpdateWizardData()
        {
            // The checked button's index picks both the variable path and the Y title. For
            // example, if mass is checked and A and B are selected, the dependent variables become
            // "Output/GASCOMP_MS/A" and "Output/GASCOMP_MS/B".
            int basis = this._basisRadBtnList.FindIndex(b => b.IsChecked == true);

            // Clears earlier curves first so that repeated OKs do not pile up dependent variables.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, "Output/HEIGHT");
            foreach (string compid in this.CurveList.GetSelectedCurves())
            {
                _wizardPlot.AddDependentVariable(_context, _varNames[basis] + "/" + compid);
            }

            // The length field is the plot's X unit.
            _help.SaveXUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);
            // Label 0 of the plot values receives the basis-specific Y axis title.
            _wizardPlot.PlotVal.Label[0] = _strYAxisTitle[basis];

            // Saving here lets the next Context call restore this selection.
            this._currentConfigValue = SaveConfigValue();
        }

        private void ExecuteOKCommand(object sender,ExecutedRoutedEventArgs e)
        {
            // The plot is updated before the curve status is refreshed and before the form closes
            // with a true result.
            this.UpdateWizardData();

            this.CurveList.UpdateCurvesStatus();
            _help.CloseForm(this, true);
            return;
        }

        private void CanExecuteOKCommand(object sender,CanExecuteRoutedEventArgs e)
        {
            // Besides enabling OK, this keeps the check-all box in step with the selection. If
            // every curve is selected, it is set; otherwise the current selection is captured, the
            // flag is cleared, and the captured selection is applied again.
            int oldcount = this.CurveList.GetSelectedCurves().Count();
            if (oldcount == this.CurveList.Curves.Count)
            {
                this.CurveList.IsCheckAll = true;
            }
            else
            {
                string[] selectedCurves = this.CurveList.GetSelectedCurves();
                this.CurveList.IsCheckAll = false;
                this.CurveList.SetSelectedCurves(selectedCurves);                
            }

            // OK stays disabled while no component is selected.
            e.CanExecute = oldcount != 0;
            return;
        }

        private void ExecuteCancelCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Closes with a false result and leaves the wizard plot and saved state untouched.
            _help.CloseForm(this, false);
            return;
        }

        /// <summary>
        /// Sets member data for plot specific variable names, dimension text values, 
        /// plot titles, and other member data common to many plots.
        /// </summary>
        private void SetVariables()
        {

            // Mole first, then mass, matching the radio button order in SetControls.
            _varNames = new string[] {"Output/GASCOMP_ML", "Output/GASCOMP_MS"};
                                    
            _strTitle = new string [] { WpfPLDryerResources.Gas_composition };
                                    
            _strYTitle = new string [] { "Y" };
            
            // Y axis titles in the same mole and mass order.
            _strYAxisTitle = new string[] {WpfPLRadFracResources.Composition_Title_Mole, WpfPLRadFracResources.Composition_Title_Mass};
                
        }

        /// <summary>
        /// The list order defines the basis numbers: 0 is mole and 1 is mass.
        /// </summary>
        private void SetControls()
        {           
            this._basisRadBtnList = new List<RadioButton>();
            this._basisRadBtnList.Add(this.radBtnMole);
            this._basisRadBtnList.Add(this.radBtnMass);
        }

        /// <summary>
        /// Writes four key=value items, each ending in ';'. For example, with mole checked, both
        /// buttons enabled, and A and C selected without check-all, the result is
        /// "BasisOption=0;BasisEnable=0,1;CompSelection=A,C;CheckAll=False;". If no button is
        /// checked, BasisOption is left empty.
        /// </summary>
        private string SaveConfigValue()
        {
            StringBuilder sConfig = new StringBuilder();            
            sConfig.Append("BasisOption=");
            for (int i = 0; i < this._basisRadBtnList.Count; i++)
            {
                if (this._basisRadBtnList[i].IsChecked == true)
                {
                    sConfig.Append(i.ToString());
                    break;
                }
            }
            sConfig.Append(";");

            sConfig.Append("BasisEnable=");
            int count = 0;
            for (int i = 0; i < this._basisRadBtnList.Count; i++)
            {
                if (this._basisRadBtnList[i].IsEnabled)
                {
                    if (count > 0)
                    {
                        sConfig.Append(",");
                    }
                    sConfig.Append(i.ToString());
                    count++;
                }
            }

            sConfig.Append(";");

            sConfig.Append("CompSelection=");
            List<string> selectedCurves = new List<string>(this.CurveList.GetSelectedCurves());
            int nCount = (null == selectedCurves) ? 0 : selectedCurves.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (i > 0)
                {
                    sConfig.Append(",");
                }
                sConfig.Append(selectedCurves[i]);
            }

            sConfig.Append(";");
            sConfig.Append("CheckAll=");
            // Appending a bool writes "True" or "False", which Convert.ToBoolean reads back in
            // RestoreConfigValue.
            sConfig.Append(this.CurveList.IsCheckAll);
            sConfig.Append(";");

            return sConfig.ToString();
        }

        /// <summary>
        /// Parses by position, not by key. Items 0 to 3 must appear in the order SaveConfigValue
        /// writes them, and each value is taken from after the first '='.
        /// </summary>
        private void RestoreConfigValue(string ConfigString)
        {
            string[] items = ConfigString.Split(';');
            //basis option
            int pos = 0;
            string strvalue = items[pos].Substring(items[pos].IndexOf('=') + 1);
            // For example, "BasisOption=1" gives 1, which checks the mass button.
            this._basisRadBtnList[Convert.ToInt16(strvalue)].IsChecked = true;

            //basis enable
            pos = 1;
            strvalue = items[pos].Substring(items[pos].IndexOf('=') + 1);
            string[] strvalues = strvalue.Split(',');
            // Only the listed buttons are enabled; buttons that are not listed keep their current
            // state.
            foreach (string s in strvalues)
            {
                this._basisRadBtnList[Convert.ToInt16(s)].IsEnabled = true;
            }

            //comp selection
            pos = 2;
            strvalue = items[pos].Substring(items[pos].IndexOf('=') + 1);
            // Component IDs are split on commas, so the format relies on IDs that contain no ','
            // or ';'.
            strvalues = strvalue.Split(',');
            List<string> slCompId = new List<string>();
            foreach (string s in strvalues)
            {
                slCompId.Add(s);
            }
            this.CurveList.SetSelectedCurves(slCompId.ToArray());
            pos = 3;
            strvalue = items[pos].Substring(items[pos].IndexOf('=') + 1);
            this.CurveList.IsCheckAll = Convert.ToBoolean(strvalue);
        }
    }
}
