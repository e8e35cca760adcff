using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An I/O block linked to a device's audio port, with the signal and overload state the device reports
    /// </summary>
    [System.Serializable]
    public class BlockSimpleDeviceLink : Block
    {
        private bool _signal;
        private bool _overload;

        internal BlockSimpleDeviceLink(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
        }

        public bool Signal
        {
            get { return _signal; }
            internal set { _signal = value; RaisePropertyChanged("Signal"); }
        }

        public bool Overload
        {
            get { return _overload; }
            internal set { _overload = value; RaisePropertyChanged("Overload"); }
        }
    }
}
