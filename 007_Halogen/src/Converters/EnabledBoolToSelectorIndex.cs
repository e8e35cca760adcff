/*
 * Two-way maps an enabled flag to a selector index, with true as index 0 and false as index 1.
 */
using System;
using System.Windows;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class EnabledBoolToSelectorIndex : ValueConverterBase<EnabledBoolToSelectorIndex> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool st  = (bool)value;

            if (st)
                return 0;

            return 1;
        }

        public override object DoConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            int indx = (int)value;
            // Only index 0 converts back to true; index 1 and any other index, such as -1 for no
            // selection, give false.
            if (indx == 0)
                return true;

            return false;
        }
    }
}
