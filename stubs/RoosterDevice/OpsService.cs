// Stand-in for a Rooster device's Ops service (TCP 4993, 4-byte length-prefixed Envelopes):
// answers the hostControl subscribe, answers ops requests with the same refIds and keeps the values
// written so reads return them, ignores Debug (no reply), refuses Configuration (UnableToProcess),
// and sends an unsolicited ops message when a value changes by itself (ChangeBlockParameter).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Elsalix.common.messages;
using Elsalix.common.messages.ops;
using ProtoBuf;

namespace RoosterDevice
{
    public class OpsService
    {
        #region Fields
        private const int OPS_PORT = 4993;

        private TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private readonly List<NetworkStream> _subscribers = new List<NetworkStream>();
        private readonly Dictionary<string, float> _blockValues = new Dictionary<string, float>();
        private readonly Dictionary<uint, float> _linkValues = new Dictionary<uint, float>();
        private readonly Dictionary<uint, bool> _presetValues = new Dictionary<uint, bool>();
        private readonly Dictionary<string, string> _controlValues = new Dictionary<string, string>();
        private readonly object _lock = new object();
        #endregion

        public Envelope LastRequest { get; private set; }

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
            var block = new Block();
            block.action = Block.Action.Value;
            block.blockId = blockId;
            var parameter = new Block.Parameter();
            parameter.parameterId = parameterId;
            parameter.value = value;
            block.parameters.Add(parameter);
            var opsMessage = new OpsMessage();
            opsMessage.messageType = OpsMessage.MessageType.Block;
            opsMessage.blocks.Add(block);
            var env = new Envelope();
            env.command = Envelope.Command.WriteRequest;
            env.messageType = Envelope.MessageType.Ops;
            env.opsMessages.Add(opsMessage);

            lock (_lock)
            {
                _blockValues[blockId + "." + parameterId] = value;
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
        #endregion

        #region Connection handling
        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                while (true)
                {
                    Envelope request = Serializer.DeserializeWithLengthPrefix<Envelope>(stream, PrefixStyle.Fixed32);
                    if (request == null)
                    {
                        break;
                    }
                    Envelope reply = Answer(request, stream);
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
        }

        private Envelope Answer(Envelope request, NetworkStream stream)
        {
            if (request.messageType == Envelope.MessageType.HostControl)
            {
                var reply = new Envelope();
                reply.command = Envelope.Command.WriteResponse;
                reply.messageType = Envelope.MessageType.HostControl;
                reply.hostControlMessage = new Elsalix.common.messages.hostcontrol.HostControlMessage();
                reply.hostControlMessage.messageType = request.hostControlMessage.messageType;
                if (request.hostControlMessage.messageType == Elsalix.common.messages.hostcontrol.HostControlMessage.MessageType.Subscriptions)
                {
                    lock (_lock)
                    {
                        _subscribers.Add(stream);
                    }
                }
                return reply;
            }
            if (request.messageType != Envelope.MessageType.Ops)
            {
                return null;
            }

            LastRequest = request;
            bool read = request.command == Envelope.Command.ReadRequest;
            request.command = read ? Envelope.Command.ReadResponse : Envelope.Command.WriteResponse;
            lock (_lock)
            {
                foreach (var opsMessage in request.opsMessages)
                {
                    if (opsMessage.messageType == OpsMessage.MessageType.Debug)
                    {
                        return null;
                    }
                    if (opsMessage.messageType == OpsMessage.MessageType.Configuration)
                    {
                        request.envelopeException = Envelope.EnvelopeException.UnableToProcess;
                    }
                    foreach (var block in opsMessage.blocks)
                    {
                        foreach (var parameter in block.parameters)
                        {
                            string key = block.blockId + "." + parameter.parameterId;
                            if (read && _blockValues.ContainsKey(key))
                            {
                                parameter.value = _blockValues[key];
                            }
                            else if (!read && parameter.valueSpecified)
                            {
                                _blockValues[key] = parameter.value;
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
                }
            }
            return request;
        }
        #endregion
    }
}
