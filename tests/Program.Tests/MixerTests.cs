/*
 * Checks that mixer blocks keep their input mute, output and crosspoint parameters in step as
 * input and output nodes are added or removed, and that the result survives saving and reopening.
 * Each test starts from a fresh ConfigManager created for host 301 and a private temp directory.
 * Reopen saves and loads the file, Shape and Levels flatten a mixer for comparison, and
 * MarkCrosspoints gives every crosspoint a distinct level so that moved or lost entries show up.
 */
using System;
using System.IO;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Enums;
using Xunit;

namespace Program.Tests
{
    public class MixerTests : IDisposable
    {
        private const uint HAL1 = 301;
        private const uint MIXER = 66, MATRIX_MIXER = 67, AUTOMIXER = 68;
        /// <summary>
        /// These are indices into a crosspoint's ParameterGroup; LEVEL is also used on the rows of
        /// OutputParameters.
        /// </summary>
        private const int LEVEL = 0, ENABLE = 1, PRIORITY = 2;
        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID gives every test its own
        /// directory and saved file.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "MixerTests." + Guid.NewGuid().ToString("N"));
        private readonly ConfigManager _cm = new ConfigManager();

        public MixerTests()
        {
            Directory.CreateDirectory(_dir);
            _cm.New(HAL1);
        }

        public void Dispose()
        {
            // Only _cm is disposed here, so the tests dispose the managers they open with Reopen
            // themselves. The directory is deleted after disposal.
            _cm.Dispose();
            Directory.Delete(_dir, true);
        }

        private ConfigManager Reopen(ConfigManager cm)
        {
            // Every call writes to the same mixers.cfg, so a second Reopen replaces the file from
            // the first.
            cm.SaveAs(Path.Combine(_dir, "mixers.cfg"), true);
            ConfigManager reopened = new ConfigManager();
            Assert.Equal(ConfigFileReturn.NoErrors, reopened.Open(cm.Filename, false));
            return reopened;
        }

        private static IMixerBlock Read(ConfigManager cm, uint blockTypeID)
        {
            return (IMixerBlock)cm.Blocks.Single(b => b.BlockTypeID == blockTypeID);
        }

        /// <summary>
        /// Inputs, outputs and the crosspoint count of each row (a row per output)
        /// </summary>
        private static int[] Shape(IMixerBlock mixer)
        {
            // For example, a mixer with two inputs and one output row of two crosspoints gives {2,
            // 1, 2}.
            return new[] { mixer.InputMuteParameters.Count, mixer.OutputParameters.Count }.Concat(mixer.CrosspointParameters.Select(r => r.Count)).ToArray();
        }

        /// <summary>
        /// Every crosspoint level, output by output
        /// </summary>
        private static float[] Levels(IMixerBlock mixer)
        {
            return mixer.CrosspointParameters.SelectMany(r => r).Select(c => (float)c[LEVEL].RealValue).ToArray();
        }

        /// <summary>
        /// Gives every crosspoint a level of its own: -(10 * output + input)
        /// </summary>
        private static void MarkCrosspoints(IMixerBlock mixer)
        {
            for (int output = 0; output < mixer.CrosspointParameters.Count; output++)
            {
                for (int input = 0; input < mixer.CrosspointParameters[output].Count; input++)
                    mixer.CrosspointParameters[output][input][LEVEL].RealValue = -(10f * output + input);
            }
        }

        [Fact]
        public void NodesAddedGetTheirParametersAndAreReadBackInPlace()
        {
            IMixerBlock mixer = (IMixerBlock)Block.CreateBlock(_cm, MIXER, 2, 2, "", 10);
            // Two inputs and a single output row of two crosspoints.
            Assert.Equal(new[] { 2, 1, 2 }, Shape(mixer));
            Assert.NotNull(mixer.PriorityLevel);
            Assert.Equal(16, mixer.InputMeters.Count);
            Assert.Single(mixer.OutputMeters);
            Assert.IsNotType<BlockAutomixer>(mixer);

            Block matrix = Block.CreateBlock(_cm, MATRIX_MIXER, 20, 2, "", 10);
            IMixerBlock matrixMixer = (IMixerBlock)matrix;
            Assert.Equal(new[] { 2, 2, 2, 2 }, Shape(matrixMixer));
            Assert.NotNull(matrix.InputNodeGroups[0].AddNode());
            Assert.NotNull(matrix.OutputNodeGroups[0].AddNode());
            Assert.NotNull(matrix.InputNodeGroups[0].AddNode());
            // After two input nodes and one output node are added, there are four inputs and three
            // outputs, and every row, old or new, has grown to four crosspoints.
            Assert.Equal(new[] { 4, 3, 4, 4, 4 }, Shape(matrixMixer));
            // This is the crosspoint at the newest output and the newest input. Checking it for
            // enable and priority shows that added nodes get full parameter groups and not just a
            // level.
            ParameterGroup crosspoint = matrixMixer.CrosspointParameters[2][3];
            Assert.NotNull(crosspoint[ENABLE]);
            Assert.NotNull(crosspoint[PRIORITY]);
            Assert.NotNull(matrixMixer.OutputParameters[2][1]);
            MarkCrosspoints(matrixMixer);
            matrixMixer.InputMuteParameters[3].RealValue = 1f;
            matrixMixer.OutputParameters[2][LEVEL].RealValue = -6f;
            float[] levels = Levels(matrixMixer);

            ConfigManager reopened = Reopen(_cm);
            Assert.Equal(new[] { 2, 1, 2 }, Shape(Read(reopened, MIXER)));
            IMixerBlock read = Read(reopened, MATRIX_MIXER);
            Assert.Equal(new[] { 4, 3, 4, 4, 4 }, Shape(read));
            Assert.Equal(levels, Levels(read));
            // MarkCrosspoints set this one to -(10 * 2 + 3).
            Assert.Equal(-23f, (float)read.CrosspointParameters[2][3][LEVEL].RealValue);
            // Only the fourth mute was set, so the zeros show that the other mutes load with their
            // default.
            Assert.Equal(new[] { 0f, 0f, 0f, 1f }, read.InputMuteParameters.Select(p => (float)p.RealValue));
            Assert.Equal(-6f, (float)read.OutputParameters[2][LEVEL].RealValue);
            reopened.Dispose();
        }

        [Fact]
        public void NodesRemovedTakeTheirParametersAlong()
        {
            Block matrix = Block.CreateBlock(_cm, MATRIX_MIXER, 2, 2, "", 10);
            IMixerBlock mixer = (IMixerBlock)matrix;
            matrix.OutputNodeGroups[0].AddNode();
            matrix.InputNodeGroups[0].AddNode();
            // Levels are now 0, -1, -2 / -10, -11, -12 / -20, -21, -22, one row per output.
            MarkCrosspoints(mixer);
            Parameter secondMute = mixer.InputMuteParameters[1];

            /* The first input's and the second output's parameters were made with the block. */
            matrix.InputNodeGroups[0][0].Delete();
            // Removing input 0 drops the first crosspoint of every row, and removing output 1
            // drops the middle row, leaving -1, -2 and -21, -22.
            matrix.OutputNodeGroups[0][1].Delete();
            Assert.Equal(new[] { 2, 2, 2, 2 }, Shape(mixer));
            // The mute that was second is now first and is the same object, so removal shifts the
            // list instead of rebuilding it.
            Assert.Same(secondMute, mixer.InputMuteParameters[0]);
            Assert.Equal(new[] { -1f, -2f, -21f, -22f }, Levels(mixer));

            ConfigManager reopened = Reopen(_cm);
            IMixerBlock read = Read(reopened, MATRIX_MIXER);
            Assert.Equal(new[] { 2, 2, 2, 2 }, Shape(read));
            Assert.Equal(new[] { -1f, -2f, -21f, -22f }, Levels(read));
            Block readBlock = (Block)read;
            // Adding a node after loading must still extend the mutes and every crosspoint row.
            Assert.NotNull(readBlock.InputNodeGroups[0].AddNode());
            Assert.Equal(new[] { 3, 2, 3, 3 }, Shape(read));
            reopened.Dispose();
        }

        [Fact]
        public void CascadeInputsAreLinkedToTheirPortsAndRemoved()
        {
            Block block = Block.CreateBlock(_cm, AUTOMIXER, 2, 2, "", 10);
            IAutomixerBlock automixer = (IAutomixerBlock)block;
            AudioPort mix = _cm.ConfiguredHost.AudioPorts[0];
            AudioPort amplitude = _cm.ConfiguredHost.AudioPorts[1];
            Assert.True(automixer.CanAddCascadeInput);

            NodeGroup cascade = automixer.AddCascadeInput(mix, amplitude);
            Assert.NotNull(cascade);
            // A second request with the same ports returns null instead of adding another cascade
            // group.
            Assert.Null(automixer.AddCascadeInput(mix, amplitude));
            Assert.Equal(2, block.InputNodeGroups.Count);
            // Both ports are now linked to nodes whose parent is this block.
            Assert.Same(block, mix.LinkedNode.ParentBlock);
            Assert.Same(block, amplitude.LinkedNode.ParentBlock);
            // The cascade group is fixed: nodes can be neither added to it nor removed from it.
            Assert.False(cascade.AllowAdd || cascade.AllowRemove);
            block.InputNodeGroups[0].AddNode();
            Assert.Equal(new[] { 3, 1, 3 }, Shape((IMixerBlock)block));

            ConfigManager reopened = Reopen(_cm);
            Block read = reopened.Blocks.Single();
            Assert.Equal(new[] { 3, 1, 3 }, Shape((IMixerBlock)read));
            Assert.Equal(2, read.InputNodeGroups.Count);
            AudioPort readMix = reopened.ConfiguredHost.AudioPorts[0];
            // The port link is restored on load, not just saved.
            Assert.Same(read, readMix.LinkedNode.ParentBlock);
            ((IAutomixerBlock)read).RemoveCascadeInput(read.InputNodeGroups[1]);
            // Removing the cascade group unlinks its port and leaves only the ordinary input
            // group.
            Assert.Null(readMix.LinkedNode);
            Assert.Single(read.InputNodeGroups);

            // A second save and load checks that the removal itself persists.
            ConfigManager again = Reopen(reopened);
            Assert.Single(again.Blocks.Single().InputNodeGroups);
            Assert.Null(again.ConfiguredHost.AudioPorts[0].LinkedNode);
            again.Dispose();
            reopened.Dispose();
        }
    }
}
