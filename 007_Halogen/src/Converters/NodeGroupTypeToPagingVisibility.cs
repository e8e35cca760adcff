/*
 * Shows paging-related content only for a node group of type PAGE_GROUP.
 */
using System;
using System.Windows;


using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class NodeGroupTypeToPagingVisibility : ValueConverterBase<NodeGroupTypeToPagingVisibility> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            NODE_GROUP_TYPE Type = (NODE_GROUP_TYPE)value;

            // Every other NODE_GROUP_TYPE collapses the content, so it takes no layout space.
            if (Type == NODE_GROUP_TYPE.PAGE_GROUP)
                return Visibility.Visible;

            return Visibility.Collapsed;
        }

    }
}
