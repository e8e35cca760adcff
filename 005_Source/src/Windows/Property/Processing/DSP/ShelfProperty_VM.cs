using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Property panel for the shelf block: four global graph toggles, the low and high filters, and
    /// a bypass-all checkbox kept in step with the filters' own bypass flags.
    /// </summary>
    public class ShelfProperty_VM : BaseDSPBlockProperty_VM
    {
        #region GUI Parameter Constants

        /// <summary>
        /// The array index of the Magnitude GUI parameter in the parameter group
        /// </summary>
        private const int _magnitudeGUIIndex = 0;

        /// <summary>
        /// The array index of the Phase GUI parameter in the parameter group
        /// </summary>
        private const int _phaseGUIIndex = 1;

        /// <summary>
        /// The array index of the Composite GUI parameter in the parameter group
        /// </summary>
        private const int _compositeGUIIndex = 2;

        /// <summary>
        /// The array index of the Individual GUI parameter in the parameter group
        /// </summary>
        private const int _individualGUIIndex = 3;

        #endregion

        #region Low ECM Parameter Constants

        /// <summary>
        /// The array index of the Low ECM Frequency parameter in the parameter group
        /// </summary>
        private const int _lowFrequencyECMIndex = 0;

        /// <summary>
        /// The array index of the Low ECM Level parameter in the parameter group
        /// </summary>
        private const int _lowLevelECMIndex = 1;

        /// <summary>
        /// The array index of the Low ECM Bypass parameter in the parameter group
        /// </summary>
        private const int _lowBypassECMIndex = 2;

        #endregion

        #region High ECM Parameter Constants

        /// <summary>
        /// The array index of the High ECM Frequency parameter in the parameter group
        /// </summary>
        private const int _highFrequencyECMIndex = 3;

        /// <summary>
        /// The array index of the High ECM Level parameter in the parameter group
        /// </summary>
        private const int _highLevelECMIndex = 4;

        /// <summary>
        /// The array index of the High ECM Bypass parameter in the parameter group
        /// </summary>
        private const int _highBypassECMIndex = 5;

        #endregion

        #region Private Members

        /// <summary>
        /// The GUI Magnitude PropertyObserver
        /// </summary>
        private PropertyObserver<Parameter> _observerMagnitude;

        /// <summary>
        /// The GUI Phase PropertyObserver
        /// </summary>
        private PropertyObserver<Parameter> _observerPhase;

        /// <summary>
        /// The GUI Composite PropertyObserver
        /// </summary>
        private PropertyObserver<Parameter> _observerComposite;

        /// <summary>
        /// The GUI Individual PropertyObserver
        /// </summary>
        private PropertyObserver<Parameter> _observerIndividual;

        /// <summary>
        /// The index of the Shelf filter property in the list currently selected or -1 for none
        /// </summary>
        private int _selectedShelfIndex = -1;

        /// <summary>
        /// True if bypass needs to be ignored
        /// </summary>
        private bool _bypassIgnore = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public ShelfProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            // Indices 0–3 of the GUI group. Every toggle change refreshes all filters, and the
            // handlers iterate ShelfFilters, which is only created further down.
            Magnitude = new Bool_VM(_paramGroupGUI[_magnitudeGUIIndex]);
            Magnitude.OnValueChanged += ViewParams_OnValueChanged;

            Phase = new Bool_VM(_paramGroupGUI[_phaseGUIIndex]);
            Phase.OnValueChanged += ViewParams_OnValueChanged;

            Composite = new Bool_VM(_paramGroupGUI[_compositeGUIIndex]);
            Composite.OnValueChanged += ViewParams_OnValueChanged;

            Individual = new Bool_VM(_paramGroupGUI[_individualGUIIndex]);
            Individual.OnValueChanged += ViewParams_OnValueChanged;

            // The checkbox is tied to the first node of the first output group, so the block needs
            // at least one of each.
            SetupBlockStateCheckbox(null, BLOCK_STATE_CHECKBOX_TYPE.BYPASSALL, BlockVM.Output.NodeGroups[0].Nodes[0]);
            // Subscribed only after SetupBlockStateCheckbox, which provides
            // BlockStateCheckBoxValue.
            BlockStateCheckBoxValue.OnValueChanged += BlockStateCheckBoxValue_OnValueChanged;

            ShelfFilters = new ObservableCollection<ShelfFilterProperty_VM>();

            #region Low

            // The low filter uses ECM indices 0–2 and the high filter 3–5. Bypass is passed before
            // level to match the filter constructor.
            ShelfFilters.Add(new ShelfFilterProperty_VM(SHELF_TYPE.LOW, this, _paramGroupECM[_lowFrequencyECMIndex],
                _paramGroupECM[_lowBypassECMIndex], _paramGroupECM[_lowLevelECMIndex]));

            #endregion

            #region High

            // Low sits at index 0 and high at index 1; SelectedShelfIndex addresses filters by
            // these positions.
            ShelfFilters.Add(new ShelfFilterProperty_VM(SHELF_TYPE.HIGH, this,
                _paramGroupECM[_highFrequencyECMIndex], _paramGroupECM[_highBypassECMIndex],
                _paramGroupECM[_highLevelECMIndex]));

            #endregion

            // Syncs the checkbox with the loaded bypass values. This must run after both filters
            // are added, because an empty list counts as all bypassed.
            ReevaluateBypassAll();
        }

        #endregion

        #region Bindable Properties

        /// <summary>
        /// The magnitude
        /// </summary>
        public Bool_VM Magnitude { get; private set; }

        /// <summary>
        /// The phase
        /// </summary>
        public Bool_VM Phase { get; private set; }

        /// <summary>
        /// The composite
        /// </summary>
        public Bool_VM Composite { get; private set; }

        /// <summary>
        /// The individual
        /// </summary>
        public Bool_VM Individual { get; private set; }

        /// <summary>
        /// The collection of Shelf filter properties
        /// </summary>
        public ObservableCollection<ShelfFilterProperty_VM> ShelfFilters { get; private set; }

        /// <summary>
        /// The index of the Shelf filter property in the list currently selected or -1 for none
        /// </summary>
        public int SelectedShelfIndex
        {
            get { return _selectedShelfIndex; }
            set
            {
                if (value != _selectedShelfIndex)
                {
                    // The old filter is deselected and the new one selected. -1 or an out-of-range
                    // index just clears the selection, but the index is still stored.
                    if (_selectedShelfIndex != -1 && _selectedShelfIndex < ShelfFilters.Count)
                    {
                        ShelfFilters[_selectedShelfIndex].IsSelected = false;
                    }

                    _selectedShelfIndex = value;
                    RaisePropertyChanged("SelectedShelfIndex");

                    if (_selectedShelfIndex != -1 && _selectedShelfIndex < ShelfFilters.Count)
                    {
                        ShelfFilters[_selectedShelfIndex].IsSelected = true;
                    }
                }
            }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Reset bypass on all filters.  This is called when the active block state button is pressed.
        /// </summary>
        public void ResetBypassOnAllFilters(bool value)
        {
            // Each filter's bypass change calls ReevaluateBypassAll. The flag makes those calls
            // return early, so the checkbox is not rewritten halfway through the loop.
            _bypassIgnore = true;
            foreach (var filter in ShelfFilters)
            {
                filter.Bypass.Value = value;
            }
            _bypassIgnore = false;
        }

        /// <summary>
        /// Reevaluate all Bypass Parameters on the shelf filters
        /// to see it the active block state button should be activated
        /// </summary>
        public void ReevaluateBypassAll()
        {
            // Skipped while a reset or a checkbox write is in progress.
            if (_bypassIgnore)
            {
                return;
            }

            // True on an empty list. With the low filter bypassed and the high one active, the
            // result is false.
            bool allBypassed = true;
            foreach (var filter in ShelfFilters)
            {
                if (!filter.Bypass.Value)
                {
                    allBypassed = false;
                    break;
                }
            }

            // Stops the checkbox write from feeding back into ResetBypassOnAllFilters. Example:
            // with both filters bypassed, un-bypassing the high one clears the checkbox. Without
            // the flag, that would also clear the low filter's bypass.
            _bypassIgnore = true;
            BlockStateCheckBoxValue.Value = allBypassed;
            _bypassIgnore = false;
        }

        /// <summary>
        /// Only a checkbox change that did not come from ReevaluateBypassAll is pushed down to the
        /// filters.
        /// </summary>
        private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            if (!_bypassIgnore)
            {
                ResetBypassOnAllFilters(newValue);
            }
        }

        /// <summary>
        /// The new value is ignored, because each filter rereads all four toggles.
        /// </summary>
        private void ViewParams_OnValueChanged(bool newValue)
        {
            updateVisibilityOnAllFilters();
        }

        /// <summary>
        /// Update GUI visibility on all filters
        /// </summary>
        private void updateVisibilityOnAllFilters()
        {
            foreach (var filter in ShelfFilters)
            {
                filter.UpdateGraphVisibility();
            }
        }

        #endregion
    }
}
