/*
 * Models a RAD-family device with its own input, output and I/O node port collections and control
 * items, all empty at construction. It also finds the first I/O node port whose configured audio
 * port view model matches a given model audio port.
 */
namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
  using Elsalix.Rooster.ViewModel.Common;
  using System.Collections.ObjectModel;

  /// <summary>
  /// </summary>
  public class Rad_VM : Device_VM
  {
    /// <summary>
    /// 
    /// </summary>
    /// <param name="model"></param>
    /// <param name="port"></param>
    /// <param name="device"></param>
    public Rad_VM(Enums.DEVICE_MODEL model, Port_VM port, Model.Device device)
    : base(model, port, device, device)
    {
      Family = Enums.FAMILY_TYPE.RAD;

      HardwareInputs = new ObservableCollection<Port_VM>();
      HardwareOutputs = new ObservableCollection<Port_VM>();
      IONodes = new ObservableCollection<Port_VM>();
      ControlItemList = new ObservableCollection<ControlItem_VM>();
    }

    /// <summary>
    /// 
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<Port_VM> HardwareInputs { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<Port_VM> HardwareOutputs { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<Port_VM> IONodes { get; set; }

    /// <summary>
    /// 
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<ControlItem_VM> ControlItemList { get; set; }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="audioPort"></param>
    /// <returns></returns>
    public AudioPort_VM GetFirstMatchingAudioPortVM(Model.AudioPort audioPort)
    {
      AudioPort_VM matchingAudioPortVM = null;

      // Only IONodes are searched; HardwareInputs and HardwareOutputs are not.
      foreach (Port_VM portVM in IONodes)
      {
        // Ports with no configured device or one of another type are skipped; the first match in
        // collection order wins, and null is returned when none matches.
        if ((portVM.ConfiguredDeviceVM is AudioPort_VM) && (portVM.ConfiguredDeviceVM as AudioPort_VM).IsMatch(audioPort))
        {
          matchingAudioPortVM = portVM.ConfiguredDeviceVM as AudioPort_VM;
          break;
        }
      }

      return (matchingAudioPortVM);
    }
  }
}
