/*
 * Builds one wizard object per supported fluid-bed plot name and reports which plot types have
 * data for the current node. The constructor parses an embedded text resource into a static list
 * of plot type definitions, then maps each name in supportedTypes to a new wizard instance.
 * SetContext stores the host's node and wizard plot. SupportedPlotTypes then fills a scratch
 * wizard plot with each type's defaults, calls that type's Context, and keeps the tag IDs where no
 * error comes back. GetPlotType hands back the wizard for a tag and fills the host's wizard plot
 * with that type's defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Reflection;
using System.IO;

using AspenTech.AspenPlus.Happ;
using AspenTech.AspenPlus.Infrastructure;

namespace WpfPLFluidBed
{
    [System.Runtime.InteropServices.ProgId("WpfPLFluidBed.RibbonPlotWizardMgr")]   
    public partial class RibbonPlotWizardMgr : IRibbonPlotWizardMgr
    {
        private IHNode _hnode;
        private IHWizardPlot _wizardPlot;
        private Assembly _asm;            //Current executing assembly
        /// <summary>
        /// Keyed by the names in supportedTypes. Lookups use tag IDs from the parsed file, so a tag
        /// matches only when it equals one of these names exactly.
        /// </summary>
        private Dictionary<string, IRibbonPlotWizardType> _dicTagIdToPlotType;

        /// <summary>
        /// Order matters: Initialize picks the wizard class by comparing each name with a fixed
        /// index, and index 8 maps to Composition.
        /// </summary>
        private static string[] supportedTypes =  new string[] 
        {                                      
            "Superficial velocity"    ,
            "Interstitial velocity"   ,
            "Solids volume fraction"  ,
            "Pressure"                ,
            "Bubble volume fraction"  ,
            "Bubble rise velocity"    ,
            "Bubble diameter"         ,
            "Volumetric bubble flow"  ,
            "Composition"
        };

        /// <summary>
        /// Static, so all manager instances share it. Each construction clears it and parses it
        /// again.
        /// </summary>
        private static List<PWRPlotType> _lspwrTypes = new List<PWRPlotType>();
        /// <summary>
        /// Scratch plot used only for probing in SupportedPlotTypes, so the host's wizard plot is
        /// not changed while checking for data.
        /// </summary>
        private IHWizardPlot _tempWizard;
        private PWRParser _pwrParser;

        /// <summary>
        /// default constructor
        /// </summary>
        public RibbonPlotWizardMgr()
        {
            _pwrParser = new PWRParser();
            _tempWizard = new CHWizardPlot();
            
            Initialize();
        }

        #region Members of IRibbonPlotWizardMgr

        /// <summary>
        /// IRibbonPlotWizardMgr::SupportedPlotTypes.
        /// </summary>
        /// <param name="lsTagIds"></param>
        /// <returns></returns>
        long IRibbonPlotWizardMgr.SupportedPlotTypes(ref List<string> lsTagIds)
        {
            // Returns the number of parsed types, not the number added. For example, with 9 parsed
            // types of which 3 have data, lsTagIds holds 3 entries and 9 is returned.
            lsTagIds.Clear();
            for (int i = 0; i < _lspwrTypes.Count; i++)
            {
                PWRPlotType plotType = _lspwrTypes[i];
                IRibbonPlotWizardType irPlotWzdType = null;

                // Cleared before each fill so that values from the previously probed type do not
                // carry over.
                this._tempWizard.Clear();

                this._pwrParser.FillDefaultPlotVal(plotType, ref this._hnode, ref this._tempWizard);

                // Probing uses the node from SetContext, so SetContext has to come first.
                if (DoesPlotTypeHaveData(plotType.TagId, ref irPlotWzdType, ref this._tempWizard))
                {
                    lsTagIds.Add(plotType.TagId);
                }                
            }

            return _lspwrTypes.Count;
        }

        long IRibbonPlotWizardMgr.GetPlotType(string sTagId, ref IRibbonPlotWizardType plwType)
        {                        
            // An unknown tag leaves plwType as passed. Every path returns 0.
            if (this._dicTagIdToPlotType.ContainsKey(sTagId))
            {
                plwType = this._dicTagIdToPlotType[sTagId];
                if (plwType == null)
                {
                    return 0;
                }
                PWRPlotType plotType = null;
                // Finds the parsed definition for the tag and fills the host's wizard plot from
                // SetContext with its defaults.
                this._pwrParser.FindPlotType(sTagId, ref _lspwrTypes, ref plotType);
                this._pwrParser.FillDefaultPlotVal(plotType, ref _hnode, ref _wizardPlot);
            }
            return 0;
        }        

        /// <summary>
        /// IRibbonPlotWizardMgr::SetContext.
        /// </summary>
        /// <param name="oNode"></param>
        /// <param name="oWizard"></param>
        void IRibbonPlotWizardMgr.SetContext(object oNode, ref object oWizard)
        {
           _hnode = oNode as IHNode;
           this._wizardPlot = oWizard as IHWizardPlot;
        }

        void IRibbonPlotWizardMgr.ShowInputDialog(string sPlotName)
        {
                   
        }
        #endregion                  

        #region private functions

        private void InitializeWizardPlot()
        {
        }

        /// <summary>
        /// init the array of IRibbonPlotWizardType indexed by description
        /// </summary>
        private void Initialize()
        {
            this._asm = Assembly.GetExecutingAssembly();
            // The resource name is fixed. The parser reads all definitions before the reader is
            // disposed.
            StreamReader pwrReader = new StreamReader(this._asm.GetManifestResourceStream("WpfPLFluidBed.Text.FluidBedpwr.txt"));

            _lspwrTypes.Clear();
            this._pwrParser.ParsePwrFile(pwrReader, ref _lspwrTypes);
            pwrReader.Dispose();

            this._dicTagIdToPlotType = new Dictionary<string, IRibbonPlotWizardType>();


            // Creating each wizard here runs its constructor, so the Composition control's XAML
            // and icon are loaded when the manager is built.
            foreach (String supportedType in RibbonPlotWizardMgr.supportedTypes)
            {
                if (supportedType == RibbonPlotWizardMgr.supportedTypes[0])
                {
                    IRibbonPlotWizardType irPlotwzdType = new SuperVel();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[1])
                {
                    IRibbonPlotWizardType irPlotwzdType = new InterVel();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[2])
                {
                    IRibbonPlotWizardType irPlotwzdType = new SVolFrac();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[3])
                {
                    IRibbonPlotWizardType irPlotwzdType = new Pressure();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[4])
                {
                    IRibbonPlotWizardType irPlotwzdType = new BVolFrac();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[5])
                {
                    IRibbonPlotWizardType irPlotwzdType = new BubbleVel();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[6])
                {
                    IRibbonPlotWizardType irPlotwzdType = new BubbleDiam();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[7])
                {
                    IRibbonPlotWizardType irPlotwzdType = new BubbleFlow();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }

                if (supportedType == RibbonPlotWizardMgr.supportedTypes[8])
                {
                    IRibbonPlotWizardType irPlotwzdType = new Composition();
                    this._dicTagIdToPlotType.Add(supportedType, irPlotwzdType);
                }
            }
        }

        /// <summary>
        /// Returns true only when the tag is known, its wizard is not null, and Context leaves
        /// ierror at 0. As a side effect, iplotType receives the wizard and that wizard's Context
        /// state is updated.
        /// </summary>
        private bool DoesPlotTypeHaveData(string sTagId, ref  IRibbonPlotWizardType iplotType, ref IHWizardPlot iWizardPlot)
        {
            int ierror = 0;

            if (this._dicTagIdToPlotType.ContainsKey(sTagId))
            {
                iplotType = this._dicTagIdToPlotType[sTagId];
                if (iplotType == null)
                {
                    return false;
                }

                // The wizard is held in an object variable so it can be passed through the object-typed
                // ref parameter of Context.
                object oWizardPlot = iWizardPlot;
                // A non-zero ierror, such as Composition's 1 when no component data exists, leaves
                // the tag out of the supported list.
                iplotType.Context(this._hnode, ref oWizardPlot, ref ierror);
                if (ierror == 0)
                {
                    return true;
                }                
            }

            return false;
        }
        #endregion
    }
}
