/*
 * Picks the data template for an expansion slot by looking up a resource keyed with the model name
 * of the slot's configured device.
 */
using System.Windows.Controls;
using System.Windows;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	public class ExpansionTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var element = container as ContentPresenter;

			DataTemplate template = null;

			if (item != null)
				template = element.FindResource(((item as Port_VM).ConfiguredDeviceVM as Device_VM).Model.ToString()) as DataTemplate;

			return template;
		}
	}
}
