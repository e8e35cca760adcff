/*
 * Upgrades a SQLite database from schema 1.0.0 to 1.0.1 by running one fixed SQL script on a
 * connection the caller supplies. Update_1_0_0_to_1_0_1 builds the script from literal statements
 * plus the instance's _cfgVersion and _appVersion values. It runs the script as a single non-query
 * command. Any exception from that execution is logged with the COMPONENT and CLASSNAME values and
 * turned into a false result. The script creates an UpdateLog table and stamps the new versions,
 * clears node coordinates, and updates peripheral parameter types, device type names, preset
 * parameters, wiring harness rows and parameter limits. Nothing here opens, closes or commits the
 * connection.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Returns true when the whole script ran without an exception and false otherwise, so the
        /// caller learns nothing else about the failure. The method does not read the current
        /// version before running, so deciding that the database is really at 1.0.0 is left to the
        /// caller. conn is expected to be open already. A closed connection makes ExecuteNonQuery
        /// throw, and that ends up as a false result rather than an exception.
        /// </summary>
        private bool Update_1_0_0_to_1_0_1(SQLiteConnection conn)
        {
            // Starts true and only the catch block sets it false. Success therefore means the
            // command returned without throwing, not that any row changed: an UPDATE whose WHERE
            // clause matches no row still counts as success.
            bool bResult = true;
            // The version values are spliced into the text. _cfgVersion is used twice: whole, as a
            // quoted string, in UpdateLog.TargetConfigVersion, and split into unquoted Major,
            // Minor, Revision and Build numbers for the Configuration columns. _appVersion is
            // quoted in both places. The initial versions in the UpdateLog row are literals, not
            // read from Configuration. datetime('now') stores SQLite's UTC text timestamp. The
            // Configuration UPDATE has no WHERE clause, so every row in that table gets the new
            // numbers. The Node UPDATE sets X and Y to NULL only for the listed NodeTypeID values.
            string sqlUpdate = @"
--create and fill the UpdateLog table
CREATE TABLE UpdateLog (UpdateDate TEXT, InitialConfigVersion TEXT, InitialAppVersion TEXT, TargetConfigVersion TEXT, TargetAppVersion TEXT);
INSERT INTO UpdateLog (UpdateDate, InitialConfigVersion, InitialAppVersion, TargetConfigVersion, TargetAppVersion) SELECT datetime('now'), '1.0.0.101', '1.0.0.191', '" + _cfgVersion + "', '" + _appVersion + @"';

--update version numbers
UPDATE Configuration SET Major = " + _cfgVersion.Major + ", Minor = " + _cfgVersion.Minor + ", Revision = " + _cfgVersion.Revision + ", Build = " + _cfgVersion.Build + ", AppVersion = '" + _appVersion + @"';

--fix RSTR-3470
UPDATE Node SET X = NULL, Y = NULL WHERE NodeTypeID IN (3, 4, 6, 8);

--update Peripheral Parameter Type table to keep up with Firmware changes
-- RAD (SBR)
UPDATE PeripheralParameterType SET Name = 'Peripheral ID (writable when unlockFlashParams)' WHERE PeripheralParameterTypeID = 6;
UPDATE PeripheralParameterType SET Name = 'Hardware Revision (writable when unlockFlashParams)' WHERE PeripheralParameterTypeID = 7;
UPDATE PeripheralParameterType SET Name = 'Serial Number (writable when unlockFlashParams)' WHERE PeripheralParameterTypeID = 8;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(27, 5, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 10;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 11;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 14;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 16;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 17;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 18;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 26;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 27;

-- HAL MB
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(368, 2, 12544, null, 0, null, null, 0, 'Send Unsolicited Signal/Overload changes', 1, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 106;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 107;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 108;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 109;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 110;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 111;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 112;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 113;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 114;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 115;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 116;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 117;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 118;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 119;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 120;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 121;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 122;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 123;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 124;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 125;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 126;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 127;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 128;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 129;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 130;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 131;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 132;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 133;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 134;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 135;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 136;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 137;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 138;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 139;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 140;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 141;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 142;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 143;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 144;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 145;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 146;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 147;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 148;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 149;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 150;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 151;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 152;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 153;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 154;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 155;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 156;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 157;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 158;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 159;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 160;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 161;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 162;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 315;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 316;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 317;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 318;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 319;

-- EXP1 MB
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(614, 4, 12544, null, 0, null, null, 0, 'Send Unsolicited Signal/Overload changes', 1, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 407;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 408;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 409;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 410;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 411;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 412;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 413;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 414;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 415;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 416;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 417;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 418;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 419;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 420;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 421;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 422;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 423;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 424;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 425;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 426;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 427;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 428;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 429;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 430;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 431;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 432;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 433;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 434;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 435;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 436;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 437;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 438;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 439;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 440;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 441;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 442;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 443;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 444;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 445;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 446;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 447;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 448;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 449;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 450;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 451;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 580;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 581;

-- AM1
UPDATE PeripheralParameterType SET Name = 'Hardware Revision (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 706;
UPDATE PeripheralParameterType SET Name = 'Serial Number (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 707;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(750, 6, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 709;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 711;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 712;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 713;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 714;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 750;

-- AM2
UPDATE PeripheralParameterType SET Name = 'Hardware Revision (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 806;
UPDATE PeripheralParameterType SET Name = 'Serial Number (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 807;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(851, 7, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 809;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 811;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 812;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 813;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 814;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 851;

-- Dice
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(951, 1, 66048, null, null, null, null, 1, 'Hardware Revision (writable when unlockFlashParams)', 0, 0, 0, 0);
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(952, 1, 66304, null, null, null, null, 1, 'Serial Number (writable when unlockFlashParams)', 0, 0, 0, 0);
UPDATE PeripheralParameterType SET DefaultValue = 255 WHERE PeripheralParameterTypeID = 910;
UPDATE PeripheralParameterType SET DefaultValue = 255 WHERE PeripheralParameterTypeID = 911;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(950, 1, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 944;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 945;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 946;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 947;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 948;
UPDATE PeripheralParameterType SET DefaultValue = 500 WHERE PeripheralParameterTypeID = 949;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 950;

-- DR1
UPDATE PeripheralParameterType SET Name = 'Hardware Revision (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1005;
UPDATE PeripheralParameterType SET Name = 'Serial Number (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1006;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(1021, 8, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1007;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 1008;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1019;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1021;

-- DR2
UPDATE PeripheralParameterType SET Name = 'Hardware Revision (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1105;
UPDATE PeripheralParameterType SET Name = 'Serial Number (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1106;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(1180, 9, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1107;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 1108;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1180;

-- DR3
UPDATE PeripheralParameterType SET Name = 'Hardware Revision (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1205;
UPDATE PeripheralParameterType SET Name = 'Serial Number (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1206;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(1303, 10, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1207;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 1208;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1220;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1303;

--Pager1
UPDATE PeripheralParameterType SET Name = 'Hardware Revision (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1405;
UPDATE PeripheralParameterType SET Name = 'Serial Number (writable when unlockFlashParams)', Writeable = 0 WHERE PeripheralParameterTypeID = 1406;
INSERT INTO PeripheralParameterType (PeripheralParameterTypeID, PeripheralParamGroupID, ParameterIndex, ParameterTypeID, DefaultValue, Min, Max, DataTypeID, Name, Writeable, Unsolicited, Initialize, Config) VALUES(1494, 11, 65024, null, null, null, null, 0, 'Unlock Flashed Params (not writable when db loaded)', 0, 0, 0, 0);

UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1407;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 1408;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1412;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 1413;
UPDATE PeripheralParameterType SET DefaultValue = 1 WHERE PeripheralParameterTypeID = 1414;
UPDATE PeripheralParameterType SET DefaultValue = 0 WHERE PeripheralParameterTypeID = 1494;

--fixing RSTR-3549
UPDATE DeviceType SET Name = 'RAD1' WHERE DeviceTypeID = 9;
UPDATE DeviceType SET Name = 'RAD2' WHERE DeviceTypeID = 10;
UPDATE DeviceType SET Name = 'RAD3' WHERE DeviceTypeID = 11;
UPDATE DeviceType SET Name = 'RAD4' WHERE DeviceTypeID = 12;
UPDATE DeviceType SET Name = 'RAD5' WHERE DeviceTypeID = 13;
UPDATE DeviceType SET Name = 'RAD6' WHERE DeviceTypeID = 28;
UPDATE DeviceType SET Name = 'RAD7' WHERE DeviceTypeID = 14;
UPDATE DeviceType SET Name = 'RAD8' WHERE DeviceTypeID = 15;
UPDATE DeviceType SET Name = 'RAD9' WHERE DeviceTypeID = 16;
UPDATE DeviceType SET Name = 'RAD11' WHERE DeviceTypeID = 17;
UPDATE DeviceType SET Name = 'RAD12' WHERE DeviceTypeID = 18;
UPDATE DeviceType SET Name = 'RAD14' WHERE DeviceTypeID = 19;
UPDATE DeviceType SET Name = 'RAD15' WHERE DeviceTypeID = 20;
UPDATE DeviceType SET Name = 'RAD16' WHERE DeviceTypeID = 21;
UPDATE DeviceType SET Name = 'RAD17' WHERE DeviceTypeID = 22;
UPDATE DeviceType SET Name = 'RAD18' WHERE DeviceTypeID = 23;
UPDATE DeviceType SET Name = 'RAD23' WHERE DeviceTypeID = 24;
UPDATE DeviceType SET Name = 'AM1' WHERE DeviceTypeID = 25;
UPDATE DeviceType SET Name = 'AM2' WHERE DeviceTypeID = 26;
UPDATE DeviceType SET Name = 'PAGER1' WHERE DeviceTypeID = 27;

--fixing RSTR-3592
DELETE FROM PresetParameter WHERE ParameterID IN (SELECT ParameterID FROM Parameter WHERE ParameterTypeID IN (564, 569, 590, 626));

--fixing RSTR-3462 (part 2)
DELETE FROM WiringHarness
 WHERE WiringHarnessID IN (
       SELECT WiringHarnessID
       FROM HarnessToInputNodes
       WHERE InputNodeID IS NULL );
DELETE FROM HarnessToInputNodes 
 WHERE InputNodeID IS NULL;

--fixing RSTR-3668 (the metric/temperature part of it) by changing the temperature data type to float
UPDATE ParameterType SET DataTypeID = 2 WHERE ParameterTypeID = 310;

--fixing RSTR-3707 by changing the minimum filter frequencies to 20 (was 0)
UPDATE ParameterType SET Min = 20 WHERE ParameterTypeID IN (245, 248);
UPDATE Parameter SET Min = 20 WHERE ParameterTypeID IN (245, 248);
UPDATE Parameter SET WorkingValue = 20 WHERE ParameterTypeID IN (245, 248) AND WorkingValue < 20;
UPDATE PresetParameter SET Min = 20, WMin = 20 WHERE ParameterID IN (SELECT ParameterID FROM Parameter WHERE ParameterTypeID IN (245, 248));
UPDATE PresetParameter SET Value = 20 WHERE ParameterID IN (SELECT ParameterID FROM Parameter WHERE ParameterTypeID IN (245, 248)) AND Value < 20;
UPDATE PresetParameter SET WorkingValue = 20 WHERE ParameterID IN (SELECT ParameterID FROM Parameter WHERE ParameterTypeID IN (245, 248)) AND WorkingValue < 20;
";
            
            // The command comes from conn, so it runs against whatever database and connection
            // state the caller prepared. Ownership of conn stays with the caller.
            DbCommand updater = conn.CreateCommand();
            // The whole multi-statement script becomes one command text, and System.Data.SQLite
            // steps through the statements in the order written. Several parts depend on that
            // order. Each inserted 'Unlock Flashed Params' row (IDs 27, 750, 851, 950, 1021, 1180,
            // 1303 and 1494) is inserted with a null DefaultValue and only set to 0 by an UPDATE
            // further down. Moving any of those UPDATEs above its INSERT would match no row and
            // leave the default null.
            updater.CommandText = sqlUpdate;
            // Only execution is inside the try. Building the string and creating the command
            // happen before it, so an exception there propagates to the caller instead of
            // producing false. For example, a null conn throws at CreateCommand, and a null
            // _cfgVersion throws while its Major part is read.
            try
            {
                // Within the script, the WiringHarness delete must run before the
                // HarnessToInputNodes delete. Its subquery finds harnesses through link rows whose
                // InputNodeID is null, and once those rows are gone it would match nothing.
                // Likewise, the filter block first sets Min to 20 for parameter types 245 and 248,
                // then raises any lower value to 20. A WorkingValue of 5 becomes 20, while 35 is
                // left alone. The PresetParameter changes reach only rows whose ParameterID
                // belongs to a Parameter of one of those two types.
                updater.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // The log entry names this method, uses "DB" as its category, and carries the
                // exception message followed by its stack trace. CREATE TABLE UpdateLog has no IF
                // NOT EXISTS. Running this upgrade on a database that already has that table
                // therefore fails on the first statement and ends up here, with nothing else
                // applied.
                Logger.log(ElsalixException.Severity.ERROR, COMPONENT, CLASSNAME, "Update_1_0_0_to_1_0_1", "DB", "Update failed: " + e.Message + "\n" + e.StackTrace);
                // Statements that ran before the failing one are not undone by this method.
                // Whether they persist depends on whether the caller has a transaction open on
                // conn. Otherwise SQLite's autocommit makes each statement permanent as soon as it
                // finishes, leaving the database partly upgraded.
                bResult = false;
            }

            // A false result is the only failure signal the caller receives, because the exception
            // is caught and not rethrown.
            return bResult;
        }
    }
}
