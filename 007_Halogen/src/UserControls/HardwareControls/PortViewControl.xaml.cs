/*
 * Shows one family of hardware ports. Setting PortFamilyType restyles the colour band, label,
 * connector image and tooltip from resources, and an ItemsControl lists the ports through its
 * template selector. Setting IsBirdsEye copies the flag into a PortViewTemplateSelector, then
 * resets the selector on the ItemsControl so every item picks its template again. Presses on a
 * device title run commands of the hardware workspace view model, reached through VMLocator, with
 * the pressed element's data context as the argument.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
  public partial class PortViewControl : UserControl
  {
      public PortViewControl ()
      {
        InitializeComponent();

      }

      /// <summary>
      /// Defaults to FAMILY_TYPE.DEFAULT, which matches no case in the change handler, so the
      /// header keeps what the markup sets until a listed family is assigned.
      /// </summary>
      public static readonly DependencyProperty PortFamilyTypeProperty = (DependencyProperty) DependencyProperty.Register (
            "PortFamilyType"                               ,
            typeof (FAMILY_TYPE)                           ,
            typeof (PortViewControl)                       ,
            new FrameworkPropertyMetadata (FAMILY_TYPE.DEFAULT, OnPortFamilyTypeChanged)
        );

      [Category ("Elsalix")]
      [Bindable (true)]
      [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
      public FAMILY_TYPE PortFamilyType {
        get { return (FAMILY_TYPE) GetValue (PortFamilyTypeProperty); }
        set { SetValue (PortFamilyTypeProperty, value); }
      }

      /// <summary>
      /// Runs on each change of PortFamilyType, and control.PortFamilyType already holds e.NewValue
      /// here. FindResource throws if a key is missing from the control's resource scope.
      /// </summary>
      static void OnPortFamilyTypeChanged (DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
      PortViewControl control = source as PortViewControl;
      if (control != null)
      {
        DataTemplateSelector templateSelector = control._itemscontrolPortDevice.ItemTemplateSelector;
        // Each listed family sets the same four parts: the band colour takes the family value
        // itself, the label and tooltip share one string resource, and the connector gets a
        // family-specific template. For example, LOGIC gives the LogicPorts string and the
        // EuroControl_3_Low connector.
        switch (control.PortFamilyType)
        {
          case FAMILY_TYPE.ANALOG_INPUT:
          {
        control.BarColorBand.BarColor = control.PortFamilyType;
        control.IOText.Text = (string) control.FindResource ("String.Hardware.InputPorts");
        control.IOConnector.Template = (ControlTemplate) control.FindResource ("Template.Image.EuroIn_Low");
        control.ConnectTube.ToolTip = (string) control.FindResource ("String.Hardware.InputPorts");
            break;
          }

          case FAMILY_TYPE.ANALOG_OUTPUT:
          {
        control.BarColorBand.BarColor = control.PortFamilyType;
        control.IOText.Text = (string) control.FindResource ("String.Hardware.OutputPorts");
        control.IOConnector.Template = (ControlTemplate) control.FindResource ("Template.Image.EuroOut_Low");
        control.ConnectTube.ToolTip = (string) control.FindResource ("String.Hardware.OutputPorts");
            break;
          }

          // DR and RAD both use the RJ45_High connector and differ only in their string.
          case FAMILY_TYPE.DR:
          {
        control.BarColorBand.BarColor = control.PortFamilyType;
        control.IOText.Text = (string) control.FindResource ("String.Hardware.DigitalRemotePorts");
        control.IOConnector.Template = (ControlTemplate) control.FindResource ("Template.Image.RJ45_High");
        control.ConnectTube.ToolTip = (string) control.FindResource ("String.Hardware.DigitalRemotePorts");
            break;
          }

          case FAMILY_TYPE.LOGIC:
          {
        control.BarColorBand.BarColor = control.PortFamilyType;
        control.IOText.Text = (string) control.FindResource ("String.Hardware.LogicPorts");
        control.IOConnector.Template = (ControlTemplate) control.FindResource ("Template.Image.EuroControl_3_Low");
        control.ConnectTube.ToolTip = (string) control.FindResource ("String.Hardware.LogicPorts");
            break;
          }

					case FAMILY_TYPE.RAD:
					{
        control.BarColorBand.BarColor = control.PortFamilyType;
        control.IOText.Text = (string) control.FindResource ("String.Hardware.RadPorts");
        control.IOConnector.Template = (ControlTemplate) control.FindResource ("Template.Image.RJ45_High");
        control.ConnectTube.ToolTip = (string) control.FindResource ("String.Hardware.RadPorts");
						break;
					}

          case FAMILY_TYPE.RELAY:
          {
        control.BarColorBand.BarColor = control.PortFamilyType;
        control.IOText.Text = (string) control.FindResource ("String.Hardware.RelayPorts");
        control.IOConnector.Template = (ControlTemplate) control.FindResource ("Template.Image.EuroControl_2_Low");
        control.ConnectTube.ToolTip = (string) control.FindResource ("String.Hardware.RelayPorts");
            break;
          }
        }

      }
      }
      /// <summary>
      /// Defaults to null and is registered as a dependency property, so it can take a binding.
      /// </summary>
      public static readonly DependencyProperty PortVMCollectionProperty = (DependencyProperty) DependencyProperty.Register (
            "PortVMCollection"                               ,
            typeof(ObservableCollection<Port_VM>)                           ,
            typeof (PortViewControl) ,
											new FrameworkPropertyMetadata (
														null, OnPortVMCollectionChanged));
      [System.ComponentModel.Category ("Elsalix")]
      [System.ComponentModel.Bindable (true)]
      [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
      public ObservableCollection<Port_VM> PortVMCollection {
        get { return (ObservableCollection<Port_VM>) GetValue (PortVMCollectionProperty); }
        set { SetValue (PortVMCollectionProperty, value); }
      }

      static void OnPortVMCollectionChanged (DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
        PortViewControl control = source as PortViewControl;
        if (control != null)
        {
          DataTemplateSelector templateSelector = control._itemscontrolPortDevice.ItemTemplateSelector;
        }
      }

      /// <summary>
      /// Switches the port items between the workspace and bird's-eye templates and is false by
      /// default.
      /// </summary>
      public static readonly DependencyProperty IsBirdsEyeProperty = (DependencyProperty) DependencyProperty.Register (
            "IsBirdsEye"                               ,
            typeof (bool)                           ,
            typeof (PortViewControl)                       ,
            new FrameworkPropertyMetadata (false, OnIsBirdsEyeChanged)
        );

      [Category ("Elsalix")]
      [Bindable (true)]
      [DesignerSerializationVisibilityAttribute (DesignerSerializationVisibility.Hidden)]
      public bool IsBirdsEye {
        get { return (bool) GetValue (IsBirdsEyeProperty); }
        set { SetValue (IsBirdsEyeProperty, value); }
      }

      /// <summary>
      /// Only the PortViewTemplateSelector reads the flag, so it must be pushed there before the
      /// selector is reapplied.
      /// </summary>
      static void OnIsBirdsEyeChanged (DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
      PortViewControl control = source as PortViewControl;
      if (control != null)
      {
        control.setTemplateSelectors();
        DataTemplateSelector templateSelector = control._itemscontrolPortDevice.ItemTemplateSelector;
        // Assigning the same selector again would raise no property change. Clearing it first
        // makes the ItemsControl regenerate its item templates, so SelectTemplate runs again with
        // the new flag. Without this step, existing items keep their old template.
        control._itemscontrolPortDevice.ItemTemplateSelector = null;
        control._itemscontrolPortDevice.ItemTemplateSelector = templateSelector;

      }
      }

      /// <summary>
      /// Copies IsBirdsEye into the ItemsControl's selector when that selector is a
      /// PortViewTemplateSelector; any other selector, or none, is left untouched.
      /// </summary>
      private void setTemplateSelectors ()
      {

        PortViewTemplateSelector tSelector = _itemscontrolPortDevice.ItemTemplateSelector as PortViewTemplateSelector;
        if (tSelector != null)
        {
          tSelector.IsBirdsEyeView = IsBirdsEye;
        }
      }

      // A press on a device's title selects it before its name (a text box) takes the press
      private void titleNameControl_PreviewMouseLeftButtonDown (object sender, MouseButtonEventArgs e)
      {
        // The item bound to the title is passed as the command parameter. The command runs on
        // every press, including the first press of a double-click.
        VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute (((FrameworkElement) sender).DataContext);
      }

      // MouseDoubleClick is raised though the name took the press
      private void titleNameControl_MouseDoubleClick (object sender, MouseButtonEventArgs e)
      {
        // Passes the same bound item to PickPortModel. Because the preview handler above also
        // fires on each press, a double-click selects the item before the pick command runs.
        VMLocator.ConfigurationStatic.HardwareWorkspaceVM.PickPortModel.Execute (((FrameworkElement) sender).DataContext);
      }
  }
}
