/*
 * Presents a HAL device's network host for editing: MAC, host name, link-local and DHCP addresses,
 * DHCP flag, notes and the static IP list. When the device has a Host, the constructor copies its
 * values and registers a property observer so later host changes flow in. It also subscribes to
 * the host's StaticAddresses collection and mirrors adds, removes and resets into
 * StaticIPAddresses on the UI thread. The DHCP flag and Notes write back to the host only when
 * they differ. Static IPs are added and removed through host methods, and the local list changes
 * only via the collection event. DHCP disabling and static IP removal consult the configuration
 * manager's host and send prompts.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.BridaNix.Prompts;
using GalaSoft.MvvmLight.Threading;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class HALProperty_VM : BaseHardwareProperty_VM
    {
        private string _hostName;

        public HALProperty_VM
        (
            HalBase_VM deviceVM
        ):
        base(deviceVM)
        {
            // Notes starts empty rather than null and stays empty when there is no host.
            _notes = string.Empty;

            // Without a host, no values are copied, nothing is observed, the help topic is left as
            // the base sets it, and the static list stays empty.
            if(deviceVM.Host != null)
            {
                // _host is assigned before Notes is set, so the Notes setter's write-back check
                // sees it. The values are equal, so nothing is written.
                _host = deviceVM.Host;
                this.MACAddress = _host.MAC;
                this.HostName = _host.HostName;
                this.LinkLocalIP = _host.LinkLocalAddress;
                this.DHCPAssignedIP = _host.DHCPAddress;
                // The IsDHCPEnabled setter reads Host through DeviceVM. Here the values match, so
                // the host is not written.
                this.IsDHCPEnabled = _host.DHCPEnabled;
                this.Notes = _host.Notes;
                // Each handler goes through a setter, and setters with write-back compare with the
                // host first, so an observed change is not written straight back.
                _observerHost =
                new PropertyObserver<Host>(_host)
                .RegisterHandler
                (
                    n => n.HostName,
                    n => {
                        this.HostName = n.HostName;
                    }
                )
                .RegisterHandler
                (
                    n => n.LinkLocalAddress,
                    n => this.LinkLocalIP = n.LinkLocalAddress
                )
                .RegisterHandler
                (
                    n => n.DHCPAddress,
                    n => this.DHCPAssignedIP = n.DHCPAddress
                )
                .RegisterHandler
                (
                    n => n.DHCPEnabled,
                    n => this.IsDHCPEnabled = n.DHCPEnabled
                )
                .RegisterHandler
                (
                    n => n.Notes,
                    n => this.Notes = n.Notes
                );

                this.HelpTopicID = HelpTopicIdDef.Hardware_HALHost;
            }

            // Created even without a host, so bindings always have a list.
            this.StaticIPAddresses = new ObservableCollection<string>();
            if(deviceVM.Host != null)
            {
                this.populateStaticIPs();
            }
            // An empty selection keeps RemoveStaticIP disabled until the user picks an address.
            this.SelectedStaticIP = "";
            if(deviceVM.Host != null)
            {
                // populateStaticIPs copied the current items. This subscription applies every
                // later change to the host list.
                deviceVM.Host.StaticAddresses.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler
                        (
                            this.onStaticAddressesCollectionChanged
                        );
            }
        }

        /// <summary>
        /// Returns true only when the configured target address is not DHCP. Otherwise it sends the
        /// IsItOkDisableDHCP prompt with the DHCP address. That payload has no callback, so the
        /// result stays false whatever the prompt shows.
        /// </summary>
        public bool IsOKToDisableDHCP()
        {
            bool isOKToChange = false;
            if(VMLocator.ConfigurationStatic.ConfigManager.IsTargetAddressDHCP)
            {
                string dhcpAddress = VMLocator.ConfigurationStatic.ConfigManager.Host.DHCPAddress;

                MessagingPayload mPayload = new MessagingPayload()
                {
                    Parameter = dhcpAddress
                };

                VMLocator.MainStatic.PromptWinMessenger.Send
                (
                    mPayload,
                    "IsItOkDisableDHCP"
                );
            }
            else
            {
                isOKToChange = true;
            }

            return isOKToChange;
        }

        public string HostName
        {
            get
            {
                return _hostName;
            }
            set
            {
                if(value != _hostName)
                {
                    _hostName = value;
                    this.RaisePropertyChanged("HostName");
                }
            }
        }

        private string _linkLocalIP;
        public string LinkLocalIP
        {
            get { return _linkLocalIP; }
            // Unlike HostName, this raises a change on every set, even when the value is the same.
            set
            {
                _linkLocalIP = value;
                base.RaisePropertyChanged("LinkLocalIP");
            }
        }

        private string _dhcpAssignedIP;
        public string DHCPAssignedIP
        {
            get { return _dhcpAssignedIP; }
            set
            {
                _dhcpAssignedIP = value;
                base.RaisePropertyChanged("DHCPAssignedIP");
            }
        }

        private bool _isDHCPEnabled;
        public bool IsDHCPEnabled
        {
            get
            {
                return _isDHCPEnabled;
            }
            set
            {
                _isDHCPEnabled = value;
                this.RaisePropertyChanged("IsDHCPEnabled");
                
                // Writes to the host only on a difference, so values pushed in by the host
                // observer end here.
                if
                (
                    _isDHCPEnabled != ((HalBase_VM)this.DeviceVM).Host.DHCPEnabled
                )
                {
                    ((HalBase_VM)this.DeviceVM).Host.DHCPEnabled = _isDHCPEnabled;
                }
            }
        }

        private string _macAddress;
        public string MACAddress
        {
            get
            {
                return _macAddress;
            }
            set
            {
                _macAddress = value;
                this.RaisePropertyChanged("MACAddress");
            }
        }

        public ObservableCollection<string> StaticIPAddresses { get; set; }

        private string _selectedStaticIP;
        public string SelectedStaticIP
        {
            get
            {
                return _selectedStaticIP;
            }
            set
            {
                _selectedStaticIP = value;
                this.RaisePropertyChanged("SelectedStaticIP");
            }
        }

        private string _notes;
        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                if(value != _notes)
                {
                    _notes = value;
                    this.RaisePropertyChanged("Notes");

                    // Without a host, the note is kept only locally.
                    if
                    (
                        _host != null &&
                        _notes != _host.Notes
                    )
                    {
                        _host.Notes = _notes;
                    }
                }
            }
        }

        private RelayCommand<string> _addStaticIPCommand;
        public ICommand AddStaticIP
        {
            get
            {
                return _addStaticIPCommand
                    ?? (_addStaticIPCommand = new RelayCommand<string>(doAddStaticIP));
            }
        }
        /// <summary>
        /// The local list is not touched here. The host's CollectionChanged event adds the entry to
        /// StaticIPAddresses. This command has no can-execute, so any parameter reaches
        /// addStaticIP.
        /// </summary>
        private void doAddStaticIP(string newStaticIP)
        {
            ((HalBase_VM)this.DeviceVM).Host.addStaticIP(newStaticIP);
        }

        private RelayCommand _removeStaticIPCommand;
        public ICommand RemoveStaticIP
        {
            get
            {
                return _removeStaticIPCommand
                    ?? (_removeStaticIPCommand = new RelayCommand(doRemoveStaticIP, canRemoveStaticIP));
            }
        }
        private void doRemoveStaticIP()
        {
            // The address the configuration manager uses as its manual address cannot be removed.
            // The user is told why, and the host list is left alone.
            string lastStaticAddress = VMLocator.ConfigurationStatic.ConfigManager.Host.ManualAddress;
            bool removeStaticIP = true;
            if (string.Compare(lastStaticAddress, this.SelectedStaticIP) == 0)
            {
                MessagingPayload mPayload = new MessagingPayload();
                mPayload.Parameter = lastStaticAddress;

                VMLocator.MainStatic.PromptWinMessenger.Send
                (
                    mPayload,
                    "CannotDeleteStaticIP"
                );
                
                removeStaticIP = false;
            }

            if(removeStaticIP)
            {
                ((HalBase_VM)this.DeviceVM).Host.deleteStaticIP(this.SelectedStaticIP);
            }
        }
        /// <summary>
        /// RemoveStaticIP can run only while an address is selected.
        /// </summary>
        private bool canRemoveStaticIP()
        {
            return !string.IsNullOrEmpty(this.SelectedStaticIP);
        }

        private void populateStaticIPs()
        {
            // A null host collection leaves the list empty.
            if(((HalBase_VM)this.DeviceVM).Host.StaticAddresses != null)
            {
                foreach(string staticIPAddress in ((HalBase_VM)this.DeviceVM).Host.StaticAddresses)
                {
                    this.StaticIPAddresses.Add(staticIPAddress);
                }
            }
        }
        
        private void onStaticAddressesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Marshals to the UI thread when the event arrives on another thread, because the
            // bound collection must be changed there.
            WPFThreadingHelper.InvokeIfRequired(
                () =>
                {
                    // Reset clears the mirror, while Add and Remove apply only the changed items.
                    // Other actions, such as Replace or Move, leave the mirror as it is.
                    if (e.Action == NotifyCollectionChangedAction.Reset)
                    {
                        this.StaticIPAddresses.Clear();
                    }
                    else
                    {
                        if (e.Action == NotifyCollectionChangedAction.Add)
                        {
                            if (e.NewItems != null)
                            {
                                foreach (string newStaticIP in e.NewItems)
                                {
                                    this.StaticIPAddresses.Add(newStaticIP);
                                }
                            }
                        }
                        if (e.Action == NotifyCollectionChangedAction.Remove)
                        {
                            if (e.OldItems != null)
                            {
                                foreach (string oldstaticIP in e.OldItems)
                                {
                                    // Remove drops the first matching string, so with duplicates
                                    // only one copy goes per removed item.
                                    this.StaticIPAddresses.Remove(oldstaticIP);
                                }
                            }
                        }
                    }
                }
            );
        }

    #region Data

        private Host _host;
        private readonly PropertyObserver<ConfigManager> _observerConfigManager;
        /// <summary>
        /// Holds the observer registered on the host in the constructor, and stays null when the
        /// device has no host.
        /// </summary>
        private readonly PropertyObserver<Host> _observerHost;

    #endregion //Data
    }
}
