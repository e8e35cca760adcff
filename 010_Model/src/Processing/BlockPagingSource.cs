using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The paging station block: its level, compressor and EQ child blocks, and the paging station it stands for
    /// </summary>
    [System.Serializable]
    public class BlockPagingSource : Block, IPagingStationBlock
    {
        #region Constants

        /// <summary>
        /// The station's parameters (BlockPSParameters): the selected scenario's place and the talk switch
        /// </summary>
        internal const int SCENARIO_INDEX = 0;
        internal const int TALK_INDEX = 1;

        #endregion

        internal BlockPagingSource(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            Station = configManager.PagingManager.AddStation(this);
            OnObjectDeleted += block_OnObjectDeleted;
        }

        public PagingStation Station { get; private set; }

        private void block_OnObjectDeleted(object sender)
        {
            OnObjectDeleted -= block_OnObjectDeleted;
            ConfigManager.PagingManager.RemoveStation(Station);
        }
    }
}
