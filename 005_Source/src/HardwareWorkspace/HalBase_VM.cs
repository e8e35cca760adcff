/*
 * Host-level device view model: a Device_VM fixed to model HAL1 with no port, where the host model
 * serves as the rename source. Setting Host seeds and then observes the host's Locate,
 * SerialNumber and HardwareStatus. Locate changes also flow back to the host. It holds collections
 * of analog input and output ports. Palette add and model-to-VM lookups call protected virtual
 * hooks, which return null here, so those public methods do nothing until a subclass overrides the
 * hooks.
 */
using System.Collections.ObjectModel;

using GalaSoft.MvvmLight;
using Model = Elsalix.Rooster.Model;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Interfaces;
using Elsalix.VelveTia.Utilities;
using GalaSoft.MvvmLight.CommandWpf;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class HalBase_VM : Device_VM
    {
        #region Private Variables

        PropertyObserver<Model.Host> _observerHost;
        Model.Host _host;

        /// <summary>
        /// Set once in the constructor and not read anywhere in this file.
        /// </summary>
        public readonly double DisplaySize;
        #endregion Private Variables

        #region Private Variables
        private bool _isInLocate;

        private Port_VM _myExpansionPortVM;
        private HOST_STATUS _hostStatus = HOST_STATUS.Unknown;
        private string _serialNumber = string.Empty;
        #endregion Private Variables

        #region Constructor(s)

        /// <summary>
        /// The base constructor already receives the host as the name source. The Host setter then
        /// assigns it again, which rebuilds NameVM and its handler.
        /// </summary>
        public HalBase_VM(Model.Device device, Model.Host host, double displaySize)
            : base(DEVICE_MODEL.HAL1, null, device, host)
        {
            DisplaySize = displaySize;

            Host = host;
            Family = FAMILY_TYPE.HAL;

            AnalogInputs = new ObservableCollection<Port_VM>();
            AnalogInputNodes = new ObservableCollection<Port_VM>();
            AnalogOutputs = new ObservableCollection<Port_VM>();
            AnalogOutputNodes = new ObservableCollection<Port_VM>();
        }

        #endregion Constructor

        #region Public Properties

        public Model.Host Host
        {
            get { return _host; }
            set
            {
                // The old host's handlers are removed before the observer is dropped, so the
                // previous host no longer drives this view model.
                if ((_host != null) && (_observerHost != null))
                {
                    _observerHost.UnregisterHandler(n => n.Locate);
                    _observerHost.UnregisterHandler(n => n.HardwareStatus);
                }

                _host = value;
                _observerHost = null;

                // to be used to know the source of Rename.
                NameSource = _host;

                if (value != null)
                {
                    // The current host values are copied before the observer is registered,
                    // because the handlers only react to later changes.
                    IsInLocate = _host.Locate;
                    SerialNumber = _host.SerialNumber;
                    HostStatus = _host.HardwareStatus;

                    _observerHost = new PropertyObserver<Model.Host>(_host)
                        .RegisterHandler(n => n.Locate, n => { IsInLocate = n.Locate; })
                        .RegisterHandler(n => n.SerialNumber, n => { SerialNumber = n.SerialNumber; })
                        .RegisterHandler(n => n.HardwareStatus, n => { HostStatus = n.HardwareStatus; });
                }
                else
                {
                    // With no host, locate is reset to false. The IsInLocate setter then skips the
                    // write-back because Host is null.
                    IsInLocate = false;
                }
            }
        }

        public ObservableCollection<Port_VM> AnalogInputs { get; set; }
        public ObservableCollection<Port_VM> AnalogInputNodes { get; set; }
        public ObservableCollection<Port_VM> AnalogOutputs { get; set; }
        public ObservableCollection<Port_VM> AnalogOutputNodes { get; set; }

        public bool IsInLocate
        {
            get { return _isInLocate; }
            set
            {
                if (value != _isInLocate)
                {
                    _isInLocate = value;
                    RaisePropertyChanged("IsInLocate");

                    // The value is written back only when a host exists and its Locate differs, so
                    // a change that came from the host's own handler is not sent back.
                    if (Host != null && _isInLocate != Host.Locate)
                    {
                        Host.Locate = _isInLocate;
                    }
                }
            }
        }

        public HOST_STATUS HostStatus
        {
            get { return _hostStatus; }
            set
            {
                _hostStatus = value;
                RaisePropertyChanged("HostStatus");
            }
        }

        public Port_VM MyExpansionPortVM
        {
            get { return _myExpansionPortVM; }
            set
            {
                _myExpansionPortVM = value;
                RaisePropertyChanged("MyExpansionPortVM");
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                RaisePropertyChanged("SerialNumber");
            }
        }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// PaletteName is a computed property, so callers use this to make bindings read it again
        /// after a value it depends on has changed.
        /// </summary>
        public void ResetPaletteName()
        {
            RaisePropertyChanged("PaletteName");
        }

        /// <summary>
        /// Does nothing when no port is found. This is always the case here, because the base hook
        /// returns null.
        /// </summary>
        public void AddDeviceFromPalette(FAMILY_TYPE family, DEVICE_MODEL model)
        {
            Port_VM portVM = GetFirstAvailblePortByFamily(family);

            if (portVM != null)
            {
                portVM.AddDevice(model);
            }
        }

        protected virtual Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
        {
            return null;
        }

        /// <summary>
        /// Returns the result of the virtual hook, which is null unless a subclass overrides it.
        /// The same applies to GetMatchingAudioPortVM.
        /// </summary>
        public Device_VM GetMatchingDeviceVM(Model.Device device)
        {
            Device_VM deviceVM = GetFirstMatchingDeviceVM(device);

            return deviceVM;
        }

        protected virtual Device_VM GetFirstMatchingDeviceVM(Model.Device device)
        {
            return null;
        }

        public AudioPort_VM GetMatchingAudioPortVM(Model.AudioPort audioPort)
        {
            AudioPort_VM audioPortVM = GetFirstMatchingAudioPortVM(audioPort);

            return audioPortVM;
        }

        protected virtual AudioPort_VM GetFirstMatchingAudioPortVM(Model.AudioPort audioPort)
        {
            return null;
        }
        #endregion Public Methods
    }
}
