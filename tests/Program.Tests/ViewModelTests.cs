/*
 * End-to-end tests drive the program's view models as its views would, with no windows shown:
 * commands are executed directly, each window is answered by listening on a messenger for its
 * token, and drag and drop is replayed through IDragSource and IDropTarget. Every test shares the
 * one program root reached through VMLocator, so the collection runs them one at a time, and most
 * start a fresh configuration with New through NewHal1. Each test instance has its own temp folder
 * and collects every OOPS raised through GH.OopsCalled. Dispose detaches the instance's messenger
 * listeners and deletes the folder. SaveAsAndOpen writes the configuration and reads it back, so
 * checks after it test what the file kept.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.Properties;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;
using Elsalix.Rooster.ViewModel.Windows.Property.Framework;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Paging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;
using Elsalix.VelveTia.Utilities;
using GalaSoft.MvvmLight.Messaging;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Program.Tests
{
    // One program root (VMLocator.MainStatic), one user preferences file and one log: the view model
    // tests run alone, one after another.
    [CollectionDefinition("View models", DisableParallelization = true)]
    public class ViewModelCollection : ICollectionFixture<ViewModelRoot> { }

    // Disposes the program's root after the last view model test, as the application does when it closes:
    // the configuration manager closes its working copy.
    public class ViewModelRoot : IDisposable
    {
        public void Dispose()
        {
            VMLocator.Dispose();
        }
    }

    [Collection("View models")]
    public class ViewModelTests : IDisposable
    {
        /// <summary>
        /// Holds one unregister action per messenger listener this test added. Dispose runs them so
        /// that a later test's messages do not land in this instance's lists.
        /// </summary>
        private readonly List<Action> _unregister = new List<Action>();
        /// <summary>
        /// Every OOPS reported while the test runs; most tests end by asserting it is empty.
        /// </summary>
        private readonly List<OOPS> _oopses = new List<OOPS>();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, and Dispose
        /// deletes it with its contents.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ViewModelTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The file SaveAsAndOpen last used. It stays null until the first call, which is how that
        /// method knows the dialog listeners are not registered yet.
        /// </summary>
        private string _file;

        public ViewModelTests()
        {
            Directory.CreateDirectory(_dir);
            // Subscribed for each test and removed in Dispose, so an OOPS from one test is not
            // counted in another test's list.
            GH.OopsCalled += OnOops;

            // what the application's string table (loaded when it starts) gives the file jobs
            SH.Strings["String.App_ConfigExt"] = "cfg";
        }

        public void Dispose()
        {
            GH.OopsCalled -= OnOops;
            foreach (Action unregister in _unregister)
            {
                unregister();
            }
            // Recursive, since saved configurations, label PDFs and text files are left in the
            // folder.
            Directory.Delete(_dir, true);
        }

        private void OnOops(OOPS oops)
        {
            _oopses.Add(oops);
        }

        private static Framework_VM Main
        {
            get { return VMLocator.MainStatic; }
        }

        private static ConfigManager Model
        {
            get { return VMLocator.ConfigurationStatic.ConfigManager; }
        }

        // What a view registered on the messenger for this token would receive.
        private List<MessagingPayload> Listen(Messenger messenger, string token, Action<MessagingPayload> answer = null)
        {
            List<MessagingPayload> received = new List<MessagingPayload>();
            // answer, when given, plays the view's reply, for example calling the payload's
            // callback with a file name as a file dialog would.
            Action<MessagingPayload> action = p =>
            {
                received.Add(p);
                if (answer != null)
                {
                    answer(p);
                }
            };
            // This test instance is the recipient, so Unregister(this, action) removes this one
            // listener and leaves the program's own registrations in place.
            messenger.Register(this, token, action);
            _unregister.Add(() => messenger.Unregister(this, action));
            return received;
        }

        private static Hal1_VM NewHal1()
        {
            // New makes a fresh configuration. The host view model it builds is cast to Hal1_VM,
            // so a host of any other kind throws InvalidCastException here.
            Main.New.Execute(null);
            return (Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM;
        }

        [Fact]
        public void StartMakesTheWorkspacesAndNewMakesAHal1()
        {
            Framework_VM main = Main;
            // The root's ConfigurationVM must be the same object VMLocator.ConfigurationStatic
            // returns, already holding the model manager, both workspaces and the processing
            // palette.
            Configuration_VM config = main.ConfigurationVM;
            Assert.Same(config, VMLocator.ConfigurationStatic);
            Assert.NotNull(config.ConfigManager);
            Assert.NotNull(config.HardwareWorkspaceVM);
            Assert.NotNull(config.ProcessingWorkspaceVM);
            Assert.NotNull(config.ProcessingPalette_HostProcessingVM);

            // A freshly made Hal1 must have no device on any of its four RAD ports, one EXP-family
            // expansion port, four analog inputs and outputs, and one logic and one relay.
            Hal1_VM hal = NewHal1();
            Assert.Equal(301u, Model.ConfiguredHost.ModelID);
            Assert.Same(Model.ConfiguredHost, hal.Device);
            Assert.Equal(4, hal.Rads.Count);
            Assert.All(hal.Rads, p => Assert.False(p.IsDeviceConfigured));
            Assert.NotNull(hal.MyExpansionPortVM);
            Assert.Equal(FAMILY_TYPE.EXP, hal.MyExpansionPortVM.Family);
            Assert.Equal(4, hal.AnalogInputs.Count);
            Assert.Equal(4, hal.AnalogOutputs.Count);
            Assert.Single(hal.Logics);
            Assert.Single(hal.Relays);
            Assert.Empty(_oopses);
        }

        [Fact]
        public void HardwareDevicesOnPortsStaticIPRefusedByAnUnconnectedHalAndRemoteControlList()
        {
            Hal1_VM hal = NewHal1();
            HardwareWorkspace_VM hardware = VMLocator.ConfigurationStatic.HardwareWorkspaceVM;

            // the model picker of a RAD port, as its window does: set the model, select the port
            List<MessagingPayload> pickers = Listen(Main.OperationWinMessenger, "ModelPicker Window");
            // The picker window's payload carries the port as its DataContext; the test then acts
            // as that window, adding the model and selecting the port.
            hardware.PickPortModel.Execute(hal.Rads[0]);
            Port_VM port = (Port_VM)Assert.Single(pickers).DataContext;
            Assert.Same(hal.Rads[0], port);
            // AddDevice creates the device in the model, and ConfiguredDeviceVM must then be a
            // Rad_VM that wraps that very Device object.
            port.AddDevice(DEVICE_MODEL.RAD1);
            hardware.SelectDevice.Execute(port);
            Assert.Equal(1u, port.Port.ConfiguredDevice.ModelID);
            Rad_VM rad = Assert.IsType<Rad_VM>(port.ConfiguredDeviceVM);
            Assert.Same(port.Port.ConfiguredDevice, rad.Device);
            Assert.True(port.IsDeviceConfigured);
            Assert.Same(port, hardware.SelectionManager.SelectedPort);
            Assert.True(hardware.IsDeleteEnabled);

            // a static IP asked of a HAL this program has no connection to is refused by the HAL object
            Host offline = new Host();
            List<string> refused = new List<string>();
            offline.OnHostIPError += (error, address) => refused.Add(error + " " + address);
            List<string> changed = new List<string>();
            // Attached before SetNewHost so that the change notifications it raises are caught.
            hal.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            hardware.SetNewHost(offline);
            // the HAL control's name and the window its title opens follow the host
            Assert.Contains("NameVM", changed);
            Assert.Contains("PropertyVM", changed);
            HALProperty_VM halProperty = Assert.IsType<HALProperty_VM>(hal.PropertyVM);
            // The refusal arrives through the host's OnHostIPError event as the error and the
            // address. Neither the host nor the property view model keeps the address.
            halProperty.AddStaticIP.Execute("169.254.7.7");
            Assert.Equal(new[] { HostIPError.FailedToAddStaticIP + " 169.254.7.7" }, refused);
            Assert.Empty(offline.StaticAddresses);
            Assert.Empty(halProperty.StaticIPAddresses);

            // a DR2 on the next port; its control list through its property view model
            hal.Rads[1].AddDevice(DEVICE_MODEL.DR2);
            DigitalRemote_VM remote = Assert.IsType<DigitalRemote_VM>(hal.Rads[1].ConfiguredDeviceVM);
            DR2Property_VM dr = Assert.IsType<DR2Property_VM>(remote.PropertyVM);
            // In ListOfBools mode, AddControl appends to the first control list of the device's
            // first control group. The property view model's list must mirror that list by name
            // and order after both the add and the remove.
            dr.ControlMode = DR2_CONTROL_MODE.ListOfBools;
            ControlList controls = remote.Device.DeviceControls[0].First().Controls[0];
            int before = controls.Count;
            dr.AddControl.Execute(null);
            Assert.Equal(before + 1, controls.Count);
            Assert.Equal(controls.Select(c => c.Name), dr.ControlList.Select(c => c.NameVM.Name));
            Control added = controls.Last();
            // RemoveControl acts on the selection, so both the selected item and its index are set
            // to the last control, the one just added.
            dr.SelectedControlItem = dr.ControlList.Last();
            dr.SelectedControlIndex = dr.ControlList.Count - 1;
            dr.RemoveControl.Execute(null);
            Assert.Equal(before, controls.Count);
            Assert.DoesNotContain(added, controls);
            Assert.Equal(controls.Select(c => c.Name), dr.ControlList.Select(c => c.NameVM.Name));

            // delete through the configuration's command empties the selected port
            Main.ActivateHardwareWorkspace.Execute(null);
            VMLocator.ConfigurationStatic.Delete.Execute(null);
            Assert.Null(port.Port.ConfiguredDevice);
            Assert.False(port.IsDeviceConfigured);
            Assert.Empty(_oopses);
        }

        [Fact]
        public void AnExp1DroppedOnAnExp1BehindItChangesPlacesWithIt()
        {
            // Builds four EXP1s chained from the host's expansion port, with a RAD1 behind the
            // first and a DR1 behind the second. The last two have no RAD and give model 0 in
            // Chain, so they are told apart by ID.
            Hal1_VM hal = NewHal1();
            hal.MyExpansionPortVM.AddDevice(DEVICE_MODEL.EXP1);
            Exp1_VM front = (Exp1_VM)hal.MyExpansionPortVM.ConfiguredDeviceVM;
            front.Rads[0].AddDevice(DEVICE_MODEL.RAD1);
            front.ExpansionPortVM.AddDevice(DEVICE_MODEL.EXP1);
            Exp1_VM back = (Exp1_VM)front.ExpansionPortVM.ConfiguredDeviceVM;
            back.Rads[0].AddDevice(DEVICE_MODEL.DR1);
            back.ExpansionPortVM.AddDevice(DEVICE_MODEL.EXP1);
            ((Exp1_VM)back.ExpansionPortVM.ConfiguredDeviceVM).ExpansionPortVM.AddDevice(DEVICE_MODEL.EXP1);
            string[] chain = Chain();
            Assert.False(VMLocator.ConfigurationStatic.CanAddInputEXPs);
            AudioPort mic = front.Rads[0].Port.ConfiguredDevice.AudioPorts[0];
            // An IO block on the first expansion's RAD input. Before and after the swap, that
            // port's view model must point at this same Block_VM, so moving the device keeps the
            // block joined to its port.
            Block.CreateIOBlock(Model, mic, 2, 2, "", 10);
            Block_VM micVM = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ProcessingItems.OfType<Block_VM>().Single();
            Assert.Same(micVM, hal.GetMatchingAudioPortVM(mic).BlockVM);

            // Dropping the host's expansion port on the port behind the first EXP1 swaps the first
            // two devices. With letters A to D for chain[0] to chain[3], the order goes from
            // A,B,C,D to B,A,C,D.
            Assert.Equal(DragDropOp.Swap, Drag(hal.MyExpansionPortVM, front.ExpansionPortVM));
            Assert.Equal(new[] { chain[1], chain[0], chain[2], chain[3] }, Chain());
            // Checked by Device object identity, so the device itself moved and not only its ID.
            Assert.Same(back.Device, ((Device_VM)hal.MyExpansionPortVM.ConfiguredDeviceVM).Device);
            Assert.Same(micVM, hal.GetMatchingAudioPortVM(mic).BlockVM);

            // the first dropped on the third: the one between them stays between
            Exp1_VM second = (Exp1_VM)((Exp1_VM)hal.MyExpansionPortVM.ConfiguredDeviceVM).ExpansionPortVM.ConfiguredDeviceVM;
            Assert.Equal(DragDropOp.Swap, Drag(hal.MyExpansionPortVM, second.ExpansionPortVM));
            // Trace: before this drag the order is B,A,C,D, and second is A. The host's device B
            // and C, the device on A's expansion port, change places, giving C,A,B,D.
            string[] swapped = { chain[2], chain[0], chain[1], chain[3] };
            Assert.Equal(swapped, Chain());
            // The swapped order must survive a save and reopen.
            SaveAsAndOpen("Chain.cfg");
            Assert.Equal(swapped, Chain());
            Assert.Empty(_oopses);
        }

        [Fact]
        public void IOBlocksReadFromAFileJoinTheirHardwarePorts()
        {
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.RAD1);
            hal.MyExpansionPortVM.AddDevice(DEVICE_MODEL.EXP1);
            ((Exp1_VM)hal.MyExpansionPortVM.ConfiguredDeviceVM).Rads[0].AddDevice(DEVICE_MODEL.RAD1);
            // One IO block for each of three audio ports: the host's own, the RAD's on the host,
            // and the RAD's on the expansion.
            Block.CreateIOBlock(Model, Model.ConfiguredHost.AudioPorts[0], 2, 2, "", 10);
            Block.CreateIOBlock(Model, hal.Rads[0].Port.ConfiguredDevice.AudioPorts[0], 2, 20, "", 10);
            Block.CreateIOBlock(Model, ((Exp1_VM)hal.MyExpansionPortVM.ConfiguredDeviceVM).Rads[0].Port.ConfiguredDevice.AudioPorts[0], 2, 40, "", 10);

            // opened, the blocks are built once the file's hardware is: each shows its port's channels and its palette port shows it
            SaveAsAndOpen("IO.cfg");
            // Opening builds new view models, so hal is fetched again; the one held before belongs
            // to the replaced configuration.
            hal = (Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM;
            Block_VM[] blocks = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ProcessingItems.OfType<Block_VM>().ToArray();
            Assert.Equal(3, blocks.Length);
            foreach (Block_VM block in blocks)
            {
                // An input block's port is reached through its input node groups and any other
                // block's through its output groups; the first node of the first group gives the
                // audio port.
                AudioPort_VM port = hal.GetMatchingAudioPortVM((block.Category == BLOCK_CATEGORY.INPUT ? block.Block.InputNodeGroups : block.Block.OutputNodeGroups)[0][0].AudioPort);
                Assert.Same(block, port.BlockVM);
                Assert.NotEmpty(block.Channels);
                // Assert.Same: the block shows the very channel view model collection its port
                // holds, not a copy.
                Assert.Same(port.AudioChannelVMs, block.Channels);
            }
            Assert.Empty(_oopses);
        }

        [Fact]
        public void ADr1ShowsItsLevelControl()
        {
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.DR1);
            DigitalRemote_VM remote = Assert.IsType<DigitalRemote_VM>(hal.Rads[0].ConfiguredDeviceVM);
            Assert.Equal(CONTROL_TYPE.LEVEL, Assert.Single(remote.ControlItemList).Type);

            // copied and pasted on the next port: the copy shows its own control, with the name it was given
            remote.ControlItemList[0].Control.Name = "Volume";
            // Copy and Paste act on the active workspace's selection, so the hardware workspace is
            // activated and the source and target ports are selected in turn.
            Main.ActivateHardwareWorkspace.Execute(null);
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(hal.Rads[0]);
            VMLocator.ConfigurationStatic.Copy.Execute(null);
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(hal.Rads[1]);
            VMLocator.ConfigurationStatic.Paste.Execute(null);
            DigitalRemote_VM pasted = Assert.IsType<DigitalRemote_VM>(hal.Rads[1].ConfiguredDeviceVM);
            // The pasted device's control item must wrap the control in the pasted device's own
            // model, not the original's.
            Assert.Same(pasted.Device.DeviceControls[0][0].Controls[0][0], Assert.Single(pasted.ControlItemList).Control);
            Assert.Equal("Volume", pasted.ControlItemList[0].Control.Name);
            Assert.Empty(_oopses);
        }

        [Fact]
        public void RemoteAndLogicInputControlItemsFollowTheirModelValues()
        {
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.DR1);
            ControlItem_VM level = ((DigitalRemote_VM)hal.Rads[0].ConfiguredDeviceVM).ControlItemList[0];
            // The two checks go in opposite directions: RealValue set on the level item writes
            // through to the model control, and the logic item reads a value set on its model
            // control.
            level.RealValue = 0.5f;
            Assert.Equal(0.5f, level.Control.Value.Value);

            // A new Hal1's first logic port already holds a device, and its view model is cast to
            // LogicRelayIO_VM with at least one control item.
            ControlItem_VM logic = ((LogicRelayIO_VM)hal.Logics[0].ConfiguredDeviceVM).ControlItemList[0];
            logic.Control.Value.Value = true;
            Assert.True(logic.BooleanValue);
        }

        [Theory]
        [InlineData(DEVICE_MODEL.DR3, typeof(DR3Property_VM))]
        [InlineData(DEVICE_MODEL.PAGER1, typeof(Elsalix.Rooster.ViewModel.Windows.Property.Hardware.Pager1Property_VM))]
        public void ADr3AndAPager1ShowAndKeepTheirBacklightRange(DEVICE_MODEL model, Type propertyType)
        {
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(model);
            // Both models' property view models are cast to BaseDRProperty_VM, which carries the
            // backlight range; a new device shows 1 to 10.
            BaseDRProperty_VM remote = (BaseDRProperty_VM)((Device_VM)hal.Rads[0].ConfiguredDeviceVM).PropertyVM;
            Assert.IsType(propertyType, remote);
            Assert.Equal(1, remote.BacklightMin);
            Assert.Equal(10, remote.BacklightMax);
            remote.BacklightMax = 8;

            // The file is named after the enum value, so each theory case writes its own file. The
            // changed maximum of 8 must be read back from it.
            SaveAsAndOpen(model + ".cfg");
            hal = (Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM;
            Assert.Equal(8, ((BaseDRProperty_VM)((Device_VM)hal.Rads[0].ConfiguredDeviceVM).PropertyVM).BacklightMax);
            Assert.Empty(_oopses);
        }

        [Theory]
        [InlineData(DR3_CONTROL_MODE.LevelAndSelect, CONTROL_TYPE.SELECTOR)]
        [InlineData(DR3_CONTROL_MODE.LevelAndListOfBools, CONTROL_TYPE.BOOLEAN)]
        [InlineData(DR3_CONTROL_MODE.ListOfLevels, CONTROL_TYPE.LEVEL)]
        public void ADr3OffersALevelControlAndTheSecondControlOfItsModeAndKeepsThem(DR3_CONTROL_MODE mode, CONTROL_TYPE second)
        {
            // Every mode must end with a level control followed by that mode's second control
            // type, both before and after reopening.
            CONTROL_TYPE[] types = { CONTROL_TYPE.LEVEL, second };
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.DR3);
            DR3Property_VM remote = (DR3Property_VM)((Device_VM)hal.Rads[0].ConfiguredDeviceVM).PropertyVM;
            remote.ControlMode = mode;
            // When AddControl cannot run, the mode itself must already have supplied its second
            // control for the assertion to hold.
            if (remote.AddControl.CanExecute(null))
            {
                remote.AddControl.Execute(null);
            }
            Assert.Equal(types, ((DigitalRemote_VM)hal.Rads[0].ConfiguredDeviceVM).ControlItemList.Select(c => c.Type).ToArray());

            SaveAsAndOpen(mode + ".cfg");
            hal = (Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM;
            Assert.Equal(types, ((DigitalRemote_VM)hal.Rads[0].ConfiguredDeviceVM).ControlItemList.Select(c => c.Type).ToArray());
            Assert.Empty(_oopses);
        }

        [Fact]
        public void ADr3SwitchedBetweenModesShowsOnlyTheControlsOfEach()
        {
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.DR3);
            DR3Property_VM remote = (DR3Property_VM)((Device_VM)hal.Rads[0].ConfiguredDeviceVM).PropertyVM;
            remote.ControlMode = DR3_CONTROL_MODE.LevelAndListOfBools;
            remote.AddControl.Execute(null);
            // The one bool added in LevelAndListOfBools; its name is checked again after switching
            // modes away and back.
            Control toggle = remote.ControlList.Single().Control;
            // Looks the controls up through VMLocator on each call, so it still reads the current
            // view models after SaveAsAndOpen replaces them.
            Func<CONTROL_TYPE[]> shown = () => ((DigitalRemote_VM)((Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM).Rads[0].ConfiguredDeviceVM).ControlItemList.Select(c => c.Type).ToArray();

            // Level And Select reads a Selector as its select control, whatever the bools' mode added
            remote.ControlMode = DR3_CONTROL_MODE.LevelAndSelect;
            Assert.Equal(new[] { CONTROL_TYPE.LEVEL, CONTROL_TYPE.SELECTOR }, shown());
            Control select = ((DigitalRemote_VM)hal.Rads[0].ConfiguredDeviceVM).ControlItemList[1].Control;
            // A preset selector linked to the DR3's select control. When the Selector control
            // goes, the link must keep only the preset parameter as its participant.
            PresetSelector presets = Model.PresetManager.CreateSelector();
            SelectorLink link = (SelectorLink)Model.LinkManager.CreateLink(ControlLinkType.Select);
            Assert.True(link.AddParticipant(presets.Parameter));
            Assert.True(link.AddParticipant(select.Value));
            SaveAsAndOpen("Select.cfg");
            Assert.Equal(new[] { CONTROL_TYPE.LEVEL, CONTROL_TYPE.SELECTOR }, shown());

            // back to the bools: the bools are kept, the Selector goes with its link; so through the list of levels
            remote = (DR3Property_VM)((Device_VM)((Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM).Rads[0].ConfiguredDeviceVM).PropertyVM;
            remote.ControlMode = DR3_CONTROL_MODE.LevelAndListOfBools;
            Assert.Equal(new[] { CONTROL_TYPE.LEVEL, CONTROL_TYPE.BOOLEAN }, shown());
            Assert.Equal(toggle.Name, remote.ControlList.Single().NameVM.Name);
            Assert.Single(Model.LinkManager.SelectLinks.Single().Participants);
            // A pass through ListOfLevels and back must not lose the bool either; this is checked
            // again after another save and reopen.
            remote.ControlMode = DR3_CONTROL_MODE.ListOfLevels;
            remote.ControlMode = DR3_CONTROL_MODE.LevelAndListOfBools;
            SaveAsAndOpen("Bools.cfg");
            Assert.Equal(new[] { CONTROL_TYPE.LEVEL, CONTROL_TYPE.BOOLEAN }, shown());
            Assert.Empty(_oopses);
        }

        [Fact]
        public void ProcessingDropWireParameterCopyPasteDeleteAndMuteAll()
        {
            // Called for its fresh configuration; the returned HAL view model is not needed.
            NewHal1();
            // Block drags, the selection and the Delete below all act in the processing workspace,
            // so it is made active first.
            Main.ActivateProcessingWorkspace.Execute(null);
            Configuration_VM config = VMLocator.ConfigurationStatic;
            ProcessingWorkspace_VM workspace = config.ProcessingWorkspaceVM;

            // a Level and a Delay block, dragged from the palette onto the workspace
            Block_VM levelVM = DragOnto(workspace, BLOCK_TYPE.LEVEL, 200, 100);
            Block_VM delayVM = DragOnto(workspace, BLOCK_TYPE.DELAY_SIMPLE, 600, 100);
            Assert.Equal(new[] { levelVM.Block, delayVM.Block }, Model.Blocks.ToArray());
            Assert.Equal(Model_IDConverters.GetBlockTypeIdFromHostProcessingBlockType(BLOCK_TYPE.LEVEL), levelVM.Block.BlockTypeID);
            Assert.Equal(Model_IDConverters.GetBlockTypeIdFromHostProcessingBlockType(BLOCK_TYPE.DELAY_SIMPLE), delayVM.Block.BlockTypeID);
            Assert.True(delayVM.Block.X > levelVM.Block.X);

            // a wire from the Level's output to the Delay's input, as the wiring adorner draws it
            workspace.StartWire(levelVM.OutputNodes[0]);
            Assert.True(workspace.IsInWireMode);
            workspace.WiringEndNode = delayVM.InputNodes[0];
            workspace.EndWire(new Point(0, 0));
            Assert.False(workspace.IsInWireMode);
            Wire wire = Assert.Single(Model.Wires);
            Assert.Contains(wire.End1, levelVM.OutputNodes[0].Node.EndPoints);
            Assert.Contains(wire.End2, delayVM.InputNodes[0].Node.EndPoints);
            Assert.Same(wire, Assert.Single(workspace.ProcessingItems.OfType<Wire_VM>()).Wire);

            // the Level's property window (LevelWindow, whose view model is the block's LevelProperty_VM) changes its gain
            List<MessagingPayload> windows = Listen(Main.PropertyWinMessenger, "DSPBlock Window");
            // Sends the block's property view model as the DataContext of a payload on the
            // property window messenger, under the DSPBlock Window token.
            workspace.ShowBlockProperties.Execute(levelVM.PropertyVM);
            LevelProperty_VM levelProperty = Assert.IsType<LevelProperty_VM>(Assert.Single(windows).DataContext);
            Parameter gain = levelVM.Block.BlockECMParameters[0];
            // UpdateScaledValue takes text as a user would type it and returns true when it is
            // accepted; the model parameter and the view model must then both read -6.
            Assert.True(levelProperty.Gain.UpdateScaledValue("-6"));
            Assert.Equal(-6f, Convert.ToSingle(gain.RealValue));
            Assert.Equal(-6f, levelProperty.Gain.RealValue);

            // copy the Level and paste it: a second Level with the same gain, the original untouched
            workspace.SelectionManager.SelectItem(levelVM);
            config.Copy.Execute(null);
            Assert.True(config.Paste.CanExecute(null));
            config.Paste.Execute(null);
            Block pasted = Model.Blocks.Last();
            Assert.Equal(3, Model.Blocks.Count);
            Assert.Equal(levelVM.Block.BlockTypeID, pasted.BlockTypeID);
            Assert.Equal(-6f, Convert.ToSingle(pasted.BlockECMParameters[0].RealValue));
            Assert.Contains(levelVM.Block, Model.Blocks);
            Assert.Contains(pasted, workspace.ProcessingItems.OfType<Block_VM>().Select(b => b.Block));
            // Cleared before the Level is selected again, so Delete acts on the Level alone.
            workspace.SelectionManager.DeselectAll();

            // delete the selected Level block: the block and its wire leave the model and the workspace
            workspace.SelectionManager.SelectItem(levelVM);
            Assert.True(config.Delete.CanExecute(null));
            // Deleting the Level also removes the wire joined to its output; the Delay and the
            // pasted Level stay, in that order.
            config.Delete.Execute(null);
            Assert.Equal(new[] { delayVM.Block, pasted }, Model.Blocks.ToArray());
            Assert.Empty(Model.Wires);
            Assert.DoesNotContain(levelVM, workspace.ProcessingItems);
            Assert.Empty(workspace.ProcessingItems.OfType<Wire_VM>());

            // mute all, then unmute all
            config.Mute.Execute(null);
            Assert.True(Model.IsMuted);
            Assert.Equal(MUTE_STATE.Muted, config.MuteState);
            config.Unmute.Execute(null);
            Assert.False(Model.IsMuted);
            Assert.Equal(MUTE_STATE.Unmuted, config.MuteState);
            Assert.Empty(_oopses);
        }

        [Fact]
        public void BlocksWithBooleanAndIntegerParametersReachTheCanvasAndReopen()
        {
            NewHal1();
            Main.ActivateProcessingWorkspace.Execute(null);
            ProcessingWorkspace_VM workspace = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            // Cut, video delay and paging station blocks carry boolean and integer parameters.
            // After reopening, the workspace must show a block view model for each model block, in
            // the model's order.
            DragOnto(workspace, BLOCK_TYPE.CUT, 200, 100);
            DragOnto(workspace, BLOCK_TYPE.DELAY_VIDEO, 600, 100);
            DragOnto(workspace, BLOCK_TYPE.PAGING_STATION, 200, 400);

            SaveAsAndOpen("Typed.cfg");
            Assert.Equal(3, Model.Blocks.Count);
            Assert.Equal(Model.Blocks, VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.ProcessingItems.OfType<Block_VM>().Select(b => b.Block));
        }

        [Fact]
        public void ASweptPinkNoiseFollowsASweepStartedBeforeItsWindowWasOpened()
        {
            NewHal1();
            Main.ActivateProcessingWorkspace.Execute(null);
            Block_VM noise = DragOnto(VMLocator.ConfigurationStatic.ProcessingWorkspaceVM, BLOCK_TYPE.NOISE_SWEPT, 200, 100);

            // the HAL starts the sweep by itself; the window whose buttons read the sweep commands was never shown
            noise.Block.BlockECMParameters[8].RealValue = (int)PINK_SWEPT_COMMANDS.START;
            Assert.Equal((int)PINK_SWEPT_COMMANDS.START, ((PinkNoiseSweptProperty_VM)noise.PropertyVM).SweepCommand.Value);
        }

        [Fact]
        public void AWireEndedOnAnAutomixerWithACascadeInputJoinsItsFirstFreeInput()
        {
            NewHal1();
            Main.ActivateProcessingWorkspace.Execute(null);
            Block_VM automixer = DragOnto(VMLocator.ConfigurationStatic.ProcessingWorkspaceVM, BLOCK_TYPE.GAINSHARE_AUTO_MIXER, 200, 100);
            ((IAutomixerBlock)automixer.Block).AddCascadeInput(Model.ConfiguredHost.AudioPorts[0], Model.ConfiguredHost.AudioPorts[1]);

            // the node the canvas joins a wire to when its end is dropped on the block's body
            Assert.Same(automixer.InputNodes[0], automixer.GetFirstAvailableInputNode());
        }

        [Fact]
        public void AWireDrawnOrReadFromAFileJoinsTheNodesItsBlocksMoveWith()
        {
            NewHal1();
            Main.ActivateProcessingWorkspace.Execute(null);
            ProcessingWorkspace_VM workspace = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            Block_VM first = DragOnto(workspace, BLOCK_TYPE.LEVEL, 200, 100);
            Block_VM second = DragOnto(workspace, BLOCK_TYPE.LEVEL, 600, 100);
            workspace.StartWire(first.OutputNodes[0]);
            workspace.WiringEndNode = second.InputNodes[0];
            workspace.EndWire(new Point(0, 0));

            // With nothing selected, asking the second Level for the end points that move with it
            // gives only the wire's second end, the one on its input node.
            workspace.SelectionManager.DeselectAll();
            EndPointList ends = new EndPointList();
            second.GetEndPointsForMove(ends);
            Assert.Same(Model.Wires.Single().End2, Assert.Single(ends));

            // read from the file: its block takes it along, and Save and Open keep both its ends on their nodes
            SaveAsAndOpen("Wired.cfg");
            workspace = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            workspace.SelectionManager.DeselectAll();
            // The last block in the reopened workspace is expected to be the second Level, which
            // holds the wire's second end. Moving it 100 down must leave that end connected.
            workspace.SelectionManager.SelectItem(workspace.ProcessingItems.OfType<Block_VM>().Last());
            workspace.MoveSelectedItemsByDelta_Model(0, 100);
            Assert.True(Model.Wires.Single().End2.Connected);

            // Two more save and open cycles check that ends read from a file are also written back
            // connected, not only after the first read.
            SaveAsAndOpen("Wired.cfg");
            SaveAsAndOpen("Wired.cfg");
            Wire wire = Model.Wires.Single();
            Assert.True(wire.End1.Connected && wire.End2.Connected);
        }

        [Fact]
        public void PresetsSelectorsLevelLinkAndPagingScenario()
        {
            NewHal1();
            Main.ActivateProcessingWorkspace.Execute(null);
            Configuration_VM config = VMLocator.ConfigurationStatic;
            ProcessingWorkspace_VM workspace = config.ProcessingWorkspaceVM;
            PresetManager presets = Model.PresetManager;

            // the all-presets window (Ctrl+D: its key binding has no parameter): a toggle preset, then a selector with a preset of its own
            List<MessagingPayload> presetWindows = Listen(Main.PropertyWinMessenger, "All Presets Window");
            // Executed with null, as the key binding does. The window's view model must be the
            // workspace's own AllPresetsWindowVM.
            workspace.ShowAllPresetsWindow.Execute(null);
            AllPresetsProperty_VM allPresets = Assert.IsType<AllPresetsProperty_VM>(Assert.Single(presetWindows).DataContext);
            Assert.Same(workspace.AllPresetsWindowVM, allPresets);
            int toggles = presets.BooleanPresets.Count;
            // SelectedPresetType decides what AddPresetCommand adds: a toggle preset to
            // BooleanPresets here, and below a preset to the selected selector.
            allPresets.SelectedPresetType = (int)PRESET_TYPE.Toggle;
            allPresets.AddPresetCommand.Execute(null);
            Assert.Equal(toggles + 1, presets.BooleanPresets.Count);
            Assert.Equal(presets.BooleanPresets.Select(p => p), allPresets.TogglePresetsList.Select(p => p.Preset));

            int selectors = presets.PresetSelectors.Count;
            allPresets.AddSelectorCommand.Execute(null);
            Assert.Equal(selectors + 1, presets.PresetSelectors.Count);
            Assert.Equal(selectors + 1, allPresets.PresetSelectorsList.Count);
            allPresets.SelectedPresetType = (int)PRESET_TYPE.Selector;
            // Selects the selector just added, the last in the list, so the next AddPresetCommand
            // adds its preset there.
            allPresets.SelectedPresetSelectorIndex = allPresets.PresetSelectorsList.Count - 1;
            PresetSelector selector = presets.PresetSelectors.Last();
            int inSelector = selector.Presets.Count;
            allPresets.AddPresetCommand.Execute(null);
            Assert.Equal(inSelector + 1, selector.Presets.Count);

            // a second selector with a preset; a click on the first selector's preset makes Delete act on that one
            allPresets.AddSelectorCommand.Execute(null);
            allPresets.SelectedPresetSelectorIndex = allPresets.PresetSelectorsList.Count - 1;
            allPresets.AddPresetCommand.Execute(null);
            // firstSelector is the next to last in the list. Its preset at index inSelector, the
            // one added above, is clicked, which must make it the window's selected preset.
            PresetSelector_VM firstSelector = allPresets.PresetSelectorsList[allPresets.PresetSelectorsList.Count - 2];
            firstSelector.SelectedPresetIndex = inSelector;
            Assert.Same(firstSelector.PresetsList[inSelector], allPresets.SelectedPresetVM);
            // Delete must remove that preset from the first selector and leave the second
            // selector's single preset.
            allPresets.DeleteCommand.Execute(null);
            Assert.Equal(inSelector, selector.Presets.Count);
            Assert.Single(presets.PresetSelectors.Last().Presets);

            // a level link: one Level block's gain dropped on another's, then OK in the create-link window
            LevelProperty_VM first = (LevelProperty_VM)DragOnto(workspace, BLOCK_TYPE.LEVEL, 200, 100).PropertyVM;
            LevelProperty_VM second = (LevelProperty_VM)DragOnto(workspace, BLOCK_TYPE.LEVEL, 200, 300).PropertyVM;
            // For both blocks the gain is the block's first ECM parameter.
            Parameter source = first.BlockVM.Block.BlockECMParameters[0], target = second.BlockVM.Block.BlockECMParameters[0];
            List<MessagingPayload> linkWindows = Listen(Main.OperationWinMessenger, "Create Link Window");
            Assert.True(second.Gain.CoreVM.IsLinkCompatible(source));
            // Dropping the source gain on the target's gain core opens the create-link window, set
            // to make a new link. OK must create one level link, with the proposed name, active on
            // both parameters.
            second.Gain.CoreVM.SourceParamDropped(source);
            CreateLinkWindow_VM createLink = Assert.IsType<CreateLinkWindow_VM>(Assert.Single(linkWindows).DataContext);
            Assert.True(createLink.CreateNewLink);
            string name = createLink.NewLinkNameVM.Name;
            createLink.OK.Execute(null);
            LevelLink link = Assert.IsType<LevelLink>(Assert.Single(Model.LinkManager.LevelLinks));
            Assert.Equal(name, link.Name);
            Assert.Same(link, source.ActiveLink);
            Assert.Same(link, target.ActiveLink);

            // the paging manager window adds a scenario
            List<MessagingPayload> pagingWindows = Listen(Main.PropertyWinMessenger, "Paging Manager Window");
            // The paging manager window's view model must be bound to the model's own
            // PagingManager, and a new scenario shows in both the model and the window's list.
            workspace.ShowPagingManagerWindow.Execute(null);
            PagingManagerProperty_VM paging = Assert.IsType<PagingManagerProperty_VM>(Assert.Single(pagingWindows).DataContext);
            Assert.Same(Model.PagingManager, paging.PagingManager);
            int scenarios = Model.PagingManager.Scenarios.Count;
            paging.AddScenario.Execute(null);
            Assert.Equal(scenarios + 1, Model.PagingManager.Scenarios.Count);
            Assert.Equal(scenarios + 1, paging.ScenarioCollectionVM.ItemVMs.Count);

            // the second selector's preset chosen in its list: chosen in the reopened file's list too
            allPresets.PresetSelectorsList.Last().PresetsList[0].IsActive = true;
            Assert.Equal(0, presets.PresetSelectors.Last().Parameter.Value);
            SaveAsAndOpen("Presets.cfg");
            Assert.True(workspace.AllPresetsWindowVM.PresetSelectorsList.Last().PresetsList[0].IsActive);
            Assert.Empty(_oopses);
        }

        [Fact]
        public void OnlyAControlTheTargetLightsUpForIsLinkedWhenDropped()
        {
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.DR3);
            ((DR3Property_VM)((Device_VM)hal.Rads[0].ConfiguredDeviceVM).PropertyVM).ControlMode = DR3_CONTROL_MODE.LevelAndSelect;
            ObservableCollection<ControlItem_VM> controls = ((DigitalRemote_VM)hal.Rads[0].ConfiguredDeviceVM).ControlItemList;
            Main.ActivateProcessingWorkspace.Execute(null);
            Block_VM selector = DragOnto(VMLocator.ConfigurationStatic.ProcessingWorkspaceVM, BLOCK_TYPE.SELECTOR, 200, 100);
            // Read by reflection because PropertyVM is only known here as its base type. The
            // InputSelector property's value serves as the drop target for the selector's
            // channels.
            IDropTarget channels = (IDropTarget)selector.PropertyVM.GetType().GetProperty("InputSelector").GetValue(selector.PropertyVM);
            List<MessagingPayload> linkWindows = Listen(Main.OperationWinMessenger, "Create Link Window");

            // the level control on the selector's channels, the select control on itself: neither lights up, nothing opens
            Drag(controls[0], channels);
            Drag(controls[1], controls[1]);
            Assert.Empty(linkWindows);

            // The select control dropped on the channels is accepted with Scroll and opens the
            // create-link window. OK must make one select link, active on the control's value.
            Assert.Equal(DragDropOp.Scroll, Drag(controls[1], channels));
            ((CreateLinkWindow_VM)Assert.Single(linkWindows).DataContext).OK.Execute(null);
            SelectorLink link = Assert.IsType<SelectorLink>(Assert.Single(Model.LinkManager.SelectLinks));
            Assert.Same(link, controls[1].Control.Value.ActiveLink);
            Assert.Empty(_oopses);
        }

        [Fact]
        public void ARenamedRoomKeepsItsName()
        {
            NewHal1();
            Main.ActivateProcessingWorkspace.Execute(null);
            ProcessingWorkspace_VM workspace = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
            RoomCombineBlock_VM combine = (RoomCombineBlock_VM)DragOnto(workspace, BLOCK_TYPE.ROOM_COMBINE_PROCESSOR, 200, 100);
            combine.BaseRooms[0].NameVM.Name = "Ballroom";
            combine.AddRoom.Execute(null);
            // ProposedName is the name as typed, before it is accepted. A second room proposing
            // the first room's name is marked not unique, and the file must keep Ballroom as the
            // first room's name.
            combine.BaseRooms[1].NameVM.ProposedName = "Ballroom";
            Assert.Equal(NAME_VALIDATION_STATUS.NAME_NOT_UNIQUE, combine.BaseRooms[1].NameVM.NameValidationStatus);

            SaveAsAndOpen("Rooms.cfg");
            Assert.Equal("Ballroom", Model.Blocks.OfType<BlockRoomCombine>().Single().Rooms[0].Name);
        }

        [Fact]
        public void TheNotesWindowShowsAndEditsTheFilesNotes()
        {
            NewHal1();
            Model.Notes.Text = "Hall notes";
            // The notes are saved and reopened first, so the window shows text read from a file.
            // The edit made through the window must then reach the model and the next file.
            SaveAsAndOpen("Notes.cfg");
            List<MessagingPayload> windows = Listen(Main.PropertyWinMessenger, "Notes Window");
            // The configuration's Notes command sends the notes window's view model on the
            // property window messenger.
            VMLocator.ConfigurationStatic.Notes.Execute(null);
            NotesWindow_VM notes = Assert.IsType<NotesWindow_VM>(Assert.Single(windows).DataContext);
            Assert.Equal("Hall notes", notes.Text);
            notes.Text = "Hall notes, stage left";

            SaveAsAndOpen("Notes.cfg");
            Assert.Equal("Hall notes, stage left", Model.Notes.Text);
        }

        [Fact]
        public void FilesSaveAsOpenRecentListAndInvalidNamesRefused()
        {
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.RAD1);
            string hall = Path.Combine(_dir, "Hall.cfg"), lobby = Path.Combine(_dir, "Lobby.cfg");

            // save as: the save dialog answers with a file name; the save runs behind the busy cursor
            string answer = hall;
            List<MessagingPayload> saveDialogs = Listen(Main.CommonWinMessenger, "Save Configuration As Window", p => p.Callback(answer));
            List<MessagingPayload> busy = Listen(Main.UIMessenger, "Set Busy Action");
            Main.SaveAs.Execute(null);
            Assert.Single(saveDialogs);
            Assert.True(File.Exists(hall));
            Assert.Equal(hall, Model.Filename);
            Assert.Equal("Hall.cfg", Main.ActiveConfigName);
            // One SaveAs sends two busy messages, and the second must be StopBusy.
            Assert.Equal(2, busy.Count);
            Assert.Equal(BUSY_ACTION.StopBusy, busy[1].Parameter);

            // a second file with nothing on the RAD port
            hal.Rads[0].RemoveDevice();
            answer = lobby;
            Main.SaveAs.Execute(null);
            Assert.Equal(lobby, Model.Filename);
            // The recent files list puts the last saved file first.
            Assert.Equal(new[] { lobby, hall }, Main.RecentConfigs.Items.Take(2).Select(i => i.FullName));

            // open the first again from the recent files list: its RAD is back in the hardware workspace
            Main.OpenConfig.Execute(Main.RecentConfigs.Items[1]);
            Assert.Equal(hall, Model.Filename);
            hal = (Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM;
            Assert.IsType<Rad_VM>(hal.Rads[0].ConfiguredDeviceVM);
            Assert.Equal(new[] { hall, lobby }, Main.RecentConfigs.Items.Take(2).Select(i => i.FullName));

            // File > Open through the open dialog
            List<MessagingPayload> openDialogs = Listen(Main.CommonWinMessenger, "Open Configuration Window", p => p.Callback(answer));
            answer = lobby;
            Main.Open.Execute(null);
            Assert.Single(openDialogs);
            Assert.Equal(lobby, Model.Filename);
            // The lobby file was saved after the RAD was removed, so its first RAD port comes back
            // empty.
            Assert.Null(((Hal1_VM)VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM).Rads[0].Port.ConfiguredDevice);

            // names PH refuses: the prompt gets the name and the reason; nothing is written or opened
            List<MessagingPayload> saveFailed = Listen(Main.PromptWinMessenger, "FileSaveFailed");
            // A semicolon in the name is expected to give InvalidChars, as in the path check test.
            answer = Path.Combine(_dir, "Hall;Lobby.cfg");
            Main.SaveAs.Execute(null);
            MessagingPayload refused = Assert.Single(saveFailed);
            Assert.Equal(answer, refused.Parameter);
            Assert.Equal(PATH_CHECK_RESULT.InvalidChars, refused.PayloadDescriptor);
            Assert.False(File.Exists(answer));

            List<MessagingPayload> openFailed = Listen(Main.PromptWinMessenger, "FileOpenFailed");
            // The .txt file exists, and its extension gets it refused. The open fails, leaving
            // lobby loaded and the recent list unchanged.
            answer = Path.Combine(_dir, "Hall.txt");
            File.WriteAllText(answer, "not a configuration");
            Main.Open.Execute(null);
            refused = Assert.Single(openFailed);
            Assert.Equal(answer, refused.Parameter);
            Assert.Equal(PATH_CHECK_RESULT.BadExtension, refused.PayloadDescriptor);
            Assert.Equal(lobby, Model.Filename);
            Assert.Equal(new[] { lobby, hall }, Main.RecentConfigs.Items.Take(2).Select(i => i.FullName));
            Assert.Empty(_oopses);
        }

        [Fact]
        public void LabelsPdfOfAHal1WithTwoRads()
        {
            // Set before anything draws text with PDFsharp.
            UseLiberationFonts();
            Hal1_VM hal = NewHal1();
            hal.Rads[0].AddDevice(DEVICE_MODEL.RAD1);
            hal.Rads[2].AddDevice(DEVICE_MODEL.RAD1);
            Rad_VM[] rads = { (Rad_VM)hal.Rads[0].ConfiguredDeviceVM, (Rad_VM)hal.Rads[2].ConfiguredDeviceVM };
            Assert.All(rads, r => Assert.True(r.HasLabels));

            List<MessagingPayload> windows = Listen(Main.PropertyWinMessenger, "Generate Labels Window");
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.GenerateLabels.Execute(null);
            GenerateLabelsWindow_VM labels = Assert.IsType<GenerateLabelsWindow_VM>(Assert.Single(windows).DataContext);
            labels.LabelColor = LABEL_COLOR.Ivory;
            // Given without an extension; Create must write Hall labels.pdf into the test folder.
            labels.NameAndLocation = Path.Combine(_dir, "Hall labels");
            Assert.True(labels.Create.CanExecute(null));
            // Listening for the failure prompt makes a failed Create show up as a non-empty list
            // instead of passing unnoticed.
            List<MessagingPayload> failed = Listen(Main.PromptWinMessenger, "CreateDeviceLabelsFailed");
            labels.Create.Execute(null);
            Assert.Empty(failed);

            // one sheet: both RADs' rows, then the cutting instructions; a label (a rectangle) per RAD channel
            string pdf = Path.Combine(_dir, "Hall labels.pdf");
            Assert.True(labels.View.CanExecute(null));
            using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                PdfPage page = Assert.Single(document.Pages.Cast<PdfPage>());
                // Each RAD1's hardware inputs and outputs are counted, and the two RADs together
                // must make four.
                int channels = rads.Sum(r => r.HardwareInputs.Count + r.HardwareOutputs.Count);
                Assert.Equal(4, channels);
                // Counts the page content's re operators, which draw rectangles: one label per
                // channel.
                Assert.Equal(channels, ContentReader.ReadContent(page).OfType<COperator>().Count(o => o.OpCode.OpCodeName == OpCodeName.re));
            }
            // LastLabelFileDirectory is expected to hold the full PDF path, not only its folder.
            Assert.Equal(pdf, VMLocator.UserPrefsStatic.LastLabelFileDirectory);
            Assert.Equal(LABEL_COLOR.Ivory, VMLocator.UserPrefsStatic.LastLabelColor);
            Assert.Empty(_oopses);
        }

        [Fact]
        public void PreferencesFromTheAppSettingsWindowAreSavedAndReadBack()
        {
            // UserPrefs.Default is the program's shared settings object. The original timeout and
            // update flag are saved here and written back in finally, even when an assertion
            // fails.
            UserPrefs prefs = UserPrefs.Default;
            prefs.Reload();
            // Every setting is read once before any Save.
            ReadEverySetting(prefs);
            uint timeout = prefs.SearchForIPTimeout;
            bool updates = prefs.CheckForUpdates;
            try
            {
                List<MessagingPayload> windows = Listen(Main.PropertyWinMessenger, "App Settings Window");
                Main.AppSettings.Execute(null);
                Assert.IsType<AppSettingsWindow_VM>(Assert.Single(windows).DataContext);

                // the settings the window shows are the user preferences (VMLocator.UserPrefs)
                UserPreferences_VM shown = VMLocator.UserPrefsStatic;
                // Set through the view model the window binds to; Save writes them to the settings
                // store.
                shown.SearchForIPTimeout = timeout + 7;
                shown.CheckForUpdates = !updates;
                shown.Save();
                // Changed after Save and never saved, so reading 8 back would mean memory was read
                // rather than the saved settings.
                shown.SearchForIPTimeout = timeout + 8;

                // what was saved, not what is in memory, is read back
                prefs.Reload();
                // A new UserPreferences_VM made after Reload takes its values from the saved
                // settings.
                UserPreferences_VM next = new UserPreferences_VM();
                Assert.Equal(timeout + 7, next.SearchForIPTimeout);
                Assert.Equal(!updates, next.CheckForUpdates);
            }
            finally
            {
                prefs.SearchForIPTimeout = timeout;
                prefs.CheckForUpdates = updates;
                prefs.Save();
            }
        }

        // Mono's settings code hands a Rect setting that was never read to the converter as null when saving.
        private static void ReadEverySetting(UserPrefs prefs)
        {
            // Indexing each property by name makes the settings class load its value.
            foreach (SettingsProperty property in prefs.Properties)
            {
                Assert.NotNull(prefs[property.Name]);
            }
        }

        // PDFsharp finds no fonts of its own off Windows: the labels' Arial comes from Debian's fonts-liberation
        // (Liberation Sans has Arial's metrics).
        private static void UseLiberationFonts()
        {
            // The resolver is global to PDFsharp; it is set once, and later calls keep the one
            // already installed.
            if (!(GlobalFontSettings.FontResolver is LiberationFontResolver))
            {
                GlobalFontSettings.FontResolver = new LiberationFontResolver();
            }
        }

        private class LiberationFontResolver : IFontResolver
        {
            private const string FOLDER = "/usr/share/fonts/truetype/liberation";

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                // Every family maps to Liberation Sans, and only the bold and italic flags choose
                // the face; bold and italic together give LiberationSans-BoldItalic.
                string face = "LiberationSans-" + (isBold ? (isItalic ? "BoldItalic" : "Bold") : (isItalic ? "Italic" : "Regular"));
                return new FontResolverInfo(face);
            }

            public byte[] GetFont(string faceName)
            {
                // faceName is the name ResolveTypeface returned; a missing font file makes
                // ReadAllBytes throw.
                return File.ReadAllBytes(Path.Combine(FOLDER, faceName + ".ttf"));
            }
        }

        private static ProcessingPalette_HostProcessing_Block_VM Palette(BLOCK_TYPE type)
        {
            // Single over all palette categories: the block type must appear exactly once, or this
            // throws.
            return VMLocator.ConfigurationStatic.ProcessingPalette_HostProcessingVM.BlockCategories.SelectMany(c => c.Blocks).Single(b => b.Type == type);
        }

        // Saves the configuration under that name and opens it again, through the file dialogs' answers.
        private void SaveAsAndOpen(string name)
        {
            // The two dialog listeners are added only on the first call. They read _file when they
            // are answered, so later calls only need to change it.
            if (_file == null)
            {
                Listen(Main.CommonWinMessenger, "Save Configuration As Window", p => p.Callback(_file));
                Listen(Main.CommonWinMessenger, "Open Configuration Window", p => p.Callback(_file));
            }
            _file = Path.Combine(_dir, name);
            // SaveAs writes _file, New drops the configuration in memory and Open reads _file
            // back. Callers look view models up again afterwards, since Open builds new ones.
            Main.SaveAs.Execute(null);
            Main.New.Execute(null);
            Main.Open.Execute(null);
            Assert.Equal(_file, Model.Filename);
        }

        // Drags a palette block onto the processing workspace as the view's drag and drop does: the
        // source fills the drag information, the workspace is told of the drag over it and the drop.
        private static Block_VM DragOnto(ProcessingWorkspace_VM workspace, BLOCK_TYPE type, double x, double y)
        {
            IDragSource item = Palette(type);
            DragSourceInfo source = new DragSourceInfo();
            // StartDrag fills the source info from the palette item and must put the main view
            // model into drag mode.
            item.StartDrag(source);
            Assert.True(Main.IsDragInProgress);
            DropTargetInfo target = new DropTargetInfo
            {
                Data = source.Data,
                DragSourceInfo = source,
                DragEventArgs = DragAt(x, y),
                VisualTarget = new UIElement()
            };
            workspace.DragOver(target);
            // DragOver must accept the palette block with Copy and set the drop target's type
            // before Drop is called.
            Assert.Equal(DragDropOp.Copy, source.Operation);
            Assert.Equal(type, workspace.ProcessingDropTargetVM.Type);
            workspace.Drop(target);
            item.EndDrag(source);
            Assert.False(Main.IsDragInProgress);
            // The dropped block is the last Block_VM among the workspace's items.
            return workspace.ProcessingItems.OfType<Block_VM>().Last();
        }

        // Drags one view model onto another as the view's drag and drop does: the drop comes unless the target
        // refused the drag. Returns the operation the target chose.
        private static DragDropOp Drag(IDragSource from, IDropTarget onto)
        {
            DragSourceInfo source = new DragSourceInfo();
            from.StartDrag(source);
            DropTargetInfo target = new DropTargetInfo { Data = source.Data, DragSourceInfo = source, DragEventArgs = DragAt(0, 0), VisualTarget = new UIElement() };
            onto.DragOver(target);
            DragDropOp operation = source.Operation;
            // As in WPF, the drop is made only when DragOver left an operation other than None.
            if (operation != DragDropOp.None)
            {
                onto.Drop(target);
            }
            from.EndDrag(source);
            return operation;
        }

        // The expansions chained on the host's expansion port, each as its ID and the model on its first RAD port
        private static string[] Chain()
        {
            List<string> chain = new List<string>();
            Device device = Model.ConfiguredHost;
            // Follows each device's only port of type 3 to the device on it, stopping when that
            // port is empty. The first port of type 1 gives the RAD whose model is recorded, or 0
            // when it is empty; device 5 with a RAD of model 1 gives "5:1". Single throws if a
            // device has no port of type 3 or more than one.
            while ((device = device.DevicePorts.Single(p => p.DevicePortTypeID == 3).ConfiguredDevice) != null)
            {
                Device rad = device.DevicePorts.First(p => p.DevicePortTypeID == 1).ConfiguredDevice;
                chain.Add(device.DeviceID + ":" + (rad == null ? 0 : rad.ModelID));
            }
            return chain.ToArray();
        }

        // WPF's drag and drop makes a DragEventArgs itself (its constructor is not public): the stand-in's
        // takes the pointer's position over the view.
        private static DragEventArgs DragAt(double x, double y)
        {
            // Activator with NonPublic binding finds the constructor taking one Point; if that
            // constructor's signature differs, the call throws MissingMethodException.
            return (DragEventArgs)Activator.CreateInstance(typeof(DragEventArgs), BindingFlags.Instance | BindingFlags.NonPublic,
                                                           null, new object[] { new Point(x, y) }, null);
        }
    }
}
