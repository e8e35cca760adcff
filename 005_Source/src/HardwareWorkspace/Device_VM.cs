/*
 * View model for a device placed on a port in the hardware workspace. It holds the model device, a
 * display name taken from a rename source, a property panel and a computed DEVICE_STATUS. Setting
 * NameSource builds a Name_VM and watches its Name, so renames update the property window title
 * and PaletteName. DetectedDevice_VM calls UpdateDeviceStatus to turn model DeviceHealth flags
 * into DEVICE_STATUS. The drag-and-drop methods decide whether this device is a valid drop target.
 * Move and swap are handed to the model, and any exception is reported through GH.Oops. Cleanup
 * removes the name handler.
 */
using System;
using System.Collections.ObjectModel;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Model = Elsalix.Rooster.Model;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Interfaces;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// PortVM, Family and UIDnDHighlightState are used here but declared in the base class.
    /// </summary>
    public class Device_VM : BaseDevice_VM
    {
        #region Private Variables

        protected Model.Device _device;
        protected PropertyObserver<Name_VM> _observerDeviceName;
        IRenamable _nameSource;
        private DEVICE_MODEL _model;
        private DEVICE_STATUS _deviceStatus;
        private BaseHardwareProperty_VM _propertyVM;
        #endregion Private Variables

        #region Constructor(s)

        /// <summary>
        /// Model is assigned before NameSource because NameSource raises PaletteName, and
        /// PaletteName reads Model. At this point PropertyVM is still null, so no window title is
        /// set yet.
        /// </summary>
        public Device_VM(DEVICE_MODEL model, Port_VM port, Model.Device device, IRenamable nameSource)
        {
            _device = device;

            Model = model;
            PortVM = port;
            NameSource = nameSource;
        }

        #endregion Constructor

        #region Cleanup

        /// <summary>
        /// The observer is null when NameSource was never set or was set to null, and that case is
        /// skipped.
        /// </summary>
        public override void Cleanup()
        {
            if (_observerDeviceName != null)
            {
                _observerDeviceName.UnregisterHandler(n => n.Name);
            }

            base.Cleanup();
        }
        #endregion Cleanup

        #region Public Properties

        public Model.Device Device
        {
            get { return _device; }
        }

        public bool HasLabels { get; set; }

        public Name_VM NameVM { get; set; }

        public IRenamable NameSource
        {
            get { return _nameSource; }
            set
            {
                // The handler on the previous Name_VM is removed first, so renames of the old
                // source no longer change this device.
                if (_observerDeviceName != null)
                {
                    _observerDeviceName.UnregisterHandler(n => n.Name);
                }

                if (value != null)
                {
                    NameVM = new Name_VM(value);
                    // The initial name is applied before the handler is registered, so the title
                    // and palette name are correct even if no rename ever happens.
                    updateName(NameVM.Name);

                    _observerDeviceName = new PropertyObserver<Name_VM>(NameVM)
                    .RegisterHandler(n => n.Name, n => { updateName(n.Name); });

                    _nameSource = value;
                    RaisePropertyChanged("NameSource");
                    RaisePropertyChanged("NameVM");
                }
                else
                {
                    // With no source, the name is cleared, and PaletteName falls back to the model
                    // name alone.
                    NameVM = null;
                    _observerDeviceName = null;

                    updateName(string.Empty);

                    _nameSource = value;
                    RaisePropertyChanged("NameSource");
                    RaisePropertyChanged("NameVM");
                }
            }
        }

        public ObservableCollection<PortGroup_VM> PortGroups { get; set; }

        /// <summary>
        /// Combines a device name with a model label. For example, a device named "Mixer" with
        /// Model LogicIn gives "Mixer - " followed by the localized LogicIn string. An unnamed
        /// device with Model EXP0 gives just "EXP0".
        /// </summary>
        public string PaletteName
        {
            get
            {
                string deviceName = string.Empty;

                // A HalBase_VM does not use its own NameVM here. It takes the name of the
                // workspace's host device VM through VMLocator, and only when that VM has a
                // PropertyVM.
                if (this is HalBase_VM)
                {
                    if (VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.PropertyVM != null)
                    {
                        deviceName = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.NameVM.Name;
                    }
                }
                else if (NameVM != null)
                {
                    deviceName = NameVM.Name;
                }

                // For LogicIN and RelayOUT Only
                string modelName = string.Empty;
                if (Model == DEVICE_MODEL.LogicIn)
                {
                    modelName = SH.Get("String.Hardware.LogicIn");
                }
                else if (Model == DEVICE_MODEL.RelayOut)
                {
                    modelName = SH.Get("String.Hardware.RelayOut");
                }
                else
                {
                    modelName = Model.ToString();
                }

                if (string.IsNullOrEmpty(deviceName))
                {
                    return modelName;
                }
                else
                {
                    return SH.Format("{0} - {1}", deviceName, modelName);
                }
            }
        }

        public DEVICE_MODEL Model
        {
            get { return _model; }
            set
            {
                _model = value;
                RaisePropertyChanged("Model");
            }
        }

        public DEVICE_PROPERTYSET PropertySet { get; set; }

        public BaseHardwareProperty_VM PropertyVM
        {
            get { return _propertyVM; }
            set
            {
                _propertyVM = value;
                RaisePropertyChanged("PropertyVM");
            }
        }

        public DEVICE_STATUS DeviceStatus
        {
            get { return _deviceStatus; }
            set
            {
                _deviceStatus = value;
                RaisePropertyChanged("DeviceStatus");
            }
        }
        #endregion Public Properties

        #region Public Methods

        #region Drop Highlighting

        /// <summary>
        /// Only ever sets the state to DROP_TARGET_VALID and never sets it back. Targets that do
        /// not qualify keep their current state, so UnhighlightAsDropTarget must be called when the
        /// drag ends.
        /// </summary>
        public virtual void HighlightAsDropTarget(string dragType, FAMILY_TYPE dragSourceDeviceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
        {
            switch (dragType)
            {
                case "HardwarePalette":
                    {
                        // Drops from the palette can only land on a device whose Model is DEFAULT
                        // or EXP0. The dragged family must match the port's family, or a DR device
                        // may go onto a RAD port.
                        if ((Model == DEVICE_MODEL.DEFAULT) || (Model == DEVICE_MODEL.EXP0))
                        {
                            if ((dragSourceDeviceFamily == PortVM.Family) ||
                                ((dragSourceDeviceFamily == FAMILY_TYPE.DR) && (PortVM.Family == FAMILY_TYPE.RAD)))
                            {
                                UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                            }
                        }
                    }
                    break;

                case "HardwareWorkspace":
                    {
                        // Dragging a device onto its own port never highlights that port.
                        if (dragSourcePortVM != this.PortVM)
                        {
                            if (dragSourceDeviceFamily == PortVM.Family)
                            {
                                // An EXP device can be dropped on another EXP port only when the
                                // target is not EXP0.
                                if (dragSourceDeviceFamily == FAMILY_TYPE.EXP)
                                {
                                    if (Model != DEVICE_MODEL.EXP0)
                                    {
                                        UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                                    }
                                }
                                else
                                {
                                    UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                                }
                            }
                            else if ((dragSourceDeviceFamily == FAMILY_TYPE.DR) && (PortVM.Family == FAMILY_TYPE.RAD))
                            {
                                // When a whole RAD port is dragged, any DR-family source can go
                                // onto a RAD port. A single device drag needs the target to be
                                // DR-family or to have Model DEFAULT.
                                if (isRADPortDrag)
                                {
                                    UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                                }
                                else
                                {
                                    if ((Family == FAMILY_TYPE.DR) || (Model == Enums.DEVICE_MODEL.DEFAULT))
                                    {
                                        UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        public virtual void UnhighlightAsDropTarget()
        {
            UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
        }

        /// <summary>
        /// These are empty hooks. Subclasses that contain other devices override them to highlight
        /// or unhighlight their children.
        /// </summary>
        public virtual void HighlightDropTargets(string dragType, FAMILY_TYPE dragSourceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
        {
        }

        public virtual void UnhighlightDropTargets()
        {
        }

        #endregion Drop Highlighting

        /// <summary>
        /// True only when device is the same object this view model wraps, as decided by the !=
        /// operator on Model.Device.
        /// </summary>
        public bool IsMatch(Model.Device device)
        {
            if (_device != device)
            {
                return false;
            }

            return true;
        }

        public void MoveDeviceToPort(Port_VM portVM)
        {
            // Exceptions from the model are reported and then swallowed, so the caller gets no
            // sign that the move failed.
            if ((_device != null) && (portVM.Port != null))
            {
                try
                {
                    _device.Move(portVM.Port, true);
                }
                catch (Exception oops)
                {
                    GH.Oops("Model", "Device", "Move", string.Empty, oops);
                }
            }
        }

        /// <summary>
        /// The swap is handed to the model. As with the move, a failure is only reported through
        /// GH.Oops.
        /// </summary>
        public void SwapDevices(Device_VM deviceVM)
        {
            if ((_device != null) && (deviceVM.Device != null))
            {
                try
                {
                    _device.Swap(deviceVM.Device, true);
                }
                catch (Exception oops)
                {
                    GH.Oops("Model", "Device", "Swap", string.Empty, oops);
                }
            }
        }

        /// <summary>
        /// A null status, or a status of exactly CONNECTED, gives DEFAULT. FIRMWARE_PENDING takes
        /// priority and yields only UNSUPPORTED. Next, a detected RAD-family device on a port that
        /// is not RAD yields only INCOMPATIBLE. Otherwise each remaining health flag maps to its
        /// own status flag. For example, MISMATCH | RP_POWER_LOW gives MISMATCH |
        /// REMOTE_PORT_POWER_LOW.
        /// </summary>
        public void UpdateDeviceStatus(DeviceHealth? deviceHealth, DetectedDevice_VM detectedDeviceVM)
        {
            DEVICE_STATUS status = DEVICE_STATUS.DEFAULT;

            if ((deviceHealth != null) && (deviceHealth != DeviceHealth.CONNECTED))
            {
                // firmware pending
                if ((deviceHealth & DeviceHealth.FIRMWARE_PENDING) == DeviceHealth.FIRMWARE_PENDING)
                {
                    status |= DEVICE_STATUS.UNSUPPORTED;
                }
                // voyager dr device can only be connected to rad port
                else if (detectedDeviceVM.IsDeviceDetected && (detectedDeviceVM.DeviceFamily == FAMILY_TYPE.RAD) && (PortVM.Family != FAMILY_TYPE.RAD))
                {
                    status |= DEVICE_STATUS.INCOMPATIBLE;
                }
                else
                {
                    // firmware updating
                    if ((deviceHealth & DeviceHealth.FIRMWARE_UPDATING) == DeviceHealth.FIRMWARE_UPDATING)
                    {
                        status |= DEVICE_STATUS.FIRMWARE_UPDATING;
                    }

                    // mismatch
                    if ((deviceHealth & DeviceHealth.MISMATCH) == DeviceHealth.MISMATCH)
                    {
                        status |= DEVICE_STATUS.MISMATCH;
                    }

                    // lock fail
                    if ((deviceHealth & DeviceHealth.RAD_RX_LOCK_FAIL) == DeviceHealth.RAD_RX_LOCK_FAIL)
                    {
                        status |= DEVICE_STATUS.RAD_RX_LOCK_FAIL;
                    }

                    // lock fail
                    if ((deviceHealth & DeviceHealth.RAD_TX_LOCK_FAIL) == DeviceHealth.RAD_TX_LOCK_FAIL)
                    {
                        status |= DEVICE_STATUS.RAD_TX_LOCK_FAIL;
                    }

                    // remote port power low
                    if ((deviceHealth & DeviceHealth.RP_POWER_LOW) == DeviceHealth.RP_POWER_LOW)
                    {
                        status |= DEVICE_STATUS.REMOTE_PORT_POWER_LOW;
                    }

                    // remote power low
                    if ((deviceHealth & DeviceHealth.REMOTE_POWER_LOW) == DeviceHealth.REMOTE_POWER_LOW)
                    {
                        status |= DEVICE_STATUS.REMOTE_POWER_LOW;
                    }

                    //failure
                    if ((deviceHealth & DeviceHealth.FAILURE) == DeviceHealth.FAILURE)
                    {
                        status |= DEVICE_STATUS.FAILURE;
                    }
                }
            }

            // The status is rebuilt from DEFAULT on every call, so flags that were set before and
            // have now cleared are dropped.
            DeviceStatus = status;
        }

        #endregion Public Methods

        #region Private methods

        /// <summary>
        /// The title can only be set while a property panel exists. PaletteName is raised because
        /// it is computed from the name and has no field of its own.
        /// </summary>
        private void updateName(string name)
        {
            if (PropertyVM != null)
            {
                PropertyVM.PropertyWindowTitle = name;
            }

            RaisePropertyChanged("PaletteName");
        }

        #endregion Private methods
    }
}
