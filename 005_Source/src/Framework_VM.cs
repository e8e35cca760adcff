/*
 * Serves as the main window's view model for a WPF app built on MvvmLight: it owns one
 * ConfigManager model, watches its Filename, ConfigFileState and ConnectionState, and turns them
 * into bindable names and enable flags. Menu items and hot keys run RelayCommands that mostly send
 * a MessagingPayload, with a token, through one of five messengers so the view can show a window
 * or prompt. The user's answer comes back through the payload's Callback. The file flows (open,
 * load, save, save as) check the path, call the model, handle a too-low version with a backup
 * prompt, and report failures the same way. The field _lastConfigFileStatus ties these flows
 * together: it decides whether ProcessCommandLine acts, whether workspaces reset, and whether an
 * open is announced. The constructor must finish before
 * InitializeEdgeDragVMsWithProcessingWorkspaceControl is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

using Elsalix.BridaNix.Prompts;
using Elsalix.BridaNix.Utilities;

using Elsalix.Rooster.Model;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property.Framework;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// Derives from MvvmLight's ViewModelBase, so each RaisePropertyChanged call in the setters
    /// below notifies the view's bindings. Configuration_VM and every EdgeDrag_VM receive this
    /// instance in their constructors. Several code paths also reach a view model through
    /// VMLocator.MainStatic to use its PromptWinMessenger.
    /// </summary>
    public class Framework_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Declarations
        /* Delegates */
        public delegate void ConfigChangedHandler(ConfigFileStatus newStatus);

        /* Events */
        public event ConfigChangedHandler OnConfigClosed;
        /// <summary>
        /// OnConfigOpened is raised only from configOpened, and OnConfigClosed only from
        /// configClosed, each with the ConfigFileStatus that caused it. Both are null-checked
        /// before they are raised, so having no subscribers is fine.
        /// </summary>
        public event ConfigChangedHandler OnConfigOpened;

        #endregion

        #region Member Variables
        /* Private */
        private PropertyObserver<Host> _hostObserver;

        /// <summary>
        /// The DeviceConnectState setter writes _isHostConnected, _isDisconnectEnabled and
        /// _isLoadEnabled together, so after any set all three equal "state is Connected".
        /// _isApplyEnabled follows the negation of DSPManager.ResourcesExceeded.
        /// </summary>
        private bool _isHostConnected;
        private bool _isDisconnectEnabled;
        private bool _isApplyEnabled;
        private bool _isSaveEnabled;
        private bool _isLoadEnabled;
        /// <summary>
        /// Never keeps the value it was last given: the setter stores the value, notifies, then
        /// stores the negation and notifies again.
        /// </summary>
        private bool _isSaveBaselineSuccessful;

        /* Private - Device-related  */
        private string _activeConfigName;
        /// <summary>
        /// Holds the connected Host's Name, kept current by _hostObserver while connected, and
        /// cleared to an empty string on DisconnectPressed.
        /// </summary>
        private string _activeHostName;

        /* Private - UI-related  */
        private bool _showRoosterMenu;
        private ACTIVE_WORKSPACE _activeWorkspace;
        private bool _isDragInProgress;
        /// <summary>
        /// Number of open preset-building Property windows. It changes only through
        /// IncrementOpenPresetWindowCount and DecrementOpenPresetWindowCount, and
        /// IsPresetBuildingEnabled is computed from it.
        /// </summary>
        private int _openPresetWindowCount;

        /* Private - State */
        private CONNECT_STATE _deviceConnectState;
        /// <summary>
        /// Last ConfigFileStatus passed to updateFileState, or reset to None on DisconnectPressed.
        /// ProcessCommandLine, configOpened, updateFileState and updateDeviceState read it before
        /// it is overwritten, so it means "the previous state" while a transition is being handled.
        /// </summary>
        private ConfigFileStatus _lastConfigFileStatus;
        /// <summary>
        /// Written at the end of each updateDeviceState call with the status just handled.
        /// </summary>
        private ConnectionStatus _lastConnectionStatus;

        /* Commands */
        /* Commands - File */
        private RelayCommand _connectCommand;
        /// <summary>
        /// Every command field starts null and is created on the first read of its ICommand
        /// property through the ?? pattern, then reused. setupCommands reads most of these
        /// properties, so those commands exist once construction ends.
        /// </summary>
        private RelayCommand _disconnectCommand;
        private RelayCommand _applyCommand;
        private RelayCommand _loadCommand;
        private RelayCommand<MRUItem> _loadConfigCommand;
        private RelayCommand _newCommand;
        private RelayCommand _openCommand;
        private RelayCommand<MRUItem> _openConfigCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _saveAsCommand;

        /* Commands - View */
        private RelayCommand _activateHardwareWorkspaceCommand;
        private RelayCommand _activateProcessingWorkspaceCommand;
        private RelayCommand _showHiddenHardwareWindowsCommand;
        private RelayCommand _showHiddenProcessingWindowsCommand;
        private RelayCommand _hideAllHardwareWindowsCommand;        
        private RelayCommand _hideAllProcessingWindowsCommand;        
        private RelayCommand _hideAllWindowsCommand;        
        private RelayCommand _closeAllWindowsCommand;

        /* Commands - Tools */
        private RelayCommand _appSettingsCommand;

        /* Commands - Help */
        private RelayCommand _helpCommand;
        private RelayCommand<int> _helpTopicCommand;
        private RelayCommand _helpTechSupportCommand;
        private RelayCommand _helpSendMailCommand;
        private RelayCommand _helpCheckForUpdatesCommand;
        private RelayCommand _installSoftwareFromWeb;
        private RelayCommand _helpWebsiteCommand;
        private RelayCommand _helpGettingStartedVideoCommand;
        private RelayCommand _helpAboutCommand;

        /* Commands - Exit */
        private RelayCommand _exitCommand;

        /* Commands - NYI */
        private RelayCommand<string> _showNYICommand;

        /* Member Observable Objects */
        private readonly PropertyObserver<ConfigManager> _observerConfigManager;
        /// <summary>
        /// Held in a field so the observer stays reachable for the life of this view model. It maps
        /// DspManager.ResourcesExceeded onto IsApplyEnabled.
        /// </summary>
        private PropertyObserver<DSPManager> _observerDSPManager;

        /* Member Objects */
        /* Member Objects - Model */
        private readonly ConfigManager _configManager;
 
        /// <summary>
        /// Full path last reported by the model's Filename property, or the generated unique name
        /// on AppOpen. It starts as an empty string and is offered as the starting name in the Save
        /// As dialog.
        /// </summary>
        private string _openFileNameAndPath;

        #region Sub ViewModels (Non-Operation Windows)
        /* Need dedicated instances of Sub ViewModels to support Child Windows. */
        private AppSettingsWindow_VM _appSettingsWindowVM;
        /// <summary>
        /// Each sub view model is created once in the constructor and reused, so every window shown
        /// for it through a messenger gets the same data context and keeps its state between
        /// showings.
        /// </summary>
        private Configuration_VM _configVM;
        private ConnectWindow_VM _connectWindowVM;
        private AboutWindow_VM _aboutWindowVM;
        private HelpWindow_VM _helpWindowVM;
        #endregion

        #region Edge Drag ViewModels
        /// <summary>
        /// One view model per window edge and corner. The constructor gives the four sides one move
        /// direction and the four corners both directions. Each gets its workspace element only
        /// through InitializeEdgeDragVMsWithProcessingWorkspaceControl.
        /// </summary>
        private EdgeDrag_VM _edgeDragNorthVM;
        private EdgeDrag_VM _edgeDragSouthVM;
        private EdgeDrag_VM _edgeDragEastVM;
        private EdgeDrag_VM _edgeDragWestVM;
        private EdgeDrag_VM _edgeDragNorthEastVM;
        private EdgeDrag_VM _edgeDragSouthEastVM;
        private EdgeDrag_VM _edgeDragSouthWestVM;
        private EdgeDrag_VM _edgeDragNorthWestVM;
        #endregion

        #region Inter-ViewModel Messengers

        /// <summary>
        ///     (UI) Messenger for parent-child ViewModel UI-related messages.
        /// </summary>
        private readonly UIMessenger _uiMessenger;

        /// <summary>
        ///     (Operation) Messenger for opening/closing the ConectWindow from 
        ///     Framework Command.
        /// </summary>
        private readonly OperationWinMessenger _operationWinMessenger;

        /// <summary>
        ///     (Property) Messenger for opening/closing Child Windows from 
        ///     Command Buttons on the ConfigurationWindow.
        /// </summary>
        private readonly PropertyWinMessenger _propertyWinMessenger;

        /// <summary>
        ///     (Common) Messenger for opening/closing Child Windows from 
        ///     Framework Command.
        /// </summary>
        private readonly CommonWinMessenger _commonWinMessenger;

        /// <summary>
        ///     (Prompt) Messenger for monitoring for invalid conditions and
        ///     displaying Child Windows as needed. Used for User notifications.
        /// </summary>
        private readonly PromptWinMessenger _promptWinMessenger;

        #endregion

        #region Other Member Objects

        /// <summary>
        ///     Manages MeterVM's across all Processing Workspace Overlays and Devices.
        /// </summary>
        private readonly MeterVMManager _meterVmManager;

        #endregion
        #endregion

        #region APIs
        /// <summary>
        /// Wraps operationID as the payload Parameter and sends it on this instance's
        /// PromptWinMessenger with the "Operation NYI" token. The ShowNYIDialog command reaches
        /// this method through doShowNYI.
        /// </summary>
        public void ShowNYI(string operationID)
        {
            MessagingPayload payload = new MessagingPayload {
                Parameter = operationID
            };

            PromptWinMessenger.Send(payload, "Operation NYI");
        }

        /// <summary>
        /// Same payload shape as ShowNYI; only the "Operation NFI" token differs, so the receiver
        /// decides which prompt appears.
        /// </summary>
        public void ShowNFI(string operationID)
        {
            MessagingPayload payload = new MessagingPayload {
                Parameter = operationID
            };

            PromptWinMessenger.Send(payload, "Operation NFI");
        }

        /// <summary>
        /// Acts only when the last file state is Loaded, AppOpen or None. In any other state, such
        /// as Loading, Idle or AppClosed, the call does nothing, not even New. commandLine must not
        /// be null, because its Length is read.
        /// </summary>
        public void ProcessCommandLine(string[] commandLine)
        {
            if (_lastConfigFileStatus == ConfigFileStatus.Loaded ||
                _lastConfigFileStatus == ConfigFileStatus.AppOpen ||
                _lastConfigFileStatus == ConfigFileStatus.None)
            {
                bool processed = false;

                /* User provided a '.cfg' file on the command line. */
                if (commandLine.Length == 2 && commandLine[1] != null)
                {
                    // The array must have exactly two elements: element 0 is ignored and element 1
                    // is taken as the file. For example, {"app.exe", "a.cfg"} tries a.cfg. With
                    // one element, or three or more, nothing is opened and New runs instead.
                    var filename = commandLine[1];

                    if (!string.IsNullOrEmpty(filename))
                    {
                        // The && makes PromptToSave run first. If it returns false, openConfigFile
                        // is never called, processed stays false, and New.Execute runs below.
                        // doNew then calls PromptToSave a second time.
                        if (PromptToSave() && openConfigFile(filename))
                        {
                            processed = true;

                            // The path is added to the recent list only after openConfigFile
                            // reports success, so a bad argument never enters the MRU list.
                            RecentConfigs.AddMRUItem(new MRUItem(filename));
                        }
                    }
                }

                /* App started from Start Menu, or '.cfg' file was invalid, didn't 
                 * exist, wasn't supplied by User, or couldn't be opened. */
                if (!processed)
                {
                    // Runs the same code path as the New menu item and Ctrl+N: it asks to save,
                    // then creates a fresh HAL1 configuration.
                    New.Execute(null);
                }
            }
        }      

        /// <summary>
        /// Must be called after construction, because the eight EdgeDrag_VM instances are created
        /// at the end of the constructor. Calling it earlier would dereference null fields. All
        /// eight receive the same element.
        /// </summary>
        public void InitializeEdgeDragVMsWithProcessingWorkspaceControl(UIElement uiElement)
        {
            _edgeDragNorthVM.SetWorkspaceUIElement(uiElement);
            _edgeDragSouthVM.SetWorkspaceUIElement(uiElement);
            _edgeDragEastVM.SetWorkspaceUIElement(uiElement);
            _edgeDragWestVM.SetWorkspaceUIElement(uiElement);
            _edgeDragNorthEastVM.SetWorkspaceUIElement(uiElement); 
            _edgeDragSouthEastVM.SetWorkspaceUIElement(uiElement);
            _edgeDragSouthWestVM.SetWorkspaceUIElement(uiElement);
            _edgeDragNorthWestVM.SetWorkspaceUIElement(uiElement);
        }

        /// <summary>
        /// Returns whether the caller may go on with an operation that replaces the current
        /// configuration. When the PromptForBackups user preference is off, it returns true without
        /// asking anything.
        /// </summary>
        public bool PromptToSave()
        {
            bool passed = true;

            if (VMLocator.UserPrefsStatic.PromptForBackups)
            {
                // True only for a configuration that lives purely in memory: no device connected,
                // no file name and no edits. For example, a fresh unnamed and unedited
                // configuration with no device gives true, and no prompt is shown. The same
                // configuration while connected gives false, and it is prompted because it has no
                // name.
                bool configOnlyMemory = (DeviceConnectState != CONNECT_STATE.Connected) &&
                                        (String.IsNullOrEmpty(_configManager.Filename)) &&
                                        !ConfigurationVM.IsDirty;

                if (!configOnlyMemory)
                {
                    if (ConfigurationVM.IsDirty || String.IsNullOrEmpty(_configManager.Filename))
                    {
                        MessagingPayload payload = new MessagingPayload();

                        // Tells the prompt whether the configuration already has a file name
                        // (true) or has never been saved (false).
                        payload.Parameter = !String.IsNullOrEmpty(_configManager.Filename);
                        // PR_YES makes passed equal to the result of saveConfigFile, which falls
                        // through to Save As when there is no file name. PR_NO sets passed to
                        // false. Any other result, such as PR_CANCEL, leaves passed at its initial
                        // true.
                        payload.Callback = obj => {
                            PROMPT_RESULT result = (PROMPT_RESULT)obj;

                            if (result == PROMPT_RESULT.PR_YES)
                            {
                                passed = saveConfigFile();
                            }
                            else if (result == PROMPT_RESULT.PR_NO)
                            {
                                passed = false;
                            }
                        };

                        // Sent through VMLocator.MainStatic's messenger rather than this
                        // instance's field. The callback writes the captured local, so the value
                        // returned below carries the user's choice only if the callback runs
                        // before Send returns; otherwise it stays true.
                        VMLocator.MainStatic.PromptWinMessenger.Send(payload, "SaveBeforeOperation");
                    }
                }
            }

            return passed;
        }
        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// The order of steps matters. Messengers come first, then MeterVMManager, then logging,
        /// then the ConfigManager, then DspManager, the sub view models, the event handlers, the
        /// observers and the MRU list. setupCommands runs after the sub view models because it
        /// calls ConfigurationVM.SetupCommands, and the edge-drag view models are built last.
        /// </summary>
        public Framework_VM()
        {
            // Writes the field directly rather than the DeviceConnectState property, because that
            // setter dereferences ConfigurationVM, which is still null at this point.
            _deviceConnectState = CONNECT_STATE.Disconnected;

            // Starting from an empty string rather than null gives the Save As dialog a non-null
            // starting name before the model reports any Filename.
            _openFileNameAndPath = String.Empty;

            /* Setup Inter-ViewModel Messengers. */
            _uiMessenger = new UIMessenger();
            // The messengers are readonly and are created before anything else, because
            // MeterVMManager and the sub view models built below can reach them through this
            // instance.
            _operationWinMessenger = new OperationWinMessenger();
            _propertyWinMessenger = new PropertyWinMessenger();
            _commonWinMessenger = new CommonWinMessenger();
            _promptWinMessenger = new PromptWinMessenger();

            /* Create the Manager for all MeterVM's in all Overlays and Devices. Be careful
             * not to initialize this before the Messengers above exist. */
            _meterVmManager = new MeterVMManager();

            /* Setup RADAR. */
            GH.OopsCalled += GH_OopsCalled;

            /* Setup the Model's logging subsystem - use the App defaults. */
            try
            {
                // Logging is set up before the ConfigManager instance is created below. A failure
                // is reported with OOPS.Fatal through GH.Oops, and the constructor then carries
                // on.
                ConfigManager.InitializeLogging();
            }
            catch (Exception e)
            {
                GH.Oops("Model", "ConfigManager", "InitializeLogging", "",
                        e, OOPS.Fatal);
            }

            /* Initial UI state. */
            IsDisconnectEnabled = false;
            // Disconnect and Load stay disabled until updateDeviceState reports a connection. Save
            // starts enabled and is never changed elsewhere in this class. Each of these setters
            // also triggers a command requery.
            IsLoadEnabled = false;
            IsDragInProgress = false;
            IsSaveEnabled = true;

            /* Setup the ConfigManager. */
            _configManager = new ConfigManager();

            /* Setup DSPManager access in the VM. */
            DspManager = _configManager.DSPManager;


            /* Setup our sub ViewModels. NOTE: Only create the instances that aren't 
             * windows here. */
            _configVM = new Configuration_VM(this, _configManager);
            // ConnectWindow_VM receives the same ConfigManager instance as Configuration_VM, so
            // connect and apply actions act on the configuration being edited.
            _connectWindowVM = new ConnectWindow_VM(_configManager);
            _appSettingsWindowVM = new AppSettingsWindow_VM();
            _aboutWindowVM = new AboutWindow_VM();
            _helpWindowVM = new HelpWindow_VM();

            /* Watch for disconnect cause from Model. */
            _configManager.OnException += configManager_OnException;
            // Exceptions and disconnect causes arrive as events. Filename, ConfigFileState and
            // ConnectionState changes arrive through the PropertyObserver registered next, which
            // routes them to updateFilename, updateFileState and updateDeviceState.
            _configManager.OnDisconnect += configManager_OnDisconnect;

            /* Start observing the Model for changes to Properties in the List of
            * Notifiable Properties. */
            _observerConfigManager = new PropertyObserver<ConfigManager>(_configManager)
                .RegisterHandler(n => n.Filename, n => updateFilename(n.Filename))
                .RegisterHandler(n => n.ConfigFileState, n => updateFileState(n.ConfigFileState))
                .RegisterHandler(n => n.ConnectionState, n => updateDeviceState(n.ConnectionState));

            /* Initialize IsApplyEnabled to its current state instead 
             * of passively waiting for changes to DSPRsrcExceeded. */
            IsApplyEnabled = !DspManager.ResourcesExceeded;

            /* Observe the DSPManager within the ConfigManager for changes in Resource Usage. */
            _observerDSPManager = new PropertyObserver<DSPManager>(DspManager)
                .RegisterHandler(n => n.ResourcesExceeded, n => IsApplyEnabled = !n.ResourcesExceeded);
            
            /* Setup RecentConfigs. */
            RecentConfigs = new MRUManager(VMLocator.UserPrefsStatic.RecentConfigs);
          
            /* Initializes Workspace, View Mode and Window Visibility States. */
            ActiveWorkspace = ACTIVE_WORKSPACE.Hardware;

            /* Instantiate the Main & Sub ViewModel Commands. */
            setupCommands();

            /* Setup Edge Drag ViewModels */
            _edgeDragNorthVM = new EdgeDrag_VM(this) { MoveDirection_Vert = MOVE_DIRECTION.NORTH };
            // Side handles set only one axis: North and South set MoveDirection_Vert, and East and
            // West set MoveDirection_Horz.
            _edgeDragSouthVM = new EdgeDrag_VM(this) { MoveDirection_Vert = MOVE_DIRECTION.SOUTH };
            _edgeDragEastVM = new EdgeDrag_VM(this) { MoveDirection_Horz = MOVE_DIRECTION.EAST };
            _edgeDragWestVM = new EdgeDrag_VM(this) { MoveDirection_Horz = MOVE_DIRECTION.WEST };

            // Corner handles set both axes, so dragging a corner moves along both directions at
            // once.
            _edgeDragNorthEastVM = new EdgeDrag_VM(this) { 
                        MoveDirection_Horz = MOVE_DIRECTION.EAST, 
                        MoveDirection_Vert = MOVE_DIRECTION.NORTH
            };
            
            _edgeDragSouthEastVM = new EdgeDrag_VM(this) { 
                        MoveDirection_Horz = MOVE_DIRECTION.EAST, 
                        MoveDirection_Vert = MOVE_DIRECTION.SOUTH
            };

            _edgeDragSouthWestVM = new EdgeDrag_VM(this) { 
                        MoveDirection_Horz = MOVE_DIRECTION.WEST, 
                        MoveDirection_Vert = MOVE_DIRECTION.SOUTH
            };

            _edgeDragNorthWestVM = new EdgeDrag_VM(this) { 
                        MoveDirection_Horz = MOVE_DIRECTION.WEST, 
                        MoveDirection_Vert = MOVE_DIRECTION.NORTH
            };
        }

        /// <summary>
        /// Subscribed to GH.OopsCalled in the constructor. It acts only when every bit of
        /// OOPS.Desperation is set in oops, because (oops &amp; Desperation) must equal
        /// Desperation. Any other value is ignored here.
        /// </summary>
        private void GH_OopsCalled(OOPS oops)
        {
            /* Don't know exactly where the exception was thrown away from here.
             * Best we can do is perform a default 'Open File' operation here to
             * get back into a known state. */
            if ((oops & OOPS.Desperation) == OOPS.Desperation)
            {
                // If PromptToSave returns false, no new configuration is created and the app stays
                // in its current state. Any exception thrown by PromptToSave or New inside this
                // try shuts the application down.
                try
                {
                    if (PromptToSave())
                    {
                        // Makes the same call as doNew: the model id for DEVICE_MODEL.HAL1 is
                        // passed to ConfigManager.New to start a fresh configuration.
                        _configManager.New(
                            Model_IDConverters.GetModelIdFromModel(DEVICE_MODEL.HAL1));
                    }
                }
                catch (Exception) {
                    /* If we're in Oops mode and then crash here, we can't do 
                     * anything else but shutdown the app. */
                    System.Windows.Application.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Assigned once in the constructor from _configManager.DSPManager, before the DSPManager
        /// observer and the first IsApplyEnabled value are set up, since both read it.
        /// </summary>
        public DSPManager DspManager { get; private set; }

        /// <summary>
        /// Handles exceptions raised by the model as an event rather than thrown to a caller. Only
        /// DSPCompileCFGFailed leads to shutdown; every other cause is passed to GH.Oops with
        /// OOPS.Default.
        /// </summary>
        private void configManager_OnException(ElsalixException exception)
        {
            if (exception.cause == ElsalixException.Cause.DSPCompileCFGFailed)
            {
                /* We're gonna crash now - we have no other choice. */
                MessagingPayload payload = null;

                // The receiver gets a null payload, so the "CompileError" prompt has no data from
                // here to show.
                VMLocator.MainStatic.PromptWinMessenger.Send(payload, "CompileError");

                // The order is: notify the user, dispose the model, clean up the connect window's
                // view model, then call Application.Shutdown.
                _configManager.Dispose();
                _connectWindowVM.Cleanup();

                System.Windows.Application.Current.Shutdown();
            }
            else /* If it isn't a compile error (above), we don't know what else to do here. */
            {
                // Any other cause, DSPInitFailed for example, is passed to GH.Oops with
                // OOPS.Default and does not end the app from here.
                GH.Oops("ViewModel", "Framework_VM", "configManager_OnException", 
                        "ConfigManager threw an unexpected exception", exception, OOPS.Default);
            }
        }

        /// <summary>
        /// Only RestartingForProc and ConnectionLost show a prompt. Every other cause, including
        /// UserRequested from doDisconnect, does nothing here. The enable flags change only through
        /// the ConnectionState observer and updateDeviceState.
        /// </summary>
        private void configManager_OnDisconnect(DisconnectCause cause)
        {
            if (cause == DisconnectCause.RestartingForProc)
            {
                /* Just inform the User that the App is about to reconnect to the device 
                 * and compile the configuration file. */
                MessagingPayload payload = null;

                // A null payload is sent; the token alone picks the reconnect-and-recompile
                // notice.
                VMLocator.MainStatic.PromptWinMessenger.Send(payload, "DisconnectForRecompile");
            }
            else if (cause == DisconnectCause.ConnectionLost)
            {
                MessagingPayload payload = null;

                // A null payload is sent; the token alone picks the lost-connection notice.
                VMLocator.MainStatic.PromptWinMessenger.Send(payload, "DisconnectOnConnectionLost");
            }
        }

        /// <summary>
        /// Disposes the ConfigManager when the view model is torn down. An exception from Dispose
        /// is passed to GH.Oops with OOPS.Quiet instead of leaving Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                _configManager.Dispose();
            }
            catch (Exception e)
            {
                GH.Oops("Model", "ConfigManager", "Dispose", "",
                        e, OOPS.Quiet);
            }
        }

        /// <summary>
        /// Switches the view back to the Hardware workspace, then resets the navigation state of
        /// both the Hardware and the Processing workspace.
        /// </summary>
        public void ResetWorkspaces()
        {
            ActiveWorkspace = ACTIVE_WORKSPACE.Hardware;

            _configVM.HardwareWorkspaceVM.NavigationManagerVM.ResetWorkspace();
            _configVM.ProcessingWorkspaceVM.NavigationManagerVM.ResetWorkspace();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created and filled by setupCommands, then handed to ConfigurationVM.SetupCommands to
        /// receive more bindings. It is null until setupCommands has run.
        /// </summary>
        public InputBindingCollection HotKeyCollection { get; private set; }

        #region Window ViewModel Properties

        /// <summary>
        /// Each getter returns the instance made in the constructor. The AppSettings and Help view
        /// models are also used directly as payload data contexts by doAppSettings and
        /// showHelpWindowTopic.
        /// </summary>
        public Configuration_VM ConfigurationVM { get { return _configVM; } }
        public ConnectWindow_VM ConnectWindowVM { get { return _connectWindowVM; } }
        public AboutWindow_VM AboutWindowVM { get { return _aboutWindowVM; } }
        public HelpWindow_VM HelpWindowVM { get { return _helpWindowVM; } }

        #endregion
                
        #region Edge Drag ViewModel Properties

        public EdgeDrag_VM EdgeDragNorthVM { get { return _edgeDragNorthVM; } }
        public EdgeDrag_VM EdgeDragSouthVM { get { return _edgeDragSouthVM; } }
        public EdgeDrag_VM EdgeDragEastVM { get { return _edgeDragEastVM; } }
        public EdgeDrag_VM EdgeDragWestVM { get { return _edgeDragWestVM; } }
        public EdgeDrag_VM EdgeDragNorthEastVM { get { return _edgeDragNorthEastVM; } }
        public EdgeDrag_VM EdgeDragSouthEastVM { get { return _edgeDragSouthEastVM; } }
        public EdgeDrag_VM EdgeDragSouthWestVM { get { return _edgeDragSouthWestVM; } }
        public EdgeDrag_VM EdgeDragNorthWestVM { get { return _edgeDragNorthWestVM; } }

        #endregion

        #region Messenger Properties
        
        /// <summary>
        /// Other view models send through these properties. PromptToSave and several error paths
        /// use VMLocator.MainStatic.PromptWinMessenger instead of this instance's own.
        /// </summary>
        public UIMessenger UIMessenger { get { return _uiMessenger; } }
        public OperationWinMessenger OperationWinMessenger { get { return _operationWinMessenger; } }
        public PropertyWinMessenger PropertyWinMessenger { get { return _propertyWinMessenger; } }
        public CommonWinMessenger CommonWinMessenger { get { return _commonWinMessenger; } }
        public PromptWinMessenger PromptWinMessenger { get { return _promptWinMessenger; } }

        #endregion

        #region Other Property API

        /// <summary>
        /// Read through from the ConfigManager on every access. doHelpSendMail and
        /// doHelpCheckForUpdates copy it into their payloads.
        /// </summary>
        public ElsalixVersion ApplicationVersion { get { return _configManager.ApplicationVersion; } }

        public MeterVMManager MeterVmManager { get { return _meterVmManager; } }

        #endregion

        #region File-related Properties

        /// <summary>
        /// Built in the constructor over the RecentConfigs list from user preferences. Entries are
        /// added after a successful open, load or save as, and removed after a failed open or load
        /// from the MRU list.
        /// </summary>
        public MRUManager RecentConfigs { get; private set; }

        #endregion

        #region Device-related Properties

        /// <summary>
        /// Unlike the enable flags below, this setter does not trigger a command requery, because
        /// no canExecute method here reads it.
        /// </summary>
        public bool IsHostConnected
        {
            get { return _isHostConnected; }
            set {
                _isHostConnected = value;
                RaisePropertyChanged("IsHostConnected");
            }
        }

        /// <summary>
        /// canDisconnect returns this value. CommandManager.InvalidateRequerySuggested makes WPF
        /// raise RequerySuggested, so command sources that listen to it check canDisconnect again
        /// and update their enabled state.
        /// </summary>
        public bool IsDisconnectEnabled
        {
            get { return _isDisconnectEnabled; }
            set {
                _isDisconnectEnabled = value;
                RaisePropertyChanged("IsDisconnectEnabled");

                /* PropertyObserver can synchronize us on PropertyChanged for VelveTiaSIL */
                WPFThreadingHelper.InvokeIfRequired(() => {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }
        
        /// <summary>
        /// False whenever DspManager.ResourcesExceeded is true, and canApply returns it, so Apply
        /// and F7 are blocked while resources are exceeded. The requery after each set refreshes
        /// the bound controls.
        /// </summary>
        public bool IsApplyEnabled
        {
            get { return _isApplyEnabled; }
            set {
                _isApplyEnabled = value;
                RaisePropertyChanged("IsApplyEnabled");

                /* PropertyObserver can synchronize us on PropertyChanged for VelveTiaSIL */
                WPFThreadingHelper.InvokeIfRequired(() => {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        /// <summary>
        /// canSave and canSaveAs both return this value. In this class it is set only once, to
        /// true, in the constructor.
        /// </summary>
        public bool IsSaveEnabled
        {
            get { return _isSaveEnabled; }
            set {
                _isSaveEnabled = value;
                RaisePropertyChanged("IsSaveEnabled");

                /* PropertyObserver can synchronize us on PropertyChanged for VelveTiaSIL */
                WPFThreadingHelper.InvokeIfRequired(() => {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        /// <summary>
        /// canLoad and canLoadConfig return this value. It follows the connection state, so Load
        /// (F8) and loading from the MRU list are only possible while a device is connected.
        /// </summary>
        public bool IsLoadEnabled
        {
            get { return _isLoadEnabled; }
            set {
                _isLoadEnabled = value;
                RaisePropertyChanged("IsLoadEnabled");

                /* PropertyObserver can synchronize us on PropertyChanged for VelveTiaSIL */
                WPFThreadingHelper.InvokeIfRequired(() => {
                    CommandManager.InvalidateRequerySuggested();
                });
            }
        }

        /// <summary>
        /// Each set produces two change notifications with opposite values, so the view sees a
        /// press and a release. For example, setting true notifies true, then false, and the getter
        /// afterwards returns false. Setting false notifies false, then true, and leaves true.
        /// </summary>
        public bool IsSaveBaselineSuccessful
        {
            get { return _isSaveBaselineSuccessful; }
            set {
                /* Simulate a change in Save Baseline state to support 
                 * the TAB button scenario (subsequent presses). 
                 * 
                 * Toggle the internal value to ensure that the End-User
                 * perceives the button state going from Pressed to UnPressed.
                 */
                _isSaveBaselineSuccessful = value;

                // The first notification carries the value that was just assigned.
                RaisePropertyChanged("IsSaveBaselineSuccessful");

                // The stored value is flipped before the second notification, so bound controls
                // always see the state change even when the same value is set twice in a row.
                _isSaveBaselineSuccessful = !value;

                // The second notification carries the negated value, which also stays as the
                // property's lasting state.
                RaisePropertyChanged("IsSaveBaselineSuccessful");
            }
        }

        /// <summary>
        /// Written by updateFilename, either with the file name part of the model's path or with
        /// the fallback built from resource strings.
        /// </summary>
        public string ActiveConfigName
        {
            get { return _activeConfigName; }
            set
            {
                _activeConfigName = value;
                RaisePropertyChanged("ActiveConfigName");
            }
        }

        /// <summary>
        /// Set from the Host's Name on connect and by _hostObserver when the name changes. Cleared
        /// to an empty string on DisconnectPressed.
        /// </summary>
        public string ActiveHostName
        {
            get { return _activeHostName; }
            set { 
                _activeHostName = value;
                RaisePropertyChanged("ActiveHostName");
            }
        }

        #endregion

        #region UI-related Properties

        /// <summary>
        /// doAppSettings, doHelp and doExit clear this menu flag before doing anything else, so the
        /// menu closes when one of those items is used.
        /// </summary>
        public bool ShowRoosterMenu 
        { 
            get { return _showRoosterMenu; }
            set
            {
                _showRoosterMenu = value;
                RaisePropertyChanged("ShowRoosterMenu");
            }
        }

        /// <summary>
        /// Set to Hardware in the constructor and in ResetWorkspaces. The two Activate commands,
        /// bound to F9 and F10, switch between Hardware and Processing.
        /// </summary>
        public ACTIVE_WORKSPACE ActiveWorkspace 
        {
            get { return _activeWorkspace; }
            set
            { 
                _activeWorkspace = value;
                RaisePropertyChanged("ActiveWorkspace");
            }
        }

        /// <summary>
        /// In this class only the constructor writes this property, setting it to false.
        /// </summary>
        public bool IsDragInProgress
        {
            get { return _isDragInProgress; }
            set {
                _isDragInProgress = value;
                RaisePropertyChanged("IsDragInProgress");
            }
        }

        /* NOTE: We use a counter to support multiple preset building 
         * Property windows. We don't want to disable Preset Building
         * menu items unless ALL of the Property windows are closed. */
        public void IncrementOpenPresetWindowCount()
        {
            // Each preset-building Property window should call this once when it opens and
            // DecrementOpenPresetWindowCount once when it closes. Each change raises
            // IsPresetBuildingEnabled so bindings re-read it.
            _openPresetWindowCount++;
            RaisePropertyChanged("IsPresetBuildingEnabled");
        }

        public void DecrementOpenPresetWindowCount()
        {
            // The counter is not clamped: extra decrements drive it below zero, and
            // IsPresetBuildingEnabled then reads false.
            _openPresetWindowCount--;
            RaisePropertyChanged("IsPresetBuildingEnabled");
        }

        /// <summary>
        /// True while at least one window is counted. For example, opening two windows and closing
        /// one leaves the count at 1, so the result is true. Closing the second leaves 0, so the
        /// result is false.
        /// </summary>
        public bool IsPresetBuildingEnabled
        {
            get { return (_openPresetWindowCount > 0); }
        }

  
        #endregion

        #region State Properties

        /// <summary>
        /// Setting any value updates four things: IsHostConnected, IsDisconnectEnabled,
        /// IsLoadEnabled and the HAL properties button. Connected turns all four on; any other
        /// state turns them off. This setter must not run before _configVM exists, because it
        /// dereferences ConfigurationVM.
        /// </summary>
        public CONNECT_STATE DeviceConnectState
        {
            get { return _deviceConnectState; }
            set
            {
                _deviceConnectState = value;
                RaisePropertyChanged("DeviceConnectState");

                // Reads the property right after the field was written, so all the flags come from
                // the value just set.
                IsHostConnected = (DeviceConnectState == CONNECT_STATE.Connected);
                IsDisconnectEnabled = (DeviceConnectState == CONNECT_STATE.Connected);
                IsLoadEnabled = (DeviceConnectState == CONNECT_STATE.Connected);

                /* Enable/Disable only Show HAL Properties button */
                ConfigurationVM.HardwareWorkspaceVM.IsShowHALPropertiesEnabled = 
                    (DeviceConnectState == CONNECT_STATE.Connected);
            }
        }

        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Resets the Processing workspace's navigation only when the previous file state was not
        /// Loading. The event is always raised.
        /// </summary>
        private void configOpened(ConfigFileStatus fileStatus)
        {
            /* Only reset workspaces when moving to a new file. */
            if (_lastConfigFileStatus != ConfigFileStatus.Loading)
            {
                /* Prevent IDIS MeterVM's from being instantiated and added to the
                 * MeterVMManager (a singleton's ObservableCollection) until the
                 * root Workspace View is Loading. This prevents MeterVM's that
                 * existed prior to a call to LoadIDISCommon (and its associated
                 * RefreshBinding calls) from being recreated by RefreshBinding.
                 * 
                 * New IDISLiveObject's are created during LoadIDISDevice (during 
                 * processing).  This flag (will) prevents, for a short time, the 
                 * MeterManager from creating the corresponding MeterVM which causes 
                 * it to display a Meter in the Overview before it becomes visible in 
                 * the overview.
                 */
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM.ResetWorkspace();
            }

            // Subscribers receive the status that caused the open: Loaded, AppOpen, or AppOpen
            // again when a device connects later.
            if (OnConfigOpened != null) { OnConfigOpened(fileStatus); }
        }

        /// <summary>
        /// Closes all Property windows before raising OnConfigClosed, so no window keeps showing
        /// properties of a configuration that is gone.
        /// </summary>
        private void configClosed(ConfigFileStatus fileStatus)
        {
            /* Inform Win that we're closing the Property Windows. (Incase they
             * were displaying Undefined Properties). */
            MessagingPayload payload = null;
            
            // The null payload is sent with the same token that doCloseAllWindows uses.
            PropertyWinMessenger.Send(payload, "Close All Property Windows");

            if (OnConfigClosed != null) { OnConfigClosed(fileStatus); }
        }

        /// <summary>
        /// Stores the path for the Save As dialog and derives the name shown in the title.
        /// </summary>
        private void updateFilename(string filename)
        {
            _openFileNameAndPath = filename;

            if (!String.IsNullOrEmpty(_openFileNameAndPath))
            {
                // Only the file name part is shown. For example, "dir\a.cfg" is displayed as
                // "a.cfg".
                ActiveConfigName = Path.GetFileName(_openFileNameAndPath);
            }
            else
            {
                // With no path, the shown name is the temporary-file seed resource string, then
                // "1.", then the config extension resource string.
                ActiveConfigName = SH.Get("String.App_TempFileSeed") + "1." + 
                                   SH.Get("String.App_ConfigExt");
            }
            
        }

        /// <summary>
        /// Maps model file states onto open and close events, then records the new state. States it
        /// does not list, such as Loading, are only recorded.
        /// </summary>
        private void updateFileState(ConfigFileStatus fileStatus)
        {
            if (fileStatus == ConfigFileStatus.Loaded)
            {
                // Loaded right after Loading does not fire configOpened. For example, the sequence
                // Loading then Loaded stays silent, while Idle then Loaded fires it.
                if (_lastConfigFileStatus != ConfigFileStatus.Loading)
                {
                    configOpened(fileStatus);
                }
            }
            else if (fileStatus == ConfigFileStatus.AppOpen)
            {
                // AppOpen replaces the shown name and stored path with a generated unique name
                // before the open is announced, so Save As offers that name.
                updateFilename(setupUniqueConfigFileName());
                configOpened(fileStatus);
            }
            else if (fileStatus == ConfigFileStatus.AppClosed ||
                     fileStatus == ConfigFileStatus.Idle)
            {
                // AppClosed and Idle both close all Property windows and raise OnConfigClosed.
                configClosed(fileStatus);
            }

            /* Update state. */
            _lastConfigFileStatus = fileStatus;
        }

        /// <summary>
        /// Only Connected and DisconnectPressed change the UI state. Other ConnectionStatus values
        /// are just recorded in _lastConnectionStatus.
        /// </summary>
        private void updateDeviceState(ConnectionStatus deviceStatus)
        {
            if (deviceStatus == ConnectionStatus.Connected)
            {
                DeviceConnectState = CONNECT_STATE.Connected;
                // Copies the Host name right away, then a new observer tracks later renames.
                ActiveHostName = _configManager.Host.Name;

                /* Follow Host Name changes. */
                _hostObserver = new PropertyObserver<Host>(_configManager.Host)
                    .RegisterHandler(n => n.Name, n => ActiveHostName = n.Name);

                /* We connected to the Device after the Configuration File was
                 * completed. Treat this like the User opened it via File > Open. */
                if (_lastConfigFileStatus == ConfigFileStatus.AppOpen)
                {
                    // If the configuration was created (AppOpen) before the device connected, the
                    // open is announced again now, with AppOpen passed to subscribers.
                    configOpened(_lastConfigFileStatus);
                }
            }
            else if (deviceStatus == ConnectionStatus.DisconnectPressed)
            {
                DeviceConnectState = CONNECT_STATE.Disconnected;

                /* Stop watching for Host Name changes. */
                if (_hostObserver != null) 
                { 
                    // Removes the Name handler and drops the reference, so later renames of the
                    // old Host no longer reach ActiveHostName.
                    _hostObserver.UnregisterHandler(n => n.Name);
                    _hostObserver = null;
                }

                ActiveHostName = String.Empty;

                // Resetting to None lets a later ProcessCommandLine call act, and makes the next
                // Loaded or AppOpen count as a new file.
                _lastConfigFileStatus = ConfigFileStatus.None;

            }

            /* Update state. */
            _lastConnectionStatus = deviceStatus;
        }
        #endregion

        #region Command Setup Methods
        /// <summary>
        /// Passes the last-used configuration directory and the two resource strings to
        /// PH.GetUniqueFileName and returns its result. updateFileState passes that result to
        /// updateFilename on AppOpen.
        /// </summary>
        private string setupUniqueConfigFileName()
        {
            return PH.GetUniqueFileName(VMLocator.UserPrefsStatic.LastConfigFileDirectory,
                                        SH.Get("String.App_TempFileSeed"),
                                        SH.Get("String.App_ConfigExt"));
        }

        /// <summary>
        /// Creates the key bindings. Reading each command property here also creates the command.
        /// ConfigurationVM must already exist, because its SetupCommands adds more bindings to the
        /// same collection.
        /// </summary>
        private void setupCommands()
        {
            /* Add key bindings to program mode and window visibility commands. */
            HotKeyCollection = new InputBindingCollection();

            HotKeyCollection.Add(new KeyBinding(New, Key.N, ModifierKeys.Control));
            HotKeyCollection.Add(new KeyBinding(Open, Key.O, ModifierKeys.Control));
            HotKeyCollection.Add(new KeyBinding(Save, Key.S, ModifierKeys.Control));
            HotKeyCollection.Add(new KeyBinding(SaveAs, Key.S, 
                                                ModifierKeys.Control | ModifierKeys.Shift));
            HotKeyCollection.Add(new KeyBinding(Connect, Key.F5, ModifierKeys.None));
            // Disconnect has two shortcuts, Shift+F5 and F6. Shift+F1 opens hidden hardware
            // windows while plain F1 opens Help. The two Hide-by-workspace commands have no key
            // binding here.
            HotKeyCollection.Add(new KeyBinding(Disconnect, Key.F5, ModifierKeys.Shift));
            HotKeyCollection.Add(new KeyBinding(Disconnect, Key.F6, ModifierKeys.None));
            HotKeyCollection.Add(new KeyBinding(Apply, Key.F7, ModifierKeys.None));
            HotKeyCollection.Add(new KeyBinding(Load, Key.F8, ModifierKeys.None));
            HotKeyCollection.Add(new KeyBinding(AppSettings, Key.G, ModifierKeys.Control));
            HotKeyCollection.Add(new KeyBinding(Help, Key.F1, ModifierKeys.None));
            HotKeyCollection.Add(new KeyBinding(ActivateHardwareWorkspace, Key.F9, 
                                                ModifierKeys.None));
            HotKeyCollection.Add(new KeyBinding(ActivateProcessingWorkspace, Key.F10, 
                                                ModifierKeys.None));
            HotKeyCollection.Add(new KeyBinding(ShowHiddenHardwareWindows, Key.F1, 
                                                ModifierKeys.Shift));
            HotKeyCollection.Add(new KeyBinding(ShowHiddenProcessingWindows, Key.F2, 
                                                ModifierKeys.Shift));
            HotKeyCollection.Add(new KeyBinding(HideAllWindows, Key.F3, ModifierKeys.Shift));
            HotKeyCollection.Add(new KeyBinding(CloseAllWindows, Key.F4, ModifierKeys.Shift));

            /* Add all CommandBinding Key Bindings */
            ConfigurationVM.SetupCommands(HotKeyCollection);
        }
        #endregion

        #region Command Implementations

        #region RelayCommand API

        /// <summary>
        /// Connect is created lazily and canConnect always returns true, so Connect is never
        /// disabled by the connection state.
        /// </summary>
        public ICommand Connect
        {
            get
            {
                return _connectCommand ??
                       (_connectCommand = new RelayCommand(doConnect, canConnect));
            }
        }

        /// <summary>
        /// Connect and Apply both show the same ConnectWindow_VM. Only the message token differs,
        /// and the window uses it to pick which button it shows.
        /// </summary>
        private void doConnect()
        {
            /* Invoke ConnectWindow with Connect Button (only). */
            MessagingPayload payload = new MessagingPayload {
                DataContext = ConnectWindowVM
            };

            OperationWinMessenger.Send(payload, "Connect Window");
        }

        /// <summary>
        /// Always true, so the Connect command is enabled in every state.
        /// </summary>
        private bool canConnect()
        {
            return true;
        }

        public ICommand Disconnect
        {
            get
            {
                return _disconnectCommand ??
                       (_disconnectCommand = new RelayCommand(doDisconnect, canDisconnect));
            }
        }

        /// <summary>
        /// Asks the model to disconnect with the UserRequested cause. configManager_OnDisconnect
        /// shows no prompt for that cause.
        /// </summary>
        private void doDisconnect()
        {
            try
            {
                _configManager.Disconnect(DisconnectCause.UserRequested);
            }
            catch (Exception e)
            {
                // On failure, the configuration view's LoadStatus is set to Done before the error
                // is passed to GH.Oops.
                VMLocator.ConfigurationStatic.LoadStatus = LOAD_STATUS.Done;

                GH.Oops("Model", "ConfigManager", "Disconnect", "", 
                        e, OOPS.Default);
            }
        }

        /// <summary>
        /// Reads the flag that the DeviceConnectState setter keeps equal to "connected".
        /// </summary>
        private bool canDisconnect()
        {
            return IsDisconnectEnabled;
        }

        /// <summary>
        /// Apply is enabled only while IsApplyEnabled is true, which means the DSP resources are
        /// not exceeded.
        /// </summary>
        public ICommand Apply
        {
            get
            {
                return _applyCommand ?? (_applyCommand = new RelayCommand(doApply, canApply));
            }
        }

        /// <summary>
        /// Sends ConnectWindow_VM with the "Apply Window" token; only the token differs from
        /// doConnect.
        /// </summary>
        private void doApply()
        {
            /* Invoke ConnectWindow with Apply Button (only). */
            MessagingPayload payload = new MessagingPayload {
                DataContext = ConnectWindowVM
            };

            OperationWinMessenger.Send(payload, "Apply Window");
        }

        /// <summary>
        /// Returns IsApplyEnabled, which tracks DSPManager.ResourcesExceeded.
        /// </summary>
        private bool canApply()
        {
            return IsApplyEnabled; 
        }

        public ICommand Load
        {
            get
            {
                return _loadCommand ?? (_loadCommand = new RelayCommand(doLoad, canLoad));
            }
        }

        /// <summary>
        /// Unlike doOpen, the file dialog comes first and PromptToSave runs only after a file has
        /// been chosen.
        /// </summary>
        private void doLoad()
        {
            /* Display the Open/Save dialog. */               
            MessagingPayload payload = new MessagingPayload {
                Callback = obj => {
                    // The "as" cast turns anything that is not a string into null, so a cancelled
                    // dialog or a null result is ignored.
                    var filename = obj as string;

                    if (!String.IsNullOrEmpty(filename))
                    {        
                        // If PromptToSave returns false, the chosen file is dropped and nothing is
                        // loaded.
                        if (PromptToSave())
                        {
                            try
                            {
                                // Exceptions that escape loadConfigFile are passed to GH.Oops and
                                // leave the MRU list unchanged.
                                if (loadConfigFile(filename))
                                {

                                    RecentConfigs.AddMRUItem(new MRUItem(filename));
                                }                                
                            }
                            catch (Exception e)
                            {
                                GH.Oops("ViewModel", "Framework_VM", "loadConfigFile", "",
                                        e, OOPS.Default);
                            }
                        }
                    }
                }
            };

            CommonWinMessenger.Send(payload, "Load Configuration Window");
        }

        /// <summary>
        /// Load needs a connected device, because IsLoadEnabled follows the connection state.
        /// </summary>
        private bool canLoad()
        {
            return IsLoadEnabled;
        }

        public ICommand LoadConfig
        {
            get
            {
                return _loadConfigCommand ??
                       (_loadConfigCommand = new RelayCommand<MRUItem>(doLoadConfig, canLoadConfig));
            }
        }

        /// <summary>
        /// A null item, or one with no DisplayName, falls back to the Load dialog. A named item is
        /// loaded from its FullName.
        /// </summary>
        private void doLoadConfig(MRUItem mruItem)
        {
            if (mruItem != null)
            {
                if (!String.IsNullOrEmpty(mruItem.DisplayName))
                {
                    if (PromptToSave())
                    {
                        try
                        {
                            // The MRU item's FullName is loaded, while DisplayName only decides
                            // whether the item is a real entry or a placeholder.
                            if (loadConfigFile(mruItem.FullName))
                            {
                                // A new MRUItem is built from the same FullName, so the entry is
                                // recorded again after the successful load.
                                RecentConfigs.AddMRUItem(new MRUItem(mruItem.FullName));
                            }
                            else
                            {
                                // A false result removes the entry from the recent list. An
                                // exception does not remove it.
                                RecentConfigs.RemoveMRUItem(mruItem);
                            }
                        }
                        catch (Exception e)
                        {
                            GH.Oops("ViewModel", "Framework_VM", "loadConfigFile", "",
                                    e, OOPS.Default);
                        }
                    }
                }
                else /* Placeholder items (no .DisplayName) use the Load dialog. */
                {
                    doLoad();
                }
            }
            else /* Safety: If we couldn't get an MRUItem, revert to the Load dialog. */
            {
                doLoad();
            }        
        }

        /// <summary>
        /// The parameter is ignored; the result depends only on IsLoadEnabled.
        /// </summary>
        private bool canLoadConfig(MRUItem mruItem)
        {
            return IsLoadEnabled;
        }

        public ICommand New
        {
            get
            {
                return _newCommand ?? (_newCommand = new RelayCommand(doNew, canNew));
            }
        }

        /// <summary>
        /// Asks to save first, then creates a fresh HAL1 configuration. Any failure is either shown
        /// as a connect prompt or passed to GH.Oops with OOPS.Fatal.
        /// </summary>
        private void doNew()
        {
            try
            {
                if (PromptToSave())
                {
                    _configManager.New(
                        Model_IDConverters.GetModelIdFromModel(DEVICE_MODEL.HAL1));
                }
            }
            catch (Exception e)
            {
                if (e is ElsalixException)
                {
                    // A DeviceNotConnected cause shows the "PCOpsConnectFailed" prompt. Every
                    // other exception, of this type or any other, goes to GH.Oops with OOPS.Fatal.
                    if ((e as ElsalixException).cause == ElsalixException.Cause.DeviceNotConnected)
                    {
                        MessagingPayload payload = null;

                        VMLocator.MainStatic.PromptWinMessenger.Send(
                            payload, "PCOpsConnectFailed");
                    }
                    else
                    {
                        GH.Oops("Model", "ConfigManager", "New", "",
                                e, OOPS.Fatal);
                    }
                }
                else
                {
                    GH.Oops("Model", "ConfigManager", "New", "",
                            e, OOPS.Fatal);
                }
            }
        }

        /// <summary>
        /// Always true, so New is never disabled.
        /// </summary>
        private bool canNew()
        {
            return true;
        }
        
        public ICommand Open
        {
            get
            {
                return _openCommand ?? (_openCommand = new RelayCommand(doOpen, canOpen));
            }
        }

        /// <summary>
        /// The save prompt comes before the dialog, so if PromptToSave returns false the dialog is
        /// not shown at all.
        /// </summary>
        private void doOpen()
        {
            if (PromptToSave())
            {
                /* Display the Open/Save dialog. */               
                MessagingPayload payload = new MessagingPayload {
                    Callback = obj => {
                        var filename = obj as string;

                        if (!String.IsNullOrEmpty(filename))
                        {
                            try
                            {
                                // Only a successful open adds the file to the recent list.
                                // Exceptions are passed to GH.Oops with OOPS.Default.
                                if (openConfigFile(filename))
                                {
                                    RecentConfigs.AddMRUItem(new MRUItem(filename));
                                }                                
                            }
                            catch (Exception e)
                            {
                                GH.Oops("ViewModel", "Framework_VM", "openConfigFile", "",
                                        e, OOPS.Default);
                            }                        
                        }
                    }
                };

                CommonWinMessenger.Send(payload, "Open Configuration Window");
            }
        }

        /// <summary>
        /// Always true, so Open works whether or not a device is connected.
        /// </summary>
        private bool canOpen()
        {
            return true;
        }

        public ICommand OpenConfig
        {
            get
            {
                return _openConfigCommand ?? 
                       (_openConfigCommand = new RelayCommand<MRUItem>(doOpenConfig, canOpenConfig));
            }
        }

        /// <summary>
        /// Works like doLoadConfig but opens the file instead of loading it to a device. A null
        /// item, or one with no DisplayName, falls back to doOpen.
        /// </summary>
        private void doOpenConfig(MRUItem mruItem)
        {
            if (mruItem != null)
            {
                if (!String.IsNullOrEmpty(mruItem.DisplayName))
                {
                    if (PromptToSave())
                    {
                        try
                        {
                            if (openConfigFile(mruItem.FullName))
                            {
                                RecentConfigs.AddMRUItem(new MRUItem(mruItem.FullName));
                            }
                            else
                            {
                                // A failed open of a recent entry removes it from the list; an
                                // exception leaves it in place.
                                RecentConfigs.RemoveMRUItem(mruItem);
                            }
                        }
                        catch (Exception e)
                        {
                            GH.Oops("ViewModel", "Framework_VM", "openConfigFile", "",
                                    e, OOPS.Default);
                        }
                    }
                }
                else /* Placeholder items (no .DisplayName) used 'File > Open'. */
                {
                    doOpen();
                }
            }
            else /* Safety: If we couldn't get an MRUItem, revert to 'File > Open' */
            {
                doOpen();
            }
        }

        /// <summary>
        /// Always true: unlike LoadConfig, opening from the MRU list does not need a connection.
        /// </summary>
        private bool canOpenConfig(MRUItem mruItem)
        {
            return true;
        }

        public ICommand Save
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(doSave, canSave));
            }
        }

        /// <summary>
        /// The success value of saveConfigFile is not used here; failures are already reported
        /// inside it.
        /// </summary>
        private void doSave()
        {
            saveConfigFile();
        }

        /// <summary>
        /// Returns IsSaveEnabled, which the constructor sets to true and this class never changes.
        /// </summary>
        private bool canSave()
        {
            return IsSaveEnabled;
        }

        public ICommand SaveAs
        {
            get
            {
                return _saveAsCommand ?? (_saveAsCommand = new RelayCommand(doSaveAs, canSaveAs));
            }
        }

        /// <summary>
        /// Always goes through the Save As dialog, even when the configuration already has a file
        /// name.
        /// </summary>
        private void doSaveAs()
        {
            saveConfigFileAs();
        }

        private bool canSaveAs()
        {
            return IsSaveEnabled;
        }

        #endregion

        #region View Commands

        /// <summary>
        /// The View commands have no canExecute function, so they are always enabled.
        /// </summary>
        public ICommand ActivateHardwareWorkspace
        {
            get
            {
                return _activateHardwareWorkspaceCommand ??
                       (_activateHardwareWorkspaceCommand = 
                         new RelayCommand(doActivateHardwareWorkspace));
            }
        }

        private void doActivateHardwareWorkspace()
        {
            // Setting ActiveWorkspace raises a change notification, so the view switches to the
            // Hardware workspace.
            ActiveWorkspace = ACTIVE_WORKSPACE.Hardware;
        }

        public ICommand ActivateProcessingWorkspace
        {
            get
            {
                return _activateProcessingWorkspaceCommand ?? 
                       (_activateProcessingWorkspaceCommand = 
                        new RelayCommand(doActivateProcessingWorkspace));
            }
        }

        private void doActivateProcessingWorkspace()
        {
            // Setting ActiveWorkspace raises a change notification, so the view switches to the
            // Processing workspace.
            ActiveWorkspace = ACTIVE_WORKSPACE.Processing;
        }

        public ICommand ShowHiddenHardwareWindows
        {
            get
            {
                return _showHiddenHardwareWindowsCommand ?? 
                       (_showHiddenHardwareWindowsCommand = new RelayCommand(doShowHiddenHardwareWindows));
            }
        }

        private void doShowHiddenHardwareWindows()
        {
            // The Property window commands send a null payload; the token alone tells the receiver
            // which windows to show, hide or close.
            MessagingPayload payload = null;
  
            PropertyWinMessenger.Send(payload, "Show All Hidden Hardware Property Windows");
        }

        public ICommand ShowHiddenProcessingWindows
        {
            get
            {
                return _showHiddenProcessingWindowsCommand ?? 
                       (_showHiddenProcessingWindowsCommand = new RelayCommand(doShowHiddenProcessingWindows));
            }
        }

        private void doShowHiddenProcessingWindows()
        {
            MessagingPayload payload = null;
            
            PropertyWinMessenger.Send(payload, "Show All Hidden Processing Property Windows");
        }

        public ICommand HideAllHardwareWindows
        {
            get
            {
                return _hideAllHardwareWindowsCommand ?? 
                       (_hideAllHardwareWindowsCommand = new RelayCommand(doHideAllHardwareWindows));
            }
        }

        private void doHideAllHardwareWindows()
        {
            MessagingPayload payload = null;

            PropertyWinMessenger.Send(payload, "Hide All Hardware Property Windows");
        }

        public ICommand HideAllProcessingWindows
        {
            get
            {
                return _hideAllProcessingWindowsCommand ?? 
                       (_hideAllProcessingWindowsCommand = new RelayCommand(doHideAllProcessingWindows));
            }
        }

        private void doHideAllProcessingWindows()
        {
            MessagingPayload payload = null;

            PropertyWinMessenger.Send(payload, "Hide All Processing Property Windows");
        }
                
        public ICommand HideAllWindows
        {
            get
            {
                return _hideAllWindowsCommand ?? 
                       (_hideAllWindowsCommand = new RelayCommand(doHideAllWindows));
            }
        }

        private void doHideAllWindows()
        {
            MessagingPayload payload = null;

            PropertyWinMessenger.Send(payload, "Hide All Property Windows");
        }

        public ICommand CloseAllWindows
        {
            get
            {
                return _closeAllWindowsCommand ?? 
                       (_closeAllWindowsCommand = new RelayCommand(doCloseAllWindows));
            }
        }

        private void doCloseAllWindows()
        {
            MessagingPayload payload = null;
            
            // Sends the same token that configClosed uses when a configuration closes.
            PropertyWinMessenger.Send(payload, "Close All Property Windows");
        }

        #endregion

        #region Tools Commands

        public ICommand AppSettings
        {
            get
            {
                return _appSettingsCommand ?? 
                       (_appSettingsCommand = new RelayCommand(doAppSettings));
            }
        }

        /// <summary>
        /// Closes the menu if it is open, then sends the app-settings view model through
        /// PropertyWinMessenger rather than OperationWinMessenger.
        /// </summary>
        private void doAppSettings()
        {
            if (ShowRoosterMenu) {
                ShowRoosterMenu = false;
            }

            /* Setup input for Operation Window. */
            MessagingPayload payload = new MessagingPayload
            {
                DataContext = _appSettingsWindowVM
            };

            PropertyWinMessenger.Send(payload, "App Settings Window");
        }

        #endregion

        #region Help Commands

        public ICommand Help
        {
            get
            {
                return _helpCommand ?? (_helpCommand = new RelayCommand(doHelp));
            }
        }

        /// <summary>
        /// Closes the menu if it is open, then shows help topic 1018, the same call that HelpTopic
        /// makes with a parameter.
        /// </summary>
        private void doHelp()
        {
            if (ShowRoosterMenu)
            {
                ShowRoosterMenu = false;
            }

            showHelpWindowTopic(1018);
        }

        public ICommand HelpTopic
        {
            get
            {
                return _helpTopicCommand ?? (_helpTopicCommand = 
                                             new RelayCommand<int>(doHelpTopic));
            }
        }

        /// <summary>
        /// The topic id comes from the command parameter and is passed through unchanged.
        /// </summary>
        private void doHelpTopic(int topic)
        {
            showHelpWindowTopic(topic);
        }

        public ICommand HelpTechSupport
        {
            get
            {
                return _helpTechSupportCommand ?? (_helpTechSupportCommand = 
                                                   new RelayCommand(doHelpTechSupport));
            }
        }

        private void doHelpTechSupport()
        {
            // Topic id 1446 is passed through unchanged to the help window.
            showHelpWindowTopic(1446);
        }

        public ICommand HelpSendMail
        {
            get
            {
                return _helpSendMailCommand ?? (_helpSendMailCommand = 
                                                new RelayCommand(doHelpSendMail));
            }
        }

        /// <summary>
        /// The HelpMessagePayload carries only ApplicationVersion here; HelpTopicID is left at its
        /// default.
        /// </summary>
        private void doHelpSendMail()
        {
            MessagingPayload payload = new MessagingPayload();

            HelpMessagePayload help_payload = new HelpMessagePayload();

            help_payload.ApplicationVersion = ApplicationVersion;

            payload.Parameter = help_payload;

            UIMessenger.Send(payload, "Help Send Mail");
        }

        public ICommand HelpCheckForUpdates
        {
            get
            {
                return _helpCheckForUpdatesCommand ?? 
                       (_helpCheckForUpdatesCommand = new RelayCommand(doHelpCheckForUpdates));
            }
        }

        /// <summary>
        /// Builds the same payload as doHelpSendMail; only the UIMessenger token differs.
        /// </summary>
        private void doHelpCheckForUpdates()
        {
            MessagingPayload payload = new MessagingPayload();

            HelpMessagePayload help_payload = new HelpMessagePayload();
            
            help_payload.ApplicationVersion = ApplicationVersion;
            
            payload.Parameter = help_payload;

            UIMessenger.Send(payload, "Help Check For Web Updates");
        }

        public ICommand InstallSoftwareFromWeb
        {
            get
            {
                return _installSoftwareFromWeb ?? 
                       (_installSoftwareFromWeb =
                       new RelayCommand(doInstallSoftwareFromWeb));
            }
        }

        /// <summary>
        /// PromptToSave runs first, so answering with a result that makes it return false stops the
        /// process from starting.
        /// </summary>
        private void doInstallSoftwareFromWeb()
        {
            /* First check for unsaved Configurations. */
            if (PromptToSave())
            {
                // The resource string is passed to GH.StartProcess with true as the second
                // argument, as the inline comment marks it.
                GH.StartProcess(SH.Get("String.WebCheck_SoftwareLink"), true /* shell execute */);
            }
        }

        public ICommand HelpWebsite
        {
            get
            {
                return _helpWebsiteCommand ?? (_helpWebsiteCommand =
                       new RelayCommand(doHelpWebsite));
            }
        }

        private void doHelpWebsite()
        {
            // The payload is sent empty; the token alone selects the action.
            MessagingPayload payload = new MessagingPayload();

            UIMessenger.Send(payload, "Help Open Elsalix Website");
        }

        public ICommand HelpGettingStartedVideo
        {
            get
            {
                return _helpGettingStartedVideoCommand ?? 
                       (_helpGettingStartedVideoCommand = 
                        new RelayCommand(doHelpGettingStartedVideo));
            }
        }

        private void doHelpGettingStartedVideo()
        {
            // The payload is sent empty; the token alone selects the action.
            MessagingPayload payload = new MessagingPayload();

            UIMessenger.Send(payload, "Help Getting Started Video");
        }

        public ICommand HelpAbout
        {
            get
            {
                return _helpAboutCommand ?? (_helpAboutCommand =
                       new RelayCommand(doHelpAbout));
            }
        }

        /// <summary>
        /// Unlike the other Help items, About goes through OperationWinMessenger, with
        /// AboutWindow_VM as the data context.
        /// </summary>
        private void doHelpAbout()
        {
            MessagingPayload payload = new MessagingPayload {
                DataContext = _aboutWindowVM
            };

            OperationWinMessenger.Send(payload, "About Window");
        }

        #endregion

        #region Exit Command

        public ICommand Exit
        {
            get
            {
                return _exitCommand ?? (_exitCommand = new RelayCommand(doExit));
            }
        }

        /// <summary>
        /// In this class Exit only clears the menu flag; nothing else happens here.
        /// </summary>
        private void doExit()
        {
            if (ShowRoosterMenu)
            {
                ShowRoosterMenu = false;
            }
        }

        #endregion

        #region NYI Command
        public ICommand ShowNYIDialog
        {
            get
            {
                return _showNYICommand ?? (_showNYICommand =
                       new RelayCommand<string>(doShowNYI));
            }
        }

        /// <summary>
        /// Forwards the command parameter to ShowNYI as the operation id.
        /// </summary>
        private void doShowNYI(string prompt)
        {
            ShowNYI(prompt);
        }

        #endregion

        #endregion

        #region Command Helper Methods

        /// <summary>
        /// Shared by doHelp, doHelpTopic and doHelpTechSupport. It sends HelpWindow_VM as the data
        /// context and the topic id inside a HelpMessagePayload, all through UIMessenger.
        /// </summary>
        private void showHelpWindowTopic(int helpTopicID)
        {
            /* Setup input for Operation Window. */
            MessagingPayload payload = new MessagingPayload {
                DataContext = _helpWindowVM
            };

            /* Provide Topic to the HelpWindow. */
            HelpMessagePayload help_payload = new HelpMessagePayload();

            help_payload.HelpTopicID = helpTopicID;

            payload.Parameter = help_payload;

            UIMessenger.Send(payload, "Help Show Window Topic");
        }

        #region File Commands
        /// <summary>
        /// Returns true when the save did not throw. When the configuration has no file name, it
        /// defers to saveConfigFileAs and returns that method's result.
        /// </summary>
        private bool saveConfigFile()
        {
            bool isConfigSaveSuccessful = false;

            if (!String.IsNullOrEmpty(_configManager.Filename))
            {
                try
                {
                    // Save runs inside PresentationHelper.ShowBusyCursor. Success is set only if
                    // that call returns without throwing; a thrown exception goes to the
                    // "FileSaveFailed" prompt instead.
                    Action action = () => { _configManager.Save(); };

                    PresentationHelper.ShowBusyCursor(action);
                    
                    isConfigSaveSuccessful = true;
                }
                catch (Exception e)
                {
                    MessagingPayload payload = new MessagingPayload {
                        Exception = e
                    };

                    PromptWinMessenger.Send(payload, "FileSaveFailed");
                }
            }
            else /* No Filename? Never opened or saved before so use 'File > Save As'. */
            {
                // An unnamed configuration goes straight to the Save As dialog, so saving it for
                // the first time asks for a path.
                isConfigSaveSuccessful = saveConfigFileAs();
            }

            return isConfigSaveSuccessful;
        }

        /// <summary>
        /// Shows the save dialog starting at _openFileNameAndPath. The callback checks the path,
        /// saves, and records the file in the recent list; any failure is reported through
        /// "FileSaveFailed".
        /// </summary>
        private bool saveConfigFileAs()
        {
            bool isConfigSaveSuccessful = false;

            /* Display the Open/Save dialog. */               
            MessagingPayload payload = new MessagingPayload {
                Parameter = _openFileNameAndPath, 
                
                Callback = obj => {
                    // A direct cast: a null result stays null and fails the path check, while a
                    // non-string value would throw.
                    string fileName = (string)obj;

                    /* Pass back the Filename with Payload just in case an error condition occurs. */
                    MessagingPayload callbackPayload = new MessagingPayload();

                    callbackPayload.Parameter = fileName;

                    // The path is checked against the limit of 250 and the config extension before
                    // any write; a failed check puts the result into PayloadDescriptor.
                    PATH_CHECK_RESULT result = PH.IsValidFilePath(fileName,
                                                                    250,
                                                                    SH.Get("String.App_ConfigExt"),
                                                                    false);
                    
                    if (result == PATH_CHECK_RESULT.Success)
                    {
                        try
                        {
                            // SaveAs is called with true as its second argument, under the busy
                            // cursor.
                            Action action = () => { _configManager.SaveAs(fileName, true); };

                            PresentationHelper.ShowBusyCursor(action);

                            isConfigSaveSuccessful = true;

                            // Only reached when SaveAs did not throw, so the recent list never
                            // receives a path that failed to save.
                            RecentConfigs.AddMRUItem(new MRUItem(fileName));
                        }
                        catch (Exception e)
                        {
                            callbackPayload.Exception = e;
                        }
                    }
                    else
                    {
                        callbackPayload.PayloadDescriptor = result;
                    }

                    if (!isConfigSaveSuccessful)
                    {
                        // The failure payload carries the file name plus either the exception or
                        // the path-check result.
                        PromptWinMessenger.Send(callbackPayload, "FileSaveFailed");
                    }                     
                }
            };

            CommonWinMessenger.Send(payload, "Save Configuration As Window");

            // The local is written only inside the callback, so true comes back only if the
            // callback ran before Send returned.
            return isConfigSaveSuccessful;
        }

        /// <summary>
        /// Checks the path, then opens the file. The second argument of Open is false on the first
        /// try and true on the retries offered by the version prompt.
        /// </summary>
        private bool openConfigFile(string fileName)
        {
            bool isConfigOpenSuccessful = false;
            // Starts true so that every path not marked successful below ends in the
            // "FileOpenFailed" notification.
            bool showErrorNotification = true;

            MessagingPayload payload = new MessagingPayload {
                Parameter = fileName
            };

            // The path check here passes true as its last argument, where saveConfigFileAs passes
            // false.
            PATH_CHECK_RESULT result = PH.IsValidFilePath(fileName,
                                                          250,
                                                          SH.Get("String.App_ConfigExt"),
                                                          true);
            
            if (result == PATH_CHECK_RESULT.Success)
            {
                try
                {
                    // NoErrors and LoadAnyway count as success; VersionTooLow leads to the update
                    // prompt; any other result is reported through PayloadDescriptor.
                    ConfigFileReturn cfr = _configManager.Open(fileName, false);

                    if (cfr == ConfigFileReturn.NoErrors || 
                        cfr == ConfigFileReturn.LoadAnyway)
                    {
                        isConfigOpenSuccessful = true;
                        showErrorNotification = false;
                    }
                    else if (cfr == ConfigFileReturn.VersionTooLow)
                    {
                        // The file's version is read so the prompt can show it to the user.
                        ElsalixVersion version = _configManager.ReadConfigVersion(fileName);

                        /* Pass back Configuration Version with Payload. */
                        MessagingPayload updatePayload = new MessagingPayload();

                        updatePayload.Parameter = version;

                        updatePayload.Callback = obj => {
                            PROMPT_RESULT promptResult = (PROMPT_RESULT)obj;

                            /* User has selected the Load and Update option. */
                            if (promptResult == PROMPT_RESULT.PR_OPTION1)
                            {
                                string backupFilename = String.Empty;

                                // Backup fills backupFilename by reference; on failure that value
                                // goes to the "FileBackupFailed" prompt.
                                if (_configManager.Backup(fileName, ref backupFilename))
                                {
                                    // After a successful backup the file is opened again with
                                    // true; only NoErrors counts as success on this retry.
                                    if (_configManager.Open(fileName, true) == 
                                        ConfigFileReturn.NoErrors)
                                    {
                                        isConfigOpenSuccessful = true;
                                        showErrorNotification = false;
                                    }
                                }
                                else
                                {
                                    MessagingPayload backupPayload = new MessagingPayload {
                                        /* Pass back the error to allow a custom message. */
                                        Parameter = backupFilename
                                    };

                                    PromptWinMessenger.Send(
                                        backupPayload, 
                                        "FileBackupFailed");

                                    // Leaves the callback with showErrorNotification still true,
                                    // so "FileOpenFailed" is also sent afterwards if the callback
                                    // ran before Send returned.
                                    return;
                                }
                            }
                            else if (promptResult == PROMPT_RESULT.PR_OPTION2) /* Open only */
                            {
                                // Opens with true without making a backup; only NoErrors counts as
                                // success.
                                if (_configManager.Open(fileName, true) == ConfigFileReturn.NoErrors)
                                {
                                    isConfigOpenSuccessful = true;
                                    showErrorNotification = false;
                                }
                            }
                            else if (promptResult == PROMPT_RESULT.PR_CANCEL) /* No Action */
                            {
                                // Cancel suppresses the error notice but leaves the open marked as
                                // failed.
                                showErrorNotification = false;
                            }

                            /* Assumption: Win will clear IsDirty as part of its closing 
                             * operation for all PROMPT_RESULT's except the Load and Update
                             * button being pressed. */
                        };

                        // Like the other prompts, the result below reflects the user's choice only
                        // if the callback ran before Send returned.
                        VMLocator.MainStatic.PromptWinMessenger.Send(updatePayload,
                                                                     "OpenUpdateConfigAndBackup");
                    }
                    else
                    {
                        payload.PayloadDescriptor = cfr;   
                    }
                }
                catch (Exception e)
                {
                    payload.Exception = e;
                }                
            }
            else
            {
                payload.PayloadDescriptor = result;
            }

            if (showErrorNotification)
            {
                // The configuration view's LoadStatus is set to Done before the failure prompt is
                // shown.
                VMLocator.ConfigurationStatic.LoadStatus = LOAD_STATUS.Done;

                PromptWinMessenger.Send(payload, "FileOpenFailed");
            }

            return isConfigOpenSuccessful;
        }
        #endregion

        #region Device Commands
        /// <summary>
        /// Same structure as openConfigFile, but it calls Load to send the file to the device. The
        /// two differ in how prompt results and failures are reported.
        /// </summary>
        private bool loadConfigFile(string fileName)
        {
            bool isConfigLoadSuccessful = false;
            bool showErrorNotification = true;

            MessagingPayload payload = new MessagingPayload {
                Parameter = fileName
            };

            PATH_CHECK_RESULT result = PH.IsValidFilePath(fileName,
                                                          250,
                                                          SH.Get("String.App_ConfigExt"),
                                                          true);
            
            if (result == PATH_CHECK_RESULT.Success)
            {
                try
                {
                    // The first try passes false; the retries from the prompt pass true.
                    ConfigFileReturn cfr = _configManager.Load(fileName, false);

                    if (cfr == ConfigFileReturn.NoErrors || 
                        cfr == ConfigFileReturn.LoadAnyway)
                    {
                        isConfigLoadSuccessful = true;
                        showErrorNotification = false;
                    }
                    else if (cfr == ConfigFileReturn.VersionTooLow)
                    {
                        ElsalixVersion version = _configManager.ReadConfigVersion(fileName);

                        /* Pass back Configuration Version with Payload. */
                        MessagingPayload updatePayload = new MessagingPayload();

                        updatePayload.Parameter = version;

                        updatePayload.Callback = obj => {
                            PROMPT_RESULT promptResult = (PROMPT_RESULT)obj;

                            /* User has selected the Load and Update option. */
                            if (promptResult == PROMPT_RESULT.PR_OPTION1)
                            {
                                string backupFilename = String.Empty;

                                if (_configManager.Backup(fileName, ref backupFilename))
                                {
                                    // Load's return value is not checked here, so this branch
                                    // counts as success whenever no exception is thrown.
                                    _configManager.Load(fileName, true);
                                    
                                    isConfigLoadSuccessful = true;
                                    showErrorNotification = false;
                                }
                                else
                                {
                                    MessagingPayload backupPayload = new MessagingPayload {
                                        /* Pass back the error to allow a custom message. */
                                        Parameter = backupFilename
                                    };

                                    PromptWinMessenger.Send(
                                        backupPayload, 
                                        "FileBackupFailed");

                                    // Leaves the callback with showErrorNotification still true,
                                    // so a load failure is reported after the backup notice.
                                    return;
                                }
                            }
                            else if (promptResult == PROMPT_RESULT.PR_OPTION2) /* Open only */
                            {
                                // Loads with true and no backup; this counts as success whatever
                                // Load returns.
                                _configManager.Load(fileName, true);

                                isConfigLoadSuccessful = true;
                                showErrorNotification = false;
                            }
                            
                            /* Assumption: Win will clear IsDirty as part of its closing 
                             * operation for all PROMPT_RESULT's except the Load and Update
                             * button being pressed. */
                        };

                        // There is no PR_CANCEL branch here, so a cancel leaves
                        // showErrorNotification true and the failure path runs.
                        VMLocator.MainStatic.PromptWinMessenger.Send(
                            updatePayload,
                            "LoadUpdateConfigAndBackup");
                    }
                    else
                    {
                        payload.PayloadDescriptor = cfr;   
                    }
                }
                catch (Exception e)
                {
                    payload.Exception = e;
                }                
            }
            else
            {
                payload.PayloadDescriptor = result;
            }

            if (showErrorNotification)
            {
                VMLocator.ConfigurationStatic.LoadStatus = LOAD_STATUS.Done;

                // Failures are routed by cause: DSPInitFailed shows "HALCouldNotLoad";
                // DSPResourcesExceeded goes through the main view model's messenger; everything
                // else, including failures without an exception, shows "FileLoadFailed".
                if (payload.Exception != null && payload.Exception is ElsalixException)
                {
                    if ((payload.Exception as ElsalixException).cause == ElsalixException.Cause.DSPInitFailed)
                    {
                        // The payload sent here carries the file name and the exception.
                        PromptWinMessenger.Send(payload, "HALCouldNotLoad"); 
                    }
                    else if ((payload.Exception as ElsalixException).cause == ElsalixException.Cause.DSPResourcesExceeded)
                    {
                        /* Use the Main VM's messenger to prevent Constructor Design Recursion. */
                        VMLocator.MainStatic.PromptWinMessenger.Send(payload,
                                                                     "ConfigDSPResourcesExceeded");
                    }
                    else
                    {
                        // Any other cause on this exception type gets the generic load-failure
                        // prompt.
                        PromptWinMessenger.Send(payload, "FileLoadFailed");
                    }
                }
                else
                {
                    // Path-check failures and non-success ConfigFileReturn values both end here,
                    // through PayloadDescriptor.
                    PromptWinMessenger.Send(payload, "FileLoadFailed");
                }
            }

            return isConfigLoadSuccessful;
        }
        #endregion
        #endregion
    }
}
