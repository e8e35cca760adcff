/*
 * Maps a connection status to a status icon for the connect window by grouping statuses onto four
 * images: available, locked, incompatible firmware and error. Each image is what RH.Get returns
 * for its key, cast to ImageSource. Unlike ConnectionStatusToText, which gives most statuses their
 * own text, several statuses here share one picture.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Windows;

namespace Elsalix.Rooster.View.Converters
{
    public class ConnectionStatusToIcon : ValueConverterBase<ConnectionStatusToIcon>        
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource myIcon = null;

            // Unboxing to CONNECTION_STATUS means a null value throws here, before any case is
            // reached.
            switch ((CONNECTION_STATUS)value)
            {
                case CONNECTION_STATUS.CONNECTION_AVAILABLE:
                    myIcon = (ImageSource)RH.Get("Image.ConnectWindow.ConnStatus_Available");
                    break;

                // Local, remote and remote-update locks share one locked icon;
                // ConnectionStatusToText gives each its own text.
                case CONNECTION_STATUS.CONNECTION_LOCAL_LOCKED:
                case CONNECTION_STATUS.CONNECTION_REMOTE_LOCKED:
                case CONNECTION_STATUS.CONNECTION_REMOTE_UPDATE_IN_PROGRESS_LOCKED:
                    myIcon = (ImageSource)RH.Get("Image.ConnectWindow.ConnStatus_Locked");
                    break;

                // A device firmware that is older and one that is newer show the same
                // incompatible-firmware icon.
                case CONNECTION_STATUS.CONNECTION_FIRMWARE_DEVICE_IS_OLDER:
                case CONNECTION_STATUS.CONNECTION_FIRMWARE_DEVICE_IS_NEWER:
                    myIcon = (ImageSource)RH.Get("Image.ConnectWindow.ConnStatus_IncompatibleFW");
                    break;

                case CONNECTION_STATUS.CONNECTION_ERROR:
                    myIcon = (ImageSource)RH.Get("Image.ConnectWindow.ConnStatus_Error");
                    break;

                // Firmware updating and rebooting reuse the same locked image as the lock cases
                // above.
                case CONNECTION_STATUS.CONNECTION_FIRMWARE_UPDATING_LOCKED:
                case CONNECTION_STATUS.CONNECTION_REBOOTING_LOCKED:
                    myIcon = (ImageSource)RH.Get("Image.ConnectWindow.ConnStatus_Locked");
                    break;

                // Any status not listed falls back to the available icon rather than leaving
                // myIcon null.
                default:
                    myIcon = (ImageSource)RH.Get("Image.ConnectWindow.ConnStatus_Available");
                    break;
            }

            return myIcon;
        }
    }
}
