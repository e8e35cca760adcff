/*
 * Converts a Boolean into a length for a Height or Width binding. True gives Double.NaN, which WPF
 * treats as Auto sizing, and false gives zero, so the element takes no space.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
	public class BoolToHeightWidth_Auto : ValueConverterBase<BoolToHeightWidth_Auto>
	{
		#region Construction

		public BoolToHeightWidth_Auto()
			: base()
		{
		}

		#endregion Construction

		#region ValueConverterBase overrides

		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Boolean _visibility = (Boolean)value;
			if (_visibility)
				return Double.NaN;
			return 0.0;
		}

		#endregion ValueConverterBase overrides
	}
}
