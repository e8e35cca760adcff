/*
 * Models a channel of an audio port, keeping its ID, sequence and name from its message. A rename
 * writes the new name to the Channel row of that ChannelID through the ConfigManager, and an
 * unchanged name writes nothing.
 */
using Elsalix.VelveTia.MVVM;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One channel of an audio port
    /// </summary>
    public class Channel : ObservableRenamable
    {
        private readonly ConfigManager _configManager;
        private readonly uint _channelID;

        internal Channel(ConfigManager configManager, MSG.Device.Channel message)
            : base(false)
        {
            _configManager = configManager;
            _channelID = message.channelId;
            Sequence = message.sequence;
            // Set on base so the constructor does not write the loaded name back.
            base.Name = message.name;
        }

        public uint Sequence { get; private set; }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    base.Name = value;
                    _configManager.Write(db => db.UpdateName("Channel", value, "ChannelID", _channelID));
                }
            }
        }
    }
}
