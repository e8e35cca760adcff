using System;

namespace Elsalix.Rooster.ViewModel.Enums
{
	/// <summary>
	/// Flags can combine. For example, MISMATCH | FAILURE is 132, so test bits rather than
	/// equality.
	/// </summary>
	[Flags]
	public enum DEVICE_STATUS
	{
		DEFAULT=0,
		HOST_FIRMWARE_UPDATING = 1,
		FIRMWARE_UPDATING = 2,
		MISMATCH = 4,
		RAD_RX_LOCK_FAIL = 8,
		RAD_TX_LOCK_FAIL = 16,
		REMOTE_PORT_POWER_LOW = 32,
		REMOTE_POWER_LOW = 64,
		FAILURE = 128,
		INCOMPATIBLE = 256,
		UNSUPPORTED = 512,
		// Values Halogen (007) names that the view models do not produce
		HOST_COM_TIMEOUT = 1024,
		PARTIAL = 2048,
	}
}
