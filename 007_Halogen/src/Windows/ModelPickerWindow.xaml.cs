/*
 * Popup that lets the user choose the device model for one port and applies the choice to that
 * port's view model. The port view model is passed in and used as the data context. The picker is
 * filled once, on the first location change, with the port's family, window path, detected model
 * and configured model. A press and then a release on the picker close the window; the picked
 * model is then added to the port, or the device is removed, and the port is selected in the
 * hardware workspace.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Point = System.Drawing.Point;

namespace Elsalix.Rooster.View.Windows
{
  /// <summary>
  /// Interaction logic for ModelPickerWindow.xaml
  /// </summary>
  public partial class ModelPickerWindow : PopupWindow
  {

    public ModelPickerWindow(Port_VM portVM)
    {
      _portVM = portVM;
      DataContext = _portVM;
      InitializeComponent();
      // Passing true makes this handler run even when the picker has already marked the press as
      // handled, so the flag checked on release is still set.
      _modelPicker.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(modelPicker_MouseDown), true); // used to handle clicks outside the window to close the window   
    }

    private void OperationWindow_LocationChanged(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Cursor.Position = new Point((int) Left + 10, (int) Top + 10);
      // initCount is above zero after the first pass, so the picker is filled only on the first
      // location change and not each time the window moves.
      if( initCount < 1)
      {
        if (_portVM != null)
        {
          string path = _portVM.GetDeviceWindowPath();
          _modelPicker.SetPortFamilyAndPath(_portVM.Family, path);

          if (_portVM.DetectedDeviceVM != null)
          {
            _modelPicker.SetDetectedFamilyAndModel(_portVM.DetectedDeviceVM.DeviceFamily, _portVM.DetectedDeviceVM.DeviceModel);
          }
          if (_portVM.ConfiguredDeviceVM != null)
          {
            _modelPicker.SetConfiguredFamilyAndModel(_portVM.ConfiguredDeviceVM.Family, ((Device_VM)_portVM.ConfiguredDeviceVM).Model);
          }
          else
          {
            _modelPicker.SetConfiguredFamilyAndModel(_portVM.Family, ViewModel.Enums.DEVICE_MODEL.NONE);
          }
        }
        initCount++;
      }
    }

    private void modelPicker_MouseDown(object sender, MouseButtonEventArgs e)
    {
      _mouseUpOriginatedFromHere = true;
    }

    private void modelPicker_MouseUp(object sender, MouseButtonEventArgs e)
    {
      if (_mouseUpOriginatedFromHere)
      {
        _mouseUpOriginatedFromHere = false;
        Close();

        if (_portVM != null)
        {

          ViewModel.Enums.DEVICE_MODEL device = _modelPicker.GetConfiguredModel();

          switch (device)
          {
            case ViewModel.Enums.DEVICE_MODEL.NONE:
            case ViewModel.Enums.DEVICE_MODEL.UNKNOWN:
              _portVM.RemoveDevice();
              break;
            default:
              _portVM.AddDevice(device);
              break;
          }
          VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(_portVM);
        }
      }
    }

    private int initCount;
    private bool _mouseUpOriginatedFromHere;
    private Port_VM _portVM;
  }
}
