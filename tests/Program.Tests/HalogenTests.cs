/*
 * Tests the parts of the desktop application that need no WPF window. ApplicationInstanceManager
 * allows one instance per name and user: a later start hands its command line to the first,
 * reached through a loopback port derived from the name, and then reports itself as not first.
 * HelpManager's update check is pointed, through its static UpdateCheckAddress, at a local
 * HttpListener serving a version text, and the address is reset on Dispose. The string table tests
 * call StringTable.Load before any SH lookup, and the enum tests pin which enum names share a
 * value and which enums may have no second names at all.
 */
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
            // A Guid makes the name unique, so no other test or running copy holds it.
            string name = "HalogenTest." + Guid.NewGuid();
            string[] received = null;
            // Set by the first instance's callback, which can run on another thread; the test
            // waits on it rather than reading received straight away.
            ManualResetEvent handedOver = new ManualResetEvent(false);

            // The first call claims the name and keeps listening; its callback receives the
            // arguments of any later start.
            bool first = ApplicationInstanceManager.CreateSingleInstance(name, new[] { "Halogen.exe" }, (sender, args) =>
            {
                received = args.CommandLineArgs;
                handedOver.Set();
            });
            // Same name: this call reaches the first instance, hands over its arguments, including
            // a path with a space, and returns false.
            bool second = ApplicationInstanceManager.CreateSingleInstance(name, new[] { "Halogen.exe", @"C:\Configs\Room A.cfg" }, (sender, args) => { });

            Assert.True(first);
            Assert.False(second);
            // The handover can land after the second call returns, so the test waits up to 10 s
            // before reading received.
            Assert.True(handedOver.WaitOne(10000));
            // The argument array arrives whole and in order; the space in 'Room A.cfg' does not
            // split it.
            Assert.Equal(new[] { "Halogen.exe", @"C:\Configs\Room A.cfg" }, received);
        }

        [Fact]
        public void EachLaterStartIsHandedOverInTurn()
        {
            string name = "HalogenTest." + Guid.NewGuid();
            int count = 0;
            // AutoResetEvent resets after each successful WaitOne, so each pass of the loop waits
            // for its own handover.
            AutoResetEvent handedOver = new AutoResetEvent(false);

            Assert.True(ApplicationInstanceManager.CreateSingleInstance(name, new string[0], (sender, args) =>
            {
                Interlocked.Increment(ref count);
                handedOver.Set();
            }));
            // Three later starts one after another: each must return false and be delivered before
            // the next begins.
            for (int i = 0; i < 3; i++)
            {
                // Only the first instance's callback is used, so the later starts pass null.
                Assert.False(ApplicationInstanceManager.CreateSingleInstance(name, new[] { i.ToString() }, null));
                Assert.True(handedOver.WaitOne(10000));
            }
            // Interlocked because the callback can run off the test thread; three starts must give
            // exactly three calls.
            Assert.Equal(3, count);
        }

        [Fact]
        public void ApplicationsOfOtherNamesAreFirstInstancesToo()
        {
            // Two fresh names give two first instances: holding one name does not block another.
            Assert.True(ApplicationInstanceManager.CreateSingleInstance("HalogenTest." + Guid.NewGuid(), new string[0], null));
            Assert.True(ApplicationInstanceManager.CreateSingleInstance("HalogenTest." + Guid.NewGuid(), new string[0], null));
        }

        [Fact]
        public void PortIsTheSameForTheSameNameAndBelowTheEphemeralPorts()
        {
            // The instance name includes the user name, so each user gets an instance of their
            // own.
            string instanceName = ApplicationInstanceManager.GetInstanceName("Halogen");

            Assert.Contains(Environment.UserName, instanceName);
            // The port is computed from the name alone: two calls agree, and it falls within 20000
            // to 29999.
            Assert.Equal(ApplicationInstanceManager.GetPort(instanceName), ApplicationInstanceManager.GetPort(instanceName));
            Assert.InRange(ApplicationInstanceManager.GetPort(instanceName), 20000, 29999);
        }

        [Fact]
        public void ProgramHoldingThePortIsNotTakenForTheFirstInstance()
        {
            string name = "HalogenTest." + Guid.NewGuid();
            // Occupies the port this name maps to before any instance exists.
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

                // Whatever answers on the port, this start must still count as the first instance.
                Assert.True(ApplicationInstanceManager.CreateSingleInstance(name, new[] { "x" }, null));
            }
            finally
            {
                // Stopped in finally so the port is freed even if the assert fails.
                other.Stop();
            }
        }
    }

    /// <summary>
    /// xunit makes a new instance of this class for each test and disposes it afterwards, so every
    /// test gets its own listener and port.
    /// </summary>
    public class UpdateCheckTests : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _address;
        /// <summary>
        /// The text served at the version path; a test may change it while the serving thread is
        /// running.
        /// </summary>
        private string _latestVersion = "1.2.0.0";

        public UpdateCheckTests()
        {
            // Port 0 lets the system pick a free port; the probe is stopped at once so
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The address the update check is pointed at; any other path under the same prefix is
            // answered with 404.
            _address = "http://127.0.0.1:" + port + "/halogen/version.txt";
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            // Serving runs on a background thread because GetContext blocks until a request
            // arrives.
            Thread serve = new Thread(serveVersion);
            serve.IsBackground = true;
            serve.Start();
        }

        public void Dispose()
        {
            // Closing the listener makes the blocked GetContext throw, which ends the serving
            // thread through its catch.
            _listener.Close();
            // The address is static, so it is put back to its setting for the next test.
            HelpManager.UpdateCheckAddress = null;
        }

        private void serveVersion()
        {
            try
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context = _listener.GetContext();
                    // Only the exact version path counts; every other path gets 404 and 'not
                    // found'.
                    bool known = context.Request.Url.AbsolutePath == "/halogen/version.txt";
                    // The version goes out with a trailing CRLF, so the reader has to cope with
                    // the line end.
                    byte[] body = Encoding.UTF8.GetBytes(known ? _latestVersion + "\r\n" : "not found");
                    context.Response.StatusCode = known ? 200 : 404;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response sends it; the loop then waits for the next request.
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

            // A version equal to the served one means no update, and so does a higher major
            // number.
            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 2, 0, 0)));
            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(2, 0, 0, 0)));
        }

        [Fact]
        public void UnreadableAddressOrVersionGivesNoUpdate()
        {
            // The missing path gets a 404: no version and no update.
            HelpManager.UpdateCheckAddress = _address.Replace("version.txt", "missing.txt");
            Assert.Null(HelpManager.GetLatestVersion());
            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 0, 0, 0)));

            // Served text that is not a version must give the same result as a failed fetch.
            _latestVersion = "not a version";
            HelpManager.UpdateCheckAddress = _address;
            Assert.Null(HelpManager.GetLatestVersion());
            Assert.False(HelpManager.CheckWebForUpdates(false, new ElsalixVersion(1, 0, 0, 0)));
        }

        [Fact]
        public void UpdateAddressIsASettingUntilSet()
        {
            // Setting null drops the override; reading the property then gives an http address
            // other than the test server's.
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
            // Load fills the table SH reads from; xunit sets no order between tests, so each test
            // loads it for itself.
            StringTable.Load();

            // SH.Format fills the placeholders of an entry: a version in one, a file name and a
            // folder in the other.
            Assert.Equal("Halogen", SH.Get("String.App_Product"));
            Assert.Equal("Halogen 1.0.0.0 is available", SH.Format(SH.Get("String.WebCheck_UpdateAvailable_Prompt"), new ElsalixVersion(1, 0, 0, 0)));
            Assert.Equal("Room A.cfg in C:\\Configs could not be opened.", SH.Format(SH.Get("String.PromptWin.FileOps_FileOpenFailed_PromptDetail"), "Room A.cfg", "C:\\Configs"));
            // An entry may hold empty text, and Get must return exactly that.
            Assert.Equal(string.Empty, SH.Get("String.Paging.Station.Status.None"));
        }

        [Fact]
        public void ConfigurationFilesAreCfg()
        {
            StringTable.Load();

            // without a dot, as PH compares it; the dialogs build "Halogen configuration (*.cfg)|*.cfg" from it
            Assert.Equal("cfg", SH.Get("String.App_ConfigExt"));
            // A name made of the temp seed, '1', a dot and the extension, under the 250-character
            // limit, must pass the path check for that extension.
            Assert.Equal(PATH_CHECK_RESULT.Ok, PH.IsValidFilePath(SH.Get("String.App_TempFileSeed") + "1." + SH.Get("String.App_ConfigExt"), 250, SH.Get("String.App_ConfigExt"), false));
        }

        [Fact]
        public void EveryBlockTypeHasAName()
        {
            StringTable.Load();

            // Block_VM and the palette look a block's name up by a key built from its type
            foreach (BLOCK_TYPE type in Enum.GetValues(typeof(BLOCK_TYPE)))
            {
                // Each block type's name key is built by formatting its enum name into
                // Block_Name_Format.
                string key = SH.Format(SH.Get("String.Processing.Block_Name_Format"), type.ToString());
                // The check treats a lookup that returns its own key as a block type without a
                // name.
                Assert.NotEqual(key, SH.Get(key));
            }
            // One type is also checked against its actual text.
            Assert.Equal("Parametric EQ", SH.Get(SH.Format(SH.Get("String.Processing.Block_Name_Format"), BLOCK_TYPE.PARAMETRIC_EQ.ToString())));
        }

        [Fact]
        public void DashedLineGoesOnANewLine()
        {
            // On empty text no new line is started; otherwise a line break comes before '- '.
            Assert.Equal("- first", SH.AppendOnNewLine_Dash(string.Empty, "first"));
            Assert.Equal("Status" + Environment.NewLine + "- RAD lost its link", SH.AppendOnNewLine_Dash("Status", "RAD lost its link"));
        }
    }

    /// <summary>
    /// The cases hold names as strings that are parsed at run time, so a renamed or removed member
    /// fails its own case rather than stopping the build.
    /// </summary>
    public class HalogenEnumTests
    {
        // Each name 007 compares a view model's value with, beside the name of the value it stands for
        // (read from the enums as built, so a changed value shows here)
        [Theory]
        // ACTIVE_ROOMCOMBINE_WORKSPACE
        [InlineData(typeof(ACTIVE_ROOMCOMBINE_WORKSPACE), "CASCADE_WORKSPACE", "LayoutAndControl")]
        [InlineData(typeof(ACTIVE_ROOMCOMBINE_WORKSPACE), "PROCESSING_WORKSPACE", "RoomProcessors")]
        [InlineData(typeof(ACTIVE_ROOMCOMBINE_WORKSPACE), "Detail", "RoomProcessors")]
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
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_LINE", "MUTE_LINKABLE")]
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_MIC", "MUTE")]
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_ALL_LINE", "MUTEALL_LINKABLE")]
        [InlineData(typeof(BLOCK_STATE_CHECKBOX_TYPE), "MUTE_ALL_MIC", "MUTEALL")]
        // PARAMETER_CATEGORY
        [InlineData(typeof(PARAMETER_CATEGORY), "Level", "GAIN")]
        [InlineData(typeof(PARAMETER_CATEGORY), "DefiningFrequency", "FREQUENCY")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Filter", "FREQUENCY")]
        [InlineData(typeof(PARAMETER_CATEGORY), "DefiningTime", "TIME")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Dynamics", "TIME")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Miscellaneous", "MISC")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Advanced", "MISC")]
        [InlineData(typeof(PARAMETER_CATEGORY), "Linking", "LINKING")]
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
        public void AliasEqualsTheValueItStandsFor(Type enumType, string alias, string value)
        {
            // Enum.Parse turns each name into its value and the two values must be equal; a name
            // the enum lacks makes Parse throw, which fails that case too.
            Assert.Equal(Enum.Parse(enumType, value), Enum.Parse(enumType, alias));
        }

        // The enums whose names are read as text: block and palette names (Block_Name_Format, Palette_Name_Format),
        // model and family names and port paths, the model templates ExpansionTemplateSelector finds, the visual
        // states of the palette, colour bands, drop targets and I/O controls, the device status shown. A value
        // with two names prints as either of them, so these enums have no second names: 007 spells their values
        // as 005 does
        [Theory]
        [InlineData(typeof(ACTIVE_WORKSPACE))]
        [InlineData(typeof(BLOCK_CATEGORY))]
        [InlineData(typeof(BLOCK_TYPE))]
        [InlineData(typeof(CHANNEL_DIRECTION))]
        [InlineData(typeof(DEVICE_MODEL))]
        [InlineData(typeof(DEVICE_STATUS))]
        [InlineData(typeof(FAMILY_TYPE))]
        [InlineData(typeof(UI_DND_HIGHLIGHT_STATE))]
        public void EachNameOfAnEnumReadAsTextPrintsAsItself(Type enumType)
        {
            // DEVICE_MODEL.NONE = DEFAULT is 005's own (older than Halogen): that value prints as either name
            string[] modelNoneNames = { "DEFAULT", "NONE" };
            // Mismatches are collected first so that one failing run lists every wrong name at
            // once.
            var wrong = new System.Collections.Generic.List<string>();

            // GetNames lists every name, second names included, so each is tested.
            foreach (string name in Enum.GetNames(enumType))
            {
                // Parse then GetName: a name that shares its value with another may come back as
                // that other name.
                string printed = Enum.GetName(enumType, Enum.Parse(enumType, name));
                // For DEVICE_MODEL, NONE and DEFAULT each accept the other as their printed name;
                // every other name must print as itself.
                bool ok = enumType == typeof(DEVICE_MODEL) && Array.IndexOf(modelNoneNames, name) >= 0
                    ? Array.IndexOf(modelNoneNames, printed) >= 0
                    : printed == name;
                if (!ok)
                    wrong.Add(name + " prints as " + printed);
            }

            Assert.Empty(wrong);
        }

        [Fact]
        public void DeviceWindowSettingsAreThePropertySetFlags()
        {
            // Each named property set must equal the DEVICE_PROPERTY flag listed beside it.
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
            // The same holds for FAMILY_TYPE and DEVICE_MODEL: the new names' values lie past
            // RELAY and RelayOut.
            Assert.True((int)FAMILY_TYPE.ADAT > (int)FAMILY_TYPE.RELAY);
            Assert.True((int)DEVICE_MODEL.FORTE > (int)DEVICE_MODEL.RelayOut);
            // PARTIAL must share no bit with any of these status flags, so a status holding
            // PARTIAL together with one of them can still be told apart.
            Assert.Equal(0, (int)(DEVICE_STATUS.PARTIAL & (DEVICE_STATUS.HOST_FIRMWARE_UPDATING | DEVICE_STATUS.FIRMWARE_UPDATING | DEVICE_STATUS.MISMATCH
                | DEVICE_STATUS.RAD_RX_LOCK_FAIL | DEVICE_STATUS.RAD_TX_LOCK_FAIL | DEVICE_STATUS.REMOTE_PORT_POWER_LOW | DEVICE_STATUS.REMOTE_POWER_LOW
                | DEVICE_STATUS.FAILURE | DEVICE_STATUS.INCOMPATIBLE | DEVICE_STATUS.UNSUPPORTED | DEVICE_STATUS.HOST_COM_TIMEOUT)));
        }
    }
}
