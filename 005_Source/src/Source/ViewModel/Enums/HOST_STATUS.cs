using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
	[Flags]
	public enum HOST_STATUS
	{
		Unknown = -1,
		OK,
		HostFirmwareUpdate,
		ConfigDBFailedToLoad,
		HostFailure = 4,

		PeripheralFirmwareUpdate = 1 << 8,
		ConfigurationMismatch = 1 << 9,
		RADRxLockFailure = 1 << 10,
		RADTxLockFailure = 1 << 11,
		RemotePortPowerLow = 1 << 12,
		RemotePowerLow = 1 << 13,
		PeripheralFailure = 1 << 14,
		DeviceNotSupported = 1 << 15,
		DeviceIncompatible = 1 << 16,
	}
}
