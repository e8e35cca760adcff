/*
 * Converts view-model values into what WPF bindings display: brushes, images, strings, unit and
 * category enums, LED states, visibilities, widths and margins. Each converter overrides DoConvert
 * from ValueConverterBase or MultiValueConverterBase. It starts from a default result and replaces
 * it only when IsValueValid or AreValuesValid is true and the input matches a case; when the check
 * is false, the default is returned without reading value. Three converters skip that check and
 * cast value directly. The pink sweep converters share a 420-pixel span over 20 to 20000 on a log
 * scale, and the pink ramp converters a 240-pixel span over -100 to 0 on a linear scale. Keys are
 * passed to RH.Get and SH.Get, and the culture argument is never read.
 */
using System;
using System.Windows;
using System.Windows.Media;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Controls;
namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// Maps a bool phase flag to a background: true gives the brush stored under the composite
    /// phase key, while false or a failed IsValueValid check leaves the transparent brush.
    /// </summary>
    public class PhaseToBackground : ValueConverterBase<PhaseToBackground>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The transparent default is fetched before the check, so it is what a rejected value
            // returns.
            Brush valueOut = (Brush)RH.Get("RFUI.Brush.Transparent");

            if (IsValueValid)
            {
                // After IsValueValid passes, value must be a boxed bool for this unboxing cast to
                // succeed.
                bool i_phase = (bool)value;

                if (i_phase)
                {
                    valueOut = (Brush)RH.Get("Brush.Curve.Composite_Phase");
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Same pattern as PhaseToBackground with the mute brush: only true changes the background,
    /// false stays transparent.
    /// </summary>
    public class MuteToBackground : ValueConverterBase<MuteToBackground>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush valueOut = (Brush)RH.Get("RFUI.Brush.Transparent");

            if (IsValueValid)
            {
                bool i_mute = (bool)value;

                if (i_mute)
                {
                    valueOut = (Brush)RH.Get("Brush.Processing.Mute");
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Bool-to-brush in the same shape: a true crosspoint enable flag selects its processing brush,
    /// anything else keeps transparent.
    /// </summary>
    public class CrosspointEnableToBackground : ValueConverterBase<CrosspointEnableToBackground>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush valueOut = (Brush)RH.Get("RFUI.Brush.Transparent");

            if (IsValueValid)
            {
                bool i_enable = (bool)value;

                if (i_enable)
                {
                    valueOut = (Brush)RH.Get("Brush.Processing.CrosspointEnable");
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Bool-to-brush again for the auto-mode flag: true selects the auto-mode brush, while false or
    /// a rejected value keeps the transparent default.
    /// </summary>
    public class AutoModeToBackground : ValueConverterBase<AutoModeToBackground>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush valueOut = (Brush)RH.Get("RFUI.Brush.Transparent");

            if (IsValueValid)
            {
                bool i_enable = (bool)value;

                if (i_enable)
                {
                    valueOut = (Brush)RH.Get("Brush.Processing.AutoMode");
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Formats a delay given in seconds as milliseconds with three decimals and the millisecond
    /// unit string. For example, 0.0125 becomes 12.5 and reads "12.500" followed by a space and the
    /// unit; a rejected value prints as 0.000.
    /// </summary>
    public class DelayToDisplayText : ValueConverterBase<DelayToDisplayText>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Single i_Delay_sec = 0;

            if (IsValueValid)
            {
                // value must be a boxed Single here; a boxed double would not unbox to Single.
                i_Delay_sec = (Single)value * 1000; // convert to milliseconds
            }

            // ToString("F3") with no provider formats with the thread's current culture, so the
            // decimal separator follows that culture and not the culture argument.
            return i_Delay_sec.ToString("F3") + " " + SH.Get("RFUI.String.Units.MSEC");
        }

    }

    /// <summary>
    /// Returns the display string for each SYSTEMLEVEL_UNITS member listed below; any other member,
    /// Utility among them, and a rejected value both return String.Empty.
    /// </summary>
    public class UnitsToDisplayName : ValueConverterBase<UnitsToDisplayName>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String valueOut = String.Empty;

            if (IsValueValid) {
                SYSTEMLEVEL_UNITS units = (SYSTEMLEVEL_UNITS)value;
                switch (units)
                {
                    case SYSTEMLEVEL_UNITS.dB:
                        valueOut = SH.Get("RFUI.String.Units.DB");
                        break;
                    case SYSTEMLEVEL_UNITS.dBFS:
                        valueOut = SH.Get("RFUI.String.Units.DBFS");
                        break;
                    case SYSTEMLEVEL_UNITS.dBr:
                        valueOut = SH.Get("RFUI.String.Units.DBR");
                        break;
                    case SYSTEMLEVEL_UNITS.Hz:
                        valueOut = SH.Get("RFUI.String.Units.HZ");
                        break;
                    case SYSTEMLEVEL_UNITS.kHz:
                        valueOut = SH.Get("RFUI.String.Units.KHZ");
                        break;
                    case SYSTEMLEVEL_UNITS.oct:
                        valueOut = SH.Get("RFUI.String.Units.OCT");
                        break;
                    case SYSTEMLEVEL_UNITS.uSec:
                        valueOut = SH.Get("RFUI.String.Units.USEC");
                        break;
                    case SYSTEMLEVEL_UNITS.mSec:
                        valueOut = SH.Get("RFUI.String.Units.MSEC");
                        break;
                    case SYSTEMLEVEL_UNITS.Sec:
                        valueOut = SH.Get("RFUI.String.Units.SEC");
                        break;
                    case SYSTEMLEVEL_UNITS.Min:
                        valueOut = SH.Get("RFUI.String.Units.MIN");
                        break;
                    case SYSTEMLEVEL_UNITS.dBPerSec:
                        valueOut = SH.Get("RFUI.String.Units.DBPERSEC");
                        break;
                    case SYSTEMLEVEL_UNITS.NToOne:
                        valueOut = SH.Get("RFUI.String.Units.NTO1");
                        break;
                    case SYSTEMLEVEL_UNITS.TEMP_F:
                        valueOut = SH.Get("RFUI.String.Units.TEMP_F");
                        break;
                    case SYSTEMLEVEL_UNITS.TEMP_C:
                        valueOut = SH.Get("RFUI.String.Units.TEMP_C");
                        break;
                    case SYSTEMLEVEL_UNITS.DIST_IN:
                        valueOut = SH.Get("RFUI.String.Units.DIST_IN");
                        break;
                    case SYSTEMLEVEL_UNITS.DIST_FT:
                        valueOut = SH.Get("RFUI.String.Units.DIST_FT");
                        break;
                    case SYSTEMLEVEL_UNITS.DIST_CM:
                        valueOut = SH.Get("RFUI.String.Units.DIST_CM");
                        break;
                    case SYSTEMLEVEL_UNITS.DIST_M:
                        valueOut = SH.Get("RFUI.String.Units.DIST_M");
                        break;
                    case SYSTEMLEVEL_UNITS.Percent:
                        valueOut = SH.Get("RFUI.String.Units.PERCENT");
                        break;
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Groups units into parameter categories: decibel levels and the ratio unit go to Level,
    /// frequencies to Filter, time units and dB per second to Dynamics, and everything else, such
    /// as temperature, distance, percent or Utility, to Advanced.
    /// </summary>
    public class UnitsToCategory : ValueConverterBase<UnitsToCategory>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No IsValueValid check guards this cast, so value must already be a boxed
            // SYSTEMLEVEL_UNITS; null or a value of another type throws while unboxing.
            SYSTEMLEVEL_UNITS  units  = (SYSTEMLEVEL_UNITS)value;

            // The initial Level is overwritten on every path through the switch, since default
            // catches all unlisted units.
            PARAMETER_CATEGORY category = PARAMETER_CATEGORY.Level;

            switch (units)
            {
                case SYSTEMLEVEL_UNITS.dB:
                case SYSTEMLEVEL_UNITS.dBFS:
                case SYSTEMLEVEL_UNITS.dBr:
                case SYSTEMLEVEL_UNITS.NToOne:
                    category = PARAMETER_CATEGORY.Level;
                    break;
                case SYSTEMLEVEL_UNITS.Hz:
                case SYSTEMLEVEL_UNITS.kHz:
                    category = PARAMETER_CATEGORY.Filter;
                    break;
                case SYSTEMLEVEL_UNITS.uSec:
                case SYSTEMLEVEL_UNITS.mSec:
                case SYSTEMLEVEL_UNITS.Sec:
                case SYSTEMLEVEL_UNITS.Min:
                case SYSTEMLEVEL_UNITS.dBPerSec:
                    category = PARAMETER_CATEGORY.Dynamics;
                    break;
                default:
                    category = PARAMETER_CATEGORY.Advanced;
                    break;
            }

            return category;
        }

    }

    /// <summary>
    /// Chooses the distance unit from a metric flag: true gives centimetres and false gives inches.
    /// A rejected value yields Utility, which UnitsToDisplayName renders as an empty string and
    /// UnitsToCategory files under Advanced.
    /// </summary>
    public class MetricToDistanceUnits : ValueConverterBase<MetricToDistanceUnits>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SYSTEMLEVEL_UNITS valueOut = SYSTEMLEVEL_UNITS.Utility;

            if (IsValueValid)
            {
                bool i_enable = (bool)value;

                if (i_enable)
                {
                    valueOut = SYSTEMLEVEL_UNITS.DIST_CM;
                }
                else
                {
                    valueOut = SYSTEMLEVEL_UNITS.DIST_IN;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Temperature counterpart of MetricToDistanceUnits: true gives Celsius, false gives
    /// Fahrenheit, and a rejected value gives Utility.
    /// </summary>
    public class MetricToTemperatureUnits : ValueConverterBase<MetricToTemperatureUnits>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SYSTEMLEVEL_UNITS valueOut = SYSTEMLEVEL_UNITS.Utility;

            if (IsValueValid)
            {
                bool i_enable = (bool)value;

                if (i_enable)
                {
                    valueOut = SYSTEMLEVEL_UNITS.TEMP_C;
                }
                else
                {
                    valueOut = SYSTEMLEVEL_UNITS.TEMP_F;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Caption for the sweep button: SWEEP_PAUSED offers Resume, both active directions and
    /// continuous offer Pause, and any other state or a rejected value gives an empty string.
    /// </summary>
    public class PinkSweepCommandToPauseResumeText : ValueConverterBase<PinkSweepCommandToPauseResumeText>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String valueOut = "";

            if (IsValueValid)
            {
                PINK_SWEPT_COMMANDS state = (PINK_SWEPT_COMMANDS)value;
                switch (state)
                {
                    case PINK_SWEPT_COMMANDS.SWEEP_ACTIVE_UP:
                        valueOut = SH.Get("String.ProcPropWin.Misc.SweptPink.Pause");
                        break;
                    case PINK_SWEPT_COMMANDS.SWEEP_ACTIVE_DN:
                        valueOut = SH.Get("String.ProcPropWin.Misc.SweptPink.Pause");
                        break;
                    case PINK_SWEPT_COMMANDS.SWEEP_PAUSED:
                        valueOut = SH.Get("String.ProcPropWin.Misc.SweptPink.Resume");
                        break;
                    case PINK_SWEPT_COMMANDS.SWEEP_CONTINOUS:
                        valueOut = SH.Get("String.ProcPropWin.Misc.SweptPink.Pause");
                        break;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Only SWEEP_ACTIVE_DN hides the overlay; every other state, including numbers outside the
    /// listed members, leaves it Visible.
    /// </summary>
    public class PinkSweepCommandToOverlayVisibility : ValueConverterBase<PinkSweepCommandToOverlayVisibility>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility valueOut = Visibility.Visible;

            // No validity check runs here. value is unboxed as int before the enum conversion, so
            // it must be a boxed int or an int-based enum, and null throws.
            PINK_SWEPT_COMMANDS state = (PINK_SWEPT_COMMANDS)(int)value;
            switch (state)
            {
                case PINK_SWEPT_COMMANDS.SWEEP_ACTIVE_UP:
                    break;
                case PINK_SWEPT_COMMANDS.SWEEP_ACTIVE_DN:
                    valueOut = Visibility.Hidden;
                    break;
                case PINK_SWEPT_COMMANDS.SWEEP_PAUSED:
                    break;
                case PINK_SWEPT_COMMANDS.SWEEP_CONTINOUS:
                    break;
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Width of the shaded area below the sweep start frequency. The frequency is normalized on a
    /// log scale between 20 and 20000. Results at or below 0 give 0, results at or above 100 give
    /// the 420 maximum, and anything between is multiplied by 420, so a normalized 0.5 gives 210.
    /// </summary>
    public class PinkSweepStartFrequencyToShadeWidth : ValueConverterBase<PinkSweepStartFrequencyToShadeWidth>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // 0 width == 20hz, max width (420) == 20000hz
            double valueOut = 0.0;

            if (IsValueValid)
            {
                // Unboxed as Single and widened to double, so the bound value must be a float,
                // unlike PinkSweepFrequencyToPosition, which expects a double.
                double start = (Single)value;
                double startPct = Rooster.View.Utility.TaperHelper.normalizeFloat_LOG(start, 20.0, 20000.0);
                if (startPct <= 0.0)
                {
                    valueOut = 0.0;
                }
                else if (startPct >= 100.0)
                {
                    valueOut = 420.0;
                }
                else
                {
                    valueOut = 420.0 * startPct;
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Mirror of the start shade for the region above the stop frequency, so the width shrinks as
    /// the frequency rises. A normalized result at or below 0 gives the full 420, at or above 100
    /// gives 0, and 0.25 in between gives 420 - 105 = 315.
    /// </summary>
    public class PinkSweepStopFrequencyToShadeWidth : ValueConverterBase<PinkSweepStopFrequencyToShadeWidth>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // max width (420) == 20hz, 0 width == 20000hz
            double valueOut = 0.0;

            if (IsValueValid && IsValueValid)
            {
                double stop = (Single)(value);
                double stopPct = Rooster.View.Utility.TaperHelper.normalizeFloat_LOG(stop, 20.0, 20000.0);
                if (stopPct <= 0.0)
                {
                    valueOut = 420.0;
                }
                else if (stopPct >= 100.0)
                {
                    valueOut = 0.0;
                }
                else
                {
                    valueOut = 420.0 - (420.0 * stopPct);
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Places a marker for the current sweep frequency by setting only the left margin. It uses the
    /// same 20 to 20000 log normalization and 420 span as the shade converters, so marker and
    /// shades line up; a normalized 0.5 puts it at 210.
    /// </summary>
    public class PinkSweepFrequencyToPosition : ValueConverterBase<PinkSweepFrequencyToPosition>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Thickness is a struct, so setting Left changes this local value, which is returned
            // boxed at the end.
            Thickness valueOut = new Thickness(0, 0, 0, 0);
            if (IsValueValid)
            {
                // Here value must be a boxed double, not the Single that the shade converters
                // read.
                double frequency = (double)value;
                double pct = Rooster.View.Utility.TaperHelper.normalizeFloat_LOG(frequency, 20.0, 20000.0);
                if (pct <= 0.0)
                {
                    valueOut.Left = 0;
                }
                else if (pct >= 100.0)
                {
                    valueOut.Left = 420;
                }
                else
                {
                    valueOut.Left = 420.0 * pct;
                }
            }
            return valueOut;
        }
    }

    /// <summary>
    /// Picks the unit by magnitude. Values of 1000 and above are divided by 1000 and passed with
    /// the three-decimal kHz pattern, so 1500 passes 1.5; below 1000 the raw value goes with the
    /// whole-number Hz pattern. A rejected value returns String.Empty.
    /// </summary>
    public class PinkSweepFrequencyToDisplayValue : ValueConverterBase<PinkSweepFrequencyToDisplayValue>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // hz or kHz
            String valueOut = String.Empty;

            if (IsValueValid)
            {
                double frequency = (double)value;
                if (frequency >= 1000)
                {
                    valueOut = SH.Format("{0:F3} kHz", frequency / 1000.0); 
                }
                else
                {
                    valueOut = SH.Format("{0:F0} Hz", frequency);
                }               
            }
            return valueOut;
        }
    }


    /// <summary>
    /// Shows the up-arrow element for SWEEP_ACTIVE_UP and SWEEP_CONTINOUS, so a continuous sweep
    /// displays as upward. Every other state or a rejected value keeps it Hidden.
    /// </summary>
    public class PinkSweepCommandToUpArrowHidden : ValueConverterBase<PinkSweepCommandToUpArrowHidden>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // up arrow with caret up else down caret
            Visibility valueOut = Visibility.Hidden;
            if (IsValueValid)
            {
                PINK_SWEPT_COMMANDS state = (PINK_SWEPT_COMMANDS)value;
                switch (state)
                {
                    case PINK_SWEPT_COMMANDS.SWEEP_ACTIVE_UP:
                        valueOut = Visibility.Visible;
                        break;
                    case PINK_SWEPT_COMMANDS.SWEEP_CONTINOUS:
                        valueOut = Visibility.Visible;
                        break;
                }
            }
            return valueOut;
        }
    }

    /// <summary>
    /// Ramp counterpart of the sweep caption: RAMP_PAUSED offers Resume, the two active and two
    /// continuous modes offer Pause, and unlisted modes or a rejected value give an empty string.
    /// </summary>
    public class PinkRampCommandToPauseResumeText : ValueConverterBase<PinkRampCommandToPauseResumeText>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String valueOut = "";

            if (IsValueValid)
            {
                PINK_RAMPED_MODES state = (PINK_RAMPED_MODES)value;
                switch (state)
                {
                    case PINK_RAMPED_MODES.RAMP_ACTIVE_UP:
                        valueOut = SH.Get("String.ProcPropWin.Misc.RampedPink.Pause");
                        break;
                    case PINK_RAMPED_MODES.RAMP_ACTIVE_DN:
                        valueOut = SH.Get("String.ProcPropWin.Misc.RampedPink.Pause");
                        break;
                    case PINK_RAMPED_MODES.RAMP_PAUSED:
                        valueOut = SH.Get("String.ProcPropWin.Misc.RampedPink.Resume");
                        break;
                    case PINK_RAMPED_MODES.RAMP_CONTINOUS_DN:
                        valueOut = SH.Get("String.ProcPropWin.Misc.RampedPink.Pause");
                        break;
                    case PINK_RAMPED_MODES.RAMP_CONTINOUS_UP:
                        valueOut = SH.Get("String.ProcPropWin.Misc.RampedPink.Pause");
                        break;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// The binding order matters: value[0] is the PINK_RAMPED_MODES mode and value[1] the enabled
    /// flag. A false flag hides the overlay before the mode is read. When enabled, the two
    /// continuous modes hide it, while the active and paused modes, or any unlisted mode, show it.
    /// A failed AreValuesValid check leaves it Visible.
    /// </summary>
    public class PinkRampModeToOverlayVisibility : MultiValueConverterBase<PinkRampModeToOverlayVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility valueOut = Visibility.Visible;

            if (AreValuesValid)
            {
                bool i_enabled = (bool)value[1];
                if (!i_enabled)
                {
                    // Returning early means the mode in value[0] is never unboxed while the
                    // overlay is disabled.
                    return Visibility.Hidden;
                }
                PINK_RAMPED_MODES state = (PINK_RAMPED_MODES)value[0];
                switch (state)
                {
                    case PINK_RAMPED_MODES.RAMP_ACTIVE_UP:
                        valueOut = Visibility.Visible;
                        break;
                    case PINK_RAMPED_MODES.RAMP_ACTIVE_DN:
                        valueOut = Visibility.Visible;
                        break;
                    case PINK_RAMPED_MODES.RAMP_PAUSED:
                        valueOut = Visibility.Visible;
                        break;
                    case PINK_RAMPED_MODES.RAMP_CONTINOUS_DN:
                        valueOut = Visibility.Hidden;
                        break;
                    case PINK_RAMPED_MODES.RAMP_CONTINOUS_UP:
                        valueOut = Visibility.Hidden;
                        break;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Width of the shade below the minimum ramp gain on a 240-pixel span. The gain is normalized
    /// linearly between -100 and 0. Results at or below 0 give 0, at or above 100 give 240, and
    /// between them the result is multiplied by 240, so 0.5 gives 120.
    /// </summary>
    public class PinkRampedMinGainToShadeWidth : ValueConverterBase<PinkRampedMinGainToShadeWidth>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double valueOut = 0.0;

            if (IsValueValid)
            {
                double start = (Single)value;
                double startPct = Rooster.View.Utility.TaperHelper.normalizeFloat_LINEAR(start, -100.0, 0.0);
                if (startPct <= 0.0)
                {
                    valueOut = 0.0;
                }
                else if (startPct >= 100.0)
                {
                    valueOut = 240.0;
                }
                else
                {
                    valueOut = 240.0 * startPct;
                }
            }

            return valueOut;
        }

    }

    /// <summary>
    /// Shade above the maximum ramp gain, mirroring the minimum shade: 240 at or below 0, 0 at or
    /// above 100, and 240 minus 240 times the normalized result in between, so 0.25 gives 180.
    /// </summary>
    public class PinkRampedMaxGainToShadeWidth : ValueConverterBase<PinkRampedMaxGainToShadeWidth>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double valueOut = 0.0;

            if (IsValueValid)
            {
                double start = (Single)value;
                double startPct = Rooster.View.Utility.TaperHelper.normalizeFloat_LINEAR(start, -100.0, 0.0);
                if (startPct <= 0.0)
                {
                    valueOut = 240.0;
                }
                else if (startPct >= 100.0)
                {
                    valueOut = 0.0;
                }
                else
                {
                    valueOut = 240.0 - (240.0 * startPct);
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Marker position for the ramp gain. Unlike the shade converters, the bound value is used as
    /// the factor directly with no normalization: 0.25 puts the left margin at 60, values at or
    /// below 0 pin it to 0, and values at or above 100 pin it to 240.
    /// </summary>
    public class PinkRampGainToPosition : ValueConverterBase<PinkRampGainToPosition>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Thickness valueOut = new Thickness(0, 0, 0, 0);
            if (IsValueValid)
            {
                Single pct = (Single)value;
                if (pct <= 0)
                {
                    valueOut.Left = 0;
                }
                else if (pct >= 100)
                {
                    valueOut.Left = 240;
                }
                else
                {
                    valueOut.Left = 240.0 * pct;
                }
            }
            return valueOut;
        }

   }

    /// <summary>
    /// Shows the up arrow only for RAMP_ACTIVE_UP; RAMP_CONTINOUS_UP is not included, unlike the
    /// continuous case in PinkSweepCommandToUpArrowHidden.
    /// </summary>
    public class PinkRampModeToUpArrowHidden : ValueConverterBase<PinkRampModeToUpArrowHidden>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // up arrow with caret up else down caret
            Visibility valueOut = Visibility.Hidden;
            if (IsValueValid)
            {
                PINK_RAMPED_MODES state = (PINK_RAMPED_MODES)value;
                switch (state)
                {
                    case PINK_RAMPED_MODES.RAMP_ACTIVE_UP:
                        valueOut = Visibility.Visible;
                        break;
                }
            }
            return valueOut;
        }
    }

    /// <summary>
    /// Shows the down arrow only for RAMP_ACTIVE_DN; every other mode or a rejected value keeps it
    /// Hidden.
    /// </summary>
    public class PinkRampModeToDownArrowHidden : ValueConverterBase<PinkRampModeToDownArrowHidden>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // up arrow with caret up else down caret
            Visibility valueOut = Visibility.Hidden;
            if (IsValueValid)
            {
                PINK_RAMPED_MODES state = (PINK_RAMPED_MODES)value;
                switch (state)
                {
                    case PINK_RAMPED_MODES.RAMP_ACTIVE_DN:
                        valueOut = Visibility.Visible;
                        break;
                }
            }
            return valueOut;
        }
    }

    /// <summary>
    /// Only two LED states come out: SOLID for true, and OFF for false or a rejected value.
    /// </summary>
    public class BoolToLedState_Solid : ValueConverterBase<BoolToLedState_Solid>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            LEDState valueOut = LEDState.OFF;

            if (IsValueValid)
            {
                bool state = (bool)value;
                if (state == true)
                {
                    valueOut = LEDState.SOLID;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Title built from the string SH.Get returns for the DSP usage key, followed by the amount
    /// passed with a one-decimal percent pattern; a rejected value shows as 0.
    /// </summary>
    public class DspPowerUsedToUsageTitle : ValueConverterBase<DspPowerUsedToUsageTitle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            float amt = 0;

            if (IsValueValid)
            {
                // value must be a boxed float; a boxed double or int would throw on unboxing.
                amt = (float)value;
            }

            return SH.Get("String.ProcPropWin.ResourceUsage.DspUsed") + SH.Format(" {0:0.0}%", amt);
        }
    }

    /// <summary>
    /// Same composition as DspPowerUsedToUsageTitle, using the delay memory key.
    /// </summary>
    public class DelayMemoryUsedToUsageTitle : ValueConverterBase<DelayMemoryUsedToUsageTitle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            float amt = 0;

            if (IsValueValid)
            {
                amt = (float)value;
            }

            return SH.Get("String.ProcPropWin.ResourceUsage.DelayUsed") + SH.Format(" {0:0.0}%", amt);
        }
    }

    /// <summary>
    /// Tooltip chooser with ordered inputs: value[0] says whether the DSPs vary in size and
    /// value[1] is the delay amount. The alternate text is used only when sizes vary and the amount
    /// is below 100; otherwise the standard tooltip stays. No AreValuesValid check runs, so
    /// value[0] must be a boxed bool.
    /// </summary>
    public class DelayMemoryUsedToolTip : MultiValueConverterBase<DelayMemoryUsedToolTip>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String valueOut = SH.Get("String.ProcPropWin.ResourceUsage.DelayUsed_ToolTip");
            bool dspsVaryInSize = (bool)value[0];
            if (dspsVaryInSize)
            {
                // value[1] is read only when the first flag is true, so its type matters only in
                // that case.
                float amt = (float)value[1];
                if (amt < 100)
                {
                    valueOut = SH.Get("String.ProcPropWin.ResourceUsage.DelayUsed_ToolTip_SingleDSPOver");
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Channel count title: the label plus the integer count in a whole-number pattern, with 0 when
    /// the value is rejected.
    /// </summary>
    public class ExpOutChannelsUsedToUsageTitle : ValueConverterBase<ExpOutChannelsUsedToUsageTitle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int amt = 0;

            if (IsValueValid)
            {
                amt = (int)value;
            }

            return SH.Get("String.ProcPropWin.ResourceUsage.ChannelsUsed") + SH.Format(" {0:0}", amt);
        }
    }

    /// <summary>
    /// Inputs are ordered: value[0] is a float, and value[1] and value[2] are two units. A zero
    /// value[0] keeps the element Collapsed whatever the units. When value[0] is nonzero, the
    /// element becomes Visible only if the two units differ. A failed check also leaves it
    /// Collapsed.
    /// </summary>
    public class UnitsMatchToVisibility : MultiValueConverterBase<UnitsMatchToVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility valueOut = Visibility.Collapsed;

            if (AreValuesValid)
            {
                float rf = (float)value[0];
                SYSTEMLEVEL_UNITS def_u = (SYSTEMLEVEL_UNITS)value[1];
                SYSTEMLEVEL_UNITS ref_u = (SYSTEMLEVEL_UNITS)value[2];

                // This is an exact float comparison, so any nonzero amount, however small, counts.
                if (rf != 0)
                {
                    valueOut = (def_u == ref_u) ?  Visibility.Collapsed : Visibility.Visible;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Passes a name through unchanged, except that an empty string is replaced by the string
    /// SH.Get returns for the None key; a rejected value gives an empty string.
    /// </summary>
    public class ChannelNameToChannelName : ValueConverterBase<ChannelNameToChannelName>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String valueOut = "";

            if (IsValueValid)
            {
                String name = (String)value;
                if (name == "")
                {
                    //if the mono name is empty, use "NONE" string
                    valueOut = SH.Get("String.ProcPropWin.Selectors.None");
                }
                else
                {
                    valueOut = name;
                }
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Appends a colon to the priority number, so 3 becomes "3:" and a rejected value becomes "0:".
    /// </summary>
    public class PriorityNumberToPriorityLabelString : ValueConverterBase<PriorityNumberToPriorityLabelString>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int priorityNumber = 0;

            if (IsValueValid)
            {
                priorityNumber = (int)value;
            }

            return priorityNumber.ToString() + ":";
        }
    }

    /// <summary>
    /// Chooses the yellow LED image for true, and the off image for false or a rejected value.
    /// Because &amp;&amp; short-circuits, value is unboxed only after IsValueValid passes.
    /// </summary>
    public class PrioritySelectionActiveToImage : ValueConverterBase<PrioritySelectionActiveToImage>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource valueOut = (ImageSource)RH.Get("RFUI.Image.LED_Off");

            if (IsValueValid && (bool)value)
            {
                valueOut = (ImageSource)RH.Get("RFUI.Image.LED_Yellow");
            }

            return valueOut;
        }
    }

    /// <summary>
    /// Inputs are ordered: the prompt-open flag, the combine-session-running flag and a room index.
    /// The prompts show only when the prompt is open, no session is running and the index is
    /// exactly 0; any other combination, or a failed check, collapses them.
    /// </summary>
    public class ShowNewUserRoomCombinePrompts : MultiValueConverterBase<ShowNewUserRoomCombinePrompts>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility valueOut = Visibility.Collapsed;

            if (AreValuesValid)
            {
                bool isPromptOpen = (bool)value[0];
                bool isComboSessionRunning = (bool)value[1];
                // value[2] must be a boxed int, and it is tested only for equality with 0.
                int uiNewRoomToCombineWithIndex = (int)value[2];

                if (isPromptOpen == true &&
                    isComboSessionRunning == false &&
                    uiNewRoomToCombineWithIndex == 0)
                {
                    valueOut = Visibility.Visible;
                }
                else
                {
                    valueOut = Visibility.Collapsed;
                }
            }

            return valueOut;
        }
    }
}
