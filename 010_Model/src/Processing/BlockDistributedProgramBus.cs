using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The distributed program bus block, of which a configuration holds at most one
    /// </summary>
    [System.Serializable]
    public class BlockDistributedProgramBus : Block
    {
        internal BlockDistributedProgramBus(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
        }
    }
}
