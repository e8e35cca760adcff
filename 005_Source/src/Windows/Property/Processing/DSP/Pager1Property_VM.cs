using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.Paging_RC;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Builds child Block_VMs for a station whose model holds a mic input block and a paging source
    /// block. The paging source block in turn holds the level, compressor and PEQ blocks in that
    /// order.
    /// </summary>
    public class Pager1Property_VM : BaseStationBlockProp_VM
    {
        #region Constants
        /// <summary>
        /// These indexes must follow the child order of the model block. A different layout yields
        /// the wrong block or an out-of-range exception.
        /// </summary>
        const int _micInputBlockIndex = 0;     // Index of MicInputBlock within ChildBlocks
        const int _pagingStationBlockIndex = 1;    // Index of PagingStationBlock within ChildBlocks

        const int _levelBlockIndex = 0;        // Index of LevelBlock within PagingStationBlock
        const int _compressorBlockIndex = 1;   // Index of CompressorBlock within PagingStationBlock
        const int _peqBlockIndex = 2;          // Index of PEQBlock within PagingStationBlock
        #endregion

        #region Constructor
        /// <summary>
        /// Creates an instance of Paging Station Properties.
        /// </summary>
        /// <param name="blockVM">The Block that the Paging Station represents.</param>
        public Pager1Property_VM(Block_VM blockVM) : base(blockVM)
        {
            // The cast throws if the child at _pagingStationBlockIndex is not a BlockPagingSource.
            PSControlPropertyVM = new PagingStationControl_VM((BlockPagingSource)blockVM.Block.ChildBlocks[_pagingStationBlockIndex], true);

            MicInputBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_micInputBlockIndex],
                                BLOCK_CATEGORY.INPUT,
                                BLOCK_TYPE.PAGER1_MIC_INPUT);
            MicInputBlockVM.PropertyVM = new RadMicInputProperty_VM(MicInputBlockVM);
            // Each construction appends four entries to blockVM.ChildBlockVMs, in the order mic
            // input, level, compressor, PEQ. Building more than one instance for the same blockVM
            // would add them again.
            blockVM.ChildBlockVMs.Add(MicInputBlockVM);

            LevelBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_pagingStationBlockIndex].ChildBlocks[_levelBlockIndex],
                                BLOCK_CATEGORY.MISC,
                                BLOCK_TYPE.PAGING_STATION_LEVEL);
            LevelBlockVM.PropertyVM = new LevelProperty_VM(LevelBlockVM, new LevelPropertyIndexMap(0, 1, 0));
            blockVM.ChildBlockVMs.Add(LevelBlockVM);

            CompressorBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_pagingStationBlockIndex].ChildBlocks[_compressorBlockIndex],
                                BLOCK_CATEGORY.DYNAMICS,
                                BLOCK_TYPE.PAGING_STATION_COMP);
            CompressorBlockVM.PropertyVM = new PagingStationCompProperty_VM(CompressorBlockVM);
            blockVM.ChildBlockVMs.Add(CompressorBlockVM);

            PeqBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_pagingStationBlockIndex].ChildBlocks[_peqBlockIndex],
                                BLOCK_CATEGORY.FILTERS,
                                BLOCK_TYPE.PAGING_STATION_PEQ);
            PeqBlockVM.PropertyVM = new PagingStationPEQProperty_VM(PeqBlockVM);
            blockVM.ChildBlockVMs.Add(PeqBlockVM);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the VM containing the Paging Station Control data.
        /// </summary>
        public PagingStationControl_VM PSControlPropertyVM { get; private set; }

        /// <summary>
        /// Gets the Mic Input block.
        /// </summary>
        public Block_VM MicInputBlockVM { get; private set; }

        /// <summary>
        /// Gets the Level Block.
        /// </summary>
        public Block_VM LevelBlockVM { get; private set; }

        /// <summary>
        /// Gets the Compressor Block.
        /// </summary>
        public Block_VM CompressorBlockVM { get; private set; }

        /// <summary>
        /// Gets the PEQ Block.
        /// </summary>
        public Block_VM PeqBlockVM { get; private set; }
        #endregion
    }
}
