using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.View;
using Elsalix.Rooster.View.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Xunit;

namespace Program.Tests
{
    // What of the application (007) runs without WPF: one instance per user, the update check, the
    // string table, and the enum names 007 compares the view models' values with
    public class ApplicationInstanceTests
    {
        [Fact]
        public void SecondInstanceHandsItsCommandLineToTheFirstAndEnds()
        {
            string name = "HalogenTest." + Guid.NewGuid();
            string[] received = null;
            ManualResetEvent handedOver = new ManualResetEvent(false);

            bool first = ApplicationInstanceManager.CreateSingleInstance(name, new[] { "Halogen.exe" }, (sender, args) =>
            {
                received = args.CommandLineArgs;
                handedOver.Set();
            });
            bool second = ApplicationInstanceManager.CreateSingleInstance(name, new[] { "Halogen.exe", @"C:\Configs\Room A.cfg" }, (sender, args) => { });

            Assert.True(first);
            Assert.False(second);
            Assert.True(handedOver.WaitOne(10000));
            Assert.Equal(new[] { "Halogen.exe", @"C:\Configs\Room A.cfg" }, received);
        }

        [Fact]
        public void EachLaterStartIsHandedOverInTurn()
        {
            string name = "HalogenTest." + Guid.NewGuid();
            int count = 0;
            AutoResetEvent handedOver = new AutoResetEvent(false);

            Assert.True(ApplicationInstanceManager.CreateSingleInstance(name, new string[0], (sender, args) =>
            {
                Interlocked.Increment(ref count);
                handedOver.Set();
            }));
            for (int i = 0; i < 3; i++)
            {
                Assert.False(ApplicationInstanceManager.CreateSingleInstance(name, new[] { i.ToString() }, null));
                Assert.True(handedOver.WaitOne(10000));
            }
            Assert.Equal(3, count);
        }

        [Fact]
        public void ApplicationsOfOtherNamesAreFirstInstancesToo()
        {
            Assert.True(ApplicationInstanceManager.CreateSingleInstance("HalogenTest." + Guid.NewGuid(), new string[0], null));
            Assert.True(ApplicationInstanceManager.CreateSingleInstance("HalogenTest." + Guid.NewGuid(), new string[0], null));
        }

        [Fact]
        public void PortIsTheSameForTheSameNameAndBelowTheEphemeralPorts()
        {
            string instanceName = ApplicationInstanceManager.GetInstanceName("Halogen");

            Assert.Contains(Environment.UserName, instanceName);
            Assert.Equal(ApplicationInstanceManager.GetPort(instanceName), ApplicationInstanceManager.GetPort(instanceName));
            Assert.InRange(ApplicationInstanceManager.GetPort(instanceName), 20000, 29999);
        }

        [Fact]
        public void ProgramHoldingThePortIsNotTakenForTheFirstInstance()
        {
            string name = "HalogenTest." + Guid.NewGuid();
            int port = ApplicationInstanceManager.GetPort(ApplicationInstanceManager.GetInstanceName(name));
            TcpListener other = new TcpListener(IPAddress.Loopback, port);
            other.Start();
            try
            {
                // Something else answers on the port: it gets no command line, this start runs on
                Thread answer = new Thread(() =>
                {
                    using (TcpClient client = other.AcceptTcpClient())
                    {
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 400 Bad Request\r\n\r\n");
                        client.GetStream().Write(reply, 0, reply.Length);
                    }
                });
                answer.IsBackground = true;
                answer.Start();

                Assert.True(ApplicationInstanceManager.CreateSingleInstance(name, new[] { "x" }, null));
            }
            finally
            {
                other.Stop();
            }
        }
    }

    public class UpdateCheckTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _address;
        private string _latestVersion = "1.2.0.0";

        public UpdateCheckTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _address = "http://127.0.0.1:" + port + "/halogen/version.txt";
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Thread serve = new Thread(serveVersion);
            serve.IsBackground = true;
            serve.Start();
        }

        public void Dispose()
        {
            _listener.Close();
            HelpManager.UpdateCheckAddress = null;
        }

        private void serveVersion()
        {
            try
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context = _listener.GetContext();
                    bool known = context.Request.Url.AbsolutePath == "/halogen/version.txt";
                    byte[] body = Encoding.UTF8.GetBytes(known ? _latestVersion + "\r\n" : "not found");
                    context.Response.StatusCode = known ? 200 : 404;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener closed
            }
        }

        [Fact]
        public void ReadsTheNewestVersionAtTheUpdateAddress()
        {
            HelpManager.UpdateCheckAddress = _address;

            Assert.Equal(new ElsalixVersion(1, 2, 0, 0), HelpManager.GetLatestVersion());
        }

        [Fact]
        public void OlderApplicationHasAnUpdate()
        {
            HelpManager.UpdateCheckAddress = _address;

            Assert.True(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 0, 0, 0)));
            Assert.True(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 1, 9, 9)));
        }

        [Fact]
        public void SameOrNewerApplicationHasNone()
        {
            HelpManager.UpdateCheckAddress = _address;

            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 2, 0, 0)));
            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(2, 0, 0, 0)));
        }

        [Fact]
        public void UnreadableAddressOrVersionGivesNoUpdate()
        {
            HelpManager.UpdateCheckAddress = _address.Replace("version.txt", "missing.txt");
            Assert.Null(HelpManager.GetLatestVersion());
            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 0, 0, 0)));

            _latestVersion = "not a version";
            HelpManager.UpdateCheckAddress = _address;
            Assert.Null(HelpManager.GetLatestVersion());
            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 0, 0, 0)));
        }

        [Fact]
        public void UpdateAddressIsASettingUntilSet()
        {
            HelpManager.UpdateCheckAddress = null;

            Assert.StartsWith("http", HelpManager.UpdateCheckAddress);
            Assert.NotEqual(_address, HelpManager.UpdateCheckAddress);
        }
    }

    public class HalogenStringTableTests
    {
        [Fact]
        public void StringTableLoadsIntoSH()
        {
            StringTable.Load();

            Assert.Equal("Halogen", SH.Get("String.App_Product"));
            Assert.Equal("Halogen 1.0.0.0 is available", SH.Format(SH.Get("String.WebCheck_UpdateAvailable_Prompt"), new ElsalixVersion(1, 0, 0, 0)));
        }

        [Fact]
        public void DashedLineGoesOnANewLine()
        {
            Assert.Equal("- first", SH.AppendOnNewLine_Dash(string.Empty, "first"));
            Assert.Equal("Status" + Environment.NewLine + "- RAD lost its link", SH.AppendOnNewLine_Dash("Status", "RAD lost its link"));
        }
    }

    public class HalogenEnumTests
    {
        // Each name 007 compares a view model's value with, beside the name of the value it stands for
        // (read from the enums as built, so a changed value shows here)
        [Theory]
        // ACTIVE_ROOMCOMBINE_WORKSPACE
        [InlineData(typeof(ACTIVE_ROOMCOMBINE_WORKSPACE), "CASCADE_WORKSPACE", "LayoutAndControl")]
        [InlineData(typeof(ACTIVE_ROOMCOMBINE_WORKSPACE), "PROCESSING_WORKSPACE", "RoomProcessors")]
        [InlineData(typeof(ACTIVE_ROOMCOMBINE_WORKSPACE), "Detail", "RoomProcessors")]
        // ACTIVE_WORKSPACE
        [InlineData(typeof(ACTIVE_WORKSPACE), "FILE_MGR", "Hardware")]
        [InlineData(typeof(ACTIVE_WORKSPACE), "STATUS", "Processing")]
        // ALLPASS_ORDER
        [InlineData(typeof(ALLPASS_ORDER), "_1st", "FIRST")]
        // SEGMENT_ORIENTATION
        [InlineData(typeof(SEGMENT_ORIENTATION), "NONE", "DEFAULT")]
        // WALL_ORIENTATION
        [InlineData(typeof(WALL_ORIENTATION), "NONE", "DEFAULT")]
        // CUT_TYPE
        [InlineData(typeof(CUT_TYPE), "Low", "LOW")]
        // SHELF_TYPE
        [InlineData(typeof(SHELF_TYPE), "Low", "LOW")]
        // FRAMEWORK_STATE
        [InlineData(typeof(FRAMEWORK_STATE), "FFBOOT", "Normal")]
        [InlineData(typeof(FRAMEWORK_STATE), "SS_LOGON_WAITING", "Busy")]
        // ZOOM_DIRECTION
        [InlineData(typeof(ZOOM_DIRECTION), "INCREASE", "IN")]
        [InlineData(typeof(ZOOM_DIRECTION), "DECREASE", "OUT")]
        // PRESET_STATE
        [InlineData(typeof(PRESET_STATE), "NOTSTORED_NOTACTIVE", "NOT_STORED")]
        // WINDOW_OWNER
        [InlineData(typeof(WINDOW_OWNER), "HarwareWorkspace", "HARDWARE")]
        [InlineData(typeof(WINDOW_OWNER), "ProcessingWorkspace", "PROCESSING")]
        // LOAD_STATUS
        [InlineData(typeof(LOAD_STATUS), "LOADED", "Done")]
        [InlineData(typeof(LOAD_STATUS), "NONE", "Unset")]
        [InlineData(typeof(LOAD_STATUS), "UPDATING", "MUpdating")]
        // BUSY_ACTION
        [InlineData(typeof(BUSY_ACTION), "START", "StartBusy")]
        [InlineData(typeof(BUSY_ACTION), "STOP", "StopBusy")]
        [InlineData(typeof(BUSY_ACTION), "STOP_RESET", "ResetBusy")]
        // FIRMWARE_BUTTON_STATE
        [InlineData(typeof(FIRMWARE_BUTTON_STATE), "REBOOT_UPDATE", "Reboot")]
        [InlineData(typeof(FIRMWARE_BUTTON_STATE), "UPDATE_FIRMWARE", "Update")]
        [InlineData(typeof(FIRMWARE_BUTTON_STATE), "CLOSE_WINDOW", "Resolve")]
        // CONNECT_WINDOW_STATE
        [InlineData(typeof(CONNECT_WINDOW_STATE), "HAL_CONNECT", "Connect")]
        [InlineData(typeof(CONNECT_WINDOW_STATE), "APPLY_CHANGES_WINDOW", "Apply")]
        [InlineData(typeof(CONNECT_WINDOW_STATE), "CHANGE_MODE", "Apply")]
        // SCENARIO_STATUS
        [InlineData(typeof(SCENARIO_STATUS), "BUSY", "Busy")]
        [InlineData(typeof(SCENARIO_STATUS), "CAUTION", "Caution")]
        [InlineData(typeof(SCENARIO_STATUS), "READY", "Ready")]
        // LOAD_TYPE
        [InlineData(typeof(LOAD_TYPE), "APPLY", "Apply")]
        [InlineData(typeof(LOAD_TYPE), "NETWORK", "Load")]
        [InlineData(typeof(LOAD_TYPE), "OPEN", "Open")]
        [InlineData(typeof(LOAD_TYPE), "CONNECTION", "Connect")]
        [InlineData(typeof(LOAD_TYPE), "DISCONNECT", "Disconnect")]
        // PINK_SWEPT_COMMANDS
        [InlineData(typeof(PINK_SWEPT_COMMANDS), "SWEEP_ACTIVE_UP", "START")]
        [InlineData(typeof(PINK_SWEPT_COMMANDS), "SWEEP_ACTIVE_DN", "STOP")]
        [InlineData(typeof(PINK_SWEPT_COMMANDS), "SWEEP_PAUSED", "PAUSE")]
        [InlineData(typeof(PINK_SWEPT_COMMANDS), "SWEEP_CONTINOUS", "RESUME")]
        // PINK_RAMPED_MODES
        [InlineData(typeof(PINK_RAMPED_MODES), "RAMP_ACTIVE_UP", "UP")]
        [InlineData(typeof(PINK_RAMPED_MODES), "RAMP_ACTIVE_DN", "DOWN")]
        [InlineData(typeof(PINK_RAMPED_MODES), "RAMP_PAUSED", "PAUSE")]
        [InlineData(typeof(PINK_RAMPED_MODES), "RAMP_CONTINOUS_UP", "AT_MAX")]
        [InlineData(typeof(PINK_RAMPED_MODES), "RAMP_CONTINOUS_DN", "AT_MIN")]
        // PAGING_STATION_STATUS
        [InlineData(typeof(PAGING_STATION_STATUS), "NONE", "None")]
        [InlineData(typeof(PAGING_STATION_STATUS), "TALKING", "Talk")]
        [InlineData(typeof(PAGING_STATION_STATUS), "OVERRIDDEN", "Overridden")]
        [InlineData(typeof(PAGING_STATION_STATUS), "CHIMING", "Chiming")]
        // LINK_TYPE
        [InlineData(typeof(LINK_TYPE), "LEVEL", "Level")]
        [InlineData(typeof(LINK_TYPE), "SELECT", "Select")]
        [InlineData(typeof(LINK_TYPE), "BOOLEAN", "Boolean")]
        [InlineData(typeof(LINK_TYPE), "COMMAND", "Command")]
        // MOVE_TYPE
        [InlineData(typeof(MOVE_TYPE), "BY_PIXEL", "LINE")]
        [InlineData(typeof(MOVE_TYPE), "UNIT", "LINE")]
        [InlineData(typeof(MOVE_TYPE), "WORKING", "HOME")]
        [InlineData(typeof(MOVE_TYPE), "CANVAS", "END")]
        // MOVE_DIRECTION
        [InlineData(typeof(MOVE_DIRECTION), "UP", "NORTH")]
        [InlineData(typeof(MOVE_DIRECTION), "RIGHT", "EAST")]
        [InlineData(typeof(MOVE_DIRECTION), "DOWN", "SOUTH")]
        [InlineData(typeof(MOVE_DIRECTION), "LEFT", "WEST")]
        // ROOM_EDGE
        [InlineData(typeof(ROOM_EDGE), "Left", "LEFT")]
        [InlineData(typeof(ROOM_EDGE), "Top", "TOP")]
        [InlineData(typeof(ROOM_EDGE), "Right", "RIGHT")]
        [InlineData(typeof(ROOM_EDGE), "Bottom", "BOTTOM")]
        // NODE_GROUP_TYPE
        [InlineData(typeof(NODE_GROUP_TYPE), "DISTRIBUTED_PROGRAMBUS", "DistributedProgramBusChannels")]
        [InlineData(typeof(NODE_GROUP_TYPE), "PAGE_GROUP", "PagingChannels")]
        [InlineData(typeof(NODE_GROUP_TYPE), "CASCADE", "CascadeAutoMixer")]
        [InlineData(typeof(NODE_GROUP_TYPE), "CASCADE_INPUT_AUDIO_CPU", "CascadeAutoMixer")]
        // CHANNEL_DIRECTION
        [InlineData(typeof(CHANNEL_DIRECTION), "Input", "INPUT")]
        [InlineData(typeof(CHANNEL_DIRECTION), "Output", "OUTPUT")]
        [InlineData(typeof(CHANNEL_DIRECTION), "CHANNEL_DIRECTION_INPUT", "INPUT")]
        [InlineData(typeof(CHANNEL_DIRECTION), "CHANNEL_DIRECTION_OUTPUT", "OUTPUT")]
        // CONNECTOR_TYPE
        [InlineData(typeof(CONNECTOR_TYPE), "RCA_MONO_TRS", "RCA_MONO_WITH_TRSMINI")]
        [InlineData(typeof(CONNECTOR_TYPE), "RCA_WHITE_TRS", "RCA_1_WITH_TRSMINI")]
        [InlineData(typeof(CONNECTOR_TYPE), "RCA_RED_TRS", "RCA_2_WITH_TRSMINI")]
        [InlineData(typeof(CONNECTOR_TYPE), "USB_B", "USB")]
        // DR2_CONTROL_MODE
        [InlineData(typeof(DR2_CONTROL_MODE), "PAIR_OF_TOGGLES", "Select")]
        [InlineData(typeof(DR2_CONTROL_MODE), "SELECT_WITH_MOMENTARIES", "ListOfBools")]
        [InlineData(typeof(DR2_CONTROL_MODE), "Static", "Select")]
        [InlineData(typeof(DR2_CONTROL_MODE), "Toggle", "ListOfBools")]
        // DR3_CONTROL_MODE
        [InlineData(typeof(DR3_CONTROL_MODE), "SELECT_WITH_BOOLS", "LevelAndSelect")]
        [InlineData(typeof(DR3_CONTROL_MODE), "SELECT_WITH_MOMENTARIES", "LevelAndListOfBools")]
        [InlineData(typeof(DR3_CONTROL_MODE), "QUANTITY", "ListOfLevels")]
        [InlineData(typeof(DR3_CONTROL_MODE), "Opto", "LevelAndSelect")]
        [InlineData(typeof(DR3_CONTROL_MODE), "Toggle", "LevelAndListOfBools")]
        [InlineData(typeof(DR3_CONTROL_MODE), "Pulse", "ListOfLevels")]
        // NAME_VALIDATION_STATUS
        [InlineData(typeof(NAME_VALIDATION_STATUS), "NAME_OK", "OK")]
        [InlineData(typeof(NAME_VALIDATION_STATUS), "NONVALID_CHARS", "NAME_CONTAINS_BAD_CHARACTERS")]
        [InlineData(typeof(NAME_VALIDATION_STATUS), "DUPLICATE", "NAME_NOT_UNIQUE")]
        [InlineData(typeof(NAME_VALIDATION_STATUS), "TOO_LONG", "NAME_TOO_LONG")]
        [InlineData(typeof(NAME_VALIDATION_STATUS), "TOO_SHORT", "NAME_TOO_SHORT")]
        // CONNECTION_STATUS
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_AVAILABLE", "Available")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_LOCAL_LOCKED", "Locked_Local")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_REMOTE_LOCKED", "Locked_Remote")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_REMOTE_UPDATE_IN_PROGRESS_LOCKED", "Locked_Remote_FWUpdate")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_FIRMWARE_DEVICE_IS_OLDER", "Incompatible_Version_DeviceOlder")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_FIRMWARE_DEVICE_IS_NEWER", "Incompatible_Version_DeviceNewer")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_FIRMWARE_UPDATING_LOCKED", "Updating_Firmware")]
        [InlineData(typeof(CONNECTION_STATUS), "UPDATE_NETWORK", "Updating_Firmware")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_ERROR", "Connection_Error")]
        [InlineData(typeof(CONNECTION_STATUS), "CONNECTION_REBOOTING_LOCKED", "Rebooting")]
        // UI_DND_HIGHLIGHT_STATE
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE), "NONE", "DEFAULT")]
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE), "ACCEPT_DROP", "DROP_TARGET_VALID")]
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE), "CAN_BE_DROPPED", "DROP_TARGET_VALID")]
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE), "ACCEPT_DROP_HOVER_ON_THIS", "DROP_TARGET_HOVER")]
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE), "DRAG_OVER", "DROP_TARGET_HOVER")]
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE), "REJECT_DROP", "DROP_TARGET_INVALID")]
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE), "INCOMPATIBLE", "DROP_TARGET_INVALID")]
        // CONTROL_TYPE
        [InlineData(typeof(CONTROL_TYPE), "Boolean", "BOOLEAN")]
        [InlineData(typeof(CONTROL_TYPE), "Command", "COMMAND")]
        [InlineData(typeof(CONTROL_TYPE), "Level", "LEVEL")]
        [InlineData(typeof(CONTROL_TYPE), "Selector", "SELECTOR")]
        [InlineData(typeof(CONTROL_TYPE), "SELECT", "SELECTOR")]
        // CROSSOVER_BAND
        [InlineData(typeof(CROSSOVER_BAND), "LowBand", "LOW")]
        [InlineData(typeof(CROSSOVER_BAND), "LowMidBand", "LOW_MID")]
        [InlineData(typeof(CROSSOVER_BAND), "MidBand", "MID")]
        [InlineData(typeof(CROSSOVER_BAND), "HighMidBand", "HIGH_MID")]
        [InlineData(typeof(CROSSOVER_BAND), "HighBand", "HIGH")]
        // FILTER_TYPE
        [InlineData(typeof(FILTER_TYPE), "Off", "NONE")]
        [InlineData(typeof(FILTER_TYPE), "First", "FIRST")]
        [InlineData(typeof(FILTER_TYPE), "LinkwitzRiley", "LR")]
        [InlineData(typeof(FILTER_TYPE), "Butterworth", "BW")]
        [InlineData(typeof(FILTER_TYPE), "Bessel", "BES")]
        // BLOCK_STATE_CHECKBOX_TYPE
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "BYPASS_ALL", "BYPASSALL")]
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_LINE", "MUTE")]
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_MIC", "MUTE_LINKABLE")]
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_ALL_LINE", "MUTEALL")]
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_ALL_MIC", "MUTEALL_LINKABLE")]
        // PARAMETER_CATEGORY
        [InlineData(typeof(PARAMETER_CATEGORY), "Level", "GAIN")]
        [InlineData(typeof(PARAMETER_CATEGORY), "DefiningFrequency", "FREQUENCY")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Filter", "FREQUENCY")]
        [InlineData(typeof(PARAMETER_CATEGORY), "DefiningTime", "TIME")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Dynamics", "TIME")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Miscellaneous", "MISC")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Advanced", "MISC")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Linking", "LINKING")]
        // BLOCK_CATEGORY
        [InlineData(typeof(BLOCK_CATEGORY), "NONE", "DEFAULT")]
        [InlineData(typeof(BLOCK_CATEGORY), "Input", "INPUT")]
        [InlineData(typeof(BLOCK_CATEGORY), "Output", "OUTPUT")]
        [InlineData(typeof(BLOCK_CATEGORY), "DYNAMIC", "DYNAMICS")]
        [InlineData(typeof(BLOCK_CATEGORY), "FILTER", "FILTERS")]
        [InlineData(typeof(BLOCK_CATEGORY), "MIXER", "MIXERS")]
        [InlineData(typeof(BLOCK_CATEGORY), "ROOMCOMBINE", "PAGING_ROOM_COMBINE")]
        [InlineData(typeof(BLOCK_CATEGORY), "SELECTOR", "SELECTORS")]
        // SYSTEMLEVEL_UNITS
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "Utility", "DEFAULT")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "dB", "DB")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "dBFS", "DBFS")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "dBr", "DBR")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "Hz", "HZ")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "kHz", "KHZ")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "oct", "OCT")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "uSec", "USEC")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "mSec", "MSEC")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "Sec", "SEC")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "Min", "MIN")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "dBPerSec", "DBPERSEC")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "NToOne", "NTO1")]
        [InlineData(typeof(SYSTEMLEVEL_UNITS), "Percent", "PERCENT")]
        // DEVICE_MODEL
        [InlineData(typeof(DEVICE_MODEL), "EMPTY", "DEFAULT")]
        [InlineData(typeof(DEVICE_MODEL), "MODEL_NONE", "DEFAULT")]
        [InlineData(typeof(DEVICE_MODEL), "Invalid", "DEFAULT")]
        [InlineData(typeof(DEVICE_MODEL), "UNDETECTED", "DEFAULT")]
        [InlineData(typeof(DEVICE_MODEL), "HOST", "HAL1")]
        [InlineData(typeof(DEVICE_MODEL), "EXP", "EXP0")]
        [InlineData(typeof(DEVICE_MODEL), "EXP0_BE", "EXP0")]
        [InlineData(typeof(DEVICE_MODEL), "EXP1_BE", "EXP1")]
        // HOST_STATUS
        [InlineData(typeof(HOST_STATUS), "UNKNOWN", "Unknown")]
        [InlineData(typeof(HOST_STATUS), "IDLE", "OK")]
        [InlineData(typeof(HOST_STATUS), "HOST_FW_UPDATE", "HostFirmwareUpdate")]
        [InlineData(typeof(HOST_STATUS), "CONFIGDB_LOAD_FAIL", "ConfigDBFailedToLoad")]
        [InlineData(typeof(HOST_STATUS), "HOST_FAILURE", "HostFailure")]
        [InlineData(typeof(HOST_STATUS), "PERIPHERAL_FW_UPDATE", "PeripheralFirmwareUpdate")]
        [InlineData(typeof(HOST_STATUS), "CONFIG_SUMCHECK_FAIL", "ConfigurationMismatch")]
        [InlineData(typeof(HOST_STATUS), "READER_RX_LOCK_FAILURE", "RADRxLockFailure")]
        [InlineData(typeof(HOST_STATUS), "READER_TX_LOCK_FAILURE", "RADTxLockFailure")]
        [InlineData(typeof(HOST_STATUS), "REMOTE_PORT_POWER_LOW", "RemotePortPowerLow")]
        [InlineData(typeof(HOST_STATUS), "REMOTE_POWER_LOW", "RemotePowerLow")]
        [InlineData(typeof(HOST_STATUS), "PERIPHERAL_FAILURE", "PeripheralFailure")]
        [InlineData(typeof(HOST_STATUS), "DEVICE_NOT_SUPPORTED", "DeviceNotSupported")]
        [InlineData(typeof(HOST_STATUS), "PERIPHERAL_INCOMPATIBLE", "DeviceIncompatible")]
        // DEVICE_STATUS
        [InlineData(typeof(DEVICE_STATUS), "OK", "DEFAULT")]
        [InlineData(typeof(DEVICE_STATUS), "UNINITIALIZED", "DEFAULT")]
        [InlineData(typeof(DEVICE_STATUS), "FW_UPDATE", "FIRMWARE_UPDATING")]
        [InlineData(typeof(DEVICE_STATUS), "DEVICE_MISMATCH", "MISMATCH")]
        [InlineData(typeof(DEVICE_STATUS), "CFG_MISSMATCH", "MISMATCH")]
        [InlineData(typeof(DEVICE_STATUS), "RADRX_FAIL", "RAD_RX_LOCK_FAIL")]
        [InlineData(typeof(DEVICE_STATUS), "RADRXLOCK", "RAD_RX_LOCK_FAIL")]
        [InlineData(typeof(DEVICE_STATUS), "RADTX_FAIL", "RAD_TX_LOCK_FAIL")]
        [InlineData(typeof(DEVICE_STATUS), "RADTXLOCK", "RAD_TX_LOCK_FAIL")]
        [InlineData(typeof(DEVICE_STATUS), "MAXPWR", "REMOTE_PORT_POWER_LOW")]
        [InlineData(typeof(DEVICE_STATUS), "REMOTEMAXPWR", "REMOTE_POWER_LOW")]
        [InlineData(typeof(DEVICE_STATUS), "DEVICE_INCOMPATIBLE", "INCOMPATIBLE")]
        [InlineData(typeof(DEVICE_STATUS), "FW_MISMATCH", "INCOMPATIBLE")]
        [InlineData(typeof(DEVICE_STATUS), "DEVICE_UNSUPPORTED", "UNSUPPORTED")]
        // FAMILY_TYPE
        [InlineData(typeof(FAMILY_TYPE), "NONE", "DEFAULT")]
        [InlineData(typeof(FAMILY_TYPE), "INVALID", "DEFAULT")]
        [InlineData(typeof(FAMILY_TYPE), "UNDEFINED", "DEFAULT")]
        [InlineData(typeof(FAMILY_TYPE), "FAMILY_NONE", "DEFAULT")]
        [InlineData(typeof(FAMILY_TYPE), "ANALOG_IN", "ANALOG_INPUT")]
        [InlineData(typeof(FAMILY_TYPE), "INPUT", "ANALOG_INPUT")]
        [InlineData(typeof(FAMILY_TYPE), "ANALOG_OUT", "ANALOG_OUTPUT")]
        [InlineData(typeof(FAMILY_TYPE), "OUTPUT", "ANALOG_OUTPUT")]
        [InlineData(typeof(FAMILY_TYPE), "DIGITAL_REMOTE", "DR")]
        [InlineData(typeof(FAMILY_TYPE), "DANTE_REMOTE", "DR")]
        [InlineData(typeof(FAMILY_TYPE), "FAMILY_EXP1", "EXP")]
        [InlineData(typeof(FAMILY_TYPE), "EXPANSION_BASIC_ENCHANCED", "EXP")]
        [InlineData(typeof(FAMILY_TYPE), "HOST", "HAL")]
        [InlineData(typeof(FAMILY_TYPE), "LOGIC_IO", "LOGIC")]
        [InlineData(typeof(FAMILY_TYPE), "LOGIC_IN", "LOGIC")]
        [InlineData(typeof(FAMILY_TYPE), "RADIO", "RAD")]
        [InlineData(typeof(FAMILY_TYPE), "Radio", "RAD")]
        [InlineData(typeof(FAMILY_TYPE), "ELSALIX_ADAPTIVE_DANTE", "RAD")]
        [InlineData(typeof(FAMILY_TYPE), "RELAY_OUT", "RELAY")]
        [InlineData(typeof(FAMILY_TYPE), "Xcvr", "DR")]
        [InlineData(typeof(FAMILY_TYPE), "Cobranet", "EXP")]
        [InlineData(typeof(FAMILY_TYPE), "Audio", "LOGIC")]
        [InlineData(typeof(FAMILY_TYPE), "X32psy", "RELAY")]
        // FILTER_TYPE_ORDER
        [InlineData(typeof(FILTER_TYPE_ORDER), "NONE", "OFF")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_1ST", "FIRST_ORDER")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_LR_12", "LR_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_LR_24", "LR_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_LR_36", "LR_36")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_LR_48", "LR_48")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BW_12", "BW_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BW_18", "BW_18")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BW_24", "BW_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BW_30", "BW_30")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BW_36", "BW_36")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BW_42", "BW_42")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BW_48", "BW_48")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BES_12", "BES_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BES_18", "BES_18")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BES_24", "BES_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BES_30", "BES_30")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BES_36", "BES_36")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BES_42", "BES_42")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "_BES_48", "BES_48")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_UNPROCESSED", "OFF")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BU6", "FIRST_ORDER")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_6DB_PER_OCTAVE", "LR_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_12DB_PER_OCTAVE", "LR_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BR12", "BW_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BU18", "BW_18")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BU24", "BW_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BU36", "BW_36")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BL12", "BES_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BL18", "BES_18")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "FILTER_TYPE_ORDER_BL30", "BES_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Wire", "OFF")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "First_Order", "FIRST_ORDER")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Bessel", "LR_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Butterworth", "LR_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Butterworth_Bessel", "LR_36")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Bessel_Butterworth", "LR_48")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Butterworth_BT", "BW_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Asymmetrical", "BW_18")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "BSym", "BW_24")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "BW_Asym", "BW_30")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "BW_Asym2", "BW_36")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "BS_Asym", "BW_42")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "BS_Asym2", "BW_48")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "Linkwitz_Riley", "BES_12")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "LR_Asym", "BES_18")]
        [InlineData(typeof(FILTER_TYPE_ORDER), "LR_Asym2", "BES_24")]
        // BLOCK_TYPE
        [InlineData(typeof(BLOCK_TYPE), "Agc", "AGC")]
        [InlineData(typeof(BLOCK_TYPE), "Compressor", "COMPRESSOR")]
        [InlineData(typeof(BLOCK_TYPE), "Ducker", "DUCKER")]
        [InlineData(typeof(BLOCK_TYPE), "Expander", "EXPANDER")]
        [InlineData(typeof(BLOCK_TYPE), "Gate", "GATE")]
        [InlineData(typeof(BLOCK_TYPE), "Limiter", "LIMITER")]
        [InlineData(typeof(BLOCK_TYPE), "Cut", "CUT")]
        [InlineData(typeof(BLOCK_TYPE), "Shelf", "SHELF")]
        [InlineData(typeof(BLOCK_TYPE), "ParamEQ", "PARAMETRIC_EQ")]
        [InlineData(typeof(BLOCK_TYPE), "GraphicEQ", "GRAPHIC_EQ")]
        [InlineData(typeof(BLOCK_TYPE), "LP24", "XOVER_2WAY_MONO")]
        [InlineData(typeof(BLOCK_TYPE), "HP24", "XOVER_3WAY_MONO")]
        [InlineData(typeof(BLOCK_TYPE), "LP48", "XOVER_4WAY_MONO")]
        [InlineData(typeof(BLOCK_TYPE), "HP48", "XOVER_2WAY_STEREO")]
        [InlineData(typeof(BLOCK_TYPE), "BP24", "XOVER_3WAY_STEREO")]
        [InlineData(typeof(BLOCK_TYPE), "BP48", "XOVER_4WAY_STEREO")]
        [InlineData(typeof(BLOCK_TYPE), "LP12", "ALL_PASS")]
        [InlineData(typeof(BLOCK_TYPE), "Test_HornEqBow", "CDHORN_EQ")]
        [InlineData(typeof(BLOCK_TYPE), "Level", "LEVEL")]
        [InlineData(typeof(BLOCK_TYPE), "DelaySimple", "DELAY_SIMPLE")]
        [InlineData(typeof(BLOCK_TYPE), "DelayDistance", "DELAY_DISTANCE")]
        [InlineData(typeof(BLOCK_TYPE), "DelayVideo", "DELAY_VIDEO")]
        [InlineData(typeof(BLOCK_TYPE), "Meter", "METER")]
        [InlineData(typeof(BLOCK_TYPE), "PinkNoiseSimple", "NOISE_SIMPLE")]
        [InlineData(typeof(BLOCK_TYPE), "PinkNoiseRamped", "NOISE_RAMPED")]
        [InlineData(typeof(BLOCK_TYPE), "PinkNoiseSwept", "NOISE_SWEPT")]
        [InlineData(typeof(BLOCK_TYPE), "SineWaveSimple", "SINE")]
        [InlineData(typeof(BLOCK_TYPE), "Mixer", "MIXER")]
        [InlineData(typeof(BLOCK_TYPE), "MatrixMixer", "MATRIX_MIXER")]
        [InlineData(typeof(BLOCK_TYPE), "AutoMixer", "GAINSHARE_AUTO_MIXER")]
        [InlineData(typeof(BLOCK_TYPE), "AutoMatrixMixer", "GAINSHARE_AUTO_MATRIX_MIXER")]
        [InlineData(typeof(BLOCK_TYPE), "Test_DPB", "DIST_PROG_BUS")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingStation", "PAGING_STATION")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingStationLevel", "PAGING_STATION_LEVEL")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingStationComp", "PAGING_STATION_COMP")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingStationPEQ", "PAGING_STATION_PEQ")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingZone", "PAGING_ZONE")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_EmergencyZoneToPagingZone", "PAGING_ZONE_EMERG")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_ZoneProcessor", "ZONE_PROCESSOR")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PriorityMuteMixer", "ZONE_PROCESSOR_PRIORITY_SELECTOR")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingZoneLevel", "ZONE_PROCESSOR_LEVEL")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_EmergencyZone", "ZONE_PROCESSOR_PAGING_ZONE")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_RoomCombine", "ROOM_COMBINE_PROCESSOR")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_RoomProcessor", "ROOM_PROCESSOR")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_AutoMixer", "ROOM_PROCESSOR_AUTOMIXER")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingZoneMixerMono", "ROOM_PROCESSOR_MIXER")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_SelectorMono", "ROOM_PROCESSOR_SELECTOR")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingZoneLevelFixed", "ROOM_PROCESSOR_LEVEL")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PagingZoneLevelFixedMono", "ROOM_PROCESSOR_PAGING_ZONE")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_SelectorStereo", "SELECTOR")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_PrioritySelectorStereo", "PRIORITY_SELECTOR")]
        [InlineData(typeof(BLOCK_TYPE), "Paging_RouterMono", "ROUTER")]
        [InlineData(typeof(BLOCK_TYPE), "HalAnalogInput", "FIXED_ANALOG_INPUT")]
        [InlineData(typeof(BLOCK_TYPE), "HalAnalogOutput", "FIXED_ANALOG_OUTPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Radline_DigInput_Proc_1", "RAD_LINE_INPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Radline_DigInput_Proc_2", "RAD_DIGITAL_INPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Radline_DigInput_Proc_3", "RAD_MIX_INPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Radline_DigOutput_Proc_1", "RAD_LINE_OUTPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Radline_DigOutput_Proc_2", "RAD_DIGITAL_OUTPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Radline_AnalogInput", "RAD16_INPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Radline_MicInput", "RAD_MIC_INPUT")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Remote_Pager1", "PAGER1")]
        [InlineData(typeof(BLOCK_TYPE), "Test_Remote_Pager2", "PAGER1_MIC_INPUT")]
        public void AliasEqualsTheValueItStandsFor(Type enumType, string alias, string value)
        {
            Assert.Equal(Enum.Parse(enumType, value), Enum.Parse(enumType, alias));
        }

        [Fact]
        public void DeviceWindowSettingsAreThePropertySetFlags()
        {
            Assert.Equal(DEVICE_PROPERTYSET.Name, DEVICE_PROPERTY.NAME);
            Assert.Equal(DEVICE_PROPERTYSET.NameAndLocate, DEVICE_PROPERTY.LOCATE);
            Assert.Equal(DEVICE_PROPERTYSET.StatusAndHealth, DEVICE_PROPERTY.STATUS);
            Assert.Equal(DEVICE_PROPERTYSET.LEDSettings, DEVICE_PROPERTY.LEDSETTING);
            Assert.Equal(DEVICE_PROPERTYSET.BacklightSettings, DEVICE_PROPERTY.BACKLIGHT);
            Assert.Equal(DEVICE_PROPERTYSET.IOChannels, DEVICE_PROPERTY.REFERENCING_CHANNELS);
        }

        [Fact]
        public void NamesOnlyHalogenUsesAreNewValues()
        {
            // The view models never produce these: they are past the values they do
            Assert.True((int)BLOCK_TYPE.CHAIN_ZONE_GROUP > (int)BLOCK_TYPE.SUM);
            Assert.True((int)FAMILY_TYPE.ADAT > (int)FAMILY_TYPE.RELAY);
            Assert.True((int)DEVICE_MODEL.FORTE > (int)DEVICE_MODEL.RelayOut);
            Assert.Equal(0, (int)(DEVICE_STATUS.PARTIAL & (DEVICE_STATUS.HOST_FIRMWARE_UPDATING | DEVICE_STATUS.FIRMWARE_UPDATING | DEVICE_STATUS.MISMATCH
                | DEVICE_STATUS.RAD_RX_LOCK_FAIL | DEVICE_STATUS.RAD_TX_LOCK_FAIL | DEVICE_STATUS.REMOTE_PORT_POWER_LOW | DEVICE_STATUS.REMOTE_POWER_LOW
                | DEVICE_STATUS.FAILURE | DEVICE_STATUS.INCOMPATIBLE | DEVICE_STATUS.UNSUPPORTED | DEVICE_STATUS.HOST_COM_TIMEOUT)));
        }
    }
}
