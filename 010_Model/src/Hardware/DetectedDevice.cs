using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The device the HAL reports on a port (its port status: model, health, serial number, locate LED); nothing while offline
    /// </summary>
    public class DetectedDevice : ObservableObject
    {
        private bool _locate;
        private uint _modelID;
        private DeviceHealth? _status;
        private string _serialNumber = string.Empty;
        private ConfigManager _configManager;
        private DevicePort _port;

        internal DetectedDevice()
            : base(false)
        {
        }

        /// <summary>
        /// The device's locate LED; set while connected, the HAL is asked to turn it on or off
        /// </summary>
        public bool Locate
        {
            get { return _locate; }
            set
            {
                if (_locate == value)
                    return;
                _locate = value;
                RaisePropertyChanged("Locate");
                ConfigManager configManager = _configManager;
                if (configManager != null && _modelID != 0)
                    configManager.LocatePort(_port, value);
            }
        }

        public uint ModelID
        {
            get { return _modelID; }
            internal set { _modelID = value; RaisePropertyChanged("ModelID"); }
        }

        public DeviceHealth? Status
        {
            get { return _status; }
            internal set { _status = value; RaisePropertyChanged("Status"); }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            internal set { _serialNumber = value; RaisePropertyChanged("SerialNumber"); }
        }

        /// <summary>
        /// Takes the port's status as the connected HAL reports it: the detected model (0: nothing on the port) and the
        /// status flags (health in the low byte, the locate LED, the serial number in the high 32 bits)
        /// </summary>
        internal void SetStatus(ConfigManager configManager, DevicePort port, uint modelID, ulong flags)
        {
            _configManager = configManager;
            _port = port;
            bool present = modelID != 0;
            DeviceHealth? status = present ? (DeviceHealth?)(DeviceHealth)(flags & HalSession.PORT_HEALTH_MASK) : null;
            string serialNumber = present && (flags >> 32) != 0 ? (flags >> 32).ToString() : string.Empty;
            if (_modelID != modelID)
                ModelID = modelID;
            if (_status != status)
                Status = status;
            if (_serialNumber != serialNumber)
                SerialNumber = serialNumber;
            setLocate(present && (flags & HalSession.PORT_LOCATE) != 0);
        }

        /// <summary>
        /// The HAL is no longer connected: nothing is detected
        /// </summary>
        internal void Reset()
        {
            SetStatus(null, null, 0, 0);
        }

        private void setLocate(bool on)
        {
            if (_locate != on)
            {
                _locate = on;
                RaisePropertyChanged("Locate");
            }
        }
    }
}
