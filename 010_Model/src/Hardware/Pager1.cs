using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The paging station PAGER1 on a RAD port, with a digital remote's backlight
    /// </summary>
    [System.Serializable]
    public class Pager1 : DR
    {
        internal Pager1(ConfigManager configManager, MSG.Device message)
            : base(configManager, message)
        {
        }
    }
}
