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
		Connect = 0,
		Apply
	}

	public enum FIRMWARE_BUTTON_STATE
	{
		Reboot = 1,
		Update,
		Resolve
	}

	public enum CONNECTION_STATUS
	{
		Available = 1,
		Locked_Local,
		Locked_Remote,
		Locked_Remote_FWUpdate,
		Incompatible_Version_DeviceOlder,
		Incompatible_Version_DeviceNewer,
		Updating_Firmware,
		Connection_Error,
		Rebooting
	}
}
