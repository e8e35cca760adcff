/*
 * Backs a connect window that lists discovered devices and lets the user search for one by IP
 * address. The constructor creates a HostList and starts it listening, and its collection changes
 * are mirrored into FoundDevices. Each ConnectDevice_VM also goes into AvailableConnectDevices or
 * AvailableApplyDevices when its connect or apply operation is enabled, and the public Add/Remove
 * host methods move existing found entries in and out of those two lists. Every list update runs
 * through WPFThreadingHelper.InvokeIfRequired and ends by recomputing the two
 * HasXxxDevicesAvailable flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Messaging;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using System.Net.NetworkInformation;

namespace Elsalix.Rooster.ViewModel.Windows
{
    public class ConnectWindow_VM : OperationViewModelBase
    {
        #region members

        private ConfigManager _configManager;
        private HostList _hostList;
        private PropertyObserver<HostList> _observerHostList;

        /// <summary>
        /// Subscribers are told to re-sort through this event when UpdateDeviceSortOrder is called.
        /// </summary>
        public delegate void UpdateSortOrderHandler();

        public event UpdateSortOrderHandler OnUpdateSortOrder;

        #endregion

        #region constructors

        /// <summary>
        /// The three collections must exist before populateDevices, which adds to them. Hosts
        /// already in the list are loaded before the CollectionChanged handler is attached.
        /// </summary>
        public ConnectWindow_VM(ConfigManager configManager)
        {
            _searchIP = string.Empty;

            _configManager = configManager;
            _hostList = new HostList(_configManager);
            _hostList.StartListening();

            FoundDevices = new ObservableCollection<ConnectDevice_VM>();
            AvailableConnectDevices = new ObservableCollection<ConnectDevice_VM>();
            AvailableApplyDevices = new ObservableCollection<ConnectDevice_VM>();
            populateDevices();

            this._hostList.CollectionChanged += new NotifyCollectionChangedEventHandler(onHostListChanged);
            _hostList.OnFindComplete += new HostList.FindCompleteEventHandler(onFindDeviceByIPComplete);

            // Copied here so the flag holds the current state from the start; the observer below
            // keeps it in step with later changes of HostList.Connected.
            IsElsalixLinkConnected = _hostList.Connected;
            _observerHostList = new PropertyObserver<HostList>(_hostList)
                .RegisterHandler(n => n.Connected, n => {
                    IsElsalixLinkConnected = n.Connected;
                });

            // With IsSearchIPValid false, IsSearchForIPEnabled is false. The search command stays
            // disabled until something sets IsSearchIPValid true while the link is connected.
            SearchIP = string.Empty;
            IsSearchIPValid = false;

            HelpTopicID = 1281;
        }

        /// <summary>
        /// Re-adds a host to AvailableConnectDevices by reusing its existing ConnectDevice_VM from
        /// FoundDevices rather than creating one. A host already listed is not added twice, and a
        /// host with no entry in FoundDevices adds nothing; the flag is recomputed either way.
        /// </summary>
        public void AddHostToAvailableConnectDevices(Host host)
        {
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                bool availableDevice = false;
                foreach (ConnectDevice_VM device in AvailableConnectDevices)
                {
                    if (device.IsMatch(host))
                    {
                        availableDevice = true;
                        break;
                    }
                }
                if (availableDevice == false)
                {
                    foreach (ConnectDevice_VM foundDevice in FoundDevices)
                    {
                        if (foundDevice.IsMatch(host))
                        {
                            AvailableConnectDevices.Add(foundDevice);
                            break;
                        }
                    }
                }
                resetAvailableConnectDevicesFlag();
            });
        }

        public void RemoveHostFromAvailableConnectDevices(Host host)
        {
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                foreach (ConnectDevice_VM device in AvailableConnectDevices)
                {
                    if (device.IsMatch(host))
                    {
                        // Leaving the loop right after Remove is needed, since further enumeration
                        // of a changed collection throws InvalidOperationException. Only the first
                        // matching entry is removed.
                        AvailableConnectDevices.Remove(device);
                        break;
                    }
                }
                resetAvailableConnectDevicesFlag();
            });
        }

        /// <summary>
        /// Same steps as AddHostToAvailableConnectDevices, applied to the apply list.
        /// </summary>
        public void AddHostToAvailableApplyDevices(Host host)
        {
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                bool availableDevice = false;
                foreach (ConnectDevice_VM device in AvailableApplyDevices)
                {
                    if (device.IsMatch(host))
                    {
                        availableDevice = true;
                        break;
                    }
                }
                if (availableDevice == false)
                {
                    foreach (ConnectDevice_VM foundDevice in FoundDevices)
                    {
                        if (foundDevice.IsMatch(host))
                        {
                            AvailableApplyDevices.Add(foundDevice);
                            break;
                        }
                    }
                }
                resetAvailableApplyDevicesFlag();
            });
        }

        public void RemoveHostFromAvailableApplyDevices(Host host)
        {
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                foreach (ConnectDevice_VM device in AvailableApplyDevices)
                {
                    if (device.IsMatch(host))
                    {
                        AvailableApplyDevices.Remove(device);
                        break;
                    }
                }
                resetAvailableApplyDevicesFlag();
            });
        }

        /// <summary>
        /// Disposal errors are logged through GH.Oops and not rethrown, so the caller carries on
        /// even if HostList fails to dispose.
        /// </summary>
        public void Cleanup()
        {
            if (_hostList != null)
            {
                try
                {
                    _hostList.Dispose();
                }
                catch (Exception ex)
                {
                    GH.Oops("Model", typeof(HostList).Name, "Dispose", "", ex, GH.ARG_ERROR);
                }
            }
        }

        public void UpdateDeviceSortOrder()
        {
            // Checked because raising an event with no subscribers would invoke a null delegate.
            if (OnUpdateSortOrder != null)
            {
                OnUpdateSortOrder();
            }
        }
        #endregion

        #region commands

        private RelayCommand _searchForIPCommand;
        public ICommand SearchForIP
        {
            get
            {
                // The command is created on first read and then reused; its CanExecute follows
                // IsSearchForIPEnabled.
                return _searchForIPCommand
                    ?? (_searchForIPCommand = new RelayCommand(doSearchForIP, () => { return canSearchForIP(); }));
            }
        }

        /// <summary>
        /// Starts a lookup of SearchIP with the timeout from user preferences. IsSearchingForDevice
        /// is set only after Find returns, so a Find that throws leaves it unchanged and is logged
        /// instead. The flag is cleared later in onFindDeviceByIPComplete.
        /// </summary>
        private void doSearchForIP()
        {
            try
            {
                _hostList.Find(SearchIP, VMLocator.UserPrefsStatic.SearchForIPTimeout);
                IsSearchingForDevice = true;
            }
            catch (Exception ex)
            {
                GH.Oops("Model", typeof(HostList).Name, "Find", "", ex, GH.ARG_EXCEPTION);
            }
        }

        private bool canSearchForIP()
        {
            return IsSearchForIPEnabled;
        }
        #endregion

        #region properties

        // these drive the bindings

        public ObservableCollection<ConnectDevice_VM> FoundDevices { get; private set; }

        public ObservableCollection<ConnectDevice_VM> AvailableConnectDevices { get; private set; }

        public ObservableCollection<ConnectDevice_VM> AvailableApplyDevices { get; private set; }
    
        private bool _isElsalixLinkConnected;
        public bool IsElsalixLinkConnected
        {
            get
            {
                return _isElsalixLinkConnected;
            }
            // Also raises IsSearchForIPEnabled, since that property is computed from this one and
            // raises nothing itself. Unlike the flags further down, this setter notifies even when
            // the value is unchanged.
            set
            {
                _isElsalixLinkConnected = value;
                RaisePropertyChanged("IsElsalixLinkConnected");
                RaisePropertyChanged("IsSearchForIPEnabled");
            }
        }

        private string _searchIP;
        public string SearchIP
        {
            get
            {
                return _searchIP;
            }
            set
            {
                _searchIP = value;
                RaisePropertyChanged("SearchIP");
            }
        }

        private bool _isSearchIPValid;
        public bool IsSearchIPValid
        {
            get
            {
                return _isSearchIPValid;
            }
            // Like IsElsalixLinkConnected, this notifies IsSearchForIPEnabled, because the
            // computed property depends on it.
            set
            {
                _isSearchIPValid = value;
                RaisePropertyChanged("IsSearchIPValid");
                RaisePropertyChanged("IsSearchForIPEnabled");
            }
        }

        public bool IsSearchForIPEnabled
        {
            get { return IsSearchIPValid && IsElsalixLinkConnected; }
        }

        private bool _isSearchingForDevice;
        public bool IsSearchingForDevice
        {
            get
            {
                return _isSearchingForDevice;
            }
            set
            {
                if (_isSearchingForDevice != value)
                {
                    _isSearchingForDevice = value;
                    RaisePropertyChanged("IsSearchingForDevice");
                }
            }
        }

        private bool _hasConnectDevicesAvailable;
        public bool HasConnectDevicesAvailable
        {
            get
            {
                return _hasConnectDevicesAvailable;
            }
            set
            {
                if (_hasConnectDevicesAvailable != value)
                {
                    _hasConnectDevicesAvailable = value;
                    RaisePropertyChanged("HasConnectDevicesAvailable");
                }
            }
        }

        private bool _hasApplyDevicesAvailable;
        public bool HasApplyDevicesAvailable
        {
            get
            {
                return _hasApplyDevicesAvailable;
            }
            set
            {
                if (_hasApplyDevicesAvailable != value)
                {
                    _hasApplyDevicesAvailable = value;
                    RaisePropertyChanged("HasApplyDevicesAvailable");
                }
            }
        }
        #endregion

        #region event handlers

        /// <summary>
        /// A Reset clears all three lists, Add builds a new view model per new host, and Remove
        /// drops matching entries. Any other action, such as Replace or Move, changes no list. Both
        /// availability flags are recomputed after every action.
        /// </summary>
        private void onHostListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    removeAllDevices();
                }
                else
                {
                    if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
                    {
                        foreach (Host discoverObj in e.NewItems)
                        {
                            addDevice(discoverObj);
                        }
                    }

                    if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                    {
                        foreach (Host discoverObj in e.OldItems)
                        {
                            removeDevice(discoverObj);
                        }
                    }
                }
                resetAvailableConnectDevicesFlag();
                resetAvailableApplyDevicesFlag();
            });
        }

        private void onFindDeviceByIPComplete(ManualAddResult result, string address)
        {
            WPFThreadingHelper.InvokeIfRequired(delegate
            {
                // With several searches running, the busy flag stays on until
                // FindOperationsInProgress reaches zero after the last one reports back.
                if (_hostList.FindOperationsInProgress == 0)
                {
                    IsSearchingForDevice = false;
                }

                // Only a no-response result is reported, by sending the searched address to
                // PromptWinMessenger under the "SearchForIPFailed" token. Other results produce no
                // message here.
                if (result == ManualAddResult.IPNoResponseError) // IP not found
                {
                    MessagingPayload payload = new MessagingPayload
                    {
                        Parameter = address
                    };
                    VMLocator.MainStatic.PromptWinMessenger.Send<MessagingPayload>(payload, "SearchForIPFailed");
                }
            });
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Loads hosts already in the HostList when the view model is built, then sets both flags
        /// once rather than per host.
        /// </summary>
        private void populateDevices()
        {
            if (_hostList != null)
            {
                foreach (Host discoverObj in _hostList)
                {
                    addDevice(discoverObj);
                }
                resetAvailableConnectDevicesFlag();
                resetAvailableApplyDevicesFlag();
            }
        }

        /// <summary>
        /// Always creates a new view model and adds it to FoundDevices without checking for an
        /// existing match. Its connect and apply flags at creation decide which available lists it
        /// joins.
        /// </summary>
        private void addDevice(Host host)
        {
            ConnectDevice_VM item = new ConnectDevice_VM(this, _configManager, host);
            FoundDevices.Add(item);
            if (item.IsConnectOpEnabled)
            {
                AvailableConnectDevices.Add(item);
            }
            if (item.IsApplyOpEnabled)
            {
                AvailableApplyDevices.Add(item);
            }
        }

        /// <summary>
        /// Removes the first matching entry from each of the three lists independently, so a host
        /// missing from one list is still removed from the others. The break after each Remove
        /// stops enumeration over a changed collection.
        /// </summary>
        private void removeDevice(Host host)
        {
            foreach (ConnectDevice_VM item in FoundDevices)
            {
                if (item.IsMatch(host))
                {
                    FoundDevices.Remove(item);
                    break;
                }
            }
            foreach (ConnectDevice_VM item in AvailableConnectDevices)
            {
                if (item.IsMatch(host))
                {
                    AvailableConnectDevices.Remove(item);
                    break;
                }
            }
            foreach (ConnectDevice_VM item in AvailableApplyDevices)
            {
                if (item.IsMatch(host))
                {
                    AvailableApplyDevices.Remove(item);
                    break;
                }
            }
        }

        private void removeAllDevices()
        {
            FoundDevices.Clear();
            AvailableConnectDevices.Clear();
            AvailableApplyDevices.Clear();
        }

        /// <summary>
        /// The flag setters notify only when the value changes, so recomputing after every update
        /// raises no redundant notifications.
        /// </summary>
        private void resetAvailableConnectDevicesFlag()
        {
            HasConnectDevicesAvailable = (AvailableConnectDevices.Count > 0);
        }

        private void resetAvailableApplyDevicesFlag()
        {
            HasApplyDevicesAvailable = (AvailableApplyDevices.Count > 0);
        }
        #endregion
    }

    /// <summary>
    /// Plain holder for a HAL name and the HAL and application versions, exposed as public fields.
    /// </summary>
    public class FirmwareUpdateData
    {
        public string HALName;
        public ElsalixVersion HALVersion;
        public ElsalixVersion AppVersion;
    }
}
