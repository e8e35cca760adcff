using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// What stands between this program and a HAL found on the network; flags, none set while the HAL is available
    /// </summary>
    [Flags]
    public enum ConnectionStatusID
    {
        None = 0,
        /// <summary>
        /// Another PC holds the HAL's exclusive connection
        /// </summary>
        LockedRemote = 0x01,
        /// <summary>
        /// This program holds the HAL's exclusive connection
        /// </summary>
        LockedLocal = 0x02,
        /// <summary>
        /// The HAL's software is not the version this program works with
        /// </summary>
        VersionMismatch = 0x04,
        UpdatingSoftware = 0x08,
        Rebooting = 0x10,
        /// <summary>
        /// The HAL could not be reached
        /// </summary>
        ConnectionError = 0x20
    }
}
