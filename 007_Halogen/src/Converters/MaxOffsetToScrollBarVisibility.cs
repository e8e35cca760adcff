/*
 * Shows a scroll bar only when there is something to scroll. A maximum offset above zero gives
 * Visible, while zero or a negative offset gives Hidden, which keeps the bar's layout space.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
	public class MaxOffsetToScrollBarVisibility : ValueConverterBase<MaxOffsetToScrollBarVisibility>
    {
		#region Construction

		public MaxOffsetToScrollBarVisibility()
			: base()
		{
		}

		#endregion Construction

		#region ValueConverterBase overrides

		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value converts to 0. Fractions are rounded, so an offset of 0.4 becomes 0 and
			// hides the bar.
			int _maxOffset = System.Convert.ToInt32(value);
			if (_maxOffset > 0)
				return Visibility.Visible;
			return Visibility.Hidden;
		}

		#endregion ValueConverterBase overrides
	}
}
