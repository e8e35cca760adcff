/*
 * Extends the block factory with the room combine block types: the room combine processor, rooms,
 * walls, room processors, and the room processor automixer and mixer types. It sets the ref block
 * only for these six type IDs, and only when no earlier creator has made one. For every other
 * type, Create goes on to its own switch.
 */
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The room-combining part of Block: the model objects of the room combine processor and of its rooms, walls and
    /// room processors
    /// </summary>
    public partial class Block
    {
        #region Constants

        internal const uint ROOM_COMBINE_PROCESSOR = 75;
        internal const uint BASE_ROOM = 84;
        internal const uint ROOM_PROCESSOR = 85;
        private const uint ROOM_PROCESSOR_AUTOMIXER = 86;
        private const uint ROOM_PROCESSOR_MIXER = 87;
        internal const uint ROOM_WALL = 91;

        #endregion

        static partial void createRoomBlock(ConfigManager configManager, MSG.Block message, Block parentBlock, ref Block block)
        {
            // Create calls the paging creator first, so a block it has made passes through
            // unchanged.
            if (block != null)
                return;
            switch (message.blockTypeId)
            {
                case ROOM_COMBINE_PROCESSOR:
                    block = new BlockRoomCombine(configManager, message, parentBlock);
                    break;
                case BASE_ROOM:
                    block = new BlockRoom(configManager, message, parentBlock);
                    break;
                case ROOM_PROCESSOR:
                    block = new BlockRoomProcessor(configManager, message, parentBlock);
                    break;
                case ROOM_PROCESSOR_AUTOMIXER:
                    block = new BlockRPAutomixer(configManager, message, parentBlock);
                    break;
                // This type builds a BlockMixer directly, not through BlockMixer.CreateMixer as
                // Create does for types 66 to 69.
                case ROOM_PROCESSOR_MIXER:
                    block = new BlockMixer(configManager, message, parentBlock);
                    break;
                case ROOM_WALL:
                    block = new BlockWall(configManager, message, parentBlock);
                    break;
            }
        }

    }
}
