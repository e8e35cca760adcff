/*
 * Maps a BLOCK_STATE_CHECKBOX_TYPE value to what a block-state check box shows: its label text,
 * its tooltip text, whether it appears in the mute slot or the linkable-mute slot, and its
 * background brush. Each converter starts from a fallback result and replaces it only when the
 * base class's IsValueValid or AreValuesValid check passes, so a failed check returns the
 * fallback. The two visibility converters split the same input between two slots. The background
 * converter also needs the check box's checked state as a second bound value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// Picks the label by the key passed to SH.Get; the mic and line variants of each mute share
    /// one key, so they read the same.
    /// </summary>
    public class BlockStateCheckBoxTypeToDisplayName : ValueConverterBase<BlockStateCheckBoxTypeToDisplayName>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returned unchanged when the check fails or the value matches no case, which includes
            // NONE and any value not listed in the switch.
            string result = string.Empty;

            if (IsValueValid)
            {
                var type = (BLOCK_STATE_CHECKBOX_TYPE)value;

                switch (type)
                {
                    case BLOCK_STATE_CHECKBOX_TYPE.BYPASS:
                        result = SH.Get("String.ProcPropWin.Bypass");
                        break;

                    case BLOCK_STATE_CHECKBOX_TYPE.BYPASS_ALL:
                        result = SH.Get("String.ProcPropWin.BypassAll");
                        break;

                    // MUTE_MIC and MUTE_LINE fall through to one key, so the label does not tell
                    // mic from line.
                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_MIC:
                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINE:
                        result = SH.Get("String.ProcPropWin.Mute");
                        break;

                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_MIC:
                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_LINE:
                        result = SH.Get("String.ProcPropWin.MuteAll");
                        break;
                }
            }

            return result;
        }
        #endregion // Methods

    }

    /// <summary>
    /// Uses the same grouping as BlockStateCheckBoxTypeToDisplayName, with each key carrying the
    /// _ToolTip suffix, so a new enum case has to be added to both switches to keep label and
    /// tooltip in step.
    /// </summary>
    public class BlockStateCheckBoxTypeToToolTip : ValueConverterBase<BlockStateCheckBoxTypeToToolTip>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays empty for NONE, for unlisted values, or when the check fails.
            string result = string.Empty;

            if (IsValueValid)
            {
                var type = (BLOCK_STATE_CHECKBOX_TYPE)value;

                switch (type)
                {
                    case BLOCK_STATE_CHECKBOX_TYPE.BYPASS:
                        result = SH.Get("String.ProcPropWin.Bypass_ToolTip");
                        break;

                    case BLOCK_STATE_CHECKBOX_TYPE.BYPASS_ALL:
                        result = SH.Get("String.ProcPropWin.BypassAll_ToolTip");
                        break;

                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_MIC:
                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINE:
                        result = SH.Get("String.ProcPropWin.Mute_ToolTip");
                        break;

                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_MIC:
                    case BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_LINE:
                        result = SH.Get("String.ProcPropWin.MuteAll_ToolTip");
                        break;
                }
            }

            return result;
        }
        #endregion // Methods

    }

    /// <summary>
    /// Shows the ordinary mute slot for both bypass types and the two mic mute types. MUTE_LINE and
    /// MUTE_ALL_LINE are left to BlockStateCheckBoxTypeToVisibility_LinkableMute, so for each of
    /// the six named non-NONE values exactly one of the two converters returns Visible.
    /// </summary>
    public class BlockStateCheckBoxTypeToVisibility_Mute : ValueConverterBase<BlockStateCheckBoxTypeToVisibility_Mute>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Collapsed rather than Hidden, so a failed check or a NONE type takes no layout
            // space.
            Visibility result = Visibility.Collapsed;

            if (IsValueValid)
            {
                var type = (BLOCK_STATE_CHECKBOX_TYPE)value;

                if (type == BLOCK_STATE_CHECKBOX_TYPE.BYPASS ||
                    type == BLOCK_STATE_CHECKBOX_TYPE.BYPASS_ALL ||
                    type == BLOCK_STATE_CHECKBOX_TYPE.MUTE_MIC ||
                    type == BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_MIC)
                {
                    result = Visibility.Visible;
                }
            }

            return result;
        }
        #endregion // Methods
    }

    /// <summary>
    /// Complement of the mute-slot converter: Visible only for the two line mute types, and
    /// Collapsed for everything else, including NONE and the bypass types.
    /// </summary>
    public class BlockStateCheckBoxTypeToVisibility_LinkableMute : ValueConverterBase<BlockStateCheckBoxTypeToVisibility_LinkableMute>
    {
        #region Methods
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            if (IsValueValid)
            {
                var type = (BLOCK_STATE_CHECKBOX_TYPE)value;

                if (type == BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINE ||
                    type == BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_LINE)
                {
                    result = Visibility.Visible;
                }
            }

            return result;
        }
        #endregion // Methods

    }

    /// <summary>
    /// Multi-binding converter: value[0] must be the BLOCK_STATE_CHECKBOX_TYPE and value[1] the
    /// checked state as a bool, in that order.
    /// </summary>
    public class BlockStateCheckBoxTypeToBackground : MultiValueConverterBase<BlockStateCheckBoxTypeToBackground>
    {
        #region Methods
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fallback brush for a failed check, a NONE type or an unchecked box; it is fetched
            // through RH.Get on every call.
            Brush result = (Brush)RH.Get("RFUI.Brush.Panel_Medium");

            if (AreValuesValid)
            {
                var type = (BLOCK_STATE_CHECKBOX_TYPE)value[0];

                // NONE is tested before value[1] is read, so for a NONE type the second value is
                // never cast.
                if (type != BLOCK_STATE_CHECKBOX_TYPE.NONE)
                {
                    bool isChecked = (bool)value[1];

                    // Example: (MUTE_LINE, true) gives the Mute brush, (MUTE_LINE, false) keeps
                    // the panel brush, and (BYPASS_ALL, true) gives the Bypass brush.
                    if (isChecked)
                    {
                        switch (type)
                        {
                            case BLOCK_STATE_CHECKBOX_TYPE.BYPASS:
                            case BLOCK_STATE_CHECKBOX_TYPE.BYPASS_ALL:
                                result = (Brush)RH.Get("Brush.Processing.Bypass");
                                break;

                            case BLOCK_STATE_CHECKBOX_TYPE.MUTE_MIC:
                            case BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINE:
                            case BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_MIC:
                            case BLOCK_STATE_CHECKBOX_TYPE.MUTE_ALL_LINE:
                                result = (Brush)RH.Get("Brush.Processing.Mute");
                                break;
                        }
                    }
                }
            }

            return result;
        }
        #endregion // Methods
    }
}
