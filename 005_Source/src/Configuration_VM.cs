/*
 * Acts as the view model for one loaded configuration. It builds the hardware and processing
 * palettes and workspaces, and mirrors the ConfigManager's state (host, configured device, dirty,
 * mute, undo/redo, input count, load status) through a property observer. It routes keyboard and
 * menu commands to whichever workspace VMLocator reports as active. Windows, prompts and the busy
 * cursor are driven by sending MessagingPayload objects with string tokens through the main
 * messengers, so every token here must match the receiver's registration exactly.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Framework;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using System;
using System.Windows;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel
{
    public class Configuration_VM : ViewModelBase
    {
        /// <summary>
        /// Keeping the observer in a field ties its handler registrations to the lifetime of this
        /// view model.
        /// </summary>
        private readonly PropertyObserver<ConfigManager> _observer;

        /// <summary>
        /// The host currently subscribed to for IP errors; it is remembered so the handler can be
        /// detached when the manager switches hosts.
        /// </summary>
        private Model.Host _host;
        private ConfigManager _configManager;
        /// <summary>
        /// Created lazily by NotesWindowVM and then reused for every Notes window request.
        /// </summary>
        private NotesWindow_VM _notesWindowVM;
        private ConfigSettingsWindow_VM _configSettingsWindowVM;

        private HardwarePalette_VM _hardwarePaletteVM;
        public HardwarePalette_VM HardwarePaletteVM {
            get { return _hardwarePaletteVM; }
        }

        private HardwareWorkspace_VM _hardwareWorkspaceVM;
        public HardwareWorkspace_VM HardwareWorkspaceVM
        {
            get { return _hardwareWorkspaceVM; }
        }

        private ProcessingPalette_HostProcessing_VM _processingPaletteVM;
        public ProcessingPalette_HostProcessing_VM ProcessingPalette_HostProcessingVM
        {
            get { return _processingPaletteVM; }
        }

        private ProcessingWorkspace_VM _processingWorkspaceVM;
        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            get { return _processingWorkspaceVM; }
        }

        /// <summary>
        /// Both workspaces receive the same frameworkVM, and the processing palette and workspace
        /// share the ConfigManager passed in here.
        /// </summary>
        public Configuration_VM(Framework_VM frameworkVM, ConfigManager configManager) : base()
        {
            _configManager = configManager;
            _hardwarePaletteVM = HardwareVMManager.CreateHardwarePaletteVM();
            _processingPaletteVM = ProcessingVMManager.CreateProcessingPalette_HostProcessingVM(_configManager);
            _hardwareWorkspaceVM = new HardwareWorkspace_VM(frameworkVM);
            _processingWorkspaceVM = new ProcessingWorkspace_VM(frameworkVM, _configManager);

            // Only LoadStatus is copied from the manager up front; the other mirrored values are
            // set by the handlers below when the manager raises a change. The assignment goes
            // through the setter, so it can already send busy-cursor and load-status messages.
            LoadStatus = _configManager.LoadStatus;

            // Each handler maps one ConfigManager property onto a local property or action, so the
            // UI binds to this view model rather than to the manager.
            _observer = new PropertyObserver<ConfigManager>(_configManager)
                .RegisterHandler(n => n.Host, n => { updateHost(n.Host); })
                .RegisterHandler(n => n.ConfiguredHost, n => { updateDevice(n.ConfiguredHost); })
                .RegisterHandler(n => n.IsDirty, n => { IsDirty = n.IsDirty; })
                .RegisterHandler(n => n.IsMuted, n => { setMuteState(n.IsMuted); })
                .RegisterHandler(n => n.InputExpCount, n => { NumberOfInputEXPs = n.InputExpCount; })
                .RegisterHandler(n => n.UndoEnabled, n => { IsUndoEnabled = n.UndoEnabled; })
                .RegisterHandler(n => n.RedoEnabled, n => { IsRedoEnabled = n.RedoEnabled; })
                .RegisterHandler(n => n.LoadStatus, n => { LoadStatus = n.LoadStatus; });
        }

        // exposes commands to bindings
        public ICommand Mute
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards, so the F12 KeyBinding and any XAML binding share one command. Its
                // backing field is declared further down with the other commands.
                if (_muteCommand == null)
                    _muteCommand = new RelayCommand(doMute);
                return _muteCommand;
            }
        }


        /// <summary>
        /// Turns the processing selection into one block list and one wire list, then deletes both
        /// in a single DeletePVObjects call under a busy cursor. Selected items that are neither
        /// Block_VM nor Wire_VM are ignored; an empty selection still calls DeletePVObjects with
        /// two empty lists.
        /// </summary>
        public void RemoveSelectedProcessingItems()
        {
            var selectionList = ProcessingWorkspaceVM.SelectionManager.CurrentSelection;
            var blocks = new BlockList();
            var wires = new WireList();
            bool v;
            foreach (var selectionItemVM in selectionList)
            {
                if (selectionItemVM is Block_VM)
                {
                    // A block is kept by default; only a distributed program bus block can be
                    // vetoed, and that happens only when the distributed program manager reports
                    // CanRemoveDPB as false.
                    v = true;
                    if ((selectionItemVM as Block_VM).Type == BLOCK_TYPE.DIST_PROG_BUS)
                    {
                        if (!_configManager.distributedProgramManager.CanRemoveDPB)
                        {
                            v = false;
                        }
                    }

                    // Property windows are closed only for blocks that will really be deleted, so
                    // a vetoed bus block keeps its window open.
                    if (v)
                    {
                        blocks.Add((selectionItemVM as Block_VM).Block);
                        closeProcessingDialog(selectionItemVM as Block_VM);
                    }
                }
                else if (selectionItemVM is Wire_VM)
                {
                    wires.Add((selectionItemVM as Wire_VM).Wire);
                }
            }

            // The model deletion runs after the loop, so all windows are already closed before any
            // block is removed.
            PresentationHelper.ShowBusyCursor(() =>
            {
                _configManager.DeletePVObjects(blocks, wires);
            });
        }

        /// <summary>
        /// Recurses depth first, so child blocks' property windows are closed before the parent's;
        /// a null ChildBlockVMs is treated as having no children.
        /// </summary>
        private void closeProcessingDialog(Block_VM blockVmToClose)
        {
            if (blockVmToClose.ChildBlockVMs != null)
            {
                foreach (var childBlockVm in blockVmToClose.ChildBlockVMs)
                {
                    closeProcessingDialog(childBlockVm);
                }
            }
            // The block's PropertyVM is the parameter, so the receiver identifies which window to
            // close by that object.
            var payload = new MessagingPayload() { Parameter = blockVmToClose.PropertyVM };
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Close DSPBlock Window");
        }

        public ConfigManager ConfigManager
        {
            get { return _configManager; }
        }

        /// <summary>
        /// Lazily creates the notes view model on first access and returns the same instance
        /// afterwards.
        /// </summary>
        public NotesWindow_VM NotesWindowVM
        {
            get
            {
                if (_notesWindowVM == null)
                {
                    _notesWindowVM = new NotesWindow_VM(_configManager);
                }
                return _notesWindowVM;
            }
        }

        /// <summary>
        /// Lazily created like NotesWindowVM and reused by doConfigSettings.
        /// </summary>
        public ConfigSettingsWindow_VM ConfigSettingsWindowVM
        {
            get
            {
                if (_configSettingsWindowVM == null)
                {
                    _configSettingsWindowVM = new ConfigSettingsWindow_VM(_configManager);
                }
                return _configSettingsWindowVM;
            }
        }

        /// <summary>
        /// Receives the old and the new status before the field is updated. Unset or UnableToLoad
        /// as the new value always stops the busy cursor. Leaving Unset for any other value starts
        /// it. Moving between two other statuses leaves Parameter null, so nothing is sent.
        /// </summary>
        private void updateBusyCursor(LOAD_STATUS loadStatusCurrent, LOAD_STATUS loadStatusNew)
        {
            var payload = new MessagingPayload();
            if (loadStatusNew == LOAD_STATUS.Unset || loadStatusNew == LOAD_STATUS.UnableToLoad)
            {
                payload.Parameter = BUSY_ACTION.StopBusy;
            }
            else if (loadStatusCurrent == LOAD_STATUS.Unset && loadStatusNew != loadStatusCurrent)
            {
                payload.Parameter = BUSY_ACTION.StartBusy;
            }
            // A null Parameter means neither rule matched, and then no busy action is sent.
            if (payload.Parameter != null)
            {
                VMLocator.MainStatic.UIMessenger.Send(payload, "Set Busy Action");
            }
        }

        private void doUnmute()
        {
            ConfigManager.UnmuteAll();
        }

        private void doMute()
        {
            ConfigManager.MuteAll();
        }

        /// <summary>
        /// Converts the manager's boolean into the MUTE_STATE that the UI binds to: false gives
        /// Unmuted, true gives Muted.
        /// </summary>
        private void setMuteState(bool muted)
        {   
            if (!muted)
            {
                MuteState = MUTE_STATE.Unmuted;
            }
            else
            {
                MuteState = MUTE_STATE.Muted;
            }
        }

        /// <summary>
        /// The handler is detached from the previous host before the field is replaced. This stops
        /// IP errors from an old host reaching this view model and stops the handler being attached
        /// twice to the same host. A null host is allowed and is still passed to the hardware
        /// workspace.
        /// </summary>
        private void updateHost(Host host)
        {
            if (_host != null)
            {
                _host.OnHostIPError -= new Host.HostIPErrorHandler(host_OnHostIPError);
            }
            _host = host;
            if (_host != null)
            {
                _host.OnHostIPError += new Host.HostIPErrorHandler(host_OnHostIPError);
            }
            HardwareWorkspaceVM.SetNewHost(host);
        }

        /// <summary>
        /// Forwards each of the four known IP errors as a prompt whose token has the same name as
        /// the enum member, with the IP address as parameter. Any other value sends nothing.
        /// </summary>
        void host_OnHostIPError(HostIPError hostIPError, string ipAddress)
        {
            var payload = new MessagingPayload() { Parameter = ipAddress };
            switch (hostIPError)
            {
                case HostIPError.FailedToAddStaticIP:
                    VMLocator.MainStatic.PromptWinMessenger.Send(payload, "FailedToAddStaticIP");
                    break;
                case HostIPError.FailedToRemoveStaticIP:
                    VMLocator.MainStatic.PromptWinMessenger.Send(payload, "FailedToRemoveStaticIP");
                    break;
                case HostIPError.FailedToEnableDHCP:
                    VMLocator.MainStatic.PromptWinMessenger.Send(payload, "FailedToEnableDHCP");
                    break;
                case HostIPError.FailedToDisableDHCP:
                    VMLocator.MainStatic.PromptWinMessenger.Send(payload, "FailedToDisableDHCP");
                    break;
            }
        }

        /// <summary>
        /// Pairs the newly configured device with the manager's current Host and then resets the
        /// workspaces through the main view model.
        /// </summary>
        private void updateDevice(Model.Device device)
        {
            HardwareWorkspaceVM.SetNewHostDevice(device, ConfigManager.Host);
            VMLocator.MainStatic.ResetWorkspaces();
        }

        #region SetupCommands

        /// <summary>
        /// Reading each command property creates its command on demand. F12 mutes; Shift+F12 and
        /// F11 both unmute. Ctrl+F fits the workspace and Ctrl+Shift+F resets it, so only the
        /// modifiers tell them apart. Undo, Redo, Delete, SelectAll and PasteToPoint are not bound
        /// here.
        /// </summary>
        public void SetupCommands(InputBindingCollection keysToCommandsList)
        {
            keysToCommandsList.Add(new KeyBinding(Mute, Key.F12, ModifierKeys.None));
            keysToCommandsList.Add(new KeyBinding(Unmute, Key.F12, ModifierKeys.Shift));
            keysToCommandsList.Add(new KeyBinding(Unmute, Key.F11, ModifierKeys.None));
            keysToCommandsList.Add(new KeyBinding(Cut, Key.X, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(Copy, Key.C, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(Paste, Key.V, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(FitWorkspace, Key.F, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ResetWorkspace, Key.F, ModifierKeys.Control | ModifierKeys.Shift));
            keysToCommandsList.Add(new KeyBinding(Notes, Key.J, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ConfigSettings, Key.E, ModifierKeys.Control));
            // These commands belong to the child workspaces, so SetupCommands must run after the
            // constructor has created them.
            keysToCommandsList.Add(new KeyBinding(HardwareWorkspaceVM.GenerateLabels, Key.K, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ProcessingWorkspaceVM.ShowAllPresetsWindow, Key.D, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ProcessingWorkspaceVM.ShowAllLinksWindow, Key.L, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ProcessingWorkspaceVM.ShowPagingManagerWindow, Key.Q, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ProcessingWorkspaceVM.ShowResourcesWindow, Key.R, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ProcessingWorkspaceVM.ShowMetersWindow, Key.M, ModifierKeys.Control));
            keysToCommandsList.Add(new KeyBinding(ProcessingWorkspaceVM.SaveBaseline, Key.I, ModifierKeys.Control));
        }

        #endregion SetupCommands

        #region Command Properties

        private RelayCommand _muteCommand;
        public ICommand Unmute
        {
            get
            {
                if (_unmuteCommand == null)
                    _unmuteCommand = new RelayCommand(doUnmute);
                return _unmuteCommand;
            }
        }
        private RelayCommand _unmuteCommand;

        public ICommand Undo
        {
            get
            {
                if (_undoCommand == null)
                    _undoCommand = new RelayCommand(doUndo, canUndo);
                return _undoCommand;
            }
        }
        private RelayCommand _undoCommand;

        public ICommand Redo
        {
            get
            {
                if (_redoCommand == null)
                    _redoCommand = new RelayCommand(doRedo, canRedo);
                return _redoCommand;
            }
        }
        private RelayCommand _redoCommand;

        public ICommand Cut
        {
            get {
                if (_cutCommand == null)
                    _cutCommand = new RelayCommand(doCut, canCut);
                return _cutCommand;
            }
        }
        private RelayCommand _cutCommand;

        public ICommand Copy
        {
            get {
                if (_copyCommand == null)
                    _copyCommand = new RelayCommand(doCopy, canCopy);
                return _copyCommand;
            }
        }
        private RelayCommand _copyCommand;

        public ICommand Paste
        {
            get {
                if (_pasteCommand == null)
                    _pasteCommand = new RelayCommand(doPaste, canPaste);
                return _pasteCommand;
            }
        }
        private RelayCommand _pasteCommand;

        public ICommand PasteToPoint
        {
            get
            {
                // Uses the generic RelayCommand because the paste location arrives as the command
                // parameter.
                if (_pasteToPointCommand == null)
                    _pasteToPointCommand = new RelayCommand<Object>(doPasteToPoint, canPasteToPoint);
                return _pasteToPointCommand;
            }
        }
        private RelayCommand<object> _pasteToPointCommand;

        public ICommand Delete
        {
            get {
                if (_deleteCommand == null)
                    _deleteCommand = new RelayCommand(doDelete, canDelete);
                return _deleteCommand;
            }
        }
        private RelayCommand _deleteCommand;

        public ICommand FitWorkspace
        {
            get {
                if (_fitWorkspace == null)
                    _fitWorkspace = new RelayCommand(doFitWorkspace);
                return _fitWorkspace;
            }
        }
        private RelayCommand _fitWorkspace;

        public ICommand ResetWorkspace
        {
            get {
                if (_resetWorkspace == null)
                    _resetWorkspace = new RelayCommand(doResetWorkspace);
                return _resetWorkspace;
            }
        }
        private RelayCommand _resetWorkspace;

        public ICommand SelectAll
        {
            get {
                if (_selectAllCommand == null)
                    _selectAllCommand = new RelayCommand(doSelectAll);
                return _selectAllCommand;
            }
        }
        private RelayCommand _selectAllCommand;

        public ICommand Notes
        {
            get {
                if (_notesCommand == null)
                    _notesCommand = new RelayCommand(doNotes);
                return _notesCommand;
            }
        }
        private RelayCommand _notesCommand;

        public ICommand ConfigSettings
        {
            get {
                if (_configSettingsCommand == null)
                    _configSettingsCommand = new RelayCommand(doConfigSettings);
                return _configSettingsCommand;
            }
        }
        private RelayCommand _configSettingsCommand;

        #endregion Command Properties

        #region doFunction

        private void doUndo()
        {
            // Not supported
        }

        /// <summary>
        /// Reads the mirrored manager flag; the IsUndoEnabled setter invalidates requery so this is
        /// evaluated again.
        /// </summary>
        private bool canUndo()
        {
            return IsUndoEnabled;
        }
        private void doRedo()
        {
            // Not supported
        }

        private bool canRedo()
        {
            return IsRedoEnabled;
        }

        /// <summary>
        /// Cut only applies to the processing workspace; in the hardware workspace it returns
        /// without action, matching canCut returning false there.
        /// </summary>
        private void doCut()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                return;
            }

            ProcessingWorkspaceVM.Cut();
        }

        private bool canCut()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                return false;
            }

            return ProcessingWorkspaceVM.IsCutEnabled;
        }

        /// <summary>
        /// Copy goes to whichever workspace is active, and canCopy asks that same workspace.
        /// </summary>
        private void doCopy()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                HardwareWorkspaceVM.Copy();
            }
            else
            {
                ProcessingWorkspaceVM.Copy(false);
            }
        }

        private bool canCopy()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                return HardwareWorkspaceVM.IsCopyEnabled;
            }
            else
            {
                return ProcessingWorkspaceVM.IsCopyEnabled;
            }
        }

        private void doPaste()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                HardwareWorkspaceVM.Paste();
            }
            else
            {
                ProcessingWorkspaceVM.Paste();
            }
        }

        private bool canPaste()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                return HardwareWorkspaceVM.IsPasteEnabled;
            }
            else
            {
                return ProcessingWorkspaceVM.IsPasteEnabled;
            }
        }

        /// <summary>
        /// Acts only in the processing workspace and only with a non-null parameter. The parameter
        /// must be a boxed Point, because the unboxing cast throws for any other type.
        /// </summary>
        private void doPasteToPoint(object obj)
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Processing)
            {
                if (obj != null)
                {
                    System.Windows.Point pasteLocation = (Point)obj;
                    ProcessingWorkspaceVM.PasteToPoint(pasteLocation);
                }
            }
        }

        /// <summary>
        /// The parameter is ignored; availability is the same as the plain Paste command.
        /// </summary>
        private bool canPasteToPoint(object obj)
        {
            return canPaste();
        }

        /// <summary>
        /// In the processing workspace deletion goes through RemoveSelectedProcessingItems, so the
        /// bus-removal rule and the closing of property windows apply to Delete.
        /// </summary>
        private void doDelete()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                HardwareWorkspaceVM.RemoveSelectedDevice();
            }
            else
            {
                RemoveSelectedProcessingItems();
            }
        }

        private bool canDelete()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                return HardwareWorkspaceVM.IsDeleteEnabled;
            }
            else
            {
                return ProcessingWorkspaceVM.IsDeleteEnabled;
            }
        }

        /// <summary>
        /// Any workspace value other than Processing is handled as the hardware workspace.
        /// </summary>
        private void doFitWorkspace()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Processing)
            {
                ProcessingWorkspaceVM.NavigationManagerVM.FitWorkspace();
            }
            else //Hardware
            {
                HardwareWorkspaceVM.NavigationManagerVM.FitWorkspace();
            }
        }

        private void doResetWorkspace()
        {
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Processing)
            {
                ProcessingWorkspaceVM.NavigationManagerVM.ResetWorkspace();
            }
            else //Hardware
            {
                HardwareWorkspaceVM.NavigationManagerVM.ResetWorkspace();
            }
        }

        private void doSelectAll()
        {
            // Processing only need to select all processing blocks
            if (VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Processing)
                ProcessingWorkspaceVM.SelectAllItems();
        }

        /// <summary>
        /// The notes view model is sent as DataContext rather than Parameter, so the window that
        /// opens binds to the shared lazily created instance.
        /// </summary>
        private void doNotes()
        {
            var payload = new MessagingPayload()
            {
                DataContext = NotesWindowVM
            };
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Notes Window");
        }

        private void doConfigSettings()
        {
            var payload = new MessagingPayload()
            {
                DataContext = ConfigSettingsWindowVM
            };
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Config Settings Window");
        }

        #endregion doFunction

        #region public properties

        private bool _isUndoEnabled;
        public bool IsUndoEnabled
        {
            get
            {
                return _isUndoEnabled;
            }
            // There is no equality check, so every assignment raises the change. The requery call
            // makes WPF re-evaluate CanExecute, so the Undo command picks up canUndo's new answer;
            // it is routed through WPFThreadingHelper.InvokeIfRequired.
            set
            {
                _isUndoEnabled = value;

                RaisePropertyChanged(() => IsUndoEnabled);

                WPFThreadingHelper.InvokeIfRequired(() => {
                CommandManager.InvalidateRequerySuggested();
            });
            }
        }

        private bool _isRedoEnabled;
        public bool IsRedoEnabled
        {
            get
            {
                return _isRedoEnabled;
            }
            // Same pattern as IsUndoEnabled, keeping the Redo command's enabled state in step with
            // the manager.
            set
            {
                _isRedoEnabled = value;

                RaisePropertyChanged(() => IsRedoEnabled);

                WPFThreadingHelper.InvokeIfRequired(() => {
                    CommandManager.InvalidateRequerySuggested();
            });
            }
        }

        private bool _isDirty;
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            // Mirrors the manager's dirty flag for binding and raises the change even when the
            // value is the same.
            set
            {
                _isDirty = value;

                RaisePropertyChanged(() => IsDirty);
            }
        }

        /// <summary>
        /// Starts as Unmuted and changes only when the manager raises IsMuted.
        /// </summary>
        private MUTE_STATE _muteState = MUTE_STATE.Unmuted;
        public MUTE_STATE MuteState
        {
            get
            {
                return _muteState;
            }
            set
            {
                _muteState = value;
                RaisePropertyChanged(() => MuteState);
            }
        }

        /// <summary>
        /// Read through from ConfigManager on every access and never raised as changed, so
        /// LoadStatus reads the manager's current load type at the moment the status changes.
        /// </summary>
        public LOAD_TYPE LoadType
        {
            get
            {
                return ConfigManager.LoadType;
            }
        }

        private LOAD_STATUS _loadStatus;
        public LOAD_STATUS LoadStatus
        {
            get
            {
                return _loadStatus;
            }
            // Only a real change does anything. The busy cursor is updated first with the old and
            // new values, then the new value is stored and the messages are sent. For example,
            // when an Apply finishes and the status becomes Unset, the busy cursor stops, no load
            // status is shown, and property windows are told to reactivate meters.
            set
            {
                if (_loadStatus != value)
                {
                    updateBusyCursor(_loadStatus, value);
                    _loadStatus = value;
                    var payload = new MessagingPayload();

                    if (_loadStatus == LOAD_STATUS.UnableToLoad)
                    {
                        VMLocator.MainStatic.PromptWinMessenger.Send(payload, "ConfigLoadFailed");
                    }
                    else if (_loadStatus != LOAD_STATUS.Unset && LoadType != LOAD_TYPE.New && LoadType != LOAD_TYPE.Save)
                    {
                        VMLocator.MainStatic.UIMessenger.Send(payload, "Show Load Status");
                    }

                    if (_loadStatus == LOAD_STATUS.Unset && LoadType == LOAD_TYPE.Apply)
                    {
                        VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Reactivate Meters for all Property Windows");
                    }

                    RaisePropertyChanged(() => LoadStatus);
                }
            }
        }

        private int _numberOfInputEXPs;
        public int NumberOfInputEXPs
        {
            get
            {
                return _numberOfInputEXPs;
            }
            // CanAddInputEXPs is derived from this count, so its change is raised here as well.
            set
            {
                _numberOfInputEXPs = value;
                RaisePropertyChanged(() => NumberOfInputEXPs);
                RaisePropertyChanged(() => CanAddInputEXPs);
            }
        }

        /// <summary>
        /// True while fewer than four input EXPs exist: a count of 3 gives true, and 4 or more
        /// gives false.
        /// </summary>
        public bool CanAddInputEXPs
        {
            get
            {
                return _numberOfInputEXPs < 4;
            }
        }

        #endregion
    }
}
