/*
 * Keeps the model and one HAL in step over a HalSession. Connect, Apply and Load do their main
 * work under _connectionLock: they open or reuse the exclusive session and move the configuration
 * as SQL statements, either downloading and restoring it or committing, dumping and uploading it,
 * and then attach or refresh; disconnect tears down under the same lock and raises OnDisconnect
 * after leaving it. The current session is published through the volatile _session, and each user
 * copies it once. HAL messages arrive through the adapter's events and are put into the model
 * inside fromHost, whose thread-static flag keeps sendToHost from echoing their SQL back. Meter
 * state has its own lock, and a meter turns active only when the HAL acknowledges the list that
 * holds it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Elsalix.common.messages;
using Elsalix.Rooster.Comm;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.Utilities;
using HC = Elsalix.common.messages.hostcontrol;
using MSG = Elsalix.common.messages.model;
using OPS = Elsalix.common.messages.ops;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The connection to a HAL: Connect reads the HAL's configuration into the model, Apply and Load send the open one to
    /// it; while connected, the SQL of each change goes to the HAL, values the HAL changes come back, the HAL's port status
    /// fills the detected devices and the enabled meters get their values; presets, selectors, links and controls the HAL
    /// changes come back through DBManager's Sync calls
    /// </summary>
    public partial class ConfigManager
    {
        #region Private Members

        /// <summary>
        /// File name sent with an upload when the open configuration has no Filename.
        /// </summary>
        private const string UNTITLED = "Untitled.cfg";

        /// <summary>
        /// Held by Connect, Apply, Load and disconnect, so a session is opened, attached and
        /// dropped by one of them at a time.
        /// </summary>
        private readonly object _connectionLock = new object();
        /// <summary>
        /// Guards _activeMeters, _meterChannel and _meterSetup across UpdateActiveMeters,
        /// disconnectMeters and the acknowledgement handler; meter data is read without it.
        /// </summary>
        private readonly object _meterLock = new object();
        /// <summary>
        /// Volatile and read once into a local by each user, so a disconnect on another thread that
        /// sets it to null cannot change it halfway through a method.
        /// </summary>
        private volatile HalSession _session;
        private MeterChannel _meterChannel;
        /// <summary>
        /// The last list sent to the HAL; an acknowledgement counts only if its refId matches this
        /// one, and while this is null every acknowledgement is ignored.
        /// </summary>
        private MeterEnableSetup _meterSetup;
        /// <summary>
        /// Meters by MeterID as of the last UpdateActiveMeters.
        /// </summary>
        private Dictionary<uint, Meter> _activeMeters = new Dictionary<uint, Meter>();

        /* Set while a change the HAL made is put into the model: its SQL is not sent back. */
        [ThreadStatic]
        private static bool _changeFromHost;

        #endregion

        #region Public Properties

        /// <summary>
        /// The connection to the HAL goes to the address the HAL took from DHCP
        /// </summary>
        public bool IsTargetAddressDHCP
        {
            get
            {
                HalSession session = _session;
                Host host = Host;
                // False while offline, with no host, or when the host has no DHCP address; true
                // only when the session's address equals that DHCP address.
                return session != null && host != null && !string.IsNullOrEmpty(host.DHCPAddress) && session.Address == host.DHCPAddress;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Takes the HAL's exclusive connection and reads the configuration it holds into the model
        /// </summary>
        public void Connect(Host host)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Connect", host.Name, host.MAC);
            // Drops any current HAL, the same one included, so the HAL is always read on a new
            // exclusive session; Disconnect takes _connectionLock and raises OnDisconnect after
            // leaving it, so it runs before this lock is taken.
            Disconnect(DisconnectCause.UserRequested);
            lock (_connectionLock)
            {
                LoadType = LOAD_TYPE.Connect;
                LoadStatus = LOAD_STATUS.OpeningDatabase;
                // Stays null until openExclusive returns, so the catch can pass it to release,
                // which ignores null.
                HalSession session = null;
                try
                {
                    session = openExclusive(host);
                    List<string> statements = session.Download();
                    // The HAL's statements are restored, through the callback, into the working
                    // file that openWorkingFile opens; a false result ends Connect with
                    // ConfigIsUnaccessible.
                    if (!openWorkingFile(string.Empty, working => ConfigDump.Restore(statements, working)))
                        throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Connect", "The HAL's configuration cannot be read", ElsalixException.Cause.ConfigIsUnaccessible);
                    // Handlers are subscribed and _session is set only here, after the model holds
                    // the HAL's configuration, so no HAL message reaches the model earlier.
                    attach(host, session);
                }
                catch (Exception e)
                {
                    release(session);
                    LoadStatus = LOAD_STATUS.UnableToLoad;
                    // ElsalixExceptions pass through unchanged, and any other failure is wrapped
                    // with ConfigIsUnaccessible.
                    if (e is ElsalixException)
                        throw;
                    throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Connect", e, ElsalixException.Cause.ConfigIsUnaccessible);
                }
                // Done is assigned and then Unset, which reports the finish and then clears the
                // status.
                LoadStatus = LOAD_STATUS.Done;
                LoadStatus = LOAD_STATUS.Unset;
            }
        }

        /// <summary>
        /// Sends the open configuration to the HAL to run, and stays connected to it
        /// </summary>
        public void Apply(Host host)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Apply", host.Name, host.MAC);
            if (_dbManager == null)
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Apply", "No configuration is open", ElsalixException.Cause.ConfigIsUnaccessible);
            if (DSPManager.ResourcesExceeded)
                throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "Apply", "The configuration needs more DSP than the HAL has", ElsalixException.Cause.DSPResourcesExceeded);
            // Compares by MAC before taking the lock: another HAL, or none, is dropped first so
            // that a new exclusive session can be opened.
            bool connectedHere = _session != null && Host != null && Host.MAC == host.MAC;
            if (!connectedHere)
                Disconnect(DisconnectCause.UserRequested);
            lock (_connectionLock)
            {
                LoadType = LOAD_TYPE.Apply;
                LoadStatus = LOAD_STATUS.Unloading;
                // Checked again inside the lock because the session can be lost in between: if
                // hal_OnError disconnected it after the first check, _session is null here,
                // connectedHere turns false, and a new session is opened and attached.
                connectedHere = connectedHere && _session != null;
                HalSession session = connectedHere ? _session : null;
                try
                {
                    if (session == null)
                        session = openExclusive(host);
                    upload(session);
                    // A kept session already has its handlers, so it is only refreshed; a new one
                    // is attached.
                    if (connectedHere)
                        refreshFromHost(session);
                    else
                        attach(host, session);
                }
                catch (Exception e)
                {
                    // Only a session opened by this call is released; a kept session stays
                    // connected after a failed upload.
                    if (!connectedHere)
                        release(session);
                    LoadStatus = LOAD_STATUS.UnableToLoad;
                    if (e is ElsalixException)
                        throw;
                    throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Apply", e, ElsalixException.Cause.HalCouldNotLoad);
                }
                LoadStatus = LOAD_STATUS.Done;
                LoadStatus = LOAD_STATUS.Unset;
            }
        }

        /// <summary>
        /// Opens a configuration file (see Open) and sends it to the connected HAL to run
        /// </summary>
        public ConfigFileReturn Load(string filename, bool force)
        {
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Load", "", filename);
            // Checked before Open, so with no HAL connected the file is not opened at all.
            if (_session == null)
                throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "Load", "No HAL is connected", ElsalixException.Cause.DeviceNotConnected);
            ConfigFileReturn result = Open(filename, force);
            // An Open that does not return NoErrors is handed back without any upload.
            if (result != ConfigFileReturn.NoErrors)
                return result;
            lock (_connectionLock)
            {
                HalSession session = _session;
                // Checked again because the HAL may have been lost while the file was opening.
                if (session == null)
                    throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "Load", "The HAL was lost", ElsalixException.Cause.DeviceNotConnected);
                LoadType = LOAD_TYPE.Load;
                LoadStatus = LOAD_STATUS.Unloading;
                try
                {
                    // Load keeps the current session and neither attaches nor releases it, even
                    // when the upload fails.
                    upload(session);
                    refreshFromHost(session);
                }
                catch (Exception e)
                {
                    LoadStatus = LOAD_STATUS.UnableToLoad;
                    if (e is ElsalixException)
                        throw;
                    throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Load", e, ElsalixException.Cause.HalCouldNotLoad);
                }
                LoadStatus = LOAD_STATUS.Done;
                LoadStatus = LOAD_STATUS.Unset;
            }
            return ConfigFileReturn.NoErrors;
        }

        /// <summary>
        /// Leaves the HAL (the configuration stays open) and raises OnDisconnect with the cause
        /// </summary>
        public void Disconnect(DisconnectCause cause)
        {
            // A null expected session drops whichever session is current.
            disconnect(cause, null);
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// The connection to the HAL; null while offline
        /// </summary>
        internal HalSession Session
        {
            // May turn null at any moment, so copy it once before use.
            get { return _session; }
        }

        /// <summary>
        /// Sends the list of the enabled meters to the HAL, whose acknowledgement makes them active
        /// </summary>
        internal void UpdateActiveMeters()
        {
            lock (_meterLock)
            {
                Dictionary<uint, Meter> meters = new Dictionary<uint, Meter>();
                // Collects only the enabled meters of every block; a repeated MeterID keeps the
                // last meter rather than throwing.
                foreach (Meter meter in AllBlocks().SelectMany(b => b.BlockMeters).Where(m => m.Enabled))
                    meters[meter.MeterID] = meter;
                // Meters that were active but are no longer enabled are switched off at once;
                // those still enabled keep their state until the acknowledgement arrives.
                foreach (Meter meter in _activeMeters.Values.Where(m => !meters.ContainsKey(m.MeterID)))
                    meter.Active = false;
                // _activeMeters is replaced whole here rather than edited, which lets
                // meters_OnMeterDataArrived read it without the lock.
                _activeMeters = meters;
                MeterChannel channel = _meterChannel;
                if (channel == null)
                {
                    // With no meter channel nothing is sent, and clearing _meterSetup makes any
                    // late acknowledgement be ignored.
                    _meterSetup = null;
                    return;
                }
                MeterEnableSetup setup = new MeterEnableSetup();
                setup.meterIds.AddRange(meters.Keys);
                // Stored before the send, so an acknowledgement that arrives during
                // UpdateActiveMeterList can already match its refId.
                _meterSetup = setup;
                try
                {
                    // A failed send is only logged, and the new meters stay inactive until an
                    // acknowledgement matches.
                    channel.UpdateActiveMeterList(setup);
                }
                catch (Exception e)
                {
                    Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "UpdateActiveMeters", e));
                }
            }
        }

        /// <summary>
        /// Turns the locate LED of the device the HAL detects on a port on or off
        /// </summary>
        internal void LocatePort(DevicePort port, bool on)
        {
            HalSession session = _session;
            // Nothing is sent while offline, on a lost session or for a port with no parent
            // device; a failed send is only logged.
            if (session == null || session.Lost || port.ParentDevice == null)
                return;
            try
            {
                session.LocatePort(port.ParentDevice.DeviceID, port.PortID, on);
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "LocatePort", e));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// While connected, the HAL's copy of the configuration follows each change: its SQL is queued and sent
        /// </summary>
        partial void sendToHost(string sql)
        {
            HalSession session = _session;
            // Skipped while this thread applies a HAL change inside fromHost, for empty SQL, and
            // while offline or lost; the flag is per thread, so a change made on another thread at
            // the same moment is still sent.
            if (_changeFromHost || string.IsNullOrEmpty(sql) || session == null || session.Lost)
                return;
            try
            {
                session.SendSql(sql);
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "sendToHost", e));
            }
        }

        /// <summary>
        /// Connects to the HAL and takes its exclusive connection; a refusal marks the host locked by another PC
        /// </summary>
        private HalSession openExclusive(Host host)
        {
            HalSession session;
            try
            {
                // Only an ElsalixException from Open marks the host with a connection error; any
                // other exception propagates and leaves the mark as it was.
                session = HalSession.Open(host);
            }
            catch (ElsalixException)
            {
                host.SetConnectionError(true);
                throw;
            }
            host.SetConnectionError(false);
            Envelope reply;
            try
            {
                // Any failure of the request disposes the session and becomes CouldNotConnect.
                reply = session.OpenExclusive();
            }
            catch (Exception e)
            {
                session.Dispose();
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Connect", e, ElsalixException.Cause.CouldNotConnect);
            }
            // A licence cause in the reply is checked first and ends the connection with that
            // cause.
            ElsalixException.Cause? licence = HalSession.LicenceCause(reply);
            if (licence != null)
            {
                session.Dispose();
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Connect", "The HAL reports: " + HalSession.ErrorText(reply), licence.Value);
            }
            // A reply of any type other than OpenExclusiveConnection yields null and is treated as
            // no answer.
            HC.OpenExclusiveConnection open =
                HalSession.IsReply(reply, HC.HostControlMessage.MessageType.OpenExclusiveConnection) ? reply.hostControlMessage.openExclusiveConnection : null;
            if (open == null)
            {
                session.Dispose();
                throw new ElsalixException(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Connect", "The HAL did not answer the connection request: " + HalSession.ErrorText(reply), ElsalixException.Cause.CouldNotConnect);
            }
            if (!open.accepted)
            {
                session.Dispose();
                // A refusal means another PC holds the HAL, so the host is marked as locked
                // remotely and that PC's address goes into the message.
                host.SetLockedRemote();
                uint ip = open.ipWithExclusiveLock;
                // ipWithExclusiveLock holds the address with its highest byte first, so 0x01020304
                // gives the bytes 1, 2, 3 and 4 in that order.
                string holder = new IPAddress(new[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }).ToString();
                throw new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "Connect", "The HAL is held by the PC at " + holder, ElsalixException.Cause.CouldNotConnect);
            }
            return session;
        }

        /// <summary>
        /// Leaves the exclusive connection of a session that is not kept
        /// </summary>
        private static void release(HalSession session)
        {
            if (session == null)
                return;
            try
            {
                // A lost session cannot reach the HAL, so it is only disposed; a failed close is
                // logged and the session is still disposed.
                if (!session.Lost)
                    session.CloseExclusive();
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.MINOR, COMPONENT, CLASSNAME, "release", e));
            }
            session.Dispose();
        }

        /// <summary>
        /// Sends the open configuration to the HAL as the statements that make it
        /// </summary>
        private void upload(HalSession session)
        {
            // Pending changes are committed first so that the dump of _workingFile includes them.
            _dbManager.CommitChanges();
            List<string> statements = ConfigDump.Dump(_workingFile);
            LoadStatus = LOAD_STATUS.CreatingQueries;
            // The HAL gets the file name without its folder, so C:\cfg\Hall.cfg becomes Hall.cfg,
            // or Untitled.cfg when no file name is set.
            session.Upload(statements, string.IsNullOrEmpty(Filename) ? UNTITLED : Path.GetFileName(Filename));
            LoadStatus = LOAD_STATUS.InitializingParameters;
        }

        /// <summary>
        /// Stays connected on the session: the host, the HAL's messages, its meters and port status
        /// </summary>
        private void attach(Host host, HalSession session)
        {
            // Each handler captures this session, so messages and errors from an older session can
            // be told apart from the current one by comparing it with _session.
            session.Adapter.OnOpsMessage += message => hal_OnOpsMessage(session, message);
            session.Adapter.OnExceptionMessage += message => Logger.log(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "OnExceptionMessage", host.MAC,
                message.exception == null ? "" : message.exception.message);
            /* The adapter raises OnError with BeginInvoke, which takes one handler only. */
            session.Adapter.OnError += exception => hal_OnError(session, exception);
            // Published after the handlers are subscribed; hal_OnOpsMessage drops anything that
            // arrives before this assignment, because _session does not yet equal the session.
            _session = session;
            host.SetHeldHere(this);
            Host = host;
            ConnectionState = ConnectionStatus.Connected;
            // A meter channel that fails to connect is only logged, and the HAL stays connected
            // without meters.
            connectMeters(session);
            refreshFromHost(session);
        }

        /// <summary>
        /// Reads the HAL's port status and sends it the enabled meters
        /// </summary>
        private void refreshFromHost(HalSession session)
        {
            try
            {
                // A failed port status read is logged and does not stop the meter list from being
                // sent.
                applyPortStatus(session.PortStatus());
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "refreshFromHost", e));
            }
            UpdateActiveMeters();
        }

        private void disconnect(DisconnectCause cause, HalSession expected)
        {
            lock (_connectionLock)
            {
                HalSession session = _session;
                // With an expected session, only that one is dropped, so a late error from a
                // replaced session leaves the current one alone; with no session nothing happens
                // and OnDisconnect is not raised.
                if (session == null || (expected != null && session != expected))
                    return;
                Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Disconnect", session.Address, cause.ToString());
                // Every cause other than ConnectionLost shows load progress and closes the
                // exclusive connection through release.
                bool userRequested = cause != DisconnectCause.ConnectionLost;
                if (userRequested)
                {
                    LoadType = LOAD_TYPE.Disconnect;
                    LoadStatus = LOAD_STATUS.Unloading;
                }
                // Cleared first, so sendToHost, LocatePort and the message handlers stop using the
                // session while it is torn down.
                _session = null;
                disconnectMeters();
                // A lost connection cannot be asked to close the exclusive lock, so it is only
                // disposed.
                if (userRequested)
                    release(session);
                else
                    session.Dispose();
                // Every port's detected device is reset, since nothing is detected without a HAL.
                foreach (DevicePort port in _devicePorts.Values)
                    port.DetectedDevice.Reset();
                Host host = Host;
                if (host != null)
                    host.SetHeldHere(null);
                Host = null;
                // DisconnectPressed is set for a lost connection too.
                ConnectionState = ConnectionStatus.DisconnectPressed;
                if (userRequested)
                {
                    LoadStatus = LOAD_STATUS.Done;
                    LoadStatus = LOAD_STATUS.Unset;
                }
            }
            // Raised after the lock is left, from a copy of the delegate, so a concurrent
            // unsubscribe cannot null it between the check and the call.
            DisconnectHandler handler = OnDisconnect;
            if (handler != null)
                handler(cause);
        }

        private void hal_OnError(HalSession session, ElsalixException exception)
        {
            /* The receive loop reports a closed connection until the adapter is disposed: the first report disconnects. */
            if (session.Lost || _session != session)
                return;
            // Lost is set before the disconnect, so sendToHost and LocatePort stop at once and
            // later reports from the same session return at the check above.
            session.Lost = true;
            Logger.log(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "OnError", session.Address, exception == null ? "" : exception.Message);
            disconnect(DisconnectCause.ConnectionLost, session);
        }

        /// <summary>
        /// A message of the HAL's own (a value it changed, the status of its ports) or the answer to one of the model's
        /// </summary>
        private void hal_OnOpsMessage(HalSession session, OPS.OpsMessage message)
        {
            // Messages from a session that is no longer current are dropped.
            if (_session != session)
                return;
            try
            {
                switch (message.messageType)
                {
                    case OPS.OpsMessage.MessageType.Block:
                        foreach (OPS.Block block in message.blocks)
                        {
                            // Only parameters that carry a value are applied; applyHostValue skips
                            // unknown blocks and parameters.
                            foreach (OPS.Block.Parameter parameter in block.parameters.Where(p => p.valueSpecified))
                                applyHostValue(block.blockId, parameter.parameterId, parameter.value);
                        }
                        break;
                    case OPS.OpsMessage.MessageType.Preset:
                        // Each preset's SQL goes to DBManager's SyncPreset, and the state it
                        // returns is put into the model.
                        foreach (OPS.Preset preset in message.presets)
                            applyHostPreset(preset.presetId, _dbManager.SyncPreset(preset.presetId, preset.sql));
                        break;
                    case OPS.OpsMessage.MessageType.PresetGroup:
                        foreach (OPS.PresetGroup group in message.presetGroups)
                            applyHostSelector(group.presetGroupId, _dbManager.SyncPresetGroup(group.presetGroupId, group.sql));
                        break;
                    case OPS.OpsMessage.MessageType.Link:
                        foreach (OPS.Link link in message.links)
                            applyHostLink(link, _dbManager.SyncLink(link.linkId, link.sql));
                        break;
                    // Device messages and port status replies are handled alike: control values
                    // first, then the ports' detected devices; other message types are ignored.
                    case OPS.OpsMessage.MessageType.Device:
                    case OPS.OpsMessage.MessageType.PortStatusRequest:
                        foreach (OPS.Device.Control control in message.devices.SelectMany(d => d.controls))
                            applyHostControl(control);
                        applyPortStatus(message.devices);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any failure is logged here, so it does not propagate into the adapter that
                // raised the message.
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "hal_OnOpsMessage", e));
            }
        }

        /// <summary>
        /// Puts a value the HAL changed into the model (and the working file) without sending it back
        /// </summary>
        private void applyHostValue(uint blockId, uint parameterId, float value)
        {
            // Takes the first parameter with that parameterId in any block with that BlockID; if
            // none is found, the value is ignored.
            Parameter parameter = AllBlocks().Where(b => b.BlockID == blockId).SelectMany(b => b.Parameters).FirstOrDefault(p => p.Message.parameterId == parameterId);
            if (parameter != null)
                fromHost(() => parameter.RealValue = value);
        }

        /// <summary>
        /// A preset the HAL turned on or off (its priority) or whose scratchpad it changed
        /// </summary>
        private void applyHostPreset(uint presetId, MSG.Preset state)
        {
            // Searches the main preset manager first, then the room ones, and takes the first
            // preset with the ID.
            Preset preset = presetManagers().SelectMany(m => m.AllPresets).FirstOrDefault(p => p.PresetID == presetId);
            if (preset != null)
                fromHost(() =>
                {
                    preset.Priority = state.priority;
                    // The scratchpad flag is stored as 1 or 0.
                    preset.ScratchpadEnabledParameter.Value = state.scratchpadEnabled ? 1 : 0;
                });
        }

        /// <summary>
        /// The preset the HAL chose in a selector (-1: none)
        /// </summary>
        private void applyHostSelector(uint presetGroupId, MSG.PresetGroup state)
        {
            PresetSelector selector = presetManagers().SelectMany(m => m.PresetSelectors).FirstOrDefault(s => s.PresetGroupID == presetGroupId);
            // An index outside the selector's presets selects nothing: with 3 presets, index 2
            // picks the last one, while 3 or -1 give null.
            if (selector != null)
                fromHost(() => selector.Select(state.index >= 0 && state.index < selector.Presets.Count ? selector.Presets[state.index] : null));
        }

        /// <summary>
        /// A control's value the HAL changed (a wall remote): its SQL runs once, and the value is read back from the peripheral parameter that keeps it
        /// </summary>
        private void applyHostControl(OPS.Device.Control message)
        {
            Control control = AllControls().FirstOrDefault(c => c.Message.controlId == message.controlId);
            ControlParameter parameter = control == null ? null : control.Value;
            // Without a control, its value or a peripheral parameter, the SQL is only run through
            // SyncControl and nothing in the model is set.
            if (parameter == null || parameter.PeripheralParameter == null)
            {
                _dbManager.SyncControl(message.controlId, message.sql);
                return;
            }
            // The string FastUpdatePeripheralParameter returns for the SQL becomes the control's
            // ValueText.
            string value = _dbManager.FastUpdatePeripheralParameter(parameter.PeripheralParameter.peripheralParameterId, message.sql);
            fromHost(() => parameter.ValueText = value);
        }

        /// <summary>
        /// A link the HAL turned on or off, and the value it gave it
        /// </summary>
        private void applyHostLink(OPS.Link message, MSG.Link state)
        {
            Link link = LinkManager.FindLink(message.linkId);
            if (link == null)
                return;
            fromHost(() =>
            {
                // IsActive comes from the state DBManager returned, and the value comes only from
                // the message, and only when the message carries one.
                link.IsActive = state.active;
                if (!message.valueSpecified)
                    return;
                // The uint is converted by link type: a BooleanLink gets true for any non-zero
                // value (2 gives true), a SelectorLink gets it as an int, and other link types get
                // no value.
                if (link is LevelLink)
                    ((LevelLink)link).Value = message.value;
                else if (link is BooleanLink)
                    ((BooleanLink)link).Value = message.value != 0;
                else if (link is SelectorLink)
                    ((SelectorLink)link).Value = (int)message.value;
            });
        }

        /// <summary>
        /// Puts a change the HAL made into the model (and the working file) without sending it back
        /// </summary>
        private static void fromHost(Action change)
        {
            // The flag is reset in finally, so a change that throws does not leave later sends
            // suppressed on this thread.
            _changeFromHost = true;
            try
            {
                change();
            }
            finally
            {
                _changeFromHost = false;
            }
        }

        private IEnumerable<PresetManager> presetManagers()
        {
            // The main PresetManager comes first, then each room's; the sequence is built lazily
            // on each enumeration.
            return new[] { PresetManager }.Concat(_roomPresetManagers.Values);
        }

        private void applyPortStatus(IEnumerable<OPS.Device> devices)
        {
            foreach (OPS.Device.Port status in devices.SelectMany(d => d.ports))
            {
                DevicePort port;
                // Status for a port ID not in _devicePorts is skipped.
                if (_devicePorts.TryGetValue(status.portId, out port))
                    port.DetectedDevice.SetStatus(this, port, status.detectedModel, status.statusFlags);
            }
        }

        private void connectMeters(HalSession session)
        {
            MeterChannel channel = new MeterChannel();
            // Handlers are added before Connect so that no early acknowledgement or meter data is
            // missed.
            channel.OnActiveMeterListUpdated += meters_OnActiveMeterListUpdated;
            channel.OnMeterDataArrived += meters_OnMeterDataArrived;
            try
            {
                channel.Connect(IPAddress.Parse(session.Address));
                // Assigned only after Connect succeeds; on failure it is not assigned, so
                // UpdateActiveMeters sends nothing.
                _meterChannel = channel;
            }
            catch (Exception e)
            {
                Logger.log(new ElsalixException(ElsalixException.Severity.WARNING, COMPONENT, CLASSNAME, "connectMeters", e));
                try
                {
                    // The failed channel is disconnected, and any error from that is ignored.
                    channel.Disconnect();
                }
                catch (Exception)
                {
                }
            }
        }

        private void disconnectMeters()
        {
            lock (_meterLock)
            {
                MeterChannel channel = _meterChannel;
                // Cleared under the lock before the channel disconnects, so a late acknowledgement
                // finds _meterSetup null and is ignored.
                _meterChannel = null;
                _meterSetup = null;
                if (channel != null)
                {
                    try
                    {
                        channel.Disconnect();
                    }
                    catch (Exception e)
                    {
                        Logger.log(new ElsalixException(ElsalixException.Severity.MINOR, COMPONENT, CLASSNAME, "disconnectMeters", e));
                    }
                }
                // Every meter is switched off, but _activeMeters is kept; the next
                // UpdateActiveMeters rebuilds it.
                foreach (Meter meter in _activeMeters.Values)
                    meter.Active = false;
            }
        }

        private void meters_OnActiveMeterListUpdated(MeterEnableResponse response)
        {
            List<Meter> meters;
            lock (_meterLock)
            {
                // An acknowledgement of an older list, or one that arrives with no list pending,
                // is ignored.
                if (_meterSetup == null || response.refId != _meterSetup.refId)
                    return;
                // The meters are copied under the lock and marked active outside it.
                meters = _activeMeters.Values.ToList();
            }
            foreach (Meter meter in meters)
                meter.Active = true;
        }

        private void meters_OnMeterDataArrived(MeterData data)
        {
            // Reads the dictionary reference once without the lock; values for unknown meters or
            // meters not yet acknowledged are dropped.
            Dictionary<uint, Meter> meters = _activeMeters;
            foreach (MeterData.Meter values in data.meterData)
            {
                Meter meter;
                if (meters.TryGetValue(values.meterId, out meter) && meter.Active)
                    meter.SetValues(values.values);
            }
        }

        #endregion
    }
}
