// The device's discovery part: BroadcastAnnouncement datagrams to UDP 4994 of the announce address every second,
// and the TCP 4994 server (ConnectionRequest -> HostRecord, Rename -> new name and HostRecord, Locate/Delocate echoed).
// When the device's state changes (lock, addresses, health, name) it sends the new HostRecord to its clients.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using Elsalix.common.messages;
using Elsalix.common.messages.discovery;

namespace RoosterDevice
{
    /// <summary>
    /// Once Start runs, a timer sends a BroadcastAnnouncement with the device's MAC every second.
    /// Connections hands each accepted TCP client to serveClient, which reads length-prefixed
    /// Envelopes until the stream ends or fails, then removes and closes that client. The state's
    /// Changed event, subscribed in the constructor, pushes a fresh HostRecord to a copy of the
    /// client list. send holds _writeLock so the frames of that push and of replies never
    /// interleave on one stream.
    /// </summary>
    class DiscoveryService
    {
        #region Private Members

        private const int _port = 4994;

        private DeviceState _state;
        private IPAddress _announceAddress;
        private readonly object _writeLock = new object();
        private TcpListener _listener;
        private UdpClient _udpClient;
        private Timer _announceTimer;
        private List<TcpClient> _clients = new List<TcpClient>();

        #endregion

        internal DiscoveryService(DeviceState state, IPAddress announceAddress)
        {
            _state = state;
            _announceAddress = announceAddress;
            _state.Changed += sendHostRecords;
        }

        internal void Start()
        {
            _listener = new TcpListener(_state.Address, _port);
            Connections.Start(_listener, _clients, serveClient);

            _udpClient = new UdpClient(new IPEndPoint(_state.Address, 0));
            _announceTimer = new Timer(announce, null, 0, 1000);
        }

        internal void Stop()
        {
            _announceTimer.Dispose();
            _udpClient.Close();
            Connections.Stop(_listener, _clients);
        }

        #region Private methods

        private void announce(object state)
        {
            try
            {
                HostDiscoveryMessage msg = new HostDiscoveryMessage();
                msg.messageType = HostDiscoveryMessage.MessageType.BroadcastAnnouncement;
                msg.broadcastAnnouncement = new BroadcastAnnouncement();
                msg.broadcastAnnouncement.mac = _state.Mac;
                MemoryStream m = new MemoryStream();
                Serializer.Serialize(m, msg);
                _udpClient.Send(m.ToArray(), (int)m.Length, new IPEndPoint(_announceAddress, _port));
            }
            catch (Exception e)
            {
                Console.WriteLine("announce: " + e.Message);
            }
        }

        private void serveClient(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                Envelope env;
                while ((env = Serializer.DeserializeWithLengthPrefix<Envelope>(stream, PrefixStyle.Base128)) != null)
                {
                    if (env.messageType != Envelope.MessageType.Discovery || env.discoveryMessage == null)
                    {
                        continue;
                    }
                    HostDiscoveryMessage request = env.discoveryMessage;
                    Console.WriteLine("received " + request.messageType);
                    switch (request.messageType)
                    {
                        case HostDiscoveryMessage.MessageType.ConnectionRequest:
                            lock (_writeLock)
                            {
                                send(stream, HostRecordMessage(_state));
                            }
                            break;
                        case HostDiscoveryMessage.MessageType.Rename:
                            _state.Rename(request.rename.displayName);
                            break;
                        case HostDiscoveryMessage.MessageType.Locate:
                        case HostDiscoveryMessage.MessageType.Delocate:
                            HostDiscoveryMessage echo = new HostDiscoveryMessage();
                            echo.messageType = request.messageType;
                            send(stream, echo);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("connection: " + e.Message);
            }
            lock (_clients)
            {
                _clients.Remove(client);
            }
            client.Close();
        }

        internal static HostDiscoveryMessage HostRecordMessage(DeviceState state)
        {
            HostDiscoveryMessage msg = new HostDiscoveryMessage();
            msg.messageType = HostDiscoveryMessage.MessageType.HostRecord;
            msg.hostRecord = state.HostRecord();
            return msg;
        }

        internal static Envelope Wrap(HostDiscoveryMessage msg)
        {
            Envelope env = new Envelope();
            env.command = Envelope.Command.WriteResponse;
            env.messageType = Envelope.MessageType.Discovery;
            env.discoveryMessage = msg;
            return env;
        }

        private void sendHostRecords()
        {
            List<TcpClient> clients;
            lock (_clients)
            {
                clients = new List<TcpClient>(_clients);
            }
            // the state is read under the write lock, so the last record a client gets is the latest state
            lock (_writeLock)
            {
                HostDiscoveryMessage record = HostRecordMessage(_state);
                foreach (TcpClient client in clients)
                {
                    try
                    {
                        send(client.GetStream(), record);
                    }
                    catch (Exception)
                    {
                        // the client is going away
                    }
                }
            }
        }

        private void send(NetworkStream stream, HostDiscoveryMessage msg)
        {
            lock (_writeLock)
            {
                Serializer.SerializeWithLengthPrefix(stream, Wrap(msg), PrefixStyle.Base128);
            }
        }

        #endregion
    }
}
