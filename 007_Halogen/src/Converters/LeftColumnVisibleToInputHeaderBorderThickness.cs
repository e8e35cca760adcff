/*
 * Sets the input header border Thickness (left, top, right, bottom) from whether the left column
 * is visible. The bottom is always 0, and the left is 0 when visible and 2 when hidden.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
	public class LeftColumnVisibleToInputHeaderBorderThickness : ValueConverterBase<LeftColumnVisibleToInputHeaderBorderThickness>
	{
		#region Construction

		public LeftColumnVisibleToInputHeaderBorderThickness()
			: base()
		{
		}

		#endregion Construction

		#region ValueConverterBase overrides

		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null or non-Boolean value makes this cast throw.
			Boolean _visible = (Boolean)value;
			if (_visible)
				return new Thickness(0, 2, 2, 0);
			return new Thickness(2, 2, 2, 0);
		}

		#endregion ValueConverterBase overrides
	}
}
