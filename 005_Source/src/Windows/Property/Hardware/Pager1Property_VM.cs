/*
 * Property window view model for a Pager1 device. It inherits the DR backlight handling and adds
 * only a typed Pager1 reference and a help topic.
 */
using GalaSoft.MvvmLight;

using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
	public class Pager1Property_VM : BaseDRProperty_VM
	{
		#region Private Member Variables

		private Pager1 _devicePager1;
		#endregion // Private Member Variables
		#region Constructor

		public Pager1Property_VM(Device_VM deviceVM)
			: base(deviceVM)
		{
            // The 'as' cast gives null when the device is not a Pager1.
            _devicePager1 = DeviceVM.Device as Pager1;

			HelpTopicID = 1301;
		}

		#endregion // Constructor
	}
}
