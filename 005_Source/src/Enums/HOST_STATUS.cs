/*
 * Host status flags: values 0 to 4 describe the host itself, and each bit from 8 to 16 marks one
 * peripheral condition, so several can be set together.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
	[Flags]
	public enum HOST_STATUS
	{
		/// <summary>
		/// Unknown is -1, which sets every bit, so HasFlag on it is true for every member.
		/// </summary>
		Unknown = -1,
		OK,
		HostFirmwareUpdate,
		ConfigDBFailedToLoad,
		/// <summary>
		/// Set to 4, so 3 (HostFirmwareUpdate | ConfigDBFailedToLoad) is a value no member names.
		/// </summary>
		HostFailure = 4,

		/// <summary>
		/// Peripheral bits start at 256: ConfigurationMismatch | RemotePowerLow = 512 + 8192 =
		/// 8704.
		/// </summary>
		PeripheralFirmwareUpdate = 1 << 8,
		ConfigurationMismatch = 1 << 9,
		RADRxLockFailure = 1 << 10,
		RADTxLockFailure = 1 << 11,
		RemotePortPowerLow = 1 << 12,
		RemotePowerLow = 1 << 13,
		PeripheralFailure = 1 << 14,
		DeviceNotSupported = 1 << 15,
		DeviceIncompatible = 1 << 16,
		// Halogen (007)'s spellings of the values above
		UNKNOWN = Unknown,
		IDLE = OK,
		HOST_FW_UPDATE = HostFirmwareUpdate,
		CONFIGDB_LOAD_FAIL = ConfigDBFailedToLoad,
		HOST_FAILURE = HostFailure,
		PERIPHERAL_FW_UPDATE = PeripheralFirmwareUpdate,
		CONFIG_SUMCHECK_FAIL = ConfigurationMismatch,
		READER_RX_LOCK_FAILURE = RADRxLockFailure,
		READER_TX_LOCK_FAILURE = RADTxLockFailure,
		REMOTE_PORT_POWER_LOW = RemotePortPowerLow,
		REMOTE_POWER_LOW = RemotePowerLow,
		PERIPHERAL_FAILURE = PeripheralFailure,
		DEVICE_NOT_SUPPORTED = DeviceNotSupported,
		PERIPHERAL_INCOMPATIBLE = DeviceIncompatible,
	}
}
