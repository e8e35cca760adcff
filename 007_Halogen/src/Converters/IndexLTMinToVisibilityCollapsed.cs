/*
 * Collapses an element while its index is above the limit given as the converter parameter, and
 * shows it otherwise.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    internal class IndexLTMinToVisibilityCollapsed : ValueConverterBase<IndexLTMinToVisibilityCollapsed>
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            int index = value != DependencyProperty.UnsetValue ? (int)value : 0;

            int min = 0;
            // TryParse leaves min at 0 when the parameter is null or not a number, and an unset
            // binding value counts as index 0.
            int.TryParse((string)parameter, out min);

            // E.g. with parameter "2", index 3 gives Collapsed and index 2 gives Visible.
            return (min < index) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
