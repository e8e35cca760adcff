using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.common.messages;
using Elsalix.common.messages.discovery;
using Elsalix.common.messages.hostcontrol;
using Elsalix.Rooster.Comm;
using Elsalix.VelveTia.Utilities;
using OPS = Elsalix.common.messages.ops;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A connection to a HAL's Ops service (roosterSDK's RemoteAdapter, TCP 4993) and the requests the model makes on it:
    /// the exclusive connection, the configuration up (Configuration Unload, SyncUpdates of its SQL, UploadComplete) and
    /// down (a SyncUpdate read), the SQL of each change, the port status, firmware, reboot and the HAL's addresses
    /// </summary>
    internal class HalSession : IDisposable
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "HalSession";

        /// <summary>
        /// The error ids a HAL gives when its licence refuses a connection (held by another licence) or an apply (none
        /// installed); the model passes them on as ElsalixException.Cause ConnectLicenseOwned and ApplyLicenseMissing
        /// </summary>
        internal const uint HAL_ERROR_LICENSE_OWNED = 0x0401;
        internal const uint HAL_ERROR_LICENSE_MISSING = 0x0402;

        /// <summary>
        /// Port status flags: the low byte is the detected device's health (DeviceHealth), this bit its locate LED and the
        /// high 32 bits its serial number
        /// </summary>
        internal const ulong PORT_HEALTH_MASK = 0xFF;
        internal const ulong PORT_LOCATE = 0x100;

        /// <summary>
        /// HostFirmwareUpdate actions: the PC's requests and the HAL's states
        /// </summary>
        internal const string FIRMWARE_UPLOAD = "Upload";
        internal const string FIRMWARE_DATA = "Data";
        internal const string FIRMWARE_INSTALL = "Install";
        internal const string FIRMWARE_STATUS = "Status";
        internal const string FIRMWARE_UPLOADING = "Uploading";
        internal const string FIRMWARE_INSTALLING = "Installing";
        internal const string FIRMWARE_REBOOTING = "Rebooting";

        private const int UPLOAD_BATCH = 500;

        #endregion

        #region Private Members

        private readonly Adapter _adapter;
        private readonly OpsMsgSendQueue _queue;
        private readonly object _queueLock = new object();
        private volatile bool _lost;

        #endregion

        private HalSession(Adapter adapter, string address)
        {
            _adapter = adapter;
            _queue = new OpsMsgSendQueue(adapter);
            Address = address;
        }

        /// <summary>
        /// Connects to the first of the host's addresses that answers
        /// </summary>
        internal static HalSession Open(Host host)
        {
            Exception last = null;
            foreach (string address in host.ConnectAddresses)
            {
                try
                {
                    return new HalSession(new RemoteAdapter(address), address);
                }
                catch (Exception e)
                {
                    Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Open", host.MAC, address + ": " + e.Message);
                    last = e;
                }
            }
            string message = "No answer from the HAL " + host.Name + " (" + host.MAC + ")";
            if (last == null)
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Open", message, ElsalixException.Cause.CouldNotConnect);
            throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Open", last, ElsalixException.Cause.CouldNotConnect) { Message = message };
        }

        #region Properties

        /// <summary>
        /// The address the session reached the HAL at
        /// </summary>
        internal string Address { get; private set; }

        internal Adapter Adapter
        {
            get { return _adapter; }
        }

        /// <summary>
        /// The connection broke: nothing more is sent
        /// </summary>
        internal bool Lost
        {
            get { return _lost; }
            set { _lost = value; }
        }

        #endregion

        #region Exclusive Connection

        internal Envelope OpenExclusive()
        {
            return HostControl(HostControlMessage.MessageType.OpenExclusiveConnection, null);
        }

        internal void CloseExclusive()
        {
            HostControl(HostControlMessage.MessageType.CloseExclusiveConnection, null);
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Sends a configuration, as the statements that make it, to be the HAL's configuration
        /// </summary>
        internal void Upload(IList<string> statements, string name)
        {
            OPS.OpsMessage unload = new OPS.OpsMessage();
            unload.messageType = OPS.OpsMessage.MessageType.Configuration;
            unload.config = new OPS.Configuration();
            unload.config.action = OPS.Configuration.Action.Unload;
            checkOps(Ops(Envelope.Command.WriteRequest, unload), "Upload", "The HAL did not unload its configuration");

            for (int first = 0; first < statements.Count; first += UPLOAD_BATCH)
            {
                OPS.OpsMessage batch = new OPS.OpsMessage();
                batch.messageType = OPS.OpsMessage.MessageType.SyncUpdate;
                foreach (string sql in statements.Skip(first).Take(UPLOAD_BATCH))
                    batch.syncUpdates.Add(new OPS.SyncUpdate { sql = sql });
                checkOps(Ops(Envelope.Command.WriteRequest, batch), "Upload", "The HAL did not take the configuration");
            }

            Envelope reply = HostControl(HostControlMessage.MessageType.UploadComplete, m => m.uploadComplete = new UploadComplete { filename = name });
            ElsalixException.Cause? licence = LicenceCause(reply);
            if (licence != null)
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Upload", "The HAL reports: " + ErrorText(reply), licence.Value);
            if (!IsReply(reply, HostControlMessage.MessageType.UploadComplete) || reply.exceptionMessage != null)
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Upload", "The HAL could not load the configuration: " + ErrorText(reply), ElsalixException.Cause.HalCouldNotLoad);
        }

        /// <summary>
        /// The HAL's configuration, as the statements that make it
        /// </summary>
        internal List<string> Download()
        {
            OPS.OpsMessage read = new OPS.OpsMessage();
            read.messageType = OPS.OpsMessage.MessageType.SyncUpdate;
            Envelope reply = Ops(Envelope.Command.ReadRequest, read);
            if (!isOpsReply(reply))
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Download", "The HAL's configuration cannot be read: " + ErrorText(reply), ElsalixException.Cause.ConfigIsUnaccessible);
            return reply.opsMessages.SelectMany(m => m.syncUpdates).Select(u => u.sql).ToList();
        }

        /// <summary>
        /// Queues the SQL of a change on the send queue and sends it, so that the HAL's copy of the configuration follows
        /// </summary>
        internal void SendSql(string sql)
        {
            lock (_queueLock)
            {
                _queue.QueueSyncUpdateWriteReqMsg().sql = sql;
                _queue.Send();
            }
        }

        #endregion

        #region Ports

        /// <summary>
        /// The status of the ports of the HAL's configuration, by the device owning them
        /// </summary>
        internal List<OPS.Device> PortStatus()
        {
            OPS.OpsMessage request = new OPS.OpsMessage();
            request.messageType = OPS.OpsMessage.MessageType.PortStatusRequest;
            Envelope reply = Ops(Envelope.Command.ReadRequest, request);
            if (!isOpsReply(reply))
                return new List<OPS.Device>();
            return reply.opsMessages.SelectMany(m => m.devices).ToList();
        }

        /// <summary>
        /// Turns the locate LED of the device on a port on or off; the HAL answers with the port's status
        /// </summary>
        internal void LocatePort(uint deviceId, uint portId, bool on)
        {
            lock (_queueLock)
            {
                _queue.QueueDevicePortWriteReqMsg(deviceId, portId, OPS.Device.Action.Status).statusFlags = on ? PORT_LOCATE : 0;
                _queue.Send();
            }
        }

        #endregion

        #region Host Control and Addresses

        internal Envelope Firmware(string action, string package, float progress)
        {
            return HostControl(HostControlMessage.MessageType.HostFirmwareUpdate,
                m => m.hostFirmwareUpdate = new HostFirmwareUpdate { action = action, package = package, progress = progress });
        }

        /// <summary>
        /// Sends a host control message and waits for the HAL's answer (an exception envelope when none came)
        /// </summary>
        internal Envelope HostControl(HostControlMessage.MessageType type, Action<HostControlMessage> fill)
        {
            Envelope envelope = new Envelope();
            envelope.command = Envelope.Command.WriteRequest;
            envelope.messageType = Envelope.MessageType.HostControl;
            envelope.hostControlMessage = new HostControlMessage();
            envelope.hostControlMessage.messageType = type;
            if (fill != null)
                fill(envelope.hostControlMessage);
            return send(envelope, false);
        }

        /// <summary>
        /// Sends a discovery request (static addresses, DHCP) with a refId the HAL answers with its HostRecord or refuses
        /// with an exception carrying the refId
        /// </summary>
        internal Envelope Discovery(HostDiscoveryMessage message)
        {
            message.refId = _adapter.GetNextRefId();
            Envelope envelope = new Envelope();
            envelope.command = Envelope.Command.WriteRequest;
            envelope.messageType = Envelope.MessageType.Discovery;
            envelope.discoveryMessage = message;
            return send(envelope, false);
        }

        internal Envelope Ops(Envelope.Command command, OPS.OpsMessage message)
        {
            message.refId = _adapter.GetNextRefId();
            Envelope envelope = new Envelope();
            envelope.command = command;
            envelope.messageType = Envelope.MessageType.Ops;
            envelope.opsMessages.Add(message);
            return send(envelope, true);
        }

        #endregion

        #region Replies

        internal static bool IsReply(Envelope reply, HostControlMessage.MessageType type)
        {
            return reply != null && reply.messageType == Envelope.MessageType.HostControl && reply.hostControlMessage != null &&
                reply.hostControlMessage.messageType == type;
        }

        /// <summary>
        /// The licence refusal a HAL reported in its answer, if any
        /// </summary>
        internal static ElsalixException.Cause? LicenceCause(Envelope reply)
        {
            if (reply == null || reply.exceptionMessage == null || reply.exceptionMessage.exception == null || !reply.exceptionMessage.exception.errorIdSpecified)
                return null;
            switch (reply.exceptionMessage.exception.errorId)
            {
                case HAL_ERROR_LICENSE_OWNED:
                    return ElsalixException.Cause.ConnectLicenseOwned;
                case HAL_ERROR_LICENSE_MISSING:
                    return ElsalixException.Cause.ApplyLicenseMissing;
                default:
                    return null;
            }
        }

        internal static string ErrorText(Envelope reply)
        {
            if (reply == null)
                return "no answer";
            if (reply.exceptionMessage != null && reply.exceptionMessage.exception != null && reply.exceptionMessage.exception.messageSpecified)
                return reply.exceptionMessage.exception.message;
            if (reply.envelopeExceptionSpecified)
                return reply.envelopeException.ToString();
            return reply.messageType.ToString();
        }

        #endregion

        public void Dispose()
        {
            _lost = true;
            try
            {
                _queue.Dispose();
                _adapter.Disconnect();
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.MINOR, COMPONENT, CLASSNAME, "Dispose", e));
            }
        }

        #region Private Methods

        private Envelope send(Envelope envelope, bool callerWillProcessReturn)
        {
            if (_lost)
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "send", "The connection to the HAL is lost", ElsalixException.Cause.DeviceNotConnected);
            return _adapter.SendSynchMsg(envelope, callerWillProcessReturn);
        }

        private static bool isOpsReply(Envelope reply)
        {
            return reply != null && reply.messageType == Envelope.MessageType.Ops && !reply.envelopeExceptionSpecified;
        }

        private static void checkOps(Envelope reply, string method, string message)
        {
            if (!isOpsReply(reply))
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, method, message + ": " + ErrorText(reply), ElsalixException.Cause.HalCouldNotLoad);
        }

        #endregion
    }
}
