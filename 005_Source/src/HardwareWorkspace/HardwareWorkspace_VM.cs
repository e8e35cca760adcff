/*
 * Drives the hardware workspace: it tracks the host device, the chain of expansion devices shown
 * in the palette, and which edit and property commands are available. A HardwareSelectionManager
 * holds the selected port, and a property observer recomputes copy, paste, delete and
 * show-properties availability whenever that selection changes. Commands send messaging payloads
 * to the main property or operation window messengers instead of opening windows directly. Copy
 * and paste move a model Device through the system clipboard as a binary-serialized
 * HardwareClipData under one custom format. Opening a configuration file clears the selection
 * through the framework's OnConfigOpened event.
 */
namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
  using Elsalix.VelveTia.Enums;
  using Elsalix.VelveTia.MVVM;
  using Elsalix.VelveTia.Utilities;
  using Elsalix.Rooster.ViewModel.HardwareWorkspace;
  using Elsalix.Rooster.ViewModel.Managers;
  using Elsalix.Rooster.ViewModel.Messaging;
  using Elsalix.Rooster.ViewModel.Utility;
  using Elsalix.Rooster.ViewModel.Windows.Property;
  using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
  using System;
  using System.Collections.ObjectModel;
  using System.IO;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.Windows;
  using System.Windows.Input;

  /// <summary>
  /// 
  /// </summary>
  public class HardwareWorkspace_VM : GalaSoft.MvvmLight.ViewModelBase
  {
    /// <summary>
    /// 
    /// </summary>
    private readonly PropertyObserver<HardwareSelectionManager> _observer;

    /// <summary>
    /// 
    /// </summary>
    private HalBase_VM _hostDeviceVM;

    /// <summary>
    /// 
    /// </summary>
    private bool _isCopyEnabled;

    /// <summary>
    /// 
    /// </summary>
    private bool _isPasteEnabled;

    /// <summary>
    /// 
    /// </summary>
    private bool _isDeleteEnabled;

    /// <summary>
    /// 
    /// </summary>
    private bool _isShowPropertiesEnabled;

    /// <summary>
    /// 
    /// </summary>
    private bool _isShowHALPropertiesEnabled;

    /// <summary>
    /// 
    /// </summary>
    private GalaSoft.MvvmLight.Command.RelayCommand _generateLabelsCommand;

    /// <summary>
    /// 
    /// </summary>
    private GalaSoft.MvvmLight.Command.RelayCommand<Port_VM> _pickPortModelCommand;

    /// <summary>
    /// 
    /// </summary>
    private GalaSoft.MvvmLight.Command.RelayCommand<BaseProperty_VM> _showHALPropertiesCommand;

    /// <summary>
    /// 
    /// </summary>
    private GalaSoft.MvvmLight.Command.RelayCommand<BaseProperty_VM> _showModelPropertiesCommand;

    /// <summary>
    /// 
    /// </summary>
    private GalaSoft.MvvmLight.Command.RelayCommand<Port_VM> _portDevice;

    /// <summary>
    /// 
    /// </summary>
    public NavigationManager_VM NavigationManagerVM { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public HardwareSelectionManager SelectionManager { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public GenerateLabelsWindow_VM GenerateLabelsWindowVM { get; set; }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="frameworkVM"></param>
    public HardwareWorkspace_VM(Framework_VM frameworkVM)
    {
      // SelectionManager has to exist before the observer below is created, since the observer is
      // bound to this instance.
      SelectionManager = new HardwareSelectionManager();
      GenerateLabelsWindowVM = new GenerateLabelsWindow_VM();

      // Each change of SelectedPort calls updateCommandAvailability, so the Is*Enabled flags
      // follow the selection without callers having to refresh them.
      _observer = new PropertyObserver<HardwareSelectionManager>(SelectionManager)
                  .RegisterHandler(n => n.SelectedPort, n => { updateCommandAvailability(n.SelectedPort); });

      NavigationManagerVM = new NavigationManager_VM();
      NavigationManagerVM.ParentName = "Hardware Workspace";

      // Created here so the HostDeviceVM setter can always Clear it.
      TopLevelPaletteDevices = new ObservableCollection<Device_VM>();

      //
      // Register controller methods
      //
      frameworkVM.OnConfigOpened += Framework_OnConfigOpened;
    }

    /// <summary>
    /// 
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<Device_VM> TopLevelPaletteDevices { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public HalBase_VM HostDeviceVM
    {
      get
      {
        return (_hostDeviceVM);
      }

      set
      {
        _hostDeviceVM = value;
        // Clearing first leaves the palette empty, so ResetEXPPaletteDevices puts the new host at
        // index 0 and not an entry from the old host.
        RaisePropertyChanged(nameof(HostDeviceVM));

        TopLevelPaletteDevices.Clear();
        ResetEXPPaletteDevices();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public bool IsCopyEnabled
    {
      get
      {
        return (_isCopyEnabled);
      }

      set
      {
        _isCopyEnabled = value;
        RaisePropertyChanged(nameof(IsCopyEnabled));
        // The change is raised even when the value is unchanged. InvalidateRequerySuggested makes
        // WPF call CanExecute again, which the show-properties commands need because their
        // CanExecute reads these flags.
        WPFThreadingHelper.InvokeIfRequired(() => CommandManager.InvalidateRequerySuggested());
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public bool IsPasteEnabled
    {
      get
      {
        return (_isPasteEnabled);
      }

      set
      {
        _isPasteEnabled = value;
        RaisePropertyChanged(nameof(IsPasteEnabled));
        // Same pattern as IsCopyEnabled: notify, then ask WPF to re-query command availability.
        WPFThreadingHelper.InvokeIfRequired(() => CommandManager.InvalidateRequerySuggested());
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public bool IsDeleteEnabled
    {
      get
      {
        return (_isDeleteEnabled);
      }

      set
      {
        _isDeleteEnabled = value;
        RaisePropertyChanged(nameof(IsDeleteEnabled));
        // Same pattern as IsCopyEnabled: notify, then ask WPF to re-query command availability.
        WPFThreadingHelper.InvokeIfRequired(() => CommandManager.InvalidateRequerySuggested());
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public bool IsShowPropertiesEnabled
    {
      get
      {
        return (_isShowPropertiesEnabled);
      }

      set
      {
        _isShowPropertiesEnabled = value;
        RaisePropertyChanged(nameof(IsShowPropertiesEnabled));
        // canShowModelProperties reads this flag, so the re-query here updates that command's
        // enabled state.
        WPFThreadingHelper.InvokeIfRequired(() => CommandManager.InvalidateRequerySuggested());
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public bool IsShowHALPropertiesEnabled
    {
      get
      {
        return (_isShowHALPropertiesEnabled);
      }

      set
      {
        _isShowHALPropertiesEnabled = value;
        RaisePropertyChanged(nameof(IsShowHALPropertiesEnabled));
        // canShowHALProperties returns this flag directly.
        WPFThreadingHelper.InvokeIfRequired(() => CommandManager.InvalidateRequerySuggested());
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public ICommand GenerateLabels
    {
      get
      {
        // Each command is created on first access and cached, so bindings always get the same
        // instance.
        if (_generateLabelsCommand == null)
        {
          _generateLabelsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => doGenerateLabels());
        }

        return (_generateLabelsCommand);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    private void doGenerateLabels()
    {
      var payload = new MessagingPayload { DataContext = GenerateLabelsWindowVM };
      // The window's data context is the single GenerateLabelsWindowVM made in the constructor, so
      // its state carries over between openings.
      VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Generate Labels Window");
    }

    /// <summary>
    /// 
    /// </summary>
    public ICommand PickPortModel
    {
      get
      {
        if (_pickPortModelCommand == null)
        {
          _pickPortModelCommand = new GalaSoft.MvvmLight.Command.RelayCommand<Port_VM>((portVM) => doPickPortModel(portVM));
        }

        return (_pickPortModelCommand);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="portVM"></param>
    private void doPickPortModel(Port_VM portVM)
    {
      var payload = new MessagingPayload { DataContext = portVM };
      // Goes to the operation messenger, not the property messenger, with the port as data
      // context.
      VMLocator.MainStatic.OperationWinMessenger.Send(payload, "ModelPicker Window");
    }

    /// <summary>
    /// 
    /// </summary>
    public ICommand ShowHALProperties
    {
      get
      {
        if (_showHALPropertiesCommand == null)
        {
          _showHALPropertiesCommand = new GalaSoft.MvvmLight.Command.RelayCommand<BaseProperty_VM>((basePropertyVM) => doShowHALProperties(basePropertyVM), (basePropertyVM) => canShowHALProperties(basePropertyVM));
        }

        return (_showHALPropertiesCommand);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="basePropertyVM"></param>
    private void doShowHALProperties(BaseProperty_VM basePropertyVM)
    {
      var payload = new MessagingPayload { DataContext = basePropertyVM };
      // Uses the same "Device Window" message as doShowModelProperties; only the CanExecute rules
      // differ.
      VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Device Window");
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="basePropertyVM"></param>
    /// <returns></returns>
    private bool canShowHALProperties(BaseProperty_VM basePropertyVM)
    {
      // The parameter is ignored; availability rests only on the workspace flag.
      return (IsShowHALPropertiesEnabled);
    }

    /// <summary>
    /// 
    /// </summary>
    public ICommand ShowModelProperties
    {
      get
      {
        if (_showModelPropertiesCommand == null)
        {
          _showModelPropertiesCommand = new GalaSoft.MvvmLight.Command.RelayCommand<BaseProperty_VM>((basePropertyVM) => doShowModelProperties(basePropertyVM), (basePropertyVM) => canShowModelProperties(basePropertyVM));
        }

        return (_showModelPropertiesCommand);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="basePropertyVM"></param>
    private void doShowModelProperties(BaseProperty_VM basePropertyVM)
    {
      var payload = new MessagingPayload { DataContext = basePropertyVM };
      VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Device Window");
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="basePropertyVM"></param>
    /// <returns></returns>
    private bool canShowModelProperties(BaseProperty_VM basePropertyVM)
    {
      // Logic-in and relay-out property view models can always be shown, whatever the current port
      // selection is.
      if ((basePropertyVM is LogicInProperty_VM) || (basePropertyVM is RelayOutProperty_VM))
      {
        return true;
      }

      return (IsShowPropertiesEnabled);
    }

    /// <summary>
    /// 
    /// </summary>
    public ICommand SelectDevice
    {
      get
      {
        if (_portDevice == null)
        {
          _portDevice = new GalaSoft.MvvmLight.Command.RelayCommand<Port_VM>((portVM) => DoSelectDevice(portVM));
        }

        return (_portDevice);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="portVM"></param>
    private void DoSelectDevice(Port_VM portVM)
    {
      // Changing the selection here sets off the SelectedPort observer and so
      // updateCommandAvailability.
      SelectionManager.SelectPort(portVM);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="device"></param>
    /// <param name="host"></param>
    public void SetNewHostDevice(Model.Device device, Model.Host host)
    {
      // Goes through the HostDeviceVM setter, which also rebuilds the palette.
      HostDeviceVM = HardwareVMManager.CreateHostDeviceVM(device, host);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="host"></param>
    public void SetNewHost(Model.Host host)
    {
      // With no host device view model nothing happens, not even the palette name reset.
      if (HostDeviceVM != null)
      {
        if (host != null)
        {
          HostDeviceVM.Host = host;
          // A fresh HALProperty_VM is made for the new host instead of reusing the old one.
          HostDeviceVM.PropertyVM = new HALProperty_VM(HostDeviceVM);
        }
        else
        {
          if (HostDeviceVM.PropertyVM != null)
          {
            var payload = new MessagingPayload { Parameter = HostDeviceVM.PropertyVM };
            // A host being removed closes any open property window bound to the old property view
            // model before the reference is dropped.
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Close Device Window");
          }

          HostDeviceVM.PropertyVM = null;
        }

        // Runs for both a new host and a cleared host.
        HostDeviceVM.ResetPaletteName();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public void RemoveSelectedDevice()
    {
      // With no selected port this does nothing.
      if (SelectionManager.SelectedPort != null)
      {
        SelectionManager.SelectedPort.RemoveDevice();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public void ResetEXPPaletteDevices()
    {
      // Counts down and stops before index 0, so every entry except the first one (the host) is
      // removed. Example: [H, E1, E2] becomes [H].
      for (int i = TopLevelPaletteDevices.Count - 1; i > 0; i--)
      {
        TopLevelPaletteDevices.RemoveAt(i);
      }

      if (_hostDeviceVM != null)
      {
        // Only empty when the list was cleared beforehand, as the HostDeviceVM setter does;
        // otherwise the existing first entry stays.
        if (TopLevelPaletteDevices.Count == 0)
        {
          TopLevelPaletteDevices.Add(_hostDeviceVM);
        }

        // Walks the daisy chain: host expansion port, then each expansion device's own expansion
        // port, adding devices in chain order.
        ExpansionBase_VM expansionDevice = _hostDeviceVM.MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM;
        // The walk ends at the first port whose configured device is not an ExpansionBase_VM
        // (including null) or is model EXP0. Example: host H -> E1 -> E2 -> EXP0 gives [H, E1,
        // E2].
        while (expansionDevice != null)
        {
          if (expansionDevice.Model == Enums.DEVICE_MODEL.EXP0) //blank
          {
            break;
          }

          TopLevelPaletteDevices.Add(expansionDevice);
          expansionDevice = expansionDevice.ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM;
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public void Copy()
    {
      try
      {
        var clipData = new HardwareClipData();
        clipData.Format = Constants.DataConstants.GetDataFormat_Clip_Device();
        // Puts the model Device of the selected port's configured device on the clipboard, not the
        // view model.
        clipData.Data = (SelectionManager.SelectedPort.ConfiguredDeviceVM as Device_VM).Device;

        setClipboardData(clipData);
      }
      catch (Exception e)
      {
        // Any exception is reported through GH.Oops and not rethrown, so the clipboard may stay
        // unchanged.
        GH.Oops("ViewModel", "HardwareWorkspace_VM", "Copy", "", e, OOPS.VIEWMODEL_SETUP);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public void Paste()
    {
      try
      {
        if (Clipboard.ContainsData(Constants.DataConstants.GetDataFormat_Clip_Device()))
        {
          // Deserializing gives a new Device instance built from the clipboard bytes, separate
          // from the one that was copied.
          HardwareClipData clipData = getClipboardData(Constants.DataConstants.GetDataFormat_Clip_Device());

          if (clipData != null)
          {
            Model.Device device = clipData.Data as Model.Device;

            if (device != null)
            {
              SelectionManager.SelectedPort.Port.Paste(device);
              // The deserialized instance is deleted once the selected port's Paste has taken it.
              device.Delete();
            }
          }
        }
      }
      catch (Exception e)
      {
        // Failures are reported and not rethrown.
        GH.Oops("ViewModel", "HardwareWorkspace_VM", "Paste", "", e, OOPS.VIEWMODEL_SETUP);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="newStatus"></param>
    private void Framework_OnConfigOpened(ConfigFileStatus newStatus)
    {
      // The status value is not used; any config-open event clears the selection.
      SelectionManager.DeselectAll();
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="clipFormat"></param>
    /// <returns></returns>
    private HardwareClipData getClipboardData(string clipFormat)
    {
      // Stays null when the format is missing or the stored data is null.
      HardwareClipData hardwareClipData = null;

      if (Clipboard.ContainsData(clipFormat))
      {
        BinaryFormatter deSerializer = new BinaryFormatter();
        // The binder decides which types BinaryFormatter resolves while reading the stream.
        deSerializer.Binder = new ClipDataBinder();
        // The clipboard data is expected to be the MemoryStream that setClipboardData stored; the
        // cast throws for any other type.
        MemoryStream memData = (MemoryStream)Clipboard.GetData(clipFormat);

        if (memData != null)
        {
          hardwareClipData = (HardwareClipData)deSerializer.Deserialize(memData);
        }
      }

      return (hardwareClipData);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="hardwareClipData"></param>
    private void setClipboardData(HardwareClipData hardwareClipData)
    {
      // The object is serialized into a memory stream, and the stream is what goes on the
      // clipboard, under the format carried in the clip data.
      MemoryStream stream = new MemoryStream();
      BinaryFormatter serializer = new BinaryFormatter();
      serializer.Serialize(stream, hardwareClipData);

      // Clear removes any other formats, so the clipboard holds only this device after a copy.
      Clipboard.Clear();
      Clipboard.SetData(hardwareClipData.Format, stream);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="selectedPortVM"></param>
    private void updateCommandAvailability(Port_VM selectedPortVM)
    {
      // Work happens in locals, and every property is set once at the end, so each raises change
      // notification and a command re-query once per call. With no selected port all four stay
      // false.
      bool isCopyEnabled = false;
      bool isPasteEnabled = false;
      bool isDeleteEnabled = false;
      bool isShowPropertiesEnabled = false;

      if (selectedPortVM != null)
      {
        // Copy, delete and show properties all need a device configured on the port.
        if (selectedPortVM.IsDeviceConfigured)
        {
          isCopyEnabled = true;
          isDeleteEnabled = true;
          isShowPropertiesEnabled = true;
        }

        // Paste does not need a configured device; it depends only on whether the clipboard
        // device's family fits the port.
        if (Clipboard.ContainsData(Constants.DataConstants.GetDataFormat_Clip_Device()))
        {
          try
          {
            // The clipboard device is deserialized just to read its model ID.
            HardwareClipData clipData = getClipboardData(Constants.DataConstants.GetDataFormat_Clip_Device());

            if (clipData != null)
            {
              Model.Device device = clipData.Data as Model.Device;

              if (device != null)
              {
                Enums.FAMILY_TYPE clipDeviceFamily = device.ModelID.GetFamilyFromModelId();
                Enums.FAMILY_TYPE portFamilyType = selectedPortVM.Family;

                // Compatibility table: a RAD port accepts RAD or DR devices, a DR port only DR, an
                // EXP port only EXP, and any other port family never. Example: a DR device on the
                // clipboard with a RAD port selected enables paste; a RAD device with a DR port
                // does not.
                if (portFamilyType == Enums.FAMILY_TYPE.RAD)
                {
                  if ((clipDeviceFamily == Enums.FAMILY_TYPE.RAD) ||
                      (clipDeviceFamily == Enums.FAMILY_TYPE.DR))
                  {
                    isPasteEnabled = true;
                  }
                }
                else if (portFamilyType == Enums.FAMILY_TYPE.DR)
                {
                  if (clipDeviceFamily == Enums.FAMILY_TYPE.DR)
                  {
                    isPasteEnabled = true;
                  }
                }
                else if (portFamilyType == Enums.FAMILY_TYPE.EXP)
                {
                  if (clipDeviceFamily == Enums.FAMILY_TYPE.EXP)
                  {
                    isPasteEnabled = true;
                  }
                }

                // The temporary deserialized device is deleted whatever the paste result.
                device.Delete();
              }
            }
          }
          catch (Exception e)
          {
            // On failure isPasteEnabled keeps its last value, false unless already set above, and
            // the error is reported.
            GH.Oops("ViewModel", "HardwareWorkspace_VM", "updateCommandAvailability", "Accessing clipboard to determine hardware workspace paste availablitiy failed", e, OOPS.VIEWMODEL_SETUP);
          }
        }
      }

      IsCopyEnabled = isCopyEnabled;
      IsPasteEnabled = isPasteEnabled;
      IsDeleteEnabled = isDeleteEnabled;
      IsShowPropertiesEnabled = isShowPropertiesEnabled;
    }
  }
}
