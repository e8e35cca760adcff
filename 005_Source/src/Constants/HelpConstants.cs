/*
 * Declares one class that holds only named integer constants: it has no methods, no instance state
 * and no order of calls to keep. The values fall into numeric bands that mostly follow the name
 * prefixes (BOOK 1000–1078, CONCEPT 1079–1112, POPUPHARDWARE 1126–1193, BLOCKREFERENCE and
 * REFERENCE 1223–1305, SCENARIO and TASK 1309–1430, then TROUBLESHOOTING and WORKFLOW). Later
 * additions at 1115–1125 and 1459–1485 cut across these bands, and no two constants share a value.
 * Because every member is const, each use site compiles the number in directly, so renumbering an
 * entry only reaches another assembly after that assembly is rebuilt.
 */
namespace Elsalix.Rooster.ViewModel.Constants
{
    //
    // Summary:
    //     Constants for HAL Help file topics
    public class HelpConstants
    {
        // Topic 'Adding Hardware to Configuration'
        public const int CSHID_BOOK_ADDINGHARDWARETOCONFIGURATION = 1000;
        // Topic 'Control Links'
        public const int CSHID_BOOK_CONTROLLINKS = 1002;
        // Topic 'Control Link Examples'
        public const int CSHID_BOOK_CONTROLLINKSEXAMPLES = 1003;
        // Topic 'Control Link Tasks'
        public const int CSHID_BOOK_CONTROLLINKSTASKS = 1004;
        // Topic 'Creating Control Links'
        public const int CSHID_BOOK_CREATINGCONTROLLINKS = 1005;
        // Topic 'Creating Presets'
        public const int CSHID_BOOK_CREATINGPRESETS = 1006;
        // Topic 'Device Property Dialog Boxes'
        public const int CSHID_BOOK_DEVICEPROPERTYDIALOGBOXES = 1008;
        // Topic 'Distributed Program Bus'
        public const int CSHID_BOOK_DISTRIBUTEDPROGRAMBUS = 1009;
        // Topic 'DPB Examples'
        public const int CSHID_BOOK_DISTRIBUTEDPROGRAMBUSEXAMPLES = 1010;
        // Topic 'DRS'
        public const int CSHID_BOOK_DRS = 1011;
        // Topic 'Dynamics'
        public const int CSHID_BOOK_DYNAMICS = 1012;
        // Topic 'Expansion Units and Peripherals'
        public const int CSHID_BOOK_EXPANSIONUNITS = 1014;
        // Topic 'Filters'
        public const int CSHID_BOOK_FILTERS = 1015;
        // Topic 'General App UI'
        public const int CSHID_BOOK_GENERALAPPUI = 1016;
        // Topic 'General Processing Workspace Tasks'
        public const int CSHID_BOOK_GENERALPROCESSINGWORKSPACETASKS = 1017;
        // Topic 'Getting Started'
        public const int CSHID_BOOK_GETTINGSTARTED = 1018;
        // Topic 'Hardware Components'
        public const int CSHID_BOOK_HARDWARECOMPONENTS = 1021;
        // Topic 'Hardware Controls'
        public const int CSHID_BOOK_HARDWARECONTROLS = 1022;
        // Topic 'Hardware Processing Blocks'
        public const int CSHID_BOOK_HARDWAREPROCESSINGBLOCKS = 1025;
        // Topic 'Hardware Workspace: Interface and Dialog Boxes'
        public const int CSHID_BOOK_HARDWAREWORKSPACEINTERFACEANDDIALOGS = 1028;
        // Topic 'Host Processing Blocks'
        public const int CSHID_BOOK_HOSTPROCESSINGBLOCKS = 1031;
        // Topic 'Installing HAL System'
        public const int CSHID_BOOK_INSTALLINGHALSYSTEM = 1034;
        // Topic 'Key Audio Design Features'
        public const int CSHID_BOOK_KEYAUDIODESIGNFEATURES = 1035;
        // Topic 'Managing HAL'
        public const int CSHID_BOOK_MANAGINGHAL = 1036;
        // Topic 'Managing HAL Device'
        public const int CSHID_BOOK_MANAGINGHALDEVICE = 1037;
        // Topic 'Managing HAL: Upgrading Elsalix Software & Firmware'
        public const int CSHID_BOOK_MANAGINGHALOGENSOFTWAREFIRMWARE = 1038;
        // Topic 'Miscellaneous'
        public const int CSHID_BOOK_MISCELLANEOUS = 1039;
        // Topic 'Mixers'
        public const int CSHID_BOOK_MIXERS = 1040;
        // Topic 'Overview of HAL Documentation'
        public const int CSHID_BOOK_OVERVIEWOFHALDOCUMENTATION = 1041;
        // Topic 'Paging and Room Combine Features'
        public const int CSHID_BOOK_PAGINGROOMCOMBINE = 1042;
        // Topic 'Preset Examples'
        public const int CSHID_BOOK_PRESETEXAMPLES = 1043;
        // Topic 'Presets'
        public const int CSHID_BOOK_PRESETS = 1044;
        // Topic 'Preset Dialog Boxes'
        public const int CSHID_BOOK_PRESETSDIALOGBOXES = 1045;
        // Topic 'Preset Tasks'
        public const int CSHID_BOOK_PRESETTASKS = 1046;
        // Topic 'Processing Workspace Interface'
        public const int CSHID_BOOK_PROCESSINGWORKSPACEINTERFACE = 1047;
        // Topic 'RADs and Accessories'
        public const int CSHID_BOOK_RADS = 1049;
        // Topic 'Reference'
        public const int CSHID_BOOK_REFERENCE = 1051;
        // Topic 'Reference: For Processing Blocks and Controls'
        public const int CSHID_BOOK_REFERENCEFORPROCESSINGBLOCKSANDCONTROLS = 1052;
        // Topic 'Reference: For UI Elements'
        public const int CSHID_BOOK_REFERENCEFORUIELEMENTS = 1053;
        // Topic 'Blocks: Switching & Selecting'
        public const int CSHID_BOOK_SELECTORS = 1056;
        // Topic 'Software Overview'
        public const int CSHID_BOOK_SOFTWAREOVERVIEW = 1057;
        // Topic 'Testing Presets'
        public const int CSHID_BOOK_TESTINGPRESETS = 1058;
        // Topic 'Troubleshooting'
        public const int CSHID_BOOK_TROUBLESHOOTING = 1060;
        // Topic 'Understanding HAL System'
        public const int CSHID_BOOK_UNDERSTANDINGHALSYSTEM = 1061;
        // Topic 'Viewing/Editing Control Links'
        public const int CSHID_BOOK_VIEWINGEDITINGCONTROLLINKS = 1063;
        // Topic 'Viewing/Editing Presets'
        public const int CSHID_BOOK_VIEWINGEDITINGPRESETS = 1064;
        // Topic 'Working in HAL Workspace'
        public const int CSHID_BOOK_WORKINGINHALOGENWORKSPACE = 1066;
        // Topic 'Working in Hardware Workspace'
        public const int CSHID_BOOK_WORKINGINHARDWAREWORKSPACE = 1067;
        // Topic 'Working in Processing Workspace'
        public const int CSHID_BOOK_WORKINGINPROCESSINGWORKSPACE = 1068;
        // Topic 'Working with Baseline Preset'
        public const int CSHID_BOOK_WORKINGWITHBASELINEPRESET = 1069;
        // Topic 'Working with Control Links in Presets'
        public const int CSHID_BOOK_WORKINGWITHCONTROLLINKSINPRESETS = 1070;
        // Topic 'Working with HAL Configuration Files'
        public const int CSHID_BOOK_WORKINGWITHHALOGENCONFIGFILES = 1071;
        // Topic 'Working with Hardware Controls Palette'
        public const int CSHID_BOOK_WORKINGWITHHARDWARECONTROLSPALETTE = 1072;
        // Topic 'Working with Hardware Processing Palette'
        public const int CSHID_BOOK_WORKINGWITHHARDWAREPROCESSINGPALETTE = 1073;
        // Topic 'Working with Host Processing Palette'
        public const int CSHID_BOOK_WORKINGWITHHOSTPROCESSINGPALETTE = 1074;
        // Topic 'Working with Scratch Pad'
        public const int CSHID_BOOK_WORKINGWITHSCRATCHPAD = 1075;
        // Topic 'Zone Processing'
        public const int CSHID_BOOK_ZONEPROCESSING = 1077;
        // Topic 'Zone Processing Tasks'
        public const int CSHID_BOOK_ZONEPROCESSINGTASKS = 1078;
        // Topic 'About HAL Configuration Files'
        public const int CSHID_CONCEPT_ABOUTHALOGENCONFIGURATIONFILES = 1079;
        // Topic 'About Hardware Controls'
        public const int CSHID_CONCEPT_ABOUTHARDWARECONTROLS = 1080;
        // Topic 'About Hardware Processing Blocks'
        public const int CSHID_CONCEPT_ABOUTHARDWAREPROCESSINGBLOCKS = 1081;
        // Topic 'About Host Processing Blocks'
        public const int CSHID_CONCEPT_ABOUTHOSTPROCESSINGBLOCKS = 1082;
        // Topic 'About Installation Process'
        public const int CSHID_CONCEPT_ABOUTINSTALLATIONPROCESS = 1083;
        // Topic 'AM1 and AM2 Audio Modules'
        public const int CSHID_CONCEPT_AM1_AM2 = 1084;
        // Topic 'Digital Remotes'
        public const int CSHID_CONCEPT_DIGITALREMOTES = 1088;
        // Topic 'EXP 1 Expansion Unit'
        public const int CSHID_CONCEPT_EXP1 = 1090;
        // Topic 'Expansion Units Overview'
        public const int CSHID_CONCEPT_EXPANSIONUNITSOVERVIEW = 1091;
        // Topic 'Firmware'
        public const int CSHID_CONCEPT_FIRMWARE = 1092;
        // Topic 'Tip for Setting Up Configuration'
        public const int CSHID_CONCEPT_GETTINGSTARTEDTIPS = 1093;
        // Topic 'HAL-1 Device'
        public const int CSHID_CONCEPT_HAL1DEVICE = 1094;
        // Topic 'HAL System Intro'
        public const int CSHID_CONCEPT_HALOGENSOFTWAREINTRO = 1095;
        // Topic 'Introduction to Key Features'
        public const int CSHID_CONCEPT_INTRODUCTIONTOKEYFEATURES = 1097;
        // Topic 'Intro to HAL'
        public const int CSHID_CONCEPT_INTROTOHALSYSTEM = 1098;
        // Topic 'Key Features Control Links: About'
        public const int CSHID_CONCEPT_KEYFEATURES_CONTROLLINKS_ABOUT = 1099;
        // Topic 'Key Features DPB: About'
        public const int CSHID_CONCEPT_KEYFEATURES_DPB_ABOUT = 1100;
        // Topic 'Key Features Paging: About'
        public const int CSHID_CONCEPT_KEYFEATURES_PAGING_ABOUT = 1101;
        // Topic 'Key Features Presets: About'
        public const int CSHID_CONCEPT_KEYFEATURES_PRESETS_ABOUT = 1102;
        // Topic 'Key Features Room Combine: About'
        public const int CSHID_CONCEPT_KEYFEATURES_ROOMCOMBINE_ABOUT = 1103;
        // Topic 'Key Features Zone Processing: About'
        public const int CSHID_CONCEPT_KEYFEATURES_ZONEPROCESSING_ABOUT = 1104;
        // Topic 'Paging Station'
        public const int CSHID_CONCEPT_PAGINGSTATION = 1107;
        /// <summary>
        /// Continues the CONCEPT run directly after 1107. As a const it can serve as a switch case
        /// label or an attribute argument. Any switch that lists it beside another name with the
        /// same number would not compile, so a new value must not repeat an existing one.
        /// </summary>
        public const int CSHID_CONCEPT_RADOVERVIEW = 1108;
        /// <summary>
        /// 1109 fills the next slot. The CONCEPT names run from 1079 to 1112 with unused numbers at
        /// 1085–1087, 1089, 1096, 1105 and 1106. A gap number can be reused only after checking
        /// that no other constant in the class already holds it, including those declared further
        /// down.
        /// </summary>
        public const int CSHID_CONCEPT_SERVICEPHASE = 1109;
        // Topic 'System Requirements'
        public const int CSHID_CONCEPT_SYSTEMREQUIREMENTS = 1110;
        // Topic 'Using Help System'
        public const int CSHID_CONCEPT_USINGHELPSYSTEM = 1111;
        // Topic 'Welcome To HAL'
        public const int CSHID_CONCEPT_WELCOMETOHALOGEN = 1112;
        /// <summary>
        /// Opens the POPUPHARDWARE band at 1126, one above 1125, which is taken by an IOPROCESSING
        /// name near the end of the class. Within this band, name order and value order agree,
        /// running from 1126 to 1193. A new name slotted in by alphabet therefore needs a free
        /// number between its neighbours.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_AM1AM2FRONT_MICINPUTLEVEL = 1126;
        public const int CSHID_POPUPHARDWARE_AM1AM2REAR_3POSITIONSWITCHES = 1127;
        public const int CSHID_POPUPHARDWARE_AM1AM2REAR_POWER = 1128;
        /// <summary>
        /// The AM1FRONT names take 1129 through 1135 in a row. There is no spare number left
        /// between them, so another AM1FRONT entry placed here by name would break the ascending
        /// run.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_AM1FRONT_LOCATEPOWER = 1129;
        public const int CSHID_POPUPHARDWARE_AM1FRONT_MICMIXLEVEL = 1130;
        public const int CSHID_POPUPHARDWARE_AM1FRONT_OUTPUTLEVEL = 1131;
        public const int CSHID_POPUPHARDWARE_AM1FRONT_PHONES = 1132;
        public const int CSHID_POPUPHARDWARE_AM1FRONT_PHONESLEVEL = 1133;
        public const int CSHID_POPUPHARDWARE_AM1FRONT_PHONESSOURCECUESWITCH = 1134;
        public const int CSHID_POPUPHARDWARE_AM1FRONT_USBMIXLEVEL = 1135;
        /// <summary>
        /// AM1REAR entries follow at 1136–1146. The names that mention a cascade input or a RAD
        /// port are kept as separate constants, each with its own number.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_AM1REAR_AUXINPUT1 = 1136;
        public const int CSHID_POPUPHARDWARE_AM1REAR_AUXINPUT2 = 1137;
        public const int CSHID_POPUPHARDWARE_AM1REAR_CASCADEIN = 1138;
        public const int CSHID_POPUPHARDWARE_AM1REAR_CASCADEINANDRADPORT = 1139;
        public const int CSHID_POPUPHARDWARE_AM1REAR_FAULTLOCATEUSBPOWER = 1140;
        public const int CSHID_POPUPHARDWARE_AM1REAR_MAINOUTPUTXLR_MICLINEOUTPUT = 1141;
        public const int CSHID_POPUPHARDWARE_AM1REAR_MICINPUTS = 1142;
        public const int CSHID_POPUPHARDWARE_AM1REAR_RADPORT = 1143;
        public const int CSHID_POPUPHARDWARE_AM1REAR_RECORDOUTPUTRCAJACKS = 1144;
        public const int CSHID_POPUPHARDWARE_AM1REAR_USBAUDIO = 1145;
        public const int CSHID_POPUPHARDWARE_AM1REAR_USBCHARGEONLY = 1146;
        /// <summary>
        /// AM2FRONT and AM2REAR entries take 1147–1155. They come after all AM1 names because the
        /// band is ordered by name.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_AM2FRONT_CASCADEINANDRADPORTLEDS = 1147;
        public const int CSHID_POPUPHARDWARE_AM2FRONT_LOCATEPOWER = 1148;
        public const int CSHID_POPUPHARDWARE_AM2FRONT_OUTPUTLEVEL = 1149;
        public const int CSHID_POPUPHARDWARE_AM2REAR_CASCADEIN = 1150;
        public const int CSHID_POPUPHARDWARE_AM2REAR_CASCADEOUT = 1151;
        public const int CSHID_POPUPHARDWARE_AM2REAR_FAULTLOCATEUSBPOWER = 1152;
        public const int CSHID_POPUPHARDWARE_AM2REAR_MAINOUTPUTXLR_MICLINEOUTPUT = 1153;
        public const int CSHID_POPUPHARDWARE_AM2REAR_MICINPUTS = 1154;
        public const int CSHID_POPUPHARDWARE_AM2REAR_USBDATA = 1155;
        /// <summary>
        /// 1156 falls between the AM2REAR and EXP1 entries, in keeping with alphabetical placement
        /// rather than any grouping by device.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_AUX1_2_MIXLEVEL = 1156;
        /// <summary>
        /// EXP1 front and rear entries span 1157–1162 without gaps.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_EXP1FRONT_EXPANSIONNETWORKLED = 1157;
        public const int CSHID_POPUPHARDWARE_EXP1FRONT_RAD_LEDS = 1158;
        public const int CSHID_POPUPHARDWARE_EXP1REAR_EXPANSIONBUS = 1159;
        public const int CSHID_POPUPHARDWARE_EXP1REAR_LOCATEPOWERLEDS = 1160;
        public const int CSHID_POPUPHARDWARE_EXP1REAR_RAD_LEDS = 1161;
        public const int CSHID_POPUPHARDWARE_EXP1REAR_RADPORTS = 1162;
        public const int CSHID_POPUPHARDWARE_HALFRONTPANEL_DRLEDS = 1163;
        public const int CSHID_POPUPHARDWARE_HALFRONTPANEL_ETHERNETLEDS = 1164;
        public const int CSHID_POPUPHARDWARE_HALFRONTPANEL_EXPANSIONNETWORKLED = 1165;
        public const int CSHID_POPUPHARDWARE_HALFRONTPANEL_LINEOUTPUTSLEDS = 1166;
        public const int CSHID_POPUPHARDWARE_HALFRONTPANEL_MICLINEINPUT_LEDS = 1167;
        public const int CSHID_POPUPHARDWARE_HALFRONTPANEL_RADPORTSLEDS = 1168;
        public const int CSHID_POPUPHARDWARE_HALREARFRONTPANEL_FAULTLOCATEPOWERLED = 1169;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_DR_LEDS = 1170;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_DRPORTS = 1171;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_ETHERNETLANLINKLEDS = 1172;
        /// <summary>
        /// Skips 1173. Nothing else in the class uses 1173, so a new panel entry that sorts between
        /// the two neighbours could take it without a clash.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_EXPNETWORKLEDANDPORT = 1174;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_LINEOUTPUTPORTS = 1175;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_LOGICINPORTS = 1176;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_MICLINEINPUTPORTS = 1177;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_POWERJACK = 1178;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_RAD_LEDS = 1179;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_RADPORTS = 1180;
        public const int CSHID_POPUPHARDWARE_HALREARPANEL_RELAYOUTPORTS = 1181;
        /// <summary>
        /// The RADOVERVIEW entries fill 1182 to 1193, twelve consecutive values. 1193 is the
        /// highest POPUPHARDWARE number.
        /// </summary>
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADBACK_EUROBLOCK = 1182;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADBACK_RJ45 = 1183;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_AUDIORXLED = 1184;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_AUDIOTXLED = 1185;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_COMMLED = 1186;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_INPUTOUTPUTJACKS = 1187;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_LABEL = 1188;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_LIGHTSENSOR = 1189;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_LOCATEMISMATCHMODES = 1190;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_POWERLED = 1191;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_SIGOLLED = 1192;
        public const int CSHID_POPUPHARDWARE_RADOVERVIEW_RADPARTS_XLRTAB = 1193;
        /// <summary>
        /// BLOCKREFERENCE starts at 1223. This leaves 1194–1222, 29 numbers, unused anywhere in the
        /// class.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_DYNAMICS_AGC = 1223;
        public const int CSHID_BLOCKREFERENCE_DYNAMICS_COMPRESSOR = 1224;
        public const int CSHID_BLOCKREFERENCE_DYNAMICS_DUCKER = 1225;
        public const int CSHID_BLOCKREFERENCE_DYNAMICS_EXPANDER = 1226;
        public const int CSHID_BLOCKREFERENCE_DYNAMICS_GATE = 1227;
        public const int CSHID_BLOCKREFERENCE_DYNAMICS_LIMITER = 1228;
        /// <summary>
        /// The FILTERS entries hold twelve consecutive values, 1229–1240. Both the mono and stereo
        /// crossover variants get their own numbers, 1231–1236.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_FILTERS_ALLPASS = 1229;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CDHORN = 1230;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CROSSOVER2WAYMONO = 1231;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CROSSOVER2WAYSTEREO = 1232;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CROSSOVER3WAYMONO = 1233;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CROSSOVER3WAYSTEREO = 1234;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CROSSOVER4WAYMONO = 1235;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CROSSOVER4WAYSTEREO = 1236;
        public const int CSHID_BLOCKREFERENCE_FILTERS_CUT = 1237;
        public const int CSHID_BLOCKREFERENCE_FILTERS_GRAPHICEQ = 1238;
        public const int CSHID_BLOCKREFERENCE_FILTERS_PARAMETRICEQ = 1239;
        public const int CSHID_BLOCKREFERENCE_FILTERS_SHELF = 1240;
        /// <summary>
        /// 1244 skips 1241–1243, and the next line skips 1245–1246. The other HWCONTROLS entry,
        /// RELAYOUTCONTROLS, sits far away at 1484.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_HWCONTROLS_DIGITALREMOTECONTROLS = 1244;
        public const int CSHID_BLOCKREFERENCE_HWCONTROLS_LOGICINCONTROLS = 1247;
        /// <summary>
        /// Only two IOPROCESSING values appear here, 1248 and 1249. Other IOPROCESSING names use
        /// 1121–1125 and 1459–1465, so a range check such as 1248 ≤ id ≤ 1249 would miss most of
        /// that group; membership can only be judged by name.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_LINEOUTPUTS = 1248;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_MICLINEINPUTS = 1249;
        /// <summary>
        /// MISC entries take 1250–1258 in one unbroken run. The three PINKNOISE variants,
        /// 1255–1257, are separate values.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_MISC_DELAYDISTANCE = 1250;
        public const int CSHID_BLOCKREFERENCE_MISC_DELAYSIMPLE = 1251;
        public const int CSHID_BLOCKREFERENCE_MISC_DELAYVIDEO = 1252;
        public const int CSHID_BLOCKREFERENCE_MISC_LEVEL = 1253;
        public const int CSHID_BLOCKREFERENCE_MISC_METER = 1254;
        public const int CSHID_BLOCKREFERENCE_MISC_PINKNOISERAMPED = 1255;
        public const int CSHID_BLOCKREFERENCE_MISC_PINKNOISESIMPLE = 1256;
        public const int CSHID_BLOCKREFERENCE_MISC_PINKNOISESWEPT = 1257;
        public const int CSHID_BLOCKREFERENCE_MISC_SINEWAVE = 1258;
        /// <summary>
        /// The MIXERS entries hold 1259–1262.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_MIXERS_GAINSHARINGAUTOMATRIXMIXER = 1259;
        public const int CSHID_BLOCKREFERENCE_MIXERS_GAINSHARINGAUTOMIXER = 1260;
        public const int CSHID_BLOCKREFERENCE_MIXERS_MATRIXMIXER = 1261;
        public const int CSHID_BLOCKREFERENCE_MIXERS_MIXER = 1262;
        /// <summary>
        /// PAGINGROOMCOMBINE entries take 1263–1268 here. Sub-entries with the same prefix appear
        /// at 1466–1477, so this group is split across two ranges.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_DISTRIBUTEDPROGRAMBUS = 1263;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_EMERGENCYPAGINGZONE = 1264;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_PAGINGSTATION = 1265;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_PAGINGZONE = 1266;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ROOMCOMBINEPROCESSOR = 1267;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ZONEPROCESSOR = 1268;
        /// <summary>
        /// SELECTORS take 1269–1271 and end the block-reference run. The next value, 1272, moves to
        /// the shorter REFERENCE prefix.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_SELECTORS_PRIORITYSELECTOR = 1269;
        public const int CSHID_BLOCKREFERENCE_SELECTORS_ROUTER = 1270;
        public const int CSHID_BLOCKREFERENCE_SELECTORS_SELECTOR = 1271;
        /// <summary>
        /// The two REFERENCE model entries take 1272 and 1273. Numbers 1274 and 1275 are left
        /// unused before the UI sub-group.
        /// </summary>
        public const int CSHID_REFERENCE_DRMODELS = 1272;
        public const int CSHID_REFERENCE_RADMODELS = 1273;
        /// <summary>
        /// The REFERENCE_UI entries fill 1276–1305, thirty consecutive values. More REFERENCE_UI
        /// names appear later at 1115–1120 and 1478–1485, so this range does not cover the whole
        /// group.
        /// </summary>
        public const int CSHID_REFERENCE_UI_ABOUTHALOGEN = 1276;
        public const int CSHID_REFERENCE_UI_APPLICATIONTOOLBAR = 1277;
        public const int CSHID_REFERENCE_UI_BIRDSEYENAVIGATIONTOOL = 1278;
        public const int CSHID_REFERENCE_UI_COMMONFEATURES = 1279;
        public const int CSHID_REFERENCE_UI_COMMONFEATURESINPROCESSINGBLOCKS = 1280;
        public const int CSHID_REFERENCE_UI_CONNECTTODEVICE = 1281;
        public const int CSHID_REFERENCE_UI_CREATERADLABELS = 1282;
        public const int CSHID_REFERENCE_UI_DRPROPERTIES = 1283;
        /// <summary>
        /// 1284 and the neighbouring DR, HAL, LOGICIN and RAD property entries are separate values,
        /// one for each kind of properties screen named.
        /// </summary>
        public const int CSHID_REFERENCE_UI_EXP1PROPERTIES = 1284;
        public const int CSHID_REFERENCE_UI_HALOGENBUTTONMENUSYSTEM = 1285;
        public const int CSHID_REFERENCE_UI_HALPROPERTIES = 1286;
        public const int CSHID_REFERENCE_UI_HARDWAREPALETTE = 1287;
        public const int CSHID_REFERENCE_UI_HARDWAREWORKSPACE = 1288;
        public const int CSHID_REFERENCE_UI_HARDWAREWORKSPACETOOLBAR = 1289;
        public const int CSHID_REFERENCE_UI_LINKSDIALOGBOX = 1290;
        public const int CSHID_REFERENCE_UI_LOGICINPROPERTIES = 1291;
        public const int CSHID_REFERENCE_UI_METERSDIALOGBOX = 1292;
        public const int CSHID_REFERENCE_UI_OVERALLHALOGENFRAMEWORK = 1293;
        public const int CSHID_REFERENCE_UI_PAGINGMANAGER = 1294;
        public const int CSHID_REFERENCE_UI_PRESETSINDIVIDUALDIALOGBOX = 1295;
        public const int CSHID_REFERENCE_UI_PRESETSMAINDIALOGBOX = 1296;
        public const int CSHID_REFERENCE_UI_PROCESSINGPALETTE = 1297;
        public const int CSHID_REFERENCE_UI_PROCESSINGWORKSPACE = 1298;
        public const int CSHID_REFERENCE_UI_PROCESSINGWORKSPACETOOLBAR = 1299;
        public const int CSHID_REFERENCE_UI_RADMODELPICKER = 1300;
        public const int CSHID_REFERENCE_UI_RADPROPERTIES = 1301;
        public const int CSHID_REFERENCE_UI_RULESCHECKDIALOGBOX = 1302;
        public const int CSHID_REFERENCE_UI_SYSTEMNOTES = 1303;
        public const int CSHID_REFERENCE_UI_SYSTEMRESOURCESDIALOGBOX = 1304;
        public const int CSHID_REFERENCE_UI_USERSETTINGS = 1305;
        /// <summary>
        /// SCENARIO starts at 1309, leaving 1306–1308 unused. The CONTROLLINK scenarios take
        /// 1309–1313 and the DPB scenarios take 1314–1317.
        /// </summary>
        public const int CSHID_SCENARIO_CONTROLLINK_COMMAND = 1309;
        public const int CSHID_SCENARIO_CONTROLLINK_LEVEL = 1310;
        public const int CSHID_SCENARIO_CONTROLLINK_SELECTOR = 1311;
        public const int CSHID_SCENARIO_CONTROLLINK_STEREO = 1312;
        public const int CSHID_SCENARIO_CONTROLLINK_TOGGLE = 1313;
        public const int CSHID_SCENARIO_DPB_REMOTECONTROLOVERINPUTS = 1314;
        public const int CSHID_SCENARIO_DPB_SIMPLENOSELECTION = 1315;
        public const int CSHID_SCENARIO_DPB_USINGWITHLOCALAUDIOSOURCES = 1316;
        public const int CSHID_SCENARIO_DPB_VARIETYOFINPUTS = 1317;
        /// <summary>
        /// Jumps to 1324. The SCENARIO numbers that follow, 1328, 1333, 1334 and 1339, are also not
        /// consecutive, so the gaps in between remain free.
        /// </summary>
        public const int CSHID_SCENARIO_LISTOFLEVELSEXAMPLE = 1324;
        public const int CSHID_SCENARIO_PRESETS_COMMANDPRESETEXAMPLE = 1328;
        public const int CSHID_SCENARIO_PRESETS_SELECTORPRESETEXAMPLE = 1333;
        public const int CSHID_SCENARIO_PRESETS_TOGGLEPRESETEXAMPLE = 1334;
        public const int CSHID_SCENARIO_ZONEPROCESSING_PRIORITYINPUTS = 1339;
        /// <summary>
        /// The TASK band runs from 1342 to 1430. Like the other bands, it keeps names and values in
        /// the same ascending order.
        /// </summary>
        public const int CSHID_TASK_ACCESSINGHARDWARECONTROLSPALETTE = 1342;
        public const int CSHID_TASK_ACCESSINGHOSTPROCESSINGPALETTE = 1343;
        public const int CSHID_TASK_ACCESSINGI_OPROCESSINGPALETTE = 1344;
        public const int CSHID_TASK_ACTIVATINGDEACTIVATINGCONTROLLINK = 1345;
        public const int CSHID_TASK_ADDINGEXPANSIONUNIT = 1346;
        public const int CSHID_TASK_ADDINGPARTICIPANTTOLINK = 1347;
        public const int CSHID_TASK_ADDINGPERIPHERALS = 1348;
        public const int CSHID_TASK_ADDINGREMOVINGBLOCKCHANNELS = 1349;
        /// <summary>
        /// 1351 skips 1350, and 1353 is skipped two lines below. Both are unused numbers inside the
        /// TASK band.
        /// </summary>
        public const int CSHID_TASK_APPLYINGCONFIGONPCTOUNLOCKEDHAL = 1351;
        public const int CSHID_TASK_ASSERTINGBASELINEPRESET = 1352;
        public const int CSHID_TASK_CHANGINGCONTROLLINKPRIORITY = 1354;
        public const int CSHID_TASK_CONFIGURINGCONTROLLINKPROPERTIES = 1355;
        public const int CSHID_TASK_CONFIGURINGREMOTEDEVICECONTROLMODES = 1356;
        public const int CSHID_TASK_CONNECTINGBLOCKS = 1357;
        /// <summary>
        /// The CONTROLLINKS sub-tasks take 1358–1361 and sit between CONNECTINGBLOCKS (1357) and
        /// COPYINGPASTINGDEVICE (1362) by name.
        /// </summary>
        public const int CSHID_TASK_CONTROLLINKS_MOVINGPARTICIPANT = 1358;
        public const int CSHID_TASK_CONTROLLINKS_OPENINGLINK = 1359;
        public const int CSHID_TASK_CONTROLLINKS_REMOVINGPARTICIPANT = 1360;
        public const int CSHID_TASK_CONTROLLINKS_TESTINGLINK = 1361;
        public const int CSHID_TASK_COPYINGPASTINGDEVICE = 1362;
        public const int CSHID_TASK_CREATINGCONTROLLINK = 1363;
        public const int CSHID_TASK_CREATINGNEWCONFIGONPC = 1364;
        public const int CSHID_TASK_CREATINGNOTESABOUTSYSTEM = 1365;
        public const int CSHID_TASK_CUTTINGCOPYINGPASTINGWORKSPACEITEMS = 1366;
        public const int CSHID_TASK_DELETINGCONTROLLINK = 1367;
        public const int CSHID_TASK_DPB_CREATINGDPB = 1368;
        public const int CSHID_TASK_DPB_TESTING = 1369;
        public const int CSHID_TASK_ENABLINGDISABLINGSCRATCHPAD = 1371;
        public const int CSHID_TASK_ETHERNETCOMMUNICATIONSBETWEENHALOGENHAL = 1372;
        public const int CSHID_TASK_GENERALPROCESSINGWORKSPACE_ADDINGBLOCKTOWORKSPACE = 1373;
        public const int CSHID_TASK_HARDWAREWORKSPACE_DELETINGDEVICE = 1375;
        public const int CSHID_TASK_HARDWAREWORKSPACE_RADLABELS = 1376;
        /// <summary>
        /// The seven INSTALLATION steps hold consecutive values, so step n is 1376 + n. For
        /// example, TASK4 is 1376 + 4 = 1380 and TASK7 is 1383.
        /// </summary>
        public const int CSHID_TASK_INSTALLATION_TASK1_INSTALLCONNECTHAL = 1377;
        public const int CSHID_TASK_INSTALLATION_TASK2_INSTALLCONNECTEXP = 1378;
        public const int CSHID_TASK_INSTALLATION_TASK3_CONFIGUREHAL = 1379;
        public const int CSHID_TASK_INSTALLATION_TASK4_CAT5CABLE = 1380;
        public const int CSHID_TASK_INSTALLATION_TASK5_RADSDRS = 1381;
        public const int CSHID_TASK_INSTALLATION_TASK6_ANALOG = 1382;
        public const int CSHID_TASK_INSTALLATION_TASK7_VERIFY = 1383;
        /// <summary>
        /// 1384–1387 continue without gaps, then 1388 is skipped before the MANAGINGHAL entries at
        /// 1389–1392.
        /// </summary>
        public const int CSHID_TASK_LOADINGCONFIGURATIONFROMPCTOHAL = 1384;
        public const int CSHID_TASK_LOCATINGDEVICE = 1385;
        public const int CSHID_TASK_LOCATINGUNLOCATINGHALDEVICE = 1386;
        public const int CSHID_TASK_MAKINGCONFIGCHANGESINPROCESSINGWORKSPACE = 1387;
        public const int CSHID_TASK_MANAGINGHAL_CONFIGFILES_OPENINGCONFIGFILE = 1389;
        public const int CSHID_TASK_MANAGINGHAL_MANAGINGDEVICE_OPENINGDEVICEFOREDITING = 1390;
        public const int CSHID_TASK_MANAGINGHAL_POWERUP = 1391;
        public const int CSHID_TASK_MANAGINGHAL_UPGRADINGHALOGENANDFIRMWARE = 1392;
        public const int CSHID_TASK_MOVINGITEMSINWORKSPACE = 1393;
        public const int CSHID_TASK_MUTINGUNMUTINGAUDIOONCONNECTEDHALDEVICES = 1394;
        public const int CSHID_TASK_NAMINGACONTROL = 1395;
        public const int CSHID_TASK_NAMINGCHANNEL = 1396;
        public const int CSHID_TASK_NAMINGRENAMINGBLOCK = 1397;
        public const int CSHID_TASK_NAMINGRENAMINGDEVICEORCHANNEL = 1398;
        public const int CSHID_TASK_OPENINGEDITINGPROPERTIESOFHARDWAREDEVICE = 1399;
        /// <summary>
        /// PRESETS tasks run from 1400 to 1415. 1412 is the only gap, between REMOVINGBLOCK and
        /// UPDATINGBLOCK.
        /// </summary>
        public const int CSHID_TASK_PRESETS_ACTIVATINGASSERTINGPRESET = 1400;
        public const int CSHID_TASK_PRESETS_ADDINGBLOCK = 1401;
        public const int CSHID_TASK_PRESETS_CHANGECONTROLLINKSTATE = 1402;
        public const int CSHID_TASK_PRESETS_CREATINGCOMMANDPRESET = 1403;
        public const int CSHID_TASK_PRESETS_CREATINGSELECTORPRESET = 1404;
        public const int CSHID_TASK_PRESETS_CREATINGTOGGLEPRESET = 1405;
        public const int CSHID_TASK_PRESETS_CUSTOMIZINGBASELINEPRESET = 1406;
        public const int CSHID_TASK_PRESETS_DELETINGPRESETS = 1407;
        public const int CSHID_TASK_PRESETS_DELETINGSELECTORGROUPS = 1408;
        public const int CSHID_TASK_PRESETS_LINKINGPRESETTODR = 1409;
        public const int CSHID_TASK_PRESETS_MOVINGPRESET = 1410;
        public const int CSHID_TASK_PRESETS_REMOVINGBLOCK = 1411;
        public const int CSHID_TASK_PRESETS_UPDATINGBLOCK = 1413;
        public const int CSHID_TASK_PRESETS_VIEWINGBLOCKPRESETS = 1414;
        public const int CSHID_TASK_PRESETS_VIEWINGPRESETCONTENTS = 1415;
        /// <summary>
        /// The entries from 1416 to 1430 finish the TASK band. 1422 and 1425 are unused inside it.
        /// </summary>
        public const int CSHID_TASK_RESETTINGSCRATCHPAD = 1416;
        public const int CSHID_TASK_SAVINGCONFIGTOPC = 1417;
        public const int CSHID_TASK_UNINSTALLINGHALOGENSOFTWARE = 1418;
        public const int CSHID_TASK_UPDATINGBASELINEPRESET = 1419;
        public const int CSHID_TASK_VIEWINGALLPRESETSACTIVEPRESETS = 1420;
        public const int CSHID_TASK_VIEWINGBLOCKPROPERTIES = 1421;
        public const int CSHID_TASK_VIEWINGLINKSFORSPECIFICCONTROL = 1423;
        public const int CSHID_TASK_VIEWINGLISTOFDETECTEDHALDEVICES = 1424;
        public const int CSHID_TASK_VIEWINGOPERATINGSTATUSOFHARDWAREDEVICE = 1426;
        public const int CSHID_TASK_VIEWINGRESOURCESCONSUMEDBYACONFIG = 1427;
        public const int CSHID_TASK_VIEWINGUPDATINGHALDISPLAYNAME = 1428;
        public const int CSHID_TASK_WORKINGINHALOGENWORKSPACE_WORKINGWITHWINDOWS = 1429;
        public const int CSHID_TASK_WORKINGINPROCESSINGWORKSPACE_WORKINGWITHMULTIPLEBLOCKS = 1430;
        /// <summary>
        /// TROUBLESHOOTING takes 1446 and 1447. This leaves 1431–1445 unused after the last TASK
        /// value.
        /// </summary>
        public const int CSHID_TROUBLESHOOTING_TECHNICALSUPPORT = 1446;
        public const int CSHID_TROUBLESHOOTING_VIEWINGCURRENTERRORSTATES = 1447;
        /// <summary>
        /// 1452 is the largest value among all the constants declared up to this line. The entries
        /// below it break the ascending order.
        /// </summary>
        public const int CSHID_WORKFLOW_GENERALSYSTEM = 1452;
        /// <summary>
        /// Values drop back to 1115 here. These entries fill the 1113–1125 gap between the CONCEPT
        /// band (which ends at 1112) and the POPUPHARDWARE band (which starts at 1126). As a
        /// result, declaration order is not value order, and the largest value is found only by
        /// checking every field.
        /// </summary>
        public const int CSHID_REFERENCE_UI_PRESETSREFERENCESDIALOGBOX = 1115;
        public const int CSHID_REFERENCE_UI_LEVELLINKDIALOGBOX = 1116;
        /// <summary>
        /// The selector, toggle and command link dialog entries continue at 1117–1119, each one
        /// higher than the last.
        /// </summary>
        public const int CSHID_REFERENCE_UI_SELECTORLINKDIALOGBOX = 1117;
        public const int CSHID_REFERENCE_UI_TOGGLELLINKDIALOGBOX = 1118;
        public const int CSHID_REFERENCE_UI_COMMANDLINKDIALOGBOX = 1119;
        public const int CSHID_REFERENCE_UI_LINKREFERENCES = 1120;
        /// <summary>
        /// The RAD input and output block entries take 1121–1124. These are IOPROCESSING names
        /// placed by number next to REFERENCE_UI entries rather than beside the other IOPROCESSING
        /// values at 1248–1249.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADMICINPUT = 1121;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADLINEINPUT = 1122;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADMICLINEINPUT = 1123;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADLINEOUTPUT = 1124;
        /// <summary>
        /// AES3INPUT takes 1125, the last free number below 1126. Its output counterpart on the
        /// next line therefore cannot follow at 1126 and moves to 1459.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_AES3INPUT = 1125;
        /// <summary>
        /// Jumps to 1459, leaving 1453–1458 unused. From here to the end, values rise by one per
        /// line without gaps.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_AES3OUTPUT = 1459;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADMIXINPUT = 1460;
        /// <summary>
        /// The RADPAGER1 entry and its four sub-entries take 1461–1465 consecutively.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADPAGER1 = 1461;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADPAGER1MICINPUT = 1462;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADPAGER1COMPRESSOR = 1463;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADPAGER1EQ = 1464;
        public const int CSHID_BLOCKREFERENCE_IOPROCESSING_RADPAGER1LEVEL = 1465;
        /// <summary>
        /// The PAGINGSTATION sub-entries take 1466–1468. They share the PAGINGROOMCOMBINE prefix
        /// with 1263–1268, but they are not in that range.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_PAGINGSTATIONLEVEL = 1466;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_PAGINGSTATIONCOMPRESSOR = 1467;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_PAGINGSTATIONEQ = 1468;
        /// <summary>
        /// The ZONEPROCESSOR sub-entries take 1469–1471, separate from ZONEPROCESSOR itself at
        /// 1268.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ZONEPROCESSORPRIORITYSELECTOR = 1469;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ZONEPROCESSORLEVEL = 1470;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ZONEPROCESSORPAGINGZONE = 1471;
        /// <summary>
        /// The ROOMPROCESSOR entries take 1472–1477. A ROOMCOMBINEPROCESSOR entry with a different
        /// name already holds 1267.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ROOMPROCESSOR = 1472;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ROOMPROCESSORGAINSHARINGMIXER = 1473;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ROOMPROCESSORMIXER = 1474;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ROOMPROCESSORSELECTOR = 1475;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ROOMPROCESSORLEVEL = 1476;
        public const int CSHID_BLOCKREFERENCE_PAGINGROOMCOMBINE_ROOMPROCESSORPAGINGZONE = 1477;
        /// <summary>
        /// The REFERENCE_UI entries resume at 1478–1483, the third range used by that prefix after
        /// 1115–1120 and 1276–1305.
        /// </summary>
        public const int CSHID_REFERENCE_UI_APPLYCONFIG = 1478;
        public const int CSHID_REFERENCE_UI_CONFIGSETTINGS = 1479;
        public const int CSHID_REFERENCE_UI_RELAYOUTPROPERTIES = 1480;
        public const int CSHID_REFERENCE_UI_PROCESSINGPALETTE_IOPROCESSING = 1481;
        public const int CSHID_REFERENCE_UI_PROCESSINGPALETTE_HOSTPROCESSING = 1482;
        public const int CSHID_REFERENCE_UI_PROCESSINGPALETTE_HWCONTROLS = 1483;
        /// <summary>
        /// 1484 places this HWCONTROLS entry far from the other two HWCONTROLS values, 1244 and
        /// 1247.
        /// </summary>
        public const int CSHID_BLOCKREFERENCE_HWCONTROLS_RELAYOUTCONTROLS = 1484;
        /// <summary>
        /// 1485 is the highest value in the class. A new constant given a number above it, such as
        /// 1486, cannot collide with any existing entry.
        /// </summary>
        public const int CSHID_REFERENCE_UI_RESTARTRANELINK = 1485;
    }
}
