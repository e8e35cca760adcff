/*
 * Produces display text for crossover settings: names for FILTER_TYPE_ORDER values, plus button
 * text and a tooltip for a bool mode flag. The two filter-type converters run the same switch.
 * They build most names by passing a format string, a filter family string and a number to
 * SH.Format, and the _Long variant then appends a fixed suffix. Every converter starts from an
 * empty string and fills it only when the base class's IsValueValid check passes. The mode
 * converters pick one of two keys by the bool, and the tooltip converter uses the _ToolTip forms
 * of the same keys.
 */
using System;
using System.Globalization;
using System.Windows;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// Names one filter order for display. NONE maps to the Off string without formatting, and any
    /// value not in the switch leaves the result empty.
    /// </summary>
    public class CrossoverFilterTypeToDisplayName_Foo : ValueConverterBase<CrossoverFilterTypeToDisplayName_Foo>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty fallback, returned when the check fails, on the early return below, or for an
            // unlisted value.
            string result = string.Empty;

            if (IsValueValid)
            {
                // System.Convert.ToString returns an empty string for null as well as for an empty
                // string. This early return therefore keeps a null or empty value away from the
                // enum cast below.
                if (System.Convert.ToString(value) == "")
                {
                    return result;
                }
                var filterTypeOredr = (FILTER_TYPE_ORDER)value;

                switch (filterTypeOredr)
                {
                    // _1ST is the only case whose number is not taken from the enum name's suffix;
                    // it passes the First family string and 6.
                    case FILTER_TYPE_ORDER._1ST: 
                        result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.First"), 6);
                        break;

                    // Each case below fills the same format with a family string (the LR, BW or
                    // BES key) and the number in the enum name. For example, _LR_24 calls
                    // SH.Format with the format string, the LR string and 24.
                    case FILTER_TYPE_ORDER._LR_12: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 12);
                        break;

                    case FILTER_TYPE_ORDER._LR_24: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 24);
                        break;

                    case FILTER_TYPE_ORDER._LR_36: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 36);
                        break;

                    case FILTER_TYPE_ORDER._LR_48: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 48);
                        break;

                    // The BW cases run from 12 to 48 in steps of 6, so they include 18, 30 and 42,
                    // which the LR cases lack.
                    case FILTER_TYPE_ORDER._BW_12: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 12);
                        break;

                    case FILTER_TYPE_ORDER._BW_18: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 18);
                        break;

                    case FILTER_TYPE_ORDER._BW_24: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 24);
                        break;

                    case FILTER_TYPE_ORDER._BW_30: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 30);
                        break;

                    case FILTER_TYPE_ORDER._BW_36: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 36);
                        break;

                    case FILTER_TYPE_ORDER._BW_42: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 42);
                        break;

                    case FILTER_TYPE_ORDER._BW_48: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 48);
                        break;

                    // The BES cases cover the same numbers as the BW cases: 12, 18, 24, 30, 36, 42
                    // and 48.
                    case FILTER_TYPE_ORDER._BES_12: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 12);
                        break;

                    case FILTER_TYPE_ORDER._BES_18: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 18);
                        break;

                    case FILTER_TYPE_ORDER._BES_24: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 24);
                        break;

                    case FILTER_TYPE_ORDER._BES_30: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 30);
                        break;

                    case FILTER_TYPE_ORDER._BES_36: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 36);
                        break;

                    case FILTER_TYPE_ORDER._BES_42: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 42);
                        break;

                    case FILTER_TYPE_ORDER._BES_48: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 48);
                        break;

                    // NONE skips SH.Format and returns the Off string as it is.
                    case FILTER_TYPE_ORDER.NONE: result = SH.Get("String.ProcPropWin.Filters.FilterType.Off");
                        break;
                }
            }

            return result;
        }
        #endregion // Methods
    }

    /// <summary>
    /// Builds the same name as CrossoverFilterTypeToDisplayName_Foo through a copy of its switch,
    /// then appends a fixed suffix. A change to one switch has to be repeated in the other to keep
    /// the two names in step.
    /// </summary>
    public class CrossoverFilterTypeToDisplayName_Long : ValueConverterBase<CrossoverFilterTypeToDisplayName_Long>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty start, so a failed check still ends up as the suffix alone once the line after
            // the switch runs.
            string result = string.Empty;

            if (IsValueValid)
            {
                // This early return exits before the suffix is appended, so a null or empty value
                // gives an empty string rather than the suffix alone.
                if (System.Convert.ToString(value) == "")
                {
                    return result;
                }
                var filterTypeOredr = (FILTER_TYPE_ORDER)value;

                switch (filterTypeOredr)
                {
                    case FILTER_TYPE_ORDER._1ST:
                        // Same arguments as the matching case in
                        // CrossoverFilterTypeToDisplayName_Foo: the First string and 6.
                        result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.First"), 6);
                        break;

                    case FILTER_TYPE_ORDER._LR_12: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 12);
                        break;

                    case FILTER_TYPE_ORDER._LR_24: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 24);
                        break;

                    case FILTER_TYPE_ORDER._LR_36: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 36);
                        break;

                    case FILTER_TYPE_ORDER._LR_48: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.LR"), 48);
                        break;

                    case FILTER_TYPE_ORDER._BW_12: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 12);
                        break;

                    case FILTER_TYPE_ORDER._BW_18: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 18);
                        break;

                    case FILTER_TYPE_ORDER._BW_24: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 24);
                        break;

                    case FILTER_TYPE_ORDER._BW_30: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 30);
                        break;

                    case FILTER_TYPE_ORDER._BW_36: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 36);
                        break;

                    case FILTER_TYPE_ORDER._BW_42: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 42);
                        break;

                    case FILTER_TYPE_ORDER._BW_48: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BW"), 48);
                        break;

                    case FILTER_TYPE_ORDER._BES_12: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 12);
                        break;

                    case FILTER_TYPE_ORDER._BES_18: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 18);
                        break;

                    case FILTER_TYPE_ORDER._BES_24: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 24);
                        break;

                    case FILTER_TYPE_ORDER._BES_30: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 30);
                        break;

                    case FILTER_TYPE_ORDER._BES_36: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 36);
                        break;

                    case FILTER_TYPE_ORDER._BES_42: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 42);
                        break;

                    case FILTER_TYPE_ORDER._BES_48: result = SH.Format(SH.Get("String.ProcPropWin.Filters.XOver.FilterTypeOrder.Format"), SH.Get("String.ProcPropWin.Filters.FilterType.BES"), 48);
                        break;

                    // NONE gives the Off string, which also gets the suffix below.
                    case FILTER_TYPE_ORDER.NONE: result = SH.Get("String.ProcPropWin.Filters.FilterType.Off");
                        break;
                }
            }

            // Runs after the IsValueValid block, so it applies even when the check fails or the
            // value is unlisted. A failed check yields just " - Foo Longer!", while NONE yields
            // the Off string followed by the suffix.
            result += " - Foo Longer!";

            return result;
        }
        #endregion // Methods
    }


    /// <summary>
    /// Picks button text from a bool: true gives the text for the ToAdvanced key, false the text
    /// for the ToSimple key, and a failed check an empty string.
    /// </summary>
    public class CrossoverModeToButtonName : ValueConverterBase<CrossoverModeToButtonName>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;

            if (IsValueValid)
            {
                // value must be a boxed bool here.
                bool isChecked = (bool)value;

                if (isChecked)
                {
                    result = SH.Get("String.ProcPropWin.Filters.XOver.ToAdvanced");
                }
                else
                {
                    result = SH.Get("String.ProcPropWin.Filters.XOver.ToSimple");
                }
            }

            return result;
        }
        #endregion // Methods

    }

    /// <summary>
    /// Tooltip counterpart of CrossoverModeToButtonName, using the same bool mapping with _ToolTip
    /// keys. When both are bound to the same value, the button text and the tooltip name the same
    /// direction.
    /// </summary>
    public class CrossoverModeToButtonName_ToolTip : ValueConverterBase<CrossoverModeToButtonName_ToolTip>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty when the check fails, matching the empty button text in that case.
            string result = string.Empty;

            if (IsValueValid)
            {
                bool isChecked = (bool)value;

                if (isChecked)
                {
                    result = SH.Get("String.ProcPropWin.Filters.XOver.ToAdvanced_ToolTip");
                }
                else
                {
                    result = SH.Get("String.ProcPropWin.Filters.XOver.ToSimple_ToolTip");
                }
            }

            return result;
        }
        #endregion // Methods

    }
}
