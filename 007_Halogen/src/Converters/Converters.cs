/*
 * Turns view-model state into WPF display values (brushes, visibilities, thicknesses, shadow
 * effects, images, strings, opacities, widths and cursors) for processing blocks, block nodes,
 * wires, preset sources and palette items. Every class overrides DoConvert from ValueConverterBase
 * or MultiValueConverterBase, and none of them declares fields, so each call depends only on its
 * inputs and the RH, SH or cursor lookups it makes. Multi-value converters read their inputs by
 * position, so the binding order in markup must match the indices each one reads. Most converters
 * start from a default result and replace it only when a condition or enum case matches.
 */
using System;
using System.Text;
using Elsalix.BridaNix;
using System.Windows.Data;
using System.Windows.Media;
using Elsalix.Rooster.ViewModel.Enums;
using System.Windows;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel;
using System.Windows.Input;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    #region BlockViewConverters

    /// <summary>
    /// Picks a category brush per block category; the key for each category is built as
    /// "Brush.Processing.Category_" plus a name, except PAGING_ROOM_COMBINE, which uses the
    /// RoomCombine key.
    /// </summary>
    [ValueConversion(typeof(BLOCK_CATEGORY), typeof(Brush))]
    public class BlockCategoryToBrush : ValueConverterBase<BlockCategoryToBrush>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts as null, so any category not listed in the switch returns null rather than a
            // default brush.
            Brush result = null;
            // The unboxing cast needs a boxed BLOCK_CATEGORY; a null value throws here instead of
            // falling through to the null result.
            switch ((BLOCK_CATEGORY)value)
            {
                case BLOCK_CATEGORY.INPUT: result = (Brush)RH.Get("Brush.Processing.Category_Input"); break;
                case BLOCK_CATEGORY.OUTPUT: result = (Brush)RH.Get("Brush.Processing.Category_Output"); break;
                case BLOCK_CATEGORY.DYNAMICS: result = (Brush)RH.Get("Brush.Processing.Category_Dynamics"); break;
                case BLOCK_CATEGORY.FILTERS: result = (Brush)RH.Get("Brush.Processing.Category_Filters"); break;
                case BLOCK_CATEGORY.MISC: result = (Brush)RH.Get("Brush.Processing.Category_Misc"); break;
                case BLOCK_CATEGORY.MIXERS: result = (Brush)RH.Get("Brush.Processing.Category_Mixers"); break;
                case BLOCK_CATEGORY.PAGING_ROOM_COMBINE: result = (Brush)RH.Get("Brush.Processing.Category_RoomCombine"); break;
                case BLOCK_CATEGORY.SELECTORS: result = (Brush)RH.Get("Brush.Processing.Category_Selectors"); break;
            }
            return result;
        }
    }

    /// <summary>
    /// Border brush for blocks: only INPUT and OUTPUT get their category colour, matching what
    /// BlockCategoryToBrush uses for them, so their border blends with the fill.
    /// </summary>
    [ValueConversion(typeof(BLOCK_CATEGORY), typeof(Brush))]
    public class BlockCategoryToBorderBrush : ValueConverterBase<BlockCategoryToBorderBrush>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Default border for every other category, including DYNAMICS, FILTERS, MIXERS and any
            // value not named in the switch.
            Brush result = (Brush)RH.Get("Brush.Processing.Block_Border");
            switch ((BLOCK_CATEGORY)value)
            {
                case BLOCK_CATEGORY.INPUT: result = (Brush)RH.Get("Brush.Processing.Category_Input"); break;
                case BLOCK_CATEGORY.OUTPUT: result = (Brush)RH.Get("Brush.Processing.Category_Output"); break;
            }
            return result;
        }
    }

    /// <summary>
    /// Single-value background for a block: the plain block background, or the primary selection
    /// brush when the bound flag is true.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class IsSelectedToBlockBackground : ValueConverterBase<IsSelectedToBlockBackground>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("Brush.Processing.Block_Background");
            bool isSelected = (bool)value;
            if (isSelected)
            {
                result = (Brush)RH.Get("RFUI.Brush.Selection_Primary");
            }
            return result;
        }
    }

    /// <summary>
    /// Expects value[0] as the selection flag and value[1] as a BLOCK_STATE, so the binding must
    /// supply them in that order.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class BlockStateToBrush : MultiValueConverterBase<BlockStateToBrush>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("Brush.Processing.Block_Background");
            bool isSelected = (bool)value[0];
            // Mute and bypass take priority over selection. For example, selected and MUTED gives
            // the Mute brush, while selected with any other state reaches the default branch and
            // gives Selection_Primary.
            switch ((BLOCK_STATE)value[1])
            {
                case BLOCK_STATE.MUTED: result = (Brush)RH.Get("Brush.Processing.Mute"); break;
                case BLOCK_STATE.BYPASSED: result = (Brush)RH.Get("Brush.Processing.Bypass"); break;
                default:
                    if (isSelected)
                    {
                        result = (Brush)RH.Get("RFUI.Brush.Selection_Primary");
                    }
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// Same state colouring as BlockStateToBrush but from a single BLOCK_STATE value, with no
    /// selection input, so the highlight never appears here.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class BlockStateToBrush_BE : ValueConverterBase<BlockStateToBrush_BE>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("Brush.Processing.Block_Background");
            switch ((BLOCK_STATE)value)
            {
                case BLOCK_STATE.MUTED: result = (Brush)RH.Get("Brush.Processing.Mute"); break;
                case BLOCK_STATE.BYPASSED: result = (Brush)RH.Get("Brush.Processing.Bypass"); break;
            }       
            return result;
        }
    }

    /// <summary>
    /// Gives a one-unit top edge for muted or bypassed blocks and no border otherwise; the
    /// Thickness arguments are left, top, right, bottom.
    /// </summary>
    [ValueConversion(typeof(BLOCK_STATE), typeof(Thickness))]
    public class BlockStateToBorder : ValueConverterBase<BlockStateToBorder>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Thickness result = new Thickness(0, 0, 0, 0);
            if ((BLOCK_STATE)value == BLOCK_STATE.MUTED || (BLOCK_STATE)value == BLOCK_STATE.BYPASSED)
            {
                result = new Thickness(0, 1, 0, 0);
            }
            return result;
        }
    }

    /// <summary>
    /// Returns a new DropShadowEffect with default settings for an unselected element and null for
    /// a selected one, so a selected element shows no shadow. Each unselected conversion allocates
    /// its own effect instance.
    /// </summary>
    [ValueConversion(typeof(BLOCK_STATE), typeof(bool))]
    public class BoolToShadowEffect : ValueConverterBase<BoolToShadowEffect>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isSelected = (bool)value;
            if (!isSelected)
            {
                System.Windows.Media.Effects.DropShadowEffect shadow = new System.Windows.Media.Effects.DropShadowEffect();
                return shadow;
            }
            else
                return null;
        }
    }

    

    /// <summary>
    /// Reads up to six positional values: linking active, preset state, link-source flag, then
    /// master, preset and control link flags. Nothing past value[0] is read when linking is
    /// inactive.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class PresetBlockSourceVisibility : MultiValueConverterBase<PresetBlockSourceVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            //See if we are even in the linking mode currently
            bool islinkingActive = (bool)value[0];
            if (islinkingActive)
            {
                //See if we have a source node
                PRESET_STATE presetState = (PRESET_STATE)value[1];
                bool isLinkSource = (bool)value[2];
                // A stored preset state (active or not) makes the source visible on its own,
                // before any link flags are checked.
                if (presetState == PRESET_STATE.STORED_ACTIVE || presetState == PRESET_STATE.STORED_NOTACTIVE)
                {
                    result = Visibility.Visible;
                }
                else if(isLinkSource)
                {//This block was determined to have a link on it
                    // Positions 3 to 5 are read only when the state is not stored and the block is
                    // a link source. For example, NOTSTORED_ACTIVE with isLinkSource true and only
                    // hasControlLinks true gives Visible; all three false leaves Collapsed.
                    bool hasMasterLink = (bool)value[3];
                    bool hasPresetLinks = (bool)value[4];
                    bool hasControlLinks = (bool)value[5];
                    if (hasMasterLink || hasPresetLinks || hasControlLinks)
                    {
                        result = Visibility.Visible;
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Shows the properties button only when value[0] (mouse over) and value[1] (link active) are
    /// both true; any other combination leaves it collapsed.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BlockPropertiesButtonVisibility : MultiValueConverterBase<BlockPropertiesButtonVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            bool isMouseOver = (bool)value[0];
            bool isLinkActive = (bool)value[1];
            
            if (isMouseOver)
            {
                if (isLinkActive)
                {
                    result = Visibility.Visible;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Unlike PresetBlockSourceVisibility, this has no linking-mode gate and ignores link counts:
    /// being a link source or holding a stored state is enough to make it visible.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class PresetLinkSourceVisibility : MultiValueConverterBase<PresetLinkSourceVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            //See if we have a source node
            PRESET_STATE presetState = (PRESET_STATE)value[0];
            bool isLinkSource = (bool)value[1];
            if (isLinkSource || presetState == PRESET_STATE.STORED_ACTIVE || presetState == PRESET_STATE.STORED_NOTACTIVE)
            {
                result = Visibility.Visible;
            }
            return result;
        }
    }

    /// <summary>
    /// Sets IgnoreInvalidValues on the base, and DoConvert checks AreValuesValid before unboxing;
    /// when that check fails the result stays Collapsed.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class PresetControlSourceVisibility : MultiValueConverterBase<PresetControlSourceVisibility>
    {
        public PresetControlSourceVisibility()
        {
            IgnoreInvalidValues = true;
        }

        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            if (AreValuesValid)
            {
                PRESET_STATE presetState = (PRESET_STATE)value[0];
                bool isLinkSource = (bool)value[1];
                bool isPresetSource = (bool)value[2];
                // A block that is already a preset source is hidden whatever its state; otherwise
                // the same rule as PresetLinkSourceVisibility applies.
                if (!isPresetSource)
                {
                    if (isLinkSource || presetState == PRESET_STATE.STORED_ACTIVE || presetState == PRESET_STATE.STORED_NOTACTIVE)
                    {
                        result = Visibility.Visible;
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Also sets IgnoreInvalidValues; when AreValuesValid is false it falls back to the unstored
    /// panel background instead of unboxing the inputs.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(System.Windows.Media.Brush))]
    public class PresetSourceBackground : MultiValueConverterBase<PresetSourceBackground>
    {
        public PresetSourceBackground()
        {
            IgnoreInvalidValues = true;
        }

        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (AreValuesValid)
            {
                bool hasLink = (bool)value[0];
                // A link overrides preset state, and value[1] is read only when there is no link.
                if (hasLink)
                {
                    return (System.Windows.Media.Brush)RH.Get("RFUI.Brush.Selection_Shaded");
                }
                else
                {
                    PRESET_STATE presetState = (PRESET_STATE)value[1];
                    // Only the two NOTSTORED states get the plain panel background; any other
                    // state, including values outside the named cases, gets the stored background.
                    if (presetState == PRESET_STATE.NOTSTORED_ACTIVE || presetState == PRESET_STATE.NOTSTORED_NOTACTIVE)
                    {
                        return (System.Windows.Media.Brush)RH.Get("Brush.Presets.Panel_Background");
                    }
                    else
                    {
                        return (System.Windows.Media.Brush)RH.Get("Brush.Presets.Panel_Background_Stored");
                    }
                }
            }
            else
            {
                return (System.Windows.Media.Brush)RH.Get("Brush.Presets.Panel_Background");
            }
        }
    }

    /// <summary>
    /// Normal preset-source icon: both NOTSTORED states and any unnamed state share the NotStored
    /// image, and the stored states split on active versus not active.
    /// </summary>
    [ValueConversion(typeof(PRESET_STATE), typeof(ImageSource))]
    public class PresetSourceImage : ValueConverterBase<PresetSourceImage>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PRESET_STATE state = (PRESET_STATE)value;

            switch (state)
            {
                case PRESET_STATE.NOTSTORED_ACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored");
                case PRESET_STATE.NOTSTORED_NOTACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored");
                case PRESET_STATE.STORED_NOTACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_Stored_NotActive");
                case PRESET_STATE.STORED_ACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_Stored_Active");
                default: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored");
            }
        }
    }

    /// <summary>
    /// Hover variant of PresetSourceImage with the same case mapping; each key adds a "_Hot" suffix
    /// to the matching normal key.
    /// </summary>
    [ValueConversion(typeof(PRESET_STATE), typeof(ImageSource))]
    public class PresetSourceImage_Hot : ValueConverterBase<PresetSourceImage_Hot>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PRESET_STATE state = (PRESET_STATE)value;

            switch (state)
            {
                case PRESET_STATE.NOTSTORED_ACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored_Hot");
                case PRESET_STATE.NOTSTORED_NOTACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored_Hot");
                case PRESET_STATE.STORED_NOTACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_Stored_NotActive_Hot");
                case PRESET_STATE.STORED_ACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_Stored_Active_Hot");
                default: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored_Hot");
            }
        }
    }

    /// <summary>
    /// Pressed variant with the same mapping, using "_Down" keys; a new preset state needs a
    /// matching case in all three image converters.
    /// </summary>
    [ValueConversion(typeof(PRESET_STATE), typeof(ImageSource))]
    public class PresetSourceImage_Down : ValueConverterBase<PresetSourceImage_Down>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PRESET_STATE state = (PRESET_STATE)value;

            switch (state)
            {
                case PRESET_STATE.NOTSTORED_ACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored_Down");
                case PRESET_STATE.NOTSTORED_NOTACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored_Down");
                case PRESET_STATE.STORED_NOTACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_Stored_NotActive_Down");
                case PRESET_STATE.STORED_ACTIVE: return (ImageSource)RH.Get("Image.Presets.Presetable_Stored_Active_Down");
                default: return (ImageSource)RH.Get("Image.Presets.Presetable_NotStored_Down");
            }
        }
    }

    /// <summary>
    /// Produces the text from SH.Get for the active linking key when the flag is true, and an empty
    /// string otherwise, so the bound text is never null.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class LinkActiveToActivityString : ValueConverterBase<LinkActiveToActivityString>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isActive = (bool)value;
            string result = "";
            if (isActive)
            {
                result = SH.Get("String.Linking.Activity.Active");
            }
            else{
                result = "";
            }
            return result;
        }
    }




    /// <summary>
    /// Expects five positional flags: mouse over, drag source, drag target, wire, configured. The
    /// result is Hidden rather than Collapsed, so the element keeps its layout space.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BlockNodeRemoveVisiblity : MultiValueConverterBase<BlockNodeRemoveVisiblity>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Hidden;

            bool isMouseOver = (bool)value[0];
            bool isDragSource = (bool)value[1];
            bool isDragTarget = (bool)value[2];
            bool isWire = (bool)value[3];
            bool isConfigured = (bool)value[4];

            // A configured endpoint is always hidden, even when hovered or dragged.
            if (isConfigured)
            {
                result = Visibility.Hidden;
            }
            else if (isMouseOver || isDragSource || isDragTarget)
            {
                // Interaction alone is not enough; the endpoint must also be a wire. For example,
                // mouse over true, wire true and configured false gives Visible, and the same with
                // wire false stays Hidden.
                if (isWire)
                {
                    result = Visibility.Visible;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Reads only positions 2 (drag target) and 3 (muted), but the binding must still supply at
    /// least four values for those indices to exist.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class BlockNodeTextColor : MultiValueConverterBase<BlockNodeTextColor>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("RFUI.Brush.Text_Dark");

            bool isDragTarget = (bool)value[2];
            bool isMuted = (bool)value[3];

            // Drag target takes precedence, so a muted node that is also a drag target gets the
            // medium-dark text.
            if (isDragTarget)
            {
                result = (Brush)RH.Get("RFUI.Brush.Text_MediumDark");
            }
            else if (isMuted)
            {
                result = (Brush)RH.Get("RFUI.Brush.Text_Light");
            }

            return result;
        }
    }

    /// <summary>
    /// Expects seven positional values: mouse over, drag source, drag target, muted, bypassed,
    /// dim-block flag and an INTERNAL_NODE_TYPE. The dim flag at position 5 is read first and
    /// decides which group is used.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class BlockNodeBackground : MultiValueConverterBase<BlockNodeBackground>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("Brush.Processing.Node_Background");
            bool isDimBlock = (bool)value[5];
            if (!isDimBlock)
            {
                bool isMouseOver = (bool)value[0];
                bool isDragSource = (bool)value[1];
                bool isDragTarget = (bool)value[2];
                bool isMuted = (bool)value[3];
                bool isBypassed = (bool)value[4];

                // The order sets the priority: hover or drag source, then drag target, then mute,
                // then bypass. For example, muted and bypassed both true with no interaction gives
                // the Mute brush.
                if (isMouseOver || isDragSource)
                {
                    result = (Brush)RH.Get("RFUI.Brush.Selection_Secondary");
                }
                else if (isDragTarget)
                {
                    result = (Brush)RH.Get("Brush.Processing.Node_GhostBackground");
                }
                else if (isMuted)
                {
                    result = (Brush)RH.Get("Brush.Processing.Mute");
                }
                else if (isBypassed)
                {
                    result = (Brush)RH.Get("Brush.Processing.Bypass");
                }
            }
            else
            {
                // In a dim block the interaction and state flags are not read; only INPUT and
                // OUTPUT node types change colour, and any other type keeps Node_Background.
                INTERNAL_NODE_TYPE type = (INTERNAL_NODE_TYPE)value[6];
                switch (type)
                {
                    case INTERNAL_NODE_TYPE.INPUT:
                        result = (Brush)RH.Get("Brush.Processing.Node_InternalInput");
                        break;
                    case INTERNAL_NODE_TYPE.OUTPUT:
                        result = (Brush)RH.Get("Brush.Processing.Node_InternalOutput");
                        break;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Hides the node only for an unconfigured wire. Non-wire endpoints and configured ones are
    /// visible, which is the reverse of the wire case in BlockNodeRemoveVisiblity.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class EndPointStateToNodeVisibility : MultiValueConverterBase<EndPointStateToNodeVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            bool isWire = (bool)value[0];
            bool isConfigured = (bool)value[1];

            if( !isWire || isConfigured )
            {
                result = Visibility.Visible;
            }

            return result;
        }
    }

    /// <summary>
    /// Hover wins. The configured flag at position 1 is read only when the mouse is not over the
    /// wire, so hovering an invalid wire shows the selection colour.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class WireStateToFillBrush : MultiValueConverterBase<WireStateToFillBrush>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = null;

            bool isMouseOver = (bool)value[0];
            if( isMouseOver)
            {
                result = (Brush)RH.Get("RFUI.Brush.Selection_Primary");
            }

            else
            {
                bool isConfigured = (bool)value[1];
                if (isConfigured)
                {
                    result = (Brush)RH.Get("Brush.Processing.Node_Background");
                }
               
                else
                {
                    result = (Brush)RH.Get("Brush.Processing.Wire_Invalid");
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Single-value form of WireStateToFillBrush with no hover input: configured wires get the node
    /// background, unconfigured ones the invalid-wire brush.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class WireStateToFillBrush_BE : ValueConverterBase<WireStateToFillBrush_BE>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("Brush.Processing.Node_Background");

            bool isConfigured = (bool)value;
            if( !isConfigured )
            {
                result = (Brush)RH.Get("Brush.Processing.Wire_Invalid");
            }

            return result;
        }
    }


    /// <summary>
    /// A null result leaves the stroke solid for configured wires. Unconfigured wires get a dash
    /// array with a single entry of 3, measured in units of stroke thickness, so the line is drawn
    /// dashed.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(DoubleCollection))]
    public class WireStateToDashArray : ValueConverterBase<WireStateToDashArray>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DoubleCollection result = null;

            bool isConfigured = (bool)value;
            if (!isConfigured)
            {
                result = new DoubleCollection();
                result.Add(3);
            }

            return result;
        }
    }

    /// <summary>
    /// Positions are processing-workspace flag, block count and prompt-shown flag; the block count
    /// must be a boxed int for the cast to succeed.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class ShowNewUserProcessingPrompts : MultiValueConverterBase<ShowNewUserProcessingPrompts>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            bool isProcessingWS = (bool)value[0];
            int blockCount = (int)value[1];
            bool hasPromptPopped = (bool)value[2];

            // All three must hold. For example, in the processing workspace with 0 blocks and no
            // prompt yet, the result is Visible; a single block or a prompt already shown keeps it
            // Collapsed.
            if (isProcessingWS && blockCount == 0 && !hasPromptPopped)
            {
                result = Visibility.Visible;
            }
      
            return result;
        }
    }

    /// <summary>
    /// Visible only when IO is selected and the device at position 1 is in family Z. Because
    /// &amp;&amp; short-circuits, the device is dereferenced only when the IO flag is true.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class IOPaletteTab_DeviceVisibility : MultiValueConverterBase<IOPaletteTab_DeviceVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            bool isIOSelected = (bool)value[0];
            Device_VM device = (Device_VM)value[1];

            if (isIOSelected && device.Family == FAMILY_TYPE.Z)
            {
                result = Visibility.Visible;
            }

            return result;
        }
    }

    /// <summary>
    /// An enabled block is drawn fully opaque and a disabled one at 0.25; the room palette
    /// converter below maps true the other way round.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Double))]
    public class Palette_IsBlockEnabledToOpacity : ValueConverterBase<Palette_IsBlockEnabledToOpacity>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double result = 1.0;

            bool isBlockEnabled = (bool)value;
            if (!isBlockEnabled)
            {
                result = 0.25;
            }

            return result;
        }
    }

    [ValueConversion(typeof(bool), typeof(Double))]
    // this converts a bool [true/false] to an opacity [1/0.25]
    public class RoomPalette_IsBlockInLayoutToOpacity : ValueConverterBase<RoomPalette_IsBlockInLayoutToOpacity>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool inLayout = (bool)value;
            double opacityMatch = 0.25;
            double opacityNotMatch = 1.0;

            // is it already in the layout?
            // yes --> opacity = 0.25
            // no --> opacity = 1.0
            return inLayout ? opacityMatch : opacityNotMatch;
        }
    }

    /// <summary>
    /// Gives true only for (false, false), the same condition RoomPaletteItemCursor uses to switch
    /// from the default cursor.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    // this converts a multivalue bool [isEnabled, inLayout] to a bool [true/false]
    public class RoomPalette_IsItemEnabled : MultiValueConverterBase<RoomPalette_IsItemEnabled>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isEnabled = (bool)value[0];
            bool inLayout = (bool)value[1];

            // is it neither enabled nor in the layout already?
            // yes --> true
            // no --> false
            return (!isEnabled && (!inLayout));
        }
    }

    /// <summary>
    /// Converts through a new ElsalixCursorTypeToCursor on each call, first for DEFAULT and then,
    /// when needed, for the type at position 2.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Cursor))]
    public class RoomPaletteItemCursor : MultiValueConverterBase<RoomPaletteItemCursor>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ElsalixCursorTypeToCursor rctc = new ElsalixCursorTypeToCursor();
            Cursor result = (Cursor)rctc.Convert(BridaNix.Utilities.ElsalixCursorType.DEFAULT, null, null, null);

            bool isEnabled = (bool)value[0];
            bool isAlreadyInLayout = (bool)value[1];

            // The cursor type at value[2] is read and converted only when the item is neither
            // enabled nor already in the layout; otherwise the DEFAULT cursor is returned.
            if (!isEnabled && !isAlreadyInLayout)
            {
                result = (Cursor)rctc.Convert((BridaNix.Utilities.ElsalixCursorType)value[2], null, null, null);
            }
            return result;
        }
    }

    /// <summary>
    /// Wall version of the room palette cursor with no layout check: the cursor type comes from
    /// position 1 and is used whenever the enabled flag is false.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Cursor))]
    public class WallPaletteItemCursor : MultiValueConverterBase<WallPaletteItemCursor>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ElsalixCursorTypeToCursor rctc = new ElsalixCursorTypeToCursor();
            Cursor result = (Cursor)rctc.Convert(BridaNix.Utilities.ElsalixCursorType.DEFAULT, null, null, null);

            bool isEnabled = (bool)value[0];

            if (!isEnabled)
            {
                result = (Cursor)rctc.Convert((BridaNix.Utilities.ElsalixCursorType)value[1], null, null, null);
            }
            return result;
        }
    }

    /// <summary>
    /// Maps an integer size to a width: 6 gives 169, 5 gives 147 and 4 gives 125, each step 22
    /// apart. Every other value, such as 3 or 7, gives 82.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Double))]
    public class RoomCombinationWidth : ValueConverterBase<RoomCombinationWidth>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The input must be a boxed int, even though the ValueConversion attribute names bool.
            int size = (int)value;
            switch (size)
            {
                case 6: return 169d;
                case 5: return 147d;
                case 4: return 125d;
                default: return 82d;
            }



        }
    }

    /// <summary>
    /// When IO is selected, only XCVer1T devices show the tab; when it is not, EIO and XMPT devices
    /// show it instead.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class ControlPaletteTab_DeviceVisibility : MultiValueConverterBase<ControlPaletteTab_DeviceVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;

            bool isIOSelected = (bool)value[0];
            // Unlike IOPaletteTab_DeviceVisibility, every branch reads device.Family, so position
            // 1 must hold a non-null Device_VM whatever the IO flag is.
            Device_VM device = (Device_VM)value[1];

            if( isIOSelected )
            {
                if( device.Family == FAMILY_TYPE.XCVer1T)
                {
                    result = Visibility.Visible;
                }
            }
            else if( device.Family == FAMILY_TYPE.EIO || device.Family == FAMILY_TYPE.XMPT)
            {
                result = Visibility.Visible;
            }
            

            return result;
        }
    }
    #endregion
}
