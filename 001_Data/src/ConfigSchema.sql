-- Tables of a Rooster configuration file and the catalogue rows DBManager reads (run by CreateConfigFile)
CREATE TABLE Configuration (Notes TEXT, HostDeviceID INTEGER, MaintainWorkingValues INTEGER, MeterPeakHold INTEGER, Major INTEGER, Minor INTEGER, Revision INTEGER, Build INTEGER, AppVersion TEXT);
CREATE TABLE Compilation (Utilization REAL, ExpOutCount INTEGER, DelayUsed REAL, MaxClockExceeded INTEGER, MaxDelayExceeded INTEGER, MaxExpOutExceeded INTEGER, DSPCode BLOB);
CREATE TABLE RouteTable (Source INTEGER, Destination INTEGER);

-- hardware
CREATE TABLE Device (DeviceID INTEGER PRIMARY KEY, DeviceTypeID INTEGER, ParentPortID INTEGER, Name TEXT);
CREATE TABLE Port (PortID INTEGER PRIMARY KEY, DeviceID INTEGER, PortTypeID INTEGER, Sequence INTEGER, Name TEXT, AddressNet INTEGER, AddressNode INTEGER);
CREATE TABLE AudioPort (AudioPortID INTEGER PRIMARY KEY, DeviceID INTEGER, AudioPortTypeID INTEGER, Sequence INTEGER, Name TEXT);
CREATE TABLE Channel (ChannelID INTEGER PRIMARY KEY, AudioPortID INTEGER, Sequence INTEGER, Name TEXT);
CREATE TABLE Peripheral (PeripheralID INTEGER PRIMARY KEY, DeviceID INTEGER, PeripheralTypeID INTEGER, AddressNet INTEGER, AddressNode INTEGER);
CREATE TABLE PeripheralParameter (PeripheralParameterID INTEGER PRIMARY KEY, PeripheralID INTEGER, PeripheralParameterTypeID INTEGER, Value TEXT, ParameterID INTEGER);
CREATE TABLE DeviceControl (DeviceControlID INTEGER PRIMARY KEY, DeviceID INTEGER, DeviceControlTypeID INTEGER, Mode INTEGER);
CREATE TABLE Control (ControlID INTEGER PRIMARY KEY, DeviceControlID INTEGER, ControlTypeID INTEGER, Grouping INTEGER, Sequence INTEGER, ReadOnly INTEGER, Name TEXT);
CREATE TABLE ControlParameter (ControlParameterID INTEGER PRIMARY KEY, ControlID INTEGER, ControlParameterTypeID INTEGER, PeripheralParameterID INTEGER, ActiveLinkID INTEGER);
CREATE TABLE ControlSelection (ControlSelectionID INTEGER PRIMARY KEY, ControlID INTEGER, Name TEXT);

-- processing
CREATE TABLE Block (BlockID INTEGER PRIMARY KEY, BlockTypeID INTEGER, Name TEXT, X REAL, Y REAL, Width REAL, Height REAL, ParentBlockID INTEGER, RelativeID INTEGER);
CREATE TABLE NodeGroup (NodeGroupID INTEGER PRIMARY KEY, BlockID INTEGER, NodeTypeID INTEGER, Sequence INTEGER);
CREATE TABLE Node (NodeID INTEGER PRIMARY KEY, NodeTypeID INTEGER, NodeGroupID INTEGER, Sequence INTEGER, Name TEXT, DSPNodeID INTEGER, X REAL, Y REAL);
CREATE TABLE AudioPortLink (NodeID INTEGER, AudioPortID INTEGER);
CREATE TABLE ParameterGroup (ParameterGroupID INTEGER PRIMARY KEY, BlockID INTEGER, Sequence INTEGER);
CREATE TABLE Parameter (ParameterID INTEGER PRIMARY KEY, ParameterTypeID INTEGER, ParameterGroupID INTEGER, WorkingValue TEXT, Min TEXT, Max TEXT, OffAtMin TEXT, ECMIndex INTEGER, ActiveLinkID INTEGER);
CREATE TABLE MeterGroup (MeterGroupID INTEGER PRIMARY KEY, BlockID INTEGER, Sequence INTEGER);
CREATE TABLE Meter (MeterID INTEGER PRIMARY KEY, MeterTypeID INTEGER, MeterGroupID INTEGER, MeterIndex INTEGER);
CREATE TABLE WiringHarness (WiringHarnessID INTEGER PRIMARY KEY, OutputNodeID INTEGER, Visible INTEGER, Valid INTEGER);
CREATE TABLE HarnessToInputNodes (WiringHarnessID INTEGER, InputNodeID INTEGER);
CREATE TABLE WireSegment (WireSegmentID INTEGER PRIMARY KEY, WiringHarnessID INTEGER, X1 REAL, Y1 REAL, X2 REAL, Y2 REAL);
CREATE TABLE RoomCombination (RoomCombinationID INTEGER PRIMARY KEY, BlockID INTEGER, Sequence INTEGER);
CREATE TABLE RoomCombProcMap (RoomCombinationID INTEGER, RoomProcessorID INTEGER);
CREATE TABLE RoomProcessor (RoomProcessorID INTEGER, RoomID INTEGER);
CREATE TABLE WallRoomCombMap (WallParameterValue INTEGER, RoomCombinationID INTEGER);

-- links, presets, paging
CREATE TABLE Link (LinkID INTEGER PRIMARY KEY, ControlTypeID INTEGER, Name TEXT, Active TEXT, Priority INTEGER, System TEXT);
CREATE TABLE ParameterLink (ParameterLinkID INTEGER PRIMARY KEY, LinkID INTEGER, ParameterID INTEGER, Master TEXT, SelectionTypeID INTEGER, Invert TEXT);
CREATE TABLE ControlLink (ControlLinkID INTEGER PRIMARY KEY, LinkID INTEGER, ControlParameterID INTEGER, Master TEXT, Invert TEXT);
CREATE TABLE PresetInLink (PresetInLinkID INTEGER PRIMARY KEY, LinkID INTEGER, PresetID INTEGER, Master TEXT, Invert TEXT, PresetLinkTypeID INTEGER);
CREATE TABLE PresetGroupInLink (PresetGroupInLinkID INTEGER PRIMARY KEY, LinkID INTEGER, PresetGroupID INTEGER, Master TEXT);
CREATE TABLE SelectorItem (SelectorItemID INTEGER PRIMARY KEY, LinkID INTEGER, Name TEXT, Sequence INTEGER);
CREATE TABLE Preset (PresetID INTEGER PRIMARY KEY, PresetTypeID INTEGER, PresetGroupID INTEGER, Name TEXT, Priority INTEGER, Sequence INTEGER, Scratchpad TEXT, PriorityActiveLinkID INTEGER, SPEnabledActiveLinkID INTEGER, SPResetActiveLinkID INTEGER, RoomControl INTEGER, RoomProcessorID INTEGER, PreviousPriority INTEGER, ReadOnly INTEGER);
CREATE TABLE PresetGroup (PresetGroupID INTEGER PRIMARY KEY, Name TEXT, NoSelection INTEGER, ActiveLinkID INTEGER, SelectedIndex INTEGER, RoomProcessorID INTEGER);
CREATE TABLE PresetParameter (PresetParameterID INTEGER PRIMARY KEY, PresetID INTEGER, ParameterID INTEGER, Value TEXT, Min TEXT, Max TEXT, OffAtMin TEXT, WorkingValue TEXT, WMin TEXT, WMax TEXT, WOffAtMin TEXT, BlockID INTEGER);
CREATE TABLE PresetControlParameter (PresetID INTEGER, ControlParameterID INTEGER, Value TEXT, WorkingValue TEXT);
CREATE TABLE LinkInPreset (LinkInPresetID INTEGER PRIMARY KEY, PresetID INTEGER, LinkID INTEGER, Active INTEGER, WorkingActive INTEGER);
CREATE TABLE PresetPagingZone (PresetPagingZoneID INTEGER PRIMARY KEY, PresetID INTEGER, PagingZoneID INTEGER, ActiveParameterID INTEGER, PageIndexParameterID INTEGER);
CREATE TABLE PresetScene (PresetID INTEGER);
CREATE TABLE PagingStation (PagingStationID INTEGER PRIMARY KEY, Name TEXT, PagingBusIndex INTEGER, ScenarioIndexParameterID INTEGER, ActivatedParameterID INTEGER, DeviceID INTEGER);
CREATE TABLE PagingZone (PagingZoneID INTEGER PRIMARY KEY, Name TEXT, ActiveParameterID INTEGER, PageIndexParameterID INTEGER);
CREATE TABLE PagingScenario (PagingScenarioID INTEGER PRIMARY KEY, Name TEXT, Number INTEGER, Priority INTEGER);
CREATE TABLE PagingScenarioStation (PagingScenarioID INTEGER, PagingStationID INTEGER);
CREATE TABLE PagingScenarioZone (PagingScenarioID INTEGER, PagingZoneID INTEGER);

-- catalogue
CREATE TABLE BlockType (BlockTypeID INTEGER PRIMARY KEY, BlockFamilyID INTEGER, BType INTEGER, UniquenessID INTEGER, Name TEXT, ParentBlockTypeID INTEGER);
CREATE TABLE BlockNodeMap (BlockTypeID INTEGER, NodeTypeID INTEGER, GroupingRuleID INTEGER, MinGroupNodeCount INTEGER, MaxGroupNodeCount INTEGER, Name TEXT);
CREATE TABLE NodeType (NodeTypeID INTEGER PRIMARY KEY, Direction INTEGER, PortLink INTEGER, Visible INTEGER);
CREATE TABLE ParameterType (ParameterTypeID INTEGER PRIMARY KEY, BlockTypeID INTEGER, ParameterIndex INTEGER, ParameterIndexTypeID INTEGER, GroupingRuleID INTEGER, Grouping INTEGER, Name TEXT, Min TEXT, Max TEXT, Linkable INTEGER, ControlTypeID INTEGER, DataTypeID INTEGER, TaperTypeID INTEGER, Resolution INTEGER, ReadOnly INTEGER);
CREATE TABLE Scene (SceneID INTEGER PRIMARY KEY, BlockTypeID INTEGER);
CREATE TABLE SceneValue (SceneID INTEGER, ParameterTypeID INTEGER, Value TEXT, OffAtMin TEXT);
CREATE TABLE MeterType (MeterTypeID INTEGER PRIMARY KEY, BlockTypeID INTEGER, GroupingRuleID INTEGER, Grouping INTEGER, Name TEXT, MeterIndex INTEGER);
CREATE TABLE DeviceType (DeviceTypeID INTEGER PRIMARY KEY, DeviceFamilyID INTEGER, Name TEXT, Model INTEGER);
CREATE TABLE PortType (PortTypeID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE DevicePortMap (DeviceTypeID INTEGER, PortTypeID INTEGER, Count INTEGER, AddressNodeOffset INTEGER);
CREATE TABLE AudioPortType (AudioPortTypeID INTEGER PRIMARY KEY, AudioDirectionID INTEGER, BlockTypeID INTEGER, Name TEXT);
CREATE TABLE DeviceAudioPortMap (DeviceTypeID INTEGER, AudioPortTypeID INTEGER, Count INTEGER, ChannelCount INTEGER);
CREATE TABLE PeripheralParamGroup (PeripheralParamGroupID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE PeripheralType (PeripheralTypeID INTEGER PRIMARY KEY, DeviceTypeID INTEGER, PeripheralParamGroupID INTEGER, ModelPeripheralID INTEGER, Name TEXT, AddressRuleID INTEGER, BaseNet INTEGER, BaseNode INTEGER);
CREATE TABLE PeripheralParameterType (PeripheralParameterTypeID INTEGER PRIMARY KEY, PeripheralParamGroupID INTEGER, ParameterIndex INTEGER, ParameterTypeID INTEGER, DefaultValue, Min, Max, DataTypeID INTEGER, Name TEXT, Writeable INTEGER, Unsolicited INTEGER, Initialize INTEGER, Config INTEGER);
CREATE TABLE DeviceControlType (DeviceControlTypeID INTEGER PRIMARY KEY, Name TEXT, DefaultMode INTEGER);
CREATE TABLE DeviceControlMap (DeviceTypeID INTEGER, DeviceControlTypeID INTEGER, Count INTEGER, ReadOnly INTEGER, Sequence INTEGER);
CREATE TABLE ControlType (ControlTypeID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE DefaultControl (DeviceControlTypeID INTEGER, ControlTypeID INTEGER);
CREATE TABLE ControlParameterType (ControlParameterTypeID INTEGER PRIMARY KEY, ControlTypeID INTEGER, Name TEXT, Controllable INTEGER);

INSERT INTO Compilation (Utilization, ExpOutCount, DelayUsed, MaxClockExceeded, MaxDelayExceeded, MaxExpOutExceeded, DSPCode) VALUES (0, 0, 0, 0, 0, 0, NULL);

-- device models (DeviceFamilyID: 1 RAD, 2 DR, 3 EXP, 4 HAL; Model: the model IDs of the view models)
INSERT INTO DeviceType VALUES (1, 4, 'HAL1', 301), (2, 4, 'HAL2', 302), (3, 4, 'HAL3', 303),
    (4, 3, 'EXP1', 401), (5, 3, 'EXP2', 402), (6, 3, 'EXP3', 403), (7, 3, 'EXP4', 404),
    (9, 1, 'RAD1', 1), (10, 1, 'RAD2', 2), (11, 1, 'RAD3', 3), (12, 1, 'RAD4', 4), (13, 1, 'RAD5', 5), (28, 1, 'RAD6', 6),
    (14, 1, 'RAD7', 7), (15, 1, 'RAD8', 8), (16, 1, 'RAD9', 9), (17, 1, 'RAD11', 11), (18, 1, 'RAD12', 12), (19, 1, 'RAD14', 14),
    (20, 1, 'RAD15', 15), (21, 1, 'RAD16', 16), (23, 1, 'RAD18', 18), (24, 1, 'RAD23', 23),
    (25, 1, 'AM1', 901), (26, 1, 'AM2', 902), (27, 1, 'PAGER1', 501),
    (29, 2, 'DR1', 201), (30, 2, 'DR2', 202), (31, 2, 'DR3', 203), (32, 2, 'DR4', 204);

INSERT INTO PortType VALUES (1, 'RAD'), (2, 'DR'), (3, 'Expansion');
INSERT INTO DevicePortMap VALUES (1, 1, 4, 1), (1, 3, 1, 0), (2, 1, 8, 1), (2, 3, 1, 0), (3, 1, 8, 1), (3, 3, 1, 0),
    (4, 1, 4, 1), (4, 3, 1, 0), (5, 1, 4, 1), (5, 3, 1, 0), (6, 1, 8, 1), (6, 3, 1, 0), (7, 1, 8, 1), (7, 3, 1, 0);

-- audio ports (AudioDirectionID: 1 input, 2 output) and the I/O block types they create
INSERT INTO AudioPortType VALUES (1, 1, 1, 'Analog Input'), (2, 2, 2, 'Analog Output'), (3, 1, 9, 'Mic Input'), (4, 1, 6, 'Line Input'), (5, 2, 7, 'Line Output'), (6, 1, 82, 'Pager Input');
INSERT INTO DeviceAudioPortMap VALUES (1, 1, 4, 1), (1, 2, 4, 1), (2, 1, 8, 1), (2, 2, 8, 1), (3, 1, 8, 1), (3, 2, 8, 1),
    (9, 3, 1, 2), (10, 3, 1, 1), (10, 4, 1, 1), (11, 4, 1, 2), (12, 4, 1, 2), (13, 4, 1, 2), (28, 4, 1, 2), (14, 4, 1, 2), (15, 4, 1, 2),
    (16, 4, 1, 2), (17, 4, 1, 2), (18, 4, 1, 2), (19, 4, 1, 2), (20, 4, 1, 2), (21, 4, 1, 2), (23, 4, 1, 2), (24, 4, 1, 2),
    (25, 5, 1, 2), (26, 5, 1, 2), (27, 6, 1, 1);

-- peripherals (AddressRuleID: 1 no address, 2 base, 3 parent net and base node, 4 parent net and node)
INSERT INTO PeripheralParamGroup VALUES (1, 'Dice'), (2, 'HAL MB'), (4, 'EXP1 MB'), (5, 'SBR'), (6, 'AM1'), (7, 'AM2'), (8, 'DR1'), (9, 'DR2'), (10, 'DR3'), (11, 'PAGER1'), (12, 'DR4');
INSERT INTO PeripheralType VALUES (1, 1, 2, 1, 'HAL MB', 2, 2, 0), (2, 1, 1, 2, 'Dice', 2, 2, 1), (3, 2, 2, 1, 'HAL MB', 2, 2, 0), (4, 2, 1, 2, 'Dice', 2, 2, 1),
    (5, 3, 2, 1, 'HAL MB', 2, 2, 0), (6, 3, 1, 2, 'Dice', 2, 2, 1), (7, 4, 4, 1, 'EXP1 MB', 3, NULL, 0), (8, 5, 4, 1, 'EXP1 MB', 3, NULL, 0),
    (9, 6, 4, 1, 'EXP1 MB', 3, NULL, 0), (10, 7, 4, 1, 'EXP1 MB', 3, NULL, 0),
    (11, 9, 5, 1, 'SBR', 4, NULL, NULL), (12, 10, 5, 1, 'SBR', 4, NULL, NULL), (13, 11, 5, 1, 'SBR', 4, NULL, NULL), (14, 12, 5, 1, 'SBR', 4, NULL, NULL),
    (15, 13, 5, 1, 'SBR', 4, NULL, NULL), (16, 28, 5, 1, 'SBR', 4, NULL, NULL), (17, 14, 5, 1, 'SBR', 4, NULL, NULL), (18, 15, 5, 1, 'SBR', 4, NULL, NULL),
    (19, 16, 5, 1, 'SBR', 4, NULL, NULL), (20, 17, 5, 1, 'SBR', 4, NULL, NULL), (21, 18, 5, 1, 'SBR', 4, NULL, NULL), (22, 19, 5, 1, 'SBR', 4, NULL, NULL),
    (23, 20, 5, 1, 'SBR', 4, NULL, NULL), (24, 21, 5, 1, 'SBR', 4, NULL, NULL), (25, 23, 5, 1, 'SBR', 4, NULL, NULL), (26, 24, 5, 1, 'SBR', 4, NULL, NULL),
    (27, 25, 6, 1, 'AM1', 4, NULL, NULL), (28, 26, 7, 1, 'AM2', 4, NULL, NULL), (29, 27, 11, 1, 'PAGER1', 4, NULL, NULL),
    (30, 29, 8, 1, 'DR1', 4, NULL, NULL), (31, 30, 9, 1, 'DR2', 4, NULL, NULL), (32, 31, 10, 1, 'DR3', 4, NULL, NULL), (33, 32, 12, 1, 'DR4', 4, NULL, NULL);
-- DataTypeID: 0 boolean, 1 integer, 2 float, 3 string; Config = 1 is stored per peripheral
INSERT INTO PeripheralParameterType VALUES
    (6, 5, 65025, NULL, NULL, NULL, NULL, 1, 'Peripheral ID', 0, 0, 0, 0), (7, 5, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 0, 0, 0, 0),
    (8, 5, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 0, 0, 0, 0), (9, 5, 69632, NULL, NULL, NULL, NULL, 1, 'Configured Model', 1, 0, 1, 1),
    (10, 5, 4352, NULL, 0, NULL, NULL, 0, 'LED Enable', 1, 0, 1, 1),
    (11, 5, 4353, NULL, 1, 1, 8, 1, 'LED Intensity', 1, 0, 1, 1), (12, 5, 4354, NULL, 0, NULL, NULL, 0, 'LED Off At Min', 1, 0, 1, 1),
    (106, 2, 4352, NULL, 0, NULL, NULL, 0, 'Phantom Power 1', 1, 0, 1, 1), (107, 2, 4353, NULL, 0, NULL, NULL, 0, 'Phantom Power 2', 1, 0, 1, 1),
    (407, 4, 4352, NULL, 0, NULL, NULL, 0, 'Power Enable', 1, 0, 1, 1),
    (706, 6, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (707, 6, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (709, 6, 4352, NULL, 1, NULL, NULL, 0, 'Output Enable', 1, 0, 1, 1),
    (806, 7, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (807, 7, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (809, 7, 4352, NULL, 1, NULL, NULL, 0, 'Output Enable', 1, 0, 1, 1),
    (910, 1, 12288, NULL, 255, 0, 255, 1, 'RX Stream 0', 1, 0, 1, 1), (911, 1, 12289, NULL, 255, 0, 255, 1, 'RX Stream 1', 1, 0, 1, 1),
    (1005, 8, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (1006, 8, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (1007, 8, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1008, 8, 4353, NULL, 10, 0, 100, 2, 'Backlight Min', 1, 0, 1, 1), (1009, 8, 4354, NULL, 100, 0, 100, 2, 'Backlight Max', 1, 0, 1, 1), (1010, 8, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1),
    (1105, 9, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (1106, 9, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (1107, 9, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1108, 9, 4353, NULL, 10, 0, 100, 2, 'Backlight Min', 1, 0, 1, 1), (1109, 9, 4354, NULL, 100, 0, 100, 2, 'Backlight Max', 1, 0, 1, 1), (1110, 9, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1),
    (1205, 10, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (1206, 10, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (1207, 10, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1208, 10, 4353, NULL, 10, 0, 100, 2, 'Backlight Min', 1, 0, 1, 1), (1209, 10, 4354, NULL, 100, 0, 100, 2, 'Backlight Max', 1, 0, 1, 1), (1210, 10, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1),
    (1405, 11, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (1406, 11, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (1407, 11, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1408, 11, 4353, NULL, 10, 0, 100, 2, 'Backlight Min', 1, 0, 1, 1), (1409, 11, 4354, NULL, 100, 0, 100, 2, 'Backlight Max', 1, 0, 1, 1), (1410, 11, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1),
    (1605, 12, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 0, 0, 0, 0), (1606, 12, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 0, 0, 0, 0),
    (1607, 12, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1608, 12, 4353, NULL, 10, 0, 100, 2, 'Backlight Min', 1, 0, 1, 1), (1609, 12, 4354, NULL, 100, 0, 100, 2, 'Backlight Max', 1, 0, 1, 1), (1610, 12, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1);
-- the values of the controls (a HAL's relay outputs and logic inputs, a remote's controls): the model joins each control's
-- value to one of its device's that no other control holds
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 34)
INSERT INTO PeripheralParameterType SELECT 2000 + g * 100 + i, g, 8192 + i, NULL, NULL, NULL, NULL, 3, 'Control Value ' || i, 1, 1, 1, 1
    FROM n, (SELECT 2 AS g UNION SELECT 8 UNION SELECT 9 UNION SELECT 10 UNION SELECT 12) WHERE g > 2 OR i <= 2;

-- device controls
INSERT INTO ControlType VALUES (1, 'Toggle'), (2, 'Command'), (3, 'Selector'), (4, 'Level');
INSERT INTO ControlParameterType VALUES (1, 1, 'BooleanValue', 1), (2, 2, 'CommandValue', 1), (3, 3, 'SelectorValue', 1), (4, 4, 'LevelValue', 1), (5, 0, 'Label', 0), (6, 1, 'Enabled', 1);
INSERT INTO DeviceControlType VALUES (1, 'Relay Outputs', 0), (2, 'Logic Inputs', 0), (3, 'DR1 Controls', 1), (4, 'DR2 Controls', 0), (5, 'DR3 Controls', 0), (6, 'DR4 Controls', 0);
INSERT INTO DefaultControl VALUES (1, 1), (2, 1), (3, 4), (4, 3), (5, 4), (6, 2);
INSERT INTO DeviceControlMap VALUES (1, 1, 1, 0, 1), (1, 2, 1, 1, 2), (2, 1, 1, 0, 1), (2, 2, 1, 1, 2), (3, 1, 1, 0, 1), (3, 2, 1, 1, 2),
    (29, 3, 1, 0, 1), (30, 4, 1, 0, 1), (31, 5, 1, 0, 1), (32, 6, 1, 0, 1);

-- I/O block types (BType 1 input, 2 output): the port-linked node on the port side (input blocks: an input, output blocks: an output) and a processing node on the other; ECM level/mute(/invert), peripheral gains, meters as the I/O property VMs read them
INSERT INTO BlockType VALUES (1, 1, 1, 1, 'Analog Input', NULL), (2, 2, 2, 2, 'Analog Output', NULL), (6, 1, 1, 6, 'Line Input', NULL),
    (37, 1, 1, 37, 'Line Input', NULL), (39, 1, 1, 39, 'Line Input', NULL), (40, 1, 1, 40, 'Line Input', NULL), (41, 1, 1, 41, 'Line Input', NULL),
    (42, 1, 1, 42, 'Line Input', NULL), (43, 1, 1, 43, 'Line Input', NULL), (44, 1, 1, 44, 'Line Input', NULL), (45, 1, 1, 45, 'Line Input', NULL),
    (38, 1, 1, 38, 'Digital Input', NULL), (46, 1, 1, 46, 'Mix Input', NULL), (47, 1, 1, 47, 'Mix Input', NULL), (7, 2, 2, 7, 'Line Output', NULL),
    (49, 2, 2, 49, 'Line Output', NULL), (50, 2, 2, 50, 'Line Output', NULL), (51, 2, 2, 51, 'Line Output', NULL),
    (52, 2, 2, 52, 'Line Output', NULL), (53, 2, 2, 53, 'Line Output', NULL), (54, 2, 2, 54, 'Line Output', NULL),
    (55, 2, 2, 55, 'Line Output', NULL), (56, 2, 2, 56, 'Line Output', NULL), (57, 2, 2, 57, 'Line Output', NULL),
    (48, 2, 2, 48, 'Digital Output', NULL), (8, 1, 1, 8, 'Mic/Line Input', NULL), (9, 1, 1, 9, 'Mic Input', NULL), (58, 1, 1, 58, 'Mic Input', NULL),
    (59, 1, 1, 59, 'Mic Input', NULL), (60, 1, 1, 60, 'Mic Input', NULL), (61, 1, 1, 61, 'Mic Input', NULL), (62, 1, 1, 62, 'Mic Input', NULL),
    (63, 1, 1, 63, 'Mic Input', NULL), (64, 1, 1, 64, 'Mic Input', NULL), (65, 1, 1, 65, 'Mic Input', NULL), (82, 1, 1, 82, 'Pager', NULL),
    (83, 1, 1, 83, 'Pager Mic Input', 82);
INSERT INTO NodeType VALUES (1, 1, 1, 1), (2, 2, 1, 1), (12, 1, 0, 1), (13, 2, 0, 1), (11, 1, 1, 0);
INSERT INTO BlockNodeMap VALUES (1, 1, 1, 1, 1, 'In'), (1, 13, 1, 1, 1, 'Out'), (2, 12, 1, 1, 1, 'In'), (2, 2, 1, 1, 1, 'Out'),
    (6, 1, 1, 1, 1, 'In'), (6, 13, 1, 1, 1, 'Out'), (37, 1, 1, 1, 1, 'In'), (37, 13, 1, 1, 1, 'Out'),
    (39, 1, 1, 1, 1, 'In'), (39, 13, 1, 1, 1, 'Out'), (40, 1, 1, 1, 1, 'In'), (40, 13, 1, 1, 1, 'Out'),
    (41, 1, 1, 1, 1, 'In'), (41, 13, 1, 1, 1, 'Out'), (42, 1, 1, 1, 1, 'In'), (42, 13, 1, 1, 1, 'Out'),
    (43, 1, 1, 1, 1, 'In'), (43, 13, 1, 1, 1, 'Out'), (44, 1, 1, 1, 1, 'In'), (44, 13, 1, 1, 1, 'Out'),
    (45, 1, 1, 1, 1, 'In'), (45, 13, 1, 1, 1, 'Out'), (38, 1, 1, 1, 1, 'In'), (38, 13, 1, 1, 1, 'Out'),
    (46, 1, 1, 1, 1, 'In'), (46, 13, 1, 1, 1, 'Out'), (47, 1, 1, 1, 1, 'In'), (47, 13, 1, 1, 1, 'Out'),
    (7, 12, 1, 1, 1, 'In'), (7, 2, 1, 1, 1, 'Out'), (49, 12, 1, 1, 1, 'In'), (49, 2, 1, 1, 1, 'Out'),
    (50, 12, 1, 1, 1, 'In'), (50, 2, 1, 1, 1, 'Out'), (51, 12, 1, 1, 1, 'In'), (51, 2, 1, 1, 1, 'Out'),
    (52, 12, 1, 1, 1, 'In'), (52, 2, 1, 1, 1, 'Out'), (53, 12, 1, 1, 1, 'In'), (53, 2, 1, 1, 1, 'Out'),
    (54, 12, 1, 1, 1, 'In'), (54, 2, 1, 1, 1, 'Out'), (55, 12, 1, 1, 1, 'In'), (55, 2, 1, 1, 1, 'Out'),
    (56, 12, 1, 1, 1, 'In'), (56, 2, 1, 1, 1, 'Out'), (57, 12, 1, 1, 1, 'In'), (57, 2, 1, 1, 1, 'Out'),
    (48, 12, 1, 1, 1, 'In'), (48, 2, 1, 1, 1, 'Out'), (8, 1, 1, 1, 1, 'In'), (8, 13, 1, 1, 1, 'Out'),
    (9, 1, 1, 1, 1, 'In'), (9, 13, 1, 1, 1, 'Out'), (58, 1, 1, 1, 1, 'In'), (58, 13, 1, 1, 1, 'Out'),
    (59, 1, 1, 1, 1, 'In'), (59, 13, 1, 1, 1, 'Out'), (60, 1, 1, 1, 1, 'In'), (60, 13, 1, 1, 1, 'Out'),
    (61, 1, 1, 1, 1, 'In'), (61, 13, 1, 1, 1, 'Out'), (62, 1, 1, 1, 1, 'In'), (62, 13, 1, 1, 1, 'Out'),
    (63, 1, 1, 1, 1, 'In'), (63, 13, 1, 1, 1, 'Out'), (64, 1, 1, 1, 1, 'In'), (64, 13, 1, 1, 1, 'Out'),
    (65, 1, 1, 1, 1, 'In'), (65, 13, 1, 1, 1, 'Out'), (82, 1, 1, 1, 1, 'In'), (82, 13, 1, 1, 1, 'Out'), (83, 13, 1, 1, 1, 'Out');
INSERT INTO ParameterType VALUES (101, 1, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (102, 1, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (103, 1, 0, 5, 1, 0, 'Mic Gain', '0', '54', 0, 4, 2, 2, 0, 0),
    (104, 1, 1, 5, 1, 0, 'Line Gain', '0', '39', 0, 4, 2, 2, 0, 0), (105, 1, 2, 5, 1, 0, 'Mic', '0', '1', 0, 1, 0, 0, 0, 0),
    (106, 1, 3, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0), (201, 2, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (202, 2, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (203, 2, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (601, 6, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (602, 6, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (3701, 37, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (3702, 37, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (3901, 39, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (3902, 39, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4001, 40, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4002, 40, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4101, 41, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4102, 41, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4201, 42, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4202, 42, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4301, 43, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4302, 43, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4401, 44, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4402, 44, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4501, 45, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4502, 45, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (3801, 38, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (3802, 38, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4601, 46, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4602, 46, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4701, 47, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4702, 47, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (701, 7, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (702, 7, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (703, 7, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0), (4901, 49, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (4902, 49, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (4903, 49, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (5001, 50, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (5002, 50, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (5003, 50, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0), (5101, 51, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (5102, 51, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (5103, 51, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (5201, 52, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (5202, 52, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (5203, 52, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0), (5301, 53, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (5302, 53, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (5303, 53, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (5401, 54, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (5402, 54, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (5403, 54, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0), (5501, 55, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (5502, 55, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (5503, 55, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (5601, 56, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (5602, 56, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (5603, 56, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0), (5701, 57, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (5702, 57, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (5703, 57, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (4801, 48, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (4802, 48, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (4803, 48, 2, 2, 1, 0, 'Invert', '0', '1', 0, 1, 0, 0, 0, 0), (801, 8, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (802, 8, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (803, 8, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0),
    (804, 8, 1, 5, 1, 0, 'Mic/Line Select', '0', '1', 0, 3, 1, 0, 0, 0), (805, 8, 2, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (901, 9, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (902, 9, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (903, 9, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (904, 9, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (5801, 58, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (5802, 58, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (5803, 58, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (5804, 58, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (5901, 59, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (5902, 59, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (5903, 59, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (5904, 59, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (6001, 60, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6002, 60, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6003, 60, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (6004, 60, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (6101, 61, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6102, 61, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6103, 61, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (6104, 61, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (6201, 62, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6202, 62, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6203, 62, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (6204, 62, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (6301, 63, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6302, 63, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6303, 63, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (6304, 63, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (6401, 64, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6402, 64, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6403, 64, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (6404, 64, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (6501, 65, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6502, 65, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6503, 65, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (6504, 65, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0),
    (8301, 83, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (8302, 83, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (8303, 83, 0, 5, 1, 0, 'Mic Gain', '0', '40', 0, 4, 2, 2, 0, 0), (8304, 83, 1, 5, 1, 0, 'Phantom Power', '0', '1', 0, 1, 0, 0, 0, 0);
INSERT INTO Scene VALUES (1, 1), (2, 2), (6, 6), (37, 37), (39, 39), (40, 40), (41, 41), (42, 42), (43, 43), (44, 44), (45, 45), (38, 38), (46, 46),
    (47, 47), (7, 7), (49, 49), (50, 50), (51, 51), (52, 52), (53, 53), (54, 54), (55, 55), (56, 56), (57, 57), (48, 48), (8, 8), (9, 9), (58, 58),
    (59, 59), (60, 60), (61, 61), (62, 62), (63, 63), (64, 64), (65, 65), (82, 82), (83, 83);
INSERT INTO SceneValue VALUES (1, 101, '0', 'True'), (1, 102, '0', 'False'), (1, 103, '0', 'False'), (1, 104, '0', 'False'), (1, 105, '0', 'False'),
    (1, 106, '0', 'False'), (2, 201, '0', 'True'), (2, 202, '0', 'False'), (2, 203, '0', 'False'), (6, 601, '0', 'True'), (6, 602, '0', 'False'),
    (37, 3701, '0', 'True'), (37, 3702, '0', 'False'), (39, 3901, '0', 'True'), (39, 3902, '0', 'False'), (40, 4001, '0', 'True'),
    (40, 4002, '0', 'False'), (41, 4101, '0', 'True'), (41, 4102, '0', 'False'), (42, 4201, '0', 'True'), (42, 4202, '0', 'False'),
    (43, 4301, '0', 'True'), (43, 4302, '0', 'False'), (44, 4401, '0', 'True'), (44, 4402, '0', 'False'), (45, 4501, '0', 'True'),
    (45, 4502, '0', 'False'), (38, 3801, '0', 'True'), (38, 3802, '0', 'False'), (46, 4601, '0', 'True'), (46, 4602, '0', 'False'),
    (47, 4701, '0', 'True'), (47, 4702, '0', 'False'), (7, 701, '0', 'True'), (7, 702, '0', 'False'), (7, 703, '0', 'False'),
    (49, 4901, '0', 'True'), (49, 4902, '0', 'False'), (49, 4903, '0', 'False'), (50, 5001, '0', 'True'), (50, 5002, '0', 'False'),
    (50, 5003, '0', 'False'), (51, 5101, '0', 'True'), (51, 5102, '0', 'False'), (51, 5103, '0', 'False'), (52, 5201, '0', 'True'),
    (52, 5202, '0', 'False'), (52, 5203, '0', 'False'), (53, 5301, '0', 'True'), (53, 5302, '0', 'False'), (53, 5303, '0', 'False'),
    (54, 5401, '0', 'True'), (54, 5402, '0', 'False'), (54, 5403, '0', 'False'), (55, 5501, '0', 'True'), (55, 5502, '0', 'False'),
    (55, 5503, '0', 'False'), (56, 5601, '0', 'True'), (56, 5602, '0', 'False'), (56, 5603, '0', 'False'), (57, 5701, '0', 'True'),
    (57, 5702, '0', 'False'), (57, 5703, '0', 'False'), (48, 4801, '0', 'True'), (48, 4802, '0', 'False'), (48, 4803, '0', 'False'),
    (8, 801, '0', 'True'), (8, 802, '0', 'False'), (8, 803, '0', 'False'), (8, 804, '0', 'False'), (8, 805, '0', 'False'), (9, 901, '0', 'True'),
    (9, 902, '0', 'False'), (9, 903, '0', 'False'), (9, 904, '0', 'False'), (58, 5801, '0', 'True'), (58, 5802, '0', 'False'),
    (58, 5803, '0', 'False'), (58, 5804, '0', 'False'), (59, 5901, '0', 'True'), (59, 5902, '0', 'False'), (59, 5903, '0', 'False'),
    (59, 5904, '0', 'False'), (60, 6001, '0', 'True'), (60, 6002, '0', 'False'), (60, 6003, '0', 'False'), (60, 6004, '0', 'False'),
    (61, 6101, '0', 'True'), (61, 6102, '0', 'False'), (61, 6103, '0', 'False'), (61, 6104, '0', 'False'), (62, 6201, '0', 'True'),
    (62, 6202, '0', 'False'), (62, 6203, '0', 'False'), (62, 6204, '0', 'False'), (63, 6301, '0', 'True'), (63, 6302, '0', 'False'),
    (63, 6303, '0', 'False'), (63, 6304, '0', 'False'), (64, 6401, '0', 'True'), (64, 6402, '0', 'False'), (64, 6403, '0', 'False'),
    (64, 6404, '0', 'False'), (65, 6501, '0', 'True'), (65, 6502, '0', 'False'), (65, 6503, '0', 'False'), (65, 6504, '0', 'False'),
    (83, 8301, '0', 'True'), (83, 8302, '0', 'False'), (83, 8303, '0', 'False'), (83, 8304, '0', 'False');
INSERT INTO MeterType VALUES (101, 1, 1, 0, 'Pre Level', 0), (102, 1, 1, 0, 'Post Level', 1), (201, 2, 1, 0, 'Output Level', 0),
    (601, 6, 1, 0, 'Pre Level', 0), (602, 6, 1, 0, 'Post Level', 1), (3701, 37, 1, 0, 'Pre Level', 0), (3702, 37, 1, 0, 'Post Level', 1),
    (3901, 39, 1, 0, 'Pre Level', 0), (3902, 39, 1, 0, 'Post Level', 1), (4001, 40, 1, 0, 'Pre Level', 0), (4002, 40, 1, 0, 'Post Level', 1),
    (4101, 41, 1, 0, 'Pre Level', 0), (4102, 41, 1, 0, 'Post Level', 1), (4201, 42, 1, 0, 'Pre Level', 0), (4202, 42, 1, 0, 'Post Level', 1),
    (4301, 43, 1, 0, 'Pre Level', 0), (4302, 43, 1, 0, 'Post Level', 1), (4401, 44, 1, 0, 'Pre Level', 0), (4402, 44, 1, 0, 'Post Level', 1),
    (4501, 45, 1, 0, 'Pre Level', 0), (4502, 45, 1, 0, 'Post Level', 1), (3801, 38, 1, 0, 'Pre Level', 0), (3802, 38, 1, 0, 'Post Level', 1),
    (4601, 46, 1, 0, 'Pre Level', 0), (4602, 46, 1, 0, 'Post Level', 1), (4701, 47, 1, 0, 'Pre Level', 0), (4702, 47, 1, 0, 'Post Level', 1),
    (701, 7, 1, 0, 'Output Level', 0), (4901, 49, 1, 0, 'Output Level', 0), (5001, 50, 1, 0, 'Output Level', 0), (5101, 51, 1, 0, 'Output Level', 0),
    (5201, 52, 1, 0, 'Output Level', 0), (5301, 53, 1, 0, 'Output Level', 0), (5401, 54, 1, 0, 'Output Level', 0),
    (5501, 55, 1, 0, 'Output Level', 0), (5601, 56, 1, 0, 'Output Level', 0), (5701, 57, 1, 0, 'Output Level', 0),
    (4801, 48, 1, 0, 'Output Level', 0), (801, 8, 1, 0, 'Pre Level', 0), (802, 8, 1, 0, 'Post Level', 1), (901, 9, 1, 0, 'Pre Level', 0),
    (902, 9, 1, 0, 'Post Level', 1), (5801, 58, 1, 0, 'Pre Level', 0), (5802, 58, 1, 0, 'Post Level', 1), (5901, 59, 1, 0, 'Pre Level', 0),
    (5902, 59, 1, 0, 'Post Level', 1), (6001, 60, 1, 0, 'Pre Level', 0), (6002, 60, 1, 0, 'Post Level', 1), (6101, 61, 1, 0, 'Pre Level', 0),
    (6102, 61, 1, 0, 'Post Level', 1), (6201, 62, 1, 0, 'Pre Level', 0), (6202, 62, 1, 0, 'Post Level', 1), (6301, 63, 1, 0, 'Pre Level', 0),
    (6302, 63, 1, 0, 'Post Level', 1), (6401, 64, 1, 0, 'Pre Level', 0), (6402, 64, 1, 0, 'Post Level', 1), (6501, 65, 1, 0, 'Pre Level', 0),
    (6502, 65, 1, 0, 'Post Level', 1), (8301, 83, 1, 0, 'Pre Level', 0), (8302, 83, 1, 0, 'Post Level', 1);

-- filter block types (family 4): PEQ and all-pass bands are GroupingRuleID 3 rows (ParameterTypeIDs 14 and 287 are their band frequencies)
INSERT INTO BlockType VALUES (3, 4, 3, 3, 'Parametric EQ', NULL), (5, 4, 3, 5, 'Cut Filter', NULL), (15, 4, 3, 15, 'Shelf Filter', NULL),
    (16, 4, 3, 16, 'Graphic EQ', NULL), (17, 4, 3, 17, '2-Way Crossover', NULL), (18, 4, 3, 18, '2-Way Stereo Crossover', NULL),
    (19, 4, 3, 19, '3-Way Crossover', NULL), (20, 4, 3, 20, '3-Way Stereo Crossover', NULL), (21, 4, 3, 21, '4-Way Crossover', NULL),
    (22, 4, 3, 22, '4-Way Stereo Crossover', NULL), (23, 4, 3, 23, 'All-Pass Filter', NULL), (24, 4, 3, 24, 'CD Horn EQ', NULL);
INSERT INTO BlockNodeMap VALUES (3, 12, 1, 1, 1, 'In'), (3, 13, 1, 1, 1, 'Out'), (5, 12, 1, 1, 1, 'In'), (5, 13, 1, 1, 1, 'Out'),
    (15, 12, 1, 1, 1, 'In'), (15, 13, 1, 1, 1, 'Out'), (16, 12, 1, 1, 1, 'In'), (16, 13, 1, 1, 1, 'Out'), (17, 12, 1, 1, 1, 'In'),
    (17, 13, 1, 2, 2, 'High'), (17, 13, 1, 2, 2, 'Low'), (18, 12, 1, 2, 2, 'In L'), (18, 12, 1, 2, 2, 'In R'), (18, 13, 1, 4, 4, 'High L'),
    (18, 13, 1, 4, 4, 'High R'), (18, 13, 1, 4, 4, 'Low L'), (18, 13, 1, 4, 4, 'Low R'), (19, 12, 1, 1, 1, 'In'), (19, 13, 1, 3, 3, 'High'),
    (19, 13, 1, 3, 3, 'Mid'), (19, 13, 1, 3, 3, 'Low'), (20, 12, 1, 2, 2, 'In L'), (20, 12, 1, 2, 2, 'In R'), (20, 13, 1, 6, 6, 'High L'),
    (20, 13, 1, 6, 6, 'High R'), (20, 13, 1, 6, 6, 'Mid L'), (20, 13, 1, 6, 6, 'Mid R'), (20, 13, 1, 6, 6, 'Low L'), (20, 13, 1, 6, 6, 'Low R'),
    (21, 12, 1, 1, 1, 'In'), (21, 13, 1, 4, 4, 'High'), (21, 13, 1, 4, 4, 'High-Mid'), (21, 13, 1, 4, 4, 'Low-Mid'), (21, 13, 1, 4, 4, 'Low'),
    (22, 12, 1, 2, 2, 'In L'), (22, 12, 1, 2, 2, 'In R'), (22, 13, 1, 8, 8, 'High L'), (22, 13, 1, 8, 8, 'High R'), (22, 13, 1, 8, 8, 'High-Mid L'),
    (22, 13, 1, 8, 8, 'High-Mid R'), (22, 13, 1, 8, 8, 'Low-Mid L'), (22, 13, 1, 8, 8, 'Low-Mid R'), (22, 13, 1, 8, 8, 'Low L'),
    (22, 13, 1, 8, 8, 'Low R'), (23, 12, 1, 1, 1, 'In'), (23, 13, 1, 1, 1, 'Out'), (24, 12, 1, 1, 1, 'In'), (24, 13, 1, 1, 1, 'Out');
INSERT INTO ParameterType VALUES (301, 3, 0, 3, 1, 0, 'Magnitude', '0', '1', 0, 1, 0, 0, 0, 0),
    (302, 3, 1, 3, 1, 0, 'Phase', '0', '1', 0, 1, 0, 0, 0, 0), (303, 3, 2, 3, 1, 0, 'Composite', '0', '1', 0, 1, 0, 0, 0, 0),
    (304, 3, 3, 3, 1, 0, 'Individual', '0', '1', 0, 1, 0, 0, 0, 0), (305, 3, 4, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0),
    (306, 3, 0, 2, 1, 0, 'Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (307, 3, 1, 2, 1, 0, 'Low-Cut Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (308, 3, 2, 2, 1, 0, 'High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (309, 3, 3, 2, 1, 0, 'High-Cut Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (14, 3, 4, 2, 3, 0, 'Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (310, 3, 5, 2, 3, 0, 'Gain', '-15', '15', 0, 4, 2, 2, 1, 0),
    (311, 3, 6, 2, 3, 0, 'Bandwidth', '0.03', '4', 0, 4, 2, 0, 2, 0), (312, 3, 7, 2, 3, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (501, 5, 0, 3, 1, 0, 'Magnitude', '0', '1', 0, 1, 0, 0, 0, 0), (502, 5, 1, 3, 1, 0, 'Phase', '0', '1', 0, 1, 0, 0, 0, 0),
    (503, 5, 2, 3, 1, 0, 'Composite', '0', '1', 0, 1, 0, 0, 0, 0), (504, 5, 3, 3, 1, 0, 'Individual', '0', '1', 0, 1, 0, 0, 0, 0),
    (505, 5, 0, 2, 1, 0, 'Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (506, 5, 1, 2, 1, 0, 'Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (507, 5, 2, 2, 1, 0, 'Low-Cut Bypass', '0', '1', 1, 1, 0, 0, 0, 0), (508, 5, 3, 2, 1, 0, 'High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (509, 5, 4, 2, 1, 0, 'High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0), (510, 5, 5, 2, 1, 0, 'High-Cut Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (1501, 15, 0, 3, 1, 0, 'Magnitude', '0', '1', 0, 1, 0, 0, 0, 0), (1502, 15, 1, 3, 1, 0, 'Phase', '0', '1', 0, 1, 0, 0, 0, 0),
    (1503, 15, 2, 3, 1, 0, 'Composite', '0', '1', 0, 1, 0, 0, 0, 0), (1504, 15, 3, 3, 1, 0, 'Individual', '0', '1', 0, 1, 0, 0, 0, 0),
    (1505, 15, 0, 2, 1, 0, 'Low Shelf Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1506, 15, 1, 2, 1, 0, 'Low Shelf Gain', '-15', '15', 0, 4, 2, 2, 1, 0), (1507, 15, 2, 2, 1, 0, 'Low Shelf Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (1508, 15, 3, 2, 1, 0, 'High Shelf Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1509, 15, 4, 2, 1, 0, 'High Shelf Gain', '-15', '15', 0, 4, 2, 2, 1, 0),
    (1510, 15, 5, 2, 1, 0, 'High Shelf Bypass', '0', '1', 1, 1, 0, 0, 0, 0), (1601, 16, 0, 2, 1, 0, '25 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1602, 16, 1, 2, 1, 0, '31.5 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1603, 16, 2, 2, 1, 0, '40 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1604, 16, 3, 2, 1, 0, '50 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1605, 16, 4, 2, 1, 0, '63 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1606, 16, 5, 2, 1, 0, '80 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1607, 16, 6, 2, 1, 0, '100 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1608, 16, 7, 2, 1, 0, '125 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1609, 16, 8, 2, 1, 0, '160 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1610, 16, 9, 2, 1, 0, '200 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1611, 16, 10, 2, 1, 0, '250 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1612, 16, 11, 2, 1, 0, '315 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1613, 16, 12, 2, 1, 0, '400 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1614, 16, 13, 2, 1, 0, '500 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1615, 16, 14, 2, 1, 0, '630 Hz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1616, 16, 15, 2, 1, 0, '800 Hz', '-12', '12', 0, 4, 2, 2, 0, 0), (1617, 16, 16, 2, 1, 0, '1 kHz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1618, 16, 17, 2, 1, 0, '1.25 kHz', '-12', '12', 0, 4, 2, 2, 0, 0), (1619, 16, 18, 2, 1, 0, '1.6 kHz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1620, 16, 19, 2, 1, 0, '2 kHz', '-12', '12', 0, 4, 2, 2, 0, 0), (1621, 16, 20, 2, 1, 0, '2.5 kHz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1622, 16, 21, 2, 1, 0, '3.15 kHz', '-12', '12', 0, 4, 2, 2, 0, 0), (1623, 16, 22, 2, 1, 0, '4 kHz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1624, 16, 23, 2, 1, 0, '5 kHz', '-12', '12', 0, 4, 2, 2, 0, 0), (1625, 16, 24, 2, 1, 0, '6.3 kHz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1626, 16, 25, 2, 1, 0, '8 kHz', '-12', '12', 0, 4, 2, 2, 0, 0), (1627, 16, 26, 2, 1, 0, '10 kHz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1628, 16, 27, 2, 1, 0, '12.5 kHz', '-12', '12', 0, 4, 2, 2, 0, 0), (1629, 16, 28, 2, 1, 0, '16 kHz', '-12', '12', 0, 4, 2, 2, 0, 0),
    (1630, 16, 29, 2, 1, 0, '20 kHz', '-12', '12', 0, 4, 2, 2, 0, 0), (1631, 16, 30, 2, 1, 0, 'Perfect Q', '0', '1', 0, 1, 0, 0, 0, 0),
    (1632, 16, 31, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0), (1633, 16, 0, 3, 1, 0, 'Gain Range', '6', '12', 0, 3, 1, 0, 0, 0),
    (1701, 17, 0, 3, 1, 0, 'Simple Mode', '0', '1', 0, 1, 0, 0, 0, 0), (1702, 17, 1, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0),
    (1703, 17, 0, 2, 1, 0, 'Low Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (1704, 17, 1, 2, 1, 0, 'High Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (1705, 17, 2, 2, 1, 0, 'Low Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (1706, 17, 3, 2, 1, 0, 'High Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (1707, 17, 4, 2, 1, 0, 'Low Invert', '0', '1', 0, 1, 0, 0, 0, 0), (1708, 17, 5, 2, 1, 0, 'High Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (1709, 17, 6, 2, 1, 0, 'Low Mute', '0', '1', 1, 1, 0, 0, 0, 0), (1710, 17, 7, 2, 1, 0, 'High Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (1711, 17, 8, 2, 1, 0, 'Low High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1712, 17, 9, 2, 1, 0, 'High Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1713, 17, 10, 2, 1, 0, 'Low High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1714, 17, 11, 2, 1, 0, 'High Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1715, 17, 12, 2, 1, 0, 'Phase Compensation', '0', '1', 0, 1, 0, 0, 0, 0), (1801, 18, 0, 3, 1, 0, 'Simple Mode', '0', '1', 0, 1, 0, 0, 0, 0),
    (1802, 18, 1, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0), (1803, 18, 0, 2, 1, 0, 'Low Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (1804, 18, 1, 2, 1, 0, 'High Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (1805, 18, 2, 2, 1, 0, 'Low Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (1806, 18, 3, 2, 1, 0, 'High Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (1807, 18, 4, 2, 1, 0, 'Low Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (1808, 18, 5, 2, 1, 0, 'High Invert', '0', '1', 0, 1, 0, 0, 0, 0), (1809, 18, 6, 2, 1, 0, 'Low Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (1810, 18, 7, 2, 1, 0, 'High Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (1811, 18, 8, 2, 1, 0, 'Low High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1812, 18, 9, 2, 1, 0, 'High Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1813, 18, 10, 2, 1, 0, 'Low High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1814, 18, 11, 2, 1, 0, 'High Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1815, 18, 12, 2, 1, 0, 'Phase Compensation', '0', '1', 0, 1, 0, 0, 0, 0), (1901, 19, 0, 3, 1, 0, 'Simple Mode', '0', '1', 0, 1, 0, 0, 0, 0),
    (1902, 19, 1, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0), (1903, 19, 0, 2, 1, 0, 'Low Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (1904, 19, 1, 2, 1, 0, 'Mid Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (1905, 19, 2, 2, 1, 0, 'High Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (1906, 19, 3, 2, 1, 0, 'Low Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (1907, 19, 4, 2, 1, 0, 'Mid Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (1908, 19, 5, 2, 1, 0, 'High Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (1909, 19, 6, 2, 1, 0, 'Low Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (1910, 19, 7, 2, 1, 0, 'Mid Invert', '0', '1', 0, 1, 0, 0, 0, 0), (1911, 19, 8, 2, 1, 0, 'High Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (1912, 19, 9, 2, 1, 0, 'Low Mute', '0', '1', 1, 1, 0, 0, 0, 0), (1913, 19, 10, 2, 1, 0, 'Mid Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (1914, 19, 11, 2, 1, 0, 'High Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (1915, 19, 12, 2, 1, 0, 'Low High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1916, 19, 13, 2, 1, 0, 'Mid Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1917, 19, 14, 2, 1, 0, 'Mid High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1918, 19, 15, 2, 1, 0, 'High Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1919, 19, 16, 2, 1, 0, 'Low High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1920, 19, 17, 2, 1, 0, 'Mid Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1921, 19, 18, 2, 1, 0, 'Mid High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1922, 19, 19, 2, 1, 0, 'High Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (1923, 19, 20, 2, 1, 0, 'Phase Compensation', '0', '1', 0, 1, 0, 0, 0, 0), (2001, 20, 0, 3, 1, 0, 'Simple Mode', '0', '1', 0, 1, 0, 0, 0, 0),
    (2002, 20, 1, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0), (2003, 20, 0, 2, 1, 0, 'Low Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (2004, 20, 1, 2, 1, 0, 'Mid Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (2005, 20, 2, 2, 1, 0, 'High Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (2006, 20, 3, 2, 1, 0, 'Low Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (2007, 20, 4, 2, 1, 0, 'Mid Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (2008, 20, 5, 2, 1, 0, 'High Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (2009, 20, 6, 2, 1, 0, 'Low Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (2010, 20, 7, 2, 1, 0, 'Mid Invert', '0', '1', 0, 1, 0, 0, 0, 0), (2011, 20, 8, 2, 1, 0, 'High Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (2012, 20, 9, 2, 1, 0, 'Low Mute', '0', '1', 1, 1, 0, 0, 0, 0), (2013, 20, 10, 2, 1, 0, 'Mid Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2014, 20, 11, 2, 1, 0, 'High Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2015, 20, 12, 2, 1, 0, 'Low High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2016, 20, 13, 2, 1, 0, 'Mid Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2017, 20, 14, 2, 1, 0, 'Mid High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2018, 20, 15, 2, 1, 0, 'High Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2019, 20, 16, 2, 1, 0, 'Low High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2020, 20, 17, 2, 1, 0, 'Mid Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2021, 20, 18, 2, 1, 0, 'Mid High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2022, 20, 19, 2, 1, 0, 'High Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2023, 20, 20, 2, 1, 0, 'Phase Compensation', '0', '1', 0, 1, 0, 0, 0, 0), (2101, 21, 0, 3, 1, 0, 'Simple Mode', '0', '1', 0, 1, 0, 0, 0, 0),
    (2102, 21, 1, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0), (2103, 21, 0, 2, 1, 0, 'Low Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (2104, 21, 1, 2, 1, 0, 'Low-Mid Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (2105, 21, 2, 2, 1, 0, 'High-Mid Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (2106, 21, 3, 2, 1, 0, 'High Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (2107, 21, 4, 2, 1, 0, 'Low Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (2108, 21, 5, 2, 1, 0, 'Low-Mid Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (2109, 21, 6, 2, 1, 0, 'High-Mid Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (2110, 21, 7, 2, 1, 0, 'High Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (2111, 21, 8, 2, 1, 0, 'Low Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (2112, 21, 9, 2, 1, 0, 'Low-Mid Invert', '0', '1', 0, 1, 0, 0, 0, 0), (2113, 21, 10, 2, 1, 0, 'High-Mid Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (2114, 21, 11, 2, 1, 0, 'High Invert', '0', '1', 0, 1, 0, 0, 0, 0), (2115, 21, 12, 2, 1, 0, 'Low Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2116, 21, 13, 2, 1, 0, 'Low-Mid Mute', '0', '1', 1, 1, 0, 0, 0, 0), (2117, 21, 14, 2, 1, 0, 'High-Mid Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2118, 21, 15, 2, 1, 0, 'High Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2119, 21, 16, 2, 1, 0, 'Low High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2120, 21, 17, 2, 1, 0, 'Low-Mid Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2121, 21, 18, 2, 1, 0, 'Low-Mid High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2122, 21, 19, 2, 1, 0, 'High-Mid Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2123, 21, 20, 2, 1, 0, 'High-Mid High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2124, 21, 21, 2, 1, 0, 'High Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2125, 21, 22, 2, 1, 0, 'Low High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2126, 21, 23, 2, 1, 0, 'Low-Mid Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2127, 21, 24, 2, 1, 0, 'Low-Mid High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2128, 21, 25, 2, 1, 0, 'High-Mid Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2129, 21, 26, 2, 1, 0, 'High-Mid High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2130, 21, 27, 2, 1, 0, 'High Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2131, 21, 28, 2, 1, 0, 'Phase Compensation', '0', '1', 0, 1, 0, 0, 0, 0), (2201, 22, 0, 3, 1, 0, 'Simple Mode', '0', '1', 0, 1, 0, 0, 0, 0),
    (2202, 22, 1, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0), (2203, 22, 0, 2, 1, 0, 'Low Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (2204, 22, 1, 2, 1, 0, 'Low-Mid Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (2205, 22, 2, 2, 1, 0, 'High-Mid Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (2206, 22, 3, 2, 1, 0, 'High Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (2207, 22, 4, 2, 1, 0, 'Low Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (2208, 22, 5, 2, 1, 0, 'Low-Mid Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (2209, 22, 6, 2, 1, 0, 'High-Mid Delay', '0', '0.1', 0, 4, 2, 0, 6, 0),
    (2210, 22, 7, 2, 1, 0, 'High Delay', '0', '0.1', 0, 4, 2, 0, 6, 0), (2211, 22, 8, 2, 1, 0, 'Low Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (2212, 22, 9, 2, 1, 0, 'Low-Mid Invert', '0', '1', 0, 1, 0, 0, 0, 0), (2213, 22, 10, 2, 1, 0, 'High-Mid Invert', '0', '1', 0, 1, 0, 0, 0, 0),
    (2214, 22, 11, 2, 1, 0, 'High Invert', '0', '1', 0, 1, 0, 0, 0, 0), (2215, 22, 12, 2, 1, 0, 'Low Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2216, 22, 13, 2, 1, 0, 'Low-Mid Mute', '0', '1', 1, 1, 0, 0, 0, 0), (2217, 22, 14, 2, 1, 0, 'High-Mid Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2218, 22, 15, 2, 1, 0, 'High Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (2219, 22, 16, 2, 1, 0, 'Low High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2220, 22, 17, 2, 1, 0, 'Low-Mid Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2221, 22, 18, 2, 1, 0, 'Low-Mid High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2222, 22, 19, 2, 1, 0, 'High-Mid Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2223, 22, 20, 2, 1, 0, 'High-Mid High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2224, 22, 21, 2, 1, 0, 'High Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (2225, 22, 22, 2, 1, 0, 'Low High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2226, 22, 23, 2, 1, 0, 'Low-Mid Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2227, 22, 24, 2, 1, 0, 'Low-Mid High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2228, 22, 25, 2, 1, 0, 'High-Mid Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2229, 22, 26, 2, 1, 0, 'High-Mid High-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2230, 22, 27, 2, 1, 0, 'High Low-Cut Type', '1', '19', 0, 3, 1, 0, 0, 0),
    (2231, 22, 28, 2, 1, 0, 'Phase Compensation', '0', '1', 0, 1, 0, 0, 0, 0), (2301, 23, 1, 3, 1, 0, 'Composite', '0', '1', 0, 1, 0, 0, 0, 0),
    (2302, 23, 2, 3, 1, 0, 'Individual', '0', '1', 0, 1, 0, 0, 0, 0), (2303, 23, 3, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0),
    (287, 23, 0, 2, 3, 0, 'Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (2304, 23, 1, 2, 3, 0, 'Order', '1', '2', 0, 3, 1, 0, 0, 0),
    (2305, 23, 2, 2, 3, 0, 'Bandwidth', '0.03', '4', 0, 4, 2, 0, 2, 0), (2306, 23, 3, 2, 3, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (2401, 24, 0, 3, 1, 0, 'Magnitude', '0', '1', 0, 1, 0, 0, 0, 0), (2402, 24, 1, 3, 1, 0, 'Phase', '0', '1', 0, 1, 0, 0, 0, 0),
    (2403, 24, 0, 2, 1, 0, 'Frequency', '500', '20000', 0, 4, 2, 1, 0, 0), (2404, 24, 1, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0);
INSERT INTO Scene VALUES (3, 3), (5, 5), (15, 15), (16, 16), (17, 17), (18, 18), (19, 19), (20, 20), (21, 21), (22, 22), (23, 23), (24, 24);
INSERT INTO SceneValue VALUES (3, 301, '1', 'False'), (3, 302, '0', 'False'), (3, 303, '1', 'False'), (3, 304, '1', 'False'), (3, 305, '0', 'False'),
    (3, 306, '20', 'False'), (3, 307, '1', 'False'), (3, 308, '20000', 'False'), (3, 309, '1', 'False'), (3, 14, '1000', 'False'),
    (3, 310, '0', 'False'), (3, 311, '1', 'False'), (3, 312, '0', 'False'), (5, 501, '1', 'False'), (5, 502, '0', 'False'), (5, 503, '1', 'False'),
    (5, 504, '1', 'False'), (5, 505, '20', 'False'), (5, 506, '5', 'False'), (5, 507, '0', 'False'), (5, 508, '20000', 'False'),
    (5, 509, '5', 'False'), (5, 510, '0', 'False'), (15, 1501, '1', 'False'), (15, 1502, '0', 'False'), (15, 1503, '1', 'False'),
    (15, 1504, '1', 'False'), (15, 1505, '100', 'False'), (15, 1506, '0', 'False'), (15, 1507, '0', 'False'), (15, 1508, '10000', 'False'),
    (15, 1509, '0', 'False'), (15, 1510, '0', 'False'), (16, 1601, '0', 'False'), (16, 1602, '0', 'False'), (16, 1603, '0', 'False'),
    (16, 1604, '0', 'False'), (16, 1605, '0', 'False'), (16, 1606, '0', 'False'), (16, 1607, '0', 'False'), (16, 1608, '0', 'False'),
    (16, 1609, '0', 'False'), (16, 1610, '0', 'False'), (16, 1611, '0', 'False'), (16, 1612, '0', 'False'), (16, 1613, '0', 'False'),
    (16, 1614, '0', 'False'), (16, 1615, '0', 'False'), (16, 1616, '0', 'False'), (16, 1617, '0', 'False'), (16, 1618, '0', 'False'),
    (16, 1619, '0', 'False'), (16, 1620, '0', 'False'), (16, 1621, '0', 'False'), (16, 1622, '0', 'False'), (16, 1623, '0', 'False'),
    (16, 1624, '0', 'False'), (16, 1625, '0', 'False'), (16, 1626, '0', 'False'), (16, 1627, '0', 'False'), (16, 1628, '0', 'False'),
    (16, 1629, '0', 'False'), (16, 1630, '0', 'False'), (16, 1631, '1', 'False'), (16, 1632, '0', 'False'), (16, 1633, '12', 'False'),
    (17, 1701, '1', 'False'), (17, 1702, '0', 'False'), (17, 1703, '0', 'True'), (17, 1704, '0', 'True'), (17, 1705, '0', 'False'),
    (17, 1706, '0', 'False'), (17, 1707, '0', 'False'), (17, 1708, '0', 'False'), (17, 1709, '0', 'False'), (17, 1710, '0', 'False'),
    (17, 1711, '1000', 'False'), (17, 1712, '1000', 'False'), (17, 1713, '2', 'False'), (17, 1714, '2', 'False'), (17, 1715, '0', 'False'),
    (18, 1801, '1', 'False'), (18, 1802, '0', 'False'), (18, 1803, '0', 'True'), (18, 1804, '0', 'True'), (18, 1805, '0', 'False'),
    (18, 1806, '0', 'False'), (18, 1807, '0', 'False'), (18, 1808, '0', 'False'), (18, 1809, '0', 'False'), (18, 1810, '0', 'False'),
    (18, 1811, '1000', 'False'), (18, 1812, '1000', 'False'), (18, 1813, '2', 'False'), (18, 1814, '2', 'False'), (18, 1815, '0', 'False'),
    (19, 1901, '1', 'False'), (19, 1902, '0', 'False'), (19, 1903, '0', 'True'), (19, 1904, '0', 'True'), (19, 1905, '0', 'True'),
    (19, 1906, '0', 'False'), (19, 1907, '0', 'False'), (19, 1908, '0', 'False'), (19, 1909, '0', 'False'), (19, 1910, '0', 'False'),
    (19, 1911, '0', 'False'), (19, 1912, '0', 'False'), (19, 1913, '0', 'False'), (19, 1914, '0', 'False'), (19, 1915, '300', 'False'),
    (19, 1916, '300', 'False'), (19, 1917, '3000', 'False'), (19, 1918, '3000', 'False'), (19, 1919, '2', 'False'), (19, 1920, '2', 'False'),
    (19, 1921, '2', 'False'), (19, 1922, '2', 'False'), (19, 1923, '1', 'False'), (20, 2001, '1', 'False'), (20, 2002, '0', 'False'),
    (20, 2003, '0', 'True'), (20, 2004, '0', 'True'), (20, 2005, '0', 'True'), (20, 2006, '0', 'False'), (20, 2007, '0', 'False'),
    (20, 2008, '0', 'False'), (20, 2009, '0', 'False'), (20, 2010, '0', 'False'), (20, 2011, '0', 'False'), (20, 2012, '0', 'False'),
    (20, 2013, '0', 'False'), (20, 2014, '0', 'False'), (20, 2015, '300', 'False'), (20, 2016, '300', 'False'), (20, 2017, '3000', 'False'),
    (20, 2018, '3000', 'False'), (20, 2019, '2', 'False'), (20, 2020, '2', 'False'), (20, 2021, '2', 'False'), (20, 2022, '2', 'False'),
    (20, 2023, '1', 'False'), (21, 2101, '1', 'False'), (21, 2102, '0', 'False'), (21, 2103, '0', 'True'), (21, 2104, '0', 'True'),
    (21, 2105, '0', 'True'), (21, 2106, '0', 'True'), (21, 2107, '0', 'False'), (21, 2108, '0', 'False'), (21, 2109, '0', 'False'),
    (21, 2110, '0', 'False'), (21, 2111, '0', 'False'), (21, 2112, '0', 'False'), (21, 2113, '0', 'False'), (21, 2114, '0', 'False'),
    (21, 2115, '0', 'False'), (21, 2116, '0', 'False'), (21, 2117, '0', 'False'), (21, 2118, '0', 'False'), (21, 2119, '200', 'False'),
    (21, 2120, '200', 'False'), (21, 2121, '1000', 'False'), (21, 2122, '1000', 'False'), (21, 2123, '5000', 'False'), (21, 2124, '5000', 'False'),
    (21, 2125, '2', 'False'), (21, 2126, '2', 'False'), (21, 2127, '2', 'False'), (21, 2128, '2', 'False'), (21, 2129, '2', 'False'),
    (21, 2130, '2', 'False'), (21, 2131, '1', 'False'), (22, 2201, '1', 'False'), (22, 2202, '0', 'False'), (22, 2203, '0', 'True'),
    (22, 2204, '0', 'True'), (22, 2205, '0', 'True'), (22, 2206, '0', 'True'), (22, 2207, '0', 'False'), (22, 2208, '0', 'False'),
    (22, 2209, '0', 'False'), (22, 2210, '0', 'False'), (22, 2211, '0', 'False'), (22, 2212, '0', 'False'), (22, 2213, '0', 'False'),
    (22, 2214, '0', 'False'), (22, 2215, '0', 'False'), (22, 2216, '0', 'False'), (22, 2217, '0', 'False'), (22, 2218, '0', 'False'),
    (22, 2219, '200', 'False'), (22, 2220, '200', 'False'), (22, 2221, '1000', 'False'), (22, 2222, '1000', 'False'), (22, 2223, '5000', 'False'),
    (22, 2224, '5000', 'False'), (22, 2225, '2', 'False'), (22, 2226, '2', 'False'), (22, 2227, '2', 'False'), (22, 2228, '2', 'False'),
    (22, 2229, '2', 'False'), (22, 2230, '2', 'False'), (22, 2231, '1', 'False'), (23, 2301, '1', 'False'), (23, 2302, '1', 'False'),
    (23, 2303, '0', 'False'), (23, 287, '1000', 'False'), (23, 2304, '2', 'False'), (23, 2305, '1', 'False'), (23, 2306, '0', 'False'),
    (24, 2401, '1', 'False'), (24, 2402, '0', 'False'), (24, 2403, '3000', 'False'), (24, 2404, '0', 'False');

-- dynamics block types (family 3)
INSERT INTO BlockType VALUES (4, 3, 3, 4, 'Compressor', NULL), (10, 3, 3, 10, 'AGC', NULL), (11, 3, 3, 11, 'Ducker', NULL),
    (12, 3, 3, 12, 'Expander', NULL), (13, 3, 3, 13, 'Gate', NULL), (14, 3, 3, 14, 'Limiter', NULL);
INSERT INTO BlockNodeMap VALUES (4, 12, 1, 1, 1, 'In'), (4, 13, 1, 1, 1, 'Out'), (10, 12, 1, 1, 1, 'In'), (10, 13, 1, 1, 1, 'Out'),
    (11, 12, 1, 2, 2, 'In'), (11, 12, 1, 2, 2, 'Side Chain'), (11, 13, 1, 1, 1, 'Out'), (12, 12, 1, 1, 1, 'In'), (12, 13, 1, 1, 1, 'Out'),
    (13, 12, 1, 1, 1, 'In'), (13, 13, 1, 1, 1, 'Out'), (14, 12, 1, 1, 1, 'In'), (14, 13, 1, 1, 1, 'Out');
INSERT INTO ParameterType VALUES (401, 4, 0, 2, 1, 0, 'Gain', '-20', '20', 1, 4, 2, 2, 1, 0),
    (402, 4, 1, 2, 1, 0, 'Threshold', '-60', '0', 0, 4, 2, 2, 1, 0), (403, 4, 2, 2, 1, 0, 'Ratio', '1', '20', 0, 4, 2, 0, 1, 0),
    (404, 4, 3, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0), (405, 4, 4, 2, 1, 0, 'Attack', '1', '200', 0, 4, 2, 0, 0, 0),
    (406, 4, 5, 2, 1, 0, 'Release', '10', '5000', 0, 4, 2, 0, 0, 0), (407, 4, 6, 2, 1, 0, 'Knee', '0', '20', 0, 4, 2, 2, 0, 0),
    (408, 4, 7, 2, 1, 0, 'Auto', '0', '1', 0, 1, 0, 0, 0, 0), (1001, 10, 0, 2, 1, 0, 'Target', '-40', '0', 0, 4, 2, 2, 1, 0),
    (1002, 10, 1, 2, 1, 0, 'Ratio', '1', '20', 0, 4, 2, 0, 1, 0), (1003, 10, 2, 2, 1, 0, 'Maximum Gain', '0', '30', 0, 4, 2, 2, 0, 0),
    (1004, 10, 3, 2, 1, 0, 'Increase Rate', '1', '20', 0, 4, 2, 0, 0, 0), (1005, 10, 4, 2, 1, 0, 'Decrease Rate', '1', '20', 0, 4, 2, 0, 0, 0),
    (1006, 10, 5, 2, 1, 0, 'Hold', '0', '31', 0, 4, 2, 0, 0, 0), (1007, 10, 6, 2, 1, 0, 'Output Level', '-20', '20', 1, 4, 2, 2, 1, 0),
    (1008, 10, 7, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0), (1101, 11, 0, 2, 1, 0, 'Threshold', '-60', '0', 0, 4, 2, 2, 1, 0),
    (1102, 11, 1, 2, 1, 0, 'Depth', '-60', '0', 0, 4, 2, 2, 0, 0), (1103, 11, 2, 2, 1, 0, 'Attack', '0.05', '100', 0, 4, 2, 0, 2, 0),
    (1104, 11, 3, 2, 1, 0, 'Release', '10', '5000', 0, 4, 2, 0, 0, 0), (1105, 11, 4, 2, 1, 0, 'Hold', '0', '10', 0, 4, 2, 0, 1, 0),
    (1106, 11, 5, 2, 1, 0, 'Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1107, 11, 6, 2, 1, 0, 'High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (1108, 11, 7, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (1109, 11, 8, 2, 1, 0, 'Force Duck', '0', '1', 1, 1, 0, 0, 0, 0), (1110, 11, 9, 2, 1, 0, 'Mix Side Chain', '0', '1', 0, 1, 0, 0, 0, 0),
    (1201, 12, 0, 2, 1, 0, 'Threshold', '-80', '0', 0, 4, 2, 2, 1, 0), (1202, 12, 1, 2, 1, 0, 'Ratio', '1', '10', 0, 4, 2, 0, 1, 0),
    (1203, 12, 2, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0), (1204, 12, 3, 2, 1, 0, 'Attack', '1', '100', 0, 4, 2, 0, 0, 0),
    (1205, 12, 4, 2, 1, 0, 'Release', '10', '5000', 0, 4, 2, 0, 0, 0), (1206, 12, 5, 2, 1, 0, 'Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1207, 12, 6, 2, 1, 0, 'High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (1301, 13, 0, 2, 1, 0, 'Threshold', '-80', '0', 0, 4, 2, 2, 1, 0),
    (1302, 13, 1, 2, 1, 0, 'Depth', '-80', '0', 0, 4, 2, 2, 0, 0), (1303, 13, 2, 2, 1, 0, 'Attack', '0.05', '100', 0, 4, 2, 0, 2, 0),
    (1304, 13, 3, 2, 1, 0, 'Release', '10', '5000', 0, 4, 2, 0, 0, 0), (1305, 13, 4, 2, 1, 0, 'Hold', '0', '10', 0, 4, 2, 0, 1, 0),
    (1306, 13, 5, 2, 1, 0, 'Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (1307, 13, 6, 2, 1, 0, 'High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (1308, 13, 7, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (1401, 14, 0, 2, 1, 0, 'Threshold', '-60', '0', 0, 4, 2, 2, 1, 0), (1402, 14, 1, 2, 1, 0, 'Attack', '0.05', '100', 0, 4, 2, 0, 2, 0),
    (1403, 14, 2, 2, 1, 0, 'Release', '10', '5000', 0, 4, 2, 0, 0, 0), (1404, 14, 3, 2, 1, 0, 'Auto', '0', '1', 0, 1, 0, 0, 0, 0),
    (1405, 14, 4, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0);
INSERT INTO Scene VALUES (4, 4), (10, 10), (11, 11), (12, 12), (13, 13), (14, 14);
INSERT INTO SceneValue VALUES (4, 401, '0', 'False'), (4, 402, '-20', 'False'), (4, 403, '2', 'False'), (4, 404, '0', 'False'),
    (4, 405, '10', 'False'), (4, 406, '100', 'False'), (4, 407, '0', 'False'), (4, 408, '0', 'False'), (10, 1001, '-20', 'False'),
    (10, 1002, '4', 'False'), (10, 1003, '12', 'False'), (10, 1004, '3', 'False'), (10, 1005, '6', 'False'), (10, 1006, '5', 'False'),
    (10, 1007, '0', 'False'), (10, 1008, '0', 'False'), (11, 1101, '-30', 'False'), (11, 1102, '-20', 'False'), (11, 1103, '5', 'False'),
    (11, 1104, '500', 'False'), (11, 1105, '0.5', 'False'), (11, 1106, '20', 'False'), (11, 1107, '20000', 'False'), (11, 1108, '0', 'False'),
    (11, 1109, '0', 'False'), (11, 1110, '0', 'False'), (12, 1201, '-50', 'False'), (12, 1202, '2', 'False'), (12, 1203, '0', 'False'),
    (12, 1204, '5', 'False'), (12, 1205, '200', 'False'), (12, 1206, '20', 'False'), (12, 1207, '20000', 'False'), (13, 1301, '-50', 'False'),
    (13, 1302, '-40', 'False'), (13, 1303, '1', 'False'), (13, 1304, '200', 'False'), (13, 1305, '0.5', 'False'), (13, 1306, '20', 'False'),
    (13, 1307, '20000', 'False'), (13, 1308, '0', 'False'), (14, 1401, '-6', 'False'), (14, 1402, '1', 'False'), (14, 1403, '100', 'False'),
    (14, 1404, '0', 'False'), (14, 1405, '0', 'False');
INSERT INTO MeterType VALUES (401, 4, 1, 0, 'Output', 0), (402, 4, 1, 0, 'Gain Reduction', 1), (1001, 10, 1, 0, 'Output', 0),
    (1002, 10, 1, 0, 'Gain', 1), (1101, 11, 1, 0, 'Ducking', 0), (1201, 12, 1, 0, 'Gain Reduction', 0), (1301, 13, 1, 0, 'Gate', 0),
    (1401, 14, 1, 0, 'Gain Reduction', 0);

-- miscellaneous block types (family 5): level, delays, meter, generators
INSERT INTO BlockType VALUES (25, 5, 3, 25, 'Level', NULL), (26, 5, 3, 26, 'Delay', NULL), (27, 5, 3, 27, 'Distance Delay', NULL),
    (28, 5, 3, 28, 'Video Delay', NULL), (29, 5, 3, 29, 'Meter', NULL), (30, 5, 3, 30, 'Pink Noise', NULL),
    (31, 5, 3, 31, 'Ramped Pink Noise', NULL), (32, 5, 3, 32, 'Swept Pink Noise', NULL), (33, 5, 3, 33, 'Sine Wave', NULL);
INSERT INTO BlockNodeMap VALUES (25, 12, 2, 1, 16, 'In'), (25, 13, 2, 1, 16, 'Out'), (26, 12, 1, 1, 1, 'In'), (26, 13, 1, 1, 1, 'Out'),
    (27, 12, 1, 1, 1, 'In'), (27, 13, 1, 1, 1, 'Out'), (28, 12, 1, 1, 1, 'In'), (28, 13, 1, 1, 1, 'Out'), (29, 12, 1, 1, 1, 'In'),
    (30, 13, 1, 1, 1, 'Out'), (31, 13, 1, 1, 1, 'Out'), (32, 13, 1, 1, 1, 'Out'), (33, 13, 1, 1, 1, 'Out');
INSERT INTO ParameterType VALUES (2501, 25, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (2502, 25, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (2601, 26, 0, 2, 1, 0, 'Delay', '0', '2', 0, 4, 2, 0, 6, 0),
    (2602, 26, 1, 1, 1, 0, 'Maximum Delay', '0', '2', 0, 4, 2, 0, 6, 0), (2701, 27, 0, 2, 1, 0, 'Delay', '0', '2', 0, 4, 2, 0, 6, 0),
    (2702, 27, 0, 3, 1, 0, 'Distance', '0', '27000', 0, 4, 2, 0, 1, 0), (2703, 27, 1, 3, 1, 0, 'Temperature', '32', '122', 0, 4, 2, 0, 0, 0),
    (2704, 27, 2, 3, 1, 0, 'Metric', '0', '1', 0, 1, 0, 0, 0, 0), (2705, 27, 1, 1, 1, 0, 'Maximum Delay', '0', '2', 0, 4, 2, 0, 6, 0),
    (2801, 28, 0, 2, 1, 0, 'Delay', '0', '2', 0, 4, 2, 0, 6, 0), (2802, 28, 0, 3, 1, 0, 'Frames', '0', '60', 0, 4, 2, 0, 1, 0),
    (2803, 28, 1, 3, 1, 0, 'Frame Rate', '0', '6', 0, 3, 1, 0, 0, 0), (2804, 28, 1, 1, 1, 0, 'Maximum Delay', '0', '2', 0, 4, 2, 0, 6, 0),
    (3001, 30, 0, 2, 1, 0, 'Level', '-100', '0', 1, 4, 2, 2, 1, 0), (3002, 30, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (3101, 31, 0, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (3102, 31, 1, 2, 1, 0, 'Minimum Level', '-100', '0', 0, 4, 2, 2, 0, 0),
    (3103, 31, 2, 2, 1, 0, 'Maximum Level', '-100', '0', 0, 4, 2, 2, 0, 0), (3104, 31, 3, 2, 1, 0, 'Ramp Time', '0.1', '60', 0, 4, 2, 0, 1, 0),
    (3105, 31, 4, 2, 1, 0, 'Up', '0', '1', 0, 2, 1, 0, 0, 0), (3106, 31, 5, 2, 1, 0, 'Down', '0', '1', 0, 2, 1, 0, 0, 0),
    (3107, 31, 6, 2, 1, 0, 'Pause', '0', '1', 0, 2, 1, 0, 0, 0), (3108, 31, 7, 2, 1, 0, 'Go To Minimum', '0', '1', 0, 2, 1, 0, 0, 0),
    (3109, 31, 8, 2, 1, 0, 'Go To Maximum', '0', '1', 0, 2, 1, 0, 0, 0), (3110, 31, 9, 6, 1, 0, 'Current Level', '-100', '0', 0, 4, 2, 2, 1, 1),
    (3111, 31, 10, 6, 1, 0, 'Mode', '1', '5', 0, 3, 1, 0, 0, 1), (3201, 32, 0, 2, 1, 0, 'Level', '-100', '0', 1, 4, 2, 2, 0, 0),
    (3202, 32, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (3203, 32, 2, 2, 1, 0, 'Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (3204, 32, 3, 2, 1, 0, 'Start Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (3205, 32, 4, 2, 1, 0, 'Stop Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (3206, 32, 5, 2, 1, 0, 'Steps', '1', '1000', 0, 4, 1, 0, 0, 0),
    (3207, 32, 6, 2, 1, 0, 'Dwell', '10', '60000', 0, 4, 2, 0, 0, 0), (3208, 32, 7, 2, 1, 0, 'Repeat', '0', '1', 0, 1, 0, 0, 0, 0),
    (3209, 32, 8, 2, 1, 0, 'Sweep Command', '1', '4', 0, 3, 1, 0, 0, 0), (3301, 33, 0, 2, 1, 0, 'Level', '-100', '0', 1, 4, 2, 2, 1, 0),
    (3302, 33, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (3303, 33, 2, 2, 1, 0, 'Frequency', '20', '20000', 0, 4, 2, 1, 0, 0);
INSERT INTO Scene VALUES (25, 25), (26, 26), (27, 27), (28, 28), (29, 29), (30, 30), (31, 31), (32, 32), (33, 33);
INSERT INTO SceneValue VALUES (25, 2501, '0', 'True'), (25, 2502, '0', 'False'), (26, 2601, '0', 'False'), (26, 2602, '0.1', 'False'),
    (27, 2701, '0', 'False'), (27, 2702, '0', 'False'), (27, 2703, '68', 'False'), (27, 2704, '0', 'False'), (27, 2705, '0.1', 'False'),
    (28, 2801, '0', 'False'), (28, 2802, '0', 'False'), (28, 2803, '3', 'False'), (28, 2804, '0.1', 'False'), (30, 3001, '-20', 'True'),
    (30, 3002, '1', 'False'), (31, 3101, '1', 'False'), (31, 3102, '-60', 'False'), (31, 3103, '-20', 'False'), (31, 3104, '5', 'False'),
    (31, 3105, '0', 'False'), (31, 3106, '0', 'False'), (31, 3107, '0', 'False'), (31, 3108, '0', 'False'), (31, 3109, '0', 'False'),
    (31, 3110, '-60', 'False'), (31, 3111, '5', 'False'), (32, 3201, '-20', 'True'), (32, 3202, '1', 'False'), (32, 3203, '1000', 'False'),
    (32, 3204, '20', 'False'), (32, 3205, '20000', 'False'), (32, 3206, '31', 'False'), (32, 3207, '1000', 'False'), (32, 3208, '0', 'False'),
    (32, 3209, '2', 'False'), (33, 3301, '-20', 'True'), (33, 3302, '1', 'False'), (33, 3303, '1000', 'False');
INSERT INTO MeterType VALUES (2901, 29, 1, 0, 'Level', 0), (3001, 30, 1, 0, 'Output', 0), (3101, 31, 1, 0, 'Output', 0),
    (3201, 32, 1, 0, 'Output', 0), (3202, 32, 1, 0, 'Frequency', 1), (3301, 33, 1, 0, 'Output', 0);

-- selector block types (family 6)
INSERT INTO BlockType VALUES (34, 6, 3, 34, 'Selector', NULL), (35, 6, 3, 35, 'Priority Selector', NULL), (36, 6, 3, 36, 'Router', NULL);
INSERT INTO BlockNodeMap VALUES (34, 12, 2, 2, 16, 'In'), (34, 12, 2, 2, 16, 'In'), (34, 13, 1, 1, 1, 'Out'), (35, 12, 2, 2, 16, 'In'),
    (35, 12, 2, 2, 16, 'In'), (35, 13, 1, 1, 1, 'Out'), (36, 12, 2, 1, 16, 'In'), (36, 13, 2, 2, 16, 'Out'), (36, 13, 2, 2, 16, 'Out');
INSERT INTO ParameterType VALUES (3401, 34, 0, 2, 1, 0, 'Input', '0', '15', 1, 3, 1, 0, 0, 0),
    (3501, 35, 0, 2, 1, 0, 'Default Input', '0', '15', 1, 3, 1, 0, 0, 0), (3502, 35, 1, 2, 1, 0, 'Detector Threshold', '-80', '0', 0, 4, 2, 2, 0, 0),
    (3503, 35, 2, 2, 1, 0, 'Detector Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (3504, 35, 3, 2, 1, 0, 'Detector High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (3505, 35, 4, 2, 1, 0, 'Ramp Back Time', '0', '10', 0, 4, 2, 0, 1, 0), (3506, 35, 5, 2, 1, 0, 'Hold Time', '0', '60', 0, 4, 2, 0, 0, 0),
    (3507, 35, 6, 2, 1, 0, 'Priority 1', '0', '16', 0, 3, 1, 0, 0, 0), (3508, 35, 7, 2, 1, 0, 'Priority 2', '0', '16', 0, 3, 1, 0, 0, 0),
    (3509, 35, 8, 2, 1, 0, 'Auto Selected', '0', '2', 0, 3, 1, 0, 0, 1), (3601, 36, 0, 2, 1, 0, 'Output', '0', '15', 1, 3, 1, 0, 0, 0);
INSERT INTO Scene VALUES (34, 34), (35, 35), (36, 36);
INSERT INTO SceneValue VALUES (34, 3401, '0', 'False'), (35, 3501, '0', 'False'), (35, 3502, '-40', 'False'), (35, 3503, '100', 'False'),
    (35, 3504, '10000', 'False'), (35, 3505, '1', 'False'), (35, 3506, '2', 'False'), (35, 3507, '0', 'False'), (35, 3508, '0', 'False'),
    (35, 3509, '0', 'False'), (36, 3601, '0', 'False');

-- mixer block types (family 7): mixer, matrix mixer, gain-sharing automixer and automatrix mixer (BlockMixer, BlockAutomixer).
-- Parameters are all ECM (ParameterIndexTypeID 2), GroupingRuleID 1; Grouping says whose they are (DBManager.CreateMixerNodeParms):
-- 0 the block's (Priority Level, ECM index 3), 7 one per input (Mute), 1/8 one per output (Level/Mute: MixerOutput_VM's 0/1),
-- 10/11/12 one per crosspoint (Level/Enable/Priority: Crosspoint_VM's 0/1/2). CreateBlock puts one of each into the block's one
-- group (the only group with a Grouping 0 row), the model makes the other first nodes' parameters, and every node added gets
-- a group of its own (its mute or output parameters and its crosspoints with the nodes already there).
-- Meters: GroupingRuleID 1 one per input (MeterIndex 0-15), 2 one per output (MeterIndex 16-31).
-- NodeType 11 is DBManager's AUTOMIXER_PIN (input, port-linked, not visible): the two pins of a cascade input of an automixer
-- (DBManager.CreateCascadingAutomixerNodes). Its BlockNodeMap row makes no node at CreateBlock; it lets the pins be read back.
INSERT INTO BlockType VALUES (66, 7, 3, 66, 'Mixer', NULL), (67, 7, 3, 67, 'Matrix Mixer', NULL),
    (68, 7, 3, 68, 'Gain-Sharing Automixer', NULL), (69, 7, 3, 69, 'Gain-Sharing Automatrix Mixer', NULL);
INSERT INTO BlockNodeMap VALUES (66, 12, 2, 2, 16, 'In'), (66, 12, 2, 2, 16, 'In'), (66, 13, 1, 1, 1, 'Out'),
    (67, 12, 2, 2, 16, 'In'), (67, 12, 2, 2, 16, 'In'), (67, 13, 2, 2, 16, 'Out'), (67, 13, 2, 2, 16, 'Out'),
    (68, 12, 2, 2, 16, 'In'), (68, 12, 2, 2, 16, 'In'), (68, 13, 1, 1, 1, 'Out'), (68, 11, 1, 2, 2, 'Cascade'),
    (69, 12, 2, 2, 16, 'In'), (69, 12, 2, 2, 16, 'In'), (69, 13, 2, 2, 16, 'Out'), (69, 13, 2, 2, 16, 'Out'), (69, 11, 1, 2, 2, 'Cascade');
INSERT INTO ParameterType VALUES (6601, 66, 0, 2, 1, 10, 'Crosspoint Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6602, 66, 1, 2, 1, 11, 'Crosspoint Enable', '0', '1', 1, 1, 0, 0, 0, 0),
    (6603, 66, 2, 2, 1, 12, 'Crosspoint Priority', '0', '1', 0, 1, 0, 0, 0, 0), (6604, 66, 0, 2, 1, 1, 'Output Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (6605, 66, 1, 2, 1, 8, 'Output Mute', '0', '1', 1, 1, 0, 0, 0, 0), (6606, 66, 0, 2, 1, 7, 'Input Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6607, 66, 3, 2, 1, 0, 'Priority Level', '-100', '0', 1, 4, 2, 2, 1, 0), (6701, 67, 0, 2, 1, 10, 'Crosspoint Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (6702, 67, 1, 2, 1, 11, 'Crosspoint Enable', '0', '1', 1, 1, 0, 0, 0, 0), (6703, 67, 2, 2, 1, 12, 'Crosspoint Priority', '0', '1', 0, 1, 0, 0, 0, 0),
    (6704, 67, 0, 2, 1, 1, 'Output Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6705, 67, 1, 2, 1, 8, 'Output Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6706, 67, 0, 2, 1, 7, 'Input Mute', '0', '1', 1, 1, 0, 0, 0, 0), (6707, 67, 3, 2, 1, 0, 'Priority Level', '-100', '0', 1, 4, 2, 2, 1, 0),
    (6801, 68, 0, 2, 1, 10, 'Crosspoint Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6802, 68, 1, 2, 1, 11, 'Crosspoint Enable', '0', '1', 1, 1, 0, 0, 0, 0),
    (6803, 68, 2, 2, 1, 12, 'Crosspoint Priority', '0', '1', 0, 1, 0, 0, 0, 0), (6804, 68, 0, 2, 1, 1, 'Output Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (6805, 68, 1, 2, 1, 8, 'Output Mute', '0', '1', 1, 1, 0, 0, 0, 0), (6806, 68, 0, 2, 1, 7, 'Input Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6807, 68, 3, 2, 1, 0, 'Priority Level', '-100', '0', 1, 4, 2, 2, 1, 0), (6901, 69, 0, 2, 1, 10, 'Crosspoint Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (6902, 69, 1, 2, 1, 11, 'Crosspoint Enable', '0', '1', 1, 1, 0, 0, 0, 0), (6903, 69, 2, 2, 1, 12, 'Crosspoint Priority', '0', '1', 0, 1, 0, 0, 0, 0),
    (6904, 69, 0, 2, 1, 1, 'Output Level', '-100', '12', 1, 4, 2, 2, 1, 0), (6905, 69, 1, 2, 1, 8, 'Output Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (6906, 69, 0, 2, 1, 7, 'Input Mute', '0', '1', 1, 1, 0, 0, 0, 0), (6907, 69, 3, 2, 1, 0, 'Priority Level', '-100', '0', 1, 4, 2, 2, 1, 0);
INSERT INTO Scene VALUES (66, 66), (67, 67), (68, 68), (69, 69);
INSERT INTO SceneValue VALUES (66, 6601, '0', 'True'), (66, 6602, '1', 'False'), (66, 6603, '0', 'False'), (66, 6604, '0', 'True'), (66, 6605, '0', 'False'),
    (66, 6606, '0', 'False'), (66, 6607, '-20', 'False'), (67, 6701, '0', 'True'), (67, 6702, '0', 'False'), (67, 6703, '0', 'False'),
    (67, 6704, '0', 'True'), (67, 6705, '0', 'False'), (67, 6706, '0', 'False'), (67, 6707, '-20', 'False'), (68, 6801, '0', 'True'),
    (68, 6802, '1', 'False'), (68, 6803, '0', 'False'), (68, 6804, '0', 'True'), (68, 6805, '0', 'False'), (68, 6806, '0', 'False'),
    (68, 6807, '-20', 'False'), (69, 6901, '0', 'True'), (69, 6902, '0', 'False'), (69, 6903, '0', 'False'), (69, 6904, '0', 'True'),
    (69, 6905, '0', 'False'), (69, 6906, '0', 'False'), (69, 6907, '-20', 'False');
INSERT INTO MeterType VALUES (6601, 66, 1, 0, 'Input 1', 0), (6602, 66, 1, 0, 'Input 2', 1), (6603, 66, 1, 0, 'Input 3', 2), (6604, 66, 1, 0, 'Input 4', 3), (6605, 66, 1, 0, 'Input 5', 4),
    (6606, 66, 1, 0, 'Input 6', 5), (6607, 66, 1, 0, 'Input 7', 6), (6608, 66, 1, 0, 'Input 8', 7), (6609, 66, 1, 0, 'Input 9', 8), (6610, 66, 1, 0, 'Input 10', 9),
    (6611, 66, 1, 0, 'Input 11', 10), (6612, 66, 1, 0, 'Input 12', 11), (6613, 66, 1, 0, 'Input 13', 12), (6614, 66, 1, 0, 'Input 14', 13), (6615, 66, 1, 0, 'Input 15', 14),
    (6616, 66, 1, 0, 'Input 16', 15), (6617, 66, 2, 0, 'Output', 16), (6701, 67, 1, 0, 'Input 1', 0), (6702, 67, 1, 0, 'Input 2', 1), (6703, 67, 1, 0, 'Input 3', 2),
    (6704, 67, 1, 0, 'Input 4', 3), (6705, 67, 1, 0, 'Input 5', 4), (6706, 67, 1, 0, 'Input 6', 5), (6707, 67, 1, 0, 'Input 7', 6), (6708, 67, 1, 0, 'Input 8', 7),
    (6709, 67, 1, 0, 'Input 9', 8), (6710, 67, 1, 0, 'Input 10', 9), (6711, 67, 1, 0, 'Input 11', 10), (6712, 67, 1, 0, 'Input 12', 11), (6713, 67, 1, 0, 'Input 13', 12),
    (6714, 67, 1, 0, 'Input 14', 13), (6715, 67, 1, 0, 'Input 15', 14), (6716, 67, 1, 0, 'Input 16', 15), (6717, 67, 2, 0, 'Output 1', 16), (6718, 67, 2, 0, 'Output 2', 17),
    (6719, 67, 2, 0, 'Output 3', 18), (6720, 67, 2, 0, 'Output 4', 19), (6721, 67, 2, 0, 'Output 5', 20), (6722, 67, 2, 0, 'Output 6', 21), (6723, 67, 2, 0, 'Output 7', 22),
    (6724, 67, 2, 0, 'Output 8', 23), (6725, 67, 2, 0, 'Output 9', 24), (6726, 67, 2, 0, 'Output 10', 25), (6727, 67, 2, 0, 'Output 11', 26), (6728, 67, 2, 0, 'Output 12', 27),
    (6729, 67, 2, 0, 'Output 13', 28), (6730, 67, 2, 0, 'Output 14', 29), (6731, 67, 2, 0, 'Output 15', 30), (6732, 67, 2, 0, 'Output 16', 31), (6801, 68, 1, 0, 'Input 1', 0),
    (6802, 68, 1, 0, 'Input 2', 1), (6803, 68, 1, 0, 'Input 3', 2), (6804, 68, 1, 0, 'Input 4', 3), (6805, 68, 1, 0, 'Input 5', 4), (6806, 68, 1, 0, 'Input 6', 5),
    (6807, 68, 1, 0, 'Input 7', 6), (6808, 68, 1, 0, 'Input 8', 7), (6809, 68, 1, 0, 'Input 9', 8), (6810, 68, 1, 0, 'Input 10', 9), (6811, 68, 1, 0, 'Input 11', 10),
    (6812, 68, 1, 0, 'Input 12', 11), (6813, 68, 1, 0, 'Input 13', 12), (6814, 68, 1, 0, 'Input 14', 13), (6815, 68, 1, 0, 'Input 15', 14), (6816, 68, 1, 0, 'Input 16', 15),
    (6817, 68, 2, 0, 'Output', 16), (6901, 69, 1, 0, 'Input 1', 0), (6902, 69, 1, 0, 'Input 2', 1), (6903, 69, 1, 0, 'Input 3', 2), (6904, 69, 1, 0, 'Input 4', 3),
    (6905, 69, 1, 0, 'Input 5', 4), (6906, 69, 1, 0, 'Input 6', 5), (6907, 69, 1, 0, 'Input 7', 6), (6908, 69, 1, 0, 'Input 8', 7), (6909, 69, 1, 0, 'Input 9', 8),
    (6910, 69, 1, 0, 'Input 10', 9), (6911, 69, 1, 0, 'Input 11', 10), (6912, 69, 1, 0, 'Input 12', 11), (6913, 69, 1, 0, 'Input 13', 12), (6914, 69, 1, 0, 'Input 14', 13),
    (6915, 69, 1, 0, 'Input 15', 14), (6916, 69, 1, 0, 'Input 16', 15), (6917, 69, 2, 0, 'Output 1', 16), (6918, 69, 2, 0, 'Output 2', 17), (6919, 69, 2, 0, 'Output 3', 18),
    (6920, 69, 2, 0, 'Output 4', 19), (6921, 69, 2, 0, 'Output 5', 20), (6922, 69, 2, 0, 'Output 6', 21), (6923, 69, 2, 0, 'Output 7', 22), (6924, 69, 2, 0, 'Output 8', 23),
    (6925, 69, 2, 0, 'Output 9', 24), (6926, 69, 2, 0, 'Output 10', 25), (6927, 69, 2, 0, 'Output 11', 26), (6928, 69, 2, 0, 'Output 12', 27), (6929, 69, 2, 0, 'Output 13', 28),
    (6930, 69, 2, 0, 'Output 14', 29), (6931, 69, 2, 0, 'Output 15', 30), (6932, 69, 2, 0, 'Output 16', 31);

-- paging, program bus and room-combining block types (family 8, children by their VMs' categories; ParentBlockTypeID links
-- the child types, which CreateChildBlocks makes in BlockTypeID order: the ChildBlocks indexes the property VMs read).
-- 70 paging station (PS 0 Scenario = selected scenario's place, PS 1 Talk = the PagingStation ActivatedParameter) with
-- 76 level, 77 compressor, 78 EQ (bands: GroupingRuleID 3); 71/72/81/90 paging zones: ECM 'Page Source'/'Page Active' (the
-- PagingZone PageIndex/Active parameters, set by the HAL) at each VM's index; 73 program bus: 8 channels, a meter each;
-- 74 zone processor: 79 priority selector, 80 level, 81 zone (one ECM index space, as ZoneProcessorProperty_VM maps it);
-- 75 room combine processor: 633 the selected combination (DBManager makes its RoomCombination rows), 84 rooms, 85 room
-- processors (DBManager's 639 = its rooms, 630-632 room control rows), 91 walls (CreateWallBlock; CreateChildBlocks
-- skips 91); room processor children 86 automixer and 87 mixer (mixer rows as 68/66), 88 selector, 89 level, 90 zone.
-- ParameterIndexTypeID 7: room-combine attributes the model keeps out of the VMs' groups. Node groups of one NodeTypeID
-- that must stay apart are GroupingRuleID 11 rows (one group each, same counts so that ReadNodeGroups reads each once).
INSERT INTO BlockType VALUES (70, 8, 3, 70, 'Paging Station', NULL), (71, 8, 3, 71, 'Paging Zone', NULL), (72, 8, 3, 72, 'Emergency Paging Zone', NULL),
    (73, 8, 3, 73, 'Distributed Program Bus', NULL), (74, 8, 3, 74, 'Zone Processor', NULL), (75, 8, 3, 75, 'Room Combine Processor', NULL),
    (76, 5, 3, 76, 'Level', 70), (77, 3, 3, 77, 'Compressor', 70), (78, 4, 3, 78, 'Parametric EQ', 70),
    (79, 6, 3, 79, 'Priority Selector', 74), (80, 5, 3, 80, 'Level', 74), (81, 8, 3, 81, 'Paging Zone', 74),
    (84, 8, 3, 84, 'Room', 75), (85, 8, 3, 85, 'Room Processor', 75), (91, 8, 3, 91, 'Wall', 75),
    (86, 7, 3, 86, 'Automixer', 85), (87, 7, 3, 87, 'Mixer', 85), (88, 6, 3, 88, 'Selector', 85),
    (89, 5, 3, 89, 'Level', 85), (90, 8, 3, 90, 'Paging Zone', 85);
INSERT INTO BlockNodeMap VALUES (70, 12, 1, 1, 1, 'In'), (71, 12, 1, 1, 1, 'In'), (71, 13, 1, 1, 1, 'Out'), (72, 12, 1, 1, 1, 'In'), (72, 13, 1, 1, 1, 'Out'),
    (73, 12, 2, 8, 8, 'In'), (73, 12, 2, 8, 8, 'In'), (73, 12, 2, 8, 8, 'In'), (73, 12, 2, 8, 8, 'In'), (73, 12, 2, 8, 8, 'In'),
    (73, 12, 2, 8, 8, 'In'), (73, 12, 2, 8, 8, 'In'), (73, 12, 2, 8, 8, 'In'), (73, 13, 2, 8, 8, 'Out'), (73, 13, 2, 8, 8, 'Out'),
    (73, 13, 2, 8, 8, 'Out'), (73, 13, 2, 8, 8, 'Out'), (73, 13, 2, 8, 8, 'Out'), (73, 13, 2, 8, 8, 'Out'), (73, 13, 2, 8, 8, 'Out'),
    (73, 13, 2, 8, 8, 'Out'), (74, 12, 11, 1, 8, 'Program'), (74, 12, 11, 1, 8, 'In'), (74, 13, 1, 1, 1, 'Out'), (79, 12, 11, 1, 8, 'Program'),
    (79, 12, 11, 1, 8, 'In'), (84, 12, 11, 1, 16, 'Automixer In'), (84, 12, 11, 1, 16, 'Mixer In'), (84, 13, 1, 1, 1, 'Out'), (86, 12, 2, 1, 16, 'In'),
    (86, 11, 1, 2, 2, 'Cascade'), (87, 12, 2, 1, 16, 'In'), (88, 12, 2, 8, 8, 'Program'), (88, 12, 2, 8, 8, 'Program'), (88, 12, 2, 8, 8, 'Program'),
    (88, 12, 2, 8, 8, 'Program'), (88, 12, 2, 8, 8, 'Program'), (88, 12, 2, 8, 8, 'Program'), (88, 12, 2, 8, 8, 'Program'), (88, 12, 2, 8, 8, 'Program');
INSERT INTO ParameterType VALUES (7001, 70, 0, 4, 1, 0, 'Scenario', '0', '31', 1, 3, 1, 0, 0, 0), (7002, 70, 1, 4, 1, 0, 'Talk', '0', '1', 1, 1, 0, 0, 0, 0),
    (7101, 71, 0, 2, 1, 0, 'Page Source', '0', '32', 0, 3, 1, 0, 0, 1), (7102, 71, 1, 2, 1, 0, 'Page Active', '0', '1', 0, 1, 0, 0, 0, 1),
    (7103, 71, 2, 2, 1, 0, 'Page Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (7104, 71, 3, 2, 1, 0, 'Ducker Depth', '-60', '0', 0, 4, 2, 2, 1, 0),
    (7105, 71, 4, 2, 1, 0, 'Ducker Ramp Back Time', '0', '10', 0, 4, 2, 0, 1, 0), (7201, 72, 0, 2, 1, 0, 'Page Source', '0', '32', 0, 3, 1, 0, 0, 1),
    (7202, 72, 1, 2, 1, 0, 'Page Active', '0', '1', 0, 1, 0, 0, 0, 1), (7203, 72, 2, 2, 1, 0, 'Page Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (633, 75, 0, 7, 1, 0, 'Room Combination', '0', '63', 1, 3, 1, 0, 0, 0), (7601, 76, 0, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (7602, 76, 1, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (7701, 77, 2, 2, 1, 0, 'Threshold', '-60', '0', 0, 4, 2, 2, 1, 0),
    (7702, 77, 3, 2, 1, 0, 'Ratio', '1', '20', 0, 4, 2, 0, 1, 0), (7703, 77, 4, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0),
    (7704, 77, 14, 2, 1, 0, 'Gain', '-20', '20', 1, 4, 2, 2, 1, 0), (7801, 78, 0, 3, 1, 0, 'Magnitude', '0', '1', 0, 1, 0, 0, 0, 0),
    (7802, 78, 1, 3, 1, 0, 'Phase', '0', '1', 0, 1, 0, 0, 0, 0), (7803, 78, 2, 3, 1, 0, 'Composite', '0', '1', 0, 1, 0, 0, 0, 0),
    (7804, 78, 3, 3, 1, 0, 'Individual', '0', '1', 0, 1, 0, 0, 0, 0), (7805, 78, 4, 3, 1, 0, 'Table', '0', '1', 0, 1, 0, 0, 0, 0),
    (7806, 78, 5, 2, 1, 0, 'Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (7807, 78, 6, 2, 1, 0, 'High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (7808, 78, 13, 2, 1, 0, 'Bypass', '0', '1', 1, 1, 0, 0, 0, 0), (7809, 78, 0, 2, 3, 0, 'Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (7810, 78, 1, 2, 3, 0, 'Gain', '-15', '15', 0, 4, 2, 2, 1, 0), (7811, 78, 2, 2, 3, 0, 'Bandwidth', '0.03', '4', 0, 4, 2, 0, 2, 0),
    (7901, 79, 0, 2, 1, 0, 'Default Input', '0', '15', 1, 3, 1, 0, 0, 0), (7902, 79, 1, 2, 1, 0, 'Priority 1', '0', '16', 0, 3, 1, 0, 0, 0),
    (7903, 79, 2, 2, 1, 0, 'Priority 2', '0', '16', 0, 3, 1, 0, 0, 0), (7904, 79, 3, 2, 1, 0, 'Priority 3', '0', '16', 0, 3, 1, 0, 0, 0),
    (7905, 79, 4, 2, 1, 0, 'Detector Threshold', '-80', '0', 0, 4, 2, 2, 0, 0), (7906, 79, 5, 2, 1, 0, 'Detector Low-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0),
    (7907, 79, 6, 2, 1, 0, 'Detector High-Cut Frequency', '20', '20000', 0, 4, 2, 1, 0, 0), (7908, 79, 7, 2, 1, 0, 'Hold Time', '0', '60', 0, 4, 2, 0, 0, 0),
    (7909, 79, 8, 2, 1, 0, 'Ramp Back Time', '0', '10', 0, 4, 2, 0, 1, 0), (7910, 79, 16, 2, 1, 0, 'Auto Selected', '0', '3', 0, 3, 1, 0, 0, 1),
    (8001, 80, 9, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0), (8002, 80, 10, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (8101, 81, 11, 2, 1, 0, 'Ducker Depth', '-60', '0', 0, 4, 2, 2, 1, 0), (8102, 81, 12, 2, 1, 0, 'Ducker Ramp Back Time', '0', '10', 0, 4, 2, 0, 1, 0),
    (8103, 81, 13, 2, 1, 0, 'Page Gain', '-100', '12', 1, 4, 2, 2, 1, 0), (8104, 81, 14, 2, 1, 0, 'Page Source', '0', '32', 0, 3, 1, 0, 0, 1),
    (8105, 81, 15, 2, 1, 0, 'Page Active', '0', '1', 0, 1, 0, 0, 0, 1), (8401, 84, 0, 7, 1, 0, 'Room ID', '0', '63', 0, 3, 1, 0, 0, 0),
    (8402, 84, 1, 7, 1, 0, 'In Layout', '0', '1', 0, 1, 0, 0, 0, 0), (639, 85, 0, 7, 1, 0, 'Room ID', '0', '63', 0, 3, 1, 0, 0, 1),
    (8501, 85, 0, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (630, 85, 0, 6, 1, 0, 'Room Source', '0', '5', 0, 3, 1, 0, 0, 1),
    (631, 85, 1, 6, 1, 0, 'Room Enable', '0', '1', 0, 1, 0, 0, 0, 1), (632, 85, 2, 6, 1, 0, 'Room Mix Enable', '0', '1', 0, 1, 0, 0, 0, 1),
    (8601, 86, 0, 2, 1, 10, 'Crosspoint Level', '-100', '12', 1, 4, 2, 2, 1, 0), (8602, 86, 1, 2, 1, 11, 'Crosspoint Enable', '0', '1', 1, 1, 0, 0, 0, 0),
    (8603, 86, 2, 2, 1, 12, 'Crosspoint Priority', '0', '1', 0, 1, 0, 0, 0, 0), (8604, 86, 0, 2, 1, 1, 'Output Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (8605, 86, 1, 2, 1, 8, 'Output Mute', '0', '1', 1, 1, 0, 0, 0, 0), (8606, 86, 0, 2, 1, 7, 'Input Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (8607, 86, 3, 2, 1, 0, 'Priority Level', '-100', '0', 1, 4, 2, 2, 1, 0), (8701, 87, 0, 2, 1, 10, 'Crosspoint Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (8702, 87, 1, 2, 1, 11, 'Crosspoint Enable', '0', '1', 1, 1, 0, 0, 0, 0), (8703, 87, 2, 2, 1, 12, 'Crosspoint Priority', '0', '1', 0, 1, 0, 0, 0, 0),
    (8704, 87, 0, 2, 1, 1, 'Output Level', '-100', '12', 1, 4, 2, 2, 1, 0), (8705, 87, 1, 2, 1, 8, 'Output Mute', '0', '1', 1, 1, 0, 0, 0, 0),
    (8706, 87, 0, 2, 1, 7, 'Input Mute', '0', '1', 1, 1, 0, 0, 0, 0), (8707, 87, 3, 2, 1, 0, 'Priority Level', '-100', '0', 1, 4, 2, 2, 1, 0),
    (8801, 88, 7, 2, 1, 0, 'Input', '0', '7', 1, 3, 1, 0, 0, 0), (8901, 89, 8, 2, 1, 0, 'Level', '-100', '12', 1, 4, 2, 2, 1, 0),
    (8902, 89, 17, 2, 1, 0, 'Mute', '0', '1', 1, 1, 0, 0, 0, 0), (9001, 90, 9, 2, 1, 0, 'Page Source', '0', '32', 0, 3, 1, 0, 0, 1),
    (9002, 90, 10, 2, 1, 0, 'Page Active', '0', '1', 0, 1, 0, 0, 0, 1), (9003, 90, 11, 2, 1, 0, 'Page Gain', '-100', '12', 1, 4, 2, 2, 1, 0),
    (9004, 90, 12, 2, 1, 0, 'Ducker Depth', '-60', '0', 0, 4, 2, 2, 1, 0), (9005, 90, 13, 2, 1, 0, 'Ducker Ramp Back Time', '0', '10', 0, 4, 2, 0, 1, 0),
    (9101, 91, 0, 2, 1, 0, 'Open', '0', '1', 1, 1, 0, 0, 0, 0), (9102, 91, 0, 7, 1, 0, 'Combined Rooms', '0', '63', 0, 3, 1, 0, 0, 0);
INSERT INTO Scene VALUES (70, 70), (71, 71), (72, 72), (73, 73), (74, 74), (75, 75), (76, 76), (77, 77), (78, 78), (79, 79), (80, 80), (81, 81),
    (84, 84), (85, 85), (86, 86), (87, 87), (88, 88), (89, 89), (90, 90), (91, 91);
INSERT INTO SceneValue VALUES (70, 7001, '0', 'False'), (70, 7002, '0', 'False'), (71, 7101, '0', 'False'), (71, 7102, '0', 'False'), (71, 7103, '0', 'True'),
    (71, 7104, '-20', 'False'), (71, 7105, '1', 'False'), (72, 7201, '0', 'False'), (72, 7202, '0', 'False'), (72, 7203, '0', 'True'),
    (75, 633, '0', 'False'), (76, 7601, '0', 'True'), (76, 7602, '0', 'False'), (77, 7701, '-20', 'False'), (77, 7702, '2', 'False'),
    (77, 7703, '0', 'False'), (77, 7704, '0', 'False'), (78, 7801, '1', 'False'), (78, 7802, '0', 'False'), (78, 7803, '1', 'False'),
    (78, 7804, '0', 'False'), (78, 7805, '0', 'False'), (78, 7806, '20', 'False'), (78, 7807, '20000', 'False'), (78, 7808, '0', 'False'),
    (78, 7809, '1000', 'False'), (78, 7810, '0', 'False'), (78, 7811, '1', 'False'), (79, 7901, '0', 'False'), (79, 7902, '0', 'False'),
    (79, 7903, '0', 'False'), (79, 7904, '0', 'False'), (79, 7905, '-40', 'False'), (79, 7906, '100', 'False'), (79, 7907, '10000', 'False'),
    (79, 7908, '2', 'False'), (79, 7909, '1', 'False'), (79, 7910, '0', 'False'), (80, 8001, '0', 'True'), (80, 8002, '0', 'False'),
    (81, 8101, '-20', 'False'), (81, 8102, '1', 'False'), (81, 8103, '0', 'True'), (81, 8104, '0', 'False'), (81, 8105, '0', 'False'),
    (84, 8401, '1', 'False'), (84, 8402, '0', 'False'), (85, 639, '1', 'False'), (85, 8501, '0', 'False'), (85, 630, '0', 'False'),
    (85, 631, '0', 'False'), (85, 632, '0', 'False'), (86, 8601, '0', 'True'), (86, 8602, '1', 'False'), (86, 8603, '0', 'False'),
    (86, 8604, '0', 'True'), (86, 8605, '0', 'False'), (86, 8606, '0', 'False'), (86, 8607, '-20', 'False'), (87, 8701, '0', 'True'),
    (87, 8702, '0', 'False'), (87, 8703, '0', 'False'), (87, 8704, '0', 'True'), (87, 8705, '0', 'False'), (87, 8706, '0', 'False'),
    (87, 8707, '-20', 'False'), (88, 8801, '0', 'False'), (89, 8901, '0', 'True'), (89, 8902, '0', 'False'), (90, 9001, '0', 'False'),
    (90, 9002, '0', 'False'), (90, 9003, '0', 'True'), (90, 9004, '-20', 'False'), (90, 9005, '1', 'False'), (91, 9101, '0', 'False'),
    (91, 9102, '0', 'False');
INSERT INTO MeterType VALUES (7101, 71, 1, 0, 'Page Level', 0), (7201, 72, 1, 0, 'Page Level', 0), (7301, 73, 1, 0, 'Channel 1', 0), (7302, 73, 1, 0, 'Channel 2', 1), (7303, 73, 1, 0, 'Channel 3', 2),
    (7304, 73, 1, 0, 'Channel 4', 3), (7305, 73, 1, 0, 'Channel 5', 4), (7306, 73, 1, 0, 'Channel 6', 5), (7307, 73, 1, 0, 'Channel 7', 6), (7308, 73, 1, 0, 'Channel 8', 7),
    (7601, 76, 1, 0, 'Output', 0), (7701, 77, 1, 0, 'Output', 0), (7702, 77, 1, 0, 'Gain Reduction', 1), (8101, 81, 1, 0, 'Page Level', 0), (8601, 86, 1, 0, 'Input 1', 0),
    (8602, 86, 1, 0, 'Input 2', 1), (8603, 86, 1, 0, 'Input 3', 2), (8604, 86, 1, 0, 'Input 4', 3), (8605, 86, 1, 0, 'Input 5', 4), (8606, 86, 1, 0, 'Input 6', 5),
    (8607, 86, 1, 0, 'Input 7', 6), (8608, 86, 1, 0, 'Input 8', 7), (8609, 86, 1, 0, 'Input 9', 8), (8610, 86, 1, 0, 'Input 10', 9), (8611, 86, 1, 0, 'Input 11', 10),
    (8612, 86, 1, 0, 'Input 12', 11), (8613, 86, 1, 0, 'Input 13', 12), (8614, 86, 1, 0, 'Input 14', 13), (8615, 86, 1, 0, 'Input 15', 14), (8616, 86, 1, 0, 'Input 16', 15),
    (8617, 86, 2, 0, 'Output', 16), (8701, 87, 1, 0, 'Input 1', 0), (8702, 87, 1, 0, 'Input 2', 1), (8703, 87, 1, 0, 'Input 3', 2), (8704, 87, 1, 0, 'Input 4', 3),
    (8705, 87, 1, 0, 'Input 5', 4), (8706, 87, 1, 0, 'Input 6', 5), (8707, 87, 1, 0, 'Input 7', 6), (8708, 87, 1, 0, 'Input 8', 7), (8709, 87, 1, 0, 'Input 9', 8),
    (8710, 87, 1, 0, 'Input 10', 9), (8711, 87, 1, 0, 'Input 11', 10), (8712, 87, 1, 0, 'Input 12', 11), (8713, 87, 1, 0, 'Input 13', 12), (8714, 87, 1, 0, 'Input 14', 13),
    (8715, 87, 1, 0, 'Input 15', 14), (8716, 87, 1, 0, 'Input 16', 15), (8717, 87, 2, 0, 'Output', 16), (9001, 90, 1, 0, 'Page Level', 0);
