/*
 * Property-panel view model for a hardware control item, owned by the processing window. Its help
 * topic is looked up from the model of the item's device.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
	public class HardwareControlProperty_VM : BaseProperty_VM
	{
		public HardwareControlProperty_VM(ControlItem_VM controlItemVM) : base(WINDOW_OWNER.PROCESSING)
		{
			ControlItemVM = controlItemVM;

			HelpTopicID = ProcessingUtil.GetDeviceModelToControlHelpTopicID(controlItemVM.DeviceVM.Model);
		}

		public ControlItem_VM ControlItemVM { get; private set; }
	}
}
