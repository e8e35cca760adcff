/*
 * Switches this control once, on its first Loaded event, to a visual state named after the device
 * configured on its Port_VM data context. An AudioChannel_VM device picks the state by its
 * Direction, a Device_VM by its Model, and any other device leaves the state unchanged.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.View.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
  public partial class LogicRelayIOControl_BE : UserControl
  {
    private BaseDevice_VM                       _baseDeviceVM                     ;
    private bool                                _loadedEventCalled                ;

    public LogicRelayIOControl_BE ()
    {
      InitializeComponent();

      Loaded += LogicRelayIOControl_BE_Loaded;
      
    }

    void LogicRelayIOControl_BE_Loaded (object sender, RoutedEventArgs e)
    {
      if (_loadedEventCalled)
      {
        //  Prevent the Loaded event from being called again
        return;
      }
      _loadedEventCalled = true;
      // The cast assumes DataContext is already a Port_VM by the time Loaded fires.
      _baseDeviceVM = ((Port_VM) DataContext).ConfiguredDeviceVM;

      if ( (_baseDeviceVM) is AudioChannel_VM)
      {
      VisualStateManager.GoToState (this, ((_baseDeviceVM as AudioChannel_VM).Direction).ToString(), true);
      }
      else if ( (_baseDeviceVM) is Device_VM )
      {
      VisualStateManager.GoToState (this, ((_baseDeviceVM as Device_VM).Model).ToString(), true);
      }
    }
  }

  
}
