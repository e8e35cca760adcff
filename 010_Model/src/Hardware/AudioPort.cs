/*
 * Builds the model of one device audio port from its message. The constructor copies the port's
 * IDs, direction and sequence, and makes one Channel per channel in the message, all sharing the
 * same ConfigManager. A rename goes through the Name override, which writes the new name to the
 * configuration store by AudioPortID. LinkedNode is set only from inside the model and raises a
 * change, so views bound to it follow.
 */
using System.Collections.ObjectModel;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An audio input or output of a device, with its channels; the processing model makes an I/O block of BlockTypeID for it
    /// </summary>
    public class AudioPort : ObservableRenamable
    {
        private Node _linkedNode;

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
            // Assigning base.Name skips the override below, so loading a port writes nothing back
            // to the store.
            base.Name = message.name;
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
        public ObservableCollection<Channel> Channels { get; private set; }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                // An equal name makes no write, so setting the same name twice costs one write.
                if (base.Name != value)
                {
                    base.Name = value;
                    ConfigManager.Write(db => db.UpdateAudioPortName(AudioPortID, value));
                }
            }
        }

        /// <summary>
        /// The node of the I/O block made for the port; null while it has none
        /// </summary>
        public Node LinkedNode
        {
            get { return _linkedNode; }
            // Each set raises LinkedNode, even when the node is the same.
            internal set { _linkedNode = value; RaisePropertyChanged("LinkedNode"); }
        }
    }
}
