/*
 * Sets the crosspoint border Thickness (left, top, right, bottom) from whether the left column is
 * visible. Visible gives (0,2,2,2) and hidden gives 2 on every side.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
	public class LeftColumnVisibleToCrosspointBorderThickness : ValueConverterBase<LeftColumnVisibleToCrosspointBorderThickness>
    {
		#region Construction

		public LeftColumnVisibleToCrosspointBorderThickness()
			: base()
		{
		}

		#endregion Construction

		#region ValueConverterBase overrides

		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null or non-Boolean value makes this cast throw.
			Boolean _visible = (Boolean)value;
			// The left edge drops to 0 only while the left column is shown.
			if (_visible)
				return new Thickness(0, 2, 2, 2);
			return new Thickness(2, 2, 2, 2);
		}

		#endregion ValueConverterBase overrides
	}
}
