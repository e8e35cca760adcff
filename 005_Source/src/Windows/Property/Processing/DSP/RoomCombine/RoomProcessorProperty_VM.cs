using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Presets;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine
{
    /// <summary>
    /// A class responsible for the RoomProcessorBlcok properties
    /// </summary>
    public class RoomProcessorProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Member Variables
        /// <summary>
        /// Positions of the child blocks within Block.ChildBlocks. The model must supply at least
        /// five children in this order, or the constructor indexes out of range.
        /// </summary>
        private const int _automixerBlockIndex = 0;
        private const int _mixerBlockIndex = 1;
        private const int _selectorBlockIndex = 2;
        private const int _levelBlockIndex = 3;
        private const int _pagingZoneBlockIndex = 4;

        /// <summary>
        /// View model for the room processor presets dialog
        /// </summary>
        AllPresetsProperty_VM _roomPresetsPropertyVM;

        #region Commands
        private RelayCommand _showRoomPresetsDialogCommand;
        #endregion
        #endregion Member Variables

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="blockVM">Block_VM object that represents the room processor block</param>
        public RoomProcessorProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            // Each model child gets a Block_VM and a property VM, and is added to the parent's
            // ChildBlockVMs. They are added in index order, so ChildBlockVMs lists them in the
            // same order as the model.
            AutomixerBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_automixerBlockIndex], BLOCK_CATEGORY.MIXERS, BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER);
            AutomixerBlockVM.PropertyVM = new MixerProperty_VM(AutomixerBlockVM, blockVM);
            blockVM.ChildBlockVMs.Add(AutomixerBlockVM);

            MixerBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_mixerBlockIndex], BLOCK_CATEGORY.MIXERS, BLOCK_TYPE.ROOM_PROCESSOR_MIXER);
            MixerBlockVM.PropertyVM = new MixerProperty_VM(MixerBlockVM, blockVM);
            blockVM.ChildBlockVMs.Add(MixerBlockVM);

            SelectorBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_selectorBlockIndex], BLOCK_CATEGORY.SELECTORS, BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR);
            SelectorBlockVM.PropertyVM = new SelectorProperty_VM(SelectorBlockVM, new SelectorPropertyIndexMap(7));
            blockVM.ChildBlockVMs.Add(SelectorBlockVM);

            LevelBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_levelBlockIndex], BLOCK_CATEGORY.MISC, BLOCK_TYPE.ROOM_PROCESSOR_LEVEL);
            LevelBlockVM.PropertyVM = new LevelProperty_VM(LevelBlockVM, new LevelPropertyIndexMap(8, 17, -1));
            blockVM.ChildBlockVMs.Add(LevelBlockVM);

            PagingZoneBlockVM = new Block_VM(blockVM.Block.ChildBlocks[_pagingZoneBlockIndex], BLOCK_CATEGORY.PAGING_ROOM_COMBINE, BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE);
            PagingZoneBlockVM.PropertyVM = new PagingZoneProperty_VM(PagingZoneBlockVM, blockVM, new PagingZonePropertyIndexMap(9, 10, 11, 12, 13, 0));
            blockVM.ChildBlockVMs.Add(PagingZoneBlockVM);

            // The sum block has no model child behind it. It is built from its own arguments and
            // appended last, after the five model-backed children.
            SumBlockVM = new Block_VM(2, 1, "Local Input Sum", BLOCK_CATEGORY.MIXERS, BLOCK_TYPE.SUM);
            blockVM.ChildBlockVMs.Add(SumBlockVM);

            // Create the Room Presets Dialog
            RoomProcessorBlockVM = (RoomProcessorBlock_VM)blockVM;
            // The cast throws if blockVM is not a RoomProcessorBlock_VM, so this class only works
            // for room processor blocks. RoomPresetsVM is created once here and cleaned up by
            // RoomProcessorBlock_VM when the block is deleted.
            RoomPresetsVM = new AllPresetsProperty_VM(VMLocator.MainStatic, RoomProcessorBlockVM.BlockRoomProcessor.PresetManager, RoomProcessorBlockVM);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reference to the Automixer Block_VM
        /// </summary>
        public Block_VM AutomixerBlockVM { get; private set; }

        /// <summary>
        /// Reference to the Mixer Block_VM
        /// </summary>
        public Block_VM MixerBlockVM { get; private set; }

        /// <summary>
        /// Reference to the Selector Block_VM
        /// </summary>
        public Block_VM SelectorBlockVM { get; private set; }

        /// <summary>
        /// Reference to the Level Block_VM
        /// </summary>
        public Block_VM LevelBlockVM { get; private set; }

        /// <summary>
        /// Reference to the PagingZone Block_VM
        /// </summary>
        public Block_VM PagingZoneBlockVM { get; private set; }

        /// <summary>
        /// Reference to the local Sum
        /// </summary>
        public Block_VM SumBlockVM { get; private set; }

        /// <summary>
        /// Reference to the room processor view model block
        /// </summary>
        public RoomProcessorBlock_VM RoomProcessorBlockVM { get; private set; }

        /// <summary>
        /// Reference to the room presets property view model
        /// </summary>
        public AllPresetsProperty_VM RoomPresetsVM { get; private set; }
        #endregion

        #region Commands

        /// <summary>
        /// Returns the command to call the show room presets dialog
        /// </summary>
        public ICommand ShowRoomPresetsDialog
        {
            // Created on first access and reused afterwards.
            get { return _showRoomPresetsDialogCommand ?? (_showRoomPresetsDialogCommand = new RelayCommand(doShowRoomPresetsDialog, canShowRoomPresetsDialog)); }
        }
        #endregion

        #region Command Implementations
        /// <summary>
        /// Sends the same RoomPresetsVM instance on every opening; no new presets view model is
        /// built per request.
        /// </summary>
        private void doShowRoomPresetsDialog()
        {
            // Create a new messaging payload that contains the new all presets property VM
            MessagingPayload messagePayload = new MessagingPayload() { DataContext = RoomPresetsVM };
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagePayload, PropertyWinMessenger.MSG_WIN_PROPERTY_PROCESSING_PRESETS_ALL);
        }

        /// <summary>
        /// The command is always enabled.
        /// </summary>
        private bool canShowRoomPresetsDialog()
        {
            return true;
        }
        #endregion
    }
}
