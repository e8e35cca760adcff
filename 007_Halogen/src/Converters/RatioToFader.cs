/*
 * Positions a fader knob by returning a top margin that moves it down its track as the ratio
 * falls.
 */
using System;
using System.Windows;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
	public class RatioToFader : MultiValueConverterBase<RatioToFader>
	{
		public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			double margin = 0;
			if (AreValuesValid)
			{
				float ratio = (float)value[0];
				double trackh = (double)value[1];			//Track Height
				double faderh = (double)value[2];			//Fader Height
				// A ratio of 1 puts the knob at the top. With a track of 200 and a fader of 20, a
				// ratio of 0.25 gives 0.75 × 180 = 135.
				margin = (1f - ratio) * (trackh - faderh);
			}
			return new Thickness(0, margin, 0, 0);
		}
	}
}
