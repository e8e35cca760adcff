using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Elsalix.common.messages.peripheral;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A device of the configuration: the host or a device on one of its ports, as the catalogue makes its model
    /// </summary>
    [Serializable]
    public class Device : ObservableRenamable, ISerializable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "Device";

        /// <summary>
        /// The catalogue's name of the peripheral parameters that keep the values of the device's controls
        /// </summary>
        private const string CONTROL_VALUE = "Control Value";

        #endregion

        #region Public Delegates

        public delegate void MoveHandler();
        public event MoveHandler OnMove;

        #endregion

        #region Private Members

        private readonly ConfigManager _configManager;
        private readonly MSG.Device _message;

        #endregion

        #region Constructor

        protected Device(ConfigManager configManager, MSG.Device message)
            : base(false)
        {
            _configManager = configManager;
            _message = message;
            base.Name = message.name;

            DevicePorts = new List<DevicePort>();
            foreach (MSG.Device.Port port in message.ports)
                DevicePorts.Add(new DevicePort(configManager, this, port));

            AudioPorts = new AudioPortList();
            foreach (MSG.Device.AudioPort audioPort in message.audioPorts.OrderBy(a => a.direction).ThenBy(a => a.sequence))
                AudioPorts.Add(new AudioPort(configManager, this, audioPort));

            /* One list per device control type, in catalogue order. */
            DeviceControls = new List<List<DeviceControl>>();
            foreach (IGrouping<uint, MSG.Device.DeviceControl> group in message.deviceControls.GroupBy(dc => dc.deviceControlTypeId))
                DeviceControls.Add(group.Select((dc, i) => new DeviceControl(configManager, this, dc, (uint)i + 1)).ToList());
        }

        /// <summary>
        /// A copy of a device for the clipboard, made from its message alone: it is on no port of any configuration
        /// </summary>
        protected Device(SerializationInfo info, StreamingContext context)
            : this(null, (MSG.Device)info.GetValue("Message", typeof(MSG.Device)))
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(Device));
            info.AddValue("Message", _message);
        }

        /// <summary>
        /// Makes the model object of a device by its model ID
        /// </summary>
        internal static Device Create(ConfigManager configManager, MSG.Device message)
        {
            uint model = message.model;
            if (model >= 201 && model <= 204)
                return new DR(configManager, message);
            if (model == 901)
                return new AM1(configManager, message);
            if (model == 902)
                return new AM2(configManager, message);
            if (model == 501)
                return new Pager1(configManager, message);
            if (model < 100)
                return new SBR(configManager, message);
            return new Device(configManager, message);
        }

        #endregion

        #region Public Properties

        public uint DeviceID
        {
            get { return _message.deviceId; }
        }

        public uint ModelID
        {
            get { return _message.model; }
        }

        public List<DevicePort> DevicePorts { get; private set; }

        public AudioPortList AudioPorts { get; private set; }

        public List<List<DeviceControl>> DeviceControls { get; private set; }

        /// <summary>
        /// The port the device is on; null for the host
        /// </summary>
        public DevicePort ParentPort { get; internal set; }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    base.Name = value;
                    _configManager.Write(db => db.UpdateDeviceName(DeviceID, value));
                }
            }
        }

        public override NameValidation NameIsValid(string name)
        {
            NameValidation validation = base.NameIsValid(name);
            if (validation == NameValidation.OK &&
                _configManager.DevicePorts.Any(p => p.ConfiguredDevice != null && p.ConfiguredDevice != this && p.ConfiguredDevice.Name == name))
            {
                validation = NameValidation.NOT_UNIQUE;
            }
            return validation;
        }

        #endregion

        #region Public Methods

        public void Delete()
        {
            if (ParentPort != null)
                ParentPort.RemoveDevice();
        }

        /// <summary>
        /// Moves the device, with what is on its own ports, to an empty port
        /// </summary>
        public void Move(DevicePort port, bool keepProcessing)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Move", Name, "Port " + port.PortID);
            DevicePort oldPort = ParentPort;
            _configManager.Write(db => db.MoveDevice(DeviceID, port.PortID));
            oldPort.SetConfiguredDevice(null);
            port.SetConfiguredDevice(this);
            moved();
        }

        /// <summary>
        /// Exchanges the ports of this device and another
        /// </summary>
        public void Swap(Device device, bool keepProcessing)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Swap", Name, device.Name);
            DevicePort port = ParentPort;
            DevicePort otherPort = device.ParentPort;
            Device front = portBehind(device) != null ? device : (device.portBehind(this) != null ? this : null);
            if (front != null)
            {
                swapInChain(front, front == this ? device : this);
                return;
            }
            _configManager.Write(db => db.SwapDevices(DeviceID, port.PortID, device.DeviceID, otherPort.PortID));
            port.SetConfiguredDevice(device);
            otherPort.SetConfiguredDevice(this);
            moved();
            device.moved();
        }

        #endregion

        #region Internal Methods

        internal IEnumerable<MSG.Device.PeripheralParameter> PeripheralParameters
        {
            get { return _message.peripherals.SelectMany(p => p.parameters); }
        }

        /// <summary>
        /// The first of the device's control value peripheral parameters that no control's value is joined to
        /// </summary>
        internal MSG.Device.PeripheralParameter FreeControlValue
        {
            get
            {
                List<uint> joined = _message.deviceControls.SelectMany(dc => dc.controls).SelectMany(c => c.controlParameters).Select(cp => cp.peripheralParameterId).ToList();
                return PeripheralParameters.FirstOrDefault(p => p.name.StartsWith(CONTROL_VALUE) && !joined.Contains(p.peripheralParameterId));
            }
        }

        /// <summary>
        /// The value of the device's peripheral parameter of that name, or its default
        /// </summary>
        protected object PeripheralValue(string name)
        {
            MSG.Device.PeripheralParameter parameter = PeripheralParameters.FirstOrDefault(p => p.name == name);
            if (parameter == null)
                return 0;
            PeripheralParameter value = parameter.parameter;
            if (!(value.booleanValueSpecified || value.integerValueSpecified || value.floatValueSpecified || value.stringValueSpecified))
                value = parameter.defaultValue;
            switch (parameter.parameter.type)
            {
                case PeripheralParameter.ParameterType.Boolean:
                    return value.booleanValue;
                case PeripheralParameter.ParameterType.Integer:
                    return value.integerValue;
                case PeripheralParameter.ParameterType.Float:
                    return value.floatValue;
                default:
                    return value.stringValue;
            }
        }

        /// <summary>
        /// Keeps a new value in the device's peripheral parameter of that name
        /// </summary>
        protected void SetPeripheralValue(string name, object value, string propertyName)
        {
            MSG.Device.PeripheralParameter parameter = PeripheralParameters.FirstOrDefault(p => p.name == name);
            if (parameter == null || Equals(PeripheralValue(name), Convert.ChangeType(value, PeripheralValue(name).GetType(), CultureInfo.InvariantCulture)))
                return;
            switch (parameter.parameter.type)
            {
                case PeripheralParameter.ParameterType.Boolean:
                    parameter.parameter.booleanValue = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                    break;
                case PeripheralParameter.ParameterType.Integer:
                    parameter.parameter.integerValue = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    break;
                case PeripheralParameter.ParameterType.Float:
                    parameter.parameter.floatValue = Convert.ToSingle(value, CultureInfo.InvariantCulture);
                    break;
                default:
                    parameter.parameter.stringValue = Convert.ToString(value, CultureInfo.InvariantCulture);
                    break;
            }
            _configManager.Write(db => db.UpdatePeriphParam(parameter, Convert.ToString(value, CultureInfo.InvariantCulture)));
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Removes the device and what is on its ports from the configuration
        /// </summary>
        internal void Remove()
        {
            foreach (DevicePort port in DevicePorts)
                port.RemoveDevice();
            foreach (AudioPort audioPort in AudioPorts.Where(a => a.LinkedNode != null))
                audioPort.LinkedNode.ParentBlock.Delete();
            _configManager.Write(db => { db.DeleteDevice(_message); return _message.sql; });
            _configManager.RemoveDevice(this);
            RaiseObjectDeleted();
        }

        /// <summary>
        /// Exchanges the places of two devices in a chain (expansions): the one behind takes the front's port and what followed the
        /// front goes on its port, the front goes on the port the one behind was on, and what was behind that one on the front's port
        /// </summary>
        private void swapInChain(Device front, Device back)
        {
            DevicePort frontPort = front.ParentPort;
            DevicePort between = back.ParentPort;
            DevicePort ahead = back.portBehind(front);
            DevicePort backPort = back.DevicePorts.First(p => p.DevicePortTypeID == between.DevicePortTypeID && p.Sequence == between.Sequence);
            Device next = ahead == between ? front : ahead.ConfiguredDevice;
            Device behind = backPort.ConfiguredDevice;
            _configManager.Write(db => db.MoveDevice(back.DeviceID, frontPort.PortID) + db.MoveDevice(next.DeviceID, backPort.PortID)
                + (next == front ? string.Empty : db.MoveDevice(front.DeviceID, between.PortID))
                + (behind == null ? string.Empty : db.MoveDevice(behind.DeviceID, ahead.PortID)));

            /* The ports behind first, so that no port shows a device on its own port */
            ahead.SetConfiguredDevice(behind);
            if (next != front)
                between.SetConfiguredDevice(front);
            backPort.SetConfiguredDevice(next);
            frontPort.SetConfiguredDevice(back);
            /* Each device from the front port on is shown anew, the RADs on the expansions too */
            foreach (Device moving in _configManager.DevicePorts.Select(p => p.ConfiguredDevice).Where(d => d == back || (d != null && d.portBehind(back) != null)))
                moving.moved();
        }

        /// <summary>
        /// The port of that device that the device, or a device in front of it, is on; null when it is not behind that device
        /// </summary>
        private DevicePort portBehind(Device device)
        {
            DevicePort port = ParentPort;
            while (port != null && port.ParentDevice != device)
                port = port.ParentDevice.ParentPort;
            return port;
        }

        /// <summary>
        /// Keeps the addresses of the device's peripherals with its port, and the count of outputs behind an expansion
        /// </summary>
        private void moved()
        {
            foreach (MSG.Device.Peripheral peripheral in _message.peripherals.Where(p => p.addressRule == 4))
                _configManager.Write(db => db.MovePeripheral(peripheral.peripheralId, ParentPort.AddressNet, ParentPort.AddressNode));
            _configManager.DSPManager.Update();
            MoveHandler handler = OnMove;
            if (handler != null)
                handler();
        }

        #endregion
    }
}
