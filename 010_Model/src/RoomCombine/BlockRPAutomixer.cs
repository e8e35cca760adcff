using System;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The automixer of a room processor: its first input groups are the automixer inputs of the processor's rooms, the
    /// rest cascade inputs
    /// </summary>
    [System.Serializable]
    public class BlockRPAutomixer : BlockAutomixer
    {
        internal BlockRPAutomixer(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
        }

        /// <summary>
        /// How many of the input groups (the first ones) are base-room inputs: one per room of the room processor; the
        /// others are cascade inputs
        /// </summary>
        public int BaseRoomCount
        {
            get
            {
                BlockRoomProcessor roomProcessor = ParentBlock as BlockRoomProcessor;
                int rooms = 0;
                if (roomProcessor != null)
                {
                    for (int room = 0; room < BlockRoomCombine.MAX_ROOMS; room++)
                        rooms += ((int)roomProcessor.RoomID >> room) & 1;
                }
                return Math.Max(rooms, 1);
            }
        }
    }
}
