/*
 * Chooses the DataTemplate for each Port_VM by its Family. Analog input and output, logic and
 * relay ports each have a workspace template and a bird's-eye template, picked by IsBirdsEyeView.
 * DR and RAD ports share DeviceTemplate in both views. All templates and the flag are plain
 * settable properties, and PortViewControl sets IsBirdsEyeView before it makes the ItemsControl
 * reselect.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.View.UserControls.HardwareControls;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
	public class PortViewTemplateSelector : DataTemplateSelector
	{
		private FAMILY_TYPE _workpacePortFamily;
		public FAMILY_TYPE WorkpacePortFamily
		{
			get { return _workpacePortFamily; }
			set { _workpacePortFamily = value; }
		}
		
		private DataTemplate _analogIOWorkspaceTemplate;
		public DataTemplate AnalogIOWorkspaceTemplate
		{
		  get { return _analogIOWorkspaceTemplate; }
		  set {_analogIOWorkspaceTemplate =   value; }
		}

		private DataTemplate _analogIOBirdsEyeTemplate;
		public DataTemplate AnalogIOBirdsEyeTemplate
		{
		  get { return _analogIOBirdsEyeTemplate; }
		  set {_analogIOBirdsEyeTemplate =   value; }
		}

		private DataTemplate _logicWorkspaceTemplate;
		public DataTemplate LogicWorkspaceTemplate
		{
		  get { return _logicWorkspaceTemplate; }
		  set {_logicWorkspaceTemplate =   value; }
		}

		private DataTemplate _logicBirdsEyeTemplate;
		public DataTemplate LogicBirdsEyeTemplate
		{
		  get { return _logicBirdsEyeTemplate; }
		  set {_logicBirdsEyeTemplate =   value; }
		}

		private DataTemplate _relayWorkspaceTemplate;
		public DataTemplate RelayWorkspaceTemplate
		{
		  get { return _relayWorkspaceTemplate; }
		  set {_relayWorkspaceTemplate =   value; }
		}

		private DataTemplate _relayBirdsEyeTemplate;
		public DataTemplate RelayBirdsEyeTemplate
		{
		  get { return _relayBirdsEyeTemplate; }
		  set {_relayBirdsEyeTemplate =   value; }
		}

		private DataTemplate _deviceTemplate;
		public DataTemplate DeviceTemplate
		{
		  get { return _deviceTemplate; }
		  set {_deviceTemplate =   value; }
		}

		/// <summary>
		/// Read on every SelectTemplate call, so a change only shows after the ItemsControl asks
		/// for templates again.
		/// </summary>
		private bool _isBirdsEyeView;
		public bool IsBirdsEyeView
		{
			get { return _isBirdsEyeView; }
			set { _isBirdsEyeView = value; }
		}

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The item must be a Port_VM; anything else makes port null, and reading Family then
			// throws.
			Port_VM port = item as Port_VM;
			DataTemplate template = null;

			// A family with no case, such as FAMILY_TYPE.DEFAULT, leaves template null and returns
			// null. For a RELAY port with IsBirdsEyeView true, the result is
			// RelayBirdsEyeTemplate.
			switch (port.Family)
			{
				case FAMILY_TYPE.ANALOG_INPUT:
				case FAMILY_TYPE.ANALOG_OUTPUT:
			  template = 
          (IsBirdsEyeView == true) ? 
          _analogIOBirdsEyeTemplate :
          _analogIOWorkspaceTemplate;
			    break;

				case FAMILY_TYPE.DR:
				case FAMILY_TYPE.RAD:
			  template = 
          _deviceTemplate;
			    break;

				case FAMILY_TYPE.LOGIC:
			  template = 
          (IsBirdsEyeView == true) ? 
          _logicBirdsEyeTemplate :
          _logicWorkspaceTemplate;
					break;

        case FAMILY_TYPE.RELAY:
			  template = 
          (IsBirdsEyeView == true) ? 
          _relayBirdsEyeTemplate :
          _relayWorkspaceTemplate;
					break;
			}

			return template;
		}
	}
}
