/*
 * Keeps one TCP session to a device on port 4994. Connect opens the socket with keep-alive probes,
 * starts a background thread that reads length-prefixed protobuf Envelopes, and then sends a
 * ConnectionRequest. The receiver turns HostRecord, Locate and Delocate messages into the
 * OnConnectionComplete and OnConnectionLocate events, while cleanup raises OnConnectionLost with
 * the stored MAC string. A manual-add callback given to Connect is reported to with Failed,
 * Duplicate or Succeeded and then set to null. Events fire on the receiver thread started by
 * Connect, so handlers attached afterwards can miss the first record; Rename, Locate and Shutdown
 * need the stream that Connect opens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.IO;
using ProtoBuf;

using Elsalix.common.messages;
using Elsalix.common.messages.discovery;

namespace Elsalix.NorteVik
{
    class RoosterConnection
    {

        /// <summary>
        /// Written as the first int of _inValue and, converted to bool, passed to SetSocketOption;
        /// 1 means on.
        /// </summary>
        private const int _keepAliveEnabled = 1;
        private const int _keepAliveTimeout = 2000; // time in milliseconds before the first keep alive msg is sent
        private const int _keepAliveInterval = 1000; // time in milliseconds between keep alive messages

        #region Delegates and Events

        internal delegate void ConnectionCompleteHandler(RoosterConnection connection);
        /// <summary>
        /// Delegate field behind the event; the receiver thread and cleanup read it directly to
        /// raise the event.
        /// </summary>
        private ConnectionCompleteHandler _connectionComplete;
        internal event ConnectionCompleteHandler OnConnectionComplete
        {
            add
            {
                // Lock-free add: read the current delegate, build the combined one, and publish it
                // only if the field still holds what was read; if another thread changed it
                // meanwhile, CompareExchange returns the newer value and the loop retries with it.
                ConnectionCompleteHandler _handler = _connectionComplete;
                ConnectionCompleteHandler _compare, _oldValue;
                do
                {
                    _compare = _handler;
                    _oldValue = (ConnectionCompleteHandler)Delegate.Combine(_compare, value);
                    _handler = Interlocked.CompareExchange(ref _connectionComplete, _oldValue, _compare);
                }
                while (_handler != _compare);
            }
            remove
            {
                // Same retry loop as add, built on Delegate.Remove; removing a handler that is not
                // in the list leaves the field unchanged.
                ConnectionCompleteHandler _handler = _connectionComplete;
                ConnectionCompleteHandler _compare, _oldValue;
                do
                {
                    _compare = _handler;
                    _oldValue = (ConnectionCompleteHandler)Delegate.Remove(_compare, value);
                    _handler = Interlocked.CompareExchange(ref _connectionComplete, _oldValue, _compare);
                }
                while (_handler != _compare);
            }
        }

        #endregion

        #region Delegates and Handlers

        /// <summary>
        /// Raised with the MAC string when the connection is cleaned up; not raised while no MAC is
        /// known.
        /// </summary>
        internal delegate void ConnectionLostHandler(string mac);
        private ConnectionLostHandler _connectionLost;
        internal event ConnectionLostHandler OnConnectionLost
        {
            // Same compare-and-swap retry loops as OnConnectionComplete.
            add
            {
                ConnectionLostHandler _handler = _connectionLost;
                ConnectionLostHandler _compare, _oldValue;
                do
                {
                    _compare = _handler;
                    _oldValue = (ConnectionLostHandler)Delegate.Combine(_compare, value);
                    _handler = Interlocked.CompareExchange(ref _connectionLost, _oldValue, _compare);
                }
                while (_handler != _compare);
            }
            remove
            {
                ConnectionLostHandler _handler = _connectionLost;
                ConnectionLostHandler _compare, _oldValue;
                do
                {
                    _compare = _handler;
                    _oldValue = (ConnectionLostHandler)Delegate.Remove( _compare, value);
                    _handler = Interlocked.CompareExchange(ref _connectionLost, _oldValue, _compare);
                }
                while (_handler != _compare);
            }
        }

        #endregion

        #region Delegates and Events

        /// <summary>
        /// Raised from the receiver thread with true for a Locate message and false for Delocate.
        /// </summary>
        internal delegate void ConnectionLocateHandler(string mac, bool locateOn);
        private ConnectionLocateHandler _connectionLocate;
        internal event ConnectionLocateHandler OnConnectionLocate
        {
            // Same compare-and-swap retry loops as OnConnectionComplete.
            add
            {
                ConnectionLocateHandler _handler = _connectionLocate;
                ConnectionLocateHandler _compare, _oldValue;
                do
                {
                    _compare = _handler;
                    _oldValue = (ConnectionLocateHandler)Delegate.Combine(_compare, value);
                    _handler = Interlocked.CompareExchange(ref _connectionLocate, _oldValue, _compare);
                }
                while (_handler != _compare);
            }
            remove
            {
                ConnectionLocateHandler _handler = _connectionLocate;
                ConnectionLocateHandler _compare, _oldValue;
                do
                {
                    _compare = _handler;
                    _oldValue = (ConnectionLocateHandler)Delegate.Remove(_compare, value);
                    _handler = Interlocked.CompareExchange(ref _connectionLocate, _oldValue, _compare);
                }
                while (_handler != _compare);
            }
        }

        #endregion

        private IPAddress _address;
        private string _mac;
        /// <summary>
        /// Null until the first HostRecord message arrives; later records replace it but keep its
        /// manualAddress.
        /// </summary>
        private HostRecord _hostRecord;
        private TcpClient _client;
        private NetworkStream _stream;

        private int _port = 4994;

        private Thread _msgReceiveThread;
        /// <summary>
        /// Volatile so that a value set on another thread is seen by the receiver loop at its next
        /// check.
        /// </summary>
        private volatile bool _shouldStop;

        /// <summary>
        /// Result callback for a manual add; each path that calls it sets it back to null
        /// afterwards.
        /// </summary>
        private DiscoServerInstance.ManualAddReturn _manualAddReturn;

        /// <summary>
        /// Guards writes only; reads happen on the receiver thread alone.
        /// </summary>
        private object _lockObject = new object();
        // Following buffers are specific to keep alive messages.  This is the format that SIO_KEEPALIVE_VALS struct wants.
        private byte[] _inValue = new byte[12];
        /// <summary>
        /// Output buffer handed to IOControl together with _inValue in connect.
        /// </summary>
        private byte[] _outvalue = new byte[10];

        internal RoosterConnection(IPAddress address)
        {
            NorteVikrary.log(false, "RoosterConnection constructor: address={0}", address.ToString());
            // Packs 1, 2000 and 1000 as 4-byte ints at offsets 0, 4 and 8: keep-alive on, 2000 ms
            // until the first probe, then 1000 ms between probes.
            Buffer.BlockCopy(BitConverter.GetBytes(_keepAliveEnabled), 0, _inValue, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(_keepAliveTimeout), 0, _inValue, 4, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(_keepAliveInterval), 0, _inValue, 8, 4);

            _address = address;
        }

        // A connection to a HAL that announced itself: lost before its host record, it still names the HAL, so the HAL is tried again
        internal RoosterConnection(IPAddress address, string mac)
            : this(address)
        {
            _mac = mac;
        }

        /// <summary>
        /// Null until the receiver has processed a HostRecord.
        /// </summary>
        internal HostRecord Record
        {
            get { return _hostRecord; }
        }

        internal string ConnectionAddress
        {
            get { return _address.ToString(); }
        }

        internal void Connect()
        {
            NorteVikrary.log(false, "RoosterConnection.Connect 1: _address={0}", _address.ToString());
            try
            {
                connect();
            }
            catch (Exception e)
            {
                NorteVikrary.log(false, "RoosterConnection.Connect 1: Exception: {0}\nStackTrace: {1}", 
                                     e.Message, e.StackTrace);

                // With a manual add pending, the failure goes to the callback as Failed and the
                // exception is not rethrown.
                if (_manualAddReturn != null)
                {
                    _manualAddReturn((_address.ToString()), DiscoClientMessages.ManualAddComplete.Result.Failed, 0);
                    _manualAddReturn = null;
                }
                else
                {
                    // Otherwise the partly opened connection is torn down, listeners hear of the
                    // loss when a MAC is known, and the exception goes back to the caller.
                    _shouldStop = true;

                    if (_stream != null)
                    {
                        _stream.Close();
                    }
                    if (_client != null && _client.Connected)
                    {
                        _client.Close();
                    }

                    if (_connectionLost != null && _mac != null)
                    {
                        _connectionLost(_mac);
                    }

                    throw e;
                }
            }
        }

        internal void Connect(DiscoServerInstance.ManualAddReturn mar)
        {
            NorteVikrary.log(false, "RoosterConnection.Connect 2: _address={0}", _address.ToString());
            // Stored before connecting so that both a connect failure and the later HostRecord
            // report to this callback.
            _manualAddReturn = mar;
            Connect();
        }

        internal void Rename(string name)
        {
            NorteVikrary.log(false, "RoosterConnection.Rename: name={0}", name);
            Envelope env = new Envelope();
            env.command = Envelope.Command.WriteRequest;
            env.messageType = Envelope.MessageType.Discovery;
            env.discoveryMessage = new HostDiscoveryMessage();
            env.discoveryMessage.messageType = HostDiscoveryMessage.MessageType.Rename;
            env.discoveryMessage.rename = new Rename();
            env.discoveryMessage.rename.displayName = name;

            // Needs a successful Connect, since _stream is null before it.
            writeToTCPSocket(env);
        }

        internal void Locate(bool locateOn)
        {
            NorteVikrary.log(false, "RoosterConnection.Locate: locateOn={0}", locateOn.ToString());
            Envelope env = new Envelope();
            env.command = Envelope.Command.WriteRequest;
            env.messageType = Envelope.MessageType.Discovery;
            env.discoveryMessage = new HostDiscoveryMessage();
            // Locate and Delocate carry no payload; only the message type differs.
            if (locateOn)
            {
                env.discoveryMessage.messageType = HostDiscoveryMessage.MessageType.Locate;
            }
            else
            {
                env.discoveryMessage.messageType = HostDiscoveryMessage.MessageType.Delocate;
            }

            writeToTCPSocket(env);
        }

        internal void Shutdown()
        {
            NorteVikrary.log(false, "RoosterConnection.Shutdown: _address={0}", _address.ToString());
            // The flag is set before the stream is closed, and cleanup then reports any pending
            // manual add as Failed and raises OnConnectionLost.
            _shouldStop = true;
            cleanup(false);
        }

        #region msg receiver thread

        private void MsgReceiver()
        {
            NorteVikrary.log(false, "RoosterConnection.MsgReceiver: Receiver thread created");
            // Cleared at thread start, so the loop runs until Shutdown or a read error sets it.
            _shouldStop = false;
            while (!_shouldStop)
            {
                // Each pass blocks until one whole Envelope has arrived; the Base128 prefix is a
                // varint byte count, so a 300-byte message is preceded by 0xAC 0x02.
                try
                {
                    // deserialize length-prefixed message
                    Envelope envelope = Serializer.DeserializeWithLengthPrefix<Envelope>(_stream, (PrefixStyle.Base128));

                    // Only Discovery envelopes are acted on; any other type is logged and the loop
                    // reads the next message.
                    if (envelope.messageType == Envelope.MessageType.Discovery)
                    {
                        HostDiscoveryMessage hdm = envelope.discoveryMessage;
                        switch (hdm.messageType)
                        {
                            case (HostDiscoveryMessage.MessageType.HostRecord):
                                NorteVikrary.log(false, "RoosterConnection.MsgReceiver: HostRecord {0}", NorteVikrary.hostRecordToString(hdm.hostRecord));
                                // The MAC from the record replaces any MAC given to the
                                // constructor and becomes the key for StoredHosts and for the lost
                                // and locate events.
                                _mac = hdm.hostRecord.mac;
                                // manualAddress is carried over from the previous record because
                                // the incoming one replaces it; on the first record it becomes the
                                // empty string.
                                string btManAddr = "";
                                if (_hostRecord != null)
                                {
                                    btManAddr = _hostRecord.manualAddress;
                                }
                                _hostRecord = hdm.hostRecord;
                                _hostRecord.manualAddress = btManAddr;

                                // Without a pending manual add, every record, repeats included,
                                // raises OnConnectionComplete.
                                if (_manualAddReturn == null)
                                {
                                    if (_connectionComplete != null)
                                    {
                                        _connectionComplete(this);
                                    }
                                }
                                else
                                {
                                    // A manual add of a MAC already in StoredHosts is reported as
                                    // Duplicate and does not raise OnConnectionComplete; otherwise
                                    // listeners are told first and then the callback gets
                                    // Succeeded with the record's hostModel.
                                    if (NorteVikrary.StoredHosts.ContainsKey(_mac))
                                    {
                                        _manualAddReturn(_address.ToString(), DiscoClientMessages.ManualAddComplete.Result.Duplicate, 0);
                                        _manualAddReturn = null;
                                    }
                                    else
                                    {
                                        if (_connectionComplete != null)
                                        {
                                            _connectionComplete(this);
                                        }

                                        _manualAddReturn(_address.ToString(), DiscoClientMessages.ManualAddComplete.Result.Succeeded, _hostRecord.hostModel);
                                        _manualAddReturn = null;
                                    }
                                }

                                // StoredHost is a struct, so the dictionary hands out a copy; the
                                // changed copy must be written back or the new record would be
                                // lost.
                                if (NorteVikrary.StoredHosts.ContainsKey(_mac))
                                {
                                    StoredHost sh = NorteVikrary.StoredHosts[_mac];
                                    sh.hostRecord = _hostRecord;
                                    NorteVikrary.StoredHosts[_mac] = sh;
                                }
                                break;

                            case (HostDiscoveryMessage.MessageType.Locate):
                                if (_connectionLocate != null)
                                {
                                    // _mac is still null here if no HostRecord has arrived and
                                    // none was given to the constructor.
                                    _connectionLocate(_mac, true);
                                }
                                break;

                            case (HostDiscoveryMessage.MessageType.Delocate):
                                if (_connectionLocate != null)
                                {
                                    _connectionLocate(_mac, false);
                                }
                                break;

                            default:
                                NorteVikrary.log(false, "RoosterConnection.MsgReceiver: Unknown Host Record message received.");
                                break;
                        }
                    }
                    else
                    {
                        NorteVikrary.log(false, "RoosterConnection.MsgReceiver: Something other than a HostDiscovery message was received.");
                    }
                }
                catch (IOException ioe)
                {
                    // An IOException from the read is handled as a lost connection and kept out of
                    // the event log.
                    NorteVikrary.log(false, "RoosterConnection.MsgReceiver: IOException receiving Host Record message: {0}\nStackTrace:{1}",
                                         ioe.Message, ioe.StackTrace);
                    cleanup(false);
                    // Set after cleanup so the loop ends instead of reading again from the closed
                    // stream.
                    _shouldStop = true;
                }
                // Other exceptions point to a misuse or a bug, so they are written to the event log
                catch (Exception ex)
                {
                    NorteVikrary.log(true, "RoosterConnection.MsgReceiver: Error receiving Host Record message: {0}\nStackTrace:{1}",
                                         ex.Message, ex.StackTrace);
                    // Passing true makes any error while closing go to the event log as well.
                    cleanup(true);
                    _shouldStop = true;
                }
            }
        }

        #endregion

        #region helpers

        private void connect()
        {
            NorteVikrary.log(false, "RoosterConnection.connect: address={0}, port={1}", _address.ToString(), _port.ToString());

            // Any exception from these steps reaches Connect, which reports it to the manual-add
            // callback or rethrows it.
            _client = new TcpClient();
            _client.Connect(new IPEndPoint(_address, _port));

            _client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, Convert.ToBoolean(_keepAliveEnabled));
            // The KeepAlive option turns probing on, and this call applies the 2000 ms and 1000 ms
            // timings packed in _inValue.
            _client.Client.IOControl(IOControlCode.KeepAliveValues, _inValue, _outvalue);

            _stream = _client.GetStream();

            // _stream is assigned before the thread starts because the receiver reads from it at
            // once; the ConnectionRequest is sent afterwards, so the device's answer is picked up
            // by the running loop.
            _msgReceiveThread = new Thread(new ThreadStart(MsgReceiver));
            _msgReceiveThread.Start();

            Envelope env = new Envelope();
            env.command = Envelope.Command.WriteRequest;
            env.messageType = Envelope.MessageType.Discovery;
            env.discoveryMessage = new HostDiscoveryMessage();
            env.discoveryMessage.messageType = HostDiscoveryMessage.MessageType.ConnectionRequest;
            env.discoveryMessage.connectionRequest = new ConnectionRequest();

            writeToTCPSocket(env);
        }

        /// <summary>
        /// Reports a pending manual add as Failed, closes the stream and then the client, and in
        /// finally raises OnConnectionLost even when closing threw, as long as a MAC is known;
        /// logToEventLog only decides where a closing error is logged.
        /// </summary>
        private void cleanup(bool logToEventLog)
        {
            NorteVikrary.log(false, "RoosterConnection.cleanup: logToEventLog={0}", logToEventLog.ToString());
            try
            {
                if (_manualAddReturn != null)
                {
                    _manualAddReturn(_address.ToString(), DiscoClientMessages.ManualAddComplete.Result.Failed, 0);
                    _manualAddReturn = null;
                }

                if (_stream != null)
                {
                    _stream.Close();
                }

                if (_client != null && _client.Connected)
                {
                    _client.Close();
                }
            }
            catch (Exception e1)
            {
                NorteVikrary.log(logToEventLog, "RoosterConnection.cleanup: Error cleaning up lost connection: {0}\nStackTrace:{1}",
                                     e1.Message, e1.StackTrace);
            }
            finally
            {
                if (_connectionLost != null && _mac != null)
                {
                    _connectionLost(_mac);
                }
            }
        }

        // envelope is serialized and sent on the socket stream
        private void writeToTCPSocket(Envelope envelope)
        {
            // Rename, Locate and connect may run on different threads; the lock keeps two
            // length-prefixed messages from interleaving their bytes on the stream.
            lock (_lockObject)
            {
                Serializer.SerializeWithLengthPrefix<Envelope>(_stream, envelope, PrefixStyle.Base128);
            }
        }

        #endregion
    }
}
