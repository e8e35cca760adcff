/*
 * Maps a channel direction to the block category used for it.
 */
using System;

using Elsalix.BridaNix.Converters;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class ChannelDirectionToBlockCategory : ValueConverterBase<ChannelDirectionToBlockCategory> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            BLOCK_CATEGORY category = BLOCK_CATEGORY.DEFAULT;
            CHANNEL_DIRECTION direction = (CHANNEL_DIRECTION)value;

            // Only INPUT yields BLOCK_CATEGORY.INPUT; every other direction falls to OUTPUT, so
            // the initial DEFAULT is never returned.
            if (direction == CHANNEL_DIRECTION.INPUT)
            {
                category = BLOCK_CATEGORY.INPUT;
            }
            else
            {
                category = BLOCK_CATEGORY.OUTPUT;
            }

            return category;
        }

    }
}
