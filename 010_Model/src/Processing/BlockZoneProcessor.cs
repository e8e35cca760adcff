using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The zone processor: a priority selector, a level and a paging zone in one block; its zones are its zone block's
    /// </summary>
    [System.Serializable]
    public class BlockZoneProcessor : Block, IPagingZoneBlock
    {
        private readonly PagingZoneList _zones;

        internal BlockZoneProcessor(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            IPagingZoneBlock zoneBlock = ChildBlocks.OfType<IPagingZoneBlock>().FirstOrDefault();
            _zones = zoneBlock == null ? new PagingZoneList() : zoneBlock.Zones;
        }

        public PagingZoneList Zones
        {
            get { return _zones; }
        }
    }
}
