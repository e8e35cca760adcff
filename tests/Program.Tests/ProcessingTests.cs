/*
 * Exercises block placement, wiring, parameter ranges, copy and paste, node and band counts,
 * deletion, muting, DSP resource use and device I/O blocks on the configuration _cm, using the
 * inherited Place and Reopen members. Blocks are placed by type ID at x, y positions, and Connect
 * draws a wire between node coordinates, so a wire connects only where its ends land on nodes.
 * Each test that reopens a saved copy checks values on the new objects and then disposes that copy
 * itself.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Elsalix.Rooster.Model;
using Elsalix.VelveTia.Enums;
using Xunit;

namespace Program.Tests
{
    public class ProcessingTests : ConfigTests
    {
        /// <summary>
        /// Device model IDs and block type IDs are passed to the model as they stand.
        /// </summary>
        private const uint RAD1 = 1, AM1 = 901, EXP1 = 401;
        private const uint PEQ = 3, COMPRESSOR = 4, ALL_PASS = 23, DELAY = 26, ROUTER = 36, SELECTOR = 34;

        /// <summary>
        /// Tests use only the first node of a block's first output group and of its first input
        /// group.
        /// </summary>
        private static Node Output(Block block)
        {
            return block.OutputNodeGroups[0][0];
        }

        private static Node Input(Block block)
        {
            return block.InputNodeGroups[0][0];
        }

        /// <summary>
        /// What the workspace's clipboard holds: a copy made with BinaryFormatter
        /// </summary>
        internal static T ClipboardCopy<T>(T item)
        {
            // Serializing and then deserializing gives a detached deep copy of everything
            // reachable from item, separate from the configuration's own objects.
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, item);
                // Rewinds so Deserialize reads from the start of what was just written.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        private Wire Connect(Block from, Block to)
        {
            // The wire runs from the output node's coordinates to the input node's coordinates.
            return new Wire(_cm, Output(from).X, Output(from).Y, Input(to).X, Input(to).Y);
        }

        #region placing, wiring, saving
        [Fact]
        public void PlacedMovedAndWiredBlocksAreSavedAsLeft()
        {
            Block compressor = Place(COMPRESSOR, 2, 2);
            Block peq = Place(PEQ, 20, 2);
            Block delay = Place(DELAY, 40, 2);
            Block router = Place(ROUTER, 60, 2);
            Assert.Equal(4, _cm.Blocks.Count);
            // Index 1 is the compressor parameter that the range test calls threshold.
            Assert.NotNull(compressor.BlockECMParameters[1]);

            // Moves PEQ by 0 in x and 10 in y, from 2 to 12; its input node sits one unit lower,
            // at 13.
            _cm.MovePVObjects(new BlockList { peq }, null, null, 0, 10);
            Assert.Equal(12, peq.Y);
            Assert.Equal(12 + 1, Input(peq).Y);
            Wire wire = Connect(compressor, peq);
            Assert.True(wire.Valid);
            Assert.True(wire.End1.Connected && wire.End2.Connected);
            // A second wire ending on PEQ's input, which already has the compressor's wire, is
            // expected to be invalid.
            Assert.False(Connect(delay, peq).Valid);
            compressor.BlockECMParameters[1].RealValue = -30f;

            ConfigManager reopened = Reopen();
            Block read = reopened.Blocks.Single(b => b.BlockTypeID == PEQ);
            // Reloaded blocks keep the order in which they were placed.
            Assert.Equal(new[] { COMPRESSOR, PEQ, DELAY, ROUTER }, reopened.Blocks.Select(b => b.BlockTypeID));
            Assert.Equal(12, read.Y);
            Assert.Equal(-30f, reopened.Blocks[0].BlockECMParameters[1].RealValue);
            Wire readWire = reopened.Wires.Single(w => w.Valid);
            // Checks that the connected end of the only valid wire is on PEQ's first input node.
            Assert.Same(Input(read), readWire.End2.Connected ? read.InputNodeGroups[0].Single(n => n.EndPoints.Count > 0) : null);
            reopened.Dispose();
        }

        [Fact]
        public void MovingABlockTakesItsWireEndsAlong()
        {
            Block compressor = Place(COMPRESSOR, 2, 2);
            Block delay = Place(DELAY, 20, 2);
            Wire wire = Connect(compressor, delay);
            EndPointList ends = new EndPointList();
            foreach (EndPoint end in Output(compressor).EndPoints)
                ends.Add(end);

            // Passing the output node's wire ends along with the block moves them together, so
            // End1 stays connected at the node's new y.
            _cm.MovePVObjects(new BlockList { compressor }, null, ends, 0, 4);
            Assert.True(wire.End1.Connected);
            Assert.Equal(Output(compressor).Y, wire.End1.Y);

            // Moving End2 alone by one unit in x takes it off delay's input node.
            _cm.MovePVObjects(null, null, new EndPointList { wire.End2 }, 1, 0);
            Assert.False(wire.End2.Connected);
        }

        [Fact]
        public void FractionalPositionsAreSavedUnderACommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // A culture with a comma as decimal separator checks that fractional positions are
            // written and read independently of the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Block compressor = Place(COMPRESSOR, 2.5, 2);
                Wire wire = Connect(compressor, Place(DELAY, 20, 2));
                // compressor moves from y 2 to 2.5, and End1 moves by the same 0.5, ending at the
                // expected 3.5 after reloading.
                _cm.MovePVObjects(new BlockList { compressor }, null, new EndPointList { wire.End1 }, 0, 0.5);

                ConfigManager reopened = Reopen();
                Block read = reopened.Blocks.Single(b => b.BlockTypeID == COMPRESSOR);
                Assert.Equal(2.5, read.X);
                Assert.Equal(2.5, read.Y);
                Assert.Equal(3.5, reopened.Wires.Single().End1.Y);
                reopened.Dispose();
            }
            finally
            {
                // Restored in finally, so a failing assertion does not leave the culture set for
                // later code on this thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AWireWhoseEndLeavesItsNodeIsNoLongerValid()
        {
            Block compressor = Place(COMPRESSOR, 2, 2);
            Block delay = Place(DELAY, 20, 2);
            Wire wire = Connect(compressor, delay);

            // Moving End1 one unit down, off the compressor's output node, makes the wire invalid.
            _cm.MovePVObjects(null, null, new EndPointList { wire.End1 }, 0, 1);
            Assert.False(wire.Valid);
            // delay's input still accepts a new valid wire from a fresh PEQ.
            Assert.True(Connect(Place(PEQ, 2, 20), delay).Valid);
        }
        #endregion

        #region parameters
        [Fact]
        public void ParameterValuesStayInRangeAndStep()
        {
            Parameter threshold = Place(COMPRESSOR, 2, 2).BlockECMParameters[1];
            float min = (float)threshold.Min, max = (float)threshold.Max;

            // Values above Max clamp to Max, where RatioValue is 1, and values below Min clamp to
            // Min.
            threshold.RealValue = max + 100;
            Assert.Equal(max, threshold.RealValue);
            Assert.Equal(1f, threshold.RatioValue);
            threshold.RealValue = min - 100;
            Assert.Equal(min, threshold.RealValue);
            // Two increment steps leave Min; five decrement steps go back and stop at Min.
            threshold.Increment(2);
            Assert.True((float)threshold.RealValue > min);
            threshold.Decrement(5);
            Assert.Equal(min, threshold.RealValue);
            // Lowering Max clamps later values to the new Max of min + 1.
            threshold.Max = min + 1;
            threshold.RealValue = max;
            Assert.Equal(min + 1, threshold.RealValue);
            threshold.OffAtMin = true;

            // The value, the lowered Max and OffAtMin all survive saving.
            ConfigManager reopened = Reopen();
            Parameter read = reopened.Blocks[0].BlockECMParameters[1];
            Assert.Equal(min + 1, read.RealValue);
            Assert.Equal(min + 1, read.Max);
            Assert.True(read.OffAtMin);
            reopened.Dispose();
        }
        #endregion

        #region copy and paste
        [Fact]
        public void CopiedBlocksKeepSettingsAndCanBeWired()
        {
            Block compressor = Place(COMPRESSOR, 2, 2);
            Block delay = Place(DELAY, 20, 2);
            compressor.BlockECMParameters[1].RealValue = -20f;

            // clip is a detached copy, and moving it down 10 checks that the offset is kept when
            // the copy is placed.
            Block clip = ClipboardCopy(compressor);
            clip.Y += 10;
            // The copy is created at the compressor's own position but ends up 10 lower, with the
            // clip's y offset applied.
            Assert.True(Block.CreateBlockFromCopy(_cm, clip, compressor.X, compressor.Y));
            // Deleting the clipboard copy leaves three blocks: compressor, delay and the new copy.
            clip.Delete();
            Assert.Equal(3, _cm.Blocks.Count);
            Block copy = _cm.Blocks.Last();
            Assert.Equal(COMPRESSOR, copy.BlockTypeID);
            Assert.Equal(compressor.Y + 10, copy.Y);
            // The copy gets its own name but keeps the -20 value.
            Assert.NotEqual(compressor.Name, copy.Name);
            Assert.Equal(-20f, copy.BlockECMParameters[1].RealValue);
            Assert.True(Connect(copy, delay).Valid);
            // A copied wire keeps its end positions but is not connected to any node.
            Wire wire = ClipboardCopy(_cm.Wires[0]);
            Assert.Equal(_cm.Wires[0].End2.Y, wire.End2.Y);
            Assert.False(wire.End2.Connected);

            // Paste works only between compatible blocks: two compressors are compatible, a
            // compressor and a delay are not.
            Assert.False(compressor.IsPasteCompatible(delay));
            Block other = Place(COMPRESSOR, 40, 2);
            Assert.True(other.IsPasteCompatible(compressor));
            other.Paste(compressor);
            Assert.Equal(-20f, other.BlockECMParameters[1].RealValue);
        }

        [Fact]
        public void PastingTheSameValueTakesTheRange()
        {
            Block compressor = Place(COMPRESSOR, 2, 2), other = Place(COMPRESSOR, 20, 2);
            Parameter threshold = compressor.BlockECMParameters[1];
            // Only Min is changed on the source, and the pasted block is expected to take that -30
            // and keep it after reloading.
            threshold.Min = -30f;

            other.Paste(compressor);

            ConfigManager reopened = Reopen();
            Assert.Equal(-30f, reopened.Blocks[1].BlockECMParameters[1].Min);
            reopened.Dispose();
        }
        #endregion

        #region nodes and bands
        [Fact]
        public void NodesAreAddedAndRemovedWithinTheirCounts()
        {
            Block selector = Place(SELECTOR, 2, 2);
            NodeGroup inputs = selector.InputNodeGroups[0];
            int count = inputs.Count;
            // The selector starts at its smallest input count, so no node can be removed.
            Assert.False(inputs.AllowRemove);

            Node added = inputs.AddNode();
            Assert.NotNull(added);
            Assert.Equal(count + 1, inputs.Count);
            Assert.True(inputs.AllowRemove);
            // Adds nodes until the group is full; after that AddNode returns null instead of a
            // node.
            while (inputs.AllowAdd)
                inputs.AddNode();
            Assert.Null(inputs.AddNode());
            int max = inputs.Count;
            // Deleting one node leaves the maximum minus one, and that count is saved.
            added.Delete();
            Assert.Equal(max - 1, inputs.Count);

            ConfigManager reopened = Reopen();
            Assert.Equal(max - 1, reopened.Blocks[0].InputNodeGroups[0].Count);
            reopened.Dispose();
        }

        [Fact]
        public void BandsAreAddedAndRemoved()
        {
            foreach (uint type in new[] { PEQ, ALL_PASS })
            {
                // For each type, two bands are added and the first removed, leaving one more than
                // at the start.
                BlockMultiBand block = (BlockMultiBand)Place(type, 2, 2);
                int bands = block.BandParameterGroups.Count;
                block.AddBand();
                block.AddBand();
                Assert.Equal(bands + 2, block.BandParameterGroups.Count);
                Assert.Equal(block.BandParameterGroups[0].Count, block.BandParameterGroups[bands].Count);
                block.RemoveBand(0);
                Assert.Equal(bands + 1, block.BandParameterGroups.Count);
            }
            ConfigManager reopened = Reopen();
            // Both blocks are expected to have two bands after reloading, which fits a start of
            // one: 1 + 2 - 1 = 2.
            Assert.All(reopened.Blocks, b => Assert.Equal(2, ((BlockMultiBand)b).BandParameterGroups.Count));
            reopened.Dispose();
        }
        #endregion

        #region delete, mute, resources
        [Fact]
        public void DeletedBlocksTakeTheirWiresAlong()
        {
            Block compressor = Place(COMPRESSOR, 2, 2);
            Block delay = Place(DELAY, 20, 2);
            Block peq = Place(PEQ, 40, 2);
            Wire first = Connect(compressor, delay);
            Wire second = Connect(delay, peq);

            // Deleting delay also removes both wires attached to it.
            _cm.DeletePVObjects(new BlockList { delay }, new WireList());
            Assert.Empty(_cm.Wires);
            Assert.Equal(new[] { compressor, peq }, _cm.Blocks.ToArray());
            Wire third = Connect(compressor, peq);
            // Deleting a wire on its own also clears its end from the compressor's output node.
            _cm.DeletePVObjects(null, new WireList { third });
            Assert.Empty(Output(compressor).EndPoints);

            ConfigManager reopened = Reopen();
            Assert.Equal(2, reopened.Blocks.Count);
            Assert.Empty(reopened.Wires);
            reopened.Dispose();
        }

        [Fact]
        public void MuteAllMutesTheOutputBlocks()
        {
            AudioPort output = _cm.ConfiguredHost.AudioPorts.First(a => a.Direction == AudioDirection.OUTPUT);
            Block block = Block.CreateIOBlock(_cm, output, 60, 2, "", 10);
            Parameter mute = block.BlockECMParameters.Single(p => p.Name == "Mute");

            // MuteAll sets the output block's Mute to 1, and UnmuteAll sets it back to 0.
            _cm.MuteAll();
            Assert.True(_cm.IsMuted);
            Assert.Equal(1f, mute.RealValue);
            _cm.UnmuteAll();
            Assert.False(_cm.IsMuted);
            Assert.Equal(0f, mute.RealValue);
        }

        [Fact]
        public void TooManyBlocksExceedTheDspResources()
        {
            Assert.False(_cm.DSPManager.ResourcesExceeded);
            int y = 0;
            // Adds delay blocks 4 units apart until the DSP reports too much use; the cap of 1000
            // stops the loop after at most 250 blocks if it never does.
            while (!_cm.DSPManager.ResourcesExceeded && y < 1000)
                Place(DELAY, 2, y += 4);
            Assert.True(_cm.DSPManager.ResourcesExceeded);
            // Removing the first block brings use back under the limit.
            _cm.DeletePVObjects(new BlockList { _cm.Blocks[0] }, null);
            Assert.False(_cm.DSPManager.ResourcesExceeded);
        }
        #endregion

        #region I/O blocks
        [Fact]
        public void DeviceAudioPortsGetLinkedIOBlocks()
        {
            // The first port of type 1 gets model RAD1, and its first audio port and the new
            // block's input node are linked to each other.
            DevicePort port = _cm.ConfiguredHost.DevicePorts.First(p => p.DevicePortTypeID == 1);
            port.SetDeviceModel(RAD1);
            AudioPort mic = port.ConfiguredDevice.AudioPorts[0];
            Block block = Block.CreateIOBlock(_cm, mic, 2, 2, "", 10);

            Assert.Same(mic, block.InputNodeGroups[0][0].AudioPort);
            Assert.Same(block.InputNodeGroups[0][0], mic.LinkedNode);
            Assert.False(block.OutputNodeGroups[0][0].PortLink);
            Assert.Same(port.ConfiguredDevice, block.ParentDevice);
            // Creating a block again for an already linked port returns the existing block.
            Assert.Same(block, Block.CreateIOBlock(_cm, mic, 20, 2, "", 10));

            ConfigManager reopened = Reopen();
            AudioPort readMic = reopened.ConfiguredHost.DevicePorts.First(p => p.DevicePortTypeID == 1).ConfiguredDevice.AudioPorts[0];
            Assert.NotNull(readMic.LinkedNode);
            reopened.Dispose();

            // Removing the device also removes its I/O block, leaving no blocks.
            port.RemoveDevice();
            Assert.Empty(_cm.Blocks);
        }

        [Fact]
        public void AnOutputBlockCountsAsExpansionOutputOnceItsDeviceMovesBehindAnExpansion()
        {
            DevicePort expansion = _cm.ConfiguredHost.DevicePorts.First(p => p.DevicePortTypeID == 3);
            expansion.SetDeviceModel(EXP1);
            DevicePort port = _cm.ConfiguredHost.DevicePorts.First(p => p.DevicePortTypeID == 1);
            port.SetDeviceModel(AM1);
            Block.CreateIOBlock(_cm, port.ConfiguredDevice.AudioPorts[0], 60, 2, "", 10);
            // While the device sits on a host port, its output block adds no expansion output
            // channels.
            Assert.Equal(0, _cm.DSPManager.ExpOutputChannelCount);

            // Moving the device onto a type 1 port of the expansion makes its output count as two
            // expansion output channels.
            port.ConfiguredDevice.Move(expansion.ConfiguredDevice.DevicePorts.First(p => p.DevicePortTypeID == 1), true);
            Assert.Equal(2, _cm.DSPManager.ExpOutputChannelCount);
        }
        #endregion
    }
}
