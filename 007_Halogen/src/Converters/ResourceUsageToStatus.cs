/*
 * Maps a resource's in-use flag to a button status: TOGGLED while the resource is in use, and the
 * NORMAL default otherwise.
 */
using System;

using Elsalix.BridaNix.Converters;
using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Converters
{
    public class ResourceUsageToStatus : ValueConverterBase<ResourceUsageToStatus> 
    {
        public override object DoConvert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            BUTTON_STATUS status = BUTTON_STATUS.NORMAL;

            bool IsInUse = (bool)value;

            if(IsInUse)
                status = BUTTON_STATUS.TOGGLED;

            return status;
        }
    }
}
