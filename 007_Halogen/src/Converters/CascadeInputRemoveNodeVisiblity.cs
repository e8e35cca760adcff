/*
 * Decides whether the remove control on a cascade input node is shown, using three booleans:
 * remove-enabled, mouse hover and pointer.
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class CascadeInputRemoveNodeVisiblity : MultiValueConverterBase<CascadeInputRemoveNodeVisiblity> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Hidden;

            bool removeEnabled = (bool)value[0];
            bool isMouseHover = (bool)value[1];
            bool isPointer = (bool)value[2];

            // Any one true flag shows the control; only all three false hides it, and it is Hidden
            // so the node's layout does not shift.
            if(removeEnabled || isMouseHover || isPointer)
            {
                visibility = Visibility.Visible; 
            }

            return visibility;
        }

    }
}
