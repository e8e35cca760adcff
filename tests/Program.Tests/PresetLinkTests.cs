/*
 * Checks presets and control links on a configuration built for HAL1 with two input I/O blocks and
 * one output I/O block. Each test changes block parameters, then activates, asserts, reorders or
 * deletes presets, or creates links whose participants follow each other, and reads the values
 * back through the helpers P and V. Several tests end with SaveAndReopen, which writes the
 * configuration into a temporary folder for that test and opens it in a second ConfigManager. The
 * reloaded objects are then found again by BlockID or by name and compared with the originals.
 * Every ConfigManager made goes through Track so Dispose can release it before the folder is
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Enums;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor builds a fresh configuration
    /// and folder every time and Dispose removes them afterwards.
    /// </summary>
    public class PresetLinkTests : IDisposable
    {
        private const uint HAL1 = 301;
        /// <summary>
        /// A unique folder per instance, so saves from different tests never collide; Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "PresetLinkTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every ConfigManager created here, including reopened copies; Dispose releases each one.
        /// </summary>
        private readonly List<ConfigManager> _configs = new List<ConfigManager>();
        private readonly ConfigManager _cm;
        /// <summary>
        /// Created in this order, so the baseline preset lists them as in0, in1, out0.
        /// </summary>
        private readonly Block _in0, _in1, _out0;

        public PresetLinkTests()
        {
            Directory.CreateDirectory(_dir);
            _cm = Track(new ConfigManager());
            _cm.New(HAL1);
            // Only the first two input ports and the first output port are used, so HAL1 must
            // provide at least two inputs.
            AudioPort[] inputs = _cm.ConfiguredHost.AudioPorts.Where(a => a.Direction == AudioDirection.INPUT).ToArray();
            AudioPort output = _cm.ConfiguredHost.AudioPorts.First(a => a.Direction == AudioDirection.OUTPUT);
            _in0 = Block.CreateIOBlock(_cm, inputs[0], 2, 2, "", 10);
            _in1 = Block.CreateIOBlock(_cm, inputs[1], 2, 10, "", 10);
            _out0 = Block.CreateIOBlock(_cm, output, 40, 2, "", 10);
        }

        public void Dispose()
        {
            foreach (ConfigManager cm in _configs)
                cm.Dispose();
            // Runs only after every tracked configuration is disposed, and recursively, so every
            // saved .cfg file goes with the folder.
            Directory.Delete(_dir, true);
        }

        #region helpers

        private ConfigManager Track(ConfigManager cm)
        {
            _configs.Add(cm);
            return cm;
        }

        /// <summary>
        /// Single throws if a block has no parameter of that name or more than one, so a renamed
        /// parameter fails the test at this lookup.
        /// </summary>
        private static Parameter P(Block block, string name)
        {
            return block.BlockECMParameters.Single(p => p.Name == name);
        }

        /// <summary>
        /// RealValue is converted to float so it compares directly with the float literals in
        /// Assert.Equal.
        /// </summary>
        private static float V(Parameter parameter)
        {
            return Convert.ToSingle(parameter.RealValue);
        }

        private ConfigManager SaveAndReopen()
        {
            // Saves under a fresh random name on each call, so several saves in one test never
            // overwrite each other; the reopen below reads _cm.Filename, which is expected to be
            // the path just saved.
            _cm.SaveAs(Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".cfg"), true);
            ConfigManager reopened = Track(new ConfigManager());
            // Any open result other than NoErrors fails the test here rather than in later
            // assertions.
            Assert.Equal(ConfigFileReturn.NoErrors, reopened.Open(_cm.Filename, false));
            return reopened;
        }

        private static Block Same(ConfigManager cm, Block block)
        {
            // Reopened blocks are new objects, so they are matched to the originals by BlockID.
            return cm.Blocks.Single(b => b.BlockID == block.BlockID);
        }

        #endregion

        #region presets

        [Fact]
        public void NewConfigurationHasABaselineWithEveryBlock()
        {
            // A new configuration starts with one read-only baseline that is the only active
            // preset, has priority 1, holds every block in creation order and is each block's
            // active preset.
            Preset baseline = _cm.PresetManager.BaselinePreset;
            Assert.NotNull(baseline);
            Assert.True(baseline.IsReadOnly);
            Assert.Equal(new[] { baseline }, _cm.PresetManager.ActivePresets);
            Assert.Equal(1u, baseline.Priority);
            Assert.Equal(new[] { _in0, _in1, _out0 }, baseline.PresetBlocks);
            Assert.Same(baseline, _in0.ActivePreset);
            Assert.Equal(1, baseline.ActiveParameter.Value);
        }

        [Fact]
        public void ActivatingAPresetBringsItsValuesBackAndTurningItOffRevertsToTheBaseline()
        {
            Parameter level = P(_in0, "Level");
            level.RealValue = -5f;
            // The baseline snapshot now holds -5, the value that turning later presets off must
            // bring back.
            _cm.PresetManager.BaselinePreset.UpdateAllPresetBlocks();
            level.RealValue = -10f;
            // AddBlocks captures the block's current values, so the preset stores -10, not the -30
            // set afterwards.
            Preset preset = _cm.PresetManager.CreatePreset(PresetType.Boolean, 0, false, false);
            preset.AddBlocks(new BlockList { _in0 });
            // A block lists the baseline first, then each preset it was added to.
            Assert.Equal(new[] { _cm.PresetManager.BaselinePreset, preset }, _in0.Presets);

            level.RealValue = -30f;
            // Activating recalls the stored -10 over the current -30, and the newly active preset
            // is put ahead of the baseline with priority 2.
            preset.ActiveParameter.Value = 1;
            Assert.Equal(-10f, V(level));
            Assert.Same(preset, _in0.ActivePreset);
            Assert.Same(preset, _cm.PresetManager.ActivePresets[0]);
            Assert.Equal(2u, preset.Priority);

            level.RealValue = -20f;
            // Re-captures only in0, at -20; asserting then recalls that value, and the assert
            // parameter reads 0 again afterwards.
            preset.UpdatePresetBlocks(new BlockList { _in0 }, null, null, null);
            level.RealValue = -40f;
            preset.AssertParameter.Value = 1;
            Assert.Equal(-20f, V(level));
            Assert.Equal(0, preset.AssertParameter.Value);

            // Turning the preset off gives it priority 0, falls back to the baseline's -5, and the
            // change marks the configuration dirty.
            preset.ActiveParameter.Value = 0;
            Assert.Equal(-5f, V(level));
            Assert.Equal(0u, preset.Priority);
            Assert.Same(_cm.PresetManager.BaselinePreset, _in0.ActivePreset);
            Assert.True(_cm.IsDirty);
        }

        [Fact]
        public void CommandPresetRecallsWithoutStayingActive()
        {
            Parameter mute = P(_out0, "Mute");
            mute.RealValue = 1f;
            // The Command preset stores the mute value of 1 when out0 is added.
            Preset preset = _cm.PresetManager.CreatePreset(PresetType.Command, 0, false, false);
            preset.AddBlocks(new BlockList { _out0 });
            mute.RealValue = 0f;
            // Asserting recalls the stored 1, but the preset never becomes active; it appears only
            // in CommandPresets.
            preset.AssertParameter.Value = 1;
            Assert.Equal(1f, V(mute));
            Assert.DoesNotContain(preset, _cm.PresetManager.ActivePresets);
            Assert.Contains(preset, _cm.PresetManager.CommandPresets);
        }

        [Fact]
        public void PresetsMoveDeleteAndChangeList()
        {
            PresetManager pm = _cm.PresetManager;
            Preset p1 = pm.CreatePreset(PresetType.Boolean, 0, false, false);
            Preset p2 = pm.CreatePreset(PresetType.Boolean, 0, false, false);
            Preset p3 = pm.CreatePreset(PresetType.Boolean, 0, false, false);
            p1.AddBlocks(new BlockList { _in0 });

            // Creation order is baseline, p1, p2, p3; moving p3 up swaps it with p2.
            p3.MoveUp();
            Assert.Equal(new[] { pm.BaselinePreset, p1, p3, p2 }, pm.BooleanPresets);
            // The baseline stays at index 0, so p1 cannot move above it.
            p1.MoveUp();
            Assert.Same(pm.BaselinePreset, pm.BooleanPresets[0]);
            p3.MoveDown();
            Assert.Equal(new[] { pm.BaselinePreset, p1, p2, p3 }, pm.BooleanPresets);

            // Moving a preset into the command group also changes its type to Command.
            pm.MovePresetToGroup(p2, pm.CommandPresets);
            Assert.Equal(PresetType.Command, p2.Type);
            Assert.Equal(new[] { p2 }, pm.CommandPresets);

            // Deleting an active preset removes it from its group, from its blocks and from the
            // active list.
            p1.ActiveParameter.Value = 1;
            p1.Delete();
            Assert.DoesNotContain(p1, pm.BooleanPresets);
            Assert.DoesNotContain(p1, _in0.Presets);
            Assert.DoesNotContain(p1, pm.ActivePresets);
            // Deleting the baseline has no effect; it is still first.
            pm.BaselinePreset.Delete();
            Assert.Same(pm.BaselinePreset, pm.BooleanPresets[0]);

            ConfigManager reopened = SaveAndReopen();
            // Only names are compared, because the presets in the reloaded file are new objects.
            Assert.Equal(new[] { pm.BaselinePreset.Name, p3.Name }, reopened.PresetManager.BooleanPresets.Select(p => p.Name));
            Assert.Equal(new[] { p2.Name }, reopened.PresetManager.CommandPresets.Select(p => p.Name));
        }

        [Fact]
        public void SelectorChoosesOnePresetByItsParameter()
        {
            Parameter level = P(_in0, "Level");
            PresetSelector selector = _cm.PresetManager.CreateSelector();
            // Both presets belong to the selector's group, and the selector's parameter indexes
            // them in group order.
            Preset quiet = _cm.PresetManager.CreatePreset(PresetType.Selector, selector.PresetGroupID, false, false);
            Preset loud = _cm.PresetManager.CreatePreset(PresetType.Selector, selector.PresetGroupID, false, false);
            level.RealValue = -30f;
            // quiet captures -30 here and loud captures 6 two lines below.
            quiet.AddBlocks(new BlockList { _in0 });
            level.RealValue = 6f;
            loud.AddBlocks(new BlockList { _in0 });
            // After two presets are added the parameter reads 2, the same as their count, before
            // any index is chosen.
            Assert.Equal(2, selector.Parameter.Value);

            // Index 0 recalls quiet's -30 and marks quiet active.
            selector.Parameter.Value = 0;
            Assert.Equal(-30f, V(level));
            Assert.Equal(1, quiet.ActiveParameter.Value);

            // Index 1 switches to loud, and quiet is switched off, so only one preset of the group
            // is active at a time.
            selector.Parameter.Value = 1;
            Assert.Equal(6f, V(level));
            Assert.Equal(0, quiet.ActiveParameter.Value);
            Assert.Equal(1, loud.ActiveParameter.Value);
            Assert.Same(loud, _in0.ActivePreset);

            // Activating quiet directly moves the selector back to quiet's index 0.
            quiet.ActiveParameter.Value = 1;
            Assert.Equal(0, selector.Parameter.Value);
            Assert.Equal(-30f, V(level));

            // loud moves to index 0 and quiet, still active, to index 1, so the parameter follows
            // to 1.
            loud.MoveUp();
            Assert.Equal(1, selector.Parameter.Value);

            // The order loud, quiet and the chosen index survive saving; choosing index 0 on the
            // copy recalls loud's 6.
            ConfigManager reopened = SaveAndReopen();
            PresetSelector read = reopened.PresetManager.PresetSelectors[selector.PresetGroupID];
            Assert.Equal(new[] { loud.Name, quiet.Name }, read.Presets.Select(p => p.Name));
            Assert.Equal(1, read.Parameter.Value);
            read.Parameter.Value = 0;
            Assert.Equal(6f, V(P(Same(reopened, _in0), "Level")));
        }

        [Fact]
        public void PresetsAreKeptWhenSavedAndReopened()
        {
            Parameter level = P(_in1, "Level");
            Link link = _cm.LinkManager.CreateLink(ControlLinkType.Level);
            // in1's -12 is captured when it joins the preset.
            level.RealValue = -12f;
            Preset preset = _cm.PresetManager.CreatePreset(PresetType.Boolean, 0, false, false);
            preset.Name = "Evening";
            preset.AddBlocks(new BlockList { _in1, _out0 });
            // The preset holds the link and records it as inactive, so activating the preset
            // switches the link off.
            preset.AddLink(link);
            preset.UpdateLink(link, false);
            preset.ScratchpadEnabledParameter.Value = 1;
            preset.ActiveParameter.Value = 1;
            Assert.False(link.IsActive);
            // Changed after activation, so the expected 3 after reloading shows that the active
            // state is restored without recalling the stored -12.
            level.RealValue = 3f;

            ConfigManager reopened = SaveAndReopen();
            PresetManager pm = reopened.PresetManager;
            Preset read = pm.BooleanPresets.Single(p => p.Name == "Evening");
            Assert.Equal(new[] { _in1.BlockID, _out0.BlockID }, read.PresetBlocks.Select(b => b.BlockID));
            // The reloaded active list keeps the saved order, Evening before the baseline.
            Assert.Equal(new[] { read, pm.BaselinePreset }, pm.ActivePresets);
            Assert.Equal(1, read.ActiveParameter.Value);
            Assert.Equal(1, read.ScratchpadEnabledParameter.Value);
            Link readLink = read.PresetLinks.Single();
            Assert.Equal(link.Name, readLink.Name);
            Assert.False(read.IsLinkActive(readLink));
            Assert.Equal(3f, V(P(Same(reopened, _in1), "Level")));

            // Turning the preset off and on again, with the link re-enabled in between, recalls
            // -12 and switches the link off again.
            read.ActiveParameter.Value = 0;
            readLink.IsActive = true;
            read.ActiveParameter.Value = 1;
            Assert.Equal(-12f, V(P(Same(reopened, _in1), "Level")));
            Assert.False(readLink.IsActive);
            // in1 belongs to the baseline and Evening only.
            Assert.Equal(2, Same(reopened, _in1).Presets.Count);
        }

        #endregion

        #region links

        [Fact]
        public void LevelLinkMovesItsParticipantsOneInverted()
        {
            Parameter master = P(_in0, "Level"), follower = P(_in1, "Level");
            master.RealValue = -50f;
            // getNextLinkName gives the first Level link the name "Level Link (1)".
            LevelLink link = (LevelLink)_cm.LinkManager.CreateLink(new List<IControllable> { master, follower }, _cm.LinkManager.getNextLinkName(ControlLinkType.Level));
            Assert.Equal("Level Link (1)", link.Name);
            // The first participant is the master, and creating the link pulls the follower to the
            // master's -50.
            Assert.Equal(-50f, V(follower), 2);
            Assert.True(link.Participants[0].Master);
            Assert.Same(link, master.ActiveLink);
            Assert.Same(link, follower.ActiveLink);
            Assert.Contains(link, _cm.LinkManager.LevelLinks);

            // The expected values fit a Level range of -100 to 12: master 0 gives a link value of
            // (0 + 100) / 112 ≈ 0.893, and the inverted follower gets -100 + (1 - 0.893) × 112 =
            // -88.
            link.Participants[1].Inverted = true;
            master.RealValue = 0f;
            Assert.Equal(100f / 112f, link.Value, 3);
            Assert.Equal(-88f, V(follower), 1);

            // The follower drives the link too: -100 on the inverted side means ratio 1, so the
            // master goes to 12.
            follower.RealValue = -100f;
            Assert.Equal(12f, V(master), 1);

            // A link value of 0.5 gives -100 + 56 = -44 on both sides, because 0.5 inverted is
            // still 0.5.
            link.Value = 0.5f;
            Assert.Equal(-44f, V(master), 1);
            Assert.Equal(-44f, V(follower), 1);

            // An inactive link no longer moves the follower and is no longer any parameter's
            // active link.
            link.IsActive = false;
            master.RealValue = -70f;
            Assert.Equal(-44f, V(follower), 1);
            Assert.Null(master.ActiveLink);
        }

        [Fact]
        public void BooleanAndSelectorLinks()
        {
            Parameter mute0 = P(_in0, "Mute"), mute1 = P(_in1, "Mute"), mute2 = P(_out0, "Mute");
            mute0.RealValue = 0f;
            // mute0 is 0, so the link starts out false.
            BooleanLink mutes = (BooleanLink)_cm.LinkManager.CreateLink(new List<IControllable> { mute0, mute1 }, "Mutes");
            // mute2 is expected to read 1 while the link is false, so it joins as an inverted
            // participant.
            mutes.AddParticipant(mute2, false, true);
            Assert.Equal(1f, V(mute2));
            // Any participant can drive the link: setting mute1 makes it true, mute0 follows to 1
            // and the inverted mute2 to 0.
            mute1.RealValue = 1f;
            Assert.True(mutes.Value);
            Assert.Equal(1f, V(mute0));
            Assert.Equal(0f, V(mute2));

            PresetManager pm = _cm.PresetManager;
            PresetSelector first = pm.CreateSelector(), second = pm.CreateSelector();
            // Each selector gets two presets, so index 1 exists in both.
            foreach (PresetSelector selector in new[] { first, second })
            {
                pm.CreatePreset(PresetType.Selector, selector.PresetGroupID, false, false);
                pm.CreatePreset(PresetType.Selector, selector.PresetGroupID, false, false);
            }
            SelectorLink scenes = (SelectorLink)_cm.LinkManager.CreateLink(ControlLinkType.Select);
            Assert.True(scenes.AddParticipant(first.Parameter));
            Assert.True(scenes.AddParticipant(second.Parameter));
            // The link's items are named after the first selector's presets.
            Assert.Equal(first.Presets.Select(p => p.Name), scenes.SelectorItems.Select(i => i.Name));

            // Setting the link selects index 1 on both selectors, which activates the matching
            // preset.
            scenes.Value = 1;
            Assert.Equal(1, first.Parameter.Value);
            Assert.Equal(1, second.Parameter.Value);
            Assert.Equal(1, second.Presets[1].ActiveParameter.Value);
            // A change on one participant selector flows back through the link to the link's value
            // and to the other selector.
            first.Parameter.Value = 0;
            Assert.Equal(0, scenes.Value);
            Assert.Equal(0, second.Parameter.Value);

            CommandLink recall = (CommandLink)_cm.LinkManager.CreateLink(ControlLinkType.Command);
            Preset command = pm.CreatePreset(PresetType.Command, 0, false, false);
            Parameter level = P(_in0, "Level");
            level.RealValue = -15f;
            // The command preset captures -15 before level is set to 0.
            command.AddBlocks(new BlockList { _in0 });
            level.RealValue = 0f;
            recall.AddParticipant(command.AssertParameter);
            // Setting the command link true asserts the preset and recalls -15.
            recall.Value = true;
            Assert.Equal(-15f, V(level));
        }

        [Fact]
        public void HardwareControlsJoinLinksAndAReadOnlyMasterControlsExclusively()
        {
            // DeviceControls is a collection of lists; SelectMany flattens it into one array of
            // control sets.
            DeviceControl[] sets = _cm.ConfiguredHost.DeviceControls.SelectMany(l => l).ToArray();
            Control relay = sets.First(s => s.DeviceControlTypeID == 1).Controls[0][0];
            Control logic = sets.First(s => s.DeviceControlTypeID == 2).Controls[0][0];
            Parameter mute = P(_out0, "Mute");
            mute.RealValue = 0f;
            // The logic control's value is listed first, and the link is expected to come under
            // its exclusive control.
            BooleanLink link = (BooleanLink)_cm.LinkManager.CreateLink(new List<IControllable> { logic.Value, mute, relay.Value }, "Logic");
            Assert.True(link.IsUnderExclusiveControl);
            Assert.Same(logic, link.Participants[0].Controllable.Parent);

            // Driving logic sets mute to 1 and relay to true.
            logic.Value.Value = true;
            Assert.Equal(1f, V(mute));
            Assert.Equal(true, relay.Value.Value);
            // Setting the link itself moves mute, but logic's value stays true.
            link.Value = false;
            Assert.Equal(0f, V(mute));
            Assert.Equal(true, logic.Value.Value);

            ConfigManager reopened = SaveAndReopen();
            BooleanLink read = reopened.LinkManager.BooleanLinks.Single();
            // Names are sorted on both sides, so the order of the reloaded participants is not
            // asserted.
            Assert.Equal(new[] { logic.Name, "Mute", relay.Name }.OrderBy(n => n), read.Participants.Select(p => p.Controllable.Name).OrderBy(n => n));
            Assert.True(read.IsUnderExclusiveControl);
        }

        [Fact]
        public void ParticipantsThatDoNotFitAreRefused()
        {
            Parameter level = P(_in0, "Level"), mute = P(_out0, "Mute"), invert = P(_out0, "Invert");
            Link link = _cm.LinkManager.CreateLink(ControlLinkType.Level);
            Assert.True(link.AddParticipant(level));

            // Refused: a Mute parameter, the same Level parameter again, Invert, and a preset's
            // active parameter; AddParticipant also returns false and leaves a single participant.
            Assert.False(link.CanAddParticipant(mute));
            Assert.False(link.CanAddParticipant(level));
            Assert.False(link.CanAddParticipant(invert));
            Assert.False(link.CanAddParticipant(_cm.PresetManager.BaselinePreset.ActiveParameter));
            Assert.False(link.AddParticipant(mute));
            Assert.Single(link.Participants);

            // CanCreateLink accepts only pairs of like parameters here, Level with Level and Mute
            // with Mute.
            Assert.False(invert.CanCreateLink(mute));
            Assert.False(level.CanCreateLink(mute));
            Assert.True(level.CanCreateLink(P(_in1, "Level")));
            Assert.True(mute.CanCreateLink(P(_in1, "Mute")));
        }

        [Fact]
        public void PrioritiesDecideTheActiveLink()
        {
            LinkManager lm = _cm.LinkManager;
            Parameter shared = P(_in0, "Level");
            Link l0 = lm.CreateLink(ControlLinkType.Level), l1 = lm.CreateLink(ControlLinkType.Level), l2 = lm.CreateLink(ControlLinkType.Level);
            // Links get priorities 0, 1 and 2 in creation order.
            Assert.Equal(new uint[] { 0, 1, 2 }, new[] { l0.Priority, l1.Priority, l2.Priority });
            l1.AddParticipant(shared);
            l2.AddParticipant(shared);
            // When a parameter is in several links, the link with the lower priority number is
            // active: l1 (1) beats l2 (2).
            Assert.Same(l1, shared.ActiveLink);

            // IncrementPriority swaps l2 with l1, so l2 gets priority 1 and becomes active.
            l2.IncrementPriority(true);
            Assert.Equal(new uint[] { 0, 2, 1 }, new[] { l0.Priority, l1.Priority, l2.Priority });
            Assert.Same(l2, shared.ActiveLink);

            // An inactive link is skipped, so l1 takes over until l2 is enabled again.
            l2.IsActive = false;
            Assert.Same(l1, shared.ActiveLink);
            l2.IsActive = true;

            // Deleting l0 closes the gap: l1 goes from 2 to 1 and l2 from 1 to 0, and l0 leaves
            // the baseline preset's links.
            l0.Delete();
            Assert.Equal(new uint[] { 1, 0 }, new[] { l1.Priority, l2.Priority });
            Assert.Equal(2, lm.LevelLinks.Count);
            Assert.DoesNotContain(l0, _cm.PresetManager.BaselinePreset.PresetLinks);

            // Removing shared from l2 leaves l1 as its only link.
            l2.RemoveParticipant(shared);
            Assert.Same(l1, shared.ActiveLink);
            Assert.Equal(new[] { l1 }, shared.ControlLinks);

            // Deleting the block removes its parameter from every link.
            _in0.Delete();
            Assert.Empty(l1.Participants);
        }

        [Fact]
        public void LinksAreKeptWhenSavedAndReopened()
        {
            LinkManager lm = _cm.LinkManager;
            Parameter master = P(_in0, "Level"), follower = P(_in1, "Level");
            LevelLink level = (LevelLink)lm.CreateLink(new List<IControllable> { master, follower }, "Gang");
            // After reopening, setting the master to 12, the top of the range, drives this
            // inverted follower to -100.
            level.Participants[1].Inverted = true;
            BooleanLink mutes = (BooleanLink)lm.CreateLink(new List<IControllable> { P(_in0, "Mute"), P(_out0, "Mute") }, "Mutes");
            mutes.IsActive = false;
            PresetSelector selector = _cm.PresetManager.CreateSelector();
            _cm.PresetManager.CreatePreset(PresetType.Selector, selector.PresetGroupID, false, false);
            SelectorLink scenes = (SelectorLink)lm.CreateLink(ControlLinkType.Select);
            scenes.AddParticipant(selector.Parameter, true, false);
            // The item name set on the link is saved with it.
            scenes.SelectorItems[0].Name = "Morning";

            ConfigManager reopened = SaveAndReopen();
            LinkManager read = reopened.LinkManager;
            LevelLink gang = read.LevelLinks.Single(l => l.Name == "Gang");
            Parameter readMaster = P(Same(reopened, _in0), "Level"), readFollower = P(Same(reopened, _in1), "Level");
            // Participants are sorted by block ID, so the order of the reloaded participants is
            // not asserted.
            Assert.Equal(new IControllable[] { readMaster, readFollower }, gang.Participants.Select(p => p.Controllable).OrderBy(c => ((Parameter)c).ParentBlock.BlockID));
            Assert.True(gang.Participants.Single(p => p.Controllable == readMaster).Master);
            Assert.True(gang.Participants.Single(p => p.Controllable == readFollower).Inverted);
            Assert.Same(gang, readMaster.ActiveLink);
            readMaster.RealValue = 12f;
            Assert.Equal(-100f, V(readFollower), 1);

            BooleanLink readMutes = read.BooleanLinks.Single();
            Assert.Equal("Mutes", readMutes.Name);
            Assert.False(readMutes.IsActive);
            Assert.Equal(2, readMutes.Participants.Count);

            SelectorLink readScenes = read.SelectLinks.Single();
            Assert.Equal(new[] { "Morning" }, readScenes.SelectorItems.Select(i => i.Name));
            PresetSelector readSelector = reopened.PresetManager.PresetSelectors[selector.PresetGroupID];
            Assert.Same(readSelector.Parameter, readScenes.Participants.Single().Controllable);
            Assert.True(readScenes.Participants.Single().Master);
            // The baseline preset holds all three links created in this test.
            Assert.Equal(3, reopened.PresetManager.BaselinePreset.PresetLinks.Count);
        }

        #endregion
    }
}
