// One instance of the "ElsalixPipe" named pipe server: serves one discovery client at a time
// (DiscoClientMessages with a 4-byte little-endian length prefix) and waits for the next when it leaves.
namespace Elsalix.NorteVik
{
    using DiscoClientMessages;
    using Elsalix.common.messages.discovery;
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.IO.Pipes;
    using System.Threading;

    /// <summary>
    /// Start runs serve on a background thread, which reads requests and raises the events. The
    /// public Add, Update, Remove and SetLocate methods may be called from other threads. They
    /// write through send, which serialises writes with _writeLock. Host messages are filtered by
    /// the models the connected client subscribed to.
    /// </summary>
    public class DiscoServerInstance
    {
        #region Delegates and Events

        /// <summary>
        /// A manual-add handler calls this with the address, the result and the host model, and the
        /// completion is then sent to the client.
        /// </summary>
        public delegate void ManualAddReturn(string address, ManualAddComplete.Result r, int hostModel);

        public delegate void DiscoRemoveHostHandler(string mac);
        public event DiscoRemoveHostHandler OnDiscoRemoveHost;

        /// <summary>
        /// Handlers receive manualAddReturn; if no handler is attached, the client never gets a
        /// completion.
        /// </summary>
        public delegate void DiscoManualAddHandler(string address, ManualAddReturn mar);
        public event DiscoManualAddHandler OnDiscoManualAdd;

        public delegate void DiscoChangeDisplayNameHandler(string mac, string name);
        public event DiscoChangeDisplayNameHandler OnDiscoChangeDisplayName;

        public delegate void DiscoLocateHandler(string mac, bool locateOn);
        public event DiscoLocateHandler OnDiscoLocate;

        #endregion

        #region Private Members

        private string _pipeName;
        private int _maxInstances;
        private NamedPipeServerStream _pipe;
        /// <summary>
        /// Host models from the current client's subscription. The list is empty before the first
        /// subscription and after the client leaves, so no host messages go out then.
        /// </summary>
        private List<int> _hostModels = new List<int>();
        /// <summary>
        /// Guards pipe writes, pipe disposal and changes to the model list.
        /// </summary>
        private object _writeLock = new object();
        private Thread _serverThread;

        #endregion

        public DiscoServerInstance(string pipeName, int maxInstances)
        {
            _pipeName = pipeName;
            _maxInstances = maxInstances;
        }

        public void Start()
        {
            _serverThread = new Thread(new ThreadStart(serve));
            // A background thread, so the endless serve loop does not keep the process alive.
            _serverThread.IsBackground = true;
            _serverThread.Start();
        }

        #region Messages to the client

        public void AddHost(HostRecord host)
        {
            DiscoMessage msg = new DiscoMessage();
            msg.messageType = DiscoMessage.MessageType.addHost;
            msg.addHostMsg = new AddHost();
            msg.addHostMsg.host = host;
            // sendHost drops the message unless the host's model is in the client's subscription.
            sendHost(msg, host);
        }

        public void UpdateHost(HostRecord host)
        {
            DiscoMessage msg = new DiscoMessage();
            msg.messageType = DiscoMessage.MessageType.updateHost;
            msg.updateHostMsg = new UpdateHost();
            msg.updateHostMsg.host = host;
            sendHost(msg, host);
        }

        public void RemoveHost(HostRecord host)
        {
            DiscoMessage msg = new DiscoMessage();
            msg.messageType = DiscoMessage.MessageType.removeHost;
            msg.removeHostMsg = new RemoveHost();
            msg.removeHostMsg.host = host;
            sendHost(msg, host);
        }

        public void SetLocate(string mac, bool locateOn)
        {
            DiscoMessage msg = new DiscoMessage();
            msg.messageType = DiscoMessage.MessageType.locate;
            msg.locateMsg = new DiscoClientMessages.Locate();
            msg.locateMsg.mac = mac;
            msg.locateMsg.locateOn = locateOn;
            // Locate messages are not filtered by model.
            send(msg);
        }

        #endregion

        #region Private methods

        private void serve()
        {
            while (true)
            {
                try
                {
                    // A new pipe instance for each client. maxInstances limits how many instances
                    // with this name may exist at once.
                    _pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, _maxInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    _pipe.WaitForConnection();
                    NorteVikrary.log(false, "DiscoServerInstance.serve: client connected");

                    DiscoMessage msg;
                    // Reads length-prefixed messages until the deserializer returns null at the
                    // end of the stream, which happens when the client closes its end.
                    while ((msg = Serializer.DeserializeWithLengthPrefix<DiscoMessage>(_pipe, PrefixStyle.Fixed32)) != null)
                    {
                        handleMessage(msg);
                    }
                }
                catch (Exception e)
                {
                    // A failed connect, read or handler ends this client's session; the cleanup
                    // below still runs, and the loop then waits for the next client.
                    NorteVikrary.log(false, "DiscoServerInstance.serve: {0}", e.Message);
                }

                NorteVikrary.log(false, "DiscoServerInstance.serve: client left");
                // Cleanup holds the write lock so a concurrent send never writes to a pipe being
                // disposed. The cleared models keep host messages away from the next client until
                // it subscribes.
                lock (_writeLock)
                {
                    _hostModels.Clear();
                    if (_pipe != null)
                    {
                        _pipe.Dispose();
                        _pipe = null;
                    }
                }
            }
        }

        private void handleMessage(DiscoMessage msg)
        {
            // Message types not listed here are ignored.
            switch (msg.messageType)
            {
                case DiscoMessage.MessageType.subscription:
                    // A subscription replaces the model list, then every stored host is offered
                    // through AddHost, which passes only the subscribed models.
                    lock (_writeLock)
                    {
                        _hostModels.Clear();
                        _hostModels.AddRange(msg.subscriptionMsg.hostModels);
                    }
                    // Copied first so the loop walks a snapshot of the stored hosts.
                    foreach (StoredHost sh in new List<StoredHost>(NorteVikrary.StoredHosts.Values))
                    {
                        AddHost(sh.hostRecord);
                    }
                    break;
                case DiscoMessage.MessageType.manualAdd:
                    if (OnDiscoManualAdd != null)
                        OnDiscoManualAdd(msg.manualAddMsg.ipAddress, manualAddReturn);
                    break;
                case DiscoMessage.MessageType.manualRemove:
                    if (OnDiscoRemoveHost != null)
                        OnDiscoRemoveHost(msg.manualRemoveMsg.mac);
                    break;
                case DiscoMessage.MessageType.locate:
                    if (OnDiscoLocate != null)
                        OnDiscoLocate(msg.locateMsg.mac, msg.locateMsg.locateOn);
                    break;
                case DiscoMessage.MessageType.displayName:
                    if (OnDiscoChangeDisplayName != null)
                        OnDiscoChangeDisplayName(msg.displayNameMsg.mac, msg.displayNameMsg.name);
                    break;
            }
        }

        private void manualAddReturn(string address, ManualAddComplete.Result r, int hostModel)
        {
            // A success for a model the client did not subscribe to is reported as unsupported.
            // For example, subscribed models {3} and host model 5 give UnsupportedModel.
            if (r == ManualAddComplete.Result.Succeeded && !_hostModels.Contains(hostModel))
            {
                r = ManualAddComplete.Result.UnsupportedModel;
            }
            DiscoMessage msg = new DiscoMessage();
            msg.messageType = DiscoMessage.MessageType.manualAddComplete;
            msg.manualAddCompleteMsg = new ManualAddComplete();
            msg.manualAddCompleteMsg.address = address;
            msg.manualAddCompleteMsg.result = r;
            send(msg);
        }

        private void sendHost(DiscoMessage msg, HostRecord host)
        {
            if (_hostModels.Contains(host.hostModel))
            {
                send(msg);
            }
        }

        private void send(DiscoMessage msg)
        {
            // Without a connected pipe the message is dropped. Write errors are logged and not
            // thrown, so callers never see them.
            lock (_writeLock)
            {
                try
                {
                    if (_pipe != null && _pipe.IsConnected)
                    {
                        Serializer.SerializeWithLengthPrefix(_pipe, msg, PrefixStyle.Fixed32);
                        _pipe.Flush();
                    }
                }
                catch (Exception e)
                {
                    NorteVikrary.log(false, "DiscoServerInstance.send: {0}", e.Message);
                }
            }
        }

        #endregion
    }
}
