/*
 * Maps a NAME_VALIDATION_STATUS to tooltip text. OK gives an empty string, and each failure status
 * gives what SH.Get returns for its key ending in _tooltip.
 */
using System;
using System.Windows;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
	internal class NameValidationStatusToTooltip : ValueConverterBase<NameValidationStatusToTooltip>
    {
		public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Empty is also the result when IsValueValid is false or when a status has no case
			// below.
			String result = String.Empty;
			if (IsValueValid)
			{
				// A null value is treated as OK, so it yields an empty tooltip instead of reaching
				// the unboxing cast.
				NAME_VALIDATION_STATUS status = value != null ? (NAME_VALIDATION_STATUS)value : NAME_VALIDATION_STATUS.OK;
				switch (status)
				{
					case NAME_VALIDATION_STATUS.OK:
						result = "";
						break;
					case NAME_VALIDATION_STATUS.NONVALID_CHARS:
						result = SH.Get("String.PromptWin.NameValidation_Invalid_Characters_tooltip");
						break;
					case NAME_VALIDATION_STATUS.DUPLICATE:
						result = SH.Get("String.PromptWin.NameValidation_Not_Unique_tooltip");
						break;
					case NAME_VALIDATION_STATUS.TOO_LONG:
						result = SH.Get("String.PromptWin.NameValidation_Too_Long_tooltip");
						break;
					case NAME_VALIDATION_STATUS.TOO_SHORT:
						result = SH.Get("String.PromptWin.NameValidation_Too_Short_tooltip");
						break;
				}
			}
			return result;
		}
	}
}
