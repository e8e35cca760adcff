using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// The device window's names for the settings of a device's property set (Device_VM.PropertySet)
    /// </summary>
    public static class DEVICE_PROPERTY
    {
        /// <summary>
        /// Each value is treated as a flag. DeviceWindow tests it with (PropertySet &amp; flag) ==
        /// flag, so a value made of several bits matches only when all of its bits are set.
        /// </summary>
        public const DEVICE_PROPERTYSET NAME = DEVICE_PROPERTYSET.Name;
        public const DEVICE_PROPERTYSET LOCATE = DEVICE_PROPERTYSET.NameAndLocate;
        public const DEVICE_PROPERTYSET STATUS = DEVICE_PROPERTYSET.StatusAndHealth;
        public const DEVICE_PROPERTYSET LEDSETTING = DEVICE_PROPERTYSET.LEDSettings;
        public const DEVICE_PROPERTYSET BACKLIGHT = DEVICE_PROPERTYSET.BacklightSettings;
        public const DEVICE_PROPERTYSET REFERENCING_CHANNELS = DEVICE_PROPERTYSET.IOChannels;
    }
}
