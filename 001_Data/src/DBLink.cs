/*
 * Reads and writes the SQLite tables behind DBManager: the Compilation row holding DSP figures and
 * the DSPCode blob, the RouteTable destination/source pairs, and Link records with their
 * participant rows in ParameterLink, ControlLink, PresetInLink, PresetGroupInLink and
 * SelectorItem. Most writers build an SQL string, pass it to ExecuteSQL and return that same
 * string to the caller, and a passed ID of 0 means a new one is drawn from getNextIndex. ReadLinks
 * loads every Link by ascending priority, fills each one through ReadLinkParticipants and
 * ReadLinkSelectorItems, and hands the list to ReadLinksEvent. The ReCreate methods insert rows
 * under IDs the objects already carry instead of drawing new ones. Booleans are written as 1/0 in
 * some statements and as "True"/"False" text in others, so the readers accept both forms.
 */
using System.Data;
using System.Data.SQLite;
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Elsalix.common.messages.model;

namespace Elsalix.Rooster.Data
{
    public partial class DBManager
    {
        /// <summary>
        /// Only the first row of Compilation is read, and rows[0] throws if the table is empty.
        /// Utilization, ExpOutCount and DelayUsed go straight through Convert, so a NULL in any of
        /// them throws InvalidCastException, while a NULL in any of the three flag columns reads as
        /// false.
        /// </summary>
        private Elsalix.common.messages.model.DSP ReadDSPProperties(SQLiteConnection conn)
        {
            string strSql = @"
                SELECT Utilization, ExpOutCount, DelayUsed, MaxClockExceeded, MaxDelayExceeded, MaxExpOutExceeded
                FROM Compilation;";

            DSP dsp = new DSP();
            
            var cmd = new SQLiteCommand(strSql, conn);
            var adp = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            adp.Fill(ds);
            
            DataRowCollection rows = ds.Tables[0].Rows;
            DataRow r = rows[0];
            dsp.DSPPower = Convert.ToSingle(r["Utilization"]);
            dsp.ExpOutputChannelCount = Convert.ToInt32(r["ExpOutCount"]);
            dsp.DelayMemoryUsed = Convert.ToSingle(r["DelayUsed"]);
            dsp.maxClockExceeded = r["MaxClockExceeded"] != DBNull.Value ? Convert.ToBoolean(r["MaxClockExceeded"]) : false;
            dsp.maxDelayExceeded = r["MaxDelayExceeded"] != DBNull.Value ? Convert.ToBoolean(r["MaxDelayExceeded"]) : false;
            dsp.maxExpOutExceeded = r["MaxExpOutExceeded"] != DBNull.Value ? Convert.ToBoolean(r["MaxExpOutExceeded"]) : false;

            return dsp;
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so every row in Compilation receives these values. The
        /// three flags are stored as integers 1 or 0, which ReadDSPProperties turns back into
        /// booleans with Convert.ToBoolean (nonzero is true). This command runs directly on
        /// _connection rather than through ExecuteSQL.
        /// </summary>
        public void UpdateRout(DSP dspMessage, Byte[] rout)
        {
            var cmd = new SQLiteCommand(_connection);
            cmd.CommandText = "UPDATE Compilation SET Utilization = @utilization, ExpOutCount = @expOutCount, DelayUsed = @delayUsed, MaxClockExceeded = @maxClock, MaxDelayExceeded = @maxDelay, MaxExpOutExceeded = @maxExpOut, DSPCode = @rout";
            var p1 = new SQLiteParameter("@utilization"); p1.Value = dspMessage.DSPPower;
            var p2 = new SQLiteParameter("@expOutCount"); p2.Value = dspMessage.ExpOutputChannelCount;
            var p3 = new SQLiteParameter("@delayUsed");  p3.Value = dspMessage.DelayMemoryUsed;
            var p4 = new SQLiteParameter("@maxClock");
            if (dspMessage.maxClockExceeded)
            {
                p4.Value = 1;
            }
            else
            {
                p4.Value = 0;
            }
            var p5 = new SQLiteParameter("@maxDelay");
            if (dspMessage.maxDelayExceeded)
            {
                p5.Value = 1;
            }
            else
            {
                p5.Value = 0;
            }
            var p6 = new SQLiteParameter("@maxExpOut");
            if (dspMessage.maxExpOutExceeded)
            {
                p6.Value = 1;
            }
            else
            {
                p6.Value = 0;
            }
 
            SQLiteParameter p7;

            // A null array is stored as NULL in DSPCode, which readRoutData later returns as a
            // null array again.
            if (rout != null)
            {
                p7 = new SQLiteParameter("@rout", DbType.Binary, rout.Length);  p7.Value = rout;
            }
            else
            { // null rout
                p7 = new SQLiteParameter("@rout", DbType.Binary, 0); p7.Value = DBNull.Value;
            }

            cmd.Parameters.Add(p1);
            cmd.Parameters.Add(p2);
            cmd.Parameters.Add(p3);
            cmd.Parameters.Add(p4);
            cmd.Parameters.Add(p5);
            cmd.Parameters.Add(p6);
            cmd.Parameters.Add(p7);
            
 
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// FileMode.Create replaces any existing file with the blob's bytes. When DSPCode is NULL
        /// or Compilation is empty, no file is created or touched.
        /// </summary>
        public void ReadRout(string filename)
        {
            byte[] rout = readRoutData(_connection);

            if (rout != null)
            { 
                FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
  
                fs.Write(rout, 0, rout.Length);
  
                fs.Close();
            }
        }

        public byte[] ReadRoutData()
        {
            return readRoutData(_connection);
        }

        /// <summary>
        /// ExecuteScalar yields the first column of the first row. A NULL DSPCode comes back as
        /// DBNull and is returned as null; an empty table gives a plain null, which passes the
        /// DBNull check and casts to a null array, so both cases return null. A non-blob value
        /// makes the cast throw InvalidCastException.
        /// </summary>
        private byte[] readRoutData(SQLiteConnection conn)
        {
            string strSql = "SELECT DSPCode FROM Compilation;";

            SQLiteCommand cmd = new SQLiteCommand(conn);
            cmd.CommandText = strSql;

            // Get the bytes from the DSPCode
            Object obj = cmd.ExecuteScalar();
            Byte[] rawData = null;
            if (obj != DBNull.Value)
            {
                rawData = (Byte[])obj;
            }

            return rawData;
        }

        public void ClearRouteTable()
        {
            String sql = "DELETE FROM RouteTable;";
            var cmd = new SQLiteCommand(_connection);
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The DELETE runs before the INSERT, so through this method each destination holds at most
        /// one source. Example: dest 5, source 12 gives "DELETE FROM RouteTable WHERE Destination =
        /// 5;INSERT INTO RouteTable VALUES(12, 5);". Because VALUES has no column list, the table's
        /// declared column order must put the source column first. The SQL text is returned to the
        /// caller.
        /// </summary>
        public string UpdateRouteTable(uint dest, uint source)
        {
            string sql = "DELETE FROM RouteTable WHERE " +
                         "Destination = " + dest.ToString() +
                         ";" +
                         "INSERT INTO RouteTable " +
                         "VALUES(" + source.ToString() + ", " +
                         dest.ToString() + ");";
            ExecuteSQL(sql);
            return sql;
        }

        /// <summary>
        /// Each pair is keyed by Destination with Source as the value. Both columns must fit 0 to
        /// 65535, or Convert.ToUInt16 throws OverflowException, even though UpdateRouteTable
        /// accepts full uint values.
        /// </summary>
        public List<System.Collections.Generic.KeyValuePair<UInt16, UInt16>> ReadRouteTableChanges()
        {
            List<System.Collections.Generic.KeyValuePair<UInt16, UInt16>> res = new List<System.Collections.Generic.KeyValuePair<UInt16, UInt16>>();

            String queryStr = "SELECT Destination, Source " +
                          "FROM RouteTable;";

            DataRowCollection rows = readData(queryStr);
            foreach (DataRow row in rows)
            {
                res.Add(new System.Collections.Generic.KeyValuePair<UInt16, UInt16>(Convert.ToUInt16(row["Destination"]),
                                                                                Convert.ToUInt16(row["Source"])));
            }

            return res;
        }

        /// <summary>
        /// Builds the Link object, stores the INSERT text in link.sql and executes it. Active is
        /// written as bool text ("True") and System as 'false'; ReadLinks accepts "true" text for
        /// Active.
        /// </summary>
        public Link CreateLink(int linkType, uint priority,
                string name, bool autoAppendSuffix)
        {
            Link link = new Link();
            link.active = true;
            link.autoGenerated = false;
            link.controlLinkId = getNextIndex("Link");
            link.linkType = (Link.LinkType)linkType;
            link.priority = (uint)priority;
            // Example: name "Gain" with autoAppendSuffix true becomes "Gain (1)", or the first
            // free "Gain (n)" if that name is taken for the same link type.
            link.name = UniquifyLinkName((Link.LinkType)linkType, name, autoAppendSuffix);
            link.sql = "INSERT INTO Link(LinkID, ControlTypeID, Name, Active, Priority, System) VALUES(" +
                link.controlLinkId.ToString() + ", " +
                linkType.ToString() + ", '" +
                EscapeSqlText(link.name) + "', '" +
                link.active.ToString() + "', " +
                link.priority.ToString() + ", 'false');";

            ExecuteSQL(link.sql);

            return link;
        }

        /// <summary>
        /// A parameterLinkID of 0 draws a new ID; any other value is used as given. Master and
        /// Invert are written as 1/0 here, whereas UpdateParameterParticipant writes "True"/"False"
        /// text.
        /// </summary>
        public string CreateParameterLink(ref Link link, Parameter parameter,
                uint parameterLinkID = 0)
        {
            uint ParameterLinkID = parameterLinkID;
            if (ParameterLinkID == 0)
            {
                ParameterLinkID = getNextIndex("ParameterLink");
            }

            string masterStr = (parameter.linkMaster == true) ? "1" : "0";
            string invertStr = (parameter.linkInvert == true) ? "1" : "0";

            String query = "INSERT INTO ParameterLink (ParameterLinkID, LinkID, ParameterID, Master, SelectionTypeID, Invert) " +
              "VALUES (" + ParameterLinkID.ToString() + ", " + link.controlLinkId.ToString() + ", " + parameter.parameterId.ToString() +
              ", " + masterStr + ", " + parameter.linkSelectionTypeID.ToString() + ", " + invertStr + ");";

            ExecuteSQL(query);

            // The parameter receives the new row ID and joins link.blockParameters only after
            // ExecuteSQL has returned.
            parameter.parameterLinkId = ParameterLinkID;
            link.blockParameters.Add(parameter);

            return query;
        }

        /// <summary>
        /// Follows the same pattern as CreateParameterLink, but Master and Invert are stored as
        /// "True"/"False" text. control.controlLinkId receives the ControlLink row ID, while
        /// link.controlLinkId is the owning Link's ID.
        /// </summary>
        public string CreateControlLink(ref Link link, Device.ControlParameter control,
                uint controlLinkID = 0)
        {
            uint ControlLinkID = controlLinkID;
            if (ControlLinkID == 0)
            {
                ControlLinkID = getNextIndex("ControlLink");
            }

            var query = "INSERT INTO ControlLink (ControlLinkID, LinkID, ControlParameterID, Master, Invert) " +
                        "VALUES (" + ControlLinkID.ToString() + ", " + link.controlLinkId.ToString() + ", " + control.controlParameterId.ToString() +
                        ", '" + control.linkMaster.ToString() + "', '" + control.linkInvert.ToString() + "');";

            ExecuteSQL(query);

            control.controlLinkId = ControlLinkID;
            link.controlParameters.Add(control);

            return query;
        }


        /// <summary>
        /// Master, Invert and the link type come from the arguments, not from the preset. The
        /// preset is not added to link.presets and no ID is written back to it, so the in-memory
        /// Link only matches the database after a reload through ReadLinks.
        /// </summary>
        public string CreatePresetLink(Link link, Preset preset,
                uint presetLinkID, bool master, bool invert, int presetLinkTypeID)
        {
            uint PresetLinkID = presetLinkID;
            if (PresetLinkID == 0)
            {
                PresetLinkID = getNextIndex("PresetInLink");
            }

            var query = "INSERT INTO PresetInLink (PresetInLinkID, LinkID, PresetID, Master, Invert, PresetLinkTypeID) " +
                        "VALUES (" + PresetLinkID.ToString() + ", " + link.controlLinkId.ToString() +
                        ", " + preset.presetId.ToString() + ", '" + master.ToString() + "', '" + invert.ToString() + "', " + presetLinkTypeID.ToString() +
                        ");";

            ExecuteSQL(query);

            return query;
        }

        /// <summary>
        /// Master is taken from presetGroup.master. The row has no Invert column, and the group is
        /// not added to link.presetGroups.
        /// </summary>
        public string CreatePresetGroupLink(Link link, PresetGroup presetGroup,
                uint presetGroupLinkID)
        {
            uint PresetGroupLinkID = presetGroupLinkID;
            if (PresetGroupLinkID == 0)
            {
                PresetGroupLinkID = getNextIndex("PresetGroupInLink");
            }

            var query = "INSERT INTO PresetGroupInLink (PresetGroupInLinkID, LinkID, PresetGroupID, Master) " +
                        "VALUES (" + PresetGroupLinkID.ToString() + ", " + link.controlLinkId.ToString() + ", " + presetGroup.presetGroupId.ToString() +
                        ", '" + presetGroup.master.ToString() + "');";

            ExecuteSQL(query);

            return query;
        }

        /// <summary>
        /// The row is tied to a link only by linkID. The returned item is not added to any Link's
        /// selectorItems list.
        /// </summary>
        public Link.SelectorItem CreateSelectorItem(uint linkID, string name, uint sequence)
        {
            Link.SelectorItem selectorItem = new Link.SelectorItem();

            uint ID = getNextIndex("SelectorItem");
            selectorItem.selectorItemId = ID;
            selectorItem.name = name;
            selectorItem.sequence = sequence;

            selectorItem.sql = "INSERT INTO SelectorItem(SelectorItemID, LinkID, Name, Sequence) VALUES(" +
                ID.ToString() + ", " +
                linkID.ToString() + ", '" +
                EscapeSqlText(name) + "', " +
                sequence + ");";

            ExecuteSQL(selectorItem.sql);

            return selectorItem;
        }

        /// <summary>
        /// Checks for an exact name within the given link type only, so a Link of another
        /// ControlTypeID with the same name does not count.
        /// </summary>
        public bool LinkNameExists(string name, Link.LinkType linkType)
        {
            string sql = @"
                SELECT Name
                FROM Link
                WHERE Name = '" + EscapeSqlText(name) + @"'
                AND ControlTypeID = " + ((int)linkType).ToString() + @";";

            var rows = readData(sql);
            if (rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// LIKE '%name%' fetches every name of this link type that contains the text, which
        /// includes all "name (n)" variants. The Contains checks that follow are exact and
        /// case-sensitive. The first candidate is the plain name, or name + " (1)" when a suffix is
        /// requested, and it is returned if it is free. Example: existing "Gain" and "Gain (1)"
        /// with autoAppendSuffix false: "Gain" is taken, the loop finds "Gain (1)" taken and
        /// returns "Gain (2)".
        /// </summary>
        public string UniquifyLinkName(Link.LinkType linkType, string name, bool autoAppendSuffix)
        {
            string sql = @"
                SELECT Name
                FROM Link
                WHERE Name LIKE '%" + EscapeSqlText(name) + @"%'
                AND ControlTypeID = " + ((int)linkType).ToString() + @";";

            var rows = readData(sql);
            ArrayList existingNames = new ArrayList();
            foreach (DataRow row in rows)
            {
                existingNames.Add(Convert.ToString(row[0]));
            }

            string numberedName = name;
            if (autoAppendSuffix)
            {
                numberedName = numberedName + " (1)";
            }
            if (existingNames.Count == 0)
            {
                return numberedName;
            }
            if (!existingNames.Contains(numberedName))
            {
                return numberedName;
            }
            else
            {
                string altName = name;
                // The loop tries Count + 1 distinct suffixed names, but only Count names exist, so
                // at least one candidate must be free before the loop ends.
                for (int i = 1; i <= existingNames.Count + 1; i++)
                {
                    altName = name + " (" + (i).ToString() + ")";
                    if (!existingNames.Contains(altName))
                    {
                        break;
                    }
                }
                return altName;
            }
        }

        /// <summary>
        /// Each row becomes a new Link together with its participants and selector items. Active
        /// counts as true for "1" or "true" in any case; any other value, including NULL, reads as
        /// false.
        /// </summary>
        public void ReadLinks()
        {
            string sqlLink = @"
                SELECT LinkID, ControlTypeID, Name, Active, Priority, System
                FROM Link
                ORDER BY Priority ASC;";

            ArrayList links = new ArrayList();

            DataRowCollection rows = readData(sqlLink);
            foreach (DataRow row in rows)
            {
                Link link = new Link();
                link.controlLinkId = Convert.ToUInt32(row["LinkID"]);
                link.linkType = (Link.LinkType)Convert.ToInt32(row["ControlTypeID"]);
                link.name = Convert.ToString(row["Name"]);
                string active = Convert.ToString(row["Active"]);
                if ((active == "1") || (active.ToLower() == "true"))
                {
                    link.active = true;
                }
                else
                {
                    link.active = false;
                }
                link.priority = Convert.ToUInt32(row["Priority"]);
                link.autoGenerated = Convert.ToBoolean(row["System"]);

                ReadLinkParticipants(link);
                ReadLinkSelectorItems(link);

                links.Add(link);
            }

			// The loaded links reach callers only through this event. With no subscribers, the
			// list is discarded.
			if(ReadLinksEvent != null)
			{
				ReadLinksEvent(links);
			}
        }

        /// <summary>
        /// The four-part UNION returns one row per participant with seven columns. Exactly one of
        /// the first four columns is non-NULL, according to the table the row came from, and that
        /// column's position chooses the case below. Example: a ControlLink row has ParameterID
        /// NULL and ControlParameterID 7, so only i = 1 fires. UNION also drops rows that are
        /// identical in every column.
        /// </summary>
        void ReadLinkParticipants(Link link)
        {
            string sqlParticipants = @"
                SELECT ParameterID, null as ControlParameterID, null as PresetID, null as PresetGroupID, Master, Invert, null as PresetLinkTypeID
                FROM ParameterLink
                WHERE LinkID = " + link.controlLinkId.ToString() + @"
                UNION
                SELECT null as ParameterID, ControlParameterID, null as PresetID, null as PresetGroupID, Master, Invert, null as PresetLinkTypeID
                FROM ControlLink
                WHERE LinkID = " + link.controlLinkId.ToString() + @"
                UNION
                SELECT null as ParameterID, null as ControlParameterID, PresetID, null as PresetGroupID, Master, Invert, PresetLinkTypeID
                FROM PresetInLink
                WHERE LinkID = " + link.controlLinkId.ToString() + @"
                UNION
                SELECT null as ParameterID, null as ControlParameterID, null as PresetID, PresetGroupID, Master, null as Invert, null as PresetLinkTypeID
                FROM PresetGroupInLink
                WHERE LinkID = " + link.controlLinkId.ToString() + @";";

            DataRowCollection participantRows = readData(sqlParticipants);
            string masterStr = "";
            string invertStr = "";
            foreach (DataRow row in participantRows)
            {
                // Only columns 0 to 3 hold participant IDs; Master, Invert and PresetLinkTypeID
                // are read by name inside each case.
                for (int i = 0; i < 4; i++)
                {
					if(row[i] != DBNull.Value)
					{
						switch (i)
						{
							case 0:
								Parameter parameter = new Parameter();
								parameter.parameterId  = Convert.ToUInt32(row[i]);
								// Only "false" in any case or "0" reads as false. Convert.ToString
								// turns NULL into an empty string, so a NULL Master or Invert
								// reads as true.
								masterStr = Convert.ToString(row["Master"]);
								if ((masterStr.ToLower() == "false") || (masterStr == "0"))
								{
									parameter.linkMaster = false;
								}
								else
								{
									parameter.linkMaster = true;
								}
								invertStr = Convert.ToString(row["Invert"]);
								if ((invertStr.ToLower() == "false") || (invertStr == "0"))
								{
									parameter.linkInvert = false;
								}
								else
								{
									parameter.linkInvert = true;
								}
								link.blockParameters.Add(parameter);
								break;
							case 1:							
								Device.ControlParameter controlParameter = new Device.ControlParameter();
								controlParameter.controlParameterId  = Convert.ToUInt32(row[i]);
								masterStr = Convert.ToString(row["Master"]);
								if ((masterStr.ToLower() == "false") || (masterStr == "0"))
								{
									controlParameter.linkMaster = false;
								}
								else
								{
									controlParameter.linkMaster = true;
								}
								invertStr = Convert.ToString(row["Invert"]);
								if ((invertStr.ToLower() == "false") || (invertStr == "0"))
								{
									controlParameter.linkInvert = false;
								}
								else
								{
									controlParameter.linkInvert = true;
								}
								link.controlParameters.Add(controlParameter);
								break;
							case 2:
								Preset preset = new Preset();
								preset.presetId = Convert.ToUInt32(row[i]);
								masterStr = Convert.ToString(row["Master"]);
								if ((masterStr.ToLower() == "false") || (masterStr == "0"))
								{
									preset.presetLinkMaster = false;
								}
								else
								{
									preset.presetLinkMaster = true;
								}
								invertStr = Convert.ToString(row["Invert"]);
								if ((invertStr.ToLower() == "false") || (invertStr == "0"))
								{
									preset.presetLinkInverted = false;
								}
								else
								{
									preset.presetLinkInverted = true;
								}
								// Preset rows need a non-NULL PresetLinkTypeID, otherwise
								// Convert.ToUInt32 throws.
								preset.presetLinkTypeId = Convert.ToUInt32(row["PresetLinkTypeID"]);
								link.presets.Add(preset);
								break;
							case 3:
								PresetGroup presetGroup = new PresetGroup();
								// Group rows select NULL for Invert, so only Master is read here.
								presetGroup.presetGroupId = Convert.ToUInt32(row[i]);
								masterStr = Convert.ToString(row["Master"]);
								if ((masterStr.ToLower() == "false") || (masterStr == "0"))
								{
									presetGroup.master = false;
								}
								else
								{
									presetGroup.master = true;
								}
								link.presetGroups.Add(presetGroup);
								break;

							default:
								break;						
						}
					}
				}
            }
        }

        /// <summary>
        /// The query orders items by ascending Sequence, so they are appended to link.selectorItems
        /// in that order.
        /// </summary>
        void ReadLinkSelectorItems(Link link)
        {
            string sqlSelectorItems = @"
                SELECT SelectorItemID, Name, Sequence
                FROM SelectorItem
                WHERE LinkID = " + link.controlLinkId.ToString() + @"
                ORDER BY Sequence ASC;";

            DataRowCollection rows = readData(sqlSelectorItems);
            foreach (DataRow row in rows)
            {
                Link.SelectorItem  selectorItem = new Link.SelectorItem();
                selectorItem.selectorItemId = Convert.ToUInt32(row["SelectorItemID"]);
                selectorItem.name = Convert.ToString(row["Name"]);
                selectorItem.sequence = Convert.ToUInt32(row["Sequence"]);

                link.selectorItems.Add(selectorItem);
            }
        }

        /// <summary>
        /// Writes Active as 1/0, while CreateLink writes "True"; ReadLinks accepts both forms.
        /// ControlTypeID and System are left unchanged.
        /// </summary>
        public string UpdateLink(Link link)
        {
            string activeStr = (link.active == true) ? "1" : "0";
            var query = "UPDATE Link SET Name = '" + EscapeSqlText(link.name) +
                        "', Active = " + activeStr +
                        ", Priority = " + link.priority.ToString() +
                        " WHERE LinkID = " + link.controlLinkId.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Every ParameterLink row with this parameter and link pair is updated. The flags are
        /// stored as "True"/"False" text here, while CreateParameterLink stores 1/0.
        /// </summary>
        public string UpdateParameterParticipant(uint parameterID, uint linkID, bool master, bool invert)
        {
            var query = "UPDATE ParameterLink SET Master = '" + master.ToString() +
                        "', Invert = '" + invert.ToString() +
                        "' WHERE ParameterID = " + parameterID.ToString() +
                        " and LinkID = " + linkID.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        public string UpdateControlParticipant(uint controlParameterID, uint linkID, bool master, bool invert)
        {
            var query = "UPDATE ControlLink SET Master = '" + master.ToString() +
                        "', Invert = '" + invert.ToString() +
                        "' WHERE ControlParameterID = " + controlParameterID.ToString() +
                        " and LinkID = " + linkID.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// PresetLinkTypeID is part of the match, so the same preset joined to one link under
        /// different types is updated separately.
        /// </summary>
        public string UpdatePresetParticipant(uint presetID, uint linkID, uint presetLinkTypeID, bool master, bool invert)
        {
            var query = "UPDATE PresetInLink SET Master = '" + master.ToString() +
                        "', Invert = '" + invert.ToString() +
                        "' WHERE PresetID = " + presetID.ToString() +
                        " and LinkID = " + linkID.ToString() +
                        " and PresetLinkTypeID = " + presetLinkTypeID.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        public string UpdatePresetGroupParticipant(uint presetGroupParameterID, uint linkID, bool master)
        {
            var query = "UPDATE PresetGroupInLink SET Master = '" + master.ToString() +
                        "' WHERE PresetGroupID = " + presetGroupParameterID.ToString() +
                        " and LinkID = " + linkID.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        public string UpdateSelectorItem(Link.SelectorItem selectorItem)
        {
            string query = "UPDATE SelectorItem SET Name = '" + EscapeSqlText(selectorItem.name) + "', Sequence = " + selectorItem.sequence.ToString() +
                           " WHERE SelectorItemID = " + selectorItem.selectorItemId.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Removes the link's selector items, its Link row and its rows in all four participant
        /// tables in one six-statement string. The Link object itself is not changed.
        /// </summary>
        public string DeleteLink(Link link)
        {
            string query = "DELETE FROM SelectorItem WHERE LinkID = " + link.controlLinkId.ToString() + ";" +
                           "DELETE FROM Link WHERE LinkID = " + link.controlLinkId.ToString() + ";" +
                           "DELETE FROM ParameterLink WHERE LinkID = " + link.controlLinkId.ToString() + ";" +
                           "DELETE FROM ControlLink WHERE LinkID = " + link.controlLinkId.ToString() + ";" +
                           "DELETE FROM PresetInLink WHERE LinkID = " + link.controlLinkId.ToString() + ";" +
                           "DELETE FROM PresetGroupInLink WHERE LinkID = " + link.controlLinkId.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Deletes every ParameterLink row for this link and parameter pair. link.blockParameters
        /// is left as it is.
        /// </summary>
        public string DeleteParameterLink(Link link, Parameter parameter)
        {
            string query = "DELETE FROM ParameterLink WHERE LinkID = " + link.controlLinkId.ToString() + " AND ParameterID = " +
                           parameter.parameterId.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Deletes every preset row for this pair regardless of PresetLinkTypeID.
        /// </summary>
        public string DeletePresetLink(Link link, uint presetID)
        {
            string query = "DELETE FROM PresetInLink WHERE LinkID = " + link.controlLinkId.ToString() + " AND PresetID = " +
                           presetID.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Deletes every ControlLink row for this link and control pair. link.controlParameters is
        /// left as it is.
        /// </summary>
        public string DeleteControlLink(Link link, Device.ControlParameter controlParameter)
        {
            string query = "DELETE FROM ControlLink WHERE LinkID = " + link.controlLinkId.ToString() + " AND ControlParameterID = " +
                           controlParameter.controlParameterId.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Deletes every PresetGroupInLink row for this link and group pair.
        /// </summary>
        public string DeletePresetGroupLink(Link link, PresetGroup presetGroup)
        {
            string query = "DELETE FROM PresetGroupInLink WHERE LinkID = " + link.controlLinkId.ToString() + " AND PresetGroupID = " +
                           presetGroup.presetGroupId.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Matches by item ID alone, so the owning link is not needed.
        /// </summary>
        public string DeleteSelectorItem(Link.SelectorItem selectorItem)
        {
            string query = "DELETE FROM SelectorItem WHERE SelectorItemID = " + selectorItem.selectorItemId.ToString() + ";";
            ExecuteSQL(query);
            return query;
        }

        /// <summary>
        /// Reinserts the Link row under its existing ID and name, but Active is always written as
        /// 'false' and Priority as 0, whatever the object holds. UpdateLink can afterwards write
        /// the object's real Active and Priority values.
        /// </summary>
        public void ReCreateLink(Link link)
        {
            link.sql = "INSERT INTO Link(LinkID, ControlTypeID, Name, Active, Priority, System) VALUES(" +
                link.controlLinkId.ToString() + ", " +
                ((int) link.linkType).ToString() + ", '" +
                EscapeSqlText(link.name) + "', 'false', 0, 'false');";

            ExecuteSQL(link.sql);
        }

        /// <summary>
        /// Uses the parameter's own parameterLinkId, such as the one set by CreateParameterLink,
        /// instead of drawing a new ID, and does not add the parameter to the link's list.
        /// </summary>
        public string ReCreateParameterLink(ref Link link, Parameter parameter)
        {
            string masterStr = (parameter.linkMaster == true) ? "1" : "0";
            string invertStr = (parameter.linkInvert == true) ? "1" : "0";

            var query = "INSERT INTO ParameterLink (ParameterLinkID, LinkID, ParameterID, Master, SelectionTypeID, Invert) " +
              "VALUES (" + parameter.parameterLinkId.ToString() + ", " + link.controlLinkId.ToString() + ", " + parameter.parameterId.ToString() + 
              ", " + masterStr + ", " + parameter.linkSelectionTypeID.ToString() + ", " + invertStr + ");";

            ExecuteSQL(query);

            return query;
        }

        /// <summary>
        /// Uses control.controlLinkId, the ControlLink row ID set by CreateControlLink, not the
        /// Link's own ID.
        /// </summary>
        public string ReCreateControlLink(ref Link link, Device.ControlParameter control)
        {
            var query = "INSERT INTO ControlLink (ControlLinkID, LinkID, ControlParameterID, Master, Invert) " +
                        "VALUES (" + control.controlLinkId.ToString() + ", " + link.controlLinkId.ToString() + ", " + control.controlParameterId.ToString() +
                        ", '" + control.linkMaster.ToString() + "', '" + control.linkInvert.ToString() + "');";

            ExecuteSQL(query);

            return query;
        }

    }
}
