using System.Collections.Generic;
using System.Collections.ObjectModel;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An audio input or output of a device, with its channels; the processing model makes an I/O block of BlockTypeID for it
    /// </summary>
    public class AudioPort : ObservableObject
    {
        internal AudioPort(ConfigManager configManager, Device parentDevice, MSG.Device.AudioPort message)
            : base(false)
        {
            ConfigManager = configManager;
            ParentDevice = parentDevice;
            AudioPortID = message.audioPortId;
            AudioPortTypeID = message.audioPortTypeId;
            BlockTypeID = message.blockTypeId;
            Direction = (AudioDirection)message.direction;
            Sequence = message.sequence;
            Name = message.name;
            Channels = new ObservableCollection<Channel>();
            foreach (MSG.Device.Channel channel in message.channels)
                Channels.Add(new Channel(configManager, channel));
        }

        public ConfigManager ConfigManager { get; private set; }
        public Device ParentDevice { get; private set; }
        public uint AudioPortID { get; private set; }
        public uint AudioPortTypeID { get; private set; }
        public uint BlockTypeID { get; private set; }
        public AudioDirection Direction { get; private set; }
        public uint Sequence { get; private set; }
        public string Name { get; private set; }
        public ObservableCollection<Channel> Channels { get; private set; }
    }
}
