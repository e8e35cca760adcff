/*
 * Converts between pixel positions and grid units of the processing workspace, and maps DSP block
 * types and device models to help topic IDs. Every pixel/grid conversion divides or multiplies by
 * the fixed grid size of 16. The scaled values set by UpdateScaledGridUnits are kept apart from
 * those conversions and are only read back through the two GetScaled getters. The scaled pair
 * lives in static fields, so one scale factor is shared by the whole process and the last call
 * wins. The help lookups are switches that start from a fallback topic and overwrite it only for
 * the listed cases.
 */
using System;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Utility
{
    public class ProcessingUtil
    {
        private static int PROCESSING_WORKSPACE_GRIDUNITS = 16; // this value (16) is also used in ProcessingWorkspaceView.GridUnitsToPixelsConverter() (185)
        private static int PROCESSING_WORKSPACE_GRIDUNITS_HALF = 8; // change here and maintain consistency above
        /// <summary>
        /// Both scaled values start equal to the unscaled ones, as for a scale factor of 1, so the
        /// getters return 16 and 8 before any call to UpdateScaledGridUnits.
        /// </summary>
        private static double _scaledGridUnits = PROCESSING_WORKSPACE_GRIDUNITS;
        private static double _scaledGridUnits_Half = PROCESSING_WORKSPACE_GRIDUNITS_HALF;

        /// <summary>
        /// Both values are recomputed from the unscaled constants, not from the current scaled
        /// values, so repeated calls do not compound. For example, a factor of 1.5 gives 24 and 12,
        /// and a later factor of 2 gives 32 and 16.
        /// </summary>
        public static void UpdateScaledGridUnits(double scaleFactor)
        {
            _scaledGridUnits = PROCESSING_WORKSPACE_GRIDUNITS * scaleFactor;
            _scaledGridUnits_Half = PROCESSING_WORKSPACE_GRIDUNITS_HALF * scaleFactor;
        }

        /// <summary>
        /// Returns the fixed grid size, not the scaled one, whatever scale factor was last set.
        /// </summary>
        public static double GetGridUnits()
        {
            return PROCESSING_WORKSPACE_GRIDUNITS;
        }

        public static double GetGridUnits_Half()
        {
            return PROCESSING_WORKSPACE_GRIDUNITS_HALF;
        }

        public static double GetScaledGridUnits()
        {
            return _scaledGridUnits;
        }

        public static double GetScaledGridUnits_Half()
        {
            return _scaledGridUnits_Half;
        }

        /// <summary>
        /// The cast truncates toward zero before multiplying, so fractional grid units are dropped:
        /// 2.7 gives 2 * 16 = 32 pixels, and -2.7 gives -2 * 16 = -32.
        /// </summary>
        public static double GridUnitsToPixels(double gridUnits)
        {
            int temp = (int)gridUnits;
            return (temp * PROCESSING_WORKSPACE_GRIDUNITS);
        }

        /// <summary>
        /// Math.Round without a mode rounds midpoints to even. So 40 pixels (2.5 units) gives 2, 56
        /// pixels (3.5 units) gives 4, and 41 pixels gives 3.
        /// </summary>
        public static int PixelsToGridUnits(double pixels)
        {
            return (int)Math.Round(pixels / PROCESSING_WORKSPACE_GRIDUNITS);
        }

        /// <summary>
        /// Always rounds down, negatives included: 40 pixels gives 2 and -8 pixels gives -1.
        /// </summary>
        public static int PixelsToGridUnits_Floor(double pixels)
        {
            return (int)Math.Floor(pixels / PROCESSING_WORKSPACE_GRIDUNITS);
        }

        /// <summary>
        /// Always rounds up: 40 pixels gives 3, while an exact multiple such as 32 stays at 2.
        /// </summary>
        public static int PixelsToGridUnits_Ceiling(double pixels)
        {
            return (int)Math.Ceiling(pixels / PROCESSING_WORKSPACE_GRIDUNITS);
        }

        /// <summary>
        /// Snaps a pixel value down to the grid line at or below it: 40 gives floor(2.5) = 2 units,
        /// which is 32 pixels. For negatives, -8 gives -16, because Floor moves them further down.
        /// </summary>
        public static double PixelsToGridUnitBoundary(double pixels)
        {
            int gridUnits = (int)Math.Floor(pixels / PROCESSING_WORKSPACE_GRIDUNITS);
            return (gridUnits * PROCESSING_WORKSPACE_GRIDUNITS);
        }

        /// <summary>
        /// Returns the help topic for a block's type. Any type without a case, DEFAULT included,
        /// keeps the starting topic, and some types share a topic, such as ROOM_COMBINE_PROCESSOR,
        /// BASE_ROOM and SUM. blockVM must not be null, since its Type is read first.
        /// </summary>
        public static int GetDspBlockHelpTopicID(Block_VM blockVM)
        {
            int helpTopicId = 1298; // help topics 1280 - 1297 are for the contols

            BLOCK_TYPE type = blockVM.Type;
            switch (type)
            {
                case BLOCK_TYPE.FIXED_ANALOG_INPUT: helpTopicId = 1249; break;
                case BLOCK_TYPE.FIXED_ANALOG_OUTPUT: helpTopicId = 1248; break;
                case BLOCK_TYPE.RAD16_INPUT: helpTopicId = 1123; break;
                case BLOCK_TYPE.RAD_MIC_INPUT: helpTopicId = 1121; break;
                case BLOCK_TYPE.RAD_LINE_INPUT: helpTopicId = 1122; break;
                case BLOCK_TYPE.RAD_MIX_INPUT: helpTopicId = 1460; break;
                case BLOCK_TYPE.RAD_DIGITAL_INPUT: helpTopicId = 1125; break;
                case BLOCK_TYPE.RAD_LINE_OUTPUT: helpTopicId = 1124; break;
                case BLOCK_TYPE.RAD_DIGITAL_OUTPUT: helpTopicId = 1459; break;
                case BLOCK_TYPE.PAGER1: helpTopicId = 1461; break;
                case BLOCK_TYPE.PAGER1_MIC_INPUT: helpTopicId = 1462; break;
                case BLOCK_TYPE.AGC: helpTopicId = 1223; break;
                case BLOCK_TYPE.COMPRESSOR: helpTopicId = 1224; break;
                case BLOCK_TYPE.DUCKER: helpTopicId = 1225; break;
                case BLOCK_TYPE.EXPANDER: helpTopicId = 1226; break;
                case BLOCK_TYPE.GATE: helpTopicId = 1227; break;
                case BLOCK_TYPE.LIMITER: helpTopicId = 1228; break;
                case BLOCK_TYPE.CUT: helpTopicId = 1237; break;
                case BLOCK_TYPE.SHELF: helpTopicId = 1240; break;
                case BLOCK_TYPE.PARAMETRIC_EQ: helpTopicId = 1239; break;
                case BLOCK_TYPE.GRAPHIC_EQ: helpTopicId = 1238; break;
                case BLOCK_TYPE.XOVER_2WAY_MONO: helpTopicId = 1231; break;
                case BLOCK_TYPE.XOVER_3WAY_MONO: helpTopicId = 1233; break;
                case BLOCK_TYPE.XOVER_4WAY_MONO: helpTopicId = 1235; break;
                case BLOCK_TYPE.XOVER_2WAY_STEREO: helpTopicId = 1232; break;
                case BLOCK_TYPE.XOVER_3WAY_STEREO: helpTopicId = 1234; break;
                case BLOCK_TYPE.XOVER_4WAY_STEREO: helpTopicId = 1236; break;
                case BLOCK_TYPE.ALL_PASS: helpTopicId = 1229; break;
                case BLOCK_TYPE.CDHORN_EQ: helpTopicId = 1230; break;
                case BLOCK_TYPE.LEVEL: helpTopicId = 1253; break;
                case BLOCK_TYPE.DELAY_SIMPLE: helpTopicId = 1251; break;
                case BLOCK_TYPE.DELAY_DISTANCE: helpTopicId = 1250; break;
                case BLOCK_TYPE.DELAY_VIDEO: helpTopicId = 1252; break;
                case BLOCK_TYPE.METER: helpTopicId = 1254; break;
                case BLOCK_TYPE.NOISE_SIMPLE: helpTopicId = 1256; break;
                case BLOCK_TYPE.NOISE_RAMPED: helpTopicId = 1255; break;
                case BLOCK_TYPE.NOISE_SWEPT: helpTopicId = 1257; break;
                case BLOCK_TYPE.SINE: helpTopicId = 1258; break;
                case BLOCK_TYPE.MIXER: helpTopicId = 1262; break;
                case BLOCK_TYPE.MATRIX_MIXER: helpTopicId = 1261; break;
                case BLOCK_TYPE.GAINSHARE_AUTO_MIXER: helpTopicId = 1260; break;
                case BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER: helpTopicId = 1259; break;
                case BLOCK_TYPE.DIST_PROG_BUS: helpTopicId = 1263; break;
                case BLOCK_TYPE.PAGING_STATION: helpTopicId = 1265; break;
                case BLOCK_TYPE.PAGING_STATION_LEVEL: {
                        // The three paging station sub-block types pick one of two topics,
                        // depending on whether the parent block's DeviceID is above zero. This
                        // reads blockVM.Block.ParentBlock, so both must be set for these types.
                        if (blockVM.Block.ParentBlock.DeviceID > 0) // network device
                            helpTopicId = 1465; else
                            helpTopicId = 1466; break;
                    }
                case BLOCK_TYPE.PAGING_STATION_COMP: {
                        if (blockVM.Block.ParentBlock.DeviceID > 0) // network device
                            helpTopicId = 1463; else
                            helpTopicId = 1467; break;
                    }
                case BLOCK_TYPE.PAGING_STATION_PEQ: {
                        if (blockVM.Block.ParentBlock.DeviceID > 0) // network device
                            helpTopicId = 1464; else
                            helpTopicId = 1468; break;
                    }
                case BLOCK_TYPE.PAGING_ZONE: helpTopicId = 1266; break;
                case BLOCK_TYPE.PAGING_ZONE_EMERG: helpTopicId = 1264; break;
                case BLOCK_TYPE.ZONE_PROCESSOR: helpTopicId = 1268; break;
                case BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR: helpTopicId = 1469; break;
                case BLOCK_TYPE.ZONE_PROCESSOR_LEVEL: helpTopicId = 1470; break;
                case BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE: helpTopicId = 1471; break;
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR: helpTopicId = 1267; break;
                case BLOCK_TYPE.BASE_ROOM: helpTopicId = 1267; break;
                case BLOCK_TYPE.ROOM_PROCESSOR: helpTopicId = 1472; break;
                case BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER: helpTopicId = 1473; break;
                case BLOCK_TYPE.ROOM_PROCESSOR_MIXER: helpTopicId = 1474; break;
                case BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR: helpTopicId = 1475; break;
                case BLOCK_TYPE.ROOM_PROCESSOR_LEVEL: helpTopicId = 1476; break;
                case BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE: helpTopicId = 1477; break;
                case BLOCK_TYPE.SELECTOR: helpTopicId = 1271; break;
                case BLOCK_TYPE.PRIORITY_SELECTOR: helpTopicId = 1269; break;
                case BLOCK_TYPE.ROUTER: helpTopicId = 1270; break;
                case BLOCK_TYPE.SUM: helpTopicId = 1267; break;
                case BLOCK_TYPE.DEFAULT: break;
            }
            return helpTopicId;
        }

        /// <summary>
        /// Maps a device model to a help topic. DR1 to DR4 share one topic, LogicIn and RelayOut
        /// each have their own, and every other model gets the same fallback the method starts
        /// with.
        /// </summary>
        public static int GetDeviceModelToControlHelpTopicID(DEVICE_MODEL model)
        {
            int helpTopicId = 1298; // help topics 1280 - 1297 are for the contols

            switch (model)
            {
                case DEVICE_MODEL.DR1: helpTopicId = 1244; break;
                case DEVICE_MODEL.DR2: helpTopicId = 1244; break;
                case DEVICE_MODEL.DR3: helpTopicId = 1244; break;
                case DEVICE_MODEL.DR4: helpTopicId = 1244; break;
                case DEVICE_MODEL.LogicIn: helpTopicId = 1247; break;
                case DEVICE_MODEL.RelayOut: helpTopicId = 1484; break;
                default:
                    helpTopicId = 1298; // there is no mapping for other device models, help topics 1280 - 1297 are for the controls
                    break;
            }
            return helpTopicId;
        }
    }
}
