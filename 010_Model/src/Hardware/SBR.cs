/*
 * Exposes an SBR device's LED settings as typed properties, each read from and written to the
 * device's peripheral parameter of the same name through Device.
 */
using System;
using System.Globalization;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A RAD device with its status LED (SBR peripheral)
    /// </summary>
    [System.Serializable]
    public class SBR : Device
    {
        internal SBR(ConfigManager configManager, MSG.Device message)
            : base(configManager, message)
        {
        }

        public uint LEDIntensity
        {
            // When the device has no parameter of this name, PeripheralValue returns 0, so this
            // reads 0.
            get { return Convert.ToUInt32(PeripheralValue("LED Intensity"), CultureInfo.InvariantCulture); }
            // An unchanged value or a missing parameter is skipped; otherwise it is stored,
            // written to the database, and LEDIntensity is raised.
            set { SetPeripheralValue("LED Intensity", value, "LEDIntensity"); }
        }

        public bool LEDOffAtMin
        {
            // A missing parameter reads as 0, which converts to false.
            get { return Convert.ToBoolean(PeripheralValue("LED Off At Min"), CultureInfo.InvariantCulture); }
            set { SetPeripheralValue("LED Off At Min", value, "LEDOffAtMin"); }
        }
    }
}
