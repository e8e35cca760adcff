/*
 * Property view model for a paging station block. It wraps the paging source in a control view
 * model and builds view models for the station's level, compressor and PEQ child blocks, taken
 * from fixed positions 0, 1 and 2 of the block's child block list. Each child view model gets its
 * property view model and is appended to the parent's ChildBlockVMs in that order: level,
 * compressor, PEQ.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Paging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Paging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Selectors;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PagingStationProperty_VM : Paging_RC.BaseStationBlockProp_VM
    {
        /// <summary>
        /// Positions in the block's ChildBlocks list; the block must have at least three children.
        /// </summary>
        private const int _levelBlockIndex = 0;
        private const int _compressorBlockIndex = 1;
        private const int _peqBlockIndex = 2;

        public PagingStationProperty_VM(Block_VM blockVM) : base(blockVM)
        {
            // The block must be a BlockPagingSource, or this cast throws.
            PSControlPropertyVM = new PagingStationControl_VM((BlockPagingSource)blockVM.Block);

            LevelBlockVM = new Block_VM(base.BlockVM.Block.ChildBlocks[_levelBlockIndex],
                Enums.BLOCK_CATEGORY.MISC, Enums.BLOCK_TYPE.PAGING_STATION_LEVEL);
            LevelBlockVM.PropertyVM = new LevelProperty_VM(LevelBlockVM, new LevelPropertyIndexMap(0, 1, 0));
            // Registering the child with the parent block view model makes it part of the parent's
            // child list.
            blockVM.ChildBlockVMs.Add(LevelBlockVM);

            CompressorBlockVM = new Block_VM(base.BlockVM.Block.ChildBlocks[_compressorBlockIndex],
                Enums.BLOCK_CATEGORY.DYNAMICS, Enums.BLOCK_TYPE.PAGING_STATION_COMP);
            // The compressor child gets its own property view model type, built from its Block_VM.
            CompressorBlockVM.PropertyVM = new PagingStationCompProperty_VM(CompressorBlockVM);
            blockVM.ChildBlockVMs.Add(CompressorBlockVM);

            PeqBlockVM = new Block_VM(base.BlockVM.Block.ChildBlocks[_peqBlockIndex],
                Enums.BLOCK_CATEGORY.FILTERS, Enums.BLOCK_TYPE.PAGING_STATION_PEQ);
            // The PEQ child gets its property view model the same way.
            PeqBlockVM.PropertyVM = new PagingStationPEQProperty_VM(PeqBlockVM);
            blockVM.ChildBlockVMs.Add(PeqBlockVM);

        }

        public PagingStationControl_VM PSControlPropertyVM { get; private set; }

        public Block_VM LevelBlockVM { get; private set; }
        public Block_VM CompressorBlockVM { get; private set; }
        public Block_VM PeqBlockVM { get; private set; }

    }
}
