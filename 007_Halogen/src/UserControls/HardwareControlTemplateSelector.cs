using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls
{
    /// <summary>
    /// Picks a template by the runtime view-model type of each item. Known types with an unhandled
    /// model, family or device fall back to EmptyTemplate. Any other item, including null, gets
    /// null.
    /// </summary>
    public class HardwareControlTemplateSelector : DataTemplateSelector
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
        /// Gets or sets the type of the configured connector template.
        /// </summary>
        /// <value>The type of the configured connector template.</value>
        public DataTemplate ControlItemTemplate
        {
            get { return _controlItemTemplate; }
            set
            {
                _controlItemTemplate = value;
            }
        }
        private DataTemplate _controlItemTemplate;

        /// <summary>
        /// Gets or sets the type of the logic control item template.
        /// </summary>
        /// <value>The type of the logic control item template.</value>
        public DataTemplate LogicControlItemTemplate
        {
            get { return _logicControlItemTemplate; }
            set
            {
                _logicControlItemTemplate = value;
            }
        }
        private DataTemplate _logicControlItemTemplate;

        /// <summary>
        /// Gets or sets the type of the device template.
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
        /// When overridden in a derived class, returns a 
        /// <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>Returns a <see cref="T:System.Windows.DataTemplate"/> or null.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Stays null when the item matches none of the four types below.
            DataTemplate template = null;

            if (item is Device_VM)
            {
                Device_VM device = item as Device_VM;
                switch (device.Model)
                {
                    // Only EXP1 and HAL1 devices get the top-level template.
                    case DEVICE_MODEL.EXP1:
                    case DEVICE_MODEL.HAL1:
                        // TopLevelTemplate and PortGroupTemplate are hierarchical, so device and
                        // port-group items can expand into children. Ports and control items use
                        // flat templates.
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
                switch (portGroup.Family)
                {
                    // Only these four families show a port group. Any other family gets
                    // EmptyTemplate.
                    case FAMILY_TYPE.RAD:
                    case FAMILY_TYPE.DR:
                    case FAMILY_TYPE.LOGIC:
                    case FAMILY_TYPE.RELAY:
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
                // Chosen by the runtime type of the configured device. A null ConfiguredDeviceVM
                // fails every "is" test and gets EmptyTemplate.
                if (port.ConfiguredDeviceVM is DigitalRemote_VM || port.ConfiguredDeviceVM is Rad_VM )
                    template = DeviceTemplate;
                else if(port.ConfiguredDeviceVM is LogicRelayIO_VM)
                    template = LogicControlItemTemplate;
                else
                    template = EmptyTemplate;
            }
            else if(item is ControlItem_VM)
            {
                // Every ControlItem_VM gets the same template, whatever its state.
                template = ControlItemTemplate;
            }

            return template;
        }
    }
}
