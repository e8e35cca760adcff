/*
 * Turns a NAME_VALIDATION_STATUS into message text. OK gives an empty string, and each failure
 * status gives what SH.Get returns for its matching key.
 */
using System;
using System.Windows;
using System.Globalization;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
	internal class NameValidationStatusToString : ValueConverterBase<NameValidationStatusToString>
    {
		public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Empty is also the result when IsValueValid is false or when the status matches none
			// of the cases.
			String result = String.Empty;
			if (IsValueValid)
			{
				// The value is unboxed directly, so it must be a boxed NAME_VALIDATION_STATUS.
				switch ((NAME_VALIDATION_STATUS)value)
				{
					case NAME_VALIDATION_STATUS.OK:
						result = "";
						break;
					case NAME_VALIDATION_STATUS.NONVALID_CHARS:
						result = SH.Get("String.PromptWin.NameValidation_Invalid_Characters");
						break;
					case NAME_VALIDATION_STATUS.DUPLICATE:
						result = SH.Get("String.PromptWin.NameValidation_Not_Unique");
						break;
					case NAME_VALIDATION_STATUS.TOO_LONG:
						result = SH.Get("String.PromptWin.NameValidation_Too_Long");
						break;
					case NAME_VALIDATION_STATUS.TOO_SHORT:
						result = SH.Get("String.PromptWin.NameValidation_Too_Short");
						break;
				}
			}
			return result;
		}
	}
}
