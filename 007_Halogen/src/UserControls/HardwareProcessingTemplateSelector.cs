using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls
{
    /// <summary>
    /// Picks tree templates for devices, port groups and ports. An item of any other type gets
    /// null.
    /// </summary>
    public class HardwareProcessingTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the type of the empty template.
        /// </summary>
        /// <value>The type of the empty template.</value>
        public DataTemplate EmptyTemplate
        {
            get { return _emptyTemplate; }
            set
            {
                _emptyTemplate = value;
            }
        }
        private DataTemplate _emptyTemplate;

        /// <summary>
        /// Gets or sets the type of the top level template.
        /// </summary>
        /// <value>The type of the top level template.</value>
        public HierarchicalDataTemplate TopLevelTemplate
        {
            get { return _topLevelTemplate; }
            set
            {
                _topLevelTemplate = value;
            }
        }
        private HierarchicalDataTemplate _topLevelTemplate;

        /// <summary>
        /// Gets or sets the type of the port group template.
        /// </summary>
        /// <value>The type of the port group template.</value>
        public HierarchicalDataTemplate PortGroupTemplate
        {
            get { return _portGroupTemplate; }
            set
            {
                _portGroupTemplate = value;
            }
        }
        private HierarchicalDataTemplate _portGroupTemplate;

        /// <summary>
        /// Gets or sets the type of the device template. A device template is one that has a device associated with it
        /// (e.g.  Card slots, RADs, etc)
        /// </summary>
        /// <value>The type of the device template.</value>
        public DataTemplate DeviceTemplate
        {
            get { return _deviceTemplate; }
            set
            {
                _deviceTemplate = value;
            }
        }
        private DataTemplate _deviceTemplate;

        /// <summary>
        /// Gets or sets the type of the audio port template.
        /// </summary>
        /// <value>The type of the audio port template.</value>
        public DataTemplate AudioPortTemplate
        {
            get { return _audioPortTemplate; }
            set
            {
                _audioPortTemplate = value;
            }
        }
        private DataTemplate _audioPortTemplate;

        /// <summary>
        /// When overridden in a derived class, returns a 
        /// <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>Returns a <see cref="T:System.Windows.DataTemplate"/> or null.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Stays null when the item is none of the three handled types.
            DataTemplate template = null;

            if (item is Device_VM)
            {
                Device_VM device = item as Device_VM;
                // Only EXP1 and HAL1 devices get the top-level template. Every other model gets
                // EmptyTemplate, so nothing below it is shown through this template.
                switch (device.Model)
                {
                    case DEVICE_MODEL.EXP1:
                    case DEVICE_MODEL.HAL1:
                        template = TopLevelTemplate;
                        break;
                    default:
                        template = EmptyTemplate;
                        break;
                }
            }
            else if (item is PortGroup_VM)
            {
                PortGroup_VM portGroup = item as PortGroup_VM;
                // Only analog input, analog output and RAD groups are shown as groups. Every other
                // family gets EmptyTemplate.
                switch (portGroup.Family)
                {
                    case FAMILY_TYPE.ANALOG_INPUT:
                    case FAMILY_TYPE.ANALOG_OUTPUT:
                    case FAMILY_TYPE.RAD:
                        template = PortGroupTemplate;
                        break;
                    default:
                        template = EmptyTemplate;
                        break;
                }
            }
            else if (item is Port_VM)
            {
                Port_VM port = item as Port_VM;
                // A port's template follows its configured device, not its family. A null
                // configured device matches neither type test and gets EmptyTemplate.
                if(port.ConfiguredDeviceVM is AudioPort_VM)
                {
                    // Ports hidden from the user (in control/logic) are not shown
                    if((port.ConfiguredDeviceVM as AudioPort_VM).IsVisibleToUser)
                        template = AudioPortTemplate;
                    else
                        template = EmptyTemplate;
                }
                else if(port.ConfiguredDeviceVM is Rad_VM)
                    template = DeviceTemplate;
                else
                    template = EmptyTemplate;
            }

            return template;
        }
    }
}
