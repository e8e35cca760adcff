using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The I/O block of a PAGER1's audio port: its mic input and the paging station it pages through, as child blocks
    /// </summary>
    [System.Serializable]
    public class BlockPager : BlockSimpleDeviceLink, IPagingStationBlock
    {
        internal BlockPager(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            if (!ChildBlocks.OfType<BlockPagingSource>().Any())
            {
                MSG.Block station = null;
                configManager.Write(db => { station = db.CreateBlock(BlockID, PAGING_STATION, db.GetUniqueBlockName(PAGING_STATION, true), 0, X, Y); return station.sql; });
                if (station != null)
                {
                    message.children.Add(station);
                    ChildBlocks.Add(Create(configManager, station, this));
                }
            }
        }

        public PagingStation Station
        {
            get { return ChildBlocks.OfType<BlockPagingSource>().Select(b => b.Station).FirstOrDefault(); }
        }
    }
}
