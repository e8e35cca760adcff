/*
 * Checks that ConfigManager keeps a configuration through a save and a fresh open. Each test
 * builds one with New for a host model, changes settings, notes, devices or controls, saves it
 * into a per-test temporary directory and reads it back. Reopen is the shared round trip: it
 * disposes the manager that wrote the file and opens the same path in a new one, so the assertions
 * after it see only what reached the file. Ports picks a device's ports by port type, which is how
 * the tests reach the numbered ports that devices are put on.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards, so every test gets an
    /// empty directory of its own and leaves nothing behind.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// Model IDs handed to New and SetDeviceModel and compared with ModelID; the port-type IDs
        /// on the next line are matched against DevicePortTypeID.
        /// </summary>
        private const uint HAL1 = 301, HAL2 = 302, HAL3 = 303, EXP1 = 401, RAD1 = 1, DR2 = 202;
        private const uint RAD_PORT = 1, EXP_PORT = 3;
        /// <summary>
        /// The "N" format writes the GUID as 32 hex digits without hyphens, so the directory name
        /// differs per instance and tests running side by side don't share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ModelTests." + Guid.NewGuid().ToString("N"));

        public ModelTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Recursive, so the saved .cfg files and any backup made beside them go with the
            // directory.
            Directory.Delete(_dir, true);
        }

        private static ConfigManager NewConfig(uint model)
        {
            ConfigManager cm = new ConfigManager();
            // A new configuration has no file yet: Filename is empty and IsDirty is false until
            // something changes.
            cm.New(model);
            return cm;
        }

        private static DevicePort[] Ports(Device device, uint portType)
        {
            return device.DevicePorts.Where(p => p.DevicePortTypeID == portType).ToArray();
        }

        /// <summary>
        /// The filename is read before Dispose because the old manager is not used again; the false
        /// argument asks Open for no upgrade, and any result other than NoErrors fails the test.
        /// </summary>
        private ConfigManager Reopen(ConfigManager cm)
        {
            string file = cm.Filename;
            cm.Dispose();
            ConfigManager reopened = new ConfigManager();
            Assert.Equal(ConfigFileReturn.NoErrors, reopened.Open(file, false));
            return reopened;
        }

        #region files
        [Fact]
        public void NewHostsAreSavedAndReopened()
        {
            foreach (uint model in new[] { HAL1, HAL2, HAL3 })
            {
                ConfigManager cm = NewConfig(model);
                Assert.Equal(model, cm.ConfiguredHost.ModelID);
                // The HAL1 model gets 4 ports of RAD_PORT type and the other two models get 8;
                // each model has exactly one expansion port.
                Assert.Equal(model == HAL1 ? 4 : 8, Ports(cm.ConfiguredHost, RAD_PORT).Length);
                Assert.Single(Ports(cm.ConfiguredHost, EXP_PORT));
                Assert.False(cm.IsDirty);
                Assert.Equal("", cm.Filename);

                // Counted before saving so the reopened host can be compared with what the new
                // configuration had.
                int audioPorts = cm.ConfiguredHost.AudioPorts.Count;
                cm.Notes.Text = "Hall " + model;
                cm.SaveAs(Path.Combine(_dir, model + ".cfg"), true);
                ConfigManager reopened = Reopen(cm);
                Assert.Equal(model, reopened.ConfiguredHost.ModelID);
                Assert.Equal("Hall " + model, reopened.Notes.Text);
                Assert.Equal(audioPorts, reopened.ConfiguredHost.AudioPorts.Count);
                reopened.Dispose();
            }
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            ConfigManager cm = NewConfig(HAL1);
            cm.SaveAs(Path.Combine(_dir, "settings.cfg"), true);
            // Changes made after SaveAs set IsDirty; Save writes them to the same file and clears
            // it.
            cm.BootBehavior = 1;
            cm.MeterPeakHold = 12;
            Assert.True(cm.IsDirty);
            cm.Save();
            Assert.False(cm.IsDirty);

            ConfigManager reopened = Reopen(cm);
            Assert.Equal(1u, reopened.BootBehavior);
            Assert.Equal(12u, reopened.MeterPeakHold);
            reopened.Dispose();
        }

        [Fact]
        public void ChangeNotSavedIsNotInTheFile()
        {
            ConfigManager cm = NewConfig(HAL1);
            cm.SaveAs(Path.Combine(_dir, "unsaved.cfg"), true);
            cm.Notes.Text = "not saved";
            // Both changes stay in memory only, so the file written by SaveAs still has empty
            // notes and nothing on the first port.
            Ports(cm.ConfiguredHost, RAD_PORT)[0].SetDeviceModel(RAD1);

            ConfigManager reopened = Reopen(cm);
            Assert.Equal("", reopened.Notes.Text);
            Assert.Null(Ports(reopened.ConfiguredHost, RAD_PORT)[0].ConfiguredDevice);
            reopened.Dispose();
        }

        [Fact]
        public void OlderFileIsUpgradedOnlyWhenForced()
        {
            string file = Path.Combine(_dir, "old.cfg");
            ConfigManager cm = NewConfig(HAL1);
            cm.SaveAs(file, true);
            cm.Dispose();
            // The using block closes the connection before ConfigManager opens the file again.
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                new SQLiteCommand("UPDATE Configuration SET Revision = 0, Build = 101;", conn).ExecuteNonQuery();
            }

            cm = new ConfigManager();
            Assert.Equal("1.0.0.101", cm.ReadConfigVersion(file).ToString());
            // That version is too low for an Open without forcing, so the call returns
            // VersionTooLow.
            Assert.Equal(ConfigFileReturn.VersionTooLow, cm.Open(file, false));
            string backup = null;
            Assert.True(cm.Backup(file, ref backup));
            Assert.Equal("1.0.0.101", cm.ReadConfigVersion(backup).ToString());
            Assert.Equal(ConfigFileReturn.NoErrors, cm.Open(file, true));
            Assert.Equal("1.0.1.0", cm.ReadConfigVersion(file).ToString());
            Assert.Equal(HAL1, cm.ConfiguredHost.ModelID);
            cm.Dispose();
        }

        [Fact]
        public void FilesThatAreNotConfigurationsAreRefused()
        {
            string text = Path.Combine(_dir, "notes.txt");
            File.WriteAllText(text, "not a configuration");
            ConfigManager cm = NewConfig(HAL1);

            // Text that is not a configuration and a path that does not exist give the same
            // result, and neither failed open replaces the HAL1 host already loaded.
            Assert.Equal(ConfigFileReturn.ConfigReturn_NotARoosterConfiguration, cm.Open(text, false));
            Assert.Equal(ConfigFileReturn.ConfigReturn_NotARoosterConfiguration, cm.Open(Path.Combine(_dir, "missing.cfg"), false));
            Assert.Equal(HAL1, cm.ConfiguredHost.ModelID);
            cm.Dispose();
        }
        #endregion

        #region hardware
        [Fact]
        public void DevicesOnPortsAreSavedAsLeft()
        {
            ConfigManager cm = NewConfig(HAL1);
            cm.SaveAs(Path.Combine(_dir, "devices.cfg"), true);
            DevicePort[] rads = Ports(cm.ConfiguredHost, RAD_PORT);
            DevicePort exp = Ports(cm.ConfiguredHost, EXP_PORT)[0];

            // Putting the expansion model on the expansion port raises InputExpCount to 1.
            exp.SetDeviceModel(EXP1);
            Assert.Equal(1, cm.InputExpCount);
            rads[0].SetDeviceModel(RAD1);
            rads[1].SetDeviceModel(RAD1);
            rads[2].SetDeviceModel(DR2);
            Assert.IsType<SBR>(rads[0].ConfiguredDevice);
            DR remote = Assert.IsType<DR>(rads[2].ConfiguredDevice);
            // A DR starts with a non-empty first control list.
            Assert.NotEmpty(remote.DeviceControls[0][0].Controls[0]);
            Assert.True(cm.IsDirty);

            Device rad = rads[0].ConfiguredDevice;
            rad.Name = "Lectern";
            int moves = 0;
            rad.OnMove += () => moves++;
            // Port trace: after Move the ports hold null, RAD1, DR2, Lectern; Swap exchanges the
            // RAD1 and the remote, giving null, DR2, RAD1, Lectern; RemoveDevice clears the third,
            // so the file holds null, DR2, null, Lectern. Only the Move raises OnMove on the
            // Lectern device.
            rad.Move(rads[3], true);
            Assert.Null(rads[0].ConfiguredDevice);
            rads[1].ConfiguredDevice.Swap(remote, true);
            Assert.Same(remote, rads[1].ConfiguredDevice);
            // The expansion device has RAD_PORT ports of its own; the device placed there is read
            // back through the expansion after reopening.
            Ports(exp.ConfiguredDevice, RAD_PORT)[0].SetDeviceModel(RAD1);
            rads[2].RemoveDevice();
            Assert.Equal(1, moves);
            cm.Save();
            Assert.False(cm.IsDirty);

            ConfigManager reopened = Reopen(cm);
            DevicePort[] ports = Ports(reopened.ConfiguredHost, RAD_PORT);
            Assert.Null(ports[0].ConfiguredDevice);
            Assert.IsType<DR>(ports[1].ConfiguredDevice);
            Assert.Null(ports[2].ConfiguredDevice);
            Assert.Equal("Lectern", ports[3].ConfiguredDevice.Name);
            Device expansion = Ports(reopened.ConfiguredHost, EXP_PORT)[0].ConfiguredDevice;
            Assert.Equal(EXP1, expansion.ModelID);
            Assert.Equal(RAD1, Ports(expansion, RAD_PORT)[0].ConfiguredDevice.ModelID);
            reopened.Dispose();
        }

        [Fact]
        public void RemoteControlListIsEditedAndKept()
        {
            ConfigManager cm = NewConfig(HAL1);
            cm.SaveAs(Path.Combine(_dir, "remote.cfg"), true);
            DevicePort port = Ports(cm.ConfiguredHost, RAD_PORT)[0];
            port.SetDeviceModel(DR2);
            DeviceControl controls = port.ConfiguredDevice.DeviceControls[0].First();
            // The mode index is chosen before the list is cleared and refilled, and it is checked
            // again after reopening.
            controls.SelectedModeIndex = 4;
            ControlList list = controls.Controls[0];
            list.Clear();

            Control first = list.AddControl(ControlType.Boolean);
            Control second = list.AddControl(ControlType.Boolean);
            Control third = list.AddControl(ControlType.Boolean);
            // Order trace: added as first, second, third; MoveUp on third gives first, third,
            // second; MoveDown on first gives third, first, second; Remove leaves third, first.
            third.MoveUp();
            first.MoveDown();
            second.Remove();
            Assert.Equal(new[] { third, first }, list.ToArray());
            third.ControlTypeID = (uint)ControlType.Command;
            // One character over MaxNameLength gives TooLong, and angle brackets count as invalid
            // characters.
            Assert.Equal(NameValidation.TooLong, third.NameIsValid(new string('x', third.MaxNameLength + 1)));
            Assert.Equal(NameValidation.InvalidCharacters, third.NameIsValid("Scene<1>"));
            third.Name = "Scene";
            cm.Save();

            ConfigManager reopened = Reopen(cm);
            DeviceControl read = Ports(reopened.ConfiguredHost, RAD_PORT)[0].ConfiguredDevice.DeviceControls[0].First();
            Assert.Equal(4u, read.SelectedModeIndex);
            // Only the last two names are compared, so items ahead of them in the read list do not
            // affect the check.
            Assert.Equal(new[] { "Scene", first.Name }, read.Controls[0].Select(c => c.Name).Skip(read.Controls[0].Count - 2));
            Assert.Equal((uint)ControlType.Command, read.Controls[0].Single(c => c.Name == "Scene").ControlTypeID);

            // The copy is pasted onto the second port and then deleted; the pasted device keeps
            // the model and the control types, and the copied device stays on its own port.
            Device clip = ProcessingTests.ClipboardCopy(read.ParentDevice);
            DevicePort other = Ports(reopened.ConfiguredHost, RAD_PORT)[1];
            other.Paste(clip);
            clip.Delete();
            Assert.Equal(DR2, other.ConfiguredDevice.ModelID);
            Assert.Equal(read.Controls[0].Select(c => c.ControlTypeID), other.ConfiguredDevice.DeviceControls[0][0].Controls[0].Select(c => c.ControlTypeID));
            Assert.NotNull(read.ParentDevice.ParentPort.ConfiguredDevice);
            reopened.Dispose();
        }

        [Fact]
        public void NamesAreValidated()
        {
            ConfigManager cm = NewConfig(HAL1);
            DevicePort[] rads = Ports(cm.ConfiguredHost, RAD_PORT);
            rads[0].SetDeviceModel(RAD1);
            rads[1].SetDeviceModel(RAD1);
            Device rad = rads[0].ConfiguredDevice;

            Assert.Equal(NameValidation.OK, rad.NameIsValid("Stage Left"));
            Assert.Equal(NameValidation.TooLong, rad.NameIsValid(new string('x', rad.MaxNameLength + 1)));
            Assert.Equal(NameValidation.TooShort, rad.NameIsValid(" "));
            Assert.Equal(NameValidation.InvalidCharacters, rad.NameIsValid("Stage<Left>"));
            // Giving the first device the name the second device already has is reported as
            // NOT_UNIQUE.
            Assert.Equal(NameValidation.NOT_UNIQUE, rad.NameIsValid(rads[1].ConfiguredDevice.Name));
            cm.Dispose();
        }

        [Fact]
        public void DevicePeripheralSettingsAreKept()
        {
            ConfigManager cm = NewConfig(HAL1);
            cm.SaveAs(Path.Combine(_dir, "peripherals.cfg"), true);
            DevicePort[] rads = Ports(cm.ConfiguredHost, RAD_PORT);
            rads[0].SetDeviceModel(RAD1);
            rads[1].SetDeviceModel(DR2);
            SBR sbr = (SBR)rads[0].ConfiguredDevice;
            DR dr = (DR)rads[1].ConfiguredDevice;
            // A new SBR has LEDIntensity 1; the changed SBR and DR settings must all come back
            // after reopening.
            Assert.Equal(1u, sbr.LEDIntensity);
            sbr.LEDIntensity = 5;
            sbr.LEDOffAtMin = true;
            dr.Timeout = 60;
            dr.BacklightMax = 0.5f;
            cm.Save();

            ConfigManager reopened = Reopen(cm);
            rads = Ports(reopened.ConfiguredHost, RAD_PORT);
            Assert.Equal(5u, ((SBR)rads[0].ConfiguredDevice).LEDIntensity);
            Assert.True(((SBR)rads[0].ConfiguredDevice).LEDOffAtMin);
            Assert.Equal(60u, ((DR)rads[1].ConfiguredDevice).Timeout);
            Assert.Equal(0.5f, ((DR)rads[1].ConfiguredDevice).BacklightMax);
            reopened.Dispose();
        }
        #endregion
    }
}
