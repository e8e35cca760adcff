/*
 * Extends the block factory with the paging block types, mapping each paging block type ID to its
 * model class and leaving the ref argument untouched for any other type. A new paging station is
 * checked against the paging manager's capacity. The check is skipped while a configuration is
 * being read and when the message already carries a paging source. A refused station has its
 * database rows deleted, children first, before an exception stops its creation.
 */
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The paging part of Block: the model objects of the paging station and zone block types
    /// </summary>
    public partial class Block
    {
        #region Constants

        internal const uint PAGING_STATION = 70;
        private const uint PAGING_ZONE = 71;
        internal const uint PAGING_ZONE_EMERGENCY = 72;
        internal const uint ZONE_PROCESSOR = 74;
        private const uint PAGING_STATION_PEQ = 78;
        private const uint ZONE_PROCESSOR_PAGING_ZONE = 81;
        private const uint ROOM_PROCESSOR_PAGING_ZONE = 90;
        private const uint PAGER = 82;

        #endregion

        static partial void createPagingBlock(ConfigManager configManager, MSG.Block message, Block parentBlock, ref Block block)
        {
            // Create runs the creators in turn on one ref variable, so a block that is already
            // made is kept.
            if (block != null)
                return;
            switch (message.blockTypeId)
            {
                case PAGING_STATION:
                    // Only a station that is being added and has no paging source is counted
                    // against the limit.
                    if (message.pagingSource == null && !configManager.IsReading && !configManager.PagingManager.CanAddStation)
                        refuseStation(configManager, message);
                    block = new BlockPagingSource(configManager, message, parentBlock);
                    break;
                case PAGING_ZONE:
                case PAGING_ZONE_EMERGENCY:
                // These four type IDs share one zone model class.
                case ZONE_PROCESSOR_PAGING_ZONE:
                case ROOM_PROCESSOR_PAGING_ZONE:
                    block = new BlockPagingZone(configManager, message, parentBlock);
                    break;
                case ZONE_PROCESSOR:
                    block = new BlockZoneProcessor(configManager, message, parentBlock);
                    break;
                case PAGING_STATION_PEQ:
                    block = new BlockPagingStationPEQ(configManager, message, parentBlock);
                    break;
                case PAGER:
                    block = new BlockPager(configManager, message, parentBlock);
                    break;
            }
        }

        /// <summary>
        /// Every paging bus has its station: takes the new station block out of the file again
        /// </summary>
        private static void refuseStation(ConfigManager configManager, MSG.Block message)
        {
            Logger.log(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "CreateBlock", message.name, "All " + PagingManager.MAX_STATIONS + " paging buses are in use");
            // The block's rows and those of all its children are removed before the exception is
            // thrown, so the refused station does not stay in the database.
            configManager.Write(db => deleteRows(db, message));
            throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "CreateBlock",
                "A configuration holds at most " + PagingManager.MAX_STATIONS + " paging stations", ElsalixException.Cause.PagingBusCapacityExceeded);
        }

        private static string deleteRows(Elsalix.Rooster.Data.DBManager db, MSG.Block message)
        {
            string sql = string.Empty;
            // The recursion is depth-first, so each child's SQL comes before its parent's in the
            // returned string.
            foreach (MSG.Block child in message.children)
                sql += deleteRows(db, child);
            return sql + db.DeleteBlock(message);
        }
    }
}
