using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The amplifier AM2 on a RAD port
    /// </summary>
    [System.Serializable]
    public class AM2 : Device
    {
        internal AM2(ConfigManager configManager, MSG.Device message)
            : base(configManager, message)
        {
        }
    }
}
