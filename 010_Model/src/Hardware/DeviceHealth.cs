using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Health flags of a device the HAL detects on a port
    /// </summary>
    [Flags]
    public enum DeviceHealth
    {
        CONNECTED = 0,
        FIRMWARE_PENDING = 0x01,
        FIRMWARE_UPDATING = 0x02,
        MISMATCH = 0x04,
        RAD_RX_LOCK_FAIL = 0x08,
        RAD_TX_LOCK_FAIL = 0x10,
        RP_POWER_LOW = 0x20,
        REMOTE_POWER_LOW = 0x40,
        FAILURE = 0x80
    }
}
