/*
 * Builds and keeps a WPF tree of destinations (groups, speakers and common destinations) from a
 * set of registered data views, and writes user edits of checking, volume and muting back into
 * those views. Init registers the views and publishes the root collection m_Items as Data. Each
 * data-change notification then either patches check states for one changed session-destination
 * row or rebuilds the tree through AssemblySpeakers, AssemblyDests and AssemblyStates, in that
 * order. Three dictionaries index the tree items so that a reload updates existing items in place
 * rather than recreating them. Item property changes come back through DestinationItemChanged,
 * which the ass flag gates so that check states set during assembly are not treated as user
 * actions.
 */
namespace ZenvoFenUtils.Destinations
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Windows;
    using CommonUtils;
    using Wrapper;

    #endregion

    /// <summary>
    /// Speakers 
    /// </summary>
    public class DestinationsSource : DbWpfCommonSource
    {
        /// <summary>
        /// Names of the common-destination views, used both when registering them in Init and when
        /// reading them back in AssemblySpeakers and AssemblyStates.
        /// </summary>
        private const string TableNameCommonDest = "COMMON_DEST";
        private const string TableNameCommonDestInfo = "COMMON_DEST_INFO";

        #region Properties

        /// <summary>
        /// Handler type for AssignDoneDb; the subscriber receives a callback it can invoke with a
        /// bool result.
        /// </summary>
        public delegate void AssignDoneDBDel(WrapperBoolDel done);
        /// <summary>
        /// Static, so subscribers hear from every DestinationsSource instance; raised from
        /// AssignDone, which AssignDestsToSession passes to Accessor.Begin.
        /// </summary>
        public static event AssignDoneDBDel AssignDoneDb;

        /// <summary>
        /// Root collection of the tree; Init publishes it as Data, so adding or removing here
        /// changes the displayed top level directly.
        /// </summary>
        private DbWpfCollection m_Items;
        /// <summary>
        /// Every group item by its GroupId, whether it sits at the root or inside another group;
        /// this is where parents are found when children are attached.
        /// </summary>
        private Dictionary<decimal, DestinationItem> m_Groups;
        /// <summary>
        /// Speaker items keyed by ComputeHash(SpeakerId, parent group, type), so a speaker assigned
        /// to several groups has one item per group.
        /// </summary>
        private Dictionary<long, DestinationItem> m_Speakers;
        /// <summary>
        /// Common-destination items, keyed the same way as m_Speakers.
        /// </summary>
        private Dictionary<long, DestinationItem> m_CommonDests;
        /// <summary>
        /// LOC_DESTS view cached on each full reload in DbDataChanged; GetDest and GetLocDestRow
        /// read it when the user checks or unchecks items, so before the first full reload it is
        /// null and those lookups find nothing.
        /// </summary>
        private DataView m_LocDests;

        /// <summary>
        /// Parameter name given to Init; it is resolved through Accessor.FormatParam each time
        /// SessionId is read, so the id follows the current parameter value.
        /// </summary>
        private string m_SessionIdPar;
        /// <summary>
        /// Current session id parsed from the parameter, or -1 when it does not parse as a decimal;
        /// AssignDestsToSession writes nothing while it is -1.
        /// </summary>
        private decimal SessionId
        {
            get
            {
                // FormatParam turns the stored parameter name into its current text before
                // parsing.
                string pom = Accessor.FormatParam(this.m_SessionIdPar);
                decimal value = -1;
                if (decimal.TryParse(pom, out value))
                {
                    return value;
                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// Set to false while AssemblyDests applies check states; DestinationItemChanged acts on
        /// IsChecked changes only while it is true.
        /// </summary>
        bool ass = true;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        public DestinationsSource(DbWpfView view)
            : base(view)
        {
            // The collections are created here rather than in Init, so Exit can clear them even if
            // Init never ran.
            m_Items = new DbWpfCollection();
            m_Groups = new Dictionary<decimal, DestinationItem>();
            m_Speakers = new Dictionary<long, DestinationItem>();
            m_CommonDests = new Dictionary<long, DestinationItem>();
        }

        /// <summary>
        /// Initialization
        /// </summary>
        /// <param name="groups"></param>
        /// <param name="speakers"></param>
        /// <param name="speakersRec"></param>
        /// <param name="serverSession"></param>
        /// <param name="serverSessionInfo"></param>
        public void Init(string sessionIdPar, int groups, int speakers, int speakersRec, int speakersInfo,
            int locDests, int locDestsInfo, int dests, int destsInfo, int serverSession, int serverSessionInfo, int commonDest, int commonDestInfo)
        {
            // Base initialisation runs before any view is registered.
            base.Init();
            this.m_SessionIdPar = sessionIdPar;

#pragma warning disable 618
            base.AddDataView(groups, "GROUPS", true, new DbAssignColumn("GroupId", typeof(decimal)),
                new DbAssignColumn("pName", typeof(string)),
                new DbAssignColumn("Flags_MUTE", typeof(bool)),
                new DbAssignColumn("Volume", typeof(decimal)));
            // RECS links a group to a member: GroupId is the group, Id is the member, and a Type
            // column, read in GetSpeakerRecs and GetCommonRecs, tells SPEAKER from COMMON_DST.
            base.AddDataView(speakersRec, "RECS", true, new DbAssignColumn("GroupId", typeof(decimal)),
                new DbAssignColumn("Id", typeof(decimal)));
            base.AddDataView(speakers, "SPEAKERS", true, new DbAssignColumn("pName", typeof(string)),
                new DbAssignColumn("Flags_MUTE", typeof(bool)),
                new DbAssignColumn("Volume", typeof(decimal)));
            // The common-destination views are registered under the names held in the constants,
            // so both ends of the lookup stay in step.
            base.AddDataView(commonDest, TableNameCommonDest, true, new DbAssignColumn("pName", typeof(string)));
            base.AddDataView(commonDestInfo, TableNameCommonDestInfo, true, new DbAssignColumn("State", typeof(string)));
            // LOC_DESTS holds the session's chosen destinations; its Flags_ACTIVE column drives
            // the check state of each matching tree item.
            base.AddDataView(locDests, "LOC_DESTS", true, new DbAssignColumn("DestId", typeof(decimal)),
                new DbAssignColumn("Id", typeof(decimal)),
                new DbAssignColumn("Type", typeof(string)),
                new DbAssignColumn("Flags_ACTIVE", typeof(bool)));
            base.AddDataView(locDestsInfo, "LOC_DESTS_INFO", true, new DbAssignColumn("SessionId", typeof(decimal)), new DbAssignColumn("Id", typeof(decimal)), new DbAssignColumn("Type", typeof(string)));
            base.AddDataView(dests, "DESTS", true, new DbAssignColumn("DestId", typeof(decimal)), new DbAssignColumn("Id", typeof(decimal)), new DbAssignColumn("Type", typeof(string)));
            base.AddDataView(destsInfo, "DESTS_INFO", true, new DbAssignColumn("SessionId", typeof(decimal)), new DbAssignColumn("Id", typeof(decimal)), new DbAssignColumn("Type", typeof(string)), new DbAssignColumn("State", typeof(string)));
            // SPEAKERS_INFO supplies the State text that AssemblyStates maps to each speaker's
            // display state.
            base.AddDataView(speakersInfo, "SPEAKERS_INFO", true, new DbAssignColumn("State", typeof(string)), new DbAssignColumn("pResSpkState", typeof(string)));
            base.AddDataView(serverSession, "SERVER_SESSION", true, new DbAssignColumn("pName", typeof(string)));
            // AssemblyStates reads SERVER_SESSION_INFO's State to decide whether the server
            // session is active.
            base.AddDataView(serverSessionInfo, "SERVER_SESSION_INFO", true, new DbAssignColumn("State", typeof(string)));
#pragma warning restore 618

            // Binding happens once; later passes only add to, remove from or update this same
            // collection.
            Data = m_Items;
        }

        /// <summary>
        /// Assemble collection after load data
        /// </summary>
        public void Filled()
        {
            // Tags are set bottom-up, since every child collection is walked before its owner's
            // SetTag runs; check states are applied afterwards.
            recursiveFilled(m_Items);
            AssemblyDests();
        }

        /// <summary>
        /// Post-order walk: for a group holding two speakers, both speakers get SetTag before the
        /// group does. Every item must be a DestinationItem, or the cast throws.
        /// </summary>
        public void recursiveFilled(DbWpfCollection collectionItem)
        {
            for (int i = 0; i < collectionItem.Count; i++)
            {
                DestinationItem it = ((DestinationItem)collectionItem[i]);
                recursiveFilled(it.Items);
                it.SetTag();
            }
        }

        /// <summary>
        /// Handles data change events
        /// </summary>
        /// <param name="e"></param>
        public override void DbDataChanged(SetDataEvent e)
        {
            // A deleted row in the common-destination server table triggers a cleanup command and
            // then falls through to the full reload below, so the tree reflects the deletion.
            if (e != null && e.m_Type == SetDataEventType.Deleted &&
                e.m_Row.Table.TableName == "ELLELIX_SRVT_COMMON_DSTS")
            {
                DbXmlExecutor.Execute("DeleteObsoleteLocalCommonDestinations", null);
            }

            // Fast path: an inserted or changed session-destination row only affects check states,
            // so the tree is not rebuilt.
            if (e != null && (e.m_Type == SetDataEventType.Inserted || e.m_Type == SetDataEventType.Changed) &&
                e.m_Row.Table.TableName == "loc_ELLELIX_SEST_SESSIONS_DESTS")
            {
                // Update only changed destination state
                DateTime time = DateTime.Now;
                // UpdateActiveFlag repeats the table check itself, so it can also be called
                // without this test.
                UpdateActiveFlag(e);
                TimeSpan timeDiff = DateTime.Now.Subtract(time);
                return;
            }

            // otherwise reload all data
            m_LocDests = base.GetDataView("LOC_DESTS");
            AssemblySpeakers();
            AssemblyDests();
            AssemblyStates();
        }

        private void AssemblySpeakers()
        {
            // Groups are handled first, so speakers and common destinations can be attached to
            // groups already present in m_Groups.
            DataView groups = base.GetDataView("GROUPS");
            //Find groups
            if (groups != null)
            {
                DestinationItem pomForP = null;
                decimal newPom;
                decimal oldPom;
                DestinationItem group = null;
                foreach (DataRowView row in groups)
                {
                    // A known group gets its display values refreshed, and it is moved when its
                    // ParentGroupId has changed; -1 means the root.
                    if (m_Groups.ContainsKey((decimal)row["GroupId"]))
                    {
                        pomForP = m_Groups[(decimal)row["GroupId"]];
                        pomForP.Text = (string)row["pName"];
                        pomForP.Volume = Convert.ToInt32(row["volume"]);
                        pomForP.Muted = (bool)row["Flags_MUTE"];

                        //tady se uskutecnuje hledani podle parent group id
                        if ((decimal)row["ParentGroupId"] != pomForP.ParentGroupId)
                        {
                            // The group is first attached to the new parent, or the root for -1,
                            // then detached from the old one, or the root. For example, a group
                            // moving from parent 3 to the root is added to m_Items and then
                            // removed from group 3's Items.
                            newPom = (decimal)row["ParentGroupId"];
                            oldPom = pomForP.ParentGroupId; ;
                            if (newPom != -1)
                            {
                                if (AddToGroupNew(pomForP, newPom))
                                {
                                    pomForP.ParentGroupId = newPom;
                                }

                            }
                            else
                            {
                                // Putting the group back at the root also resets its stored parent
                                // to -1.
                                m_Items.Add(pomForP);
                                pomForP.ParentGroupId = -1;

                            }

                            if (oldPom != -1)
                            {
                                RemoveFromOld(pomForP, oldPom);
                            }
                            else
                            {
                                m_Items.Remove(pomForP);
                            }
                        }

                    }
                    else if (((string)row["Type"]) != "DEST")
                    {
                        // An unknown row whose Type is not DEST becomes a new group. A child group
                        // is created only if its parent is already in m_Groups; when the view
                        // lists a child before its parent, group stays null, nothing is recorded,
                        // and the child is created on a later reload once the parent exists.
                        group = null;
                        if ((decimal)row["ParentGroupId"] == -1)
                        {
                            // A root group is created with parent -1 and goes straight into
                            // m_Items.
                            m_Items.Add(group = new DestinationItem(this, DestinationItem.Type.GROUP, (decimal)row["GroupId"],
                                  (string)row["pName"], (decimal)row["GroupId"], Convert.ToInt32((decimal)row["Volume"]), (bool)row["Flags_MUTE"], -1, DestinationItemChanged));
                        }
                        else if (m_Groups.ContainsKey((decimal)row["ParentGroupId"]))
                        {
                            DestinationItem parent = m_Groups[(decimal)row["ParentGroupId"]];
                            // A child group is built and handed to its parent in one step; its
                            // ParentGroupId is set only when the attach succeeds.
                            if (AddToGroupNew(group = new DestinationItem(this, DestinationItem.Type.GROUP, (decimal)row["GroupId"],
                                 (string)row["pName"], (decimal)row["GroupId"], Convert.ToInt32((decimal)row["Volume"]), (bool)row["Flags_MUTE"], (decimal)row["ParentGroupId"], DestinationItemChanged),
                                 (decimal)row["ParentGroupId"]))
                            {
                                group.ParentGroupId = (decimal)row["ParentGroupId"];
                            }

                        }
                        if (group != null)
                        {
                            // Recording the group lets later rows use it as a parent, and makes
                            // the next reload take the update path instead of creating it again.
                            m_Groups.Add((decimal)row["GroupId"], group);
                        }
                    }
                }
                // Groups missing from the view are dropped only after all rows are processed, so
                // moves above see both old and new parents.
                DeleteObsoleteGroups(groups);
            }

            // Speakers are resolved per group assignment from RECS, so each pairing of a speaker
            // with a group gets its own item.
            DataView speakers = base.GetDataView("SPEAKERS");
            DataView recs = base.GetDataView("RECS");
            if (speakers != null && recs != null)
            {
                DataRow[] assignedRecs;
                foreach (DataRowView row in speakers)
                {
                    // Example: speaker 7 with RECS rows for groups 2 and 4 yields two items, one
                    // in each group; with no RECS rows it gets a single root item with parent -1.
                    assignedRecs = GetSpeakerRecs(recs, (decimal)row["SpeakerId"]);

                    if (assignedRecs.Length > 0)
                    {
                        // The speaker is now assigned to a group, so any root item left from when
                        // it was unassigned is removed before its group items are solved.
                        RemoveUnassociatedSpeaker(row.Row);

                        foreach (DataRow rec in assignedRecs)
                        {
                            // Each assignment is solved separately; an existing key only updates
                            // that item.
                            SolveSpeaker(row.Row, (decimal)rec["GroupId"]);
                        }
                    }
                    else // unassigned
                    {
                        SolveSpeaker(row.Row, -1);
                    }
                }
                // Items whose speaker or assignment has vanished are removed after all current
                // rows are solved, so items just created or updated are kept.
                DeleteObsoleteSpeakers(speakers, recs);
            }

            // Common destinations follow the same per-assignment pattern, but a stale root item is
            // removed by CommonExists during DeleteObsoleteCommonDests rather than up front.
            DataView commonDests = base.GetDataView(TableNameCommonDest);
            if (commonDests != null && recs != null)
            {
                DataRow[] assignedRecs;
                foreach (DataRowView row in commonDests)
                {
                    // Matches RECS rows of Type COMMON_DST whose Id is this destination's
                    // CommonDstId.
                    assignedRecs = GetCommonRecs(recs, (decimal)row["CommonDstId"]);

                    if (assignedRecs.Length > 0)
                    {
                        foreach (DataRow rec in assignedRecs)
                        {
                            SolveCommon(row.Row, (decimal)rec["GroupId"]);
                        }
                    }
                    else // unassigned
                    {
                        SolveCommon(row.Row, -1);
                    }
                }
                DeleteObsoleteCommonDests(commonDests, recs);
            }
        }

        /// <summary>
        /// Removes a speaker's root (unassigned) item, found through the key built with parent -1,
        /// from both m_Speakers and the top level of m_Items.
        /// </summary>
        private void RemoveUnassociatedSpeaker(DataRow speakerRow)
        {
            long hash = ComputeHash((decimal)speakerRow["SpeakerId"], -1, ((int)DestinationItem.Type.SPEAKER).GetHashCode());
            DestinationItem item;
            if (m_Speakers.ContainsKey(hash))
            {
                m_Speakers.Remove(hash);

                // Searches only the top-level items by type and DestId, because unassigned
                // speakers live there.
                item = m_Items.FirstOrDefault(d => d is DestinationItem && ((DestinationItem)d).DestType == DestinationItem.Type.SPEAKER
                        && ((DestinationItem)d).DestId == (decimal)speakerRow["SpeakerId"]) as DestinationItem;
                if (item != null) m_Items.Remove(item);
            }
        }

        /// <summary>
        /// Walks a snapshot of the keys, since removing from a dictionary while enumerating it
        /// would throw. A removed group is detached from the root, or from its parent group's
        /// children.
        /// </summary>
        private void DeleteObsoleteGroups(DataView view)
        {
            decimal[] ids = m_Groups.Keys.ToArray();
            for (int i = ids.Length - 1; i > -1; i--)
            {
                if (!GroupExists(view, "GroupId", ids[i]))
                {
                    DestinationItem item = m_Groups[ids[i]];
                    m_Groups.Remove(ids[i]);
                    if (item.ParentGroupId == -1)
                    {
                        m_Items.Remove(item);
                    }
                    else
                    {
                        m_Groups[item.ParentGroupId].Items.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan of the view; true at the first row whose column equals the value, false for
        /// an empty view.
        /// </summary>
        private bool GroupExists(DataView view, string id, decimal value)
        {
            foreach (DataRowView row in view)
            {
                if ((decimal)row[id] == value)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Attaches the item under the group keyed parentKey; returns false and leaves the item
        /// where it is when that group is unknown.
        /// </summary>
        private bool AddToGroupNew(DestinationItem item, decimal parentKey)
        {
            if (m_Groups.ContainsKey(parentKey))
            {
                DestinationItem parent = m_Groups[parentKey];
                parent.AddChild(item);
                return true;
            }
            return false;

        }
        /// <summary>
        /// Detaches the item from the group keyed parentKey; returns false, changing nothing, when
        /// the group is unknown.
        /// </summary>
        private bool RemoveFromOld(DestinationItem item, decimal parentKey)
        {
            if (m_Groups.ContainsKey(parentKey))
            {
                DestinationItem parent = m_Groups[parentKey];
                parent.Items.Remove(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Update-or-insert by key: an existing item only gets its name, volume and mute refreshed,
        /// so its place in the tree and its check state survive a reload.
        /// </summary>
        private void SolveSpeaker(DataRow speakerRow, decimal parentId)
        {
            long hash = ComputeHash((decimal)speakerRow["SpeakerId"], parentId, ((int)DestinationItem.Type.SPEAKER).GetHashCode());

            if (m_Speakers.ContainsKey(hash))  // solve only change in properties
            {
                DestinationItem pom = m_Speakers[hash];
                pom.Text = (string)speakerRow["pName"];
                // The row holds Volume as a decimal and the item takes a 16-bit integer; Convert
                // throws if the value is outside that range.
                pom.Volume = Convert.ToInt16((decimal)speakerRow["Volume"]);
                pom.Muted = (bool)speakerRow["Flags_MUTE"];
            }
            else //add new one
            {
                DestinationItem newItem = AddNewSpeaker(speakerRow, hash, parentId);
                // The new item is indexed under the same key it was created with, so the next
                // reload takes the update branch.
                m_Speakers.Add(hash, newItem);
            }
        }

        /// <summary>
        /// Same as SolveSpeaker for common destinations, but volume and mute are forced to 0 and
        /// true on every update instead of being read from the row.
        /// </summary>
        private void SolveCommon(DataRow commonRow, decimal parentId)
        {
            long hash = ComputeHash((decimal)commonRow["CommonDstId"], parentId, ((int)DestinationItem.Type.COMMON_DST).GetHashCode());

            if (m_CommonDests.ContainsKey(hash))  // solve only change in properties
            {
                DestinationItem pom = m_CommonDests[hash];
                pom.Text = (string)commonRow["pName"];
                pom.Volume = 0;
                pom.Muted = true;
            }
            else //add new one
            {
                DestinationItem newItem = AddNewCommon(commonRow, hash, parentId);
                m_CommonDests.Add(hash, newItem);
            }
        }

        /// <summary>
        /// Creates a speaker item and places it under the group when parentId is known in m_Groups,
        /// otherwise at the root with ParentGroupId -1. The key is handed to the item, and
        /// SetSpeakerVolume and SetSpeakerMuted later read it back from the item's Value.
        /// </summary>
        private DestinationItem AddNewSpeaker(DataRow speakerRow, long hash, decimal parentId)
        {
            DestinationItem group = null;
            // When the group id is not in m_Groups, the item falls back to the root even though
            // its key still carries parentId.
            if (parentId != -1 && m_Groups.ContainsKey(parentId))
            {
                group = m_Groups[parentId];
            }
            DestinationItem item = new DestinationItem(this, DestinationItem.Type.SPEAKER, (decimal)speakerRow["SpeakerId"], (string)speakerRow["pName"],
                hash, Convert.ToInt16((decimal)speakerRow["Volume"]), (bool)speakerRow["Flags_MUTE"], group == null ? -1 : (decimal)group.Value, DestinationItemChanged);

            // A grouped item is added through AddChild, a root item straight into m_Items.
            if (group == null) m_Items.Add(item); else group.AddChild(item);

            return item;
        }

        /// <summary>
        /// Same placement rules as AddNewSpeaker; a common destination always starts with volume 0
        /// and muted.
        /// </summary>
        private DestinationItem AddNewCommon(DataRow commonRow, long hash, decimal parentId)
        {
            DestinationItem group = null;
            if (parentId != -1 && m_Groups.ContainsKey(parentId))
            {
                group = m_Groups[parentId];
            }
            DestinationItem item = new DestinationItem(this, DestinationItem.Type.COMMON_DST, (decimal)commonRow["CommonDstId"], (string)commonRow["pName"],
                hash, 0, true, group == null ? -1 : (decimal)group.Value, DestinationItemChanged);

            if (group == null)
                m_Items.Add(item);
            else
                group.AddChild(item);

            return item;
        }

        /// <summary>
        /// Copies the view into a new table with ToTable and returns the RECS rows of Type SPEAKER
        /// whose Id equals the speaker id. The rows belong to that copy and are only read here.
        /// Field&lt;decimal&gt; throws on a DBNull Id.
        /// </summary>
        private DataRow[] GetSpeakerRecs(DataView recs, decimal speakerId)
        {
            DataTable recsTable = recs.ToTable();
            var enumRows = from p in recsTable.AsEnumerable()
                           where p.Field<decimal>("Id") == speakerId && p.Field<string>("Type") == "SPEAKER"
                           select p;

            return enumRows.ToArray();
        }

        /// <summary>
        /// Same as GetSpeakerRecs, for Type COMMON_DST.
        /// </summary>
        private DataRow[] GetCommonRecs(DataView recs, decimal commonId)
        {
            DataTable recsTable = recs.ToTable();
            var enumRows = from p in recsTable.AsEnumerable()
                           where p.Field<decimal>("Id") == commonId && p.Field<string>("Type") == "COMMON_DST"
                           select p;

            return enumRows.ToArray();
        }

        /// <summary>
        /// Checks every known speaker item against the current views by unpacking its key; items
        /// that fail the check are removed from m_Speakers and from wherever they sit in the tree.
        /// </summary>
        private void DeleteObsoleteSpeakers(DataView spekaers, DataView speakersRecs)
        {
            long[] ids = m_Speakers.Keys.ToArray();

            for (int i = ids.Length - 1; i > -1; i--)
            {
                decimal speakerId = -1;
                decimal parentId = -1;

                SpreadHash(ids[i], out speakerId, out parentId);
                // A packed parent of 0 stands for unassigned, because ComputeHash stores -1 as 0.
                parentId = parentId == 0 ? -1 : parentId; //groups are not counted for unassigned

                if (!SpeakerExists(spekaers, speakersRecs, speakerId, parentId))
                {
                    DestinationItem item = m_Speakers[ids[i]];
                    m_Speakers.Remove(ids[i]);
                    if (item.ParentGroupId == -1)
                        m_Items.Remove(item);
                    else
                        RemoveFromOld(item, item.ParentGroupId);
                }
            }
        }

        /// <summary>
        /// Same cleanup as DeleteObsoleteSpeakers, for common destinations.
        /// </summary>
        private void DeleteObsoleteCommonDests(DataView commonDests, DataView commonRecs)
        {
            long[] ids = m_CommonDests.Keys.ToArray();

            for (int i = ids.Length - 1; i > -1; i--)
            {
                decimal commonId = -1;
                decimal parentId = -1;

                SpreadHash(ids[i], out commonId, out parentId);
                parentId = parentId == 0 ? -1 : parentId; //groups are not counted for unassigned

                if (!CommonExists(commonDests, commonRecs, commonId, parentId))
                {
                    DestinationItem item = m_CommonDests[ids[i]];
                    m_CommonDests.Remove(ids[i]);
                    if (item.ParentGroupId == -1)
                        m_Items.Remove(item);
                    else
                        RemoveFromOld(item, item.ParentGroupId);
                }
            }
        }

        /// <summary>
        /// An item survives when its speaker row still exists and, for a grouped item, a SPEAKER
        /// row in RECS still links it to that group. An unassigned item (parentId -1) survives
        /// whenever the speaker exists; RemoveUnassociatedSpeaker handles the case where the
        /// speaker gains a group.
        /// </summary>
        private bool SpeakerExists(DataView speakers, DataView speakersRecs, decimal speakerId, decimal parentId)
        {
            DataTable speakerTable = speakers.ToTable();
            var enumRows = from p in speakerTable.AsEnumerable()
                           where p.Field<decimal>("SpeakerId") == speakerId
                           select p;

            // Count enumerates the whole query, which is only used as an emptiness check.
            if (enumRows.Count() == 0) return false; //if speaker is deleted

            if (parentId == -1) return true;

            speakerTable = speakersRecs.ToTable();
            var enumRecsRows = from p in speakerTable.AsEnumerable()
                               where p.Field<decimal>("Id") == speakerId && p.Field<decimal>("GroupId") == parentId && p.Field<string>("Type") == "SPEAKER"
                               select p;

            if (enumRecsRows.Count() == 0) return false; //if rec is deleted

            return true;
        }

        /// <summary>
        /// Like SpeakerExists, except that an unassigned item survives only while the common
        /// destination has no RECS rows at all, so assigning it to a group drops its root item on
        /// the next reload.
        /// </summary>
        private bool CommonExists(DataView commonDests, DataView commonRecs, decimal commonId, decimal parentId)
        {
            DataTable commonTable = commonDests.ToTable();
            var enumRows = from p in commonTable.AsEnumerable()
                           where p.Field<decimal>("CommonDstId") == commonId
                           select p;

            if (enumRows.Count() == 0) return false; //if speaker is deleted

            // A root item is kept only while no assignment exists for this destination.
            if (parentId == -1) return GetCommonRecs(commonRecs, commonId).Length == 0;

            commonTable = commonRecs.ToTable();
            var enumRecsRows = from p in commonTable.AsEnumerable()
                               where p.Field<decimal>("Id") == commonId && p.Field<decimal>("GroupId") == parentId && p.Field<string>("Type") == "COMMON_DST"
                               select p;

            if (enumRecsRows.Count() == 0) return false; //if rec is deleted

            return true;
        }

        /// <summary>
        /// Packs three values into one long: the id shifted left 36 bits, the parent group shifted
        /// left 8 bits with -1 stored as 0, and the type's int hash code, which for an int is the
        /// value itself, in the low byte. Example with a type value of 1: id 5, parent 3 gives
        /// 343597383680 + 768 + 1 = 343597384449. Convert.ToSByte throws for a type value outside
        /// -128..127.
        /// </summary>
        private long ComputeHash(decimal id, decimal parentValue, int uniqueId)
        {
            long Hash = 0;
            Hash += Convert.ToInt64(id) << 36;//first 28bits
            Hash += Convert.ToInt64(parentValue == -1 ? 0 : parentValue) << 8;
            Hash += Convert.ToSByte(uniqueId);

            return Hash;
        }

        /// <summary>
        /// Reverses ComputeHash: the bits from 36 up give the id, and bits 8 to 35 give the parent.
        /// For 343597384449 this yields id 5 and parent 3. The type byte is discarded, and an
        /// unassigned parent comes back as 0, not -1.
        /// </summary>
        private void SpreadHash(long hash, out decimal speakerId, out decimal parentId)
        {
            speakerId = (decimal)(hash >> 36);//first 28bits
            parentId = (decimal)((hash >> 8) & 0xFFFFFFF);
        }

        /// <summary>
        /// Applies one changed LOC_DESTS row. Every tree item of that type and id takes the row's
        /// Flags_ACTIVE as its check state, its ancestors' three-state check is recomputed, and its
        /// tag text is set from the flag.
        /// </summary>
        private void UpdateActiveFlag(SetDataEvent e)
        {
            DataView speakersLocalDests = GetDataView("LOC_DESTS");
            DataView speakersLocalDestsInfo = GetDataView("LOC_DESTS_INFO");

            if (e != null && (e.m_Type == SetDataEventType.Inserted || e.m_Type == SetDataEventType.Changed) &&
                e.m_Row.Table.TableName == "loc_ELLELIX_SEST_SESSIONS_DESTS")
            {
                // FindItem returns null for an unknown type or an unknown group, and can return an
                // empty list for speakers and common destinations.
                List<DestinationItem> changedItems = FindItem(e.m_Row["Type"].ToString(), (decimal)e.m_Row["Id"]);
                if (changedItems != null)
                {
                    foreach (DestinationItem item in changedItems)
                    {
                        SetChecked(item, speakersLocalDests, (bool)e.m_Row["Flags_ACTIVE"]);
                        if (item.Parent != null)
                        {
                            // Ancestors are recomputed from their children, so a single leaf
                            // change can turn its parent indeterminate.
                            SetParentChecked((DestinationItem)item.Parent, speakersLocalDests);
                        }
                        // Items left indeterminate (null) keep their previous tag.
                        if (item.IsChecked != null)
                        {
                            item.IsCheckedTag = National.GetText((bool)e.m_Row["Flags_ACTIVE"] ? "DESTINATION_NOT_TRANSMITT" : "DESTINATION_TRANSMITT");//change tag
                        }
                    }
                }

                return;
            }
        }

        /// <summary>
        /// Sets check states for the whole tree from LOC_DESTS; ass is false while it runs, so the
        /// resulting IsChecked changes are not handled as user actions in DestinationItemChanged.
        /// </summary>
        private void AssemblyDests()
        {
            ass = false;
            DataView speakersLocalDests = GetDataView("LOC_DESTS");
            DataView speakersLocalDestsInfo = GetDataView("LOC_DESTS_INFO");
            DataView serverDests = GetDataView("DESTS");
            DataView serverDestsInfo = GetDataView("DESTS_INFO");

            if (speakersLocalDests == null) return;

            foreach (DataRowView localDest in speakersLocalDests)
            {
                // One destination row can match several items, for example a speaker placed in two
                // groups, and each copy gets the same check state.
                List<DestinationItem> item = FindItem(localDest["Type"].ToString(), (decimal)localDest["Id"]);
                if (item != null)
                {
                    foreach (DestinationItem dest in item)
                    {
                        SetChecked(dest, speakersLocalDests, (bool)localDest["Flags_ACTIVE"]);
                        if (dest.Parent != null)
                        {
                            SetParentChecked((DestinationItem)dest.Parent, speakersLocalDests);
                        }
                        if (dest.IsChecked != null)
                        {
                            // An active row selects DESTINATION_NOT_TRANSMITT and an inactive one
                            // DESTINATION_TRANSMITT, the same keys DestinationItemChanged uses for
                            // a checked and an unchecked item.
                            dest.IsCheckedTag = National.GetText((bool)localDest["Flags_ACTIVE"] ? "DESTINATION_NOT_TRANSMITT" : "DESTINATION_TRANSMITT");//change tag
                        }
                    }
                }
            }
            ass = true;
        }

        /// <summary>
        /// The type strings match the DestinationItem.Type names, which GetDest compares against
        /// through DestType.ToString().
        /// </summary>
        private List<DestinationItem> FindItem(string type, decimal id)
        {
            if (type == "SPEAKER")
            {
                return FindSpeaker(id);
            }
            else if (type == "GROUP")
            {
                return FindGroup(id);
            }
            else if (type == "COMMON_DST")
            {
                return FindCommon(id);
            }

            return null;
        }

        /// <summary>
        /// Unpacks every speaker key and collects the items whose id matches, so every group copy
        /// of a speaker is returned; the list is empty when none match.
        /// </summary>
        private List<DestinationItem> FindSpeaker(decimal id)
        {
            List<DestinationItem> items = new List<DestinationItem>();
            long[] ids = m_Speakers.Keys.ToArray();
            for (int i = ids.Length - 1; i > -1; i--)
            {
                decimal speakerId = -1;
                decimal destId = -1;

                SpreadHash(ids[i], out speakerId, out destId);
                destId = destId == 0 ? -1 : destId; //groups are not counted for unassigned

                if (speakerId == id)
                {
                    items.Add(m_Speakers[ids[i]]);
                }
            }

            return items;
        }

        /// <summary>
        /// Same as FindSpeaker, over m_CommonDests.
        /// </summary>
        private List<DestinationItem> FindCommon(decimal id)
        {
            List<DestinationItem> items = new List<DestinationItem>();
            long[] ids = m_CommonDests.Keys.ToArray();
            for (int i = ids.Length - 1; i > -1; i--)
            {
                decimal commonId = -1;
                decimal destId = -1;

                SpreadHash(ids[i], out commonId, out destId);
                destId = destId == 0 ? -1 : destId; //groups are not counted for unassigned

                if (commonId == id)
                {
                    items.Add(m_CommonDests[ids[i]]);
                }
            }

            return items;
        }

        /// <summary>
        /// Each group has a single item, keyed directly by GroupId; returns null when the group is
        /// unknown.
        /// </summary>
        private List<DestinationItem> FindGroup(decimal id)
        {
            if (m_Groups.ContainsKey(id))
            {
                return new List<DestinationItem>() { m_Groups[id] };
            }

            return null;
        }

        /// <summary>
        /// First SPEAKERS_INFO row for the speaker, or null when the view is missing or holds no
        /// such row.
        /// </summary>
        private DataRow FindSpeakerInfoRow(DataView speakersInfo, decimal speakerId)
        {
            if (speakersInfo != null)
            {
                foreach (DataRowView row in speakersInfo)
                {
                    if ((decimal)row["SpeakerId"] == speakerId)
                    {
                        return row.Row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// First common-destination info row for the id, or null when the view is missing or holds
        /// no such row.
        /// </summary>
        private DataRow FindCommonInfoRow(DataView commonDestsInfo, decimal commonId)
        {
            if (commonDestsInfo != null)
            {
                foreach (DataRowView row in commonDestsInfo)
                {
                    if ((decimal)row["CommonDstId"] == commonId)
                    {
                        return row.Row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// First SPEAKERS row for the speaker id, used to write volume and mute back.
        /// </summary>
        private DataRow FindSpeakerRow(DataView speakers, decimal speakerId)
        {
            if (speakers != null)
            {
                foreach (DataRowView row in speakers)
                {
                    if ((decimal)row["SpeakerId"] == speakerId)
                    {
                        return row.Row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// First GROUPS row for the group id, used to write volume and mute back.
        /// </summary>
        private DataRow FindGroupRow(DataView groups, decimal groupId)
        {
            if (groups != null)
            {
                foreach (DataRowView row in groups)
                {
                    if ((decimal)row["GroupId"] == groupId)
                    {
                        return row.Row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// First DESTS_INFO row matching both the type string and the id; null when there is none.
        /// </summary>
        private DataRow FindDestInfoRow(DataView destsInfo, string type, decimal speakerId)
        {
            if (destsInfo != null)
            {
                foreach (DataRowView row in destsInfo)
                {
                    if (((string)row["Type"]) == type && (decimal)row["Id"] == speakerId)
                    {
                        return row.Row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A group takes its check state from its children instead of from the check argument. A
        /// leaf in the indeterminate (null) state is left unchanged; otherwise the value is
        /// assigned only when it differs.
        /// </summary>
        private static void SetChecked(DestinationItem item, DataView locDests, bool check)
        {
            if (item.Items.Count > 0)
            {
                SetParentChecked(item, locDests);
                return;
            }

            if (item.IsChecked == null) return;

            if (item.IsChecked != check) item.IsChecked = check;

            return;
        }

        /// <summary>
        /// Three-state rule: all children checked gives true, any null child gives null, no checked
        /// child gives false, and a mix gives null; the result then propagates up to the root.
        /// Example: children true, false, false count 1 checked and 0 null, so the parent becomes
        /// null. A group with no children counts 0 of 0 and becomes true.
        /// </summary>
        private static void SetParentChecked(DestinationItem parentItem, DataView locDests)
        {
            int checkedChilds = parentItem.Items.Cast<DestinationItem>().Where(x => x.IsChecked == true).Count();
            int nullChilds = parentItem.Items.Cast<DestinationItem>().Where(x => x.IsChecked == null).Count();
            if (checkedChilds == parentItem.Items.Count)
            {
                parentItem.IsChecked = true;
            }
            else if (nullChilds > 0)
            {
                parentItem.IsChecked = null;
            }
            else if (checkedChilds == 0)
            {
                parentItem.IsChecked = false;
            }
            else
            {
                parentItem.IsChecked = null;
            }
            if (parentItem.Parent != null)
            {
                SetParentChecked((DestinationItem)parentItem.Parent, locDests);
            }
        }

        private static void SetGroupChecked(DbWpfCollection items, DataView locDests, bool check)
        {
            foreach (DestinationItem item in items)
            {
                if (check)
                {
                    SetChecked(item, locDests, check);
                }
                else
                {
                    SetNodeChecked(item, locDests);
                }

                if (item.DestType == DestinationItem.Type.GROUP)
                {
                    SetGroupChecked(item.Items, locDests, check);
                }
            }
        }

        private static void SetNodeChecked(DestinationItem item, DataView locDests)
        {
            DataRow row = GetDest(locDests, item.DestType.ToString(), item.DestId);
            if (row == null || !((bool)row["Flags_ACTIVE"]))
            {
                if (!GetParentChecked(item.Parent as DestinationItem, locDests))
                {
                    SetChecked(item, locDests, false);
                }
            }
        }

        /// <summary>
        /// Linear scan of the session-destination view by type name and id; null when the view is
        /// null or nothing matches.
        /// </summary>
        private static DataRow GetDest(DataView locDests, string type, decimal id)
        {
            if (locDests == null) return null;

            foreach (DataRowView row in locDests)
            {
                if (row["Type"].ToString() == type && (decimal)row["Id"] == id)
                {
                    return row.Row;
                }
            }

            return null;
        }

        private static bool GetParentChecked(DestinationItem item, DataView locDests)
        {
            if (item != null)
            {
                DataRow row = GetDest(locDests, item.DestType.ToString(), item.DestId);
                if (row != null && (bool)row["Flags_ACTIVE"])
                    return true;

                return GetParentChecked(item.Parent as DestinationItem, locDests);
            }
            return false;
        }

        private static void SetUnchecked(DbWpfCollection coll, DataView locDests)
        {
            foreach (DestinationItem item in coll)
            {
                SetNodeChecked(item, locDests);
                if (item.Items.Count > 0) SetUnchecked(item.Items, locDests);
            }
        }

        /// <summary>
        /// Routes item property changes: checking writes session destinations, while volume and
        /// mute write to the SPEAKERS or GROUPS rows.
        /// </summary>
        private void DestinationItemChanged(DbWpfCollectionItem item, DependencyPropertyChangedEventArgs e)
        {
            List<DestinationItem> changedItems;
            DestinationItem changedType;
            List<DestinationItem> changedItemsRemove;

            // Only IsChecked changes made while ass is true act here; changes set during assembly
            // pass through unhandled.
            if (e.Property == DestinationItem.IsCheckedProperty && ass)
            {
                // Checking a group passes its direct children, and AssingDests recurses further
                // into subgroups. Unchecking to false or null passes the item itself, and
                // RemoveDest descends into its children.
                if ((bool?)e.NewValue == true)
                {
                    changedItems = new List<DestinationItem>();
                    changedType = item as DestinationItem;
                    if (changedType.Items.Count > 0)
                    {
                        changedItems.AddRange(changedType.Items.Cast<DestinationItem>());
                    }
                    else
                    {
                        changedItems.Add(item as DestinationItem);
                    }
                    AssignDestsToSession(changedItems);
                }
                else
                {
                    changedItemsRemove = new List<DestinationItem>();
                    changedItemsRemove.Add((DestinationItem)item);
                    RemoveDest(changedItemsRemove);

                }
                // Re-applies LOC_DESTS to the whole tree after the rows were changed, so ancestors
                // and other copies of the same speaker match them.
                if (ass)
                {
                    AssemblyDests();
                }

                // The tag text follows the new value: false selects DESTINATION_TRANSMITT, while
                // true or null selects DESTINATION_NOT_TRANSMITT.
                DestinationItem switchItem = (DestinationItem)item;
                switchItem.IsCheckedTag = National.GetText(e.NewValue != null && ((bool?)e.NewValue).Value == false ? "DESTINATION_TRANSMITT" : "DESTINATION_NOT_TRANSMITT");//change tag
            }
            else if (e.Property == DestinationItem.VolumeProperty)
            {
                // A speaker's volume is written to its SPEAKERS row and copied to every tree item
                // of the same speaker; any other type goes through SetGroupVolume, which also
                // pushes the volume down into its descendants.
                var changedItem = item as DestinationItem;
                if (changedItem.DestType == DestinationItem.Type.SPEAKER)
                {
                    SetSpeakerVolume(changedItem, (int)e.NewValue);

                    // Copies in other groups share the speaker's row, so they are given the same
                    // value to stay consistent on screen.
                    UpdateSpeakerDestinationsData(m_Items, changedItem.DestId, d => d.Volume = (int)e.NewValue);
                }
                else
                {
                    SetGroupVolume(changedItem, (int)e.NewValue);
                }

                DbMain.CheckSaved(false);
            }
            else if (e.Property == DestinationItem.MutedProperty)
            {
                // Mute changes follow the same split as volume: speaker row plus all copies, or
                // group recursion.
                var changedItem = item as DestinationItem;
                if (changedItem.DestType == DestinationItem.Type.SPEAKER)
                {
                    SetSpeakerMuted(changedItem, (bool)e.NewValue);

                    UpdateSpeakerDestinationsData(m_Items, changedItem.DestId, d => d.Muted = (bool)e.NewValue);
                }
                else
                {
                    SetGroupMuted(changedItem, (bool)e.NewValue);
                }

                DbMain.CheckSaved(false);
            }
        }

        /// <summary>
        /// Writes are wrapped between Accessor.Begin, which receives AssignDone as its callback,
        /// and Accessor.End; with no valid session id nothing is written.
        /// </summary>
        private void AssignDestsToSession(List<DestinationItem> items)
        {
            if (SessionId != -1)
            {
                this.Accessor.Begin(AssignDone);
                AssingDests(items);
                base.Accessor.End();
            }
        }

        /// <summary>
        /// A leaf with a LOC_DESTS row gets Flags_ACTIVE set; a leaf without one gets a new
        /// session-destination row inserted for the current session. Groups are expanded into their
        /// children, so a group never gets a row of its own here.
        /// </summary>
        private void AssingDests(List<DestinationItem> items)
        {
            foreach (DestinationItem item in items)
            {
                DataRow row = GetDest(m_LocDests, item.DestType.ToString(), item.DestId);
                if (row != null && item.Items.Count == 0)
                {
                    row["Flags_ACTIVE"] = true;
                }
                else if (item.Items.Count > 0)
                {
                    AssingDests(item.Items.Cast<DestinationItem>().ToList());
                }
                else if (row == null)
                {
                    // The insert carries the session id with the item's type name and DestId, the
                    // same pair GetDest matches on later.
                    this.Accessor.Insert("loc_ELLELIX_SEST_SESSIONS_DESTS", this.SessionId.ToString(),
                        new DbColFill("Type", item.DestType.ToString()),
                        new DbColFill("Id", item.DestId));
                }
            }
        }

        /// <summary>
        /// Raises the static AssignDoneDb event, when it has subscribers, and hands over SaveDone.
        /// </summary>
        private void AssignDone()
        {
            if (AssignDoneDb != null)
            {
                AssignDoneDb(SaveDone);
            }
        }

        /// <summary>
        /// Only leaves are touched: an existing row gets Flags_ACTIVE cleared, a leaf without a row
        /// is ignored, and groups recurse into their children. No row is deleted here.
        /// </summary>
        private void RemoveDest(List<DestinationItem> items)
        {
            foreach (DestinationItem item in items)
            {
                DataRow row = GetDest(m_LocDests, item.DestType.ToString(), item.DestId);
                if (item.Items.Count == 0)
                {
                    if (row != null)
                    {
                        row["Flags_ACTIVE"] = false;

                    }
                }
                else
                {
                    RemoveDest(item.Items.Cast<DestinationItem>().ToList());
                }
            }
        }

        private bool CanRemoveDest(DestinationItem item)
        {
            if (item.Parent == null || (GetLocDestRow((DestinationItem)item.Parent) == null && CanRemoveDest((DestinationItem)item.Parent)))
                return true;
            else
                return false;
        }

        private void SaveDone(bool value)
        {
        }

        /// <summary>
        /// Same lookup as GetDest, but on the cached m_LocDests and keyed by an item; null for a
        /// missing or empty view.
        /// </summary>
        private DataRow GetLocDestRow(DestinationItem item)
        {
            if (m_LocDests == null || m_LocDests.Count == 0)
                return null;

            foreach (DataRowView row in m_LocDests)
            {
                if ((decimal)row["Id"] == item.DestId && row["Type"].ToString() == item.DestType.ToString())
                {
                    return row.Row;
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the action to every SPEAKER item with that id, descending only through GROUP
        /// items, so copies of a speaker in any group get the same value.
        /// </summary>
        private void UpdateSpeakerDestinationsData(DbWpfCollection destinations, decimal speakerId, Action<DestinationItem> action)
        {
            foreach (var d in destinations.OfType<DestinationItem>().Where(d => d.DestType == DestinationItem.Type.SPEAKER && d.DestId == speakerId))
                action(d);

            foreach (var group in destinations.OfType<DestinationItem>().Where(d => d.DestType == DestinationItem.Type.GROUP))
                UpdateSpeakerDestinationsData(group.Items, speakerId, action);
        }

        /// <summary>
        /// The speaker id comes from the item's packed key, its Value, rather than from DestId; the
        /// item is updated even when no SPEAKERS row is found.
        /// </summary>
        private void SetSpeakerVolume(DestinationItem item, int volume)
        {
            decimal speakerId = -1;
            decimal parentId = -1;

            SpreadHash((long)((DbWpfCollectionItem)item).Value, out speakerId, out parentId);

            DataRow speakerRow = this.FindSpeakerRow(GetDataView("SPEAKERS"), speakerId);

            item.Volume = volume;
            if (speakerRow != null) speakerRow["Volume"] = Convert.ToDecimal(volume);
        }

        /// <summary>
        /// Sets the group's volume, writes it to the GROUPS row when one exists, and recursively
        /// forces the same volume onto every speaker and subgroup below it; children of other types
        /// are skipped.
        /// </summary>
        private void SetGroupVolume(DestinationItem item, int volume)
        {
            item.Volume = volume;
            DataRow groupRow = this.FindGroupRow(GetDataView("GROUPS"), (decimal)((DbWpfCollectionItem)item).Value);
            if (groupRow != null) groupRow["Volume"] = Convert.ToDecimal(volume);

            if (item.Items != null && item.Items.Count > 0)
            {
                foreach (DestinationItem d in item.Items)
                {
                    if (d.DestType == DestinationItem.Type.SPEAKER)
                    {
                        SetSpeakerVolume(d, volume);
                    }
                    else if (d.DestType == DestinationItem.Type.GROUP)
                    {
                        SetGroupVolume(d, volume);
                    }
                }
            }
        }

        /// <summary>
        /// Mute counterpart of SetGroupVolume, with the same recursion and the same skipping of
        /// other child types.
        /// </summary>
        private void SetGroupMuted(DestinationItem item, bool mute)
        {
            item.Muted = mute;
            DataRow groupRow = this.FindGroupRow(GetDataView("GROUPS"), (decimal)((DbWpfCollectionItem)item).Value);
            if (groupRow != null) groupRow["Flags_MUTE"] = mute;

            if (item.Items != null && item.Items.Count > 0)
            {
                foreach (DestinationItem d in item.Items)
                {
                    if (d.DestType == DestinationItem.Type.SPEAKER)
                    {
                        SetSpeakerMuted(d, mute);
                    }
                    else if (d.DestType == DestinationItem.Type.GROUP)
                    {
                        SetGroupMuted(d, mute);
                    }
                }
            }
        }

        /// <summary>
        /// Mute counterpart of SetSpeakerVolume: the id is unpacked from the key, and the row is
        /// written only when found.
        /// </summary>
        private void SetSpeakerMuted(DestinationItem item, bool muted)
        {
            decimal speakerId = -1;
            decimal parentId = -1;

            SpreadHash((long)((DbWpfCollectionItem)item).Value, out speakerId, out parentId);

            DataRow speakerRow = this.FindSpeakerRow(GetDataView("SPEAKERS"), speakerId);

            item.Muted = muted;
            if (speakerRow != null) speakerRow["Flags_MUTE"] = muted;
        }

        /// <summary>
        /// Maps a speaker's server state text to a display state. LOGGED and TRANSMITTING map to
        /// the matching states, NOT_IN_DB, IDLE and a missing state map to Error, and any other
        /// text leaves the state unchanged.
        /// </summary>
        private void SetSpeakerState(DestinationItem item, string speakerState)
        {
            if (speakerState != null)
            {
                switch (speakerState)
                {
                    case "NOT_IN_DB":
                        item.UserState = DestinationItem.State.Error;
                        break;
                    case "IDLE":
                        item.UserState = DestinationItem.State.Error;
                        break;
                    case "LOGGED":
                        item.UserState = DestinationItem.State.Logged;
                        break;
                    case "TRANSMITTING":
                        item.UserState = DestinationItem.State.Transmitting;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                item.UserState = DestinationItem.State.Error;
            }
        }

        /// <summary>
        /// Like SetSpeakerState, except that IDLE counts as Logged for a common destination.
        /// </summary>
        private void SetCommonState(DestinationItem item, string commonState)
        {
            if (commonState != null)
            {
                switch (commonState)
                {
                    case "NOT_IN_DB":
                        item.UserState = DestinationItem.State.Error;
                        break;
                    case "IDLE":
                        item.UserState = DestinationItem.State.Logged;
                        break;
                    case "LOGGED":
                        item.UserState = DestinationItem.State.Logged;
                        break;
                    case "TRANSMITTING":
                        item.UserState = DestinationItem.State.Transmitting;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                item.UserState = DestinationItem.State.Error;
            }
        }

        /// <summary>
        /// Status for checked items: Error when globalState is false or the state text is null or
        /// empty, otherwise the same mapping as SetSpeakerState.
        /// </summary>
        private void SetDestState(DestinationItem item, bool globalState,
            string speakerState, string destState)
        {
            if (!globalState)
            {
                item.UserState = DestinationItem.State.Error;
                return;
            }

            if (String.IsNullOrEmpty(speakerState))
            {
                item.UserState = DestinationItem.State.Error;
                return;
            }

            switch (speakerState)
            {
                case "NOT_IN_DB":
                    item.UserState = DestinationItem.State.Error;
                    break;
                case "IDLE":
                    item.UserState = DestinationItem.State.Error;
                    break;
                case "LOGGED":
                    item.UserState = DestinationItem.State.Logged;
                    break;
                case "TRANSMITTING":
                    item.UserState = DestinationItem.State.Transmitting;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Depth-first walk that gives each speaker and common destination a status from its info
        /// row. Checked items go through SetDestState and the others through SetSpeakerState or
        /// SetCommonState; groups get no status of their own, but their children are visited.
        /// </summary>
        private void AssemblyStates(DbWpfCollection items, bool serverSessionActive,
            DataView speakersInfo, DataView serverDests, DataView serverDestsInfo, DataView commonDestInfo)
        {
            foreach (DestinationItem item in items)
            {
                DataRow speakersInfoRow = null;
                string speakerState = null;
                if (item.DestType == DestinationItem.Type.SPEAKER)
                {
                    speakersInfoRow = FindSpeakerInfoRow(speakersInfo, item.DestId);
                    speakerState = speakersInfoRow == null ? null : speakersInfoRow["State"].ToString();
                }
                else if (item.DestType == DestinationItem.Type.COMMON_DST)
                {
                    speakersInfoRow = FindCommonInfoRow(commonDestInfo, item.DestId);
                    speakerState = speakersInfoRow == null ? null : speakersInfoRow["State"].ToString();
                }

                // Relies on check states already set by AssemblyDests, which is why DbDataChanged
                // runs this pass last.
                if (item.IsChecked != null && item.IsChecked == true)
                {
                    if (item.DestType == DestinationItem.Type.SPEAKER)
                    {
                        DataRow serverDestInfoRow = FindDestInfoRow(serverDestsInfo, "SPEAKER", item.DestId);
                        string destState = serverDestInfoRow == null ? null : serverDestInfoRow["State"].ToString();
                        SetDestState(item, true, speakerState, destState);
                    }
                    else if (item.DestType == DestinationItem.Type.COMMON_DST)
                    {
                        DataRow serverDestInfoRow = FindDestInfoRow(serverDestsInfo, "COMMON_DST", item.DestId);
                        string destState = serverDestInfoRow == null ? null : serverDestInfoRow["State"].ToString();
                        SetDestState(item, true, speakerState, destState);
                    }
                }
                else
                {
                    if (item.DestType == DestinationItem.Type.SPEAKER)
                        SetSpeakerState(item, speakerState);
                    else if (item.DestType == DestinationItem.Type.COMMON_DST)
                        SetCommonState(item, speakerState);
                }

                if (item.Items.Count > 0)
                {
                    AssemblyStates(item.Items, serverSessionActive,
                        speakersInfo, serverDests, serverDestsInfo, commonDestInfo);
                }
            }
        }

        /// <summary>
        /// Gathers the info views and runs the tree walk only when a SERVER_SESSION row exists;
        /// without one, statuses keep their previous values.
        /// </summary>
        private void AssemblyStates()
        {
            DataRow serverSession = base.GetDataRow("SERVER_SESSION");
            DataRow serverSessionInfo =
                base.GetDataRow("SERVER_SESSION_INFO");
            DataView speakersInfo = base.GetDataView("SPEAKERS_INFO");
            DataView serverDests = base.GetDataView("DESTS");
            DataView serverDestsInfo = base.GetDataView("DESTS_INFO");
            DataView commonDestsInfo = base.GetDataView(TableNameCommonDestInfo);

            if (serverSession != null)
            {
                bool serverSessionActive = false;
                if (serverSessionInfo != null)
                {
                    // The session counts as active only for the exact text ACTIVE; a missing info
                    // row counts as inactive.
                    serverSessionActive = serverSessionInfo["State"].ToString() == "ACTIVE";
                }

                AssemblyStates(m_Items, serverSessionActive,
                    speakersInfo, serverDests, serverDestsInfo, commonDestsInfo);
            }
        }

        /// <summary>
        /// Clears the content of the source
        /// </summary>
        protected override void Exit()
        {
            // Clears the tree and all three indexes, so a later reload recreates every item;
            // m_LocDests is left as it was.
            m_Items.Clear();
            m_Groups.Clear();
            m_Speakers.Clear();
            m_CommonDests.Clear();
        }
    }
}
