/*
 * Builds the property panel model for an all-pass block whose number of filter bands can change.
 * AllPassProperty_VM keeps one AllPassFilterProperty_VM per band ParameterGroup of the block. It
 * rebuilds that list, the "Filter n" labels and the selection whenever the model's band collection
 * changes. Each filter's bypass feeds a block-level bypass-all checkbox, and that checkbox pushes
 * back down to every filter, with _bypassIgnore keeping the two directions from re-triggering each
 * other. A filter's handle and phase visibility depend on the parent's Composite and Individual
 * flags, so the parent must create those before any filter.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	using ViewModel = Elsalix.Rooster.ViewModel.Windows.Property;
	/// <summary>
	/// Wraps one band's ECM ParameterGroup, whose entries 0 to 3 are frequency, order, bandwidth
	/// and bypass, and derives the flags that decide what this band draws.
	/// </summary>
	public class AllPassFilterProperty_VM : ViewModelBase
	{
		#region Constants

		//ECM
		private const int _frequencyECMIndex = 0;
		private const int _orderECMIndex = 1;
		private const int _bandwidthECMIndex = 2;
		private const int _bypassECMIndex = 3;

        private AllPassProperty_VM _allPassPropertyVM;

        private ParameterGroup _paramGroupECM;
        private int _filterNumber;

		private bool _isBandwidthHandleVisible;
		private bool _isPhaseVisible = true;
		private bool _isHandleVisible = true;
		private bool _isSelected;
		#endregion

		#region Constructor
        /// <summary>
        /// UpdateGraphVisibility reads the parent's Composite and Individual and this filter's
        /// Bypass, so all three must exist before it runs. The last two calls set the view flags
        /// from the values the parameters already hold.
        /// </summary>
        public AllPassFilterProperty_VM(AllPassProperty_VM allPassPropertyVM, ParameterGroup paramGroupECM)
		{
            _allPassPropertyVM = allPassPropertyVM;
			_paramGroupECM = paramGroupECM;

			this.FilterOrders = new ObservableCollection<ALLPASS_ORDER>();
			this.FilterOrders.Add(ALLPASS_ORDER.FIRST);
			this.FilterOrders.Add(ALLPASS_ORDER.SECOND);

			this.Frequency = new ViewModel.SystemLevel_VM(_paramGroupECM[_frequencyECMIndex], SYSTEMLEVEL_UNITS.HZ, 0);
			this.Order = new AllPassOrder_VM(_paramGroupECM[_orderECMIndex]);
			this.Order.OnValueChanged += Order_OnValueChanged;
			this.Bandwidth = new ViewModel.SystemLevel_VM(_paramGroupECM[_bandwidthECMIndex], SYSTEMLEVEL_UNITS.NONE, 4);
			this.Bypass = new Bool_VM(_paramGroupECM[_bypassECMIndex]);
			this.Bypass.OnValueChanged += Bypass_OnValueChanged;

			UpdateGraphVisibility();
			Order_OnValueChanged(Order.Value);
		}
		#endregion

		#region Properties
        public AllPassProperty_VM AllPassPropertyVM
        {
            get { return _allPassPropertyVM; }
        }

		//ECM
		public SystemLevel_VM Frequency { get; private set; }
		public AllPassOrder_VM Order { get; private set; }
		public SystemLevel_VM Bandwidth { get; private set; }
		public Bool_VM Bypass { get; private set; }

		//Select Order
		public ObservableCollection<ALLPASS_ORDER> FilterOrders { get; private set; }

		//Allpass  Filter Number
		public int FilterNumber
		{
			get { return _filterNumber; }
			set
			{
				if (value != _filterNumber)
				{
					_filterNumber = value;
					RaisePropertyChanged("FilterNumber");
				}
			}
		}

		//GUI
		public bool IsPhaseVisible
		{
			get { return _isPhaseVisible; }
			set
			{
				if (value != _isPhaseVisible)
				{
					_isPhaseVisible = value;
					RaisePropertyChanged("IsPhaseVisible");
				}
			}
		}

		public bool IsHandleVisible
		{
			get { return _isHandleVisible; }
			set
			{
				if (value != _isHandleVisible)
				{
					_isHandleVisible = value;
					RaisePropertyChanged("IsHandleVisible");
				}
			}
		}

		public bool IsBandwidthHandleVisible
		{
			get { return _isBandwidthHandleVisible; }
			set
			{
				if (value != _isBandwidthHandleVisible)
				{
					_isBandwidthHandleVisible = value;
					RaisePropertyChanged("IsBandwidthHandleVisible");
				}
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if(value != _isSelected)
				{
					_isSelected = value;
					RaisePropertyChanged("IsSelected");
					UpdateGraphVisibility();
				}
			}
		}
		#endregion

		#region Functions

		/// <summary>
		/// Phase shows only for the selected filter in Individual view. The handle shows when
		/// Composite is on, or when Individual is on and this filter is selected, and then only if
		/// this filter is not bypassed. Example: Composite off, Individual on, selected and not
		/// bypassed gives a handle; bypassing the same filter hides it.
		/// </summary>
		public void UpdateGraphVisibility()
		{
            IsPhaseVisible = IsSelected && _allPassPropertyVM.Individual.Value;

            if ((_allPassPropertyVM.Composite.Value || (_allPassPropertyVM.Individual.Value && IsSelected)) && !Bypass.Value)
			{
				IsHandleVisible = true;
			}
			else
			{
				IsHandleVisible = false;
			}
		}

		/// <summary>
		/// A first-order section has no bandwidth handle; any other order shows one.
		/// </summary>
		private void Order_OnValueChanged(ALLPASS_ORDER newValue)
		{
			if(newValue == ALLPASS_ORDER.FIRST)
			{
				IsBandwidthHandleVisible = false;
			}
			else
			{
				IsBandwidthHandleVisible = true;
			}
		}

		/// <summary>
		/// The parent's bypass-all state is recomputed first, then this filter's own handle
		/// visibility, since the handle hides while bypassed.
		/// </summary>
		private void Bypass_OnValueChanged(bool newValue)
		{
            _allPassPropertyVM.ReevaluateBypassAll();
			UpdateGraphVisibility();
		}

		/// <summary>
		/// Identifies a filter by the ParameterGroup it wraps; the removal handler uses this to
		/// find the view model of a removed band.
		/// </summary>
		public bool IsMatch(ParameterGroup paramGroupECM)
		{
			if (_paramGroupECM != paramGroupECM)
			{
				return false;
			}

			return true;
		}
		#endregion
	}

	/// <summary>
	/// GUI parameters 1 to 3 hold the Composite, Individual and table toggles. The position of a
	/// filter in AllPassFilters is also used as its band index when removing.
	/// </summary>
	public class AllPassProperty_VM : BaseDSPBlockProperty_VM
	{
		#region Constants

		//GUI
		private const int _compositeGUIIndex = 1;
		private const int _individualGUIIndex = 2;
		private const int _tableGUIIndex = 3;

		#endregion

		#region Constructor

		/// <summary>
		/// Order matters here. Composite and Individual come before populateAllPassFilters because
		/// each filter constructor reads them. Numbering runs inside populate before
		/// resetAllFiltersList reads it. ReevaluateBypassAll runs once filters exist.
		/// </summary>
		public AllPassProperty_VM(Block_VM blockVM)
			: base(blockVM)
		{
			this.Composite = new Bool_VM(_paramGroupGUI[_compositeGUIIndex]);
			this.Individual = new Bool_VM(_paramGroupGUI[_individualGUIIndex]);
			this.IsTableVisible = new Bool_VM(_paramGroupGUI[_tableGUIIndex]);

			Composite.OnValueChanged += ViewParams_OnValueChanged;
			Individual.OnValueChanged += ViewParams_OnValueChanged;

			// The checkbox has no backing parameter; its value is derived from the filters' bypass
			// flags.
			this.SetupBlockStateCheckbox(null, BLOCK_STATE_CHECKBOX_TYPE.BYPASSALL, this.BlockVM.Output.NodeGroups[0].Nodes[0]);
			this.BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);

            this.AllPassFilters = new ObservableCollection<AllPassFilterProperty_VM>();
            populateAllPassFilters();

            ((ObservableCollection<ParameterGroup>)((BlockMultiBand)this.BlockVM.Block).BandParameterGroups).CollectionChanged += BandParameterGroups_CollectionChanged;

			this.AllFilters = new ObservableCollection<string>();
			resetAllFiltersList();

            ReevaluateBypassAll();

            updateVisibilityOnAllFilters();
		}

		#endregion

		#region Properties
		//GUI
		public Bool_VM Composite { get; private set; }
		public Bool_VM Individual { get; private set; }
		public Bool_VM IsTableVisible { get; private set; }

		public ObservableCollection<AllPassFilterProperty_VM> AllPassFilters { get; private set; }
		
		public ObservableCollection<string> AllFilters { get; private set; }

        /// <summary>
        /// Re-entry guard so that pushing the checkbox down to the filters, or the filters up to
        /// the checkbox, does not bounce back the other way.
        /// </summary>
        private bool _bypassIgnore;

		//List Selection
		private int _selectedAllPassIndex = -1;
		/// <summary>
		/// -1 means nothing is selected. Changing the index clears IsSelected on the old filter and
		/// sets it on the new one, which recomputes their visibility. An index past the end is
		/// stored but marks nothing. The mirror field is written directly so the two setters do not
		/// call each other.
		/// </summary>
		public int SelectedAllPassIndex
		{
			get { return _selectedAllPassIndex; }
			set
			{
				if (value != _selectedAllPassIndex)
				{
					if (_selectedAllPassIndex != -1 && _selectedAllPassIndex < AllPassFilters.Count)
					{
						AllPassFilters[_selectedAllPassIndex].IsSelected = false;
					}

					_selectedAllPassIndex = value;
					RaisePropertyChanged("SelectedAllPassIndex");
					
					if (_selectedAllPassIndex != -1 && _selectedAllPassIndex < AllPassFilters.Count)
					{
						AllPassFilters[_selectedAllPassIndex].IsSelected = true;
					}


					_selectedFilterIndex = _selectedAllPassIndex;
					RaisePropertyChanged("SelectedFilterIndex");
				}
			}
		}

		private int _selectedFilterIndex;
		/// <summary>
		/// Forwards to SelectedAllPassIndex, which does the selection work.
		/// </summary>
		public int SelectedFilterIndex
		{
			get { return _selectedFilterIndex; }
			set
			{
				if (value != _selectedFilterIndex)
				{
					_selectedFilterIndex = value;
					RaisePropertyChanged("SelectedFilterIndex");
					SelectedAllPassIndex = _selectedFilterIndex;
				}
			}
		}
		#endregion

		#region Commands

		private RelayCommand _addFilterCommand;
		public ICommand AddFilter
		{
			get
			{
				return _addFilterCommand ?? (_addFilterCommand = new RelayCommand(doAddFilter, canAddFilter));
			}
		}

		/// <summary>
		/// Only asks the model for a band; the new filter arrives through
		/// BandParameterGroups_CollectionChanged. Exceptions go to GH.Oops instead of the command.
		/// </summary>
		private void doAddFilter()
		{
			try
			{
				this.BlockVM.Block.AddBand();
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.UpdateCommandAvailability();
			}
			catch (System.Exception exp)
			{
				GH.Oops("Model", "Block", "AddBand", "", exp, OOPS.ALL);
			}
		}

		/// <summary>
		/// Caps the block at six filters.
		/// </summary>
		private bool canAddFilter()
		{
			return AllPassFilters.Count < 6;
		}

		private RelayCommand _removeFilterCommand;
		public ICommand RemoveFilter
		{
			get
			{
				return _removeFilterCommand ?? (_removeFilterCommand = new RelayCommand(doRemoveFilter, canRemoveFilter));
			}
		}

		private void doRemoveFilter()
		{
			try
			{
                this.BlockVM.Block.RemoveBand(this.SelectedAllPassIndex);
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.UpdateCommandAvailability();
			}
			catch (System.Exception exp)
			{
				GH.Oops("Model", "Block", "RemoveBand", "", exp, OOPS.ALL);
			}
		}

		/// <summary>
		/// Needs a selection and keeps at least one filter.
		/// </summary>
		private bool canRemoveFilter()
		{
			return SelectedAllPassIndex != -1 && AllPassFilters.Count > 1;
		}
		#endregion

		#region Event Handler

		private void ViewParams_OnValueChanged(bool newValue)
		{
			updateVisibilityOnAllFilters();
		}

		/// <summary>
		/// Skipped while ReevaluateBypassAll writes the checkbox. Example: un-bypassing one of
		/// three bypassed filters turns the checkbox off, and without the guard the other two would
		/// be un-bypassed as well.
		/// </summary>
		private void BlockStateCheckBoxValue_OnValueChanged(bool newValue)
		{
            if (!_bypassIgnore)
            {
                ResetBypassOnAllFilters(newValue);
            }
		}

		/// <summary>
		/// On Reset the list is only cleared, not rebuilt, and selection moves to 0. After Add the
		/// new band is selected. After Remove the old index is kept if still in range, else the
		/// last is taken. Example: three filters with 2 selected, one removed, count is 2, so index
		/// 1 is selected.
		/// </summary>
		private void BandParameterGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				AllPassFilters.Clear();
				resetAllFiltersList();
				this.SelectedFilterIndex = 0;
                ReevaluateBypassAll();
				return;
			}

			int prevSelectedIndex = SelectedAllPassIndex;

			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				if (e.NewItems != null)
				{
					foreach (ParameterGroup group in e.NewItems)
					{
						AllPassFilters.Add(new AllPassFilterProperty_VM(this, group));
					}
				}
			}

			if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				if (e.OldItems != null)
				{
					foreach (ParameterGroup group in e.OldItems)
					{
						AllPassFilterProperty_VM removed = AllPassFilters.Where(e_ => e_.IsMatch(group)).FirstOrDefault();

						if (removed != null)
						{
							AllPassFilters.Remove(removed);
						}
					}
				}
			}

			// Numbers must be reassigned before the labels are rebuilt, since labels read
			// FilterNumber.
			updateFilterNumbers();
			resetAllFiltersList();

			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				this.SelectedAllPassIndex = AllPassFilters.Count - 1;
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				if (prevSelectedIndex <= AllPassFilters.Count - 1)
				{
					this.SelectedAllPassIndex = prevSelectedIndex;
				}
				else
				{
					this.SelectedAllPassIndex = AllPassFilters.Count - 1;
				}
			}

            ReevaluateBypassAll();
		}
		#endregion

        #region Functions

        private void populateAllPassFilters()
        {
            foreach (ParameterGroup paramGroup in ((BlockMultiBand)this.BlockVM.Block).BandParameterGroups)
            {
                AllPassFilters.Add(new AllPassFilterProperty_VM(this, paramGroup));
            }

            updateFilterNumbers();
        }

        private void resetAllFiltersList()
        {
            AllFilters.Clear();

            foreach (AllPassFilterProperty_VM filter in AllPassFilters)
            {
                AllFilters.Add(SH.Format("Filter {0}", filter.FilterNumber));
            }
        }

        /// <summary>
        /// updateVisibilityOnAllFilters
        /// </summary>
        private void updateVisibilityOnAllFilters()
        {
            foreach (AllPassFilterProperty_VM filter in AllPassFilters)
            {
                filter.UpdateGraphVisibility();
            }
        }

        /// <summary>
        /// Each filter's change calls ReevaluateBypassAll, which returns at once under the guard.
        /// Without it, turning the checkbox on over three unbypassed filters would, after the
        /// first, find the other two unbypassed and write the checkbox back to off.
        /// </summary>
        public void ResetBypassOnAllFilters(bool value)
        {
            _bypassIgnore = true;

            foreach (AllPassFilterProperty_VM filter in AllPassFilters)
            {
                filter.Bypass.Value = value;
            }

            _bypassIgnore = false;
        }

        /// <summary>
        /// reevaluateBypassAll
        /// </summary>
        public void ReevaluateBypassAll()
        {
            if (_bypassIgnore)
            {
                return;
            }

            // An empty filter list counts as all bypassed.
            bool allBypassed = true;

            foreach (AllPassFilterProperty_VM filter in AllPassFilters)
            {
                if (filter.Bypass.Value == false)
                {
                    allBypassed = false;
                    break;
                }
            }

            // Keeps the checkbox handler from pushing this derived value back down.
            _bypassIgnore = true;
            BlockStateCheckBoxValue.Value = allBypassed;
            _bypassIgnore = false;
        }

        /// <summary>
        /// Numbers run from 1 in list order, so they close up after a removal.
        /// </summary>
        private void updateFilterNumbers()
        {
            int count = 1;

            foreach (AllPassFilterProperty_VM filter in AllPassFilters)
            {
                filter.FilterNumber = count;
                ++count;
            }
        }
        #endregion

    }
}
