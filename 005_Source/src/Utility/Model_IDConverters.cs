/*
 * Translates numeric ids from the model layer into view-model enums, and for device models,
 * control types and processing blocks, translates them back into ids. Each converter is a switch
 * that starts from a fallback value and overwrites it only when a case matches. The fallback is
 * DEFAULT for enums, and 0 or 301 for ids. As a result, unknown input never throws; it is reported
 * through that fallback. Several id-to-enum maps are many-to-one, such as the audio port and block
 * type converters, so an enum cannot always be turned back into the id it came from. Paired
 * converters and the block category converter switch on the same numbers, so a new id needs a case
 * in each of them; no method keeps state.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Only pure static switch tables live here. Two members are extension methods, on uint and on
    /// CONTROL_TYPE, so callers may write id.GetFamilyFromModelId() or
    /// controlType.GetControlTypeIdFromControlType().
    /// </summary>
    public static class Model_IDConverters
    {
        #region enum converters

        /// <summary>
        /// Converts a port type ID to a FAMILY object. 
        /// </summary>
        /// <param name="id">port type ID</param>
        /// <returns>FAMILY object</returns>
        public static FAMILY_TYPE GetFamilyFromPortTypeId(uint id)
        {
            // Port type ids 1, 2 and 3 give RAD, DR and EXP. Id 0 and every id above 3 keep this
            // DEFAULT, so DEFAULT here means an unrecognised port type rather than a real family.
            FAMILY_TYPE family = FAMILY_TYPE.DEFAULT;
            switch (id)
            {
                // analog
                case 1:
                    family = FAMILY_TYPE.RAD;
                    break;
                // digital
                case 2:
                    family = FAMILY_TYPE.DR;
                    break;
                // expander
                case 3:
                    family = FAMILY_TYPE.EXP;
                    break;
                // Do nothing
                default:
                    break;
            }
            return family;
        }

        /// <summary>
        /// Converts a control type ID to a FAMILY object.
        /// Used for Remote Devices.
        /// </summary>
        /// <param name="id">control type ID</param>
        /// <returns>FAMILY object</returns>
        public static FAMILY_TYPE GetFamilyFromControlTypeId(uint id)
        {
            // Only 1 (RELAY) and 2 (LOGIC) are recognised; every other id returns DEFAULT. The
            // same numbers passed to GetControlTypeFromControlTypeId give BOOLEAN and COMMAND
            // instead, because each converter reads its own id space. Callers must pick the
            // converter that matches where the id came from.
            FAMILY_TYPE family = FAMILY_TYPE.DEFAULT;
            switch (id)
            {
                // relay
                case 1:
                    family = FAMILY_TYPE.RELAY;
                    break;
                // logic
                case 2:
                    family = FAMILY_TYPE.LOGIC;
                    break;
                // Do nothing
                default:
                    break;
            }
            return family;
        }

        /// <summary>
        /// Audio port ids collapse onto two families. Ids 1, 3 and 4 all give ANALOG_INPUT and 2
        /// gives ANALOG_OUTPUT, so the result tells only the direction. For example, ids 3 and 4
        /// both come back as ANALOG_INPUT and cannot be told apart afterwards. Id 0 and ids from 5
        /// up return DEFAULT.
        /// </summary>
        public static FAMILY_TYPE GetFamilyFromAudioPortTypeId(uint id)
        {
            FAMILY_TYPE family = FAMILY_TYPE.DEFAULT;
            switch (id)
            {
                // 24 Bit Audio Input
                case 1:
                    family = FAMILY_TYPE.ANALOG_INPUT;
                    break;
                // 24 Bit Audio Output
                case 2:
                    family = FAMILY_TYPE.ANALOG_OUTPUT;
                    break;
                // 16 Bit Mic Input
                case 3:
                    family = FAMILY_TYPE.ANALOG_INPUT;
                    break;
                // 16 Bit StereoVoice Input
                case 4:
                    family = FAMILY_TYPE.ANALOG_INPUT;
                    break;
                // Do nothing
                default:
                    break;
            }

            return family;
        }

        /// <summary>
        /// Model ids fall into numeric bands. RAD units use their own number (1–9, 11, 12, 14, 15,
        /// 16, 18, 23), DR units use 201–204 and HAL units 301–303. EXP units use 401–404, PAGER1
        /// uses 501 and the two amplifiers use 901–902. Gaps such as 10, 13, 17 and 200 return
        /// DEFAULT. GetModelIdFromModel maps each of these models back to the same id, and
        /// GetFamilyFromModelId accepts exactly this id set, so a new model needs a case in all
        /// three.
        /// </summary>
        public static DEVICE_MODEL GetModelFromModelId(uint id)
        {
            DEVICE_MODEL model = DEVICE_MODEL.DEFAULT;
            switch (id)
            {
                // RAD1
                case 1:
                    model = DEVICE_MODEL.RAD1;
                    break;
                // RAD2
                case 2:
                    model = DEVICE_MODEL.RAD2;
                    break;
                // RAD3
                case 3:
                    model = DEVICE_MODEL.RAD3;
                    break;
                // RAD4
                case 4:
                    model = DEVICE_MODEL.RAD4;
                    break;
                // RAD5
                case 5:
                    model = DEVICE_MODEL.RAD5;
                    break;
                // RAD6
                case 6:
                    model = DEVICE_MODEL.RAD6;
                    break;
                // RAD7
                case 7:
                    model = DEVICE_MODEL.RAD7;
                    break;
                // RAD8
                case 8:
                    model = DEVICE_MODEL.RAD8;
                    break;
                // RAD9
                case 9:
                    model = DEVICE_MODEL.RAD9;
                    break;
                // RAD11
                case 11:
                    model = DEVICE_MODEL.RAD11;
                    break;
                // RAD12
                case 12:
                    model = DEVICE_MODEL.RAD12;
                    break;
                // RAD14
                case 14:
                    model = DEVICE_MODEL.RAD14;
                    break;
                // RAD15
                case 15:
                    model = DEVICE_MODEL.RAD15;
                    break;
                // RAD16
                case 16:
                    model = DEVICE_MODEL.RAD16;
                    break;
                // RAD18
                case 18:
                    model = DEVICE_MODEL.RAD18;
                    break;
                // RAD23
                case 23:
                    model = DEVICE_MODEL.RAD23;
                    break;
                // Amplifier 1
                case 901:
                    model = DEVICE_MODEL.AM1;
                    break;
                // Amplifier 2
                case 902:
                    model = DEVICE_MODEL.AM2;
                    break;
                // PAGER1
                case 501:
                    model = DEVICE_MODEL.PAGER1;
                    break;
                // EXP1
                case 401:
                    model = DEVICE_MODEL.EXP1;
                    break;
                // EXP2
                case 402:
                    model = DEVICE_MODEL.EXP2;
                    break;
                // EXP3
                case 403:
                    model = DEVICE_MODEL.EXP3;
                    break;
                // EXP4
                case 404:
                    model = DEVICE_MODEL.EXP4;
                    break;
                // DR1
                case 201:
                    model = DEVICE_MODEL.DR1;
                    break;
                // DR2
                case 202:
                    model = DEVICE_MODEL.DR2;
                    break;
                // DR3
                case 203:
                    model = DEVICE_MODEL.DR3;
                    break;
                // DR4
                case 204:
                    model = DEVICE_MODEL.DR4;
                    break;
                // HAL1
                case 301:
                    model = DEVICE_MODEL.HAL1;
                    break;
                // HAL2
                case 302:
                    model = DEVICE_MODEL.HAL2;
                    break;
                // HAL3
                case 303:
                    model = DEVICE_MODEL.HAL3;
                    break;
                // Do nothing
                default:
                    break;
            }
            return model;
        }

        /// <summary>
        /// Extension on uint that yields the family of a model id without building a DEVICE_MODEL
        /// first. It recognises the same ids as GetModelFromModelId, so an id is either known to
        /// both or DEFAULT in both. For example, 203 gives DR here and DR3 there, while 205 gives
        /// DEFAULT in each.
        /// </summary>
        public static FAMILY_TYPE GetFamilyFromModelId(this uint id)
        {
            FAMILY_TYPE family = FAMILY_TYPE.DEFAULT;
            switch (id)
            {
                // set the model family
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 11:
                case 12:
                case 14:
                case 15:
                case 16:
                case 18:
                case 23:
                // PAGER1 (501) and the amplifiers (901, 902) are grouped into the RAD family here.
                // A caller that must tell those devices apart from RAD units has to look at the
                // DEVICE_MODEL, not the family.
                case 501:
                case 901:
                case 902:
                    family = FAMILY_TYPE.RAD;
                    break;
                case 201:
                case 202:
                case 203:
                case 204:
                    family = FAMILY_TYPE.DR;
                    break;
                // HAL is reached only through model ids; GetFamilyFromPortTypeId has no case that
                // yields it.
                case 301:
                case 302:
                case 303:
                    family = FAMILY_TYPE.HAL;
                    break;
                case 401:
                case 402:
                case 403:
                case 404:
                    family = FAMILY_TYPE.EXP;
                    break;
                // Do nothing
                default:
                    break;
            }
            return family;
        }

        /// <summary>
        /// Maps a DEVICE_MODEL back to its id, the reverse of GetModelFromModelId. The starting
        /// value is 301, so DEVICE_MODEL.DEFAULT and any model without a case return 301, the same
        /// id HAL1 gets. The result alone therefore cannot show whether the input was HAL1. Trace:
        /// RAD14 gives 14, and GetModelFromModelId(14) gives RAD14 again.
        /// </summary>
        public static uint GetModelIdFromModel(DEVICE_MODEL model)
        {
            uint id = (uint)301;
            switch (model)
            {
                // Cases are listed by family rather than by id. Each case ends in break, so their
                // order has no effect on the result.
                case DEVICE_MODEL.HAL1:
                    id = 301;
                    break;
                case DEVICE_MODEL.HAL2:
                    id = 302;
                    break;
                case DEVICE_MODEL.HAL3:
                    id = 303;
                    break;
                case DEVICE_MODEL.EXP1:
                    id = 401;
                    break;
                case DEVICE_MODEL.EXP2:
                    id = 402;
                    break;
                case DEVICE_MODEL.EXP3:
                    id = 403;
                    break;
                case DEVICE_MODEL.EXP4:
                    id = 404;
                    break;
                case DEVICE_MODEL.RAD1:
                    id = 1;
                    break;
                case DEVICE_MODEL.RAD2:
                    id = 2;
                    break;
                case DEVICE_MODEL.RAD3:
                    id = 3;
                    break;
                case DEVICE_MODEL.RAD4:
                    id = 4;
                    break;
                case DEVICE_MODEL.RAD5:
                    id = 5;
                    break;
                case DEVICE_MODEL.RAD6:
                    id = 6;
                    break;
                case DEVICE_MODEL.RAD7:
                    id = 7;
                    break;
                case DEVICE_MODEL.RAD8:
                    id = 8;
                    break;
                case DEVICE_MODEL.RAD9:
                    id = 9;
                    break;
                case DEVICE_MODEL.RAD11:
                    id = 11;
                    break;
                case DEVICE_MODEL.RAD12:
                    id = 12;
                    break;
                case DEVICE_MODEL.RAD14:
                    id = 14;
                    break;
                case DEVICE_MODEL.RAD15:
                    id = 15;
                    break;
                case DEVICE_MODEL.RAD16:
                    id = 16;
                    break;
                case DEVICE_MODEL.RAD18:
                    id = 18;
                    break;
                case DEVICE_MODEL.RAD23:
                    id = 23;
                    break;
                case DEVICE_MODEL.AM1:
                    id = 901;
                    break;
                case DEVICE_MODEL.AM2:
                    id = 902;
                    break;
                case DEVICE_MODEL.PAGER1:
                    id = 501;
                    break;
                case DEVICE_MODEL.DR1:
                    id = 201;
                    break;
                case DEVICE_MODEL.DR2:
                    id = 202;
                    break;
                case DEVICE_MODEL.DR3:
                    id = 203;
                    break;
                case DEVICE_MODEL.DR4:
                    id = 204;
                    break;
            }
            return id;
        }

        public static CHANNEL_TYPE GetChannelTypeFromChannelTypeId(uint id)
        {
            // There is no default label, but type starts at DEFAULT, so 0 and any id above 5
            // return DEFAULT just as the other converters' explicit default branches do. Ids 1–5
            // map one to one onto MIC, LINE, MICLINE, AES3 and USB.
            CHANNEL_TYPE type = CHANNEL_TYPE.DEFAULT;
            switch (id)
            {
                case 1:
                    type = CHANNEL_TYPE.MIC;
                    break;
                case 2:
                    type = CHANNEL_TYPE.LINE;
                    break;
                case 3:
                    type = CHANNEL_TYPE.MICLINE;
                    break;
                case 4:
                    type = CHANNEL_TYPE.AES3;
                    break;
                case 5:
                    type = CHANNEL_TYPE.USB;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Converts a jack ID to a connector type.
        /// </summary>
        /// <param name="id">jack ID</param>
        /// <returns>connector type</returns>
        public static CONNECTOR_TYPE GetConnectorTypeFromJackId(uint id)
        {
            // Jack ids 1–11 map one to one onto connector types, and 0 or any id above 11 returns
            // DEFAULT. Ids 1–3 are the RCA variants paired with a mini jack, while 11 is plain
            // mono RCA with none. Ids 4/5 and 6/7 split XLR and Euro Block by direction (IN, OUT),
            // whereas TRS, TRS mini and USB carry no direction.
            CONNECTOR_TYPE type = CONNECTOR_TYPE.DEFAULT;
            switch (id)
            {
                // RCA, TS-mini
                case 1:
                    type = CONNECTOR_TYPE.RCA_MONO_WITH_TRSMINI;
                    break;
                // RCA (2), TS-mini
                case 2:
                    // Ids 2 and 3 share one description but are kept apart as RCA_1 and RCA_2, so
                    // they must not be merged into one case.
                    type = CONNECTOR_TYPE.RCA_1_WITH_TRSMINI;
                    break;
                // RCA (2), TS-mini
                case 3:
                    type = CONNECTOR_TYPE.RCA_2_WITH_TRSMINI;
                    break;
                // XLR
                case 4:
                    type = CONNECTOR_TYPE.XLR_IN;
                    break;
                // XLR
                case 5:
                    type = CONNECTOR_TYPE.XLR_OUT;
                    break;
                // Euro Block
                case 6:
                    type = CONNECTOR_TYPE.EURO_IN;
                    break;
                // Euro Block
                case 7:
                    type = CONNECTOR_TYPE.EURO_OUT;
                    break;
                // TRS
                case 8:
                    type = CONNECTOR_TYPE.TRS;
                    break;
                // TRS Mini
                case 9:
                    type = CONNECTOR_TYPE.TRS_MINI;
                    break;
                // USB
                case 10:
                    type = CONNECTOR_TYPE.USB;
                    break;
                // RCA
                case 11:
                    type = CONNECTOR_TYPE.RCA_MONO;
                    break;
                // Do nothing
                default:
                    break;
            }
            return type;
        }

        /// <summary>
        /// Ids 1–4 give BOOLEAN, COMMAND, SELECTOR and LEVEL, and any other id gives DEFAULT. With
        /// GetControlTypeIdFromControlType this forms a pair that round-trips ids 0–4. For example,
        /// 3 becomes SELECTOR and then 3 again, and 0 becomes DEFAULT and then 0. An id such as 7
        /// becomes DEFAULT and so returns as 0, not 7.
        /// </summary>
        public static CONTROL_TYPE GetControlTypeFromControlTypeId(uint id)
        {
            CONTROL_TYPE type = CONTROL_TYPE.DEFAULT;
            switch (id)
            {
                case 1:
                    type = CONTROL_TYPE.BOOLEAN;
                    break;
                case 2:
                    type = CONTROL_TYPE.COMMAND;
                    break;
                case 3:
                    type = CONTROL_TYPE.SELECTOR;
                    break;
                case 4:
                    type = CONTROL_TYPE.LEVEL;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Extension on CONTROL_TYPE and the reverse of GetControlTypeFromControlTypeId. It starts
        /// at 0, so DEFAULT and any type without a case return 0, which the forward converter reads
        /// as DEFAULT again.
        /// </summary>
        public static uint GetControlTypeIdFromControlType(this CONTROL_TYPE controlType)
        {
            uint id = 0;
            switch (controlType)
            {
                case CONTROL_TYPE.BOOLEAN:
                    id = 1;
                    break;
                case CONTROL_TYPE.COMMAND:
                    id = 2;
                    break;
                case CONTROL_TYPE.SELECTOR:
                    id = 3;
                    break;
                case CONTROL_TYPE.LEVEL:
                    id = 4;
                    break;
            }
            return id;
        }

        /// <summary>
        /// Matches each ControlLinkType to the CONTROL_TYPE of the same name; a link type with no
        /// case returns DEFAULT. To get a numeric id for a link type, chain this with
        /// GetControlTypeIdFromControlType. For example, ControlLinkType.SELECTOR gives SELECTOR
        /// and then 3.
        /// </summary>
        public static CONTROL_TYPE GetControlTypeFromLinkType(ControlLinkType linkType)
        {
            CONTROL_TYPE type = CONTROL_TYPE.DEFAULT;
            switch (linkType)
            {
                case ControlLinkType.BOOLEAN:
                    type = CONTROL_TYPE.BOOLEAN;
                    break;
                case ControlLinkType.COMMAND:
                    type = CONTROL_TYPE.COMMAND;
                    break;
                case ControlLinkType.SELECTOR:
                    type = CONTROL_TYPE.SELECTOR;
                    break;
                case ControlLinkType.LEVEL:
                    type = CONTROL_TYPE.LEVEL;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Every id from 1 to 90 has a case; 0 and ids above 90 return DEFAULT. Processing ids
        /// (3–5, 10–36, 66–90) map one to one. The input and output ids are many-to-one, so the id
        /// of an I/O block cannot be recovered from its BLOCK_TYPE. For example, 41 and 6 both give
        /// RAD_LINE_INPUT, and 53 and 7 both give RAD_LINE_OUTPUT.
        /// </summary>
        public static BLOCK_TYPE GetBlockTypeFromBlockTypeId(uint id)
        {
            BLOCK_TYPE type = BLOCK_TYPE.DEFAULT;
            switch (id)
            {
                #region Inputs

                case 1:
                    type = BLOCK_TYPE.FIXED_ANALOG_INPUT;
                    break;
                // The line input ids are not one range, because 38 between 37 and 39 is the
                // digital input. A new line input id therefore has to be added as its own case.
                // GetBlockCategoryFromBlockTypeId needs the same id added under INPUT.
                case 6:
                case 37:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                    type = BLOCK_TYPE.RAD_LINE_INPUT;
                    break;
                case 46:
                case 47:
                    type = BLOCK_TYPE.RAD_MIX_INPUT;
                    break;
                case 38:
                    type = BLOCK_TYPE.RAD_DIGITAL_INPUT;
                    break;
                case 8:
                    type = BLOCK_TYPE.RAD16_INPUT;
                    break;
                case 9:
                // Id 9 and ids 58–65 all yield the mic input type. Id 8 alone yields RAD16_INPUT,
                // the one input type here tied to a single id.
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 63:
                case 64:
                case 65:
                    type = BLOCK_TYPE.RAD_MIC_INPUT;
                    break;

                #endregion

                #region Outputs

                case 2:
                    type = BLOCK_TYPE.FIXED_ANALOG_OUTPUT;
                    break;
                // Output ids follow the same pattern as inputs. Id 7 and ids 49–57 give
                // RAD_LINE_OUTPUT, and 48, just below that range, is the digital output.
                case 7:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                    type = BLOCK_TYPE.RAD_LINE_OUTPUT;
                    break;
                case 48:
                    type = BLOCK_TYPE.RAD_DIGITAL_OUTPUT;
                    break;

                #endregion

                #region Filters

                case 3:
                    type = BLOCK_TYPE.PARAMETRIC_EQ;
                    break;
                case 15:
                    type = BLOCK_TYPE.SHELF;
                    break;
                case 16:
                    type = BLOCK_TYPE.GRAPHIC_EQ;
                    break;
                case 17:
                    type = BLOCK_TYPE.XOVER_2WAY_MONO;
                    break;
                case 18:
                    type = BLOCK_TYPE.XOVER_2WAY_STEREO;
                    break;
                case 19:
                    type = BLOCK_TYPE.XOVER_3WAY_MONO;
                    break;
                case 20:
                    type = BLOCK_TYPE.XOVER_3WAY_STEREO;
                    break;
                case 21:
                    type = BLOCK_TYPE.XOVER_4WAY_MONO;
                    break;
                case 22:
                    type = BLOCK_TYPE.XOVER_4WAY_STEREO;
                    break;
                // This 23 is a block id (ALL_PASS) and has nothing to do with model id 23 (RAD23)
                // in GetModelFromModelId. Each converter has its own id space, so ids must never
                // be passed between converters of different kinds.
                case 23:
                    type = BLOCK_TYPE.ALL_PASS;
                    break;
                case 24:
                    type = BLOCK_TYPE.CDHORN_EQ;
                    break;
                // CUT uses id 5 even though it sits in the Filters region, so the filter ids are
                // not one contiguous range: 3, 5 and 15–24.
                case 5:
                    type = BLOCK_TYPE.CUT;
                    break;

                #endregion

                #region Dynamics

                case 4:
                    type = BLOCK_TYPE.COMPRESSOR;
                    break;
                case 10:
                    type = BLOCK_TYPE.AGC;
                    break;
                case 11:
                    type = BLOCK_TYPE.DUCKER;
                    break;
                case 12:
                    type = BLOCK_TYPE.EXPANDER;
                    break;
                case 13:
                    type = BLOCK_TYPE.GATE;
                    break;
                case 14:
                    type = BLOCK_TYPE.LIMITER;
                    break;

                #endregion

                #region Miscellaneous

                case 25:
                    type = BLOCK_TYPE.LEVEL;
                    break;
                case 26:
                    type = BLOCK_TYPE.DELAY_SIMPLE;
                    break;
                case 27:
                    type = BLOCK_TYPE.DELAY_DISTANCE;
                    break;
                case 28:
                    type = BLOCK_TYPE.DELAY_VIDEO;
                    break;
                case 29:
                    type = BLOCK_TYPE.METER;
                    break;
                case 30:
                    type = BLOCK_TYPE.NOISE_SIMPLE;
                    break;
                case 31:
                    type = BLOCK_TYPE.NOISE_RAMPED;
                    break;
                case 32:
                    type = BLOCK_TYPE.NOISE_SWEPT;
                    break;
                case 33:
                    type = BLOCK_TYPE.SINE;
                    break;

                #endregion

                #region Selectors

                case 34:
                    type = BLOCK_TYPE.SELECTOR;
                    break;
                case 35:
                    type = BLOCK_TYPE.PRIORITY_SELECTOR;
                    break;
                case 36:
                    type = BLOCK_TYPE.ROUTER;
                    break;

                #endregion

                #region Mixers

                case 66:
                    type = BLOCK_TYPE.MIXER;
                    break;
                case 67:
                    type = BLOCK_TYPE.MATRIX_MIXER;
                    break;
                case 68:
                    type = BLOCK_TYPE.GAINSHARE_AUTO_MIXER;
                    break;
                case 69:
                    type = BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER;
                    break;

                #endregion

                #region Paging Room

                case 70:
                    type = BLOCK_TYPE.PAGING_STATION;
                    break;
                case 71:
                    type = BLOCK_TYPE.PAGING_ZONE;
                    break;
                case 72:
                    type = BLOCK_TYPE.PAGING_ZONE_EMERG;
                    break;
                case 73:
                    type = BLOCK_TYPE.DIST_PROG_BUS;
                    break;
                case 74:
                    type = BLOCK_TYPE.ZONE_PROCESSOR;
                    break;
                case 75:
                    type = BLOCK_TYPE.ROOM_COMBINE_PROCESSOR;
                    break;

                #endregion

                #region Paging Station

                case 76:
                    type = BLOCK_TYPE.PAGING_STATION_LEVEL;
                    break;
                case 77:
                    type = BLOCK_TYPE.PAGING_STATION_COMP;
                    break;
                case 78:
                    type = BLOCK_TYPE.PAGING_STATION_PEQ;
                    break;

                #endregion

                #region Zone Processors

                case 79:
                    type = BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR;
                    break;
                case 80:
                    type = BLOCK_TYPE.ZONE_PROCESSOR_LEVEL;
                    break;
                case 81:
                    type = BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE;
                    break;

                #endregion

                #region Room Combine

                // The Room Combine ids include PAGER1 and PAGER1_MIC_INPUT.
                // GetBlockCategoryFromBlockTypeId places them under INPUT, while BASE_ROOM (84)
                // gets no category there and returns DEFAULT.
                case 82:
                    type = BLOCK_TYPE.PAGER1;
                    break;
                case 83:
                    type = BLOCK_TYPE.PAGER1_MIC_INPUT;
                    break;
                case 84:
                    type = BLOCK_TYPE.BASE_ROOM;
                    break;

                #endregion

                #region Room Processors

                case 85:
                    type = BLOCK_TYPE.ROOM_PROCESSOR;
                    break;
                case 86:
                    type = BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER;
                    break;
                case 87:
                    type = BLOCK_TYPE.ROOM_PROCESSOR_MIXER;
                    break;
                case 88:
                    type = BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR;
                    break;
                case 89:
                    type = BLOCK_TYPE.ROOM_PROCESSOR_LEVEL;
                    break;
                case 90:
                    type = BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE;
                    break;

                #endregion

            }
            return type;

        }

        /// <summary>
        /// Reverse of GetBlockTypeFromBlockTypeId, limited to processing blocks. It has no case for
        /// input or output types such as FIXED_ANALOG_INPUT, RAD_LINE_INPUT or RAD_DIGITAL_OUTPUT,
        /// so those types, DEFAULT and any type without a case return 0. That 0 maps back to
        /// DEFAULT. For each id in 3–5, 10–36 and 66–90, a round trip returns the starting id; for
        /// example, 27 gives DELAY_DISTANCE and then 27.
        /// </summary>
        public static uint GetBlockTypeIdFromHostProcessingBlockType(BLOCK_TYPE blockType)
        {
            uint id = 0;
            switch (blockType)
            {
                #region Filters

                case BLOCK_TYPE.PARAMETRIC_EQ:
                    id = 3;
                    break;
                case BLOCK_TYPE.SHELF:
                    id = 15;
                    break;
                case BLOCK_TYPE.GRAPHIC_EQ:
                    id = 16;
                    break;
                case BLOCK_TYPE.XOVER_2WAY_MONO:
                    id = 17;
                    break;
                case BLOCK_TYPE.XOVER_2WAY_STEREO:
                    id = 18;
                    break;
                case BLOCK_TYPE.XOVER_3WAY_MONO:
                    id = 19;
                    break;
                case BLOCK_TYPE.XOVER_3WAY_STEREO:
                    id = 20;
                    break;
                case BLOCK_TYPE.XOVER_4WAY_MONO:
                    id = 21;
                    break;
                case BLOCK_TYPE.XOVER_4WAY_STEREO:
                    id = 22;
                    break;
                case BLOCK_TYPE.ALL_PASS:
                    id = 23;
                    break;
                case BLOCK_TYPE.CDHORN_EQ:
                    id = 24;
                    break;
                case BLOCK_TYPE.CUT:
                    id = 5;
                    break;

                #endregion

                #region Dynamics

                case BLOCK_TYPE.COMPRESSOR:
                    id = 4;
                    break;
                case BLOCK_TYPE.AGC:
                    id = 10;
                    break;
                case BLOCK_TYPE.DUCKER:
                    id = 11;
                    break;
                case BLOCK_TYPE.EXPANDER:
                    id = 12;
                    break;
                case BLOCK_TYPE.GATE:
                    id = 13;
                    break;
                case BLOCK_TYPE.LIMITER:
                    id = 14;
                    break;

                #endregion

                #region Miscellaneous

                case BLOCK_TYPE.LEVEL:
                    id = 25;
                    break;
                case BLOCK_TYPE.DELAY_SIMPLE:
                    id = 26;
                    break;
                case BLOCK_TYPE.DELAY_DISTANCE:
                    id = 27;
                    break;
                case BLOCK_TYPE.DELAY_VIDEO:
                    id = 28;
                    break;
                case BLOCK_TYPE.METER:
                    id = 29;
                    break;
                case BLOCK_TYPE.NOISE_SIMPLE:
                    id = 30;
                    break;
                case BLOCK_TYPE.NOISE_RAMPED:
                    id = 31;
                    break;
                case BLOCK_TYPE.NOISE_SWEPT:
                    id = 32;
                    break;
                case BLOCK_TYPE.SINE:
                    id = 33;
                    break;

                #endregion

                #region Selectors

                case BLOCK_TYPE.SELECTOR:
                    id = 34;
                    break;
                case BLOCK_TYPE.PRIORITY_SELECTOR:
                    id = 35;
                    break;
                case BLOCK_TYPE.ROUTER:
                    id = 36;
                    break;

                #endregion

                #region Mixers

                case BLOCK_TYPE.MIXER:
                    id = 66;
                    break;
                case BLOCK_TYPE.MATRIX_MIXER:
                    id = 67;
                    break;
                case BLOCK_TYPE.GAINSHARE_AUTO_MIXER:
                    id = 68;
                    break;
                case BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER:
                    id = 69;
                    break;

                #endregion

                #region Paging Room

                case BLOCK_TYPE.PAGING_STATION:
                    id = 70;
                    break;
                case BLOCK_TYPE.PAGING_ZONE:
                    id = 71;
                    break;
                case BLOCK_TYPE.PAGING_ZONE_EMERG:
                    id = 72;
                    break;
                case BLOCK_TYPE.DIST_PROG_BUS:
                    id = 73;
                    break;
                case BLOCK_TYPE.ZONE_PROCESSOR:
                    id = 74;
                    break;
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR:
                    id = 75;
                    break;

                #endregion

                #region Paging Station

                case BLOCK_TYPE.PAGING_STATION_LEVEL:
                    id = 76;
                    break;
                case BLOCK_TYPE.PAGING_STATION_COMP:
                    id = 77;
                    break;
                case BLOCK_TYPE.PAGING_STATION_PEQ:
                    id = 78;
                    break;

                #endregion

                #region Zone Processors

                case BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR:
                    id = 79;
                    break;
                case BLOCK_TYPE.ZONE_PROCESSOR_LEVEL:
                    id = 80;
                    break;
                case BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE:
                    id = 81;
                    break;

                #endregion

                #region Room Combine

                // PAGER1 and PAGER1_MIC_INPUT do map back to 82 and 83 here, even though their ids
                // count as INPUT in GetBlockCategoryFromBlockTypeId. This method covers them like
                // the processing blocks.
                case BLOCK_TYPE.PAGER1:
                    id = 82;
                    break;
                case BLOCK_TYPE.PAGER1_MIC_INPUT:
                    id = 83;
                    break;
                case BLOCK_TYPE.BASE_ROOM:
                    id = 84;
                    break;

                #endregion

                #region Room Processors

                case BLOCK_TYPE.ROOM_PROCESSOR:
                    id = 85;
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR_AUTOMIXER:
                    id = 86;
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR_MIXER:
                    id = 87;
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR_SELECTOR:
                    id = 88;
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR_LEVEL:
                    id = 89;
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR_PAGING_ZONE:
                    id = 90;
                    break;

                    #endregion
            }
            return id;
        }

        /// <summary>
        /// Categorises by raw block id rather than by BLOCK_TYPE, so its case lists must be kept in
        /// step with GetBlockTypeFromBlockTypeId by hand. Ids 76–81 and 84–90 have no case and
        /// return DEFAULT, as do 0 and ids above 90; those ids cover the paging station, zone
        /// processor and room processor blocks and BASE_ROOM. For example, 71 gives
        /// PAGING_ROOM_COMBINE while 80 gives DEFAULT.
        /// </summary>
        public static BLOCK_CATEGORY GetBlockCategoryFromBlockTypeId(uint id)
        {
            BLOCK_CATEGORY category = BLOCK_CATEGORY.DEFAULT;
            switch (id)
            {
                // These are exactly the ids that GetBlockTypeFromBlockTypeId turns into input
                // types (1, 6, 8, 9, 37–47, 58–65), plus 82 and 83 for PAGER1 and its mic input.
                case 1:
                case 6:
                case 8:
                case 9:
                case 37:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 63:
                case 64:
                case 65:
                case 82:
                case 83:
                    category = BLOCK_CATEGORY.INPUT;
                    break;
                // These are exactly the ids that map to FIXED_ANALOG_OUTPUT, RAD_LINE_OUTPUT and
                // RAD_DIGITAL_OUTPUT.
                case 2:
                case 7:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                    category = BLOCK_CATEGORY.OUTPUT;
                    break;
                case 4:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                    category = BLOCK_CATEGORY.DYNAMICS;
                    break;
                // The filter set starts with 3 and 5, matching PARAMETRIC_EQ and CUT, and then
                // covers 15–24. Its ids are the same as those in the Filters region of the block
                // type converter.
                case 3:
                case 5:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                    category = BLOCK_CATEGORY.FILTERS;
                    break;
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                    category = BLOCK_CATEGORY.MISC;
                    break;
                case 34:
                case 35:
                case 36:
                    category = BLOCK_CATEGORY.SELECTORS;
                    break;
                case 66:
                case 67:
                case 68:
                case 69:
                    category = BLOCK_CATEGORY.MIXERS;
                    break;
                // Only ids 70–75 get this category, matching the Paging Room region. Later paging
                // and room ids are left without a category.
                case 70:
                case 71:
                case 72:
                case 73:
                case 74:
                case 75:
                    category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE;
                    break;
            }
            return category;
        }

        #endregion
    }
}
