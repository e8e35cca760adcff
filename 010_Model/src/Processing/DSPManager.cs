using System.Linq;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The HAL's DSP resources the configuration uses: processing load and the outputs sent over expansion ports
    /// </summary>
    public class DSPManager : ObservableObject
    {
        #region Constants

        /// <summary>
        /// Node channels the HAL's DSP processes (each node of a processing block is one channel)
        /// </summary>
        internal const int DSP_CHANNEL_MAX = 256;

        private const int EXP_OUTPUT_CHANNEL_MAX = 64;

        #endregion

        private readonly ConfigManager _configManager;
        private bool _resourcesExceeded;
        private int _expOutputChannelCount;
        private bool _compiledExceeded;

        internal DSPManager(ConfigManager configManager)
            : base(false)
        {
            _configManager = configManager;
        }

        public bool ResourcesExceeded
        {
            get { return _resourcesExceeded; }
            private set
            {
                if (_resourcesExceeded != value)
                {
                    _resourcesExceeded = value;
                    RaisePropertyChanged("ResourcesExceeded");
                }
            }
        }

        /// <summary>
        /// Output channels of blocks on devices behind an expansion port
        /// </summary>
        public int ExpOutputChannelCount
        {
            get { return _expOutputChannelCount; }
            private set
            {
                if (_expOutputChannelCount != value)
                {
                    _expOutputChannelCount = value;
                    RaisePropertyChanged("ExpOutputChannelCount");
                }
            }
        }

        public int ExpOutputChannelMax
        {
            get { return EXP_OUTPUT_CHANNEL_MAX; }
        }

        /// <summary>
        /// Takes what the last compile of the file found
        /// </summary>
        internal void Read(MSG.DSP dsp)
        {
            _compiledExceeded = dsp != null && (dsp.maxClockExceeded || dsp.maxDelayExceeded || dsp.maxExpOutExceeded);
            Update();
        }

        /// <summary>
        /// Counts what the configuration's blocks use
        /// </summary>
        internal void Update()
        {
            int channels = _configManager.Blocks.Where(b => b.BType == 3).Sum(b => b.Nodes.Count());
            ExpOutputChannelCount = _configManager.Blocks
                .Where(b => b.BType == 2 && b.ParentDevice != null && isBehindExpansion(b.ParentDevice))
                .Sum(b => b.Nodes.Sum(n => n.AudioPort == null ? 0 : n.AudioPort.Channels.Count));
            ResourcesExceeded = _compiledExceeded || channels > DSP_CHANNEL_MAX || _expOutputChannelCount > EXP_OUTPUT_CHANNEL_MAX;
        }

        private static bool isBehindExpansion(Device device)
        {
            for (DevicePort port = device.ParentPort; port != null; port = port.ParentDevice.ParentPort)
            {
                if (port.DevicePortTypeID == 3)
                    return true;
            }
            return false;
        }
    }
}
