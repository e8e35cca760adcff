/*
 * Shows a logic or relay I/O device whose control mode is held in a model DeviceControl. The view
 * model keeps ControlMode and DeviceControl.SelectedModeIndex matched both ways: a property
 * observer pulls model changes in, and the ControlMode setter writes changes back. Each mode
 * change closes the property windows of the current control items and rebuilds the list from the
 * first control of the first control list.
 */
namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
  using Elsalix.VelveTia.MVVM;
  using Elsalix.Rooster.ViewModel.Common;
  using Elsalix.Rooster.ViewModel.Constants;
  using Elsalix.Rooster.ViewModel.Managers;
  using Elsalix.Rooster.ViewModel.Messaging;
  using Elsalix.Rooster.ViewModel.Utility;
  using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
  using System.Collections.ObjectModel;

  /// <summary>
  /// 
  /// </summary>
  public class LogicRelayIO_VM : Device_VM
  {
    /// <summary>
    /// Shortcut to the currently selected control list.  This VM only ever supports using the first control list.
    /// </summary>
    private Model.ControlList _controlList;
    /// <summary>
    /// Pushes model-side SelectedModeIndex changes into ControlMode.
    /// </summary>
    private readonly PropertyObserver<Model.DeviceControl> _observerDeviceControl;

    /// <summary>
    /// 
    /// </summary>
    private LOGICIN_CONTROL_MODE _controlMode;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="model"></param>
    /// <param name="port"></param>
    /// <param name="deviceControl"></param>
    /// <param name="control"></param>
    public LogicRelayIO_VM(Enums.DEVICE_MODEL model, Port_VM port, Model.DeviceControl deviceControl, Model.Control control)
    : base(model, port, null, control)
    {
      _controlMode = LOGICIN_CONTROL_MODE.Default;

      DeviceControl = deviceControl;

      ControlItemList = new System.Collections.ObjectModel.ObservableCollection<ControlItem_VM>();

      // Set before the observer exists, so this first sync runs only through the setter.
      ControlMode = (LOGICIN_CONTROL_MODE)deviceControl.SelectedModeIndex;

      _observerDeviceControl = new PropertyObserver<Model.DeviceControl>(DeviceControl)
                              .RegisterHandler(n => n.SelectedModeIndex,
                                              n =>
                                              {
                                                ControlMode = (LOGICIN_CONTROL_MODE)n.SelectedModeIndex;
                                              });
    }

    /// <summary>
    /// 
    /// </summary>
    public Model.DeviceControl DeviceControl { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public ObservableCollection<ControlItem_VM> ControlItemList { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public LOGICIN_CONTROL_MODE ControlMode
    {
      get
      {
        return (_controlMode);
      }

      set
      {
        // Only a real change acts, so an unchanged value neither rebuilds the list nor notifies.
        if (value != _controlMode)
        {
          _controlMode = value;

          // The write-back is skipped when the model already holds the value, so an update from
          // the observer comes back as a no-op and does not loop.
          if ((uint)_controlMode != DeviceControl.SelectedModeIndex)
          {
            DeviceControl.SelectedModeIndex = (uint)_controlMode;
          }

          repopulateControlItemList();

          RaisePropertyChanged(nameof(ControlMode));
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    private void repopulateControlItemList()
    {
      // Each old item's property window is closed and its handlers released before the list is
      // cleared, so no window or handler stays tied to a removed item.
      foreach (ControlItem_VM controlItemVM in ControlItemList)
      {
        var payload = new MessagingPayload { Parameter = controlItemVM.PropertyVM };
        VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Close Hardware Control Window");

        controlItemVM.CleanupHandlers();
      }

      ControlItemList.Clear();

      // Needs at least one control list holding at least one control; otherwise indexing throws.
      // Only the first control ever becomes an item, whatever the mode.
      _controlList = DeviceControl.Controls[0];
      ControlItemList.Add(new ControlItem_VM(_controlList[0], this));

      NameSource = _controlList[0];
    }
  }
}
