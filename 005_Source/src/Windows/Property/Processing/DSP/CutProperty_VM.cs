using System;
using System.Collections.ObjectModel;
using System.Linq;

using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Property page for the cut block. It holds exactly two filters: low at index 0 and high at
    /// index 1. Each is bound to fixed slots of the ECM group.
    /// </summary>
    public class CutProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Initialization Data
        #region ECM_INDICES - To be kept synced with firmware code
        //
        // These defines refer to the indices within the ECM param group.
        //
        private const int _lowFrequencyECMIndex = 0;
        /// <summary>
        /// The layout per side is frequency, then type and order, then bypass. The low side uses 0
        /// to 2 and the high side uses 3 to 5.
        /// </summary>
        private const int _lowTypeAndOrderECMIndex = 1;
        private const int _lowBypassECMIndex = 2;
        private const int _highFrequencyECMIndex = 3;
        private const int _highTypeAndOrderECMIndex = 4;
        private const int _highBypassECMIndex = 5;
        #endregion // ECM_INDICES

        #region GUI_INDICES - To be kept synced with firmware code

        /// <summary>
        /// The following members refer to the indices within the GUI param group.
        /// </summary>
        private const int _magnitudeGUIIndex = 0;
        /// <summary>
        /// Positions within the GUI parameter group. The constructor reads slots 0 to 3.
        /// </summary>
        private const int _phaseGUIIndex = 1;
        private const int _compositeGUIIndex = 2;
        private const int _individualGUIIndex = 3;
        #endregion
        #endregion

        #region Private Data

        private PropertyObserver<Parameter> _observerMagnitude;
        private PropertyObserver<Parameter> _observerPhase;
        private PropertyObserver<Parameter> _observerComposite;
        private PropertyObserver<Parameter> _observerIndividual;
        /// <summary>
        /// -1 means no filter is selected.
        /// </summary>
        private int _selectedCutIndex = -1;
        /// <summary>
        /// Breaks the loop from the checkbox to each filter's Bypass and back to the checkbox.
        /// </summary>
        private bool _bypassIgnore = false;
        #endregion // Private Data

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CutProperty_VM class.
        /// </summary>
        public CutProperty_VM(Block_VM blockVM)
            :base(blockVM)
        {
            // Define GUI Data
            Magnitude = new Bool_VM(_paramGroupGUI[_magnitudeGUIIndex]);
            // Any view toggle recomputes visibility on every filter.
            Magnitude.OnValueChanged += ViewParams_OnValueChanged;
            Phase = new Bool_VM(_paramGroupGUI[_phaseGUIIndex]);
            Phase.OnValueChanged += ViewParams_OnValueChanged;
            Composite = new Bool_VM(_paramGroupGUI[_compositeGUIIndex]);
            Composite.OnValueChanged += ViewParams_OnValueChanged;
            Individual = new Bool_VM(_paramGroupGUI[_individualGUIIndex]);
            Individual.OnValueChanged += ViewParams_OnValueChanged;

            // Set up before the filters and before ReevaluateBypassAll, which writes this
            // checkbox's value.
            SetupBlockStateCheckbox(null, BLOCK_STATE_CHECKBOX_TYPE.BYPASSALL, base.BlockVM.Output.NodeGroups[0].Nodes[0]);
            BlockStateCheckBoxValue.OnValueChanged += BlockStateCheckBoxValue_OnValueChanged;
           
            // Create the low and high cut filters
            CutFilters = new ObservableCollection<CutFilterProperty_VM>();

            // The constructor takes frequency, then bypass, then type and order. This is not the
            // ECM index order.
            CutFilters.Add(new CutFilterProperty_VM(CUT_TYPE.LOW, this, _paramGroupECM[_lowFrequencyECMIndex], _paramGroupECM[_lowBypassECMIndex], _paramGroupECM[_lowTypeAndOrderECMIndex]));
            CutFilters.Add(new CutFilterProperty_VM(CUT_TYPE.HIGH, this, _paramGroupECM[_highFrequencyECMIndex], _paramGroupECM[_highBypassECMIndex], _paramGroupECM[_highTypeAndOrderECMIndex]));

            // Brings the checkbox in line with the filters' stored bypass states.
            ReevaluateBypassAll();
           
        }
        #endregion

        #region Public Members
        
        /// <summary>
        /// Hook for checking magnitude of Cut/Filter
        /// </summary>
        public Bool_VM Magnitude { get; private set; }

        /// <summary>
        /// Hook for checking phase of Cut/Filter
        /// </summary>
        public Bool_VM Phase { get; private set; }

        /// <summary>
        /// Hook for checking composite of Cut/Filter
        /// </summary>
        public Bool_VM Composite { get; private set; }

        /// <summary>
        /// Hook for checking individual of Cut/Filter
        /// </summary>
        public Bool_VM Individual { get; private set; }

        public ObservableCollection<CutFilterProperty_VM> CutFilters { get; private set; }
        #endregion // Public Members

        #region Private Members
        private void ViewParams_OnValueChanged(bool newValue)
        {
            updateVisibilityOnAllFilters();
        }

        /// <summary>
        /// Only a change that did not come from ReevaluateBypassAll is pushed to the filters.
        /// </summary>
        private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            if (false == _bypassIgnore)
            {
                // Set all filters to the value the CheckBox was set to
               ResetBypassOnAllFilters(newValue);
            }
        }

        /// <summary>
        /// While the flag is set, each filter's bypass change leaves the checkbox alone.
        /// </summary>
        public void ResetBypassOnAllFilters(bool value)
        {
            // Prevent triggering the recursive trap;
            _bypassIgnore = true;
            // Loop all stage cut filters;
            foreach(CutFilterProperty_VM item in CutFilters)
            {
                item.Bypass.Value = value;
            }

            _bypassIgnore = false;
        }
        #endregion

        #region Utilities
        /// <summary>
        /// An out-of-range index, or -1, leaves every filter unselected.
        /// </summary>
        public int SelectedCutIndex
        {
            get { return _selectedCutIndex; }
            set
            {
                if (value != _selectedCutIndex)
                {
                    // Index to low cut filter tab is 0
                    // Index to high cut filter tab is 1

                    // Unselect previous selection...
                    if (_selectedCutIndex != -1 && _selectedCutIndex < CutFilters.Count)
                    {
                        CutFilters[_selectedCutIndex].IsSelected = false;
                    }

                    _selectedCutIndex = value;
                    base.RaisePropertyChanged("SelectedCutIndex");

                    // Set new selection...
                    if (_selectedCutIndex != -1 && _selectedCutIndex < CutFilters.Count)
                    {
                        CutFilters[_selectedCutIndex].IsSelected = true;
                    }
                }
            }
        }
        #endregion // Utilities

        /// <summary>
        /// The checkbox is true only when both filters are bypassed.
        /// </summary>
        public void ReevaluateBypassAll()
        {
            if (_bypassIgnore)
            {
                return;
            }

            bool bypassAll = true;

            foreach (CutFilterProperty_VM itemVM in CutFilters)
            {
                // If a single slot is NOT bypassed...
                if (!itemVM.Bypass.Value)
                {
                    bypassAll = false;
                    break;
                }
            }

            //Activate the flag;
            _bypassIgnore = true;
            BlockStateCheckBoxValue.Value = bypassAll;
            // Deactivate the flag, we are done here;
            _bypassIgnore = false;
        }

        #region Private Methods
        private void updateVisibilityOnAllFilters()
        {
            foreach (CutFilterProperty_VM filterVM in CutFilters)
            {
                filterVM.UpdateGraphVisibility();
            }
        }
        #endregion
    }
}
