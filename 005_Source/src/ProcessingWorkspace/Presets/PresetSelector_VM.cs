/*
 * Presents a PresetSelector model as a view model. Its presets are mirrored by position into
 * PresetsList, and the preset at SelectorControlVM.Value is marked active; a value equal to the
 * preset count means none is active. Observers set up at the end of the constructor copy later
 * changes into this view model: model flags, the parameter's active link, and the control value.
 * The model's Presets collection event keeps PresetsList aligned index for index with the model.
 * Every write to SelectedPresetIndex is reported to the parent AllPresetsProperty_VM, even when
 * the index does not change.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets
{
	public class PresetSelector_VM : ViewModelBase, IPresetContainer
	{
		#region Members
		PresetSelector _presetSelector;
		PropertyObserver<PresetSelector> _observer;
		readonly AllPresetsProperty_VM _parent;

		private PropertyObserver<PresetSelectorParameter> _parameterObserver;
		private PropertyObserver<PresetSelectorControl_VM> _presetSelectorObserver;
		private PropertyObserver<Link> _activeLinkObserver;
		uint _presetGroupID;
		bool _noSelectionEnabled;
		/// <summary>
		/// Starts true, matching the no-active-preset state that the constructor may confirm.
		/// </summary>
		bool _allPresetsDeselected = true;
		/// <summary>
		/// -1 means no row of PresetsList is selected; otherwise it indexes PresetsList.
		/// </summary>
		int _selectedPresetIndex = -1;
		Preset_VM _currentPresetVM;
		PresetSelectorControl_VM _selectorControlVM;
		SelectorLink _activeLink;
		bool _canModifySelector;
		bool _canAddPresetToSelector;
		bool _isLinkExclusive;
		bool _isSelected;
		#endregion


		#region Constructors
		/// <summary>
		/// Order matters here: PresetsList must be filled before the Value/Count comparison, before
		/// updateSelectedPreset and before activeLinkChanged, because all three index into it. The
		/// observers are registered last, so these initial assignments do not trigger their
		/// handlers.
		/// </summary>
		public PresetSelector_VM(PresetSelector presetSelector, AllPresetsProperty_VM parent)
		{
			_presetSelector = presetSelector;
			_parent = parent;

			NameVM = new Name_VM(presetSelector);
			PresetGroupID = _presetSelector.PresetGroupID;
			NoSelectionEnabled = _presetSelector.NoSelectionEnabled;
			SelectorControlVM = new PresetSelectorControl_VM(this, _presetSelector.Parameter);
			PresetsList = new ObservableCollection<Preset_VM>();
			populatePresets();
			_presetSelector.Presets.CollectionChanged += Presets_CollectionChanged;
			// Example: with 3 presets and a control value of 3, no preset is active; since the
			// field already starts true, the setter does not rewrite the value.
			AllPresetsDeselected = SelectorControlVM.Value == PresetsList.Count;
			updateSelectedPreset(SelectorControlVM.Value);
			activeLinkChanged(_presetSelector.Parameter.ActiveLink);
			CanModifySelector = _presetSelector.CanModifySelector;
			CanAddPresetToSelector = _presetSelector.CanAddPreset;

			// Property Observers
			_observer = new PropertyObserver<PresetSelector>(_presetSelector)
				.RegisterHandler(n => n.NoSelectionEnabled,
					n => NoSelectionEnabled = n.NoSelectionEnabled)
				.RegisterHandler(n => n.PresetGroupID,
					n => PresetGroupID = n.PresetGroupID)
				.RegisterHandler(n => n.CanModifySelector,
					n => CanModifySelector = n.CanModifySelector)
				.RegisterHandler(n => n.CanAddPreset,
					n => CanAddPresetToSelector = n.CanAddPreset);
			_parameterObserver = new PropertyObserver<PresetSelectorParameter>(_presetSelector.Parameter)
				.RegisterHandler(n => n.ActiveLink,
					n => activeLinkChanged(n.ActiveLink));
			_presetSelectorObserver = new PropertyObserver<PresetSelectorControl_VM>(SelectorControlVM)
				.RegisterHandler(n => n.Value,
					n => updateSelectedPreset(n.Value));
		}
		#endregion


		#region Properties
		public uint PresetGroupID
		{
			get { return _presetGroupID; }
			set
			{
				if (_presetGroupID != value)
				{
					_presetGroupID = value;
					RaisePropertyChanged("PresetGroupID");
				}
			}
		}
		public bool NoSelectionEnabled
		{
			get { return _noSelectionEnabled; }
			set
			{
				if (_noSelectionEnabled != value)
				{
					_noSelectionEnabled = value;
					RaisePropertyChanged("NoSelectionEnabled");
					// Writes back only on a real difference, because the model observer above
					// calls this setter when the model changes.
					if (_presetSelector.NoSelectionEnabled != value)
						_presetSelector.NoSelectionEnabled = value;
				}
			}
		}
		public bool AllPresetsDeselected
		{
			get { return _allPresetsDeselected; }
			set
			{
				if (_allPresetsDeselected != value)
				{
					_allPresetsDeselected = value;
					RaisePropertyChanged("AllPresetsDeselected");
					// All presets can only be deselected if it is the selection
					// of the selector control.
					if (_allPresetsDeselected)
						SelectorControlVM.Value = PresetsList.Count;
				}
			}
		}
		public ObservableCollection<Preset_VM> PresetsList { get; private set; }
		public int SelectedPresetIndex
		{
			get { return _selectedPresetIndex; }
			set
			{
				if (value != _selectedPresetIndex)
				{
					_selectedPresetIndex = value;
					RaisePropertyChanged("SelectedPresetIndex");
					// The value must be -1 or a valid PresetsList index, since any non-negative
					// value is used directly as an indexer.
					if (_selectedPresetIndex < 0)
						CurrentPresetVM = null;
					else
						CurrentPresetVM = PresetsList[_selectedPresetIndex];
				}

				// Need to call this even if there is no change, because the selected
				// preset may have changed from the ComboBox (which the hw can't control)
				// without the index changing.  Therefore, the parent needs to be notified
				// to make sure it can do what it needs to do upon preset selection.
				_parent.UpdateSelectorPresetSelection(this, CurrentPresetVM);
			}
		}
		public Preset_VM CurrentPresetVM
		{
			get { return _currentPresetVM; }
			set
			{
				if (value != _currentPresetVM)
				{
					_currentPresetVM = value;
					RaisePropertyChanged("CurrentPresetVM");
				}
			}
		}
		public PresetSelectorControl_VM SelectorControlVM
		{
			get { return _selectorControlVM; }
			set
			{
				if (value != _selectorControlVM)
				{
					_selectorControlVM = value;
					RaisePropertyChanged("SelectorControlVM");
				}
			}
		}
		public SelectorLink ActiveLink
		{
			get { return _activeLink; }
			set
			{
				if (_activeLink != value)
				{
					_activeLink = value;
					RaisePropertyChanged("ActiveLink");
				}
			}
		}
		public bool CanModifySelector
		{
			get { return _canModifySelector; }
			set
			{
				if (_canModifySelector != value)
				{
					_canModifySelector = value;
					RaisePropertyChanged("CanModifySelector");
				}
			}
		}
		public bool CanAddPresetToSelector
		{
			get { return _canAddPresetToSelector; }
			set
			{
				if (_canAddPresetToSelector != value)
				{
					_canAddPresetToSelector = value;
					RaisePropertyChanged("CanAddPresetToSelector");
				}
			}
		}
		public bool IsLinkExclusive
		{
			get { return _isLinkExclusive; }
			set
			{
				if (_isLinkExclusive != value)
				{
					_isLinkExclusive = value;
					RaisePropertyChanged("IsLinkExclusive");
				}
			}
		}
		public Name_VM NameVM { get; set; }
		/// <summary>
		/// Does not raise PropertyChanged. Moving from true to false clears the selection, which
		/// also tells the parent that no preset is selected.
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set 
			{ 
				if (value != _isSelected && !value)
					// Unselecting the PresetSelector, so unselect all the presets.
					SelectedPresetIndex = -1;

				_isSelected = value;
			}
		}
		#endregion


		#region Public Methods

		/// <summary>
		/// True only when the given model compares equal, by the != operator, to the wrapped model.
		/// </summary>
		public bool IsMatch(PresetSelector presetSelector)
		{
			if (_presetSelector != presetSelector)
				return false;
			return true;
		}

		public void CloseAllPresetDialogs()
		{
			foreach (Preset_VM vm in PresetsList)
				closePresetDialog(vm);
		}

		public void MoveSelectedPresetDown()
		{
			if (_selectedPresetIndex >= 0)
				PresetsList[_selectedPresetIndex].MovePresetDown();
		}

		public void MoveSelectedPresetUp()
		{
			if (_selectedPresetIndex >= 0) 
				PresetsList[_selectedPresetIndex].MovePresetUp();
		}

		/// <summary>
		/// Sends a close message for each preset's property window before the model itself is
		/// deleted.
		/// </summary>
		public void Delete()
		{
			foreach (Preset_VM vm in PresetsList)
				VMLocator.MainStatic.PropertyWinMessenger.Send(
					new MessagingPayload
					{
						Parameter = vm.PropertyVM
					},
					"Close Preset Window");

			_presetSelector.Delete();
		}

		public void UpdatePresetPriorities()
		{
		}

		/// <summary>
		/// Acts only when the preset has become active. Its position becomes the control value, and
		/// the Value observer then deactivates the other presets. If the preset is not in the list,
		/// the value is left as it is, but the all-deselected state is still cleared.
		/// </summary>
		public void UpdatePresetIsActive(Preset_VM presetVM)
		{
			if (presetVM.IsActive)
			{
				int index = PresetsList.IndexOf(presetVM);
				if (index >= 0)
					SelectorControlVM.Value = index;
				AllPresetsDeselected = false;
			}
		}
		#endregion


		#region Property Observers
		/// <summary>
		/// Applies the model's collection changes to PresetsList by index, so both lists stay in
		/// the same order. A Reset closes and cleans up every view model rather than diffing.
		/// </summary>
		private void Presets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				foreach (Preset_VM vm in PresetsList)
				{
					closePresetDialog(vm);
					vm.Cleanup();
				}

				PresetsList.Clear();
				SelectedPresetIndex = -1;
			}
			else
			{
				// Store this preset to set the selected preset index afterwards.
				Preset preset = SelectedPresetIndex >= 0 ? PresetsList[SelectedPresetIndex].Preset : null;

				// Add any presets that need to be added.
				if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
				{
					int index = e.NewStartingIndex;
					foreach (Preset preset1 in e.NewItems)
						PresetsList.Insert(index++, new Preset_VM(preset1, this));
				}

				// Remove any presets that need to be removed.
				if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
				{
					int index = e.OldStartingIndex;
					// Each removed view model has its window closed and is cleaned up before it
					// leaves the list.
					foreach (var unused in e.OldItems)
					{
						Preset_VM vm = PresetsList[index];
						closePresetDialog(vm);
						vm.Cleanup();
						PresetsList.RemoveAt(index);
						index++;
					}
				}

				// Move any presets that need to be moved.
				if (e.Action == NotifyCollectionChangedAction.Move && e.NewItems != null)
				{
					// Moves each item from the old position to the new one, advancing both
					// positions together.
					int targetIndex = e.NewStartingIndex, index = e.OldStartingIndex;
					foreach (var unused in e.NewItems)
						PresetsList.Move(index++, targetIndex++);
				}

				// Selection is restored only while this selector is selected. After an Add, the
				// last row is selected, whatever the insert position. Otherwise the previously
				// selected preset is looked up; if it is gone or there was none, the last row is
				// used, which is -1 for an empty list.
				if (IsSelected)
				{
					// Try to reset the selected index to what it was before.
					if (e.Action == NotifyCollectionChangedAction.Add)
						SelectedPresetIndex = PresetsList.Count - 1;
					else
					{
						// Find the selected preset
						int index = PresetsList.Count - 1;
						if (preset != null)
							for (int i = 0; i < PresetsList.Count; i++) 
							{
								Preset_VM vm = PresetsList[i];
								if (vm.IsMatch(preset))
								{
									index = i;
									break;
								}
							}
						SelectedPresetIndex = index;
					}
				}
				// Update the payload in case the selected preset changed.
				updateSelectedPreset(SelectorControlVM.Value);
			}
		}

		/// <summary>
		/// When the active link gains or reorders selector items, each new item's position picks
		/// the preset at the same index, which receives the link state and a name. Items past the
		/// end of PresetsList are ignored, and nothing happens without an active link.
		/// </summary>
		private void SelectorItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			int index = 0;
			SelectorItemList itemList = (SelectorItemList) sender;

			if ((e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Move) &&
				e.NewItems != null && _activeLink != null)
				foreach (SelectorItem item in e.NewItems)
				{
					index = itemList.IndexOf(item);
					if (index < PresetsList.Count)
					{
						Preset_VM presetVM = PresetsList[index];
						presetVM.HasActiveLink = true;
						presetVM.IsLinkExclusive = _activeLink.IsUnderExclusiveControl;
						presetVM.LinkNameVM = new Name_VM(item);
					}
				}
		}
		#endregion


		#region Commands
		public System.Windows.Input.ICommand MovePresetUpCommand
		{
			get
			{
				// Created on first access and then reused.
				if (_movePresetUpCommand == null)
					_movePresetUpCommand = new RelayCommand(doMovePresetUpCommand, canMovePresetUp);
				return _movePresetUpCommand;
			}
		}
		private RelayCommand _movePresetUpCommand;
		private void doMovePresetUpCommand()
		{
			MoveSelectedPresetUp();
		}
		private bool canMovePresetUp()
		{
			// Index 0 is excluded because the top preset cannot move higher.
			return SelectedPresetIndex > 0 && CanModifySelector;
		}

		public System.Windows.Input.ICommand MovePresetDownCommand
		{
			get
			{
				if (_movePresetDownCommand == null)
					_movePresetDownCommand = new RelayCommand(doMovePresetDownCommand, canMovePresetDown);
				return _movePresetDownCommand;
			}
		}
		private RelayCommand _movePresetDownCommand;
		private void doMovePresetDownCommand()
		{
			MoveSelectedPresetDown();
		}
		private bool canMovePresetDown()
		{
			// Excludes the last row, which cannot move lower.
			return SelectedPresetIndex >= 0 &&
				SelectedPresetIndex < PresetsList.Count-1 &&
				CanModifySelector;
		}

		public System.Windows.Input.ICommand DeleteCommand
		{
			get
			{
				if (deleteCommand == null)
					deleteCommand = new RelayCommand(doDeleteCommand);
				return deleteCommand;
			}
		}
		private RelayCommand deleteCommand;
		private void doDeleteCommand()
		{
			Delete();
		}
		#endregion


		#region Private Methods
		/// <summary>
		/// Builds one view model per model preset, in the model's order.
		/// </summary>
		private void populatePresets()
		{
			foreach(Preset preset in _presetSelector.Presets)
				PresetsList.Add(new Preset_VM(preset, this));
		}

		/// <summary>
		/// Example with 3 presets: a value of 1 makes only preset 1 active and clears
		/// AllPresetsDeselected; a value of 3 makes none active and sets it.
		/// </summary>
		private void updateSelectedPreset(int value)
		{
			for (int i=0; i<PresetsList.Count; i++)
				PresetsList[i].IsActive = i == value;

			// Set the All Presets Deselected property, which will set the SelectorControlVM.Value
			// to the count of presets in the selector, if it is true.
			AllPresetsDeselected = PresetsList.Count == value;
		}

		private void closePresetDialog(Preset_VM presetVM)
		{
			if (presetVM != null)
				VMLocator.MainStatic.PropertyWinMessenger.Send(
					new MessagingPayload
					{
						Parameter = presetVM.PropertyVM
					},
					"Close Preset Window");
		}

		/// <summary>
		/// Detaches the handlers from the previous link before switching, so that link's events
		/// stop reaching this view model. A link that is not a SelectorLink becomes null and is
		/// treated as no link.
		/// </summary>
		private void activeLinkChanged(Link activeLink)
		{
			if (_activeLink != null)
				_activeLink.SelectorItems.CollectionChanged -= SelectorItems_CollectionChanged;
			if (_activeLinkObserver != null)
			{
				_activeLinkObserver.UnregisterHandler(n => n.IsUnderExclusiveControl);
				_activeLinkObserver = null;
			}

			ActiveLink = activeLink as SelectorLink;

			if (_activeLink != null)
			{
				_activeLink.SelectorItems.CollectionChanged += SelectorItems_CollectionChanged;
				_activeLinkObserver = new PropertyObserver<Link>(_activeLink)
					.RegisterHandler(n => n.IsUnderExclusiveControl,
						n => activeLinkExclusiveChanged(n.IsUnderExclusiveControl));
			}

			// The selector counts as exclusive only while the link is both active and under
			// exclusive control.
			IsLinkExclusive = _activeLink != null && _activeLink.IsActive && _activeLink.IsUnderExclusiveControl;

			int index = 0;
			foreach (Preset_VM vm in PresetsList)
			{
				// For an active link, its SelectorItems are read by preset position, so the link
				// must have at least as many items as there are presets.
				if (_activeLink != null && activeLink.IsActive)
				{
					vm.HasActiveLink = true;
					vm.IsLinkExclusive = activeLink.IsUnderExclusiveControl;
					vm.LinkNameVM = new Name_VM(_activeLink.SelectorItems[index]);
				}
				else
				{
					vm.HasActiveLink = false;
					vm.IsLinkExclusive = false;
					vm.LinkNameVM = null;
				}
				index++;
			}
		}

		/// <summary>
		/// Copies the new exclusive state to the selector and to every preset, without checking
		/// whether the link is active.
		/// </summary>
		private void activeLinkExclusiveChanged(bool isUnderExclusiveControl)
		{
			IsLinkExclusive = isUnderExclusiveControl;

			int index = 0;
			foreach (Preset_VM vm in PresetsList)
			{
				vm.IsLinkExclusive = isUnderExclusiveControl;
				index++;
			}
		}
		#endregion
	}
}
