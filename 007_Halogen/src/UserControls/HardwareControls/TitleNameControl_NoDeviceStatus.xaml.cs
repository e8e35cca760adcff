#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

#endregion // Using Directives

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
  public partial class TitleNameControl_NoDeviceStatus : UserControl
  {
    /// <summary>
    /// Kept in a field so the NameSource registration lasts as long as the control.
    /// </summary>
    PropertyObserver<Device_VM> _observer;

    Device_VM _deviceVM;

    public TitleNameControl_NoDeviceStatus() { InitializeComponent(); }

    /// <summary>
    /// This gets fired after the UserControl has initialized
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // DataContext must be a Port_VM here, or this line throws. An unconfigured port gives a null
      // device view model.
      _deviceVM = ((this as TitleNameControl_NoDeviceStatus).DataContext as Port_VM).ConfiguredDeviceVM as Device_VM;
      // With no device view model, no observer is made and the name binding is never rebuilt.
      if (_deviceVM != null)
        _observer = new PropertyObserver<Device_VM>(_deviceVM).RegisterHandler(n => n.NameSource, n => updateNameSource());
    }

    public UI_SELECTION_STATE UISelectionState
    {
      get { return (UI_SELECTION_STATE)GetValue(UISelectionStateProperty); }
      set { SetValue(UISelectionStateProperty, value); }
    }

    private static void OnUISelectionStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
    {
      VisualStateManager.GoToState(source as TitleNameControl_NoDeviceStatus, e.NewValue.ToString(), true);
    }

    /// <summary>
    /// Starts as NORMAL; value names must match visual state names.
    /// </summary>
    public static readonly DependencyProperty UISelectionStateProperty =
        DependencyProperty.Register("UISelectionState", typeof(UI_SELECTION_STATE), typeof(TitleNameControl_NoDeviceStatus),
                                    new FrameworkPropertyMetadata(UI_SELECTION_STATE.NORMAL, OnUISelectionStateChanged));

    /// <summary>
    /// There's no support in this note for port_VM from the Port level Data Context
    /// but we can add it in if compatible from both configured and unconfigured ports
    /// Also, we don't touch the universe from a Usercontrol
    /// </summary>
    private void updateNameSource()
    {
      // Clearing and then rebinding to the same device view model makes entryControl's DataContext
      // change twice, so its bindings read the new NameSource.
      BindingOperations.ClearBinding(entryControl, FrameworkElement.DataContextProperty);

      Binding binding = new Binding();
      binding.Source = _deviceVM;
      BindingOperations.SetBinding(entryControl, FrameworkElement.DataContextProperty, binding);
    }
  }
}
