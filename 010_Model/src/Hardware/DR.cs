/*
 * Exposes a digital remote's backlight limits and timeout as typed properties over its device's
 * peripheral values, which are looked up by name. Reads convert the stored value with the
 * invariant culture. Writes hand the new value and this property's name to SetPeripheralValue.
 */
using System;
using System.Globalization;
using System.Linq;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A digital remote (DR1-DR4): its controls, backlight and timeout
    /// </summary>
    [System.Serializable]
    public class DR : Device
    {
        internal DR(ConfigManager configManager, MSG.Device message)
            : base(configManager, message)
        {
        }

        public float BacklightMin
        {
            // A value kept as text such as "0.5" converts to 0.5 whatever the machine's culture.
            get { return Convert.ToSingle(PeripheralValue("Backlight Min"), CultureInfo.InvariantCulture); }
            set { SetPeripheralValue("Backlight Min", value, "BacklightMin"); }
        }

        public float BacklightMax
        {
            get { return Convert.ToSingle(PeripheralValue("Backlight Max"), CultureInfo.InvariantCulture); }
            set { SetPeripheralValue("Backlight Max", value, "BacklightMax"); }
        }

        /// <summary>
        /// Seconds without use before the backlight dims
        /// </summary>
        public uint Timeout
        {
            get { return Convert.ToUInt32(PeripheralValue("Timeout"), CultureInfo.InvariantCulture); }
            set { SetPeripheralValue("Timeout", value, "Timeout"); }
        }
    }
}
