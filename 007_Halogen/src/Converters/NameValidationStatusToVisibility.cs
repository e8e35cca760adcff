/*
 * Shows an element only when a status other than OK is bound. OK, null or a value that fails
 * IsValueValid keep it Collapsed, so it takes no layout space.
 */
using System;
using System.Windows;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class NameValidationStatusToVisibility : ValueConverterBase<NameValidationStatusToVisibility>
	{
		public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Visibility result = Visibility.Collapsed;
			if (IsValueValid && value != null)
				if ((NAME_VALIDATION_STATUS)value != NAME_VALIDATION_STATUS.OK)
					result = Visibility.Visible;

			return result;
		}
	}
}
