// using statements
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using Elsalix.common.messages;

namespace Elsalix.Rooster.Comm
{
    public class MeterChannel : IDisposable
    {
        protected const string COMPONENT = "Elsalix.Rooster.Comm";
        private const string CLASSNAME = "MeterChannel";

        #region Delegates

        /// <summary>
        /// Delegate for event OnMeterDataArrived
        /// </summary>
        /// <param name="meterData"></param>
        public delegate void ProcessMeterDataHandler(MeterData meterData);

        /// <summary>
        /// Delegate for event OnActiveMeterListUpdated
        /// </summary>
        public delegate void ActiveMeterListUpdatedHandler(MeterEnableResponse message);

        /// <summary>
        /// Delegate for Exception event OnException
        /// </summary>
        /// <param name="message"></param>
        public delegate void ExceptionHandler(string message);

        #endregion

        #region Properties
        private static int _bufSize = 512;
        private static int _controlPort = 4992;
        private static int _dataPort = 4995;
        /// <summary>
        /// Sequence number stamped on each MeterEnableSetup. It starts at 0, so the first setup
        /// sent carries 1. Meter data is passed on only when its refId equals the latest value.
        /// </summary>
        private int _refID = 0;
        /// <summary>
        /// Milliseconds that Disconnect and Connect wait for a receiver thread to end before
        /// aborting it.
        /// </summary>
        private static int _threadExitTimeout = 500;
        private TcpClient _c, _client, _dataClient;
        private IPEndPoint _e;
        private NetworkStream _stream, _s, _dataStream;
        private byte[] _buf;
        private Thread _msgReceiveThread, _dataReceiveThread;
        /// <summary>
        /// Input buffer passed with IOControlCode.KeepAliveValues when the control socket is
        /// opened; _outvalue receives the output.
        /// </summary>
        private static byte[] _inValue = new byte[] { 0x01, 0x00, 0x00, 0x00, 0x30, 0x75, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00 };
        private static byte[] _outvalue = new byte[10];

        /// <summary>
        /// False from the moment a new setup is sent until the control thread reads the next
        /// response. While it is false, processData drops all meter data.
        /// </summary>
        private bool _nSync = false;

        private bool _isConnected = false;
        public bool IsConnected
        {
            get { return this._isConnected; }
            internal set { this._isConnected = value; }
        }

        /// <summary>
        /// Static, so one lock is shared by every MeterChannel, and Disconnect calls on different
        /// instances run one at a time.
        /// </summary>
        private static object lockHandle = new object();
        #endregion

        #region Events
        public event ProcessMeterDataHandler OnMeterDataArrived;
        public event ActiveMeterListUpdatedHandler OnActiveMeterListUpdated;
        public event ExceptionHandler OnException;
        #endregion

        #region Public methods
        public MeterChannel()
        {
            _buf = new byte[_bufSize];
        }

        public void Disconnect()
        {
            lock (lockHandle)
            {
                // Makes repeated calls, and calls made without a successful Connect, do nothing.
                if (_isConnected)
                {
                    _isConnected = false;
                    // Closing the stream ends the receiver's blocking read, so the thread can
                    // leave its loop within the timeout. Abort is the fallback, and the receivers
                    // swallow ThreadAbortException.
                    _dataStream.Close();
                    if (!_dataReceiveThread.Join(_threadExitTimeout))
                    {
                        _dataReceiveThread.Abort();
                    }
                    _dataClient.Client.Close();
                    _dataClient.Close();
                    _stream.Close();
                    if (!_msgReceiveThread.Join(_threadExitTimeout))
                    {
                        _msgReceiveThread.Abort();
                    }
                    _client.Client.Close();
                    _client.Close();
                }
            }
        }

        public void Connect(IPAddress address)
        {
            _client = new TcpClient();
            // The control connection is made first and throws straight to the caller on failure,
            // before any thread or data socket exists.
            _client.Connect(new IPEndPoint(address, _controlPort));
            _client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            _client.Client.IOControl(IOControlCode.KeepAliveValues, _inValue, _outvalue);
            _stream = _client.GetStream();
            _isConnected = true;

            _msgReceiveThread = new Thread(MsgReceiver);
            _msgReceiveThread.Start();

            // If the data connection fails, the catch closes the control side, stops its thread
            // and rethrows, leaving IsConnected false.
            _dataClient = new TcpClient();
            try
            {
                IPEndPoint ep = new IPEndPoint(address, _dataPort);
                _dataClient.Connect(ep);
                _dataClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                _dataStream = _dataClient.GetStream();
            }
            catch
            {
                _isConnected = false;
                _dataClient.Close();
                _stream.Close();
                if (!_msgReceiveThread.Join(_threadExitTimeout))
                {
                    _msgReceiveThread.Abort();
                }
                _client.Close();
                throw;
            }

            // Meter data is read only once both connections are up.
            _dataReceiveThread = new Thread(DataReceiver);
            _dataReceiveThread.Start();
        }

        public void UpdateActiveMeterList(MeterEnableSetup message)
        {
            // Silently ignores calls when disconnected or given null.
            if (!_isConnected || message == null)
            {
                return;
            }
            // Clearing _nSync and advancing _refID before sending makes frames for the previous
            // setup get dropped. For example, after the third call _refID is 3, and data tagged 2
            // is ignored.
            _nSync = false;
            _refID++;
            message.refId = _refID;
            // Written with a Base128 length prefix, the same framing the receivers read.
            Serializer.SerializeWithLengthPrefix<MeterEnableSetup>(_stream, message, PrefixStyle.Base128);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Runs on its own thread, reading length-prefixed responses from the control stream until
        /// an error, a device-reported exception or an abort ends it. Each response without
        /// exceptionMsg goes to OnActiveMeterListUpdated and then sets _nSync, even when nobody
        /// subscribes.
        /// </summary>
        private void MsgReceiver()
        {
            try
            {
                while (true)
                {
                    MeterEnableResponse responseBackFromDevice = Serializer.DeserializeWithLengthPrefix<MeterEnableResponse>(_stream, PrefixStyle.Base128);
                    if (responseBackFromDevice.exceptionMsg != null)
                    {
                        throw new Exception("MeterChannel:MsgReceiver - Meter Control Message Exception: " + responseBackFromDevice.exceptionMsg.exceptionMsg);
                    }
                    else if (OnActiveMeterListUpdated != null)
                    {
                        OnActiveMeterListUpdated(responseBackFromDevice);
                    }
                    _nSync = true;
                }
            }
            catch (ThreadAbortException)
            {
                ;
            }
            catch (Exception e)
            {
                if (OnException != null)
                {
                    // Raised through BeginInvoke, so handlers run asynchronously while this thread
                    // exits. No further responses are read after any error.
                    OnException.BeginInvoke(e.Message, null, null);
                }
            }
        }

        /// <summary>
        /// Thread loop that hands each length-prefixed MeterData frame to processData. A null read
        /// is taken as the peer closing the connection and, like any other error, ends the thread
        /// via OnException.
        /// </summary>
        private void DataReceiver()
        {
            try
            {
                while (true)
                {
                    MeterData md = Serializer.DeserializeWithLengthPrefix<MeterData>(_dataStream, PrefixStyle.Base128);
                    if (md == null)
                    {
                        throw new System.IO.EndOfStreamException("MeterChannel:DataReceiver - Connection closed");
                    }
                    processData(md);
                }
            }
            catch (ThreadAbortException)
            {
                ;
            }
            catch (Exception e)
            {
                if (OnException != null)
                {
                    OnException.BeginInvoke(e.Message, null, null);
                }
            }
        }

        private void processData(MeterData md)
        {
            // Delivers a frame only when the device has answered the latest setup, the frame
            // carries that setup's refId, its meterData list is non-empty and someone subscribes.
            if (_nSync && md.refId == _refID && md.meterData.Count > 0 && OnMeterDataArrived != null)
            {
                OnMeterDataArrived(md);
            }
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Disconnect();
        }
        #endregion
    }
}
