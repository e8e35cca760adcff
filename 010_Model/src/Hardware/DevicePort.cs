using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A port of a device, where one device of the port's family can be set
    /// </summary>
    public class DevicePort : ObservableObject
    {
        private const string COMPONENT = "Model";
        private const string CLASSNAME = "DevicePort";

        private readonly ConfigManager _configManager;
        private Device _configuredDevice;

        internal DevicePort(ConfigManager configManager, Device parentDevice, MSG.Device.Port message)
            : base(false)
        {
            _configManager = configManager;
            ParentDevice = parentDevice;
            PortID = message.portId;
            DevicePortTypeID = message.portTypeId;
            Sequence = message.sequence;
            AddressNet = message.addressNet;
            AddressNode = message.addressNode;
            DetectedDevice = new DetectedDevice();
        }

        #region Public Properties

        public uint PortID { get; private set; }
        public uint DevicePortTypeID { get; private set; }
        public uint Sequence { get; private set; }
        public Device ParentDevice { get; private set; }
        public DetectedDevice DetectedDevice { get; private set; }

        internal uint AddressNet { get; private set; }
        internal uint AddressNode { get; private set; }

        public Device ConfiguredDevice
        {
            get { return _configuredDevice; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets a new device of the given model on the port, replacing the one there
        /// </summary>
        public void SetDeviceModel(uint modelID)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "SetDeviceModel", "Port " + PortID, "Model " + modelID);
            RemoveDevice();
            MSG.Device created = null;
            _configManager.Write(db => { created = db.CreateDevice(PortID, modelID, AddressNet, AddressNode); return created.sql; });
            if (created != null)
                SetConfiguredDevice(_configManager.BuildDevice(_configManager.DB.ReadDeviceData(created.deviceId)));
        }

        /// <summary>
        /// Sets a copy of a device on the port: the same model, control modes and control lists
        /// </summary>
        public void Paste(Device device)
        {
            SetDeviceModel(device.ModelID);
            if (_configuredDevice != null)
            {
                for (int i = 0; i < device.DeviceControls.Count && i < _configuredDevice.DeviceControls.Count; i++)
                {
                    for (int j = 0; j < device.DeviceControls[i].Count && j < _configuredDevice.DeviceControls[i].Count; j++)
                        _configuredDevice.DeviceControls[i][j].CopyFrom(device.DeviceControls[i][j]);
                }
                /* Shown again with its copied controls: the ones it was shown with when it was set are gone */
                RaisePropertyChanged("ConfiguredDevice");
            }
        }

        public void RemoveDevice()
        {
            Device device = _configuredDevice;
            if (device != null)
            {
                SetConfiguredDevice(null);
                device.Remove();
            }
        }

        #endregion

        internal void SetConfiguredDevice(Device device)
        {
            _configuredDevice = device;
            if (device != null)
                device.ParentPort = this;
            RaisePropertyChanged("ConfiguredDevice");
        }
    }
}
