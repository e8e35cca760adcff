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
INSERT INTO AudioPortType VALUES (1, 1, 1, 'Analog Input'), (2, 2, 2, 'Analog Output'), (3, 1, 9, 'Mic Input'), (4, 1, 6, 'Line Input'), (5, 2, 7, 'Line Output');
INSERT INTO DeviceAudioPortMap VALUES (1, 1, 4, 1), (1, 2, 4, 1), (2, 1, 8, 1), (2, 2, 8, 1), (3, 1, 8, 1), (3, 2, 8, 1),
    (9, 3, 1, 2), (10, 3, 1, 1), (10, 4, 1, 1), (11, 4, 1, 2), (12, 4, 1, 2), (13, 4, 1, 2), (28, 4, 1, 2), (14, 4, 1, 2), (15, 4, 1, 2),
    (16, 4, 1, 2), (17, 4, 1, 2), (18, 4, 1, 2), (19, 4, 1, 2), (20, 4, 1, 2), (21, 4, 1, 2), (23, 4, 1, 2), (24, 4, 1, 2),
    (25, 5, 1, 2), (26, 5, 1, 2), (27, 3, 1, 1);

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
    (1008, 8, 4353, NULL, 0.1, 0, 1, 2, 'Backlight Min', 1, 0, 1, 1), (1009, 8, 4354, NULL, 1, 0, 1, 2, 'Backlight Max', 1, 0, 1, 1), (1010, 8, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1),
    (1105, 9, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (1106, 9, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (1107, 9, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1108, 9, 4353, NULL, 0.1, 0, 1, 2, 'Backlight Min', 1, 0, 1, 1), (1109, 9, 4354, NULL, 1, 0, 1, 2, 'Backlight Max', 1, 0, 1, 1), (1110, 9, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1),
    (1205, 10, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (1206, 10, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (1207, 10, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1208, 10, 4353, NULL, 0.1, 0, 1, 2, 'Backlight Min', 1, 0, 1, 1), (1209, 10, 4354, NULL, 1, 0, 1, 2, 'Backlight Max', 1, 0, 1, 1), (1210, 10, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1),
    (1405, 11, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 1, 0, 0, 0), (1406, 11, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 1, 0, 0, 0),
    (1407, 11, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1605, 12, 65026, NULL, NULL, NULL, NULL, 1, 'Hardware Revision', 0, 0, 0, 0), (1606, 12, 65027, NULL, NULL, NULL, NULL, 3, 'Serial Number', 0, 0, 0, 0),
    (1607, 12, 4352, NULL, 0, 0, 100, 1, 'Backlight', 1, 0, 1, 1),
    (1608, 12, 4353, NULL, 0.1, 0, 1, 2, 'Backlight Min', 1, 0, 1, 1), (1609, 12, 4354, NULL, 1, 0, 1, 2, 'Backlight Max', 1, 0, 1, 1), (1610, 12, 4355, NULL, 30, 0, 1000000, 1, 'Timeout', 1, 0, 1, 1);

-- device controls
INSERT INTO ControlType VALUES (1, 'Toggle'), (2, 'Command'), (3, 'Selector'), (4, 'Level');
INSERT INTO ControlParameterType VALUES (1, 1, 'BooleanValue', 1), (2, 2, 'CommandValue', 1), (3, 3, 'SelectorValue', 1), (4, 4, 'LevelValue', 1), (5, 0, 'Label', 0), (6, 1, 'Enabled', 1);
INSERT INTO DeviceControlType VALUES (1, 'Relay Outputs', 0), (2, 'Logic Inputs', 0), (3, 'DR1 Controls', 0), (4, 'DR2 Controls', 0), (5, 'DR3 Controls', 0), (6, 'DR4 Controls', 0);
INSERT INTO DefaultControl VALUES (1, 1), (2, 1), (3, 4), (4, 3), (5, 3), (6, 2);
INSERT INTO DeviceControlMap VALUES (1, 1, 1, 0, 1), (1, 2, 1, 1, 2), (2, 1, 1, 0, 1), (2, 2, 1, 1, 2), (3, 1, 1, 0, 1), (3, 2, 1, 1, 2),
    (29, 3, 1, 0, 1), (30, 4, 1, 0, 1), (31, 5, 1, 0, 1), (32, 6, 1, 0, 1);

-- I/O block types: one port-linked node, gain and mute, one meter
INSERT INTO BlockType VALUES (1, 1, 1, 1, 'Analog Input', NULL), (2, 2, 2, 2, 'Analog Output', NULL), (6, 1, 1, 1, 'Line Input', NULL), (7, 2, 2, 2, 'Line Output', NULL), (9, 1, 1, 1, 'Mic Input', NULL);
INSERT INTO NodeType VALUES (1, 1, 1, 1), (2, 2, 1, 1);
INSERT INTO BlockNodeMap VALUES (1, 2, 1, 1, 1, 'Out'), (6, 2, 1, 1, 1, 'Out'), (9, 2, 1, 1, 1, 'Out'), (2, 1, 1, 1, 1, 'In'), (7, 1, 1, 1, 1, 'In');
INSERT INTO ParameterType VALUES (1, 1, 0, 1, 2, 0, 'Gain', '-100', '12', 1, 4, 2, 1, 1, 0), (2, 1, 1, 1, 2, 0, 'Mute', '0', '1', 1, 1, 0, 0, 1, 0),
    (3, 2, 0, 1, 2, 0, 'Gain', '-100', '12', 1, 4, 2, 1, 1, 0), (4, 2, 1, 1, 2, 0, 'Mute', '0', '1', 1, 1, 0, 0, 1, 0),
    (5, 6, 0, 1, 2, 0, 'Gain', '-100', '12', 1, 4, 2, 1, 1, 0), (6, 6, 1, 1, 2, 0, 'Mute', '0', '1', 1, 1, 0, 0, 1, 0),
    (7, 7, 0, 1, 2, 0, 'Gain', '-100', '12', 1, 4, 2, 1, 1, 0), (8, 7, 1, 1, 2, 0, 'Mute', '0', '1', 1, 1, 0, 0, 1, 0),
    (9, 9, 0, 1, 2, 0, 'Gain', '-100', '12', 1, 4, 2, 1, 1, 0), (10, 9, 1, 1, 2, 0, 'Mute', '0', '1', 1, 1, 0, 0, 1, 0);
INSERT INTO Scene VALUES (1, 1), (2, 2), (3, 6), (4, 7), (5, 9);
INSERT INTO SceneValue VALUES (1, 1, '0', 'False'), (1, 2, '0', 'False'), (2, 3, '0', 'False'), (2, 4, '0', 'False'), (3, 5, '0', 'False'), (3, 6, '0', 'False'),
    (4, 7, '0', 'False'), (4, 8, '0', 'False'), (5, 9, '0', 'False'), (5, 10, '0', 'False');
INSERT INTO MeterType VALUES (1, 1, 1, 0, 'Level', 0), (2, 2, 1, 0, 'Level', 0), (3, 6, 1, 0, 'Level', 0), (4, 7, 1, 0, 'Level', 0), (5, 9, 1, 0, 'Level', 0);
