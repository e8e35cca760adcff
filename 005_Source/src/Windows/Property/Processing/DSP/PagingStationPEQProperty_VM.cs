/*
 * Drives the property panel of a paging-station PEQ block. The constructor binds the GUI toggles
 * (magnitude, phase, composite, individual, table) to the GUI parameter group. Changes to the
 * first four refresh the graph visibility of every filter, and changes to the bypass-all checkbox
 * push the new state to every filter. It creates a low-cut and a high-cut filter plus one numbered
 * PEQ filter per band parameter group of the block, then builds the AllFilters name list.
 * Selection is kept three ways: SelectedPEQIndex, SelectedCutIndex, and SelectedFilterIndex, which
 * counts PEQ filters first and then cut filters. The setters keep all three and the filters'
 * IsSelected flags consistent.
 */
using System;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PagingStationPEQProperty_VM : BaseDSPBlockProperty_VM, IBasePEQ
    {
        #region Constructors
        public PagingStationPEQProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            //GUI
            Magnitude = new Bool_VM(this._paramGroupGUI[_magnitudeGUIIndex]);
            // Each view toggle shares one handler that re-evaluates every filter. IsTableVisible
            // below gets no handler, so changing it does not touch the filters.
            Magnitude.OnValueChanged += new Bool_VM.ValueChangedHandler(ViewParams_OnValueChanged);
            Phase = new Bool_VM(this._paramGroupGUI[_phaseGUIIndex]);
            Phase.OnValueChanged += new Bool_VM.ValueChangedHandler(ViewParams_OnValueChanged);
            Composite = new Bool_VM(this._paramGroupGUI[_compositeGUIIndex]);
            Composite.OnValueChanged += new Bool_VM.ValueChangedHandler(ViewParams_OnValueChanged);
            Individual = new Bool_VM(this._paramGroupGUI[_individualGUIIndex]);
            Individual.OnValueChanged += new Bool_VM.ValueChangedHandler(ViewParams_OnValueChanged);
            IsTableVisible = new Bool_VM(this._paramGroupGUI[_tableGUIIndex]);

            //BlockStateCheckbox
            SetupBlockStateCheckbox(this._paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASSALL);

            //Setup up our PEQ BlockStateCheckBox to modify the state of all it's filters
            BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);

            //CutFilters
            CutFilters = new System.Collections.ObjectModel.ObservableCollection<BaseCutFilterProperty_VM>();
            // Both cut filters start with the checkbox's current bypass value, so they match the
            // bypass-all state from the beginning. They are added low first, then high, which is
            // the order AllFilters and SelectedCutIndex assume.
            CutFilters.Add(new PagingStationCutFilterProperty_VM(CUT_TYPE.LOW, this, this._paramGroupECM[_lowFrequencyECMIndex], BlockStateCheckBoxValue.Value));
            CutFilters.Add(new PagingStationCutFilterProperty_VM(CUT_TYPE.HIGH, this, this._paramGroupECM[_highFrequencyECMIndex], BlockStateCheckBoxValue.Value));

            //PEQFilters
            PEQFilters = new System.Collections.ObjectModel.ObservableCollection<BasePEQFilterProperty_VM>();
            // Runs before resetAllFiltersList, because the list names are built from the
            // FilterNumber values assigned during population.
            populatePEQFilters();

            //AllFilters
            AllFilters = new System.Collections.ObjectModel.ObservableCollection<string>();
            resetAllFiltersList();

            // Runs last, once both filter collections exist, so every filter starts with
            // visibility matching the toggles.
            updateVisibilityOnAllFilters();
        }
        #endregion Constructors

        #region Program management
        void ViewParams_OnValueChanged(bool newValue)
        {
            updateVisibilityOnAllFilters();
        }
        void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            //Push the new state on down to all the filters
            ResetBypassOnAllFilters(newValue);
        }
        #endregion
        
        #region Methods - public
        /// <summary>
        /// The loops cast each element to the paging-station filter types, so the collections must
        /// hold only those types or the cast throws InvalidCastException.
        /// </summary>
        public void ResetBypassOnAllFilters(bool value)
        {
            //Passing the state on down to the individual Peq and Cut filters
            foreach (PagingStationPEQFilterProperty_VM peqFilter in PEQFilters)
            {
                peqFilter.SetBypassState(value);
            }
            foreach (PagingStationCutFilterProperty_VM cutFilter in CutFilters)
            {
                cutFilter.SetBypassState(value);
            }
        }
        #endregion Methods - public

        #region Methods - protected
        private void populatePEQFilters()
        {
            // The block must be a BlockPagingStationPEQ. Otherwise the as-cast yields null and
            // reading BandParameterGroups throws. One filter is created per band group, in the
            // block's order.
            foreach (ParameterGroup paramGroup in (BlockVM.Block as BlockPagingStationPEQ).BandParameterGroups)
            {
                PEQFilters.Add(new PagingStationPEQFilterProperty_VM(this, paramGroup, BlockStateCheckBoxValue.Value));
            }
            updateFilterNumbers();
        }
        private void resetAllFiltersList()
        {
            AllFilters.Clear();
            foreach (PagingStationPEQFilterProperty_VM propertyVMFilter in PEQFilters)
            {
                // With three bands the list becomes Filter 1, Filter 2, Filter 3, Low-cut,
                // High-cut. That order matches SelectedFilterIndex, where indices 0 to 2 are PEQ
                // bands and 3 and 4 are the cut filters.
                AllFilters.Add(SH.Format("Filter {0}", propertyVMFilter.FilterNumber));
            }
            AllFilters.Add("Low-cut");
            AllFilters.Add("High-cut");
        }
        private void updateVisibilityOnAllFilters()
        {
            foreach (PagingStationPEQFilterProperty_VM channelPresetProperty in PEQFilters)
            {
                channelPresetProperty.UpdateGraphVisibility();
            }
            foreach (PagingStationCutFilterProperty_VM cutPresetProperty in CutFilters)
            {
                cutPresetProperty.UpdateGraphVisibility();
            }
        }
        private void updateFilterNumbers()
        {
            // Numbering starts at 1 and follows collection order, so the first band is Filter 1.
            int filterNumber = 1;
            foreach (PagingStationPEQFilterProperty_VM propertyVMFilter in PEQFilters)
            {
                propertyVMFilter.FilterNumber = filterNumber;
                filterNumber++;
            }
        }
        #endregion Methods - protected

        #region Constants
        //GUI
        private const int _magnitudeGUIIndex = 0;
        private const int _phaseGUIIndex = 1;
        private const int _compositeGUIIndex = 2;
        private const int _individualGUIIndex = 3;
        private const int _tableGUIIndex = 4;

        //ECM
        private const int _lowFrequencyECMIndex = 5;
        private const int _highFrequencyECMIndex = 6;
        private const int _bypassECMIndex = 13;

        #endregion

        #region Properties
        public Bool_VM Magnitude { get; private set; }
        public Bool_VM Phase { get; private set; }
        public Bool_VM Composite { get; private set; }
        public Bool_VM Individual { get; private set; }

        public Bool_VM IsTableVisible { get; private set; }

        //CutFilters & PEQFilters
        public System.Collections.ObjectModel.ObservableCollection<BaseCutFilterProperty_VM> CutFilters { get; private set; }
        public System.Collections.ObjectModel.ObservableCollection<BasePEQFilterProperty_VM> PEQFilters { get; private set; }

        //AllFilters*
        public System.Collections.ObjectModel.ObservableCollection<string> AllFilters { get; private set; }

        //SelectedIndex
        private int _selectedPEQIndex = -1;
        /// <summary>
        /// -1 means no PEQ band is selected. The old band is deselected only when its index is
        /// still in range.
        /// </summary>
        public int SelectedPEQIndex
        {
            get
            {
                return _selectedPEQIndex;
            }
            set
            {
                if (value != _selectedPEQIndex)
                {
                    if(_selectedPEQIndex != -1 && _selectedPEQIndex < PEQFilters.Count)
                    {
                        PEQFilters[_selectedPEQIndex].IsSelected = false;
                    }
                    _selectedPEQIndex = value;
                    base.RaisePropertyChanged("SelectedPEQIndex");
                    // Choosing a band clears the cut selection through the SelectedCutIndex
                    // setter, so at most one filter of either kind is selected.
                    if (_selectedPEQIndex != -1)
                    {
                        if (_selectedPEQIndex < PEQFilters.Count)
                        {
                            PEQFilters[_selectedPEQIndex].IsSelected = true;
                        }
                        SelectedCutIndex = -1;
                    }
                    // Set after the nested cut setter has run, so the PEQ index wins. Example: 3
                    // bands with high-cut selected (filter index 4); setting this to 2 selects
                    // band 2, clears the cut selection, and leaves SelectedFilterIndex at 2.
                    _selectedFilterIndex = _selectedPEQIndex;
                    base.RaisePropertyChanged("SelectedFilterIndex");
                }
            }
        }
        private int _selectedCutIndex = -1;
        public int SelectedCutIndex
        {
            get
            {
                return _selectedCutIndex;
            }
            set
            {
                if (value != _selectedCutIndex)
                {
                    // Same pattern as SelectedPEQIndex: deselect the old cut filter if it is in
                    // range, select the new one, and clear the PEQ selection.
                    if (_selectedCutIndex != -1 && _selectedCutIndex < CutFilters.Count)
                    {
                        CutFilters[_selectedCutIndex].IsSelected = false;
                    }
                    _selectedCutIndex = value;
                    base.RaisePropertyChanged("SelectedCutIndex");
                    if (_selectedCutIndex != -1)
                    {
                        if (_selectedCutIndex < CutFilters.Count)
                        {
                            CutFilters[_selectedCutIndex].IsSelected = true;
                        }
                        SelectedPEQIndex = -1;
                    }
                    // Cut filters follow the PEQ bands in the combined index. With 3 bands, a
                    // SelectedCutIndex of 1 (high-cut) gives SelectedFilterIndex 4.
                    _selectedFilterIndex = PEQFilters.Count + _selectedCutIndex;
                    base.RaisePropertyChanged("SelectedFilterIndex");
                }
            }
        }

        //SelectedFilterIndex
        private int _selectedFilterIndex;
        public int SelectedFilterIndex
        {
            get
            {
                return _selectedFilterIndex;
            }
            set
            {
                if (value != _selectedFilterIndex)
                {
                    _selectedFilterIndex = value;
                    base.RaisePropertyChanged("SelectedFilterIndex");
                    // Splits the combined index back into its parts. With 3 bands, value 3 selects
                    // cut filter 0 (low-cut), and value -1 clears the PEQ selection. The nested
                    // setters rewrite _selectedFilterIndex to the same value, so the change does
                    // not bounce back here.
                    if (_selectedFilterIndex < PEQFilters.Count)
                    {
                        SelectedPEQIndex = _selectedFilterIndex;
                    }
                    else
                    {
                        SelectedCutIndex = _selectedFilterIndex - PEQFilters.Count;
                    }
                }
            }
        }
        #endregion
        #region Command
        private RelayCommand _flattenAllCommand;
        public ICommand FlattenAll
        {
            get
            {
                // Created on first access and then reused.
                return _flattenAllCommand ?? (_flattenAllCommand = new RelayCommand(doFlattenAll));
            }
        }
        private void doFlattenAll()
        {
            foreach (var presetVM in this.PEQFilters)
            {
                // Sets every PEQ band's gain to 0 dB. Frequency, bandwidth and the cut filters are
                // left unchanged.
                presetVM.Gain.RealValue = 0.0f;
            }
        }
        #endregion
    }
}
