/*
 * Builds a three-line tooltip from minimum and maximum reading strings. The lines are a header,
 * then the minimum and the maximum, each put into its SH.Get text through SH.Format and joined
 * with newlines.
 */
using System;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
	//**** Conversion utilities for ElsalixPro Max and Min readings ****

	public class MaxMinValueToTooltip : MultiValueConverterBase<MaxMinValueToTooltip>
	{
		#region MultiValueConverterBase Overrides

		public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
		{
			String tool_tip = String.Empty;
			// value[2] is a Boolean switch. When it is false, or the base check fails, the tooltip
			// stays empty.
			if (AreValuesValid && AreValuesValid && (bool)value[2])
			{
				// value[0] and value[1] must be strings, or these casts throw.
				String min_value = (String)value[0];
				String max_value = (String)value[1];
				tool_tip = SH.Format(SH.Get("String.ProcPropWin.MinMaxHeader_ToolTip") + "\n"
									 + SH.Format(SH.Get("String.ProcPropWin.Minimum_ToolTip"), min_value) + "\n"
									 + SH.Format(SH.Get("String.ProcPropWin.Maximum_ToolTip"), max_value));
			}
			return tool_tip;
		}

		#endregion MultiValueConverterBase Overrides
	}
}
