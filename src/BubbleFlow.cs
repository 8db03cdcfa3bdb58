/*
 * Supplies a ribbon plot wizard that plots the variable at "Output/FHEIGHT" as the dependent
 * series against "Output/GAS_FLOW" as the independent one. Context receives the host node and
 * wizard plot, reports a missing argument or an empty X variable through ierror with value 1, and
 * otherwise binds the two variables. All other members rely on the references Context stores, so
 * it has to run first. Axis style changes go straight into the plot's flags. Flow and height unit
 * choices wait in fields until UpdateWizardData rebinds the variables, saves both units through
 * PlotwizardHelper and rewrites the first plot label.
 */
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Resources;
using System.Drawing;
using System.Runtime.InteropServices;
using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;
using WpfPlotwizard;
using AspenTech.AspenPlus.Localization.WpfPlotWizards;
using System.IO;


namespace WpfPLFluidBed
{
[ProgId("WpfPLFluidBed.BubbleFlow")]
public partial class BubbleFlow: IRibbonPlotWizardType
{
    /// <summary>
    /// Host node from Context; unit lookups go through its Application.Tree, so calling them before
    /// Context dereferences null.
    /// </summary>
    IHNode _context;
    /// <summary>
    /// Plot being configured; the style setters and UpdateWizardData change its PlotVal directly.
    /// </summary>
    IHWizardPlot _wizardPlot;
    PlotwizardHelper _help;

  
    /// <summary>
    /// Height unit picked in the ribbon and held until UpdateWizardData; it starts empty.
    /// </summary>
    string _currentLengthUnit;
    /// <summary>
    /// Flow unit picked in the ribbon; while it is empty, the label unit is read from the plot's X
    /// units instead.
    /// </summary>
    string _currentflowUnit;
    /// <summary>
    /// Tag identifying this wizard; it defaults to the localized volumetric bubble flow text and
    /// can be replaced through TagID.
    /// </summary>
    string _uniqueId;
    string _plotName;
    object _nodeCxs;
    Image _imgBitmap;
    bool _bHasInputDialog;
    /// <summary>
    /// These identifiers are localized resource strings, so the field-name comparisons below match
    /// the text for the current culture.
    /// </summary>
    readonly string _lengthUnitFieldId;
    readonly string _flowUnitFieldId;
    readonly string _axisOnFieldId;
    readonly string _axisOrderFieldId;
    readonly string _yAxis;
    readonly string _xAxis;
    readonly string _ascending;
    readonly string _descending;
    /// <summary>
    /// Tree paths of the independent (X) and dependent (Y) variables, resolved relative to
    /// _context.
    /// </summary>
    string _varXName;
    string _varYName;
    bool _bCheckDataOnly;
    
     public BubbleFlow()
        {
            _help = new PlotwizardHelper();
            _currentLengthUnit = String.Empty;
             _currentflowUnit = string.Empty;
            _uniqueId = PlotPWRResource.Volumetric_bubble_flow;

            _lengthUnitFieldId = PlotPWRResource.Height;
            _flowUnitFieldId = PlotPWRResource.Volume_Flow;
            _axisOnFieldId = PlotPWRResource.Volume_Flow_on;
            _axisOrderFieldId = PlotPWRResource.Volume_Flow_order;
            _yAxis = WpfPLRadFracResources.Y_axis;
            _xAxis = WpfPLRadFracResources.X_axis;
            _ascending = WpfPLRadFracResources.Ascending;
            _descending = WpfPLRadFracResources.Descending;
            _varXName = "Output/GAS_FLOW";
            _varYName = "Output/FHEIGHT";
            _bHasInputDialog = false; //Needed for Ribbon plot Wizards. if 'false' is set Apply button is not available and so an update of data fields can not happen

            if (_imgBitmap == null)
            {

                // The icon comes from the resource embedded in this assembly under the given name
                // and is handed out through ImageIcon.
                Assembly assembly = Assembly.GetExecutingAssembly();

                Stream myStream = assembly.GetManifestResourceStream("WpfPLFluidBed.Images.BinaryPX.ico");
                _imgBitmap = new Bitmap(myStream);

            }

        }


    public string TooltipContentForRibbonItem
    {
        get
        {
            return PlotPWRResource.Volumetric_bubble_flow;
        }
    }
    public string TooltipHeaderForRibbonItem
    {
        get
        {
            return PlotPWRResource.Volumetric_bubble_flow;
        }
    }
    
        //IRibbonPlotWizardType members
        #region IRibbonPlotWizardType Members
        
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
                // A value that is not an IHWizardPlot becomes null through this cast.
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
        
        Image IRibbonPlotWizardType.ImageIcon
        {
            get
            {
                return _imgBitmap;
            }
        }
    
        bool IRibbonPlotWizardType.HasInputDialog
        {
                get
                {
                    return _bHasInputDialog;
                }
        }
        
        string IRibbonPlotWizardType.HelpFile
        {
            get
            {
                return _help.GetHelpFileName();
            }
        }
        
        long IRibbonPlotWizardType.HelpID
        {
            get
            {
                return _help.GetHelpID();    
            }
        }
        
    

    //Data Fields
        List<string> IRibbonPlotWizardType.SupportedDataFields
        {
            get
            {
                // A new list is returned on each call, listing the flow unit field first and the
                // height unit field second.
                List<string> ll = new List<string>() 
                {   
                    _flowUnitFieldId,
                    _lengthUnitFieldId
                 
                };
          

                return ll;
            }
        }

       
    
        List<string> IRibbonPlotWizardType.SupportedStyleFields
        {
            get
            {
                // The two style fields are served by GetFieldStyle and SetFieldStyle, not by the
                // data-field methods.
                List<string> ll = new List<string>() 
                {   
                    _axisOrderFieldId,
                    _axisOnFieldId
                    
                };
          

                return ll;
            }
        }
        
        List<string> IRibbonPlotWizardType.FieldDataOptionList(string sFieldName)
        {
               

                    // CompareTo is culture-sensitive, and a null field name throws at the first
                    // comparison. The height field, tied to the dependent variable, gets the
                    // helper's plain unit list.
                    if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
                    {
                        List<string> sl = new List<string>();
                        _help.LoadUnitsList(_context.Application.Tree, _wizardPlot ,sl);
                      
                        return sl;
                    }
                    else if (sFieldName.CompareTo(_flowUnitFieldId) == 0)
                    {
                        List<string> sl = new List<string>();
                        // The flow field belongs to the independent variable, so it gets the
                        // helper's X-unit list.
                        _help.LoadXUnitsList(_context.Application.Tree, _wizardPlot ,sl);
                      
                        return sl;
                    }
                    else if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
                    {
                        List<string> sl = new List<string>();

                        sl.Add(_ascending);
                        sl.Add(_descending);

                        return sl;
                    }
                    else if (sFieldName.CompareTo(_axisOnFieldId) == 0)
                    {
                        List<string> sl = new List<string>();

                        sl.Add(_xAxis);
                        sl.Add(_yAxis);

                        return sl;

                    }
           

                // An unknown field name returns null, not an empty list.
                return null;

        }
        
        void IRibbonPlotWizardType.GetFieldData(string sFieldName, ref string sCurrentVal)
        {
          
                    // Only the two unit fields are answered; any other name leaves sCurrentVal as
                    // the caller passed it.
                    if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
                    {
                        sCurrentVal = _help.GetUnitString(_context.Application.Tree, _wizardPlot);
                    }
                  
                    else if (sFieldName.CompareTo(_flowUnitFieldId) == 0)
                    {
                        sCurrentVal = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
                    }


 
  
         
        }
        
        void IRibbonPlotWizardType.SetFieldData(string sFieldName, string sValue)
        {
          
                    

                    if (sFieldName.CompareTo(_lengthUnitFieldId) == 0)
                    {
                            // The value is only held here; nothing reaches the plot until
                            // UpdateWizardData, and unknown names are ignored.
                            _currentLengthUnit = sValue;
                    }
                   
                    else if (sFieldName.CompareTo(_flowUnitFieldId) == 0)
                    {
                            _currentflowUnit = sValue;
                    }
                
        }
        
        void IRibbonPlotWizardType.ShowInputDialog()
        {




        }


        RibbonControlType IRibbonPlotWizardType.GetFieldCtrlType(string sField)
        {
            // Combo boxes serve all four known fields; anything else is reported as a text box.
            if (sField.CompareTo(_lengthUnitFieldId) == 0 ||
                sField.CompareTo(_flowUnitFieldId) == 0 ||
                sField.CompareTo(_axisOrderFieldId) == 0 ||
                sField.CompareTo(_axisOnFieldId) == 0)
            {
                return RibbonControlType.COMBOBOX;

            }
        
            return RibbonControlType.TEXTBOX;

        }

        void IRibbonPlotWizardType.GetFieldStyle(string sFieldName, ref string sCurrentVal)
        {
           
      
                if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
                {
                    // ReverseXAxis true maps to the Descending entry, and false to Ascending.
                    if (_wizardPlot.PlotVal.ReverseXAxis == true)
                    {
                        sCurrentVal = _descending;
                    }
                    else
                    {
                        sCurrentVal = _ascending;
                    }
                }
                else if (sFieldName.CompareTo(_axisOnFieldId) == 0)
                {
                    // SwapAxises true maps to the Y axis entry, and false to the X axis entry.
                    if (_wizardPlot.PlotVal.SwapAxises == true)
                    {
                        sCurrentVal = _yAxis;
                    }
                    else
                    {
                        sCurrentVal = _xAxis;
                    }
                }

        }
        
        void IRibbonPlotWizardType.SetFieldStyle(string sFieldName, string sValue)
        {
        
        
               
                if (sFieldName.CompareTo(_axisOrderFieldId) == 0)
                {
                    // Anything but the exact ascending text sets ReverseXAxis to true, so an
                    // unexpected value reverses the axis; the flag changes on the plot
                    // immediately.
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
                    // Only the exact Y axis text swaps the axes; any other value clears
                    // SwapAxises.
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
    



        void IRibbonPlotWizardType.GetConfigData(ref string sConfigValue)
        {

        }
            void IRibbonPlotWizardType.SetConfigData(string sValue)
        {
            

        }
        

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



        void IRibbonPlotWizardType.Context(object HNode, ref object HWizardPlot, ref int ierror)
        {      

            // A null argument reports error 1 before any field is touched; a successful call never
            // assigns ierror, so it keeps whatever the caller set.
            if (HWizardPlot == null || HNode == null)
            {
                ierror = 1;
                return;
            }

          
            _context = HNode as IHNode;
            _wizardPlot = HWizardPlot as IHWizardPlot;

            //First check whether the X data are available
            IHNode nodeVar = _context.FindNode(_varXName); 

            // With no X node or no elements in it, error 1 is reported, although _context and
            // _wizardPlot have already been replaced.
            if (nodeVar == null || nodeVar.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            // All dependents are removed before the single Y variable is added, so the binding
            // comes out the same however often it runs.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varXName);
            _wizardPlot.AddDependentVariable(_context, _varYName);


        }

        #endregion


        public void UpdateWizardData()
        {
                    // This reads _context and _wizardPlot unchecked, so it relies on an earlier
                    // successful Context call.
                    _wizardPlot.RemoveAllDependentVariable();
                    _wizardPlot.SetIndependentVariable(_context, _varXName);
                    _wizardPlot.AddDependentVariable(_context, _varYName);


                    // The flow unit is saved before the height unit; both are the values held by
                    // SetFieldData, passed on even if still empty.
                    _help.SaveXUnitsComboText(_context.Application.Tree, _wizardPlot, _currentflowUnit); 
                    _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentLengthUnit);
               

            // Example: a flow unit of "m3/s" gives a first label of the volumetric bubble flow
            // text, a space and "m3/s"; an empty choice uses the plot's current X unit string
            // instead.
            string sSelectedUnit = _currentflowUnit;
            if (String.IsNullOrEmpty(sSelectedUnit))
            {
                sSelectedUnit = _help.GetXUnitString(_context.Application.Tree, _wizardPlot);
            }
            _wizardPlot.PlotVal.Label[0] = PlotPWRResource.Volumetric_bubble_flow + " " + sSelectedUnit;

        }
    }
}
