/*
 * Drives the property view of a multiband PEQ block. It reads view toggles from the GUI parameter
 * group, two cut filters from ECM slots 0 to 3, and one PEQFilterProperty_VM per band parameter
 * group of the model block. The band list is kept in step with the model through
 * CollectionChanged. A bypass-all checkbox is kept consistent with the per-filter bypasses, and
 * the _bypassIgnore flag breaks the feedback loop between the two directions. Selection is tracked
 * three ways: a band index, a cut index, and a combined index where bands come first and are
 * followed by low-cut and high-cut, matching the AllFilters name list.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Interfaces;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PEQProperty_VM : BaseDSPBlockProperty_VM, IBasePEQ
    {
        #region Attributes

        private const int _magnitudeGUIIndex = 0;
        private const int _phaseGUIIndex = 1;
        private const int _compositeGUIIndex = 2;
        private const int _individualGUIIndex = 3;
        private const int _tableGUIIndex = 4;
        private const int _lowFrequencyECMIndex = 0;
        private const int _lowBypassECMIndex = 1;
        private const int _highFrequencyECMIndex = 2;
        private const int _highBypassECMIndex = 3;
        /// <summary>
        /// True while this class is writing bypass values itself. It makes ReevaluateBypassAll and
        /// the checkbox handler ignore the changes they would otherwise react to.
        /// </summary>
        private bool _bypassIgnore;
        /// <summary>
        /// -1 means nothing is selected in that list. The combined index starts at 0, the first
        /// entry of AllFilters.
        /// </summary>
        private int _selectedPEQIndex = -1;
        private int _selectedCutIndex = -1;
        private int _selectedFilterIndex = 0;
        private RelayCommand _addFilterCommand;
        private RelayCommand _removeFilterCommand;
        private RelayCommand _flattenAllCommand;

        #endregion

        #region Constructor

        public PEQProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            // The toggles are built before any filter, because every filter's constructor calls
            // UpdateGraphVisibility, which reads them.
            this.Magnitude = new Bool_VM(_paramGroupGUI[PEQProperty_VM._magnitudeGUIIndex]);
            this.Magnitude.OnValueChanged += new Bool_VM.ValueChangedHandler(this.ViewParams_OnValueChanged);
            this.Phase = new Bool_VM(_paramGroupGUI[PEQProperty_VM._phaseGUIIndex]);
            this.Phase.OnValueChanged += new Bool_VM.ValueChangedHandler(this.ViewParams_OnValueChanged);
            this.Composite = new Bool_VM(_paramGroupGUI[PEQProperty_VM._compositeGUIIndex]);
            this.Composite.OnValueChanged += new Bool_VM.ValueChangedHandler(this.ViewParams_OnValueChanged);
            this.Individual = new Bool_VM(_paramGroupGUI[PEQProperty_VM._individualGUIIndex]);
            this.Individual.OnValueChanged += new Bool_VM.ValueChangedHandler(this.ViewParams_OnValueChanged);
            this.IsTableVisible = new Bool_VM(_paramGroupGUI[PEQProperty_VM._tableGUIIndex]);
            this.SetupBlockStateCheckbox(null, BLOCK_STATE_CHECKBOX_TYPE.BYPASSALL, this.BlockVM.Output.NodeGroups[0].Nodes[0]);
            this.BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);

            // Low is added before high, matching the order of the "Low-cut" and "High-cut" entries
            // appended to AllFilters.
            this.CutFilters = new ObservableCollection<BaseCutFilterProperty_VM>();
            this.CutFilters.Add(new CutFilterProperty_VM(Enums.CUT_TYPE.LOW, this, _paramGroupECM[PEQProperty_VM._lowFrequencyECMIndex], _paramGroupECM[PEQProperty_VM._lowBypassECMIndex]));
            this.CutFilters.Add(new CutFilterProperty_VM(Enums.CUT_TYPE.HIGH, this, _paramGroupECM[PEQProperty_VM._highFrequencyECMIndex], _paramGroupECM[PEQProperty_VM._highBypassECMIndex]));

            this.PEQFilters = new ObservableCollection<BasePEQFilterProperty_VM>();
            this.populatePEQFilters();

            (this.BlockVM.Block as BlockMultiBand).BandParameterGroups.CollectionChanged += new NotifyCollectionChangedEventHandler(BandParameterGroups_CollectionChanged);

            // Needs PEQFilters already filled and numbered, because the names are built from each
            // band's FilterNumber.
            this.AllFilters = new ObservableCollection<string>();
            this.resetAllFiltersList();

            // Sets the initial checkbox state from the filters' current bypass values.
            this.ReevaluateBypassAll();
            this.updateVisibilityOnAllFilters();
        }

        #endregion

        /// <summary>
        /// Pushes one bypass value to every cut and band filter. With _bypassIgnore set, each
        /// filter's change handler skips ReevaluateBypassAll, so the checkbox is not recomputed
        /// after the first filter and flipped back mid-loop.
        /// </summary>
        public void ResetBypassOnAllFilters(bool value)
        {
            this._bypassIgnore = true;

            foreach (CutFilterProperty_VM cutFilter in this.CutFilters)
            {
                cutFilter.Bypass.Value = value;
            }

            foreach (PEQFilterProperty_VM peqFilter in this.PEQFilters)
            {
                peqFilter.Bypass.Value = value;
            }

            this._bypassIgnore = false;
        }

        /// <summary>
        /// Bypass-all is true only when every cut filter and every band is bypassed, and it stops
        /// at the first one that is not. With both lists empty it stays true. For example, if both
        /// cuts are bypassed but one band is not, the result is false.
        /// </summary>
        public void ReevaluateBypassAll()
        {
            if (this._bypassIgnore)
            {
                return;
            }

            bool bypass = true;

            foreach (CutFilterProperty_VM filter in this.CutFilters)
            {
                if (filter.Bypass.Value == false)
                {
                    bypass = false;
                    break;
                }
            }

            if (bypass)
            {
                foreach (PEQFilterProperty_VM filter in this.PEQFilters)
                {
                    if (filter.Bypass.Value == false)
                    {
                        bypass = false;
                        break;
                    }
                }
            }

            // The flag keeps BlockStateCheckBoxValue_OnValueChanged from pushing this derived
            // value back into all filters.
            this._bypassIgnore = true;
            this.BlockStateCheckBoxValue.Value = bypass;
            this._bypassIgnore = false;
        }

        #region Properties

        public Bool_VM Magnitude { get; private set; }
        public Bool_VM Phase { get; private set; }
        public Bool_VM Composite { get; private set; }
        public Bool_VM Individual { get; private set; }
        public Bool_VM IsTableVisible { get; private set; }
        public ObservableCollection<BaseCutFilterProperty_VM> CutFilters { get; private set; }
        public ObservableCollection<BasePEQFilterProperty_VM> PEQFilters { get; private set; }
        public ObservableCollection<string> AllFilters { get; private set; }
        /// <summary>
        /// Deselects the previous band, selects the new one and clears the cut selection. An index
        /// past the end is stored without selecting anything. The combined index is assigned last,
        /// because clearing the cut selection first writes its own combined value, which must then
        /// be overwritten. For example, setting 2 selects PEQFilters[2], sets SelectedCutIndex to
        /// -1 and leaves the combined index at 2.
        /// </summary>
        public int SelectedPEQIndex
        {
            get
            {
                return this._selectedPEQIndex;
            }
            set
            {
                if (value != this._selectedPEQIndex)
                {
                    if (this._selectedPEQIndex != -1 && this._selectedPEQIndex < this.PEQFilters.Count)
                    {
                        this.PEQFilters[this._selectedPEQIndex].IsSelected = false;
                    }

                    this._selectedPEQIndex = value;
                    this.RaisePropertyChanged("SelectedPEQIndex");

                    if (this._selectedPEQIndex != -1)
                    {
                        if (this._selectedPEQIndex < this.PEQFilters.Count)
                        {
                            this.PEQFilters[this._selectedPEQIndex].IsSelected = true;
                        }

                        this.SelectedCutIndex = -1;
                    }
                    this._selectedFilterIndex = this._selectedPEQIndex;
                    this.RaisePropertyChanged("SelectedFilterIndex");
                }
            }
        }
        /// <summary>
        /// Mirrors SelectedPEQIndex for the cut list. The combined index is the band count plus the
        /// cut index; for example, with 3 bands, high-cut (1) gives 4. It is assigned after
        /// clearing the band selection, which would otherwise leave it at -1.
        /// </summary>
        public int SelectedCutIndex
        {
            get
            {
                return this._selectedCutIndex;
            }
            set
            {
                if (value != this._selectedCutIndex)
                {
                    if (this._selectedCutIndex != -1 && this._selectedCutIndex < this.CutFilters.Count)
                    {
                        this.CutFilters[this._selectedCutIndex].IsSelected = false;
                    }

                    this._selectedCutIndex = value;
                    this.RaisePropertyChanged("SelectedCutIndex");

                    if (this._selectedCutIndex != -1)
                    {
                        if (this._selectedCutIndex < this.CutFilters.Count)
                        {
                            this.CutFilters[this._selectedCutIndex].IsSelected = true;
                        }

                        this.SelectedPEQIndex = -1;
                    }
                    this._selectedFilterIndex = this.PEQFilters.Count + this._selectedCutIndex;
                    this.RaisePropertyChanged("SelectedFilterIndex");
                }
            }
        }
        /// <summary>
        /// Splits a combined index back into a band or cut selection. For example, with 3 bands, 2
        /// selects band 2 and 3 selects cut 0, the low-cut. A value of -1 falls in the band branch
        /// and clears the band selection.
        /// </summary>
        public int SelectedFilterIndex
        {
            get
            {
                return this._selectedFilterIndex;
            }
            set
            {
                if (value != this._selectedFilterIndex)
                {
                    this._selectedFilterIndex = value;
                    this.RaisePropertyChanged("SelectedFilterIndex");

                    if (this._selectedFilterIndex < this.PEQFilters.Count)
                    {
                        this.SelectedPEQIndex = this._selectedFilterIndex;
                    }
                    else
                    {
                        this.SelectedCutIndex = this._selectedFilterIndex - this.PEQFilters.Count;
                    }
                }
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Created lazily on first access. It is enabled while there are fewer than 15 bands.
        /// </summary>
        public ICommand AddFilter
        {
            get
            {
                return this._addFilterCommand ?? (this._addFilterCommand = new RelayCommand(
                    this.doAddFilter,
                    this.canAddFilter));
            }
        }
        /// <summary>
        /// Only the model is changed here; the new band's view model arrives through
        /// BandParameterGroups_CollectionChanged, which also selects it. Exceptions are reported
        /// through GH.Oops and not rethrown.
        /// </summary>
        private void doAddFilter()
        {
            try
            {
                this.BlockVM.Block.AddBand();
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.UpdateCommandAvailability();
            }
            catch (System.Exception e)
            {
                VelveTia.Utilities.GH.Oops("Model", nameof(Block), nameof(Block.AddBand), "", e, VelveTia.Utilities.OOPS.DEBUG_ALL);
            }
        }
        private bool canAddFilter()
        {
            return this.PEQFilters.Count < 15;
        }
        public ICommand RemoveFilter
        {
            get
            {
                return this._removeFilterCommand ?? (this._removeFilterCommand = new RelayCommand(
                    this.doRemoveFilter,
                    this.canRemoveFilter));
            }
        }
        /// <summary>
        /// Removes the model band at the selected band index; the view list is updated by the
        /// collection handler. It is enabled only with a band selected and more than one band
        /// present, so at least one band always remains through this command.
        /// </summary>
        private void doRemoveFilter()
        {
            try
            {
                this.BlockVM.Block.RemoveBand(this.SelectedPEQIndex);
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.UpdateCommandAvailability();
            }
            catch (System.Exception e)
            {
                VelveTia.Utilities.GH.Oops("Model", nameof(Block), nameof(Block.RemoveBand), "", e, VelveTia.Utilities.OOPS.DEBUG_ALL);
            }
        }
        private bool canRemoveFilter()
        {
            return this.SelectedPEQIndex != -1 && this.PEQFilters.Count > 1;
        }
        public ICommand FlattenAll
        {
            get
            {
                return this._flattenAllCommand ?? (this._flattenAllCommand = new RelayCommand(
                    this.doFlattenAll));
            }
        }
        /// <summary>
        /// Sets every band's gain to 0; cut filters are left unchanged.
        /// </summary>
        private void doFlattenAll()
        {
            foreach (PEQFilterProperty_VM peqFilter in this.PEQFilters)
            {
                peqFilter.Gain.RealValue = 0f;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Any of the four view toggles changes curve and handle visibility on every filter, so all
        /// of them are refreshed.
        /// </summary>
        private void ViewParams_OnValueChanged(bool newValue)
        {
            this.updateVisibilityOnAllFilters();
        }

        /// <summary>
        /// A user change to the checkbox is pushed to every filter. It is skipped while
        /// ReevaluateBypassAll is writing the derived value.
        /// </summary>
        private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
        {
            if (!this._bypassIgnore)
            {
                this.ResetBypassOnAllFilters(newValue);
            }
        }

        /// <summary>
        /// On Reset, every band view model is dropped and AllFilters is left holding only the two
        /// cut names. The combined index is then set to 0, which with no bands is the low-cut
        /// entry.
        /// </summary>
        private void BandParameterGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.PEQFilters.Clear();
                this.resetAllFiltersList();
                this.SelectedFilterIndex = 0;
                this.ReevaluateBypassAll();
                return;
            }

            // Captured before the list changes, so that a removal can keep the selection at the
            // same position.
            int selectedPEQIndex = this.SelectedPEQIndex;

            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                // New bands are appended at the end of PEQFilters, whatever their position in the
                // model collection.
                foreach (ParameterGroup newItem in e.NewItems)
                {
                    this.PEQFilters.Add(new PEQFilterProperty_VM(this, newItem));
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                // Each removed group is matched with IsMatch. The break is required because
                // removing from PEQFilters during its own foreach would fail on the next step of
                // the enumeration.
                foreach (ParameterGroup oldItem in e.OldItems)
                {
                    foreach (PEQFilterProperty_VM peqFilter in this.PEQFilters)
                    {
                        if (peqFilter.IsMatch(oldItem))
                        {
                            this.PEQFilters.Remove(peqFilter);
                            break;
                        }
                    }
                }
            }

            // Renumbers the bands 1 to n before rebuilding the names, so AllFilters reflects the
            // new numbering.
            this.updateFilterNumbers();
            this.resetAllFiltersList();

            // After an add, the last band (the new one) is selected. After a remove, the old
            // position is kept if it still exists, or else clamped to the last band; for example,
            // with 4 bands and index 3 selected, removing one leaves 3 bands and selects 2. If no
            // bands remain, Count - 1 is -1 and nothing is selected.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.SelectedPEQIndex = this.PEQFilters.Count - 1;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (selectedPEQIndex <= this.PEQFilters.Count - 1)
                {
                    this.SelectedPEQIndex = selectedPEQIndex;
                }
                else
                {
                    this.SelectedPEQIndex = this.PEQFilters.Count - 1;
                }
            }

            // Band count and membership have changed, so the bypass-all state is derived again.
            this.ReevaluateBypassAll();
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Builds one view model per existing band parameter group, in model order, and numbers
        /// them from 1.
        /// </summary>
        private void populatePEQFilters()
        {
            foreach (ParameterGroup paramGroup in (this.BlockVM.Block as BlockMultiBand).BandParameterGroups)
            {
                this.PEQFilters.Add(new PEQFilterProperty_VM(this, paramGroup));
            }
            this.updateFilterNumbers();
        }
        /// <summary>
        /// The names follow combined-index order. For example, 2 bands give "Filter 1", "Filter 2",
        /// "Low-cut", "High-cut".
        /// </summary>
        private void resetAllFiltersList()
        {
            this.AllFilters.Clear();
            foreach (PEQFilterProperty_VM peqFilter in this.PEQFilters)
            {
                this.AllFilters.Add(VelveTia.Utilities.SH.Format("Filter {0}", new object[] { peqFilter.FilterNumber }));
            }
            this.AllFilters.Add("Low-cut");
            this.AllFilters.Add("High-cut");
        }
        /// <summary>
        /// Bands are refreshed first and cut filters second; each applies its own visibility rule.
        /// </summary>
        private void updateVisibilityOnAllFilters()
        {
            foreach (PEQFilterProperty_VM peqFilterVM in this.PEQFilters)
            {
                peqFilterVM.UpdateGraphVisibility();
            }
            foreach (CutFilterProperty_VM cutFilterVM in this.CutFilters)
            {
                cutFilterVM.UpdateGraphVisibility();
            }
        }
        /// <summary>
        /// Numbers follow the current list order starting at 1, so the numbers of the remaining
        /// bands shift down after a removal.
        /// </summary>
        private void updateFilterNumbers()
        {
            int index = 1;
            foreach (PEQFilterProperty_VM peqFilter in this.PEQFilters)
            {
                peqFilter.FilterNumber = index;
                index++;
            }
        }

        #endregion
    }
}
