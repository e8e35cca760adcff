using System;
using System.Collections.Generic;

using Elsalix.common.messages.ops;
using Elsalix.common.messages;
using Elsalix.common.messages.routing;
using Elsalix.VelveTia.Utilities;


namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// The OpsMsgSendQueue class helps API users construct one or more Envelope
    /// messages, containing zero or more OpsMessage messages containing various
    /// types Device, Preset, Peripheral, and Link commands and/or queries.
    /// </summary>
    /// <remarks>
    /// After constructing or adding messages to the send queue by calling on of the
    /// _QueueReqMsg methods, call the Send() method to send the messages to the
    /// Rooster.
    /// </remarks>

    public class OpsMsgSendQueue
    {

        #region private constants

        /// <summary>
        /// Names used to populate Logger messages.
        /// </summary>
        private const String COMPONENT = "Elsalix.Rooster.Comm";
        private const String CLASSNAME = "OpsMsgSendQueue";

        #endregion

        #region private fields

        /// <summary>
        /// Adapter instances of the OpsMsgSendQueue handle the
        /// Envelope and OpsMessage lists.
        /// </summary>
        private Adapter _adapter = null;

        /// <summary>
        /// The Envelope messages constructed for sending.
        /// </summary>
        Envelope _writeReqEnv = null;

        /// <summary>
        /// The OpsMesages that have been constructed and added to _writeReq.
        /// </summary>
        private OpsMessage _deviceMsg = null;
        private OpsMessage _periphMsg = null;
        private OpsMessage _linkMsg = null;
        private OpsMessage _presetMsg = null;
        private OpsMessage _routeMsg = null;
        private OpsMessage _syncMsg = null;
        private OpsMessage _swapMsg = null;

        /// <summary>
        /// List holding the ordered series of constructed OpsMessages awaiting sending.
        /// </summary>
        private Queue<Envelope> _envQueue = null;

        #endregion

        #region public methods for queuing

        /// <summary>
        /// Construct the OpsMsgSendQueue.
        /// </summary>
        /// <param name="adapter">The associated adapter for which this is the queue.</param>
        public OpsMsgSendQueue(Adapter adapter)
        {
            // The adapter supplies refIds and does the sending. Any call that creates a new
            // OpsMessage dereferences it.
            _adapter = adapter;
            _writeReqEnv = null;

            _deviceMsg = null;
            _periphMsg = null;
            _linkMsg = null;
            _presetMsg = null;
            _routeMsg = null;
            _syncMsg = null;
            _swapMsg = null;
            _envQueue = new Queue<Envelope>();
        }

        /// <summary>
        /// Creates or references an existing write request Envelope to add to.
        /// The messages created below will be added to this Envelope.
        /// The message is added to the Send Queue.
        /// </summary>
        /// <returns>An Envelope message of the type Write Request.</returns>
        public Envelope QueueWriteReqEnv()
        {
            // Only this method enqueues, and only when no envelope is open. So between resets the
            // queue holds at most one Envelope, and every queued OpsMessage shares it.
            if (_writeReqEnv == null)
            {
                _writeReqEnv = new Envelope();
                _writeReqEnv.command = Envelope.Command.request;
                _writeReqEnv.messageType = Envelope.MessageType.opsMsg;
                // The envelope is queued as soon as it is created. Messages added to it later
                // still go out, because the queue holds the same reference.
                _envQueue.Enqueue(_writeReqEnv);
            }
            return _writeReqEnv;
        }

        /// <summary>
        /// Creates an OpsMessage of the type given in the argument and adds it to
        /// the Write Request envelope.
        /// </summary>
        /// <param name="type"></param>
        /// <returns>The constructed OpsMessage.</returns>
        public OpsMessage QueueWriteReqMsg(OpsMessage.MessageType type)
        {
            Envelope writeReq = QueueWriteReqEnv();
            // There is at most one OpsMessage of each type per envelope. A second request for a
            // type returns the existing one instead of adding a duplicate.
            foreach (OpsMessage msg in writeReq.opsMessages)
            {
                if (msg.messageType == type)
                {
                    return msg;
                }
            }
            OpsMessage newMsg = new OpsMessage();
            newMsg.messageType = type;
            // Each new OpsMessage takes a fresh refId from the adapter. A reused message keeps the
            // refId it got first.
            newMsg.refId = _adapter.GetNextRefId();
            writeReq.opsMessages.Add(newMsg);
            return newMsg;
        }

        /// <summary>
        /// Creates or references an existing Device message within the Write Request
        /// envelope and adds it to the write request envelope.
        /// </summary>
        /// <param name="deviceid">A valid device identifier. Gettable from RoosterData.</param>
        /// <param name="action">The type of device action (remove, move, etc.)</param>
        /// <returns>The constructed Device message.</returns>
        public Device QueueDeviceWriteReqMsg(uint deviceId, Device.Action action)
        {
            if (_deviceMsg == null)
            {
                _deviceMsg = QueueWriteReqMsg(OpsMessage.MessageType.device);
            }
            // Devices are keyed by the pair (deviceId, action). The same device with two actions,
            // e.g. (5, remove) and (5, move), gives two separate Device entries.
            foreach (Device device in _deviceMsg.devices)
            {
                if ((device.deviceId == deviceId) && (device.action == action))
                {
                    return device;
                }
            }
            Device newDevice = new Device();
            newDevice.deviceId = deviceId;
            newDevice.action = action;
            _deviceMsg.devices.Add(newDevice);
            return newDevice;
        }

        /// <summary>
        /// Creates or references an existing Device message within the Write Request
        /// envelope and adds a device control message to it. The message is contained
        /// in the Write Request Envelope.
        /// </summary>
        /// <param name="deviceid">A valid device identifier. Gettable from RoosterData.</param>
        /// <param name="controlid">A valid control identifier. Gettable from RoosterData.</param>
        /// <param name="action">Always Device.Action.get for device control messages</param>
        /// <returns>The constructed Device.Control message.</returns>
        public Device.Control QueueControlWriteReqMsg(uint deviceId, uint controlId, Device.Action action)
        {
            // Controls are matched only by controlId, within the Device for this (deviceId,
            // action). The same controlId under another action becomes a separate control.
            Device Device = QueueDeviceWriteReqMsg(deviceId, action);
            foreach (Device.Control control in Device.controls)
            {
                if (control.controlId == controlId)
                {
                    return control;
                }
            }
            Device.Control newControl = new Device.Control();
            newControl.controlId = controlId;
            Device.controls.Add(newControl);
            return newControl;
        }

        /// <summary>
        /// Creates or references an existing Device message within the Write Request
        /// envelope and adds a audio/video/gpio port message to it. The message is contained
        /// in the Write Request Envelope.
        /// </summary>
        /// <param name="deviceid">A valid device identifier. Gettable from RoosterData.</param>
        /// <param name="portid">A valid port identifier. Gettable from RoosterData.</param>
        /// <param name="action">The type of device action (remove, move, etc.)</param>
        /// <returns>The constructed Device.Port message.</returns>
        public Device.Port QueueDevicePortWriteReqMsg(uint deviceId, uint portId, Device.Action action)
        {
            // Ports are matched by portId within the Device for this (deviceId, action) pair.
            Device Device = QueueDeviceWriteReqMsg(deviceId, action);
            foreach (Device.Port port in Device.ports)
            {
                if (port.portId == portId)
                {
                    return port;
                }
            }
            Device.Port newPort = new Device.Port();
            newPort.portId = portId;
            Device.ports.Add(newPort);
            return newPort;
        }

        /// <summary>
        /// Creates or references an existing Periph peripheral message within the Write
        /// Request envelope.
        /// </summary>
        /// <param name="periphid">A valid peripheral identifier. Gettable from RoosterData.</param>
        /// <param name="action">The type of possible action on a peripheral (runPool, remove, move, etc.).</param>
        /// <returns>The constructed Peripheral message.</returns>
        public Peripheral QueuePeriphWriteReqMsg(uint periphId, Peripheral.Action action)
        {
            if (_periphMsg == null)
            {
                _periphMsg = QueueWriteReqMsg(OpsMessage.MessageType.peripheral);
            }
            // Peripherals use the same (id, action) keying as devices.
            foreach (Peripheral periph in _periphMsg.peripherals)
            {
                if ((periph.peripheralId == periphId) && (periph.action == action))
                {
                    return periph;
                }
            }
            Peripheral newPeriph = new Peripheral();
            newPeriph.peripheralId = periphId;
            newPeriph.action = action;
            _periphMsg.peripherals.Add(newPeriph);
            return newPeriph;
        }

        /// <summary>
        /// Creates or references an existing Periph peripheral message within the Write
        /// Request envelope and then adds a peripheral parameter message to it.
        /// </summary>
        /// <param name="periphId">A valid peripheral identifier. Gettable from RoosterData.</param>
        /// <param name="paramId">A valid peripheral parameter identifier. Gettable from RoosterData.</param>
        /// <param name="action">Always Peripheral.Action.setCurrentMode.</param>
        /// <returns>The constructed Peripheral.Parameter message.</returns>
        public Peripheral.Parameter QueuePeriphParamWriteReqMsg(uint periphId, uint paramId, Peripheral.Action action)
        {
            // Parameters are matched by paramId within the Peripheral for this (periphId, action)
            // pair.
            Peripheral periph = QueuePeriphWriteReqMsg(periphId, action);
            foreach (Peripheral.Parameter param in periph.parameters)
            {
                if (param.peripheralParameterId == paramId)
                {
                    return param;
                }
            }
            Peripheral.Parameter parameter = new Peripheral.Parameter();
            parameter.peripheralParameterId = paramId;
            periph.parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Creates or references an existing Link message within the Write Request
        /// envelope.
        /// </summary>
        /// <param name="linkId">A valid link identifier. Gettable from RoosterData.</param>
        /// <param name="action">The type of link action (attach, detach, upload persistent, download
        /// persistent to running, remove persistent).</param>
        /// <returns>The constructed Link message.</returns>
        public Link QueueLinkWriteReqMsg(uint linkId, Link.Action action)
        {
            if (_linkMsg == null)
            {
                _linkMsg = QueueWriteReqMsg(OpsMessage.MessageType.link);
            }
            // Links are keyed by (linkId, action), so one link with two actions gives two entries.
            foreach (Link link in _linkMsg.links)
            {
                if ((link.linkId == linkId) && (link.action == action))
                {
                    return link;
                }
            }
            Link newLink = new Link();
            newLink.linkId = linkId;
            newLink.action = action;
            _linkMsg.links.Add(newLink);
            return newLink;
        }

        /// <summary>
        /// Creates or references an existing Preset message within the Write Request
        /// envelope.
        /// </summary>
        /// <param name="presetId">A valid preset identifier. Gettable from RoosterData.</param>
        /// <param name="action">The type of preset action (attach, detach, upload persistent, download
        /// persistent to running, remove persistent).</param>
        /// <returns>The constructed Preset message.</returns>
        public Preset QueuePresetWriteReqMsg(uint presetId, Preset.Action action)
        {
            if (_presetMsg == null)
            {
                _presetMsg = QueueWriteReqMsg(OpsMessage.MessageType.preset);
            }
            // Presets are keyed by (presetId, action), as links are.
            foreach (Preset preset in _presetMsg.presets)
            {
                if ((preset.presetId == presetId) && (preset.action == action))
                {
                    return preset;
                }
            }
            Preset newPreset = new Preset();
            newPreset.presetId = presetId;
            newPreset.action = action;
            _presetMsg.presets.Add(newPreset);
            return newPreset;
        }

        /// <summary>
        /// Creates or references an existing Route table update message within the Write Request
        /// envelope.
        /// </summary>
        /// <returns>The constructed RouteTableUpdate message.</returns>
        public RouteTableUpdate QueueRouteTableUpdateWriteReqMsg()
        {
            if (_routeMsg == null)
            {
                _routeMsg = QueueWriteReqMsg(OpsMessage.MessageType.routeTable);
            }
            // There is one RouteTableUpdate per envelope. Repeated calls return it, so callers
            // build up the same object.
            if (_routeMsg.routeTableUpdate != null)
            {
                return _routeMsg.routeTableUpdate;
            }
            RouteTableUpdate newRouteTableUpdate = new RouteTableUpdate();
            _routeMsg.routeTableUpdate = newRouteTableUpdate;
            return newRouteTableUpdate;
        }

        /// <summary>
        /// Creates a Sync Update message within the Write Request
        /// envelope.
        /// </summary>
        /// <returns>The constructed SyncUpdate message.</returns>
        public SyncUpdate QueueSyncUpdateWriteReqMsg()
        {
            if (_syncMsg == null)
            {
                _syncMsg = QueueWriteReqMsg(OpsMessage.MessageType.syncStates);
            }
            // Unlike the other methods there is no lookup. Every call appends a new SyncUpdate, so
            // two calls give two entries.
            SyncUpdate newSyncUpdate = new SyncUpdate();
            _syncMsg.syncUpdates.Add(newSyncUpdate);
            return newSyncUpdate;
        }

        /// <summary>
        /// Creates a Device Swap message within the Write Request envelope.
        /// </summary>
        /// <returns>The constructed DeviceSwap message.</returns>
        public DeviceSwap QueueDeviceSwapWriteReqMsg()
        {
            if (_swapMsg == null)
            {
                _swapMsg = QueueWriteReqMsg(OpsMessage.MessageType.swap);
            }
            // There is one DeviceSwap per envelope. Repeated calls return the existing one.
            if (_swapMsg.deviceswap != null)
            {
                return _swapMsg.deviceswap;
            }
            DeviceSwap newDeviceSwap = new DeviceSwap();
            _swapMsg.deviceswap = newDeviceSwap;
            return newDeviceSwap;
        }

        /// <summary>
        /// Send the queued Envelope messages to the Rooster and reset the queue
        /// to an empty state.
        /// Errors are logged (see  Logger.log()) but do not cause exceptions.
        /// </summary>
        public void Send()
        {
            const string FNAME = "Send";
            // Each envelope is dequeued before it is sent, so a failure never blocks the later
            // ones and nothing is retried.
            while (_envQueue.Count != 0)
            {
                Envelope req = _envQueue.Dequeue();
                Envelope resp = null;
                try
                {
                    // If this throws, resp stays null, so the reply check below is skipped and the
                    // error is logged once.
                    resp = _adapter.SendSynchMsg(req);
                }
                catch (Exception ex)
                {
                    Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, FNAME, "comm", ex.ToString());
                }
                // A reply can arrive and still carry an exceptionMessage. That is logged as an
                // error as well, and the caller gets no indication in either case.
                if (resp != null && resp.exceptionMessage != null)
                {
                    Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, FNAME, "comm", resp.exceptionMessage.ToString());
                }
            }
            // Drops the cached envelope and message references, so the next Queue call starts a
            // new envelope.
            resetQueue();
        }

        public void Dispose()
        {
            // After this, any Queue call that creates a new OpsMessage throws
            // NullReferenceException on _adapter.GetNextRefId, and Send throws for any queued
            // envelope.
            _adapter = null;
            resetQueue();
        }

        private void resetQueue()
        {
            // These caches point at the one OpsMessage of each type inside _writeReqEnv, so later
            // calls skip the scan in QueueWriteReqMsg. They are nulled together with _writeReqEnv.
            // Otherwise items would be added to an envelope that has already been sent and will
            // not be queued again.
            _writeReqEnv = null;
            _deviceMsg = null;
            _periphMsg = null;
            _linkMsg = null;
            _presetMsg = null;
            _routeMsg = null;
            _syncMsg = null;
            _swapMsg = null;
            _envQueue.Clear();
        }
        #endregion
    }
}
