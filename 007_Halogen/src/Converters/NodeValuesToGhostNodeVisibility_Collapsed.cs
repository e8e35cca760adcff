/*
 * Decides whether a node is shown, using an add-allowed flag in value[0] and a ghost flag in
 * value[1].
 */
using System;
using System.Windows;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class NodeValuesToGhostNodeVisibility_Collapsed : MultiValueConverterBase<NodeValuesToGhostNodeVisibility_Collapsed> 
    {
        public override object DoConvert(Object[] value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Visible;

            bool addAllowed = (bool)value[0];
            bool isGhost = (bool)value[1];


            // Only (true, false) stays Visible; a disallowed add or a ghost node collapses it,
            // e.g. (true, true) gives Collapsed.
            if(!addAllowed || isGhost)
            {
                visibility = Visibility.Collapsed; 
            }

            return visibility;
        }

    }
}
