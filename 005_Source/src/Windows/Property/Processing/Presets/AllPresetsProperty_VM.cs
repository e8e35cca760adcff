/*
 * Backs a presets property window that shows a preset manager's toggle, command and selector
 * presets in three UI lists, plus one static list of active presets that every instance shares.
 * The constructor fills each list from the PresetManager and then subscribes to that collection's
 * CollectionChanged, so the handlers keep the UI lists in step and pick a new selection after adds
 * and removes. Each selection setter resolves its current view model and then calls
 * updateSelectedPreset. That method uses SelectedPresetType to choose which current item becomes
 * SelectedPresetVM and whether it may be moved. The add, delete and move commands act on that
 * selection through the PresetManager.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Interfaces;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets
{
    public class AllPresetsProperty_VM: BaseProperty_VM, IPresetContainer
    {
        #region Declarations
        /// <summary>
        /// Raised only through UpdatePresetPriorities; because the event is static, every
        /// subscriber is notified whichever instance raises it.
        /// </summary>
        public delegate void PresetPriorityChangedHandler();
        public static event PresetPriorityChangedHandler OnPresetPriorityChanged;

        /// <summary>
        /// Source of truth for all preset collections; every list in this class is built from it,
        /// and every create, move and selector change goes through it.
        /// </summary>
        private PresetManager _presetManager;
        /// <summary>
        /// Watches the currently selected selector's two permission flags; it is replaced whenever
        /// SelectedPresetSelectorIndex changes and is null when no selector is selected.
        /// </summary>
        private PropertyObserver<PresetSelector_VM> _observerSelector;
        #endregion

        #region Definitions
        /// <summary>
        /// UI mirrors of the manager's BooleanPresets, CommandPresets and PresetSelectors, kept in
        /// step by the matching CollectionChanged handlers below.
        /// </summary>
        public ObservableCollection<Preset_VM> TogglePresetsList { get; private set; }
        public ObservableCollection<Preset_VM> CommandPresetsList { get; private set; }
        public ObservableCollection<PresetSelector_VM> PresetSelectorsList { get; private set; }
        /// <summary>
        /// Move targets rebuilt by UpdatePresetMoveTargets: the command and toggle groups in this
        /// list, and eligible selectors in the next one.
        /// </summary>
        public ObservableCollection<PresetMoveItem> PresetCmdAndToggleMoveTargetList { get; private set; }
        public ObservableCollection<PresetMoveItem> PresetSelectorsMoveTargetList { get; private set; }
        /// <summary>
        /// Static and created by the first instance only, so all instances bind to one list, and
        /// the items hold a reference to that first instance.
        /// </summary>
        public static ObservableCollection<PresetReference_VM> ActivePresetsList { get; private set; }
        #endregion

        #region Properties
        /// <summary>
        /// The value is cast to PRESET_TYPE everywhere it is used. Changing it re-runs
        /// updateSelectedPreset, so SelectedPresetVM switches to the current item of the newly
        /// chosen kind.
        /// </summary>
        public int SelectedPresetType
        {
            get { return _selectedPresetType; }
            set
            {
                if (_selectedPresetType != value)
                {
                    _selectedPresetType = value;
                    RaisePropertyChanged("SelectedPresetType");
                    updateSelectedPreset();
                }
            }
        }

        public int SelectedTogglePresetIndex
        {
            get { return _selectedTogglePresetIndex; }
            set
            {
                if (_selectedTogglePresetIndex != value)
                {
                    _selectedTogglePresetIndex = value;
                    RaisePropertyChanged("SelectedTogglePresetIndex");
                    // A negative index or an empty list clears the selection and stores -1. For
                    // example, setting 2 on a list of three items selects the third Preset_VM, and
                    // setting -5 stores -1 with a null current preset.
                    if ((_selectedTogglePresetIndex < 0) || (TogglePresetsList.Count == 0))
                    {
                        CurrentTogglePresetVM = null;
                        _selectedTogglePresetIndex = -1;
                    }
                    else
                    {
                        CurrentTogglePresetVM = TogglePresetsList[_selectedTogglePresetIndex];
                    }

                    updateSelectedPreset();
                }
            }
        }

        /// <summary>
        /// Same rules as SelectedTogglePresetIndex, applied to CommandPresetsList and
        /// CurrentCommandPresetVM.
        /// </summary>
        public int SelectedCommandPresetIndex
        {
            get { return _selectedCommandPresetIndex; }
            set
            {
                if (_selectedCommandPresetIndex != value)
                {
                    _selectedCommandPresetIndex = value;
                    RaisePropertyChanged("SelectedCommandPresetIndex");
                    if ((_selectedCommandPresetIndex < 0) || (CommandPresetsList.Count == 0))
                    {
                        CurrentCommandPresetVM = null;
                        _selectedCommandPresetIndex = -1;
                    }
                    else
                    {
                        CurrentCommandPresetVM = CommandPresetsList[_selectedCommandPresetIndex];
                    }

                    updateSelectedPreset();
                }
            }
        }

        public int SelectedPresetSelectorIndex
        {
            get { return _selectedPresetSelectorIndex; }
            set
            {
                if (_selectedPresetSelectorIndex != value)
                {
                    _selectedPresetSelectorIndex = value;
                    RaisePropertyChanged("SelectedPresetSelectorIndex");
                    
                    // Detach from the previously selected selector first, so that its flag changes
                    // can no longer overwrite this view model's CanModifySelector and
                    // CanAddPresetToSelector.
                    if (_observerSelector != null)
                    {
                        _observerSelector.UnregisterHandler(n => n.CanModifySelector)
                            .UnregisterHandler(n => n.CanAddPresetToSelector);
                        _observerSelector = null;
                    }
                    
                    if ((_selectedPresetSelectorIndex < 0) || (PresetSelectorsList.Count == 0))
                    {
                        // With no selector selected, both permissions are false, which disables
                        // adding presets and, in Selector mode, deleting and moving.
                        CanModifySelector = false;
                        CanAddPresetToSelector = false;
                        CurrentPresetSelectorVM = null;
                        _selectedPresetSelectorIndex = -1;
                    }
                    else
                    {
                        CurrentPresetSelectorVM = PresetSelectorsList[_selectedPresetSelectorIndex];
                        // The flags are copied here so they are correct right away; the observer
                        // then keeps them in step with later changes on that selector.
                        CanModifySelector = CurrentPresetSelectorVM.CanModifySelector;
                        CanAddPresetToSelector = CurrentPresetSelectorVM.CanAddPresetToSelector;
                        _observerSelector = new PropertyObserver<PresetSelector_VM>(CurrentPresetSelectorVM)
                            .RegisterHandler(n => n.CanModifySelector, n =>
                                {
                                    CanModifySelector = n.CanModifySelector;
                                }
                            )
                            .RegisterHandler(n => n.CanAddPresetToSelector, n =>
                                {
                                    CanAddPresetToSelector = n.CanAddPresetToSelector;
                                }
                            );
                    }

                    // At most one selector has IsSelected set to true: the current one, or none
                    // when the current one is null.
                    foreach (var presetSelectorVM in PresetSelectorsList)
                    {
                        presetSelectorVM.IsSelected = presetSelectorVM == CurrentPresetSelectorVM;
                    }
                    
                    updateSelectedPreset();
                }
            }
        }

        public Preset_VM CurrentCommandPresetVM
        {
            get { return _currentCommandPresetVM; }
            set
            {
                _currentCommandPresetVM = value;
                RaisePropertyChanged("CurrentCommandPresetVM");
            }
        }

        public Preset_VM CurrentTogglePresetVM
        {
            get { return _currentTogglePresetVM; }
            set
            {
                _currentTogglePresetVM = value;
                RaisePropertyChanged("CurrentTogglePresetVM");
            }
        }

        public PresetSelector_VM CurrentPresetSelectorVM
        {
            get { return _currentPresetSelectorVM; }
            set
            {
                _currentPresetSelectorVM = value;
                RaisePropertyChanged("CurrentPresetSelectorVM");
            }
        }

        /// <summary>
        /// Set only by updateSelectedPreset. It is the preset that the delete and move commands act
        /// on.
        /// </summary>
        public Preset_VM SelectedPresetVM
        {
            get { return _selectedPresetVM; }
            set
            {
                _selectedPresetVM = value;
                RaisePropertyChanged("SelectedPresetVM");
            }
        }

        /// <summary>
        /// Read by canMovePreset; updateSelectedPreset recomputes it whenever the selection or
        /// CanModifySelector changes.
        /// </summary>
        public bool SelectedPresetIsMovable
        {
            get { return _selectedPresetIsMovable; }
            set
            {
                _selectedPresetIsMovable = value;
                RaisePropertyChanged("SelectedPresetIsMovable");
            }
        }

        public bool CanModifySelector
        {
            get { return _canModifySelector; }
            set
            {
                // A change re-runs updateSelectedPreset, because in Selector mode whether a preset
                // can be moved depends on this flag.
                if (value != _canModifySelector)
                {
                    _canModifySelector = value;
                    RaisePropertyChanged("CanModifySelector");
                    updateSelectedPreset();
                }
            }
        }

        /// <summary>
        /// Unlike CanModifySelector, a change here does not touch the selection. It is read only by
        /// canAddPreset and by the per-selector check in UpdatePresetMoveTargets.
        /// </summary>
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

        /// <summary>
        /// Looked up through VMLocator on each read rather than stored.
        /// </summary>
        public ProcessingWorkspace_VM ProcessingWorkspaceVM { get { return VMLocator.ConfigurationStatic.ProcessingWorkspaceVM; } }

        /// <summary>
        /// Null when the window is not tied to a room processor block; it then controls the window
        /// title and whether the block name observer is set up.
        /// </summary>
        public RoomProcessorBlock_VM RoomProcessorBlockVM { get; private set; }
        #endregion

        #region Constructor and cleanup
        /// <summary>
        /// roomProcessorBlockVM is optional. When it is given, the title includes the block name
        /// and follows renames.
        /// </summary>
        public AllPresetsProperty_VM(Framework_VM frameworkVM, PresetManager presetManager, RoomProcessorBlock_VM roomProcessorBlockVM = null)
            : base(WINDOW_OWNER.PROCESSING)
        {
            _presetManager = presetManager;
            // keep the VM for the room processor block that this property window might apply to
            RoomProcessorBlockVM = roomProcessorBlockVM;
            // Runs before the lists are built, because it needs only RoomProcessorBlockVM.
            updateWindowProperties();

            // create the preset collections for UI
            TogglePresetsList = new ObservableCollection<Preset_VM>();
            CommandPresetsList = new ObservableCollection<Preset_VM>();
            PresetSelectorsList = new ObservableCollection<PresetSelector_VM>();

            // init all the presets on first invocation of AllPresets showing
            populateTogglePresets();
            // Each list is filled from the manager's current contents first and then subscribed
            // to, so the handlers deal only with changes made after this point.
            _presetManager.BooleanPresets.CollectionChanged += new NotifyCollectionChangedEventHandler(TogglePresets_CollectionChanged);
            populateCommandPresets();
            _presetManager.CommandPresets.CollectionChanged += new NotifyCollectionChangedEventHandler(CommandPresets_CollectionChanged);
            populatePresetSelectors();
            _presetManager.PresetSelectors.CollectionChanged += new NotifyCollectionChangedEventHandler(PresetSelectors_CollectionChanged);
                       
            // init the active presets on first invocation as this is shared property among all AllPresetsProperty_VM instances
            if (ActivePresetsList == null)
            {
                // Only the instance that creates the shared list subscribes to ActivePresets, so
                // later instances neither add a second handler nor rebuild the list.
                ActivePresetsList = new ObservableCollection<PresetReference_VM>();
                populateActivePresets();
                _presetManager.ActivePresets.CollectionChanged += new NotifyCollectionChangedEventHandler(ActivePresets_CollectionChanged);
            }

            // create the collection that holds what presets the current selection can be moved to (command/toggle in first slot, selectors in following slots)
            PresetCmdAndToggleMoveTargetList = new ObservableCollection<PresetMoveItem>();
            // These move target lists start empty; they are filled only when
            // UpdatePresetMoveTargets is called.
            PresetSelectorsMoveTargetList = new ObservableCollection<PresetMoveItem>();

            // All indices start at -1, so this sets SelectedPresetVM to null and
            // SelectedPresetIsMovable to false.
            updateSelectedPreset();

            //Database context help
            HelpTopicID = 1296;

            // message handlers
            frameworkVM.UIMessenger.Register<MessagingPayload>(this,
                "Show Selector Preset in All Presets Property Dialog", handleShowPresetSelectorProperty);

            //handle block name changes if block property
            if (RoomProcessorBlockVM != null)
            {
                // Re-runs updateWindowProperties whenever the block's Name changes, so the title
                // and details show the new name.
                _blockNameObserver = new PropertyObserver<Name_VM>(RoomProcessorBlockVM.NameVM)
                    .RegisterHandler(n => n.Name, n => updateWindowProperties());
            }
        }

        /// <summary>
        /// Removes the "Show Selector Preset" handler using the messenger reached through
        /// VMLocator.MainStatic.
        /// </summary>
        public void CleanUp()
        {
            VMLocator.MainStatic.UIMessenger.Unregister<MessagingPayload>(this, handleShowPresetSelectorProperty);
        }
        #endregion   

        #region Commands
        /// <summary>
        /// Commands are created lazily on first read and then reused for the life of the instance.
        /// </summary>
        public ICommand AddPresetCommand
        {
            get
            {
                if (_addPresetCommand == null)
                    _addPresetCommand = new RelayCommand(doAddPresetCommand, canAddPreset);
                return _addPresetCommand;
            }
        }
        private void doAddPresetCommand()
        {
            CreatePreset();
        }
        /// <summary>
        /// Toggle and command presets can always be added. Adding to a selector needs both selector
        /// permissions.
        /// </summary>
        private bool canAddPreset()
        {
            bool can = true;
            // With no selector selected, both flags are false (see SelectedPresetSelectorIndex),
            // so this returns false.
            if (SelectedPresetType == (int)PRESET_TYPE.Selector)
            {
                can = CanModifySelector && CanAddPresetToSelector;
            }
            return can;
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                    deleteCommand = new RelayCommand(doDeleteCommand, canDelete);
                return deleteCommand;
            }
        }
        private void doDeleteCommand()
        {
            // Deletion is delegated to the preset view model; the UI lists change only when the
            // manager's collection change is reported back to the handlers.
            if (_selectedPresetVM != null)
            {
                _selectedPresetVM.Delete();
            }
        }
        private bool canDelete()
        {
            // A preset can be deleted only if one is selected and it reports IsDeleteable; in
            // Selector mode the selector must also be modifiable.
            bool can = (_selectedPresetVM != null) && _selectedPresetVM.IsDeleteable;
            if (SelectedPresetType == (int)PRESET_TYPE.Selector)
            {
                can = can && CanModifySelector;
            }
            return can;
        }

        public ICommand AddSelectorCommand
        {
            get
            {
                if (addSelectorCommand == null)
                    addSelectorCommand = new RelayCommand(doAddSelectorCommand);
                return addSelectorCommand;
            }
        }
        private void doAddSelectorCommand()
        {
            CreateSelector();
        }

        public ICommand MovePreset
        {
            get
            {
                // The command parameter is the target PresetList, normally taken from a
                // PresetMoveItem built by UpdatePresetMoveTargets.
                if (movePreset == null)
                    movePreset = new RelayCommand<PresetList>(doMovePreset, canMovePreset);
                return movePreset;
            }
        }
        private void doMovePreset(PresetList targetPresetList)
        {
            if ((_selectedPresetVM != null) && (_selectedPresetVM.Preset != null))
            {
                try
                {
                    // Any exception from the manager is caught and handed to GH.Oops, so it does
                    // not escape the command.
                    _presetManager.MovePresetToGroup(_selectedPresetVM.Preset, targetPresetList);
                }
                catch (Exception ex)
                {
                    GH.Oops("Model", "PresetManager", "MovePresetToGroup", "", ex);
                }
            }
        }
        private bool canMovePreset(PresetList targetPresetList)
        {
            // The target list is ignored; moving depends only on the current selection.
            return _selectedPresetIsMovable;
        }
        #endregion

        #region Methods
        /// <summary>
        /// A preset in the PresetManager.ActivePresets collection has had its priority changed.
        /// Update UI to reflect this.
        /// </summary>
        public void UpdatePresetPriorities()
        {
            // Does nothing when no handler is subscribed.
            OnPresetPriorityChanged?.Invoke();
        }

        /// <summary>
        /// Called when the selected PresetSelector_VM has changed its preset selection.
        /// </summary>
        /// <param name="selectorVM"></param>
        /// <param name="selectedPresetVM"></param>
        public void UpdateSelectorPresetSelection(PresetSelector_VM selectorVM, Preset_VM selectedPresetVM)
        {
            // A preset chosen in another selector's list makes that selector the current one
            if (selectedPresetVM != null && selectorVM != _currentPresetSelectorVM)
                SelectedPresetSelectorIndex = PresetSelectorsList.IndexOf(selectorVM);
            // A preset chosen in another selector first makes that selector current. If selectorVM
            // is not in PresetSelectorsList, IndexOf gives -1 and the selector selection is
            // cleared.
            updateSelectedPreset();
        }

        public void CreatePreset()
        {
            try
            {
                // The new preset's type follows the tab that is shown. Values outside the three
                // cases create nothing.
                switch ((PRESET_TYPE)SelectedPresetType)
                {
                    case PRESET_TYPE.Toggle:
                        _presetManager.CreatePreset(PresetType.Boolean, 0, false, false);
                        break;
                    case PRESET_TYPE.Command:
                        _presetManager.CreatePreset(PresetType.Command, 0, false, false);
                        break;
                    case PRESET_TYPE.Selector:
                        // CreateSelector relies on the PresetSelectors change being handled in
                        // PresetSelectors_CollectionChanged, which selects the new last selector
                        // before the indexer below runs.
                        if (SelectedPresetSelectorIndex == -1)
                        {
                            //no selectors exist so create a new one on demand
                            CreateSelector();
                        }
                        PresetSelector_VM presetSelectorVM = PresetSelectorsList[SelectedPresetSelectorIndex];
                        // The preset is created in the selected selector's group, identified by
                        // its PresetGroupID.
                        _presetManager.CreatePreset(PresetType.Selector, presetSelectorVM.PresetGroupID, false, false);
                        break;
                }
            }
            catch (Exception ex)
            {
                GH.Oops("Model", "PresetManager", "CreatePreset", "", ex);
            }
        }

        /// <summary>
        /// Only the manager is called here; the new selector reaches PresetSelectorsList through
        /// PresetSelectors_CollectionChanged, which also selects it.
        /// </summary>
        public void CreateSelector()
        {
            try
            {
                _presetManager.CreateSelector();
            }
            catch (Exception ex)
            {
                GH.Oops("Model", "PresetManager", "CreateSelector", "", ex);
            }
        }

        //creates the data structure, used for UI purposes, to hold the preset group
        //that the current preset selection can be moved to.
        public void UpdatePresetMoveTargets()
        {
            // Both lists are rebuilt from scratch on each call, so they reflect only the current
            // type, selection and permissions.
            PresetCmdAndToggleMoveTargetList.Clear();
            PresetSelectorsMoveTargetList.Clear();

            // The group the selection is already in is left out. For example, with Toggle selected
            // only "Command" is offered, and with Selector selected both "Command" and "Toggle"
            // are offered.
            if ((PRESET_TYPE)SelectedPresetType != PRESET_TYPE.Command)
            {
                PresetCmdAndToggleMoveTargetList.Add(new PresetMoveItem(SH.Get("String.Presets.Type.Command"), this, _presetManager.CommandPresets));
            }

            if ((PRESET_TYPE)SelectedPresetType != PRESET_TYPE.Toggle)
            {
                PresetCmdAndToggleMoveTargetList.Add(new PresetMoveItem(SH.Get("String.Presets.Type.Toggle"), this, _presetManager.BooleanPresets));
            }

            for (int i = 0; i < PresetSelectorsList.Count; ++i)
            {
                // In Selector mode the currently selected selector is skipped, because the preset
                // already belongs to it.
                if (!(((PRESET_TYPE)SelectedPresetType == PRESET_TYPE.Selector) && (SelectedPresetSelectorIndex == i)))
                {
                    PresetSelector_VM presetSelectorVM = PresetSelectorsList[i];
                    // A selector is offered only if presets can be added to it and it can be
                    // modified.
                    if (presetSelectorVM.CanAddPresetToSelector && presetSelectorVM.CanModifySelector)
                    {
                        // The selector also has to have no active link, or a link that is not
                        // under exclusive control. Its Presets are looked up in the manager by
                        // PresetGroupID.
                        if ((presetSelectorVM.ActiveLink == null) || (!presetSelectorVM.ActiveLink.IsUnderExclusiveControl))
                            PresetSelectorsMoveTargetList.Add(new PresetMoveItem(PresetSelectorsList[i].NameVM.Name, this, _presetManager.PresetSelectors[PresetSelectorsList[i].PresetGroupID].Presets));
                    }
                }
            }
        }

        public void UpdatePresetIsActive(Preset_VM presetVM)
        {
        }
        #endregion

        #region Event Handlers
        private void TogglePresets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On Reset, each existing view model's dialog is closed and its view model cleaned up
            // before the list is cleared, and the selection is set to -1.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (Preset_VM presetVM in TogglePresetsList)
                {
                    closePresetDialog(presetVM);
                    presetVM.Cleanup();
                }
                TogglePresetsList.Clear();
                SelectedTogglePresetIndex = -1;
                return;
            }

            // The selection is captured before the list changes, so it can be restored or clamped
            // after a remove.
            int index = SelectedTogglePresetIndex;
            bool isNewPresetCreated = false;
            if ((e.Action == NotifyCollectionChangedAction.Add) && (e.NewItems != null))
            {
                foreach (Preset preset in e.NewItems)
                {
                    // for now, only add user created presets to UI
                    if (!preset.IsRoomControl)
                    {
                        // Room control presets are skipped, so the toggle list can be shorter than
                        // BooleanPresets and an add may add nothing.
                        TogglePresetsList.Add(new Preset_VM(preset, this));
                        isNewPresetCreated = true;
                    }
                }
            }

            if ((e.Action == NotifyCollectionChangedAction.Remove) && (e.OldItems != null))
            {
                foreach (Preset preset in e.OldItems)
                {
                    // Each removed Preset is matched to its view model with IsMatch, and its
                    // dialog is closed before the view model is dropped.
                    foreach (Preset_VM presetVM in TogglePresetsList)
                    {
                        if (presetVM.IsMatch(preset))
                        {
                            closePresetDialog(presetVM);
                            TogglePresetsList.Remove(presetVM);
                            presetVM.Cleanup();
                            // Stopping right after Remove is needed, because enumerating an
                            // ObservableCollection after it has been modified throws.
                            break;
                        }
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                //select last item if new item was created
                if (isNewPresetCreated) SelectedTogglePresetIndex = TogglePresetsList.Count - 1;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Clamps the selection to the new last item. For example, with index 4 selected
                // and the list shrunk to 4 items, the selection becomes 3; if the list becomes
                // empty it becomes -1.
                if (index > TogglePresetsList.Count - 1)
                {
                    SelectedTogglePresetIndex = TogglePresetsList.Count - 1;
                }
                else
                {
                    SelectedTogglePresetIndex = index;
                }
            }
        }

        private void CommandPresets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Same Reset handling as for toggles: close each dialog, clean up each view model,
                // clear the list and set the selection to -1.
                foreach (Preset_VM presetVM in CommandPresetsList)
                {
                    closePresetDialog(presetVM);
                    presetVM.Cleanup();
                }
                CommandPresetsList.Clear();
                SelectedCommandPresetIndex = -1;
                return;
            }

            int index = SelectedCommandPresetIndex;
            if ((e.Action == NotifyCollectionChangedAction.Add) && (e.NewItems != null))
            {
                foreach (Preset preset in e.NewItems)
                {
                    // Unlike toggles, every command preset is shown, with no room control filter.
                    CommandPresetsList.Add(new Preset_VM(preset, this));
                }
            }

            if ((e.Action == NotifyCollectionChangedAction.Remove) && (e.OldItems != null))
            {
                foreach (Preset preset in e.OldItems)
                {
                    foreach (Preset_VM presetVM in CommandPresetsList)
                    {
                        if (presetVM.IsMatch(preset))
                        {
                            closePresetDialog(presetVM);
                            CommandPresetsList.Remove(presetVM);
                            presetVM.Cleanup();
                            break;
                        }
                    }
                }
            }

            // Any Add event moves the selection to the last command preset, even when no items
            // were added.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                //select last item at all times
                SelectedCommandPresetIndex = CommandPresetsList.Count - 1;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (index > CommandPresetsList.Count - 1)
                {
                    SelectedCommandPresetIndex = CommandPresetsList.Count - 1;
                }
                else
                {
                    SelectedCommandPresetIndex = index;
                }
            }
        }

        private void PresetSelectors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On Reset, each selector closes all its preset dialogs and empties its own
            // PresetsList before the selector list is cleared.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (PresetSelector_VM selectorVM in PresetSelectorsList)
                {
                    selectorVM.CloseAllPresetDialogs();
                    selectorVM.PresetsList.Clear();
                }
                PresetSelectorsList.Clear();
                SelectedPresetSelectorIndex = -1;
                return;
            }

            // Same capture, add, remove and clamp pattern as the toggle handler, applied to
            // PresetSelectorsList.
            int index = SelectedPresetSelectorIndex;
            if ((e.Action == NotifyCollectionChangedAction.Add) && (e.NewItems != null))
            {
                foreach (PresetSelector selector in e.NewItems)
                {
                    PresetSelectorsList.Add(new PresetSelector_VM(selector, this));
                }
            }

            if ((e.Action == NotifyCollectionChangedAction.Remove) && (e.OldItems != null))
            {
                foreach (PresetSelector selector in e.OldItems)
                {
                    foreach (PresetSelector_VM selectorVM in PresetSelectorsList)
                    {
                        // A removed selector closes its preset dialogs and empties its PresetsList
                        // before it leaves the list.
                        if (selectorVM.IsMatch(selector))
                        {
                            selectorVM.CloseAllPresetDialogs();
                            selectorVM.PresetsList.Clear();
                            PresetSelectorsList.Remove(selectorVM);
                            // Stopping here keeps the foreach from going on over a list that has
                            // just been changed.
                            break;
                        }
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                //select last item at all times
                SelectedPresetSelectorIndex = PresetSelectorsList.Count - 1;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (index > PresetSelectorsList.Count - 1)
                {
                    SelectedPresetSelectorIndex = PresetSelectorsList.Count - 1;
                }
                else
                {
                    SelectedPresetSelectorIndex = index;
                }
            }
        }

        private void ActivePresets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset clears the shared list without calling Cleanup on its items.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                ActivePresetsList.Clear();
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Preset preset in e.NewItems)
                {
                    // for now, only add user created presets to UI
                    if (!preset.IsRoomControl)
                    {
                        // Room control presets are left out, as in the toggle list. Each reference
                        // is created with the instance that owns the subscription.
                        ActivePresetsList.Add(new PresetReference_VM(preset, this));
                    }
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (Preset preset in e.OldItems)
                {
                    // Matches by IsMatch and removes the matching reference by index, then calls
                    // its Cleanup.
                    for (int i = 0; i < ActivePresetsList.Count; ++i)
                    {
                        PresetReference_VM activePresetVM = ActivePresetsList[i];
                        if (activePresetVM.IsMatch(preset))
                        {
                            ActivePresetsList.RemoveAt(i);
                            activePresetVM.Cleanup();
                        }
                    }
                }
            }
        }
        #endregion

        #region Private methods
        private void populateTogglePresets()
        {
            // Skips room control presets, so only presets the user created appear in the toggle
            // list.
            foreach (Preset preset in _presetManager.BooleanPresets)
            {
                // for now, only add user created presets to UI
                if (!preset.IsRoomControl)
                {
                    TogglePresetsList.Add(new Preset_VM(preset, this));
                }
            }
        }

        /// <summary>
        /// Command presets are copied across unfiltered.
        /// </summary>
        private void populateCommandPresets()
        {
            foreach (Preset preset in _presetManager.CommandPresets)
            {
                CommandPresetsList.Add(new Preset_VM(preset, this));
            }
        }

        /// <summary>
        /// Each PresetSelector becomes a PresetSelector_VM that holds this instance as its
        /// container.
        /// </summary>
        private void populatePresetSelectors()
        {
            foreach (PresetSelector selector in _presetManager.PresetSelectors)
            {
                PresetSelectorsList.Add(new PresetSelector_VM(selector, this));
            }
        }

        /// <summary>
        /// Called only by the instance that creates the static ActivePresetsList; room control
        /// presets are left out.
        /// </summary>
        private void populateActivePresets()
        {
            foreach (Preset preset in _presetManager.ActivePresets)
            {
                // for now, only add user created presets to UI
                if (!preset.IsRoomControl)
                {
                    ActivePresetsList.Add(new PresetReference_VM(preset, this));
                }
            }
        }

        // Updates the SelectedPresetVM and the property that indicates whether the selected preset
        // can be moved to a different group.
        private void updateSelectedPreset()
        {
            // Must run after any change to SelectedPresetType, a selection index or
            // CanModifySelector. Every setter that changes these calls it.
            SelectedPresetVM = currentlySelectedPresetVM();
            // A preset is movable only if one is selected and it reports IsMovable.
            bool isMoveable = (_selectedPresetVM != null) && _selectedPresetVM.IsMovable;
            // In Selector mode the selector must also be modifiable. For example, a movable preset
            // in a selector whose CanModifySelector is false gives false.
            if (SelectedPresetType == (int)PRESET_TYPE.Selector)
            {
                isMoveable = isMoveable && CanModifySelector;
            }
            SelectedPresetIsMovable = isMoveable;
        }
        
        private Preset_VM currentlySelectedPresetVM()
        {
            Preset_VM presetVM = null;
            // Each tab keeps its own current item. For Selector, the preset comes from the current
            // selector's own CurrentPresetVM, so it is null when no selector is selected.
            switch ((PRESET_TYPE)SelectedPresetType)
            {
                case PRESET_TYPE.Command:
                    presetVM = _currentCommandPresetVM; 
                    break;
                case PRESET_TYPE.Toggle:
                    presetVM = _currentTogglePresetVM; 
                    break;
                case PRESET_TYPE.Selector:
                    if (_currentPresetSelectorVM != null) 
                        presetVM = _currentPresetSelectorVM.CurrentPresetVM; 
                    break;
            }

            return presetVM;
        }

        /// <summary>
        /// Asks for the preset's property window to close by sending its PropertyVM with the "Close
        /// Preset Window" message. A null presetVM does nothing.
        /// </summary>
        private void closePresetDialog(Preset_VM presetVM)
        {
            if (presetVM != null)
            {
                MessagingPayload payload = new MessagingPayload();
                payload.Parameter = presetVM.PropertyVM;
                VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Close Preset Window");
            }
        }

        /// <summary>
        /// Responds to a request to show a particular selector: it finds the selector whose control
        /// has the given parameter and brings up this window on it.
        /// </summary>
        private void handleShowPresetSelectorProperty(MessagingPayload payload)
        {
            PresetSelectorParameter selectorParameter = payload.Parameter as PresetSelectorParameter;
            foreach (PresetSelector_VM presetSelectorVM in PresetSelectorsList)
            {
                // Each selector's SelectorControlVM.PresetSelectorParameter is compared with the
                // payload parameter using ==; a payload whose parameter is not a
                // PresetSelectorParameter gives null here.
                if (presetSelectorVM.SelectorControlVM.PresetSelectorParameter == selectorParameter)
                {
                    // Setting the index also sets CurrentPresetSelectorVM, the IsSelected flags
                    // and the permission observer; the next line sets the current selector again
                    // directly.
                    SelectedPresetSelectorIndex = PresetSelectorsList.IndexOf(presetSelectorVM);
                    CurrentPresetSelectorVM = presetSelectorVM;
                    // Switching to the Selector tab re-runs updateSelectedPreset if the type
                    // actually changes.
                    SelectedPresetType = (int)PRESET_TYPE.Selector;

                    // show the all presets dialog (this VM instance)
                    // to make sure it's the correct dialog that is shown when there are more instances
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ShowAllPresetsWindow.Execute(this);
                    // Only the first matching selector is handled.
                    break;
                }
            }
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Defaults to 0, so the tab shown at start is whichever PRESET_TYPE value casts from 0.
        /// </summary>
        int _selectedPresetType;

        /// <summary>
        /// -1 means nothing is selected; the index setters normalise every negative value to -1.
        /// </summary>
        int _selectedTogglePresetIndex = -1;
        int _selectedCommandPresetIndex = -1;
        int _selectedPresetSelectorIndex = -1;

        /// <summary>
        /// Current item per tab; SelectedPresetVM is chosen from these by
        /// currentlySelectedPresetVM.
        /// </summary>
        Preset_VM _currentCommandPresetVM;
        Preset_VM _currentTogglePresetVM;
        PresetSelector_VM _currentPresetSelectorVM;
        Preset_VM _selectedPresetVM;

        /// <summary>
        /// Derived state written only through SelectedPresetIsMovable from updateSelectedPreset.
        /// </summary>
        bool _selectedPresetIsMovable;

        bool _canModifySelector;
        bool _canAddPresetToSelector;

        /// <summary>
        /// Cached command instances, created lazily by the command getters.
        /// </summary>
        RelayCommand _addPresetCommand;
        RelayCommand deleteCommand;
        RelayCommand addSelectorCommand;
        RelayCommand<PresetList> movePreset;

#pragma warning disable 0414
        /// <summary>
        /// Only ever written. The field keeps the block name observer reachable for as long as this
        /// view model lives.
        /// </summary>
        PropertyObserver<Name_VM> _blockNameObserver;
#pragma warning restore 0414

        #endregion

        #region Window title

        private void updateWindowProperties()
        {
            // With a block, the name is inserted into both format strings. Without one, fixed
            // texts are used.
            if (RoomProcessorBlockVM != null)
            {
                PropertyWindowTitle = SH.Format(SH.Get("String.RoomCombine.AllPresets.TitleFormat"),
                    RoomProcessorBlockVM.NameVM.Name);
                PropertyWindowDetails = SH.Format(SH.Get("String.RoomCombine.AllPresets.TitleDetailsFormat"),
                    RoomProcessorBlockVM.NameVM.Name);
            }
            else
            {
                PropertyWindowTitle = SH.Get("String.ProcPropWin.Presets.AllPresets.Title");
                PropertyWindowDetails = SH.Get("String.ProcPropWin.Presets.AllPresets.TitleDetails");
            }
        }
        #endregion
    }
}
