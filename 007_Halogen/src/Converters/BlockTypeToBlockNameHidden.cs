/*
 * Hides the name label of router blocks and shows it for every other BLOCK_TYPE.
 */
using System;
using System.Windows;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class BlockTypeToBlockNameHidden : ValueConverterBase<BlockTypeToBlockNameHidden> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            BLOCK_TYPE Type = (BLOCK_TYPE)value;

            // The label is Hidden, not Collapsed, so a router block's label still takes up its
            // layout space.
            if (Type == BLOCK_TYPE.ROUTER)
                return Visibility.Hidden;

            return Visibility.Visible;
        }

    }
}
