/*
 * Code-behind for the network settings panel, which has a DHCP on/off selector and a popup for
 * adding a static IP address. The constructor binds the add button to the address control, so the
 * button is enabled while the address is valid and passes that address as its command parameter.
 * On the first load, if the data context is a HALProperty_VM, that enable rule is replaced by a
 * multi-binding that also rejects addresses already in the static list. The selector is then set
 * from IsDHCPEnabled and writes back to it.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.View.Converters;

using System.Windows.Controls;
using System.Globalization;
using System.Collections.ObjectModel;



using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for NetworkSettingsControl.xaml
  /// </summary>
  public partial class NetworkSettingsControl : UserControl
  {
    public NetworkSettingsControl()
    {
      InitializeComponent();

      Loaded += NetworkSettingsControl_Loaded;
      Binding b1 = new Binding();
      b1.Source = ipAddressControl;
      b1.Path = new PropertyPath("IsValid");
      b1.Mode = BindingMode.OneWay;
      buttonAddIP.SetBinding(IsEnabledProperty, b1);

      Binding b2 = new Binding();
      b2.Source = ipAddressControl;
      b2.Path = new PropertyPath("Address");
      b2.Mode = BindingMode.OneWay;
      buttonAddIP.SetBinding(Button.CommandParameterProperty, b2);
    }

    private void NetworkSettingsControl_Loaded(object sender, RoutedEventArgs e)
    {
      if (_loadedEventCalled)
      {
        return;
      }
      _loadedEventCalled = true;

      Binding b6 = new Binding(); // when buttonAddIP is clicked, the address string is put into an argument.  Here we use a bindinto to assign that argument in the command for a Static IP
      b6.Source = ipAddressControl;
      b6.Path = new PropertyPath("Address");
      b6.Mode = BindingMode.OneWay;
      buttonAddIP.SetBinding(Button.CommandParameterProperty, b6);

      _halPropertyVM = DataContext as HALProperty_VM; // here we do some specific setup for options dnd available for the halpropertyvm view
      if (_halPropertyVM != null)
      {
        MultiBinding b1 = new MultiBinding(); // to enable the add button, several conditions must be true
        Binding b2 = new Binding();
        b2.Source = ipAddressControl;
        b2.Path = new PropertyPath("IsValid");
        b2.Mode = BindingMode.OneWay;
        b1.Bindings.Add(b2);
        b1.Bindings.Add(b6);
        Binding b3 = new Binding();
        b3.Source = _halPropertyVM;
        b3.Path = new PropertyPath("StaticIPAddresses");
        b3.Mode = BindingMode.OneWay;
        b1.Bindings.Add(b3);

        // EnableAddIPConverter reads the bindings by position: IsValid, then Address, then
        // StaticIPAddresses, so the order in which they are added here must match.
        b1.Converter = new EnableAddIPConverter();
        buttonAddIP.SetBinding(IsEnabledProperty, b1);

        EnabledBoolToSelectorIndex xxx = new EnabledBoolToSelectorIndex();
        // The index is set before the handler is attached, so showing the current value does not
        // write it back to the view model.
        listboxDHCPEnable.SelectedIndex = (int) xxx.Convert(_halPropertyVM.IsDHCPEnabled, null, null, null);
        listboxDHCPEnable.SelectionChanged += listboxDHCPEnable_SelectionChanged;
      }
    }

    private void buttonAddIP_Click(object sender, RoutedEventArgs e)
    {
      buttonAddStaticIP.ClosePopup();
    }

    private void buttonAddStaticIP_PopupOpening(object sender, RoutedEventArgs e)
    {
      ipAddressControl.SetInitialFocus();
    }

    private void listboxDHCPEnable_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (_halPropertyVM != null)
      {
        if (listboxDHCPEnable.SelectedIndex == -1)
        {
          return;
        }

        // Index 1 turns DHCP off and index 0 turns it on, as the branches below set IsDHCPEnabled.
        bool enableDHCP = listboxDHCPEnable.SelectedIndex == 1;

        if (enableDHCP)
        {
          // When turning DHCP off is refused, the selector is moved back to index 0; that raises
          // SelectionChanged again, and its else branch sets IsDHCPEnabled to true.
          if (!_halPropertyVM.IsOKToDisableDHCP())
          {
            listboxDHCPEnable.SelectedIndex = 0;
            return;
          }
          _halPropertyVM.IsDHCPEnabled = false;
        }
        else
        {
          _halPropertyVM.IsDHCPEnabled = true;
        }
      }
    }

    private HALProperty_VM _halPropertyVM;
    private bool _loadedEventCalled;
  }
  class EnableAddIPConverter :
      Elsalix.BridaNix.Converters.MultiValueConverterBase<EnableAddIPConverter>
  {
    public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
    {
      bool retVal = false;
      if ((bool) value[0])
      {
        string newIP = (string) value[1];
        ObservableCollection<String> list = value[2] as ObservableCollection<String>;
        if (list != null)
        {
          bool weirdIPIsInTheList = false;
          foreach (String item in list)
          {
            if (String.Compare(item, newIP) == 0)
            {
              weirdIPIsInTheList = true;
              break;
            }
          }
          if (! weirdIPIsInTheList)
          {
            retVal = true;
          }
        }
      }
      return retVal;
    }
  }
}
