/*
 * Mirrors one Host into bindable properties for a device row and runs connect, apply, locate,
 * firmware update, rollback and reboot for it. The constructor copies the host's current values,
 * then registers PropertyObserver and collection handlers so later host changes flow into these
 * properties. updateConnectionStatus turns the host's connection and hardware flags into one
 * CONNECTION_STATUS, and from it derives which operations are enabled and what the firmware button
 * does. Enabling connect or apply also adds or removes the host in the locator's ConnectWindowVM
 * lists. Firmware and reboot work runs on Task threads and reports failures through the main view
 * model's messengers.
 */
using System;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Messaging;
using GalaSoft.MvvmLight.Command;
using Elsalix.BridaNix.Prompts;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows
{
    public class ConnectDevice_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Data Members
        // Set during construction and never changed
        private ConnectWindow_VM _connectWindowVM;
        /// <summary>
        /// Receives the Connect and Apply calls made for this host.
        /// </summary>
        private ConfigManager _configManager;
        private Host _host;
        /// <summary>
        /// Holds the per-property handlers registered on the host in the constructor; it is
        /// assigned only after the initial values are copied.
        /// </summary>
        private readonly PropertyObserver<Host> _hostObserver;
        private readonly PropertyObserver<Name_VM> _nameObserver;

        // Command referencs
        private RelayCommand<CONNECT_WINDOW_STATE> _connectOrApplyToDeviceCommand;
        /// <summary>
        /// Created lazily by the FirmwareChange getter and reused on later reads.
        /// </summary>
        private RelayCommand _firmwareCommand;

        // Properties, holding local data used in updating the UI
        private bool _isInLocate;
        /// <summary>
        /// Starts false, so the first update that computes true adds the host to the connect list,
        /// while a computed false leaves the lists untouched.
        /// </summary>
        private bool _isConnectOpEnabled;
        private bool _isApplyOpEnabled;
        private bool _isFirmwareOpEnabled;
        private ElsalixVersion _halVersion;
        /// <summary>
        /// Picks which action doFirmwareChange runs: Update, Resolve (rollback) or Reboot.
        /// </summary>
        private FIRMWARE_BUTTON_STATE _firmwareButtonState;
        private CONNECTION_STATUS _connectionStatus;
        private HOST_STATUS _hostStatus;
        private double _firmwareUpdateProgress;
        private string _firmwareUpdateAction;
        private string _firmwareUpdatePackage;
        #endregion

        #region Constructors
        /// <summary>
        /// The host is the single model object this view model follows; IsMatch compares against
        /// it, and every command acts on it.
        /// </summary>
        public ConnectDevice_VM(ConnectWindow_VM connectWindowVM, ConfigManager configManager, Host host)
        {
            // These defaults are overwritten a few lines later by updateConnectionStatus, which
            // sets ConnectionStatus, HostStatus and FirmwareButtonState from the host's flags.
            _firmwareButtonState = FIRMWARE_BUTTON_STATE.Update;
            _connectionStatus = CONNECTION_STATUS.Available;
            _hostStatus = HOST_STATUS.Unknown;
            // Store off our Used-Defined Data
            _connectWindowVM = connectWindowVM;
            _configManager = configManager;
            _host = host;

            // Create our VM aservice on our Data object
            this.NameVM = new Name_VM(host);

            // Initialize our UI-Bound data
            this.IPAddresses = new ObservableCollection<string>();
            // Goes through the IsInLocate setter, which writes back to the host only when the
            // values differ, so copying host.Locate here causes no write.
            this.IsInLocate = _host.Locate;
            this.HALVersion = _host.Version;
            // Runs before the observers exist, so the enable flags and the connect and apply list
            // membership reflect the host's state at construction.
            updateConnectionStatus(_host.ConnectionStatus, _host.HardwareStatus);
            this.FirmwareUpdateProgress = _host.UpdateProgress;
            this.FirmwareUpdateAction = _host.UpdateAction;
            this.FirmwareUpdatePackage = _host.UpdatePackage;

            // Register observers for our various Properties
            _hostObserver = new PropertyObserver<Host>(_host)
                .RegisterHandler(n => n.Locate, n => IsInLocate = n.Locate)
                .RegisterHandler(n => n.Version, n => HALVersion = n.Version)
                .RegisterHandler(n => n.ConnectionStatus, n => updateConnectionStatus(n.ConnectionStatus, n.HardwareStatus))
                .RegisterHandler(n => n.HardwareStatus, n => updateConnectionStatus(n.ConnectionStatus, n.HardwareStatus))
                .RegisterHandler(n => n.UpdateProgress, n => FirmwareUpdateProgress = n.UpdateProgress)
                .RegisterHandler(n => n.UpdateAction, n => FirmwareUpdateAction = n.UpdateAction)
                .RegisterHandler(n => n.UpdatePackage, n => FirmwareUpdatePackage = n.UpdatePackage);
            // NameVM must be created before this line because the observer watches that instance;
            // any rename asks the connect window to re-sort its devices.
            _nameObserver = new PropertyObserver<Name_VM>(this.NameVM)
                .RegisterHandler(n => n.Name, n => _connectWindowVM.UpdateDeviceSortOrder());

            // Copies the current addresses first, then subscribes, so later Add, Remove and Reset
            // events are applied on top of this snapshot.
            populateIPAddresses();
            _host.Addresses.CollectionChanged += new NotifyCollectionChangedEventHandler(onIPAddressesCollectionChanged);
        }

        #endregion

        #region Public Command Properties
        public ICommand ConnectOrApplyToDevice
        {
            get
            {
                // Creates the command on first read; its parameter says whether the window is in
                // Connect or Apply mode.
                return _connectOrApplyToDeviceCommand ??
                    (_connectOrApplyToDeviceCommand = new RelayCommand<CONNECT_WINDOW_STATE>(doConnectOrApplyToDevice));
            }
        }
        /// <summary>
        /// Nothing runs unless PromptToSave returns true. Exceptions from Connect or Apply are
        /// caught here and turned into prompts, not rethrown.
        /// </summary>
        private void doConnectOrApplyToDevice(CONNECT_WINDOW_STATE connectWindowState)
        {
            if (VMLocator.MainStatic.PromptToSave())
            {
                try
                {
                    if (connectWindowState == CONNECT_WINDOW_STATE.Connect)
                    {
                        _configManager.Connect(_host);
                    }
                    else // the window can be one of two things, connect or the only other one, Apply
                    {
                        _configManager.Apply(_host);
                    }
                }
                catch (Exception exp)
                {
                    // Before any prompt is shown, the load status is marked Done and a StopBusy
                    // message is sent, so the busy state ends on every failure path.
                    VMLocator.ConfigurationStatic.LoadStatus = LOAD_STATUS.Done;
                    MessagingPayload payload = new MessagingPayload();
                    payload.Parameter = BUSY_ACTION.StopBusy;
                    VMLocator.MainStatic.UIMessenger.Send(payload, "Set Busy Action");
                    if (exp is ElsalixException)
                    {
                        // License causes (ConnectLicenseOwned, ApplyLicenseMissing) send the
                        // window state as the parameter. The two branches after it reuse the
                        // payload, whose Parameter is still BUSY_ACTION.StopBusy.
                        if ((exp as ElsalixException).cause == ElsalixException.Cause.ConnectLicenseOwned ||
                            (exp as ElsalixException).cause == ElsalixException.Cause.ApplyLicenseMissing)
                        {
                            payload.Parameter = connectWindowState;
                            VMLocator.MainStatic.PromptWinMessenger.Send(payload, "HALConnectFailed");
                        }
                        else if ((exp as ElsalixException).cause == ElsalixException.Cause.ConfigIsUnaccessible)
                        {
                            VMLocator.MainStatic.PromptWinMessenger.Send(payload, "HALCouldNotLoad");
                        }
                        else if ((exp as ElsalixException).cause == ElsalixException.Cause.DSPResourcesExceeded)
                        {
                            // output dsp resources
                            VMLocator.MainStatic.PromptWinMessenger.Send(payload, "ConfigDSPResourcesExceeded");
                        }
                        else
                        {
                            // Other ElsalixException causes and all other exception types fall
                            // through to GH.Oops, naming Connect or Apply according to the window
                            // state.
                            if (connectWindowState == CONNECT_WINDOW_STATE.Connect)
                                GH.Oops("Model", "ConfigManager", "Connect", "", exp);
                            else
                                GH.Oops("Model", "ConfigManager", "Apply", "", exp);
                        }
                    }
                    else
                    {
                        if (connectWindowState == CONNECT_WINDOW_STATE.Connect)
                            GH.Oops("Model", "ConfigManager", "Connect", "", exp);
                        else
                            GH.Oops("Model", "ConfigManager", "Apply", "", exp);
                    }
                }
            }
        }

        public ICommand FirmwareChange
        {
            get
            {
                // canFirmwareChange is passed as the can-execute check.
                return _firmwareCommand ??
                    (_firmwareCommand = new RelayCommand(doFirmwareChange, canFirmwareChange));
            }
        }
        private void doFirmwareChange()
        {
            // Update and Resolve both go through updateFirmware. Update passes true to select the
            // update prompt, and Resolve passes false to select the rollback prompt. Any other
            // state does nothing.
            if (FirmwareButtonState == FIRMWARE_BUTTON_STATE.Update)
            {
                updateFirmware(true);
            }
            else if (FirmwareButtonState == FIRMWARE_BUTTON_STATE.Reboot)
            {
                rebootHAL();
            }
            else if (FirmwareButtonState == FIRMWARE_BUTTON_STATE.Resolve)
            {
                updateFirmware(false);
            }
        }
        private bool canFirmwareChange()
        {
            // Always true, so the command never disables itself; whether the firmware operation is
            // allowed is published separately through IsFirmwareOpEnabled.
            return true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The range of IP addresses for this host
        /// </summary>
        public ObservableCollection<string> IPAddresses { get; set; }

        /// <summary>
        /// The MAC Address for the host 
        /// </summary>
        public string MACAddress { get { return _host.MAC; } }// doesn't notify, but doesn't ever change either

        /// <summary>
        /// The LinkLocalAddress for the host 
        /// </summary>
        public string LinkLocalAddress { get { return _host.LinkLocalAddress; } }// doesn't notify, but doesn't ever change either

        /// <summary>
        /// Whether the host is in Locate mode
        /// </summary>
        public bool IsInLocate
        {
            get { return _isInLocate; }
            set
            {
                // The write-back happens only when the new value differs from host.Locate, so when
                // a host change reaches this setter through the observer, it does not loop back
                // into the host.
                if (value != _isInLocate)
                {
                    _isInLocate = value;
                    this.RaisePropertyChanged("IsInLocate");

                    if (_isInLocate != _host.Locate)
                    {
                        _host.Locate = _isInLocate;
                    }
                }
            }
        }

        /// <summary>
        /// Decides if the button to Connect Config is enabled for
        /// the current host
        /// </summary>
        public bool IsConnectOpEnabled
        {
            get { return _isConnectOpEnabled; }
            set
            {
                if (value != _isConnectOpEnabled)
                {
                    _isConnectOpEnabled = value;
                    this.RaisePropertyChanged("IsConnectOpEnabled");

                    // Uses the locator's ConnectWindowVM, not the _connectWindowVM field. Because
                    // of the change check above, each transition adds or removes the host exactly
                    // once.
                    if (_isConnectOpEnabled)
                        VMLocator.MainStatic.ConnectWindowVM.AddHostToAvailableConnectDevices(_host);
                    else
                        VMLocator.MainStatic.ConnectWindowVM.RemoveHostFromAvailableConnectDevices(_host);
                }
            }
        }

        /// <summary>
        /// Decides if the button to Apply Config is enabled for
        /// the current host
        /// </summary>
        public bool IsApplyOpEnabled
        {
            get { return _isApplyOpEnabled; }
            set
            {
                if (value != _isApplyOpEnabled)
                {
                    _isApplyOpEnabled = value;
                    this.RaisePropertyChanged("IsApplyOpEnabled");

                    // Same pattern as connect: a change to true adds the host to the apply list,
                    // and a change to false removes it.
                    if (_isApplyOpEnabled)
                        VMLocator.MainStatic.ConnectWindowVM.AddHostToAvailableApplyDevices(_host);
                    else
                        VMLocator.MainStatic.ConnectWindowVM.RemoveHostFromAvailableApplyDevices(_host);
                }
            }
        }

        /// <summary>
        /// Property that controls the enabled state of the 
        /// Update or roolback firmware button for the control
        /// </summary>
        public bool IsFirmwareOpEnabled
        {
            get { return _isFirmwareOpEnabled; }
            set
            {
                if (value != _isFirmwareOpEnabled)
                {
                    _isFirmwareOpEnabled = value;
                    this.RaisePropertyChanged("IsFirmwareOpEnabled");
                }
            }
        }

        /// <summary>
        /// Compares with != before raising, so assigning an equal version sends no notification.
        /// </summary>
        public ElsalixVersion HALVersion
        {
            get { return _halVersion; }
            set
            {
                if (value != _halVersion)
                {
                    _halVersion = value;
                    this.RaisePropertyChanged("HALVersion");
                }
            }
        }

        public FIRMWARE_BUTTON_STATE FirmwareButtonState
        {
            get { return _firmwareButtonState; }
            set
            {
                // This setter and the three status setters below raise PropertyChanged on every
                // assignment, even when the value is unchanged. updateConnectionStatus assigns
                // them on each host update.
                _firmwareButtonState = value;
                this.RaisePropertyChanged("FirmwareButtonState");
            }
        }

        public CONNECTION_STATUS ConnectionStatus
        {
            get { return _connectionStatus; }
            set
            {
                _connectionStatus = value;
                this.RaisePropertyChanged("ConnectionStatus");
            }
        }

        public HOST_STATUS HostStatus
        {
            get { return _hostStatus; }
            set
            {
                _hostStatus = value;
                this.RaisePropertyChanged("HostStatus");
            }
        }

        public double FirmwareUpdateProgress
        {
            get { return _firmwareUpdateProgress; }
            set
            {
                _firmwareUpdateProgress = value;
                this.RaisePropertyChanged("FirmwareUpdateProgress");
            }
        }
        public string FirmwareUpdateAction
        {
            get { return _firmwareUpdateAction; }
            set
            {
                if (value != _firmwareUpdateAction)
                {
                    _firmwareUpdateAction = value;
                    this.RaisePropertyChanged("FirmwareUpdateAction");
                }
            }
        }
        public string FirmwareUpdatePackage
        {
            get { return _firmwareUpdatePackage; }
            set
            {
                if (value != _firmwareUpdatePackage)
                {
                    _firmwareUpdatePackage = value;
                    this.RaisePropertyChanged("FirmwareUpdatePackage");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Does nothing if the host has no address collection. Duplicates in the source are copied
        /// as they are.
        /// </summary>
        private void populateIPAddresses()
        {
            if (_host.Addresses != null)
            {
                foreach (string ip in _host.Addresses)
                {
                    IPAddresses.Add(ip);
                }
            }
        }
        private void onIPAddressesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Collection events may come from a non-UI thread, so the changes to the bound
            // collection are marshalled through WPFThreadingHelper.
            WPFThreadingHelper.InvokeIfRequired(() =>
            {
                // Reset only clears the list; it does not repopulate from the host.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    this.IPAddresses.Clear();
                }

                // Added items are appended at the end, whatever index the source event reports.
                // Replace and Move events fall through all three checks and change nothing.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        foreach (string ip in e.NewItems)
                        {
                            this.IPAddresses.Add(ip);
                        }
                    }
                }

                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null)
                    {
                        foreach (string ip in e.OldItems)
                        {
                            // Removes the first equal string, so with duplicate addresses one
                            // Remove event drops one copy.
                            this.IPAddresses.Remove(ip);
                        }
                    }
                }
            });
        }
        #endregion

        #region Public Data Properties
        public Name_VM NameVM { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// True only when host is the Host this view model was built on, judged by Host's !=
        /// operator.
        /// </summary>
        public bool IsMatch(Host host)
        {
            if (_host != host)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The checks run in a fixed priority order, so the first matching flag wins. For example,
        /// a value with both the ConnectionError and Rebooting bits becomes Connection_Error. If no
        /// checked flag is present, the result is Available.
        /// </summary>
        private void updateConnectionStatus(ConnectionStatusID connectionStatusValue, HardwareStatusID hardwareStatusValue)
        {
            if (isConnStatusMatch(connectionStatusValue, ConnectionStatusID.ConnectionError))
            {
                ConnectionStatus = CONNECTION_STATUS.Connection_Error;
            }
            else if (isConnStatusMatch(connectionStatusValue, ConnectionStatusID.UpdatingSoftware))
            {
                ConnectionStatus = CONNECTION_STATUS.Updating_Firmware;
            }
            else if (isConnStatusMatch(connectionStatusValue, ConnectionStatusID.Rebooting))
            {
                ConnectionStatus = CONNECTION_STATUS.Rebooting;
            }
            else if (isConnStatusMatch(connectionStatusValue, ConnectionStatusID.LockedRemote))
            {
                // Inside the remote lock, the RemoteFWUpdateActive hardware bit distinguishes a
                // remote firmware update from a plain remote lock.
                if (isHWStatusMatch(hardwareStatusValue, HardwareStatusID.RemoteFWUpdateActive))
                {
                    ConnectionStatus = CONNECTION_STATUS.Locked_Remote_FWUpdate;
                }
                else
                {
                    ConnectionStatus = CONNECTION_STATUS.Locked_Remote;
                }
            }
            else if (isConnStatusMatch(connectionStatusValue, ConnectionStatusID.LockedLocal))
            {
                ConnectionStatus = CONNECTION_STATUS.Locked_Local;
            }
            else if (isConnStatusMatch(connectionStatusValue, ConnectionStatusID.VersionMismatch))
            {
                // Compares the host version with the application version. For example, if the host
                // is older, the result is DeviceOlder, which later sets the button to Update;
                // equal or newer gives DeviceNewer and Resolve.
                if (_host.Version < VMLocator.MainStatic.ApplicationVersion)
                {
                    ConnectionStatus = CONNECTION_STATUS.Incompatible_Version_DeviceOlder;
                }
                else
                {
                    ConnectionStatus = CONNECTION_STATUS.Incompatible_Version_DeviceNewer;
                }
            }
            else
            {
                ConnectionStatus = CONNECTION_STATUS.Available;
            }

            // The hardware flags are published as HostStatus on every call, whatever connection
            // status was chosen above.
            this.HostStatus = hardwareStatusValue;

            // this stuff is here for now since we are hard-coding eztool status - once the
            // HAL allows us to detect when the unit is booted, then the DEVICE_CONNECTED check won't
            // be necessary any more (i'm pretty sure) and just the NON_APPLICABLE can stay
            // and it won't need any checks on data
            if (this.ConnectionStatus == CONNECTION_STATUS.Available)
            {
                // Apply is enabled only when Available. Connect also needs neither the
                // DeviceConnected nor the NonApplicable hardware bit. For example, Available with
                // DeviceConnected gives apply on and connect off.
                this.IsApplyOpEnabled = true;
                this.IsConnectOpEnabled =
                    !isHWStatusMatch(hardwareStatusValue, HardwareStatusID.DeviceConnected) &&
                    !isHWStatusMatch(hardwareStatusValue, HardwareStatusID.NonApplicable);
            }
            else
            {
                this.IsApplyOpEnabled = false;
                this.IsConnectOpEnabled = false;
            }

            // Only the two version-mismatch states choose Update or Resolve; every other status,
            // including errors and locks, leaves the button on Reboot.
            if (ConnectionStatus == CONNECTION_STATUS.Incompatible_Version_DeviceOlder)
            {
                FirmwareButtonState = FIRMWARE_BUTTON_STATE.Update;
            }
            else if (ConnectionStatus == CONNECTION_STATUS.Incompatible_Version_DeviceNewer)
            {
                FirmwareButtonState = FIRMWARE_BUTTON_STATE.Resolve;
            }
            else
            {
                FirmwareButtonState = FIRMWARE_BUTTON_STATE.Reboot;
            }

            // Locked or rebooting hosts disable the firmware button. Otherwise the Reboot state
            // enables it, and Update or Resolve enable it unless the status is Connection_Error.
            if (ConnectionStatus == CONNECTION_STATUS.Locked_Local ||
                ConnectionStatus == CONNECTION_STATUS.Locked_Remote ||
                ConnectionStatus == CONNECTION_STATUS.Locked_Remote_FWUpdate ||
                ConnectionStatus == CONNECTION_STATUS.Rebooting)
            {
                IsFirmwareOpEnabled = false;
            }
            else
            {
                if (FirmwareButtonState == FIRMWARE_BUTTON_STATE.Reboot)
                {
                    IsFirmwareOpEnabled = true;
                }
                else
                {
                    if (ConnectionStatus == CONNECTION_STATUS.Connection_Error)
                    {
                        IsFirmwareOpEnabled = false;
                    }
                    else
                    {
                        IsFirmwareOpEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// True when every bit of statusField is set in statusValue. For example, value 0110 with
        /// field 0100 matches, but field 0101 does not, because 0110 &amp; 0101 gives 0100.
        /// </summary>
        private static bool isConnStatusMatch(ConnectionStatusID statusValue, ConnectionStatusID statusField)
        {
            if ((statusValue & statusField) != statusField)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The exact negation of the match test: true when at least one bit of statusField is clear
        /// in statusValue.
        /// </summary>
        private static bool isNotConnStatusMatch(ConnectionStatusID statusValue, ConnectionStatusID statusField)
        {
            if ((statusValue & statusField) == statusField)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same all-bits test as isConnStatusMatch, applied to hardware flags.
        /// </summary>
        private static bool isHWStatusMatch(HardwareStatusID statusValue, HardwareStatusID statusField)
        {
            if ((statusValue & statusField) != statusField)
            {
                return false;
            }

            return true;
        }
        private static bool isNotHWStatusMatch(HardwareStatusID statusValue, HardwareStatusID statusField)
        {
            if ((statusValue & statusField) == statusField)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Public and static, so callers can apply the same all-bits test to HOST_STATUS values
        /// without an instance.
        /// </summary>
        public static bool IsHostStatusMatch(HOST_STATUS statusValue, HOST_STATUS statusField)
        {
            if ((statusValue & statusField) != statusField)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Negation of IsHostStatusMatch: true when any bit of statusField is missing from
        /// statusValue.
        /// </summary>
        public static bool IsNotHostStatusMatch(HOST_STATUS statusValue, HOST_STATUS statusField)
        {
            if ((statusValue & statusField) == statusField)
            {
                return false;
            }

            return true;
        }

        private void updateFirmware(bool doUpdate)
        {
            // CASES:
            // 
            // -  we are in HAL Invalid
            //  there is no backup for this other than a factory reset, so
            //  let the user know this and give them the choice to continue
            //
            // - the HAL is a lower version
            //  inform them of the upgrade and the action
            //
            // - the HAL is a greater version
            //  inform them that they may have issues if they roll back, so
            //  basically let them continue

            string promptKey = doUpdate ? "IsItOkToUpdateFirmware" : "IsItOkToRoolbackFirmware";
            // The host name and both versions go to the prompt, and the same data is reused for
            // the failure message if the reset later fails.
            FirmwareUpdateData fwData = new FirmwareUpdateData() { HALName = this.NameVM.Name, HALVersion = this.HALVersion, AppVersion = VMLocator.MainStatic.ApplicationVersion };
            MessagingPayload msgPayload =
                new MessagingPayload() { Parameter = fwData, Callback = (obj) =>
                {
                    // backupDone starts true, so a No answer skips the backup and goes straight to
                    // the update.
                    bool backupDone = true;
                    PROMPT_RESULT result = (PROMPT_RESULT)obj;
                    // Yes means back up the configuration first; if the backup reports failure, no
                    // update is started.
                    if (result == PROMPT_RESULT.Yes)
                    {
                        backupDone = backupConfig();
                    }
                    if (backupDone)
                    {
                        // Results other than Yes or No start nothing.
                        if (result == PROMPT_RESULT.Yes || result == PROMPT_RESULT.No)
                        {
                            // _host.Update runs on a Task so the UI thread is not blocked while
                            // firmware is written.
                            Task task = (Task.Factory.StartNew(() =>
                            {
                                _host.Update();
                            }));
                            // The continuation runs only when the update task faults, so Exception
                            // is non-null here; successful updates need no handling at this point.
                            task.ContinueWith(taskResult =>
                            {
                                bool doGenericOops = true;
                                // A ResetHALFailed cause gets the dedicated FirmwareUpdateFailed
                                // prompt with the device data; every other failure goes to GH.Oops
                                // with the device name in the message.
                                if (taskResult.Exception.InnerException is ElsalixException)
                                {
                                    if ((taskResult.Exception.InnerException as ElsalixException).cause == ElsalixException.Cause.ResetHALFailed)
                                    {
                                        doGenericOops = false;
                                        MessagingPayload payload = new MessagingPayload() { Parameter = fwData };
                                        VMLocator.MainStatic.PromptWinMessenger.Send(payload, "FirmwareUpdateFailed"); 
                                    }
                                }
                                if (doGenericOops)
                                {
                                    GH.Oops("Model", "Host", "Update", "Firmware Update on Device '" + fwData.HALName + "' failed.", taskResult.Exception);
                                }
                            }, TaskContinuationOptions.OnlyOnFaulted);
                        }
                    }
                }};

            VMLocator.MainStatic.PromptWinMessenger.Send(msgPayload, promptKey);
        }

        private void rebootHAL()
        {
            // Unlike the update path, no application version is included, since rebooting does not
            // compare versions.
            FirmwareUpdateData fwData = new FirmwareUpdateData() { HALName = this.NameVM.Name, HALVersion = this.HALVersion };
            MessagingPayload msgPayload =
                new MessagingPayload()
                {
                    Parameter = fwData,
                    Callback = (obj) =>
                    {
                        PROMPT_RESULT result = (PROMPT_RESULT)obj;
                        // Only a Yes answer reboots; no backup is taken first.
                        if (result == PROMPT_RESULT.Yes)
                        {
                            Task task = (Task.Factory.StartNew(() =>
                            {
                                _host.Reboot();
                            }));
                            task.ContinueWith(taskResult =>
                            {
                                bool doGenericOops = true;
                                // Only the first inner exception is inspected. A RebootHALFailed
                                // cause shows HALRebootFailed with a null payload, and anything
                                // else goes to GH.Oops.
                                if (taskResult.Exception != null)
                                {
                                    AggregateException exp = taskResult.Exception;
                                    if (exp.InnerExceptions.Count > 0)
                                    {
                                        if (exp.InnerExceptions[0] is ElsalixException)
                                        {
                                            ElsalixException elsalixExp = exp.InnerExceptions[0] as ElsalixException;
                                            if (elsalixExp.cause == ElsalixException.Cause.RebootHALFailed)
                                            {
                                                MessagingPayload payload = null;
                                                VMLocator.MainStatic.PromptWinMessenger.Send(payload, "HALRebootFailed");
                                                doGenericOops = false;
                                            }
                                        }
                                    }
                                }
                                if (doGenericOops)
                                {
                                    GH.Oops("Model", "Host", "Reboot", "", taskResult.Exception);
                                } 
                            }, TaskContinuationOptions.OnlyOnFaulted);
                        }
                    }
                };

            VMLocator.MainStatic.PromptWinMessenger.Send(msgPayload, "IsItOkToRebootHAL");
        }

        private bool backupConfig()
        {
            bool isConfigBackupSuccessful = false;
            // Offers a unique file name in the user's last config directory, built from the
            // temp-file seed and config extension strings.
            MessagingPayload payload = new MessagingPayload()
                {
                    Parameter = PH.GetUniqueFileName(
                         VMLocator.UserPrefsStatic.LastConfigFileDirectory,
                         SH.Get("String.App_TempFileSeed"),
                         SH.Get("String.App_ConfigExt")),
                    Callback = (obj) =>
                    {
                        // The callback receives the path the user settled on and checks it with
                        // PH.IsValidFilePath before writing anything.
                        string fileName = (string)obj;
                        MessagingPayload promptPayload = new MessagingPayload() { Parameter = fileName };
                        PATH_CHECK_RESULT pathResult = PH.IsValidFilePath(
                            fileName,
                            250,
                            SH.Get("String.App_ConfigExt"),
                            false);
                        if (pathResult == PATH_CHECK_RESULT.Valid)
                        {
                            try
                            {
                                // GetConfig writes the host's configuration to the chosen file
                                // while a busy cursor is shown; the success flag is set only if it
                                // returns without throwing.
                                PresentationHelper.ShowBusyCursor(() =>
                                {
                                    _host.GetConfig(fileName);
                                });
                                isConfigBackupSuccessful = true;
                            }
                            catch (Exception exp)
                            {
                                promptPayload.Exception = exp;
                            }
                        }
                        else
                        {
                            promptPayload.PayloadDescriptor = pathResult;
                        }
                        // On failure, the prompt carries either the caught exception or the path
                        // check result, and the flag stays false.
                        if (!isConfigBackupSuccessful)
                        {
                            VMLocator.MainStatic.PromptWinMessenger.Send(promptPayload, "FileBackupFailed");
                        }
                    }
                };

            // The backup window is expected to invoke the callback.
            VMLocator.MainStatic.CommonWinMessenger.Send(payload, "Backup Configuration Window");

            // Returns the flag set inside the callback. It is true only when the callback ran
            // before Send returned and GetConfig succeeded; otherwise false stops the firmware
            // update.
            return isConfigBackupSuccessful;
        }
        #endregion
    }
}
