using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A block with a variable number of filter bands (parametric EQ, all-pass)
    /// </summary>
    [System.Serializable]
    public class BlockMultiBand : Block
    {
        internal BlockMultiBand(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
        }

        public ParameterGroupList BandParameterGroups
        {
            get { return Bands; }
        }
    }
}
