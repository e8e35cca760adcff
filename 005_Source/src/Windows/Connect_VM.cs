/*
 * Enumerations for the connect window's mode, its firmware button and a connection status, each
 * with later names that share earlier values.
 */
#region Using Directives

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using System.Windows;
using System.Windows.Threading;

#endregion

namespace Elsalix.Rooster.ViewModel.Windows
{
	public enum CONNECT_WINDOW_STATE
	{
		/// <summary>
		/// Connect is 0 and so the default window state.
		/// </summary>
		Connect = 0,
		Apply,
		// Halogen (007)'s spellings of the values above
		HAL_CONNECT = Connect,
		APPLY_CHANGES_WINDOW = Apply,
		/// <summary>
		/// APPLY_CHANGES_WINDOW and CHANGE_MODE both equal Apply (1), so a switch may use only one
		/// as a case label.
		/// </summary>
		CHANGE_MODE = Apply,
	}

	public enum FIRMWARE_BUTTON_STATE
	{
		/// <summary>
		/// Starts at 1, so default(FIRMWARE_BUTTON_STATE) is 0 and matches no member.
		/// </summary>
		Reboot = 1,
		Update,
		Resolve,
		// Halogen (007)'s spellings of the values above
		REBOOT_UPDATE = Reboot,
		UPDATE_FIRMWARE = Update,
		CLOSE_WINDOW = Resolve,
	}

	public enum CONNECTION_STATUS
	{
		/// <summary>
		/// Statuses run 1 to 9; UPDATE_NETWORK and CONNECTION_FIRMWARE_UPDATING_LOCKED both equal
		/// Updating_Firmware (7).
		/// </summary>
		Available = 1,
		Locked_Local,
		Locked_Remote,
		Locked_Remote_FWUpdate,
		Incompatible_Version_DeviceOlder,
		Incompatible_Version_DeviceNewer,
		Updating_Firmware,
		Connection_Error,
		Rebooting,
		// Halogen (007)'s spellings of the values above
		CONNECTION_AVAILABLE = Available,
		CONNECTION_LOCAL_LOCKED = Locked_Local,
		CONNECTION_REMOTE_LOCKED = Locked_Remote,
		CONNECTION_REMOTE_UPDATE_IN_PROGRESS_LOCKED = Locked_Remote_FWUpdate,
		CONNECTION_FIRMWARE_DEVICE_IS_OLDER = Incompatible_Version_DeviceOlder,
		CONNECTION_FIRMWARE_DEVICE_IS_NEWER = Incompatible_Version_DeviceNewer,
		CONNECTION_FIRMWARE_UPDATING_LOCKED = Updating_Firmware,
		UPDATE_NETWORK = Updating_Firmware,
		CONNECTION_ERROR = Connection_Error,
		CONNECTION_REBOOTING_LOCKED = Rebooting,
	}
}
