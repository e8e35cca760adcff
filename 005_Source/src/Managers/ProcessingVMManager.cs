/*
 * Builds the view-models for the host-processing side: the block palette and one view-model per
 * model block. CreateProcessingPalette_HostProcessingVM makes an empty palette and hands it to six
 * add helpers, one per category, each of which clears its category's Blocks list and then appends
 * a fixed set of entries tagged with that category and a block type. CreateBlockVM works the other
 * way, from a model Block: it derives category and type from the block's BlockTypeID, picks a
 * Block_VM class, then attaches a type-specific PropertyVM through a switch. The class is static
 * and holds no state of its own, so calls do not depend on one another.
 */
using System;
using System.ComponentModel;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Elsalix.VelveTia;
using Elsalix.VelveTia.Utilities;
using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

using Elsalix.Rooster.ViewModel.Utility;



namespace Elsalix.Rooster.ViewModel.Managers
{
    public static class ProcessingVMManager
    {
        /// <summary>
        /// The only argument, configManager, is used just by the paging and room-combine helper;
        /// the other five categories are filled without it.
        /// </summary>
        public static ProcessingPalette_HostProcessing_VM CreateProcessingPalette_HostProcessingVM(ConfigManager configManager)
        {
            ProcessingPalette_HostProcessing_VM paletteVM = new ProcessingPalette_HostProcessing_VM();
            // Every helper clears its category before adding, so calling any of them again on the
            // same palette rebuilds that category instead of appending a second copy.
            addDynamicsBlocks(paletteVM);
            addFitersBlocks(paletteVM);
            addMiscBlocks(paletteVM);
            addMixersBlocks(paletteVM);
            addPageRoomCombineBlocks(paletteVM, configManager);
            addSelectorsBlocks(paletteVM);

            return paletteVM;
        }

        //--------------------------------------------
        public static void addDynamicsBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            // The Clear keeps the method repeatable: a second call still leaves six dynamics
            // entries, not twelve. Entries sit in Blocks in the order they are added below.
            paletteVM.DynamicsCategory.Blocks.Clear();
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() 
            { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.AGC });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.COMPRESSOR });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.DUCKER });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.EXPANDER });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.GATE });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.LIMITER });
        }
        /// <summary>
        /// Fills the filters category with twelve entries; each crossover type appears once per way
        /// count (2, 3, 4) in a mono and a stereo form, and CreateBlockVM later maps each pair to
        /// one property class.
        /// </summary>
        public static void addFitersBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            paletteVM.FiltersCategory.Blocks.Clear();
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.CUT });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.SHELF });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.PARAMETRIC_EQ });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.GRAPHIC_EQ });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_2WAY_MONO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_3WAY_MONO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_4WAY_MONO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_2WAY_STEREO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_3WAY_STEREO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_4WAY_STEREO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.ALL_PASS });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.CDHORN_EQ });
        }
        /// <summary>
        /// Fills the misc category with nine entries: level, three delay types, meter, three noise
        /// types and sine, in that order.
        /// </summary>
        public static void addMiscBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            paletteVM.MiscCategory.Blocks.Clear();
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.LEVEL });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.DELAY_SIMPLE });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.DELAY_DISTANCE });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.DELAY_VIDEO });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.METER });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.NOISE_SIMPLE });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.NOISE_RAMPED });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.NOISE_SWEPT });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.SINE });
        }
        /// <summary>
        /// Fills the mixers category with four entries; CreateBlockVM gives all four the same
        /// MixerProperty_VM class.
        /// </summary>
        public static void addMixersBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            paletteVM.MixersCategory.Blocks.Clear();
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.MIXER });
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.MATRIX_MIXER });
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.GAINSHARE_AUTO_MIXER });
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER });

        }
        /// <summary>
        /// Unlike the other helpers, this one takes configManager and sets it on some of its
        /// entries.
        /// </summary>
        public static void addPageRoomCombineBlocks(ProcessingPalette_HostProcessing_VM paletteVM,ConfigManager configManager)
        {
            paletteVM.PageRoomCombineCategory.Blocks.Clear();
            
            // Only the DIST_PROG_BUS and PAGING_STATION entries get ConfigManager; the four
            // entries after them leave that property at its default.
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.DIST_PROG_BUS, ConfigManager = configManager });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.PAGING_STATION, ConfigManager = configManager });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.PAGING_ZONE });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.PAGING_ZONE_EMERG });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.ZONE_PROCESSOR });

            // ROOM_COMBINE_PROCESSOR is the only room-combine type offered here; BASE_ROOM and
            // ROOM_PROCESSOR are handled by CreateBlockVM but are not added to the palette.
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.ROOM_COMBINE_PROCESSOR });
        }
        /// <summary>
        /// Fills the selectors category with three entries: selector, priority selector and router.
        /// </summary>
        public static void addSelectorsBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            paletteVM.SelectorsCategory.Blocks.Clear();
            paletteVM.SelectorsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.SELECTORS, Type = BLOCK_TYPE.SELECTOR });
            paletteVM.SelectorsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.SELECTORS, Type = BLOCK_TYPE.PRIORITY_SELECTOR });
            paletteVM.SelectorsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM()
            { Category = BLOCK_CATEGORY.SELECTORS, Type = BLOCK_TYPE.ROUTER});
        }


        //------------------------------
        public static Block_VM CreateBlockVM(Block block)
        {
            // A null block gives a null result after the GH.Oops call, so callers must check the
            // return value before using it.
            if (block == null)
            {
                GH.Oops("ViewModel", "Block_VM", "Block_VM", "block == null"); return null;
            }

            // Category and type both come from the same BlockTypeID through Model_IDConverters, so
            // the two always describe the same id.
            BLOCK_CATEGORY category = Model_IDConverters.GetBlockCategoryFromBlockTypeId(block.BlockTypeID);
            BLOCK_TYPE type = Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID);


            Block_VM blockVM = null;

            // Three room types get their own Block_VM subclasses, built from the block alone;
            // every other type, including unknown ones, falls to the generic Block_VM that takes
            // the derived category and type.
            if (type == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR)
                blockVM = new RoomCombineBlock_VM(block);
            else if (type == BLOCK_TYPE.BASE_ROOM)
                blockVM = new Windows.Property.Processing.DSP.RoomCombine.BaseRoomBlock_VM(block);
            else if (type == BLOCK_TYPE.ROOM_PROCESSOR)
                blockVM = new Windows.Property.Processing.DSP.RoomCombine.RoomProcessorBlock_VM(block);
            else
                blockVM = new Block_VM(block, category, type);
           
                
            //add property
            switch (type)
            {
                // The switch picks the property view-model from the type alone, separately from
                // the Block_VM class chosen above; a type with no case here leaves PropertyVM as
                // the constructor left it.
                case BLOCK_TYPE.AGC:
                    blockVM.PropertyVM = new AgcProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.COMPRESSOR:
                    blockVM.PropertyVM = new CompressorProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.DUCKER:
                    blockVM.PropertyVM = new DuckerProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.EXPANDER:
                    blockVM.PropertyVM = new ExpanderProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.GATE:
                    blockVM.PropertyVM = new GateProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.LIMITER:
                    blockVM.PropertyVM = new LimiterProperty_VM(blockVM);
                    break;

                // FILTERS
                case BLOCK_TYPE.CUT:
                    blockVM.PropertyVM = new CutProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.SHELF:
                    blockVM.PropertyVM = new ShelfProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.PARAMETRIC_EQ:
                    blockVM.PropertyVM = new PEQProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.GRAPHIC_EQ:
                    blockVM.PropertyVM = new GeqProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.XOVER_2WAY_MONO:
                    // Crossovers share one property class per way count and differ only in the
                    // second argument: false for mono, true for stereo. For example,
                    // XOVER_3WAY_STEREO gives XOver3WayProperty_VM(blockVM, true).
                    blockVM.PropertyVM = new XOver2WayProperty_VM(blockVM, false);
                    break;
                case BLOCK_TYPE.XOVER_3WAY_MONO:
                    blockVM.PropertyVM = new XOver3WayProperty_VM(blockVM, false);
                    break;
                case BLOCK_TYPE.XOVER_4WAY_MONO:
                    blockVM.PropertyVM = new XOver4WayProperty_VM(blockVM, false);
                    break;
                case BLOCK_TYPE.XOVER_2WAY_STEREO:
                    blockVM.PropertyVM = new XOver2WayProperty_VM(blockVM,true );
                    break;
                case BLOCK_TYPE.XOVER_3WAY_STEREO:
                    blockVM.PropertyVM = new XOver3WayProperty_VM(blockVM, true);
                    break;
                case BLOCK_TYPE.XOVER_4WAY_STEREO:
                    blockVM.PropertyVM = new XOver4WayProperty_VM(blockVM, true);
                    break;
                case BLOCK_TYPE.ALL_PASS:
                    blockVM.PropertyVM = new AllPassProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.CDHORN_EQ:
                    blockVM.PropertyVM = new HornEqProperty_VM(blockVM);
                    break;

                //MISC
                case BLOCK_TYPE.LEVEL:
                    blockVM.PropertyVM = new LevelProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.DELAY_SIMPLE:
                    blockVM.PropertyVM = new DelaySimpleProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.DELAY_DISTANCE:
                    blockVM.PropertyVM = new DelayDistanceProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.DELAY_VIDEO:
                    blockVM.PropertyVM = new DelayVideoProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.METER:
                    blockVM.PropertyVM = new MeterProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.NOISE_SIMPLE:
                    blockVM.PropertyVM = new PinkNoiseSimpleProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.NOISE_RAMPED:
                    blockVM.PropertyVM = new PinkNoiseRampedProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.NOISE_SWEPT:
                    blockVM.PropertyVM = new PinkNoiseSweptProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.SINE:
                    blockVM.PropertyVM = new SineWaveSimpleProperty_VM(blockVM);
                    break;

                // MIXERS
                case BLOCK_TYPE.MIXER:
                // The four mixer types fall through to a single MixerProperty_VM built with null
                // as its second argument, so they differ only in the block type carried by
                // blockVM.
                case BLOCK_TYPE.MATRIX_MIXER:
                case BLOCK_TYPE.GAINSHARE_AUTO_MIXER:
                case BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER:
                    blockVM.PropertyVM = new MixerProperty_VM(blockVM, null);
                    break;


                //PAGE ROOM COMBINE
                case BLOCK_TYPE.DIST_PROG_BUS:
                    blockVM.PropertyVM = new DistributedProgramBusProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.PAGING_STATION:
                    blockVM.PropertyVM = new PagingStationProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.PAGING_ZONE:
                    blockVM.PropertyVM = new PagingZoneProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.ZONE_PROCESSOR:
                    blockVM.PropertyVM = new ZoneProcessorProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR:
                    // This pairs with the RoomCombineBlock_VM built above: a room-combine block
                    // gets both the subclass and this property class.
                    blockVM.PropertyVM = new RoomCombineProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR:
                    // ROOM_PROCESSOR likewise gets the RoomProcessorBlock_VM subclass above and
                    // this property class here.
                    blockVM.PropertyVM = new RoomProcessorProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.BASE_ROOM:
                    // BASE_ROOM gets the BaseRoomBlock_VM subclass above but the base
                    // BaseDSPBlockProperty_VM here rather than a room-specific property class.
                    blockVM.PropertyVM = new BaseDSPBlockProperty_VM(blockVM);
                    break;

                // The emergency paging zone has its own property class, separate from PAGING_ZONE
                // above, even though both are offered in the same palette category.
                case BLOCK_TYPE.PAGING_ZONE_EMERG:
                    blockVM.PropertyVM = new EmergencyPagingZoneProperty_VM(blockVM);
                    break;

                // SELECTORS
                case BLOCK_TYPE.SELECTOR:
                    blockVM.PropertyVM = new SelectorProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.PRIORITY_SELECTOR:
                    blockVM.PropertyVM = new PrioritySelectorProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.ROUTER:
                    blockVM.PropertyVM = new RouterProperty_VM(blockVM);
                    break;


                //HAL BLOCKS
                case BLOCK_TYPE.FIXED_ANALOG_INPUT:
                    // From here on the switch covers types that none of the palette helpers add,
                    // so blocks of these types get properties when they are loaded as model
                    // blocks.
                    blockVM.PropertyVM = new HalAnalogInputProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.FIXED_ANALOG_OUTPUT:
                    blockVM.PropertyVM = new HalAnalogOutputProperty_VM(blockVM);
                    break;

          

                //RAD UNITS
                case BLOCK_TYPE.RAD_LINE_INPUT:
                // Line, digital and mix inputs share one property class; the two output types
                // below share another.
                case BLOCK_TYPE.RAD_DIGITAL_INPUT:
                case BLOCK_TYPE.RAD_MIX_INPUT:
                    blockVM.PropertyVM = new RadLineDigitalInputProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.RAD_LINE_OUTPUT:
                case BLOCK_TYPE.RAD_DIGITAL_OUTPUT:
                    blockVM.PropertyVM = new RadLineDigitalOutputProperty_VM(blockVM);
                    break;
                // RAD16_INPUT and RAD_MIC_INPUT each get their own property class instead of
                // sharing the line/digital input class.
                case BLOCK_TYPE.RAD16_INPUT:
                    blockVM.PropertyVM = new Rad16InputProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.RAD_MIC_INPUT:
                    blockVM.PropertyVM = new RadMicInputProperty_VM(blockVM);
                    break;


                //StandAlonePager
                case BLOCK_TYPE.PAGER1:
                    // The single pager type gets its own property class.
                    blockVM.PropertyVM= new Pager1Property_VM(blockVM);
                    break;


            }//switch (type)

            // The result is never null past the guard above; only its PropertyVM depends on
            // whether the type had a case in the switch.
            return blockVM;
        }
    }
}
