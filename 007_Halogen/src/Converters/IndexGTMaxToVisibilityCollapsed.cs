/*
 * Collapses an element while its index is below the limit given as the converter parameter, and
 * shows it otherwise.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    internal class IndexGTMaxToVisibilityCollapsed : ValueConverterBase<IndexGTMaxToVisibilityCollapsed>
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            int index = value != DependencyProperty.UnsetValue ? (int)value : 0;

            int max = 0;
            // TryParse leaves max at 0 when the parameter is null or not a number, and an unset
            // binding value counts as index 0.
            int.TryParse((string)parameter, out max);

            // E.g. with parameter "3", index 2 gives Collapsed and index 3 gives Visible.
            return (max > index) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
