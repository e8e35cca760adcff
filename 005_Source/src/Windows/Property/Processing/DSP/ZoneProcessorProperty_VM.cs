/*
 * Property view model for a zone processor block. It builds view models for the processor's
 * priority selector, level and paging zone children, taken from positions 0, 1 and 2 of the
 * block's child list. Each child gets a property view model with its own index map instead of that
 * type's defaults. The children are appended to the parent's ChildBlockVMs in the order level,
 * priority selector, paging zone, which differs from their positions in the child list.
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
    public class ZoneProcessorProperty_VM: BaseDSPBlockProperty_VM
    {
        /// <summary>
        /// Positions in the block's ChildBlocks list; the block must have at least three children.
        /// </summary>
        private const int _prioritySelectorBlockIndex = 0;
        private const int _levelBlockIndex = 1;
        private const int _pagingZoneBlockIndex = 2;

        public ZoneProcessorProperty_VM(Block_VM blockVM):base(blockVM)
        {
            LevelBlockVM = new Block_VM( base.BlockVM.Block.ChildBlocks[_levelBlockIndex],
                Enums.BLOCK_CATEGORY.MISC, Enums.BLOCK_TYPE.ZONE_PROCESSOR_LEVEL);
            // Uses this map instead of the paging station's (0, 1, 0).
            LevelBlockVM.PropertyVM = new LevelProperty_VM(LevelBlockVM, new LevelPropertyIndexMap(9, 10, -1));
            blockVM.ChildBlockVMs.Add(LevelBlockVM);

            PrioritySelectorBlockVM = new Block_VM( base.BlockVM.Block.ChildBlocks[_prioritySelectorBlockIndex],
                Enums.BLOCK_CATEGORY.SELECTORS, Enums.BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR);
            PrioritySelectorBlockVM.PropertyVM = new PrioritySelectorProperty_VM(
                PrioritySelectorBlockVM, new PrioritySelectorPropertyIndexMap(0, 4, 5, 6, 8, 7, new int[] {1,2,3}, 16));
            blockVM.ChildBlockVMs.Add(PrioritySelectorBlockVM);

            PagingZoneBlockVM = new Block_VM(base.BlockVM.Block.ChildBlocks[_pagingZoneBlockIndex],
                Enums.BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Enums.BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE);
            // Page source -1, page active 15, page gain 13, ducker depth 11, ramp-back 12, meter
            // 0. This constructor passes no parent, so the zone's InUse reads its own meter flag.
            PagingZoneBlockVM.PropertyVM = new PagingZoneProperty_VM(PagingZoneBlockVM,
                new PagingZonePropertyIndexMap(-1, 15, 13, 11, 12, 0));
            blockVM.ChildBlockVMs.Add(PagingZoneBlockVM);


        }

        public Block_VM LevelBlockVM { get; private set; }
        public Block_VM PrioritySelectorBlockVM { get; private set; }
        public Block_VM PagingZoneBlockVM { get; private set; }
    }
}
