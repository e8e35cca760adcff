/*
 * Combines two Boolean bindings into one enabled state: enabled in value[0] and renamable in
 * value[1]. The result is true only when both are true.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
	class EnabledAndRenamableToEnabledConverter : MultiValueConverterBase<EnabledAndRenamableToEnabledConverter>
	{
		public EnabledAndRenamableToEnabledConverter() : base() { }

		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Stays false when AreValuesValid is false, so invalid inputs leave the target
			// disabled.
			bool enabled = false;
			if (AreValuesValid)
			{
				bool is_enabled = (bool)value[0];
				bool is_renamable = (bool)value[1];
				enabled = is_enabled && is_renamable;
			}
			return enabled;
		}
	}
}
