/*
 * Shows the image and name of the first control item of a logic relay device and keeps them bound
 * to that item as the device's control mode changes. On the first Loaded event the device view
 * model is taken from the data context and the bindings are set. An observer on ControlMode then
 * sets them again after each change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for LogicInModeControl.xaml
  /// </summary>
  public partial class LogicInModeControl : UserControl
  {
    public LogicInModeControl()
    {
      InitializeComponent();
      Loaded += LogicInModeControl_Loaded;
    }

    private void LogicInModeControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Loaded can fire again when the control re-enters the visual tree; the flag stops the
      // observer from being registered twice.
      if (_loadedEventCalled)
      {
        return;
      }
      _loadedEventCalled = true;

      LogicInProperty_VM logicInPropertyVM = DataContext as LogicInProperty_VM;
      if (logicInPropertyVM != null)
      {
        _logicRelayIoVm = logicInPropertyVM.DeviceVM as LogicRelayIO_VM;
        ModeChanged(_logicRelayIoVm.ControlMode);
        _observerMode = new PropertyObserver<LogicRelayIO_VM>(_logicRelayIoVm)
                           .RegisterHandler(n => n.ControlMode,
                           n => { ModeChanged(n.ControlMode); });
      }
    }
    
    /// <summary>
    /// Needs ControlItemList to hold at least one item, since the image source and the name
    /// control's data context are both bound to index 0, the image through ControlTypeToImage on
    /// that item's Type.
    /// </summary>
    private void ModeChanged(LOGICIN_CONTROL_MODE mode)
    {
      BindingOperations.ClearBinding(_imageControl, Image.SourceProperty); // clear current bindings because the viewmodel binding may be different in the new mode
      Binding b3 = new Binding();

      b3.Source = _logicRelayIoVm.ControlItemList[0];
      b3.Converter = new ControlTypeToImage();
      b3.Path = new PropertyPath("Type");
      BindingOperations.SetBinding(_imageControl, Image.SourceProperty, b3);

      BindingOperations.ClearBinding(_nameControl, DataContextProperty); // clear current bindings because the viewmodel binding may be different in the new mode
      Binding b4 = new Binding();
      b4.Source = _logicRelayIoVm.ControlItemList[0];
      BindingOperations.SetBinding(_nameControl, DataContextProperty, b4);
    }

    private PropertyObserver<LogicRelayIO_VM> _observerMode;
    private LogicRelayIO_VM _logicRelayIoVm;
    private bool _loadedEventCalled;
  }
}
