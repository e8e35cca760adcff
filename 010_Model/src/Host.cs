using System.Collections.ObjectModel;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A HAL on the network: its name, identity and addresses
    /// </summary>
    public class Host : ObservableRenamable
    {
        #region Private Members

        private string _hostName = string.Empty;
        private string _mac = string.Empty;
        private string _serialNumber = string.Empty;
        private ElsalixVersion _version;
        private string _notes = string.Empty;

        #endregion

        public Host()
            : base(false)
        {
            Addresses = new ObservableCollection<string>();
            StaticAddresses = new ObservableCollection<string>();
        }

        #region Public Properties

        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; RaisePropertyChanged("HostName"); }
        }

        public string MAC
        {
            get { return _mac; }
            set { _mac = value; RaisePropertyChanged("MAC"); }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; RaisePropertyChanged("SerialNumber"); }
        }

        public ElsalixVersion Version
        {
            get { return _version; }
            set { _version = value; RaisePropertyChanged("Version"); }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; RaisePropertyChanged("Notes"); }
        }

        public ObservableCollection<string> Addresses { get; private set; }

        public ObservableCollection<string> StaticAddresses { get; private set; }

        #endregion
    }
}
