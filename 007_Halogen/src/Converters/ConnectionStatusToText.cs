/*
 * Maps a connection status to the connect window's status text, giving every listed status its own
 * string key rather than grouping them the way ConnectionStatusToIcon does. A status not listed
 * gives an empty string instead of null.
 */
using System;
using System.Windows;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows;

namespace Elsalix.Rooster.View.Converters
{
    public class ConnectionStatusToText : ValueConverterBase<ConnectionStatusToText>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every branch of the switch below assigns this, so the initial null is never what
            // gets returned.
            string statusText = null;

            // Unboxing to CONNECTION_STATUS means a null value throws before any text is chosen.
            switch ((CONNECTION_STATUS)value)
            {
                case CONNECTION_STATUS.CONNECTION_AVAILABLE:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_Available");
                    break;

                case CONNECTION_STATUS.CONNECTION_LOCAL_LOCKED:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_LockedLocal");
                    break;

                case CONNECTION_STATUS.CONNECTION_REMOTE_LOCKED:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_LockedRemote");
                    break;

                // A remote lock during a firmware update has its own text, while the icon
                // converter shows it as a plain lock.
                case CONNECTION_STATUS.CONNECTION_REMOTE_UPDATE_IN_PROGRESS_LOCKED:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_LockedRemote_UpdatingFW");
                    break;

                case CONNECTION_STATUS.CONNECTION_FIRMWARE_DEVICE_IS_OLDER:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_IncompatibleFW_DeviceOlder");
                    break;

                case CONNECTION_STATUS.CONNECTION_FIRMWARE_DEVICE_IS_NEWER:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_IncompatibleFW_DeviceNewer");
                    break;

                // Firmware updating and rebooting get separate texts even though both share the
                // locked icon.
                case CONNECTION_STATUS.CONNECTION_FIRMWARE_UPDATING_LOCKED:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_UpdatingFW");
                    break;

                case CONNECTION_STATUS.CONNECTION_REBOOTING_LOCKED:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_RebootingHAL");
                    break;
    
                case CONNECTION_STATUS.CONNECTION_ERROR:
                    statusText = SH.Get("String.ConnectWindow.ConnStatus_Error");
                    break;

                // For a status with no case of its own, string.Empty rather than null leaves the
                // bound text blank.
                default:
                    statusText = string.Empty;
                    break;
            }

            return statusText;
        }
    }
}
