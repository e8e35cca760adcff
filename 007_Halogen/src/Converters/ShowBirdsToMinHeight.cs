using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Converters;
using System.Globalization;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
	// Value Converter Classes
	public class ShowBirdsToMinHeight : ValueConverterBase<ShowBirdsToMinHeight>
	{
		// What is does:  sets min height of main icon bottom tool bar to avoid extra space being allocated when birds aren't shown
		// Input Type: bool
		// Output Type: int

		public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			int result = 36;
			// A null input counts as not shown and gives 36; any other non-bool input throws on
			// the cast.
			bool showBirds = value != null && (bool)value;
			if (showBirds)
			{
				result = 80;
			}
			return result;
		}
	}
}
