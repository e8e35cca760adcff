/*
 * Keeps a client connection to a named pipe on the local machine, over which length-prefixed
 * protobuf discovery messages travel in both directions. StartListening, or later the reconnect
 * timer, opens the pipe, starts messageReader asynchronously and sends a subscription listing the
 * wanted host models; the public send methods write requests on the same shared stream.
 * messageReader reads one message at a time and hands it to a handler, which raises the matching
 * event, with add, update and remove filtered by host model. When a read fails, the stream is
 * dropped, listeners are told and a timer retries every ten seconds until a connection succeeds.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using ProtoBuf;
using Elsalix.common.messages.discovery;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.VelveTia.Network
{
    public class ElsalixLinkClient : ObservableObject, IDisposable
    {
        #region Private Constants

        private const string COMPONENT = "Elsalix.VelveTia.Network";
        private const string CLASSNAME = "ElsalixLinkClient";
        private const string TAG_RANELINK_PV = "ElsalixLink Operation";
        /// <summary>
        /// The pipe is opened on "." (the local machine), so the discovery server must run on the
        /// same host.
        /// </summary>
        private const string _pipeName = "ElsalixPipe";
        /// <summary>
        /// Upper bound for each Connect attempt; kept well below the reconnect period.
        /// </summary>
        private const int _pipeConnectTimeout = 2000; // milliseconds
        /// <summary>
        /// Used as both the first delay and the repeat period of the reconnect timer.
        /// </summary>
        private const int _reconnectTimeout = 10000;  // milliseconds

        #endregion

        #region Public Delegates

        /// <summary>
        /// Raised on the reader thread, and only for hosts whose model was subscribed.
        /// </summary>
        public delegate void AddHostEventHandler(HostRecord hostRecord);
        public event AddHostEventHandler OnAddHost;

        public delegate void UpdateHostEventHandler(HostRecord hostRecord);
        public event UpdateHostEventHandler OnUpdateHost;

        /// <summary>
        /// Receives only the MAC of the removed host, not the whole record.
        /// </summary>
        public delegate void RemoveHostEventHandler(string MAC);
        public event RemoveHostEventHandler OnRemoveHost;

        /// <summary>
        /// Also raised with address "disconnected" and result Failed when the link drops, not only
        /// in reply to ManualAdd.
        /// </summary>
        public delegate void ManualAddCompleteHandler(DiscoClientMessages.ManualAddComplete macMsg);
        public event ManualAddCompleteHandler OnManualAddComplete;

        /// <summary>
        /// Raised for every incoming locate message, with no host model filtering.
        /// </summary>
        public delegate void LocateHandler(string MAC, bool locateOn);
        public event LocateHandler OnLocate;

        public delegate void DisconnectHandler();
        public event DisconnectHandler OnDisconnect;

        public delegate void ReconnectHandler();
        public event ReconnectHandler OnReconnect;

        #endregion

        #region Private Members

        /// <summary>
        /// Static, so locate sends from all instances of this class are serialized against each
        /// other; the other send methods do not take it.
        /// </summary>
        private static object _locateLock = new object();
        /// <summary>
        /// Starts empty so that, before StartListening, the host handlers find no match and raise
        /// nothing.
        /// </summary>
        private int[] _hostModels = new int[0];
        /// <summary>
        /// Shared by the send methods, the reader loop and reconnect; set to null whenever a
        /// connection fails or is torn down.
        /// </summary>
        private NamedPipeClientStream _stream;
        /// <summary>
        /// Volatile because Dispose clears it on the caller's thread while the reader loop and its
        /// error path read it on another.
        /// </summary>
        private volatile bool _keepReading = true;
        private Timer _reconnectTimer;

        #endregion

        #region Public methods

        public ElsalixLinkClient()
            : base(true)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "Constructor", TAG_RANELINK_PV, "");
        }

        /// <summary>
        /// Clears the two connection events first so the reader's error path, triggered by closing
        /// the stream below, raises no disconnect to subscribers.
        /// </summary>
        public void Dispose()
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "Dispose", TAG_RANELINK_PV, "");

            // Subtracting a delegate from itself removes its whole invocation list, leaving the
            // event empty.
            if (OnDisconnect != null)
                OnDisconnect -= OnDisconnect;
            if (OnReconnect != null)
                OnReconnect -= OnReconnect;
            // Stops the reader loop and also keeps its catch block from starting a new reconnect
            // timer.
            _keepReading = false;
            if (_reconnectTimer != null)
                _reconnectTimer.Dispose();
            if (_stream != null)
            {
                _stream.Close();
                _stream = null;
            }
        }

        /// <summary>
        /// Returns true once connected and subscribed; on any failure returns false but schedules
        /// reconnect attempts, so the caller need not retry.
        /// </summary>
        public bool StartListening(int[] HostModels)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "StartListening", TAG_RANELINK_PV, "");

            // Stored so reconnect can resubscribe with the same models and the handlers can filter
            // on them.
            _hostModels = HostModels;
            _stream = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            try
            {
                _stream.Connect(_pipeConnectTimeout);
                // The reader is started before the subscription is sent, so no reply can arrive
                // with nobody reading.
                MessageReader messageReaderDelegate = messageReader;
                messageReaderDelegate.BeginInvoke(null, null);
                // send subscription message
                DiscoClientMessages.DiscoMessage subMsgContainer = new DiscoClientMessages.DiscoMessage();
                subMsgContainer.messageType = DiscoClientMessages.DiscoMessage.MessageType.subscription;
                subMsgContainer.subscriptionMsg = new DiscoClientMessages.Subscription();
                foreach (int model in HostModels)
                    subMsgContainer.subscriptionMsg.hostModels.Add(model);
                // Each message is written with a fixed 4-byte length prefix, the same framing the
                // reader expects.
                Serializer.SerializeWithLengthPrefix(_stream, subMsgContainer, PrefixStyle.Fixed32);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }
                // First retry after 10 s, then every 10 s until reconnect succeeds and disposes
                // the timer.
                _reconnectTimer = new Timer(reconnect, null, _reconnectTimeout, _reconnectTimeout);
                return false;
            }
        }

        /// <summary>
        /// Sends a manual add request; the outcome arrives later through OnManualAddComplete. Any
        /// exception, including from a closed or missing stream, is printed and swallowed.
        /// </summary>
        public void ManualAdd(string address, uint timeout)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "ManualAdd", TAG_RANELINK_PV, "address: " + address + ", timeout: " + timeout);

            try
            {
                // Build manual add message
                DiscoClientMessages.DiscoMessage manualAddMsgContainer = new DiscoClientMessages.DiscoMessage();
                manualAddMsgContainer.messageType = DiscoClientMessages.DiscoMessage.MessageType.manualAdd;
                manualAddMsgContainer.manualAddMsg = new DiscoClientMessages.ManualAdd();
                manualAddMsgContainer.manualAddMsg.ipAddress = address;
                manualAddMsgContainer.manualAddMsg.timeout = timeout;
                Serializer.SerializeWithLengthPrefix(_stream, manualAddMsgContainer, PrefixStyle.Fixed32);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Fire-and-forget like the other sends: failures are only printed to the console.
        /// </summary>
        public void SendLocate(string MAC, bool locateOn)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "SendLocate", TAG_RANELINK_PV, "MAC: " + MAC + ", locateOn = " + locateOn);

            lock (_locateLock)
            {
                try
                {
                    // Build locate message
                    DiscoClientMessages.DiscoMessage locateMessage = new DiscoClientMessages.DiscoMessage();
                    locateMessage.messageType = DiscoClientMessages.DiscoMessage.MessageType.locate;
                    locateMessage.locateMsg = new DiscoClientMessages.Locate();
                    locateMessage.locateMsg.mac = MAC;
                    locateMessage.locateMsg.locateOn = locateOn;
                    Serializer.SerializeWithLengthPrefix(_stream, locateMessage, PrefixStyle.Fixed32);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends a display name for the host with this MAC; errors are printed and not reported to
        /// the caller.
        /// </summary>
        public void SendDisplayName(string MAC, string name)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "SendDisplayName", TAG_RANELINK_PV, "MAC: " + MAC + ", name: " + name);

            try
            {
                // Build set display name message
                DiscoClientMessages.DiscoMessage setDispMessage = new DiscoClientMessages.DiscoMessage();
                setDispMessage.messageType = DiscoClientMessages.DiscoMessage.MessageType.displayName;
                setDispMessage.displayNameMsg = new DiscoClientMessages.DisplayName();
                setDispMessage.displayNameMsg.mac = MAC;
                setDispMessage.displayNameMsg.name = name;
                Serializer.SerializeWithLengthPrefix(_stream, setDispMessage, PrefixStyle.Fixed32);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #endregion

        #region Private methods

        private delegate void MessageReader();// called asynchronously
        /// <summary>
        /// Runs on a background thread started by BeginInvoke and blocks on each read until a full
        /// message arrives or the stream fails.
        /// </summary>
        private void messageReader()
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "messageReader", TAG_RANELINK_PV, "");

            while (_keepReading)
            {
                try
                {
                    DiscoClientMessages.DiscoMessage msgContainer = Serializer.DeserializeWithLengthPrefix<DiscoClientMessages.DiscoMessage>(_stream, PrefixStyle.Fixed32);
                    // Message types without a case, including ones this client only sends, are
                    // read and ignored.
                    switch (msgContainer.messageType)
                    {
                        case DiscoClientMessages.DiscoMessage.MessageType.addHost:
                            handleAddHost(msgContainer.addHostMsg);
                            break;
                        case DiscoClientMessages.DiscoMessage.MessageType.removeHost:
                            handleRemoveHost(msgContainer.removeHostMsg);
                            break;
                        case DiscoClientMessages.DiscoMessage.MessageType.manualAddComplete:
                            handleManualAddComplete(msgContainer.manualAddCompleteMsg);
                            break;
                        case DiscoClientMessages.DiscoMessage.MessageType.updateHost:
                            handleUpdateHost(msgContainer.updateHostMsg);
                            break;
                        case DiscoClientMessages.DiscoMessage.MessageType.locate:
                            handleLocate(msgContainer.locateMsg);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.log(ElsalixException.Severity.Major, COMPONENT, CLASSNAME, "messageReader", TAG_RANELINK_PV, ex.Message);
                    if (_stream != null)
                    {
                        _stream.Close();
                        _stream = null;
                    }
                    // A synthetic failed completion is sent so OnManualAddComplete subscribers get
                    // a result even though the link dropped.
                    DiscoClientMessages.ManualAddComplete macMsg = new DiscoClientMessages.ManualAddComplete();
                    macMsg.address = "disconnected";
                    macMsg.result = DiscoClientMessages.ManualAddComplete.Result.Failed;
                    handleManualAddComplete(macMsg);
                    if (OnDisconnect != null)
                        OnDisconnect();
                    // False only after Dispose, which stops further reconnect attempts.
                    if (_keepReading)
                        _reconnectTimer = new Timer(reconnect, null, _reconnectTimeout, _reconnectTimeout);
                    break;
                }
            }
        }

        /// <summary>
        /// Raises OnAddHost only if the host's model is in the subscribed list, e.g. models {3, 7}
        /// pass a host of model 7 and drop one of model 5; break keeps a model listed twice from
        /// raising the event twice.
        /// </summary>
        private void handleAddHost(DiscoClientMessages.AddHost msg)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "handleAddHost", TAG_RANELINK_PV, "");

            foreach (int modelNumber in _hostModels)
            {
                if (modelNumber == msg.host.hostModel &&
                    OnAddHost != null)
                {
                    OnAddHost(msg.host);
                    break;
                }
            }
        }

        /// <summary>
        /// Uses the same model filter as handleAddHost, raising OnUpdateHost at most once per
        /// message.
        /// </summary>
        private void handleUpdateHost(DiscoClientMessages.UpdateHost msg)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "handleUpdateHost", TAG_RANELINK_PV, "");

            foreach (int modelNumber in _hostModels)
            {
                if (modelNumber == msg.host.hostModel &&
                    OnUpdateHost != null)
                {
                    OnUpdateHost(msg.host);
                    break;
                }
            }
        }

        /// <summary>
        /// Filters on the removed host's model the same way, then passes only its MAC.
        /// </summary>
        private void handleRemoveHost(DiscoClientMessages.RemoveHost msg)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "handleRemoveHost", TAG_RANELINK_PV, "");

            foreach (int modelNumber in _hostModels)
            {
                if (modelNumber == msg.host.hostModel &&
                    OnRemoveHost != null)
                {
                    OnRemoveHost(msg.host.mac);
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike the other events, this one is invoked asynchronously, so its subscribers do not
        /// run on the reader thread and cannot stall reading.
        /// </summary>
        private void handleManualAddComplete(DiscoClientMessages.ManualAddComplete msg)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "handleManualAddComplete", TAG_RANELINK_PV, "");

            if (OnManualAddComplete != null)
                OnManualAddComplete.BeginInvoke(msg, null, null);
        }

        private void handleLocate(DiscoClientMessages.Locate msg)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "handleLocate", TAG_RANELINK_PV, "MAC: " + msg.mac + ", locateOn = " + msg.locateOn);

            if (OnLocate != null)
                OnLocate(msg.mac, msg.locateOn);
        }

        /// <summary>
        /// Timer callback, run on a thread pool thread every reconnect period until it succeeds. It
        /// repeats the StartListening sequence with the stored host models.
        /// </summary>
        private void reconnect(Object state)
        {
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "reconnect", TAG_RANELINK_PV, "");

            try
            {
                _stream = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                _stream.Connect(_pipeConnectTimeout);
                MessageReader messageReaderDelegate = messageReader;
                messageReaderDelegate.BeginInvoke(null, null);
                // send subscription message
                DiscoClientMessages.DiscoMessage subMsgContainer = new DiscoClientMessages.DiscoMessage();
                subMsgContainer.messageType = DiscoClientMessages.DiscoMessage.MessageType.subscription;
                subMsgContainer.subscriptionMsg = new DiscoClientMessages.Subscription();
                foreach (int model in _hostModels)
                    subMsgContainer.subscriptionMsg.hostModels.Add(model);
                Serializer.SerializeWithLengthPrefix(_stream, subMsgContainer, PrefixStyle.Fixed32);
                // Disposing the timer here ends further attempts once the connection and
                // subscription have gone through.
                _reconnectTimer.Dispose();
                if (OnReconnect != null)
                    OnReconnect();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (_stream != null)
                {
                    _stream.Close();
                    try
                    {
                        // The stream is also disposed here, with any error from that logged, since
                        // a failed connect may leave it half built.
                        _stream.Dispose(); // since we encountered exception, stream may be torn
                    }
                    catch (Exception e)
                    {
                        Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "reconnect", TAG_RANELINK_PV, e.Message + ": " + e.StackTrace);
                    }
                    _stream = null;
                }
            }
        }

        #endregion
    }
}
