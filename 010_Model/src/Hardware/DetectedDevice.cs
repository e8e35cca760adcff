using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The device the HAL reports on a port; nothing while offline
    /// </summary>
    public class DetectedDevice : ObservableObject
    {
        private bool _locate;
        private uint _modelID;
        private DeviceHealth? _status;
        private string _serialNumber = string.Empty;

        internal DetectedDevice()
            : base(false)
        {
        }

        public bool Locate
        {
            get { return _locate; }
            set { _locate = value; RaisePropertyChanged("Locate"); }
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
    }
}
