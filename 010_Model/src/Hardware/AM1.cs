using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The amplifier AM1 on a RAD port
    /// </summary>
    [System.Serializable]
    public class AM1 : Device
    {
        internal AM1(ConfigManager configManager, MSG.Device message)
            : base(configManager, message)
        {
        }
    }
}
