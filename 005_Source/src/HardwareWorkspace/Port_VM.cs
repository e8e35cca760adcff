/*
 * View model for one port in the hardware workspace. It holds the device view model configured on
 * the port and acts as both a drag source and a drop target. When built from a DevicePort, it
 * creates the configured view model, wraps the detected device, and watches the port's
 * ConfiguredDevice. Each change closes windows tied to the old view model, disposes it and builds
 * a new one. The audio channel, audio port and logic control constructors have no DevicePort, so
 * AddDevice and RemoveDevice do nothing on those ports. A drag runs StartDrag, then DragOver, then
 * Drop, then EndDrag.
 */
using System.Linq;
using System.Windows;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.BridaNix.DnD;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class Port_VM : GalaSoft.MvvmLight.ViewModelBase, IDropTarget, IDragSource
    {
        #region Private Variables
        /// <summary>
        /// Keeps the model port's ConfiguredDevice changes flowing into configuredDeviceChanged for
        /// this view model's lifetime.
        /// </summary>
        private readonly PropertyObserver<DevicePort> _observer;
        private DevicePort _devicePort;
        private UIMessenger _uiMessanger;

        private BaseDevice_VM _configuredDeviceVM;
        private DetectedDevice_VM _detectedDeviceVM;
        private bool _isDeviceConfigured;
        #endregion //Private Variables

        #region Public Properties
        public FAMILY_TYPE Family { get; set; }
        public string PortNumber { get; private set; }
        public Device_VM ParentDeviceVM { get; private set; }
        public Name_VM NameVM { get; private set; }
        #endregion Public Properties

        #region Constructors
        public Port_VM(FAMILY_TYPE family, DevicePort devicePort, Device_VM parentDeviceVM)
        {
            Family = family;
            _devicePort = devicePort;
            PortNumber = _devicePort.Sequence.ToString();
            ParentDeviceVM = parentDeviceVM;
            _uiMessanger = new UIMessenger();

            // Runs before DetectedDeviceVM exists. The configured-device setter's null check is
            // what lets this first assignment skip syncing the detected device.
            configuredDeviceChanged(_devicePort.ConfiguredDevice);
            // Built after the configured view model so it starts out paired with it; the setter
            // keeps the two paired from then on.
            DetectedDeviceVM = new DetectedDevice_VM(ConfiguredDeviceVM as Device_VM, devicePort.DetectedDevice);
            
            // Each later change of the model's ConfiguredDevice re-runs configuredDeviceChanged,
            // which replaces ConfiguredDeviceVM.
            _observer = new PropertyObserver<DevicePort>(_devicePort).
                        RegisterHandler(n => n.ConfiguredDevice, n =>
                        {
                            configuredDeviceChanged(n.ConfiguredDevice);
                        });
        }

        /// <summary>
        /// Audio channel port: there is no DevicePort, parent or detected device, and the given
        /// number becomes the port number text.
        /// </summary>
        public Port_VM(FAMILY_TYPE family, DEVICE_MODEL model, CHANNEL_DIRECTION channelDirection, Elsalix.Rooster.Model.Channel channel, uint portNumber)
        {
            Family = family;
            ConfiguredDeviceVM = HardwareVMManager.CreateAudioChannelVM(model, channel, channelDirection, portNumber);
            PortNumber = portNumber.ToString();
        }

        public Port_VM(FAMILY_TYPE family, DEVICE_MODEL model, CHANNEL_DIRECTION channelDirection, AudioPort audioPort, uint portNumber)
        {
            Family = family;
            ConfiguredDeviceVM = HardwareVMManager.CreateAudioPortVM(audioPort, model, channelDirection, portNumber);
            PortNumber = portNumber.ToString();
        }

        /// <summary>
        /// Logic control port: the number comes from the control's sequence, and the view model is
        /// built with a reference back to this port.
        /// </summary>
        public Port_VM(FAMILY_TYPE family, DeviceControl deviceControl, Control control, Device_VM parentDeviceVM)
        {
            Family = family;
            ParentDeviceVM = parentDeviceVM;
            ConfiguredDeviceVM = HardwareVMManager.CreateLogicControlVM(this, deviceControl, control);
            PortNumber = deviceControl.Sequence.ToString();
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Null for ports built by the audio channel, audio port and logic control constructors.
        /// </summary>
        public DevicePort Port 
        { 
            get { return _devicePort; } 
        }

        public BaseDevice_VM ConfiguredDeviceVM
        {
            get 
            { 
                return _configuredDeviceVM; 
            }
            
            set 
            { 
                // After notifying, the detected-device wrapper is pointed at the same view model.
                // A value that is not a Device_VM reaches it as null.
                _configuredDeviceVM = value;
                base.RaisePropertyChanged("ConfiguredDeviceVM");
                if (DetectedDeviceVM != null)
                {
                    DetectedDeviceVM.ConfiguredDeviceVM = _configuredDeviceVM as Device_VM;
                }
            }
        }

        public DetectedDevice_VM DetectedDeviceVM
        {
            get { return _detectedDeviceVM; }
            set
            {
                _detectedDeviceVM = value;
                base.RaisePropertyChanged("DetectedDeviceVM");
            }
        }

        /// <summary>
        /// This is a special purpose flag that was loosely created as a means to trigger the "Clear" button enable.
        /// This flag should be set every time the ConfiguredDevice in this port changes.
        /// This port needs to explicitly know how to set this flag, because the ConfiguredDevice can go from null to null 
        ///  for a specific port when a device is changed and does not have a device configured.
        /// As a result, the delta between null and null is not seen by the UI, and the buttons cannot be updated properly.
        /// </summary>
        public bool IsDeviceConfigured 
        { 
            get { return _isDeviceConfigured; } 
            set
            {
                _isDeviceConfigured = value;
                base.RaisePropertyChanged("IsDeviceConfigured");
            }
        }      
        #endregion Public Properties

        #region Private Methods
        private void configuredDeviceChanged(Elsalix.Rooster.Model.Device device)
        {
            // Before replacement, windows showing the outgoing view model are closed by message.
            // That means its device window, plus each control item window for a digital remote, or
            // the processing dialog of each IO node audio port that has a block for a Rad_VM.
            if (ConfiguredDeviceVM != null)
            {
                // Close Details window
                var parms = new MessagingPayload() { Parameter = (ConfiguredDeviceVM as Device_VM).PropertyVM };
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(parms, "Close Device Window");

                // Close CapabilityControl windows
                if (ConfiguredDeviceVM is DigitalRemote_VM)
                {
                    foreach (ControlItem_VM capabilityControlVM in ((ConfiguredDeviceVM as DigitalRemote_VM).ControlItemList))
                    {
                        parms = new MessagingPayload() { Parameter = capabilityControlVM.PropertyVM };
                        VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(parms, "Close Hardware Control Window");
                    }
                }
                else if (ConfiguredDeviceVM is Rad_VM)
                {
                    foreach (Port_VM ioNodeVM in (ConfiguredDeviceVM as Rad_VM).IONodes)
                    {
                        if (ioNodeVM.ConfiguredDeviceVM is AudioPort_VM &&
						(ioNodeVM.ConfiguredDeviceVM as AudioPort_VM).BlockVM != null)
                        {
                            closeProcessingDialog((ioNodeVM.ConfiguredDeviceVM as AudioPort_VM).BlockVM);
                        }
                    }
                }

                // Disposed only after the close messages, because those messages still read its
                // PropertyVM and child lists.
                ConfiguredDeviceVM.Dispose();
            }

            ConfiguredDeviceVM = HardwareVMManager.CreateDeviceVM(this, device);

            try
            {
                // A non-EXP device counts as configured unless its model is DEFAULT. An EXP device
                // counts as configured unless its model is EXP0, so a bare EXP0 reads as empty. An
                // exception thrown while reading family or model leaves the flag false.
                if ((ConfiguredDeviceVM as Device_VM).Family != FAMILY_TYPE.EXP)
                {
                    IsDeviceConfigured = (ConfiguredDeviceVM as Device_VM).Model != DEVICE_MODEL.DEFAULT;
                }
                else if ((ConfiguredDeviceVM as Device_VM).Family == FAMILY_TYPE.EXP)
                {
                    IsDeviceConfigured = (ConfiguredDeviceVM as Device_VM).Model != DEVICE_MODEL.EXP0;
                }
                else
                {
                    IsDeviceConfigured = false;
                }
            }
            catch (System.Exception)
            {
                IsDeviceConfigured = false;
            }
            
            // Any EXP device arriving on this port makes the hardware workspace reset its EXP
            // palette devices.
            if ((ConfiguredDeviceVM as Device_VM).Family == FAMILY_TYPE.EXP)
            {
                VMLocator.ConfigurationStatic.HardwareWorkspaceVM.ResetEXPPaletteDevices();
            }
        }
        #endregion 

        #region Public Methods
        /// <summary>
        /// Converts the model enum to its id and sets it on the DevicePort under a busy cursor. Any
        /// ConfiguredDevice change this causes reaches this view model through the constructor's
        /// observer. Exceptions are passed to GH.Oops and not rethrown.
        /// </summary>
        public void AddDevice(DEVICE_MODEL model)
        {
            if (_devicePort != null)
            {
                try
                {
                    PresentationHelper.ShowBusyCursor(() =>
                    {
                            _devicePort.SetDeviceModel(Utility.Model_IDConverters.GetModelIdFromModel(model));
                    }                    
                    );
                }
                catch (System.Exception e)
                {
                    VelveTia.Utilities.GH.Oops(@"Model", @"DevicePort", @"SetDeviceModel", "", e, VelveTia.Utilities.OOPS.PossibleProgrammingOrConfigurationError);
                }
            }
        }

        /// <summary>
        /// Removes the device from the DevicePort under a busy cursor. Results arrive through the
        /// observer, and exceptions go to GH.Oops, as in AddDevice.
        /// </summary>
        public void RemoveDevice()
        {
            if (_devicePort != null)
            {
                try
                {
                    PresentationHelper.ShowBusyCursor(() =>
                    {
                        _devicePort.RemoveDevice();
                    }
                    );
                }
                catch (System.Exception e)
                {
                    VelveTia.Utilities.GH.Oops(@"Model", @"DevicePort", @"RemoveDevice", "", e, VelveTia.Utilities.OOPS.PossibleProgrammingOrConfigurationError);
                }
            }
        }

        /// <summary>
        /// Builds a path that starts with this port's family and number. It then walks up through
        /// each parent's PortVM.ParentDeviceVM, putting each ancestor's model name and " : " in
        /// front, and stops at a device with no PortVM. For a port on an EXP0 that sits on a host,
        /// the path therefore reads host first, then EXP0, then this port.
        /// </summary>
        public string GetDeviceWindowPath()
        {
            string path = string.Empty;
            Device_VM parentDeviceVM = null;

            path = SH.Format("{0} Port {1}", Family.ToString(), PortNumber);

            parentDeviceVM = ParentDeviceVM;
            while (parentDeviceVM != null)
            {
                string parentPath = SH.Format("{0} : ", parentDeviceVM.Model.ToString());
                path = parentPath + path;
                if (parentDeviceVM.PortVM != null)
                    parentDeviceVM = parentDeviceVM.PortVM.ParentDeviceVM;
                else
                    parentDeviceVM = null;
            }

            if (ConfiguredDeviceVM != null)
            {
                Device_VM deviceVM = ConfiguredDeviceVM as Device_VM;
                // A configured model is added at the end, except DEFAULT, LogicIn and RelayOut.
                if (deviceVM != null &&
                    (deviceVM.Model != DEVICE_MODEL.DEFAULT &&
                     deviceVM.Model != DEVICE_MODEL.LogicIn)
                     && deviceVM.Model != DEVICE_MODEL.RelayOut)
                {
                    path = SH.Format("{0} : {1}", path, (ConfiguredDeviceVM as Device_VM).Model.ToString());
                }
            }

            return path;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Depth-first: every child block's dialog, together with its own children, is closed
        /// before this block's dialog. Each close is a message carrying the block's PropertyVM.
        /// </summary>
        private void closeProcessingDialog(Block_VM blockVmToClose)
        {
            // Close all Children before closing this Parent
            if (blockVmToClose.ChildBlockVMs != null)
            {
                foreach (Block_VM childBlockVM in blockVmToClose.ChildBlockVMs)
                {
                    closeProcessingDialog(childBlockVM);
                }
            }           

            // Close the dialog
            var parms = new MessagingPayload() { Parameter = blockVmToClose.PropertyVM };
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(parms, "Close DSPBlock Window");
        }
        #endregion

        #region DnD Methods
        /// <summary>
        /// Decides the operation each time the pointer moves over this port. A port highlighted as
        /// a valid target is promoted to hover, and DragLeave turns it back. While hovering, a
        /// palette drag becomes a copy. A workspace drag becomes a move when this port's model is
        /// DEFAULT and a swap otherwise. Both of those also set OperationPath to this port's path.
        /// Any other source name, or a port that is not highlighted, gives none.
        /// </summary>
        public virtual void DragOver(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null)
                return;

            Port_VM sourcePort = dropInfo.Data as Port_VM;

            // Can't drop something on itself
            if (this == sourcePort)
            {
                dropInfo.DragSourceInfo.Operation = DragDropOp.DNDNone;
                return;
            }

            if (ConfiguredDeviceVM.UIDnDHighlightState == Elsalix.Rooster.ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID)
            {
                ConfiguredDeviceVM.UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER;
            }

            if (ConfiguredDeviceVM.UIDnDHighlightState == Elsalix.Rooster.ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
            {
                // Device from Palette is hovered over
                if (string.Compare(dropInfo.DragSourceInfo.Name, "HardwarePalette") == 0)
                {
                    dropInfo.DragSourceInfo.Operation = DragDropOp.DNDCopy;
                    dropInfo.DragSourceInfo.OperationPath = GetDeviceWindowPath();
                    return;
                }  
                
                // Device from HardwareWorkspace is hovered over
                if (string.Compare(dropInfo.DragSourceInfo.Name, "HardwareWorkspace") == 0)
                {
                    if ((ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.DEFAULT)
                    {
                        // Move
                        dropInfo.DragSourceInfo.Operation = DragDropOp.DNDMove;
                    }
                    else
                    {
                        // Swap
                        dropInfo.DragSourceInfo.Operation = DragDropOp.DNDSwap;
                    }
                    dropInfo.DragSourceInfo.OperationPath = GetDeviceWindowPath();
                    return;
                }

                dropInfo.DragSourceInfo.Operation = DragDropOp.DNDNone;
                return;
            }
            else
            {
                dropInfo.DragSourceInfo.Operation = DragDropOp.DNDNone;
            }
        }

        /// <summary>
        /// Acts on the operation DragOver last chose rather than checking the target again. A
        /// palette drop adds the dragged model to this port. A workspace drop moves the source
        /// device here or swaps the two devices. This port is then selected, even for a workspace
        /// drop whose operation is none.
        /// </summary>
        public virtual void Drop(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo == null)
                return;            

            // Device from Palette
            if (string.Compare(dropInfo.DragSourceInfo.Name, "HardwarePalette") == 0)
            {
                HardwarePaletteDevice_VM paletteDeviceVM = dropInfo.Data as HardwarePaletteDevice_VM;

                if (paletteDeviceVM != null)
                {
                    AddDevice(paletteDeviceVM.Model);
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(this);
                }
            }
            else if (string.Compare(dropInfo.DragSourceInfo.Name, "HardwareWorkspace") == 0)
            {
                Port_VM sourcePort = dropInfo.Data as Port_VM;

                if(sourcePort != null)
                {
                    if (dropInfo.DragSourceInfo.Operation == DragDropOp.DNDMove)
                    {
                        (sourcePort.ConfiguredDeviceVM as Device_VM).MoveDeviceToPort(this);
                    }
                    else if (dropInfo.DragSourceInfo.Operation == DragDropOp.DNDSwap)
                    {
                        (ConfiguredDeviceVM as Device_VM).SwapDevices(sourcePort.ConfiguredDeviceVM as Device_VM);
                    }

                VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(this);
                }
            }
        }

        public virtual void DragLeave(DropTargetInfo dropInfo)
        {
            // Only a hover state is reverted, so a port that was never a valid target keeps its
            // state.
            if (ConfiguredDeviceVM.UIDnDHighlightState == Elsalix.Rooster.ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.DROP_TARGET_HOVER)
            {
                ConfiguredDeviceVM.UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
            }
        }

        /// <summary>
        /// Selects the dragged port first. It then asks the host device to highlight targets for
        /// the configured device's family, passing this port as the source and flagging whether
        /// this port is a RAD port.
        /// </summary>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            dragSourceInfo.Operation = DragDropOp.DNDNone;
            // DragOver and Drop use the name "HardwareWorkspace" to recognize a drag from an
            // existing port.
            dragSourceInfo.Name = "HardwareWorkspace";
            dragSourceInfo.Data = this;

            VMLocator.MainStatic.IsDragInProgress = true;

            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(this);

            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.HighlightDropTargets("HardwareWorkspace", ConfiguredDeviceVM.Family, this, (this.Family == FAMILY_TYPE.RAD));
        }

        /// <summary>
        /// Clears the global drag flag and every highlight the host device set in StartDrag.
        /// </summary>
        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            VMLocator.MainStatic.IsDragInProgress = false;
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.UnhighlightDropTargets();
        }
        #endregion
    }
}
