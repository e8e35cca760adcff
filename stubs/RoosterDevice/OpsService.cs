// Stand-in for a Rooster device's Ops service (TCP 4993, 4-byte length-prefixed Envelopes):
// answers the hostControl subscribe, answers ops requests with the same refIds and keeps the values
// written so reads return them, ignores Debug (no reply), refuses what it cannot do (UnableToProcess),
// and sends an unsolicited ops message when a value changes by itself (ChangeBlockParameter; and, as when someone uses a
// wall remote, ChangePreset, ChangeSelector, ChangeLink and ChangeControl, whose SQL it runs and sends with the change).
// It also runs a configuration (Configuration Unload, SyncUpdate writes, UploadComplete; a SyncUpdate read returns
// it as SQL), reports the devices on its ports (PortStatusRequest), grants one exclusive connection
// (OpenExclusiveConnection / CloseExclusiveConnection; the others may read but not write), takes a firmware package
// (HostFirmwareUpdate), reboots (Shutdown), and changes its addresses (discovery AddStaticIP, DeleteStaticIP,
// EnableDHCP, DisableDHCP, answered with its HostRecord or refused with an exception carrying the request's refId).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elsalix.common.messages;
using Elsalix.common.messages.discovery;
using ExceptionAddress = Elsalix.common.messages.exception.ExceptionAddress;
using ExceptionMessage = Elsalix.common.messages.exception.ExceptionMessage;
using ExceptionSeverity = Elsalix.common.messages.exception.ExceptionSeverity;
using Elsalix.common.messages.hostcontrol;
using Elsalix.common.messages.ops;
using ProtoBuf;

namespace RoosterDevice
{
    public class OpsService
    {
        #region Fields
        private const int OPS_PORT = 4993;

        /// <summary>
        /// Port status flags: the low byte is the detected device's health, this bit its locate LED, the high 32 bits its serial number
        /// </summary>
        public const ulong PORT_LOCATE = 0x100;
        private const uint SERIAL_BASE = 4000000;

        private TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private readonly List<NetworkStream> _subscribers = new List<NetworkStream>();
        private readonly Dictionary<string, float> _blockValues = new Dictionary<string, float>();
        private readonly Dictionary<uint, float> _linkValues = new Dictionary<uint, float>();
        private readonly Dictionary<uint, bool> _presetValues = new Dictionary<uint, bool>();
        private readonly Dictionary<string, string> _controlValues = new Dictionary<string, string>();
        private readonly HashSet<uint> _locatedPorts = new HashSet<uint>();
        private readonly object _lock = new object();
        private readonly DeviceState _state;
        private readonly ConfigStore _store;
        private readonly FirmwareUpdate _firmware;
        #endregion

        public OpsService()
            : this(new DeviceState("00:00:00:00:00:00", "Device", 301, IPAddress.Loopback), new ConfigStore())
        {
        }

        public OpsService(DeviceState state, ConfigStore store)
        {
            _state = state;
            _store = store;
            _firmware = new FirmwareUpdate(state);
            _firmware.Installed += requestReboot;
        }

        public Envelope LastRequest { get; private set; }

        /// <summary>
        /// The device was asked to reboot, or installed a firmware package
        /// </summary>
        public event Action RebootRequested;

        #region Start / Stop
        public void Start(IPAddress address)
        {
            _listener = new TcpListener(address, OPS_PORT);
            Connections.Start(_listener, _clients, Serve);
        }

        public void Stop()
        {
            Connections.Stop(_listener, _clients);
            lock (_lock)
            {
                _subscribers.Clear();
            }
        }
        #endregion

        #region Value changed by the device itself
        public void ChangeBlockParameter(uint blockId, uint parameterId, float value)
        {
            var block = new Elsalix.common.messages.ops.Block();
            block.action = Elsalix.common.messages.ops.Block.Action.Value;
            block.blockId = blockId;
            var parameter = new Elsalix.common.messages.ops.Block.Parameter();
            parameter.parameterId = parameterId;
            parameter.value = value;
            block.parameters.Add(parameter);
            var opsMessage = new OpsMessage();
            opsMessage.messageType = OpsMessage.MessageType.Block;
            opsMessage.blocks.Add(block);

            lock (_lock)
            {
                _blockValues[blockId + "." + parameterId] = value;
                _store.WriteParameter(parameterId, value);
            }
            push(opsMessage);
        }

        /// <summary>
        /// Turns a preset on (the highest priority among the presets of its room processor, or of the configuration) or off
        /// </summary>
        public void ChangePreset(uint presetId, bool on)
        {
            var preset = new Elsalix.common.messages.ops.Preset();
            preset.action = Elsalix.common.messages.ops.Preset.Action.Sync;
            preset.presetId = presetId;
            preset.value = on;
            preset.sql = on
                ? "UPDATE Preset SET Priority = (SELECT MAX(p.Priority) + 1 FROM Preset p WHERE p.RoomProcessorID = Preset.RoomProcessorID) WHERE PresetID = " + presetId + " AND Priority = 0;"
                : "UPDATE Preset SET Priority = 0 WHERE PresetID = " + presetId + ";";
            var opsMessage = new OpsMessage();
            opsMessage.messageType = OpsMessage.MessageType.Preset;
            opsMessage.presets.Add(preset);
            lock (_lock)
            {
                _presetValues[presetId] = on;
            }
            changeItself(opsMessage, preset.sql, "preset " + presetId + (on ? " on" : " off"));
        }

        /// <summary>
        /// Chooses the preset at an index of a preset selector (-1: none)
        /// </summary>
        public void ChangeSelector(uint presetGroupId, int index)
        {
            var group = new Elsalix.common.messages.ops.PresetGroup();
            group.action = Elsalix.common.messages.ops.PresetGroup.Action.Sync;
            group.presetGroupId = presetGroupId;
            group.sql = "UPDATE PresetGroup SET SelectedIndex = " + index + " WHERE PresetGroupID = " + presetGroupId + ";";
            var opsMessage = new OpsMessage();
            opsMessage.messageType = OpsMessage.MessageType.PresetGroup;
            opsMessage.presetGroups.Add(group);
            changeItself(opsMessage, group.sql, "selector " + presetGroupId + " set to " + index);
        }

        /// <summary>
        /// A remote's control moved a link: the link is on, with the value
        /// </summary>
        public void ChangeLink(uint linkId, float value)
        {
            var link = new Elsalix.common.messages.ops.Link();
            link.action = Elsalix.common.messages.ops.Link.Action.Sync;
            link.linkId = linkId;
            link.value = value;
            link.sql = "UPDATE Link SET Active = 'True' WHERE LinkID = " + linkId + ";";
            var opsMessage = new OpsMessage();
            opsMessage.messageType = OpsMessage.MessageType.Link;
            opsMessage.links.Add(link);
            lock (_lock)
            {
                _linkValues[linkId] = value;
            }
            changeItself(opsMessage, link.sql, "link " + linkId + " set to " + value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A control of a device takes a value (kept in the peripheral parameter of the control's value)
        /// </summary>
        public void ChangeControl(uint deviceId, uint controlId, string value)
        {
            var control = new Elsalix.common.messages.ops.Device.Control();
            control.controlId = controlId;
            control.sql = "UPDATE PeripheralParameter SET Value = '" + value.Replace("'", "''") + "' WHERE PeripheralParameterID IN (SELECT cp.PeripheralParameterID " +
                "FROM ControlParameter cp JOIN Control c ON c.ControlID = cp.ControlID WHERE c.ControlID = " + controlId + " AND cp.ControlParameterTypeID = c.ControlTypeID);";
            var device = new Elsalix.common.messages.ops.Device { action = Elsalix.common.messages.ops.Device.Action.Sync, deviceId = deviceId };
            device.controls.Add(control);
            var opsMessage = new OpsMessage();
            opsMessage.messageType = OpsMessage.MessageType.Device;
            opsMessage.devices.Add(device);
            lock (_lock)
            {
                _controlValues[deviceId + "." + controlId] = control.sql;
            }
            changeItself(opsMessage, control.sql, "control " + controlId + " set to " + value);
        }
        #endregion

        #region Connection handling
        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            IPAddress remote = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
            _state.ClientConnected();
            try
            {
                while (true)
                {
                    Envelope request = Serializer.DeserializeWithLengthPrefix<Envelope>(stream, PrefixStyle.Fixed32);
                    if (request == null)
                    {
                        break;
                    }
                    Envelope reply = Answer(request, stream, client, remote);
                    if (reply != null)
                    {
                        lock (_lock)
                        {
                            Serializer.SerializeWithLengthPrefix(stream, reply, PrefixStyle.Fixed32);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (_lock)
            {
                _subscribers.Remove(stream);
            }
            lock (_clients)
            {
                _clients.Remove(client);
            }
            client.Close();
            _state.ClientDisconnected(client);
        }

        private Envelope Answer(Envelope request, NetworkStream stream, TcpClient client, IPAddress remote)
        {
            if (request.messageType == Envelope.MessageType.HostControl)
            {
                return AnswerHostControl(request.hostControlMessage, stream, client, remote);
            }
            if (request.messageType == Envelope.MessageType.Discovery)
            {
                return AnswerDiscovery(request.discoveryMessage, client);
            }
            if (request.messageType != Envelope.MessageType.Ops)
            {
                return null;
            }

            LastRequest = request;
            bool read = request.command == Envelope.Command.ReadRequest;
            request.command = read ? Envelope.Command.ReadResponse : Envelope.Command.WriteResponse;
            if (!read && !_state.MayWrite(client))
            {
                Console.WriteLine("refused a write: another PC holds the device");
                request.envelopeException = Envelope.EnvelopeException.UnableToProcess;
                return request;
            }
            lock (_lock)
            {
                foreach (var opsMessage in request.opsMessages)
                {
                    if (opsMessage.messageType == OpsMessage.MessageType.Debug)
                    {
                        return null;
                    }
                    if (!AnswerOps(opsMessage, read))
                    {
                        request.envelopeException = Envelope.EnvelopeException.UnableToProcess;
                    }
                }
            }
            return request;
        }

        /// <summary>
        /// Fills in or takes the values of an ops message; false when the device cannot do what it asks
        /// </summary>
        private bool AnswerOps(OpsMessage opsMessage, bool read)
        {
            switch (opsMessage.messageType)
            {
                case OpsMessage.MessageType.Configuration:
                    if (opsMessage.config != null && opsMessage.config.action == Configuration.Action.Unload)
                    {
                        Console.WriteLine("configuration unloaded");
                        _store.Unload();
                        _locatedPorts.Clear();
                        return true;
                    }
                    return opsMessage.config != null && _store.Loaded && opsMessage.config.filename == _store.Name;
                case OpsMessage.MessageType.SyncUpdate:
                    return read ? ReadConfiguration(opsMessage) : WriteConfiguration(opsMessage);
                case OpsMessage.MessageType.PortStatusRequest:
                    opsMessage.devices.Clear();
                    opsMessage.devices.AddRange(PortStatus(null));
                    return true;
            }
            foreach (var block in opsMessage.blocks)
            {
                foreach (var parameter in block.parameters)
                {
                    string key = block.blockId + "." + parameter.parameterId;
                    float value;
                    if (read && _store.TryReadParameter(parameter.parameterId, out value))
                    {
                        parameter.value = value;
                    }
                    else if (read && _blockValues.ContainsKey(key))
                    {
                        parameter.value = _blockValues[key];
                    }
                    else if (!read && parameter.valueSpecified)
                    {
                        _blockValues[key] = parameter.value;
                        _store.WriteParameter(parameter.parameterId, parameter.value);
                    }
                }
            }
            foreach (var device in opsMessage.devices)
            {
                foreach (var control in device.controls)
                {
                    string key = device.deviceId + "." + control.controlId;
                    if (read && _controlValues.ContainsKey(key))
                    {
                        control.sql = _controlValues[key];
                    }
                    else if (!read)
                    {
                        _controlValues[key] = control.sql;
                    }
                }
                if (device.action == Elsalix.common.messages.ops.Device.Action.Status && device.ports.Count > 0)
                {
                    AnswerPortLocate(device, read);
                }
            }
            foreach (var link in opsMessage.links)
            {
                if (read && _linkValues.ContainsKey(link.linkId))
                {
                    link.value = _linkValues[link.linkId];
                }
                else if (!read && link.valueSpecified)
                {
                    _linkValues[link.linkId] = link.value;
                }
            }
            foreach (var preset in opsMessage.presets)
            {
                if (read && _presetValues.ContainsKey(preset.presetId))
                {
                    preset.value = _presetValues[preset.presetId];
                }
                else if (!read && preset.valueSpecified)
                {
                    _presetValues[preset.presetId] = preset.value;
                }
            }
            return true;
        }
        #endregion

        #region Configuration
        private bool ReadConfiguration(OpsMessage opsMessage)
        {
            List<string> statements = _store.Dump();
            if (statements == null)
            {
                Console.WriteLine("no configuration to read");
                return false;
            }
            opsMessage.syncUpdates.Clear();
            foreach (string sql in statements)
            {
                opsMessage.syncUpdates.Add(new SyncUpdate { sql = sql });
            }
            Console.WriteLine("configuration read: " + statements.Count + " statements");
            return true;
        }

        private bool WriteConfiguration(OpsMessage opsMessage)
        {
            List<string> statements = new List<string>();
            foreach (SyncUpdate update in opsMessage.syncUpdates)
            {
                statements.Add(update.sql);
            }
            try
            {
                _store.Execute(statements);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("sync update failed: " + e.Message);
                return false;
            }
        }
        #endregion

        #region Ports
        /// <summary>
        /// The status of the configuration's ports (of all of them, or of those asked): the model and serial number of the
        /// device the device finds there (it finds the configured ones), its health and locate LED
        /// </summary>
        private List<Elsalix.common.messages.ops.Device> PortStatus(HashSet<uint> only)
        {
            var devices = new List<Elsalix.common.messages.ops.Device>();
            Elsalix.common.messages.ops.Device current = null;
            foreach (uint[] row in _store.Ports())
            {
                if (only != null && !only.Contains(row[1]))
                {
                    continue;
                }
                if (current == null || current.deviceId != row[0])
                {
                    current = new Elsalix.common.messages.ops.Device { action = Elsalix.common.messages.ops.Device.Action.Status, deviceId = row[0] };
                    devices.Add(current);
                }
                var port = new Elsalix.common.messages.ops.Device.Port();
                port.portId = row[1];
                port.detectedModel = row[2];
                if (row[2] != 0)
                {
                    port.statusFlags = ((ulong)(SERIAL_BASE + row[1]) << 32) | (_locatedPorts.Contains(row[1]) ? PORT_LOCATE : 0);
                }
                current.ports.Add(port);
            }
            return devices;
        }

        private void AnswerPortLocate(Elsalix.common.messages.ops.Device device, bool read)
        {
            var ports = new HashSet<uint>();
            foreach (var port in device.ports)
            {
                ports.Add(port.portId);
                if (!read && (port.statusFlags & PORT_LOCATE) != 0)
                {
                    _locatedPorts.Add(port.portId);
                    Console.WriteLine("locate port " + port.portId + " on");
                }
                else if (!read)
                {
                    _locatedPorts.Remove(port.portId);
                    Console.WriteLine("locate port " + port.portId + " off");
                }
            }
            device.ports.Clear();
            foreach (var status in PortStatus(ports))
            {
                device.ports.AddRange(status.ports);
            }
        }
        #endregion

        #region Host control
        private Envelope AnswerHostControl(HostControlMessage request, NetworkStream stream, TcpClient client, IPAddress remote)
        {
            var reply = new Envelope();
            reply.command = Envelope.Command.WriteResponse;
            reply.messageType = Envelope.MessageType.HostControl;
            reply.hostControlMessage = new HostControlMessage();
            reply.hostControlMessage.messageType = request.messageType;
            string error = null;
            switch (request.messageType)
            {
                case HostControlMessage.MessageType.Subscriptions:
                    lock (_lock)
                    {
                        _subscribers.Add(stream);
                    }
                    break;
                case HostControlMessage.MessageType.OpenExclusiveConnection:
                    IPAddress holder;
                    reply.hostControlMessage.openExclusiveConnection = new OpenExclusiveConnection();
                    reply.hostControlMessage.openExclusiveConnection.accepted = _state.Lock(client, remote, out holder);
                    reply.hostControlMessage.openExclusiveConnection.ipWithExclusiveLock = ToUInt32(holder);
                    Console.WriteLine("exclusive connection for " + remote + ": " + (reply.hostControlMessage.openExclusiveConnection.accepted ? "granted" : "held by " + holder));
                    break;
                case HostControlMessage.MessageType.CloseExclusiveConnection:
                    _state.Unlock(client);
                    Console.WriteLine("exclusive connection of " + remote + " closed");
                    break;
                case HostControlMessage.MessageType.UploadComplete:
                    if (!_state.MayWrite(client))
                    {
                        error = "Another PC holds the device";
                    }
                    else if (!_store.CompleteUpload(request.uploadComplete == null ? "" : request.uploadComplete.filename))
                    {
                        error = "The upload is not a configuration";
                    }
                    else
                    {
                        Console.WriteLine("configuration loaded: " + _store.Name);
                    }
                    break;
                case HostControlMessage.MessageType.HostFirmwareUpdate:
                    if (!_state.MayWrite(client))
                    {
                        error = "Another PC holds the device";
                    }
                    else if (request.hostFirmwareUpdate == null)
                    {
                        error = "No firmware request";
                    }
                    else
                    {
                        reply.hostControlMessage.hostFirmwareUpdate = _firmware.Handle(request.hostFirmwareUpdate, out error);
                    }
                    break;
                case HostControlMessage.MessageType.Shutdown:
                    if (!_state.MayWrite(client))
                    {
                        error = "Another PC holds the device";
                    }
                    else
                    {
                        Console.WriteLine("reboot requested");
                        new Thread(() => { Thread.Sleep(200); requestReboot(); }) { IsBackground = true }.Start();
                    }
                    break;
                case HostControlMessage.MessageType.Locate:
                case HostControlMessage.MessageType.Delocate:
                    Console.WriteLine("received " + request.messageType);
                    break;
            }
            if (error != null)
            {
                Console.WriteLine(request.messageType + " refused: " + error);
                reply.exceptionMessage = Refusal(0, error);
            }
            return reply;
        }
        #endregion

        #region Addresses
        private Envelope AnswerDiscovery(HostDiscoveryMessage request, TcpClient client)
        {
            bool done = false;
            string subject = "";
            if (_state.MayWrite(client))
            {
                switch (request.messageType)
                {
                    case HostDiscoveryMessage.MessageType.AddStaticIP:
                        subject = request.addStaticIP == null ? "" : request.addStaticIP.ip;
                        done = _state.AddStaticAddress(subject);
                        break;
                    case HostDiscoveryMessage.MessageType.DeleteStaticIP:
                        subject = request.deleteStaticIP == null ? "" : request.deleteStaticIP.ip;
                        done = _state.DeleteStaticAddress(subject);
                        break;
                    case HostDiscoveryMessage.MessageType.EnableDHCP:
                    case HostDiscoveryMessage.MessageType.DisableDHCP:
                        _state.SetDhcp(request.messageType == HostDiscoveryMessage.MessageType.EnableDHCP);
                        done = true;
                        break;
                }
            }
            Console.WriteLine(request.messageType + " " + subject + ": " + (done ? "done" : "refused"));

            if (!done)
            {
                var reply = new Envelope();
                reply.command = Envelope.Command.WriteResponse;
                reply.messageType = Envelope.MessageType.Exception;
                reply.exceptionMessage = Refusal(request.refId, "The device cannot take " + request.messageType + " " + subject);
                return reply;
            }
            HostDiscoveryMessage record = DiscoveryService.HostRecordMessage(_state);
            record.refId = request.refId;
            return DiscoveryService.Wrap(record);
        }
        #endregion

        #region Helpers
        private static ExceptionMessage Refusal(uint refId, string message)
        {
            var exception = new ExceptionMessage();
            exception.messageType = ExceptionMessage.MessageType.standard;
            exception.address = new ExceptionAddress();
            exception.address.refid = refId;
            exception.address.component = "RoosterDevice";
            exception.exception = new Elsalix.common.messages.exception.Exception();
            exception.exception.severity = ExceptionSeverity.Error;
            exception.exception.message = message;
            return exception;
        }

        /// <summary>
        /// An IPv4 address as the number its four bytes make, most significant first
        /// </summary>
        private static uint ToUInt32(IPAddress address)
        {
            if (address == null)
            {
                return 0;
            }
            byte[] b = address.GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }

        private void push(OpsMessage opsMessage)
        {
            var env = new Envelope();
            env.command = Envelope.Command.WriteRequest;
            env.messageType = Envelope.MessageType.Ops;
            env.opsMessages.Add(opsMessage);
            lock (_lock)
            {
                foreach (var stream in _subscribers)
                {
                    try
                    {
                        Serializer.SerializeWithLengthPrefix(stream, env, PrefixStyle.Fixed32);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs the SQL of a change the device made by itself on its configuration and tells the subscribers
        /// </summary>
        private void changeItself(OpsMessage opsMessage, string sql, string what)
        {
            lock (_lock)
            {
                _store.Execute(new[] { sql });
            }
            push(opsMessage);
            Console.WriteLine(what);
        }

        private void requestReboot()
        {
            Action handler = RebootRequested;
            if (handler != null)
            {
                handler();
            }
        }
        #endregion
    }
}
