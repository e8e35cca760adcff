using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A paging zone block (a zone, the emergency zone, or the zone of a zone processor or room processor) with the
    /// paging zone it stands for
    /// </summary>
    [System.Serializable]
    public class BlockPagingZone : Block, IPagingZoneBlock
    {
        #region Constants

        private const string EMERGENCY_ZONE_NAME = "Emergency";

        /// <summary>
        /// The ECM parameters a zone is paged by, named alike in every zone block type
        /// </summary>
        internal const string PAGE_ACTIVE = "Page Active";
        internal const string PAGE_SOURCE = "Page Source";

        #endregion

        private readonly PagingZoneList _zones = new PagingZoneList();

        internal BlockPagingZone(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            Parameter active = BlockECMParameters.FirstOrDefault(p => p.Name == PAGE_ACTIVE);
            Parameter pageSource = BlockECMParameters.FirstOrDefault(p => p.Name == PAGE_SOURCE);
            _zones.Add(configManager.PagingManager.AddZone(this, active, pageSource, message.blockTypeId == PAGING_ZONE_EMERGENCY ? EMERGENCY_ZONE_NAME : null));
            OnObjectDeleted += block_OnObjectDeleted;
        }

        public PagingZoneList Zones
        {
            get { return _zones; }
        }

        private void block_OnObjectDeleted(object sender)
        {
            OnObjectDeleted -= block_OnObjectDeleted;
            foreach (PagingZone zone in _zones)
                ConfigManager.PagingManager.RemoveZone(zone);
        }
    }
}
