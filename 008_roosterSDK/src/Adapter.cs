/*
 * Maintains one TCP connection that carries length-prefixed protobuf Envelope messages in both
 * directions. Callers can send one-way messages or block for a matching reply, and unrequested ops
 * messages are passed to event subscribers. After connect opens the socket, a receiver thread
 * reads each envelope and hands it to QueueMessage. QueueMessage either completes a pending
 * SendSynchMsg through the shared _waitObject and _ewh, or puts the envelope on _messageQueue.
 * QueueProcessor drains that queue on its own thread, woken by new arrivals and by a 100 ms timer,
 * and raises OnOpsMessage. Dispose stops both threads, closing the stream to unblock the receiver.
 */
using Elsalix.common.messages;
using Elsalix.common.messages.exception;
using Elsalix.common.messages.hostcontrol;
using Elsalix.common.messages.ops;
using Elsalix.VelveTia.Utilities;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ThreadState = System.Threading.ThreadState;

namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// Derived classes call connect first and then subscribe; until connect runs, _stream is null
    /// and nothing can be sent or received. Only one synchronous request can be pending per
    /// adapter, because reply matching uses the single _waitObject slot guarded by _sendMutex.
    /// </summary>
    public abstract class Adapter : IDisposable
    {
        //enables TCP keep-alive on the connection (30s idle time, 1ms retry interval)
        private byte[] _inValue = { 0x01, 0x00, 0x00, 0x00, 0x30, 0x75, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00 };
        /// <summary>
        /// Output buffer passed to IOControl together with _inValue when keep-alive is configured;
        /// nothing in this class reads it afterwards.
        /// </summary>
        private byte[] _outvalue = new byte[10];

        /// <summary>
        /// COMPONENT and CLASSNAME fill the component and class fields of every log entry,
        /// ElsalixException and synthetic timeout envelope built here.
        /// </summary>
        private const string COMPONENT = "Elsalix.Rooster.Comm";
        private const string CLASSNAME = "Adapter";

        /// <summary>
        /// Static, so every Adapter in the process draws from one counter. It starts at 0, so the
        /// first id handed out is 1.
        /// </summary>
        private static UInt32 _refId = 0;
        /// <summary>
        /// Due time in milliseconds of the one-shot timer each synchronous request starts: 10000
        /// ms, so a caller waits about 10 s before getting the synthetic timeout envelope.
        /// </summary>
        private const int _synchRequestTimeout = 10000;

        /// <summary>
        /// Period in milliseconds of _queueTimer. The queue thread is woken at least every 100 ms
        /// even when no new message arrives.
        /// </summary>
        private const int _queueTimeout = 100;
        /// <summary>
        /// Dispose waits up to this many milliseconds for each thread before aborting it, so
        /// Dispose can block for roughly 1 s in total.
        /// </summary>
        private const int _threadExitTimeout = 500;


        /// <summary>
        /// Created by connect; its socket gets the keep-alive options and its stream becomes
        /// _stream.
        /// </summary>
        private TcpClient _client;
        /// <summary>
        /// Shared by both directions: SendSynchMsg and SendMessage write to it, MsgReceiver reads
        /// from it, and Dispose closes it to end the reader.
        /// </summary>
        private NetworkStream _stream;
        /// <summary>
        /// Runs MsgReceiver for the life of the connection.
        /// </summary>
        private Thread _msgReceiveThread;
        /// <summary>
        /// One-shot timer per synchronous request. It is created in SendSynchMsg and disposed by
        /// whichever comes first: the reply, the timeout, or a failed write.
        /// </summary>
        private Timer _synchTimer;
        /// <summary>
        /// Periodic timer that calls QueueTimeout every _queueTimeout ms; started at the end of
        /// connect and disposed in Dispose.
        /// </summary>
        private Timer _queueTimer;
        
        private static object _queueLock = new object();

        //terminates the MessageReceiver _thread
        private volatile bool _msgReceiverActive = true;
        /// <summary>
        /// Signalled once a reply or timeout envelope has been stored in _waitObject.Received.
        /// Because it is an AutoResetEvent, one Set releases exactly one WaitOne in SendSynchMsg.
        /// Dispose also sets it to release a blocked caller.
        /// </summary>
        private EventWaitHandle _ewh = new AutoResetEvent(false);
        /// <summary>
        /// The single correlation slot shared by the caller thread, the receiver thread and the
        /// timeout timer thread.
        /// </summary>
        private WaitObject _waitObject = new WaitObject();
        /// <summary>
        /// Serializes synchronous requests. A Mutex is owned by a thread, so ReleaseMutex must run
        /// on the thread that called WaitOne, which is why every release happens inside
        /// SendSynchMsg itself.
        /// </summary>
        private Mutex _sendMutex = new Mutex();

        //Events for Exception handling
        public delegate void OpsMessageHandler(OpsMessage message);
        /// <summary>
        /// Raised on the queue thread, once for each ops message inside every dequeued ops
        /// envelope, in arrival order.
        /// </summary>
        public event OpsMessageHandler OnOpsMessage;
        public delegate void ExceptionMessageHandler(ExceptionMessage message);
        /// <summary>
        /// Raised synchronously on the receiver thread from QueueMessage, so a slow handler delays
        /// reading the next envelope.
        /// </summary>
        public event ExceptionMessageHandler OnExceptionMessage;
        public delegate void ErrorHandler(ElsalixException exception);
        /// <summary>
        /// Invoked through BeginInvoke, so handlers run asynchronously on the thread pool rather
        /// than on the receiver or queue thread.
        /// </summary>
        public event ErrorHandler OnError;

        //thread & data structure for queueing incoming messages
        private ConcurrentQueue<Envelope> _messageQueue = new ConcurrentQueue<Envelope>();
        /// <summary>
        /// Wakes QueueProcessor. It is set by enqueueMessage, by QueueTimeout every 100 ms and by
        /// Dispose.
        /// </summary>
        private EventWaitHandle _queueSignal = new AutoResetEvent(false);
        /// <summary>
        /// Cleared by Dispose. QueueProcessor only checks it after a wake, which is why Dispose
        /// sets _queueSignal right after clearing it.
        /// </summary>
        private volatile bool _queueActive = true;
        private Thread _queueThread;

        //correlates a synchronous request with its reply
        private class WaitObject
        {
            /// <summary>
            /// The pending request, or null when none is pending. QueueMessage only tries to match
            /// replies while this is non-null.
            /// </summary>
            public Envelope Sent;
            /// <summary>
            /// The reply, or the synthetic timeout envelope, that SendSynchMsg returns after _ewh
            /// is set.
            /// </summary>
            public Envelope Received;
            /// <summary>
            /// When true, a matched ops reply goes only to the synchronous caller and is not also
            /// queued for OnOpsMessage.
            /// </summary>
            public bool CallerWillProcessReturn;
        }

        /// <summary>
        /// Shutdown runs in a fixed order. It stops the queue loop and wakes it, stops the periodic
        /// timer, and closes the stream so the receiver's blocking read fails. It then waits up to
        /// 500 ms for each thread before aborting it, and finally releases any caller still blocked
        /// in SendSynchMsg.
        /// </summary>
        public void Dispose()
        {
            _queueActive = false;
            // Without this Set the queue thread could stay blocked in WaitOne and never see
            // _queueActive become false.
            _queueSignal.Set();

            if (_queueTimer != null)
            {
                // Stops the 100 ms wake-ups before the threads are joined.
                _queueTimer.Dispose();
            }

            //tell the other _thread to shutdown
            _msgReceiverActive = false;

            //forces the receive _thread to exit (the stream doesn't timeout on read & ionread handles timing out on the read so
            //we have to properly close and release
            if (_stream != null)
            {
                // The read in MsgReceiver has no timeout of its own, so closing the stream is what
                // makes it throw. The receiver then logs, raises OnError and leaves its loop.
                _stream.Close();
            }

            //forces the message queue processor to exit. It will never unblock otherwise.
            if (_queueThread != null && !_queueThread.Join(_threadExitTimeout))
            {
                // Reached only if the queue thread has not finished within 500 ms, for example
                // while a handler is still running.
                _queueThread.Abort();
            }

            //abort the thread so it will exit
            if (_msgReceiveThread != null && !_msgReceiveThread.Join(_threadExitTimeout))
            {
                // Reached only if the receiver has not left its loop within 500 ms of the stream
                // being closed.
                _msgReceiveThread.Abort();
            }

            //clear the waithandle
            _ewh.Set();
        }

        /// <summary>
        /// Only builds the envelope and does not send it. Each call takes a new ref id; the caller
        /// can pass the result to SendSynchMsg, where QueueMessage matches the reply by comparing
        /// that id with the refIds of the incoming ops messages.
        /// </summary>
        public Envelope CreateSyncUpdateMsg(string sql)
        {
            SyncUpdate syncUpdate = new SyncUpdate();
            syncUpdate.sql = sql;

            OpsMessage opsMessage = new OpsMessage();
            opsMessage.messageType = OpsMessage.MessageType.syncUpdate;
            opsMessage.refId = GetNextRefId();
            opsMessage.syncUpdates.Add(syncUpdate);

            Envelope envelope = new Envelope();
            envelope.messageType = Envelope.MessageType.ops;
            envelope.command = Envelope.Command.SENDOPSMESSAGE;
            envelope.opsMessages.Add(opsMessage);
            envelope.command = Envelope.Command.SENDOPSMESSAGE;

            return envelope;
        }

        /// <summary>
        /// Sends one request and blocks until it is answered. The result is the reply envelope, or
        /// after 10 s an exception-type envelope built by SynchMsgTimeout, so callers should check
        /// messageType as subscribe does. If the write throws, the exception propagates after the
        /// pending state is undone.
        /// </summary>
        public virtual Envelope SendSynchMsg(Envelope message, bool callerWillProcessReturn = false)
        {
            //block anyone else from starting a synchronous message because we can only have one outstanding at a time.
            _sendMutex.WaitOne();

            //save the message against which we'll correlate the a synchronous reply
            _waitObject.Sent = message;

            // Decides whether a matched ops reply is also queued for OnOpsMessage; see
            // QueueMessage.
            _waitObject.CallerWillProcessReturn = callerWillProcessReturn;

            //create a timeout timer for the synch message
            _synchTimer = new Timer(new TimerCallback(SynchMsgTimeout), null, _synchRequestTimeout, Timeout.Infinite);

            //Send the message to Ops
            try
            {
                // Fixed32 writes a 4-byte length before the protobuf body, the same framing
                // MsgReceiver reads with.
                Serializer.SerializeWithLengthPrefix(_stream, message, PrefixStyle.Fixed32);
            }
            catch
            {
                // On a failed write the timer, the pending slot and the mutex are all reset before
                // rethrowing; otherwise later requests would block forever on the mutex.
                _synchTimer.Dispose();
                _waitObject.Sent = null;
                _sendMutex.ReleaseMutex();
                throw;
            }

            //wait forever for the reply because the system is totally useless without a reply
            _ewh.WaitOne(); //forever 
            // The timer may already have been disposed by the reply or timeout path; Timer.Dispose
            // tolerates repeated calls.
            _synchTimer.Dispose();

            //read and release the reply
            Envelope returnEnv = _waitObject.Received;
            // Clears the slot so the next request cannot return a stale reply.
            _waitObject.Received = null;

            //free up the send mutex so someone else can start a synch message
            _sendMutex.ReleaseMutex();

            return returnEnv;
        }

        /// <summary>
        /// One-way send with the same framing. It has no correlation and no timeout, and any answer
        /// arrives later as an ordinary queued event.
        /// </summary>
        public virtual void SendMessage(Envelope message)
        {
            //Send the message to Ops
            Serializer.SerializeWithLengthPrefix(_stream, message, PrefixStyle.Fixed32);
        }

        /// <summary>
        /// Pre-increments, so ids run 1, 2, 3 and so on. In the default unchecked context a UInt32
        /// wraps from 4294967295 back to 0.
        /// </summary>
        public uint GetNextRefId()
        {
            _refId++;
            return _refId;
        }

        /// <summary>
        /// Logs the disconnect, then performs the full Dispose shutdown.
        /// </summary>
        public void Disconnect()
        {
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, "Disconnect", "comm", "Disconnect from Ops");
            Dispose();
        }

        #region Connect

        /// <summary>
        /// Connects synchronously and throws if the connection fails, before any thread is started.
        /// The queue thread starts before the receiver so a consumer exists before the first
        /// envelope can be queued. The periodic timer starts last.
        /// </summary>
        protected void connect(IPAddress address, int port)
        {
            _client = new TcpClient();

            _client.Connect(address, port);
            // Turns on socket keep-alive. The IOControl call on the next line passes the
            // keep-alive timing parameters held in _inValue.
            _client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            _client.Client.IOControl(IOControlCode.KeepAliveValues, _inValue, _outvalue);
            // Every later read and write goes through this one stream.
            _stream = _client.GetStream();

            _queueThread = new Thread(QueueProcessor);
            _queueThread.Start();

            _msgReceiveThread = new Thread(MsgReceiver);
            _msgReceiveThread.Start();

            //multiple communication shortcomings stem from Rooster heavily utilizing asynchronous communication.  This
            //thread allows timeouts of calls to Ops, timeouts of synchronous messages and handles runaway traffic 
            //while Ops or Rooster are performing heavy load operations (such as group calls during comm errors).
            _queueTimer = new Timer(new TimerCallback(QueueTimeout), null, 0, Adapter._queueTimeout);
        }

        /// <summary>
        /// Registers for incoming messages by sending a synchronous hostControl subscribe request.
        /// It holds four otherDevice subscription sets, for envelope message type numbers 1, 7, 5
        /// and 0. QueueMessage matches the reply in its hostControl branch, which compares only the
        /// hostControl message type.
        /// </summary>
        protected void subscribe()
        {
            //register
            const string LOCALCLASSNAME = "subscribe";
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, LOCALCLASSNAME, "comm", "Subscribing to messages");

            var env = new Envelope();
            env.command = Envelope.Command.SENDOPSMESSAGE;
            env.messageType = Envelope.MessageType.hostControl;
            env.hostControlMessage = new HostControlMessage();
            env.hostControlMessage.messageType = HostControlMessage.MessageType.subscribe;
            env.hostControlMessage.subscriptions = new Subscriptions();
            var ss1 = new SubscriptionSet();
            ss1.subscriptionType = SubscriptionSet.SubscriptionType.otherDevice;
            ss1.envelopeMessageType = 1;
            var ss2 = new SubscriptionSet();
            ss2.subscriptionType = SubscriptionSet.SubscriptionType.otherDevice;
            ss2.envelopeMessageType = 7;
            var ss3 = new SubscriptionSet();
            ss3.subscriptionType = SubscriptionSet.SubscriptionType.otherDevice;
            ss3.envelopeMessageType = 5;
            var ss4 = new SubscriptionSet();
            ss4.subscriptionType = SubscriptionSet.SubscriptionType.otherDevice;
            ss4.envelopeMessageType = 0;
            env.hostControlMessage.subscriptions.subscriptionSet.Add(ss1);
            env.hostControlMessage.subscriptions.subscriptionSet.Add(ss2);
            env.hostControlMessage.subscriptions.subscriptionSet.Add(ss3);
            env.hostControlMessage.subscriptions.subscriptionSet.Add(ss4);
            // Blocks for up to about 10 s; a timeout comes back as an exception-type envelope
            // rather than a thrown error.
            Envelope returnEnv = SendSynchMsg(env);

            // Covers both an error sent back by the remote end and the local timeout envelope. In
            // the timeout case the thrown message is "Synchronous Message Timed Out."
            if (returnEnv.messageType == Envelope.MessageType.exception)
            {
                throw new ElsalixException(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, LOCALCLASSNAME, returnEnv.exceptionMessage.exception.message);
            }
        }

        #endregion

        #region Receive Handler Methods

        /// <summary>
        /// Receive loop running on its own thread. It ends only through an exception: an abort, a
        /// read or parse failure, or the stream being closed in Dispose. Each envelope is routed by
        /// QueueMessage on this same thread, so the next read waits until routing finishes.
        /// </summary>
        private void MsgReceiver()
        {
            while (true)
            {
                Envelope msg;

                try
                {
                    //blocks here waiting for a message or a forced close of the connection
                    msg = Serializer.DeserializeWithLengthPrefix<Envelope>(_stream, PrefixStyle.Fixed32);
                    if (msg == null)
                    {
                        throw new System.IO.EndOfStreamException("Connection closed");
                    }
                }
                catch (ThreadAbortException)
                {
                    Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, "MsgReceiver", "comm", "Thread Aborted");
                    break;
                }
                catch (System.Exception exception)
                {
                    Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, "MsgReceiver", "comm", "Thread Exception: " + exception.Message);
                    var re = new ElsalixException(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, "MsgReceiver", exception);
                    //throw an error event
                    if (OnError != null)
                    {
                        OnError.BeginInvoke(re, null, null);
                    }
                    break;
                }

                //call another thread to handle the task because dispatching is scheduled by the system and out of 
                //our control.  It's not safe to delay here because the operating system's waithandle mutex has no guarantees
                //of fifo queueing (e.g. it can choose any waithandle in the queue to execute).
                try
                {
                    // A failure while routing one envelope is reported, but the loop continues
                    // with the next read.
                    QueueMessage(msg);
                }
                catch (System.Exception exception)
                {
                    Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, "MsgReceiver", "comm", "Exception in QueueMessage: " + exception.Message + "\n" + exception.StackTrace);
                    var re = new ElsalixException(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, "MsgReceiver", exception);
                    //throw an error event
                    if (OnError != null)
                    {
                        OnError.BeginInvoke(re, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a tab-indented, multi-line text description of an envelope, starting with
        /// "&lt;messageType&gt; Message:\n". Host control messages show commLED only for
        /// routerLEDControl, and ops messages list fields per sub-type. Exception fields are
        /// appended without newlines. keepAlive and unlisted types produce only the header line.
        /// </summary>
        private string getMessageString(Envelope env)
        {
            string output = env.messageType.ToString() + " Message:\n";

            switch (env.messageType)
            {
                //Host Control Messages
                case Envelope.MessageType.hostControl:
                    var hcm = env.hostControlMessage;
                    // Nested lines are indented with one extra tab per level: type lines with one
                    // tab, item fields with three, parameter fields with four.
                    output += "\t" + hcm.messageType.ToString() + " message\n";

                    switch (hcm.messageType)
                    {
                        case  HostControlMessage.MessageType.routerLEDControl:
                            // Optional protobuf fields are printed only when their Specified flag
                            // is set, so unset values never appear as defaults.
                            if (hcm.commLEDSpecified) 
                            {
                                output += "\t\t\tcommLED:\t" + hcm.commLED.ToString() + "\n";
                            }
                            break;
                    }
                    break;

                //Ops Messages
                case Envelope.MessageType.ops:
                    foreach (var opsmsg in env.opsMessages)
                    {
                        output += "\t" + opsmsg.messageType.ToString() + " message\n";

                        switch (opsmsg.messageType)
                        {
                            case OpsMessage.MessageType.blockControl:
                                foreach (var block in opsmsg.blocks)
                                {
                                    output += "\t\t\taction:\t" + block.action.ToString() + "\n";
                                    output += "\t\t\tblockId:\t" + block.blockId.ToString() + "\n";
                                    if (block.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + block.sql.ToString() + "\n";
                                    }
                                    foreach (var parameter in block.parameters)
                                    {
                                        output += "\t\t\t\tparameterId:\t" + parameter.parameterId.ToString() + "\n";
                                        if (parameter.sqlSpecified)
                                        {
                                            output += "\t\t\t\tsql:\t" + parameter.sql.ToString() + "\n";
                                        }
                                        if (parameter.valueSpecified)
                                        {
                                            output += "\t\t\t\tsql:\t" + parameter.value.ToString() + "\n";
                                        }
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.deviceControl:
                                foreach (var device in opsmsg.devices)
                                {
                                    output += "\t\t\taction:\t" + device.action.ToString() + "\n";
                                    output += "\t\t\tdeviceId:\t" + device.deviceId.ToString() + "\n";
                                    if (device.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + device.sql.ToString() + "\n";
                                    }
                                    foreach (var port in device.ports)
                                    {
                                        output += "\t\t\tportId:\t" + port.portId.ToString() + "\n";
                                        output += "\t\t\tport.statusFlags:\t" + port.statusFlags.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.LinkControl:
                                foreach (var link in opsmsg.links)
                                {
                                    output += "\t\t\taction:\t" + link.action.ToString() + "\n";
                                    output += "\t\t\tlinkId:\t" + link.linkId.ToString() + "\n";
                                    if (link.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + link.sql.ToString() + "\n";
                                    }
                                    if (link.valueSpecified)
                                    {
                                        output += "\t\t\tvalue:\t" + link.value.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.peripheral:
                                foreach (var peripheral in opsmsg.peripherals)
                                {
                                    output += "\t\t\taction:\t" + peripheral.action.ToString() + "\n";
                                    output += "\t\t\tperipheralId:\t" + peripheral.peripheralId.ToString() + "\n";
                                    // The address is printed as periphId.network.node, for example
                                    // 3.1.12 for periphId 3, network 1 and node 12.
                                    if (peripheral.address != null)
                                    {
                                        output += "\t\taddress:\t" +
                                                    peripheral.address.periphId.ToString() + "." +
                                                    peripheral.address.network.ToString() + "." +
                                                    peripheral.address.node.ToString() + "\n";
                                    }
                                    if (peripheral.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + peripheral.sql.ToString() + "\n";
                                    }
                                    foreach (var parameter in peripheral.parameters)
                                    {
                                        if (parameter.peripheralParameterIdSpecified)
                                        {
                                            output += "\t\t\t\tperipheralParameterId:\t" + parameter.peripheralParameterId.ToString() + "\n";
                                        }
                                        if (parameter.sqlSpecified)
                                        {
                                            output += "\t\t\t\tsql:\t" + parameter.sql.ToString() + "\n";
                                        }

                                        if (parameter.parameter != null)
                                        {
                                            output += "\t\t\t\tindex:\t" + parameter.parameter.index.ToString() + "\n";
                                            if (parameter.parameter.typeSpecified)
                                            {
                                                output += "\t\t\t\ttype:\t" + parameter.parameter.type.ToString() + "\n";
                                            }
                                            if (parameter.parameter.booleanValueSpecified)
                                            {
                                                output += "\t\t\t\tbooleanValue:\t" + parameter.parameter.booleanValue.ToString() + "\n";
                                            }
                                            if (parameter.parameter.floatValueSpecified)
                                            {
                                                output += "\t\t\t\tfloatValue:\t" + parameter.parameter.floatValue.ToString() + "\n";
                                            }
                                            if (parameter.parameter.integerValueSpecified)
                                            {
                                                output += "\t\t\t\tintegerValue:\t" + parameter.parameter.integerValue.ToString() + "\n";
                                            }
                                            if (parameter.parameter.stringValueSpecified)
                                            {
                                                output += "\t\t\t\tstringValue:\t" + parameter.parameter.stringValue.ToString() + "\n";
                                            }
                                        }
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.preset:
                                foreach (var preset in opsmsg.presets)
                                {
                                    output += "\t\t\taction:\t" + preset.action.ToString() + "\n";
                                    output += "\t\t\tpresetId:\t" + preset.presetId.ToString() + "\n";
                                    if (preset.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + preset.sql.ToString() + "\n";
                                    }
                                    if (preset.valueSpecified)
                                    {
                                        output += "\t\t\tvalue:\t" + preset.value.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.presetGroup:
                                foreach (var presetGroup in opsmsg.presetGroups)
                                {
                                    output += "\t\t\taction:\t" + presetGroup.action.ToString() + "\n";
                                    output += "\t\t\tpresetGroupId:\t" + presetGroup.presetGroupId.ToString() + "\n";
                                    if (presetGroup.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + presetGroup.sql.ToString() + "\n";
                                    }
                                    if (presetGroup.valueSpecified)
                                    {
                                        output += "\t\t\tvalue:\t" + presetGroup.value.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.routeTableUpdate:
                                // routeTableUpdate is a single object rather than a list, so
                                // exactly one sql line is printed for it.
                                output += "\t\t\tsql:\t" + opsmsg.routeTableUpdate.sql + "\n";
                                break;

                            case OpsMessage.MessageType.pagingSystemControl:
                                foreach (var page in opsmsg.paging)
                                {
                                    output += "\t\t\taction:\t" + page.action.ToString() + "\n";
                                    if (page.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + page.sql.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.syncUpdate:
                                foreach (var update in opsmsg.syncUpdates)
                                {
                                    output += "\t\t\tsql:\t" + update.sql + "\n";
                                }
                                break;
                        }
                    }
                    break;

                //Exceptions
                case Envelope.MessageType.exception:
                    var em = env.exceptionMessage;
                    // No newline follows here or after the fields below, so the type and any
                    // errorId, message and severity end up on one line separated by tabs.
                    output += "\t" + em.messageType.ToString() + " message";
                    if (em.exception.errorIdSpecified)
                    {
                        output += "\t\terrorId:\t" + em.exception.errorId.ToString();
                    }
                    if (em.exception.messageSpecified)
                    {
                        output += "\t\tmessage:\t" + em.exception.message.ToString();
                    }
                    if (em.exception.severitySpecified)
                    {
                        output += "\t\tseverity:\t" + em.exception.severity.ToString();
                    }
                    break;

                //Keepalive
                case Envelope.MessageType.keepAlive:
                    break;
            }

            return output;
        }

        /// <summary>
        /// Builds the text that QueueMessage puts into the ExceptionMessage it raises for an
        /// envelope carrying an envelopeException. The first line is "Runtime Error: " followed by
        /// that exception value, then the message type. Ops sub-messages are listed as in
        /// getMessageString, but with fewer fields: deviceControl omits ports, presetGroup omits
        /// its value, and paging has no case.
        /// </summary>
        private string buildErrorMessage(Envelope env)
        {
            string output = "Runtime Error: ";

            // ToString on the envelopeException value gives its name, so the first line reads like
            // "Runtime Error: <name>".
            output += env.envelopeException.ToString() + "\n";
            output += "\t" + env.messageType.ToString() + " message\n";
            switch (env.messageType)
            {
                // Host control envelopes contribute only the type line.
                case Envelope.MessageType.hostControl:
                    break;
                case Envelope.MessageType.ops:
                    foreach (var opsmsg in env.opsMessages)
                    {
                        // Ops sub-message type lines get two tabs here, one more than in
                        // getMessageString, because the first line is the error.
                        output += "\t\t" + opsmsg.messageType.ToString() + " message\n";

                        switch (opsmsg.messageType)
                        {
                            case OpsMessage.MessageType.blockControl:
                                foreach (var block in opsmsg.blocks)
                                {
                                    output += "\t\t\taction:\t" + block.action.ToString() + "\n";
                                    output += "\t\t\tblockId:\t" + block.blockId.ToString() + "\n";
                                    if (block.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + block.sql.ToString() + "\n";
                                    }
                                    foreach (var parameter in block.parameters)
                                    {
                                        output += "\t\t\t\tparameterId:\t" + parameter.parameterId.ToString() + "\n";
                                        if (parameter.sqlSpecified)
                                        {
                                            output += "\t\t\t\tsql:\t" + parameter.sql.ToString() + "\n";
                                        }
                                        if (parameter.valueSpecified)
                                        {
                                            output += "\t\t\t\tsql:\t" + parameter.value.ToString() + "\n";
                                        }
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.deviceControl:
                                foreach (var device in opsmsg.devices)
                                {
                                    output += "\t\t\taction:\t" + device.action.ToString() + "\n";
                                    output += "\t\t\tdeviceId:\t" + device.deviceId.ToString() + "\n";
                                    if (device.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + device.sql.ToString() + "\n";
                                    }

                                }
                                break;

                            case OpsMessage.MessageType.LinkControl:
                                foreach (var link in opsmsg.links)
                                {
                                    output += "\t\t\taction:\t" + link.action.ToString() + "\n";
                                    output += "\t\t\tlinkId:\t" + link.linkId.ToString() + "\n";
                                    if (link.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + link.sql.ToString() + "\n";
                                    }
                                    if (link.valueSpecified)
                                    {
                                        output += "\t\t\tvalue:\t" + link.value.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.peripheral:
                                foreach (var peripheral in opsmsg.peripherals)
                                {
                                    // These values are concatenated without ToString; string
                                    // concatenation converts them the same way.
                                    output += "\t\t\taction:\t" + peripheral.action + "\n";
                                    output += "\t\t\tperipheralId:\t" + peripheral.peripheralId + "\n";
                                    if (peripheral.address != null)
                                    {
                                        output += "\t\taddress:\t" +
                                                    peripheral.address.periphId + "." +
                                                    peripheral.address.network + "." +
                                                    peripheral.address.node + "\n";
                                    }
                                    if (peripheral.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + peripheral.sql.ToString() + "\n";
                                    }
                                    foreach (var parameter in peripheral.parameters)
                                    {
                                        if (parameter.peripheralParameterIdSpecified)
                                        {
                                            output += "\t\t\t\tperipheralParameterId:\t" + parameter.peripheralParameterId + "\n";
                                        }
                                        if (parameter.sqlSpecified)
                                        {
                                            output += "\t\t\t\tsql:\t" + parameter.sql.ToString() + "\n";
                                        }
                                        if (parameter.parameter != null)
                                        {
                                            output += "\t\t\t\tindex:\t" + parameter.parameter.index.ToString() + "\n";
                                            if (parameter.parameter.typeSpecified)
                                            {
                                                output += "\t\t\t\ttype:\t" + parameter.parameter.type.ToString() + "\n";
                                            }
                                            if (parameter.parameter.booleanValueSpecified)
                                            {
                                                output += "\t\t\t\tbooleanValue:\t" + parameter.parameter.booleanValue.ToString() + "\n";
                                            }
                                            if (parameter.parameter.floatValueSpecified)
                                            {
                                                output += "\t\t\t\tfloatValue:\t" + parameter.parameter.floatValue.ToString() + "\n";
                                            }
                                            if (parameter.parameter.integerValueSpecified)
                                            {
                                                output += "\t\t\t\tintegerValue:\t" + parameter.parameter.integerValue.ToString() + "\n";
                                            }
                                            if (parameter.parameter.stringValueSpecified)
                                            {
                                                output += "\t\t\t\tstringValue:\t" + parameter.parameter.stringValue.ToString() + "\n";
                                            }
                                        }
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.preset:
                                foreach (var preset in opsmsg.presets)
                                {
                                    output += "\t\t\taction:\t" + preset.action.ToString() + "\n";
                                    output += "\t\t\tpresetId:\t" + preset.presetId.ToString() + "\n";
                                    if (preset.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + preset.sql.ToString() + "\n";
                                    }
                                    if (preset.valueSpecified)
                                    {
                                        output += "\t\t\tvalue:\t" + preset.value.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.presetGroup:
                                foreach (var presetGroup in opsmsg.presetGroups)
                                {
                                    output += "\t\t\taction:\t" + presetGroup.action.ToString() + "\n";
                                    // The presetGroupId value is printed under the label presetId.
                                    output += "\t\t\tpresetId:\t" + presetGroup.presetGroupId.ToString() + "\n";
                                    if (presetGroup.sqlSpecified)
                                    {
                                        output += "\t\t\tsql:\t" + presetGroup.sql.ToString() + "\n";
                                    }
                                }
                                break;

                            case OpsMessage.MessageType.routeTableUpdate:
                                output += "\t\t\tsql:\t" + opsmsg.routeTableUpdate.sql + "\n";
                                break;

                            case OpsMessage.MessageType.syncUpdate:
                                foreach (var update in opsmsg.syncUpdates)
                                {
                                    output += "\t\t\tsql:\t" + update.sql + "\n";
                                }
                                break;
                        }
                    }
                    break;
                // Any other envelope type contributes only the header lines.
                default:
                    break;
            }

            return output;
        }

        #endregion

        #region Queue Methods

        /// <summary>
        /// Routes each received envelope on the receiver thread. An envelope-level exception is
        /// first reported through OnExceptionMessage. Then the envelope is checked against the
        /// pending synchronous request, if there is one. Anything not consumed as a reply, and not
        /// carrying an envelope exception, is queued for OnOpsMessage.
        /// </summary>
        private void QueueMessage(Envelope msg)
        {
            //if the message has an embedded envelope exception, alert the user.
            //Ignore Group Destination Full (opsMessage.MessageType.complete)
            if (msg.envelopeExceptionSpecified)
            {
                // Ops envelopes whose first ops message is of type complete are not reported. This
                // indexes opsMessages[0], so such an envelope must carry at least one ops message.
                if (msg.messageType != Envelope.MessageType.ops || msg.opsMessages[0].messageType != OpsMessage.MessageType.complete)
                {
                    if (OnExceptionMessage != null)
                    {
                        var exceptionMessage = new ExceptionMessage();
                        exceptionMessage.exception = new common.messages.exception.Exception();
                        exceptionMessage.exception.message = buildErrorMessage(msg);
                        // Runs synchronously here, before any reply matching below.
                        OnExceptionMessage(exceptionMessage);
                    }
                }
            }

            //Check for Synchronous Responses
            if (msg.messageType == Envelope.MessageType.ops)
            {
                //if the _waitObject.Sent message isn't null then a synchronous request is outstanding
                bool gotSyncMessage = true;
                // ops replies are matched only against ops requests. A pending hostControl,
                // peripheral or discovery request leaves this loop out, and the ops envelope is
                // queued as an event.
                if (_waitObject.Sent != null && _waitObject.Sent.messageType == Envelope.MessageType.ops)
                {
                    foreach (var opsMsg in msg.opsMessages)
                    {
                        // It is enough for any contained ops message to carry the refId of the
                        // first sent ops message. For example, with refId 42 sent, a reply holding
                        // refIds 0 and 42 matches on the second.
                        if (opsMsg.refId == _waitObject.Sent.opsMessages[0].refId)
                        {
                            ProcessSyncMessage(msg);
                            //caller is expecting a synchronous response
                            gotSyncMessage = !_waitObject.CallerWillProcessReturn;
                            break;
                        }
                    }
                }

                // Ops envelopes with an envelope exception are never queued, although one may
                // still have completed a synchronous request above.
                if (msg.envelopeExceptionSpecified)
                {
                    //we've already handled the exception, nothing to do here.
                }
                else if (gotSyncMessage)
                {
                    enqueueMessage(msg);
                }
            }
            else if (_waitObject.Sent != null && msg.messageType == Envelope.MessageType.discovery && msg.discoveryMessage.refId > 0)
            {
                ProcessSyncMessage(msg);
            }
            else if (_waitObject.Sent != null && msg.messageType == Envelope.MessageType.hostControl && _waitObject.Sent.messageType == Envelope.MessageType.hostControl && _waitObject.Sent.hostControlMessage.messageType == msg.hostControlMessage.messageType)
            {
                ProcessSyncMessage(msg);
            }
            else if (_waitObject.Sent != null && msg.messageType == Envelope.MessageType.peripheral && _waitObject.Sent.messageType == Envelope.MessageType.peripheral && _waitObject.Sent.peripheralMessages[0].messageType == msg.peripheralMessages[0].messageType)
            {
                ProcessSyncMessage(msg);
            }
            else if (_waitObject.Sent != null && _waitObject.Sent.messageType == Envelope.MessageType.discovery && msg.exceptionMessage != null && msg.exceptionMessage.address != null && _waitObject.Sent.discoveryMessage.refId == msg.exceptionMessage.address.refid)
            {
                ProcessSyncMessage(msg);
            }
            else if (!msg.envelopeExceptionSpecified)
            {
                //if we aren't issuing a synchronous command, queue up the message, Ops has sent us an event.
                enqueueMessage(msg);
            }
        }

        /// <summary>
        /// Messages are enqueued before signalling, so the woken thread finds them. Several Sets
        /// before a wake collapse into one, which is fine because QueueProcessor drains the whole
        /// queue each time it wakes.
        /// </summary>
        private void enqueueMessage(Envelope msg)
        {
            _messageQueue.Enqueue(msg);

            _queueSignal.Set();
        }

        /// <summary>
        /// Timer callback on a thread-pool thread, fired 10 s after SendSynchMsg started. It stores
        /// an exception-type envelope with severity Error as the result and releases the blocked
        /// caller.
        /// </summary>
        private void SynchMsgTimeout(object state)
        {
            _synchTimer.Dispose();
            //wait synchronously for the timeout because if we release to early and the original caller resends the
            //message we can set the return value too soon and cause a race condition.
            lock (_waitObject)
            {
                Envelope received = new Envelope();
                received.messageType = Envelope.MessageType.exception;
                received.exceptionMessage = new ExceptionMessage();
                received.exceptionMessage.messageType = ExceptionMessage.MessageType.standard;
                received.exceptionMessage.address = new ExceptionAddress();
                received.exceptionMessage.address.file = CLASSNAME;
                received.exceptionMessage.address.component = COMPONENT;
                received.exceptionMessage.address.function = "SynchMsgTimeout";
                received.exceptionMessage.exception = new common.messages.exception.Exception();
                received.exceptionMessage.exception.message = "Synchronous Message Timed Out.";
                received.exceptionMessage.exception.severity = ExceptionSeverity.Error;
                // With Sent cleared, a reply arriving after the timeout no longer matches in
                // QueueMessage. A late ops reply is therefore queued as an ordinary event.
                _waitObject.Sent = null;
                _waitObject.Received = received;
                _ewh.Set();
            }
        }

        //Process a messages that is received from the Ops device.
        private void QueueProcessor()
        {
            // Queue loop running on its own thread. On every wake it drains the whole queue,
            // passing each envelope to ProcessMessage in arrival order, so OnOpsMessage handlers
            // run here one at a time. A failing handler is reported and does not stop the loop.
            while (_queueActive)
            {
                // Woken by enqueueMessage, the 100 ms QueueTimeout or Dispose. It exits only when
                // it wakes and finds _queueActive false.
                _queueSignal.WaitOne();

                Envelope msg;
                while (_messageQueue.TryDequeue(out msg))
                {
                    // Null entries are skipped, as a guard; QueueMessage never passes on a null
                    // envelope.
                    if (msg != null)
                    {
                        try
                        {
                            ProcessMessage(msg);
                        }
                        catch (System.Exception ex)
                        {
                            // Logged as Critical, while the exception raised to OnError below
                            // carries severity Information.
                            Logger.log(ElsalixException.Severity.Critical, COMPONENT, CLASSNAME, "QueueProcessor", "comm", "Exception Processing Message from Ops:\n" + ex.Message + "\n" + ex.StackTrace);
                            //create Exception message
                            var re = new ElsalixException(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, "QueueProcessor", ex);
                            // Replaces the wrapper's message with a fixed text; the original
                            // exception stays inside the ElsalixException built from ex.
                            re.Message = "Exception Processing Message from Ops";
                            if (OnError != null)
                            {
                                OnError.BeginInvoke(re, null, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread every 100 ms. Each call guarantees QueueProcessor
        /// a wake even if a signal from enqueueMessage was consumed before the matching message
        /// became visible.
        /// </summary>
        private void QueueTimeout(object state)
        {
            //Occasionally messages sit endlessly in the messagequeue.  This timer insures they get processed within the
            //the timeout (_queueTimeout).
            _queueSignal.Set();
        }

        //wake up the caller with a copy of the return message
        private void ProcessSyncMessage(Envelope msg)
        {
            //Ops sends back some messages with ref ids of messages we did not wait for.
            //Only the messages of the same type as the sent one keep their ref id.
            foreach (var opsMsg in msg.opsMessages)
            {
                // Hands a matched reply to the waiting caller on the receiver thread. Ops messages
                // whose type differs from the first sent ops message lose their refId first. For
                // example, if a syncUpdate was sent with refId 42 and the reply carries that
                // syncUpdate plus a blockControl with refId 17, the blockControl ends up with
                // refId 0 and refIdSpecified false. If Sent is null, every ops message is cleared.
                if (_waitObject.Sent == null || opsMsg.messageType != _waitObject.Sent.opsMessages[0].messageType)
                {
                    opsMsg.refId = 0;
                    opsMsg.refIdSpecified = false;
                }
            }

            // Stops the timeout so it cannot fire later and overwrite Received with a timeout
            // envelope.
            _synchTimer.Dispose();
            //reset the wait object and give the result back to the caller
            _waitObject.Sent = null;
            // Sent is cleared before Received is stored and _ewh is set, so no further envelope
            // can match this request.
            _waitObject.Received = msg;
            _ewh.Set();
        }

        /// <summary>
        /// Only ops envelopes produce events: OnOpsMessage is raised once for each contained ops
        /// message, in order. Envelopes of any other type that reach the queue are dropped after
        /// being dequeued.
        /// </summary>
        private void ProcessMessage(Envelope msg)
        {
            if (msg.messageType == Envelope.MessageType.ops)
            {
                foreach (var opsMsg in msg.opsMessages)
                {
                    // The event is checked per message, so with no subscriber the envelope is
                    // simply consumed.
                    if (OnOpsMessage != null)
                    {
                        OnOpsMessage(opsMsg);
                    }
                }
            }
        }

        #endregion

    }
}
