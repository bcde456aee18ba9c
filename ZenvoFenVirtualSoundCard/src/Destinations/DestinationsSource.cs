/*
 * Builds a tree of destinations (groups, speakers and common destinations) from database views and
 * keeps it in step with row changes. It also writes a user's check or uncheck back as a local
 * session destination row. SetData is the entry point: a null event rebuilds everything, while a
 * row event refreshes only what the changed table feeds, in the order groups, group records,
 * speakers, commons, active flags, then states. Groups are found by id in _groups. Speakers and
 * common destinations sit in _speakers and _commonDests under a long key that packs the
 * destination id and the parent group id, so one speaker linked to two groups gets two tree items.
 * Checked state flows up from leaves through SetParentChecked, and each leaf's ActiveChanged event
 * flows back out through destination_ActiveChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Wrapper;
using ZenvoFen.VirtualSoundCard;
using ZenvoFen.VirtualSoundCard.Entities;
using System.Data;

namespace ZenvoFen.VirtualSoundCard.Destinations
{
    /// <summary>
    /// DbAssignCommon supplies AddPar and GetPar used below, and SetData is its override point for
    /// database events.
    /// </summary>
    public class DestinationsSource : DbAssignCommon
    {
        /// <summary>
        /// Root of the visible tree; it holds only top-level items, and nested items live in their
        /// parent's Items collection.
        /// </summary>
        private ObservableCollection<DestinationItem> _dests;
        /// <summary>
        /// Keyed by GroupId. A group enters here only once it has been placed in the tree, so
        /// groups still waiting for an unknown parent are absent.
        /// </summary>
        private Dictionary<decimal, DestinationItem> _groups;
        /// <summary>
        /// Keyed by ComputeHash(speaker id, group id, type code), so the same speaker under two
        /// groups has two entries and two items.
        /// </summary>
        private Dictionary<long, DestinationItem> _speakers;
        /// <summary>
        /// Keyed the same way as _speakers, using the common destination id.
        /// </summary>
        private Dictionary<long, DestinationItem> _commonDests;

        /// <summary>
        /// Each of these seven fields holds the index returned by AddPar; GetPar turns it back into
        /// the current DataView for that source.
        /// </summary>
        private int _groupsPar;
        private int _speakersPar;
        private int _speakersInfoPar;
        private int _commonPar;
        private int _commonInfoPar;
        private int _locDestsPar;
        private int _recsPar;

        /// <summary>
        /// Data and Destinations both expose _dests; setting either replaces the root collection
        /// but leaves the three lookup dictionaries pointing at the old items.
        /// </summary>
        public ObservableCollection<DestinationItem> Data
        {
            get { return _dests; }
            set { _dests = value; }
        }
        
        /// <summary>
        /// Registers the seven parameter views this class reads, each with the columns and types
        /// its rows must supply.
        /// </summary>
        public DestinationsSource(DbBasicView view, int groupsPar, int speakersPar, int speakersInfoPar, int commonPar, int commonInfoPar, int recsPar, int locDestsPar)
            : base(view)
        {
            // Creates the root collection and the lookups before any view is registered, so they
            // are non-null whenever SetData runs.
            InitializeMembers();

            #region Setup connectivity with remote database

            // ParentGroupId is -1 for a top-level group; AssemblyGroups relies on that value to
            // choose between _dests and a parent's Items.
            _groupsPar = AddPar(groupsPar, true, new DbAssignColumn("GroupId", typeof(decimal)),
                new DbAssignColumn("pName", typeof(string)),
                new DbAssignColumn("ParentGroupId", typeof(decimal)),
                new DbAssignColumn("Flags_MUTE", typeof(bool)),
                new DbAssignColumn("Volume", typeof(decimal)));

            _speakersPar = AddPar(speakersPar, true, 
                new DbAssignColumn("pName", typeof(string)),
                new DbAssignColumn("Flags_MUTE", typeof(bool)),
                new DbAssignColumn("Volume", typeof(decimal)));

            _speakersInfoPar = AddPar(speakersInfoPar, true,
                new DbAssignColumn("State", typeof(string)));

            _commonPar = AddPar(commonPar, true,
                new DbAssignColumn("pName", typeof(string)));

            _commonInfoPar = AddPar(commonInfoPar, true,
                new DbAssignColumn("State", typeof(string)));

            // Id and Type identify which destination a local row refers to, and Flags_ACTIVE
            // supplies its checked state.
            _locDestsPar = AddPar(locDestsPar, true,
                new DbAssignColumn("DestId", typeof(decimal)),
                new DbAssignColumn("Id", typeof(decimal)),
                new DbAssignColumn("Type", typeof(string)),
                new DbAssignColumn("Flags_ACTIVE", typeof(bool)));

            // Group records link a destination Id to a GroupId; speakers and commons get one tree
            // item per linking record.
            _recsPar = AddPar(recsPar, true,
                new DbAssignColumn("GroupId", typeof(decimal)),
                new DbAssignColumn("Id", typeof(decimal)));
 
	        #endregion
        }

        /// <summary>
        /// Called only from the constructor; later refreshes reuse these same instances.
        /// </summary>
        private void InitializeMembers()
        {
            _dests = new ObservableCollection<DestinationItem>();

            _groups = new Dictionary<decimal, DestinationItem>();
            _speakers = new Dictionary<long, DestinationItem>();
            _commonDests = new Dictionary<long, DestinationItem>();
        }

        public ObservableCollection<DestinationItem> Destinations
        {
            get { return _dests; }
            set { _dests = value; }
        }


        /// <summary>
        /// A null event means a full load. Otherwise the changed row's table name selects which
        /// parts are rebuilt, and early returns skip the rest for the two cheapest cases.
        /// </summary>
        public override void SetData(SetDataEvent e)
        {
            #region Status Groups

            // Object data changed
            if (e != null && e.m_Type == SetDataEventType.Changed && e.m_Row.Table.TableName == "loc_ELLELIX_SEST_SESSIONS_DESTS")
            {
                // A changed local destination row only alters check marks, so the tree rebuild and
                // the state pass are both skipped.
                UpdateActiveFlag(e);
                return;
            }

            #endregion

            #region Destination Groups

            // Speaker data changed

            if (e != null && e.m_Type == SetDataEventType.Changed && e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_SPEAKERS.TableName)
            {
                // A changed speaker row updates that speaker under each of its group records;
                // obsolete cleanup and the state pass do not run for this event.
                var groupsRecords = AEntity.CreateEntities<ELLELIX_SRVT_GROUPS_RECS_Entity>(GetPar(_recsPar));
                UpdateSpeaker(new ELLELIX_SRVT_SPEAKERS_Entity(e.m_Row), groupsRecords);
                return;
            }

            // Received data from the database
            if (e == null || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_GROUPS.TableName)
            {
                // Groups come first because speakers and commons attach to parents found in
                // _groups.
                var groups = AEntity.CreateEntities<ELLELIX_SRVT_GROUPS_Entity>(GetPar(_groupsPar));
                AssemblyGroups(groups);
            }

            // Group records are read on every event that gets this far, since both speaker and
            // common assembly filter them.
            var groupsRecs = AEntity.CreateEntities<ELLELIX_SRVT_GROUPS_RECS_Entity>(GetPar(_recsPar));

            // Speakers are rebuilt when groups or group links change too, because a moved or
            // removed group changes where speakers hang.
            if (e == null || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_SPEAKERS.TableName || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_GROUPS_RECS.TableName || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_GROUPS.TableName)
            {
                var speakers = AEntity.CreateEntities<ELLELIX_SRVT_SPEAKERS_Entity>(GetPar(_speakersPar));
                AssemblySpeakers(speakers, groupsRecs);
            }


            if (e == null || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_COMMON_DSTS.TableName || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_GROUPS_RECS.TableName || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_GROUPS.TableName)
            {
                var commons = AEntity.CreateEntities<ELLELIX_SRVT_COMMON_DSTS_Entity>(GetPar(_commonPar));
                AssemblyCommons(commons, groupsRecs);
            }

            // Active flags are applied after speakers and commons are rebuilt, so items created in
            // this call also get their check marks.
            if (e == null || e.m_Row.Table.TableName == Tables.ELLELIX_SEST_SESSIONS_DESTS.LocalTableName || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_GROUPS_RECS.TableName)
            {
                var localDests = AEntity.CreateEntities<ELLELIX_SEST_SESSIONS_DESTS_Entity>(GetPar(_locDestsPar));
                AssemblyDests(localDests);
            }

            #endregion

            // States run last so they see the final tree and check marks; whether an item is
            // checked decides which mapping sets its UserState.
            AssemblyStates(e);
        }

        #region Destination Status Methods

        /// <summary>
        /// Repeats SetData's test for a changed local row, then copies its Flags_ACTIVE onto every
        /// tree item for that Type and Id.
        /// </summary>
        private void UpdateActiveFlag(SetDataEvent e)
        {
            if (e != null && e.m_Type == SetDataEventType.Changed && e.m_Row.Table.TableName == "loc_ELLELIX_SEST_SESSIONS_DESTS")
            {
                // The casts require Id to hold a decimal and Flags_ACTIVE a bool; a null result
                // from FindItem means an unknown Type or an unknown group.
                var items = FindItem(e.m_Row["Type"].ToString(), (decimal)e.m_Row["Id"]);

                if (items != null)
                {

                    foreach (var item in items)
                    {
                        SetChecked(item, (bool)e.m_Row["Flags_ACTIVE"]);

                        // After the leaf changes, the parent chain is recomputed so group check
                        // marks match their children.
                        if (item.Parent != null)
                        {
                            SetParentChecked(item.Parent);
                        }
                    }
                }
            }
        }
        #endregion

        #region Destination Groups Methods

        /// <summary>
        /// Merges fresh group rows into _groups. Known groups get new name, volume and mute and are
        /// moved if their parent changed, new groups are placed, and groups whose parent is not yet
        /// known are held back for AssociateGroups.
        /// </summary>
        private void AssemblyGroups(List<ELLELIX_SRVT_GROUPS_Entity> groups)
        {
            List<ELLELIX_SRVT_GROUPS_Entity> unassociatedGroups = new List<ELLELIX_SRVT_GROUPS_Entity>();

            foreach (var group in groups)
            {
                if (_groups.ContainsKey(group.GroupId))
                {
                    var destGroup = _groups[group.GroupId];
                    destGroup.Text = group.Name;
                    destGroup.Volume = group.Volume;
                    destGroup.Muted = group.Mute;
                    if (group.ParentGroupId != destGroup.ParentGroupId)
                    {
                        // Both keys are saved first, because AddToGroupNew overwrites
                        // destGroup.ParentGroupId.
                        var newKey = group.ParentGroupId;
                        var oldKey = destGroup.ParentGroupId;
                        // The group is added to its new place before it is removed from the old
                        // one; -1 on either side means the root collection.
                        if (newKey != -1)
                        {
                            AddToGroupNew(destGroup, newKey);
                        }
                        else
                        {
                            _dests.Add(destGroup);
                            destGroup.ParentGroupId = -1;
                            destGroup.Parent = null;
                        }
                        if (oldKey != -1)
                        {
                            RemoveFromOld(destGroup, oldKey);
                        }
                        else
                        {
                            _dests.Remove(destGroup);
                        }
                    }
                    continue;
                }

                DestinationItem item = null;

                // A new group goes to the root when its parent is -1, under its parent when that
                // parent is already in _groups, and otherwise into the deferred list.
                if (group.ParentGroupId == -1)
                {
                    _dests.Add(item = new DestinationItem(DestinationType.GROUP, group.Row, group.GroupId, group.Name, group.Volume, group.Mute, -1));
                }
                else if (_groups.ContainsKey(group.ParentGroupId))
                {
                    AddToGroupNew(item = new DestinationItem(DestinationType.GROUP, group.Row, group.GroupId, group.Name, group.Volume, group.Mute, group.ParentGroupId), group.ParentGroupId);
                }
                else
                {
                    // The parent may appear later in the same list, so placement waits until every
                    // known group has been added.
                    unassociatedGroups.Add(group);
                    continue;
                }

                if (item != null)
                {
                    _groups.Add(group.GroupId, item);
                }
            }

            // Deferred groups are not in _groups yet, so this deletion pass cannot touch them.
            DeleteObsoleteGroups(groups);

            AssociateGroups(unassociatedGroups);
        }

        /// <summary>
        /// Repeatedly attaches the first deferred group whose parent is now in _groups. For
        /// example, with A known and the list [C under B, B under A], pass one attaches B and pass
        /// two attaches C.
        /// </summary>
        private void AssociateGroups(List<ELLELIX_SRVT_GROUPS_Entity> unassociatedGroups)
        {
            int countTo = unassociatedGroups.Count;

            for (int i = 0; i < countTo; i++)
            {
                bool associated = false;

                for (int j = 0; j < unassociatedGroups.Count; j++)
                {
                    var group = unassociatedGroups[j];

                    if (_groups.ContainsKey(group.ParentGroupId))
                    {
                        DestinationItem item;
                        AddToGroupNew(item = new DestinationItem(DestinationType.GROUP, group.Row, group.GroupId, group.Name, group.Volume, group.Mute, group.ParentGroupId), group.ParentGroupId);
                        _groups.Add(group.GroupId, item);
                        // The list shrinks on each attach, so the inner scan restarts from index 0
                        // on the next outer pass.
                        unassociatedGroups.RemoveAt(j);
                        associated = true;
                        break;
                    }
                }

                // A pass that attaches nothing ends the work early. Leftover groups stay out of
                // _groups and are treated as new on the next refresh.
                if (!associated)
                {
                    return;
                }
            }
        }

        #endregion

        #region Speakers Methods

        /// <summary>
        /// Only records of type SPEAKER with this speaker's id count, so a speaker with no such
        /// record gets no tree item.
        /// </summary>
        private void UpdateSpeaker(ELLELIX_SRVT_SPEAKERS_Entity speaker, List<ELLELIX_SRVT_GROUPS_RECS_Entity> groupsRecords)
        {
            var spkGroupsRecs = groupsRecords.Where(gr => gr.Id == speaker.SpeakerId && gr.Type == Tables.ELLELIX_SRVT_GROUPS_RECS.Type.ValueType.SPEAKER).ToList();

            if (spkGroupsRecs.Count > 0)
            {
                foreach (var groupRec in spkGroupsRecs)
                {
                    SolveSpeaker(speaker.Row, groupRec.GroupId);
                }
            }
        }

        /// <summary>
        /// Adds or updates every speaker under each linked group, then removes items whose speaker
        /// or link has gone.
        /// </summary>
        private void AssemblySpeakers(List<ELLELIX_SRVT_SPEAKERS_Entity> speakers, List<ELLELIX_SRVT_GROUPS_RECS_Entity> groupsRecords)
        {
            foreach (var speaker in speakers)
            {
                UpdateSpeaker(speaker, groupsRecords);
            }

            DeleteObsoleteSpeakers(speakers, groupsRecords);
        }

        #endregion

        #region Common Destination Methods

        /// <summary>
        /// Does for common destinations what AssemblySpeakers does for speakers, filtering group
        /// records of type COMMON_DST.
        /// </summary>
        private void AssemblyCommons(List<ELLELIX_SRVT_COMMON_DSTS_Entity> commons, List<ELLELIX_SRVT_GROUPS_RECS_Entity> groupsRecords)
        {
            foreach (var common in commons)
            {
                var commonGroupsRecs = groupsRecords.Where(gr => gr.Id == common.Id && gr.Type == Tables.ELLELIX_SRVT_GROUPS_RECS.Type.ValueType.COMMON_DST).ToList();

                if (commonGroupsRecs.Count > 0)
                {
                    foreach (var rec in commonGroupsRecs)
                    {
                        SolveCommon(common.Row, rec.GroupId);
                    }
                }
            }

            DeleteObsoleteCommonDests(commons, groupsRecords);
        }

        #endregion

        /// <summary>
        /// Applies each local row's Active flag to the matching items; FindItem may return null or
        /// an empty list, and both leave the tree unchanged.
        /// </summary>
        private void AssemblyDests(List<ELLELIX_SEST_SESSIONS_DESTS_Entity> localDestinations)
        {
            foreach (var localDestination in localDestinations)
            {
                var item = FindItem(localDestination.Type, localDestination.Id);

                if (item != null)
                {
                    foreach (var dest in item)
                    {
                        SetChecked(dest, localDestination.Active);
                        
                        if (dest.Parent != null)
                        {
                            SetParentChecked(dest.Parent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An inserted or changed info row updates only the items with that id; other relevant
        /// events or a null event recompute the state of the whole tree from both info views.
        /// </summary>
        private void AssemblyStates(SetDataEvent e)
        {
            if (e != null && (e.m_Type == SetDataEventType.Changed || e.m_Type == SetDataEventType.Inserted) && e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_SPEAKERS_INFO.TableName)
            {
                var speakerInfo = new ELLELIX_SRVT_SPEAKERS_INFO_Entity(e.m_Row);
                UpdateDestinationState(_dests, true, speakerInfo.SpeakerId, speakerInfo.State.ToString());
                return;
            }

            if (e != null && (e.m_Type == SetDataEventType.Changed || e.m_Type == SetDataEventType.Inserted) && e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_COMMON_DSTS_INFO.TableName)
            {
                var commonInfo = new ELLELIX_SRVT_COMMON_DSTS_INFO_Entity(e.m_Row);
                UpdateDestinationState(_dests, false, commonInfo.Id, commonInfo.State.ToString());
                return;
            }

            if (e == null || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_SPEAKERS_INFO.TableName || e.m_Row.Table.TableName == Tables.ELLELIX_SEST_SESSIONS_DESTS.TableName || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_COMMON_DSTS_INFO.TableName || e.m_Row.Table.TableName == Tables.ELLELIX_SRVT_GROUPS_RECS.TableName)
            {
                var speakersInfo = GetPar(_speakersInfoPar);
                var commoDestnInfo = GetPar(_commonInfoPar);
                AssemblyStates(_dests, speakersInfo, commoDestnInfo);
            }
        }

        /// <summary>
        /// Walks the tree and recurses only through groups; a matching speaker or common item is
        /// updated and its own children are not visited.
        /// </summary>
        private void UpdateDestinationState(ObservableCollection<DestinationItem> destinations, bool isSpeaker, decimal id, string state)
        {
            foreach (var dst in destinations)
            {
                if (isSpeaker && dst.DestType == DestinationType.SPEAKER && dst.DestId == id)
                {
                    // Checked items use SetDestState and unchecked items the type-specific
                    // mapping; these differ for IDLE on commons and for an empty state string.
                    if (dst.IsChecked.HasValue && dst.IsChecked.Value)
                    {
                        SetDestState(dst, true, state);
                        continue;
                    }
                    SetSpeakerState(dst, state);
                    continue;
                }
                if (!isSpeaker && dst.DestType == DestinationType.COMMON_DST && dst.DestId == id)
                {
                    if (dst.IsChecked.HasValue && dst.IsChecked.Value)
                    {
                        SetDestState(dst, true, state);
                        continue;
                    }
                    SetCommonState(dst, state);
                    continue;
                }
                if (dst.DestType == DestinationType.GROUP)
                {
                    UpdateDestinationState(dst.Items, isSpeaker, id, state);
                    continue;
                }
            }
        }

        /// <summary>
        /// Recomputes UserState for every speaker and common item at any depth; groups get no state
        /// of their own, but their children are visited.
        /// </summary>
        private void AssemblyStates(ObservableCollection<DestinationItem> items, DataView speakersInfo, DataView commonDestInfo)
        {
            foreach (var dst in items)
            {
                DataRow infoRow = null;
                string state = null;

                if (dst.DestType == DestinationType.SPEAKER)
                {
                    infoRow = FindSpeakerInfoRow(speakersInfo, dst.DestId);
                    // With no info row the state stays null, which every state mapping turns into
                    // Error.
                    state = infoRow == null ? null : infoRow["State"].ToString();
                }
                else if(dst.DestType == DestinationType.COMMON_DST)
                {
                    infoRow = FindCommonInfoRow(commonDestInfo, dst.DestId);
                    state = infoRow == null ? null : infoRow["State"].ToString();
                }

                if (dst.IsChecked.HasValue && dst.IsChecked.Value)
                {
                    if (dst.DestType == DestinationType.SPEAKER)
                    {
                        SetDestState(dst, true, state);
                    }
                    else if (dst.DestType == DestinationType.COMMON_DST)
                    {
                        SetDestState(dst, true, state);
                    }
                }
                else
                {
                    if (dst.DestType == DestinationType.SPEAKER)
                    {
                        SetSpeakerState(dst, state);
                    }
                    else if (dst.DestType == DestinationType.COMMON_DST)
                    {
                        SetCommonState(dst, state);
                    }
                }

                if (dst.Items.Count > 0)
                {
                    AssemblyStates(dst.Items, speakersInfo, commonDestInfo);
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first row whose Type and Id both match; returns null for a
        /// null view or no match.
        /// </summary>
        private DataRow FindDestInfoRow(DataView destsInfo, string type, decimal speakerId)
        {
            if (destsInfo != null)
            {
                foreach (DataRowView infoField in destsInfo)
                {
                    if ((string)infoField["Type"] == type && (decimal)infoField["Id"] == speakerId)
                    {
                        return infoField.Row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// With a false globalState or a null or empty state the result is Error; otherwise the
        /// text is upper-cased, so "logged" becomes Logged, and an unlisted value leaves UserState
        /// unchanged.
        /// </summary>
        private void SetDestState(DestinationItem item, bool globalState, string speakerState)
        {
            if (!globalState)
            {
                item.UserState = DestinationState.Error;
                return;
            }

            if (string.IsNullOrEmpty(speakerState))
            {
                item.UserState = DestinationState.Error;
                return;
            }

            speakerState = speakerState.ToUpper();

            switch (speakerState)
            {
                case "NOT_IN_DB":
                    item.UserState = DestinationState.Error;
                   break;
                case "IDLE":
                    item.UserState = DestinationState.Error;
                    break;
                case "LOGGED":
                    item.UserState = DestinationState.Logged;
                    break;
                case "TRANSMITTING":
                    item.UserState = DestinationState.Transmitting;
                   break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns null for an unknown type string or a missing group, a one-item list for a group,
        /// and a possibly empty list for speakers and commons.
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
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A group's check is always derived from its children, so the check argument only applies
        /// to leaves.
        /// </summary>
        private static void SetChecked(DestinationItem item, bool check)
        {
            if (item.Items.Count > 0)
            {
                SetParentChecked(item);
            }
            else
            {
                // A leaf in the indeterminate state keeps it.
                if (item.IsChecked == null)
                {
                    return;
                }

                if (item.IsChecked != check || item.IsChecked == null)
                {
                    item.IsChecked = check;
                }
            }
        }

        /// <summary>
        /// All children checked gives true, any indeterminate child gives null, none checked gives
        /// false, and a mix gives null; for example, true, false, false gives null. Then it repeats
        /// for each ancestor up to the root.
        /// </summary>
        private static void SetParentChecked(DestinationItem parentItem)
        {
            int checkedTo = parentItem.Items.Cast<DestinationItem>().Count(x => { return x.IsChecked == true; });
            int uncheckedTo = parentItem.Items.Cast<DestinationItem>().Count(x => { return x.IsChecked == null; });

            if (checkedTo == parentItem.Items.Count)
            {
                parentItem.IsChecked = true;
            }
            else if (uncheckedTo > 0)
            {
                parentItem.IsChecked = null;
            }
            else if (checkedTo == 0)
            {
                parentItem.IsChecked = false;
            }
            else
            {
                parentItem.IsChecked = null;
            }

            if (parentItem.Parent != null)
            {
                SetParentChecked(parentItem.Parent);
            }
        }

        #region Destination Groups Methods

        /// <summary>
        /// Returns null rather than an empty list when the id is not in _groups.
        /// </summary>
        private List<DestinationItem> FindGroup(decimal id)
        {
            if (_groups.ContainsKey(id))
            {
                return new List<DestinationItem>() { _groups[id] };
            }
            return null;
        }

        /// <summary>
        /// Does nothing when parentKey is not in _groups; otherwise it links both ways by adding to
        /// the parent's Items and setting Parent and ParentGroupId.
        /// </summary>
        private void AddToGroupNew(DestinationItem item, decimal parentKey)
        {
            if (_groups.ContainsKey(parentKey))
            {
                DestinationItem parentGroup = _groups[parentKey];
                parentGroup.Items.Add(item);
                item.ParentGroupId = parentGroup.DestId;
                item.Parent = parentGroup;
            }
        }

        /// <summary>
        /// Returns false when the old parent is not in _groups, in which case nothing is removed.
        /// </summary>
        private bool RemoveFromOld(DestinationItem item, decimal parentKey)
        {
            if (_groups.ContainsKey(parentKey))
            {
                DestinationItem parentGroup = _groups[parentKey];
                parentGroup.Items.Remove(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes every cached group whose id is absent from the fresh rows, taking it out of the
        /// root collection or out of its parent's Items.
        /// </summary>
        private void DeleteObsoleteGroups(List<ELLELIX_SRVT_GROUPS_Entity> groups)
        {
            // Keys are copied to an array because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            var keys = _groups.Keys.ToArray();

            for(int i=keys.Length-1; i>-1; i--)
            {
                if (!GroupExists(groups, keys[i]))
                {
                    var obsolete = _groups[keys[i]];
                    _groups.Remove(keys[i]);

                    if (obsolete.ParentGroupId == -1)
                        _dests.Remove(obsolete);
                    else
                        _groups[obsolete.ParentGroupId].Items.Remove(obsolete);
                }
            }
        }

        private bool GroupExists(List<ELLELIX_SRVT_GROUPS_Entity> groups, decimal value)
        {
            return groups.Any(g => g.GroupId == value);
        }
        #endregion

        #region Speakers Methods

        /// <summary>
        /// Upper-cases the state before matching. Null gives Error, IDLE counts as Error, and an
        /// empty or unlisted value leaves UserState unchanged.
        /// </summary>
        private void SetSpeakerState(DestinationItem item, string speakerState)
        {
            if (speakerState != null)
            {
                speakerState = speakerState.ToUpper();

                switch (speakerState)
                {
                    case "NOT_IN_DB":
                        item.UserState = DestinationState.Error;
                        break;
                    case "IDLE":
                        item.UserState = DestinationState.Error;
                        break;
                    case "LOGGED":
                        item.UserState = DestinationState.Logged;
                        break;
                    case "TRANSMITTING":
                        item.UserState = DestinationState.Transmitting;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                item.UserState = DestinationState.Error;
            }
        }

        /// <summary>
        /// Linear scan for the first info row whose SpeakerId matches; the cast requires that
        /// column to hold a decimal.
        /// </summary>
        private DataRow FindSpeakerInfoRow(DataView speakersInfo, decimal speakerId)
        {
            if (speakersInfo != null)
            {
                foreach (DataRowView infoField in speakersInfo)
                {
                    if ((decimal)infoField["SpeakerId"] == speakerId)
                    {
                        return infoField.Row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Decodes every key and collects each item for this speaker id, one per group it belongs
        /// to; the decoded parent is not used in the match.
        /// </summary>
        private List<DestinationItem> FindSpeaker(decimal id)
        {
            List<DestinationItem> speakers = new List<DestinationItem>();
            var keys = _speakers.Keys.ToArray();

            for (int i = keys.Length - 1; i > -1; i--)
            {
                decimal speakerId = -1;
                decimal parentId = -1;
                SpreadHash(keys[i], out speakerId, out parentId);
                parentId = parentId == 0 ? -1 : parentId;

                if (speakerId == id)
                {
                    speakers.Add(_speakers[keys[i]]);
                }
            }
            return speakers;
        }

        /// <summary>
        /// The key ties the item to this speaker and this group, so the same row solved for two
        /// groups yields two items.
        /// </summary>
        private void SolveSpeaker(DataRow speakerRow, decimal parentId)
        {
            long hash = ComputeHash((decimal)speakerRow["SpeakerId"], parentId, DestinationType.SPEAKER.GetHashCode());

            if (_speakers.ContainsKey(hash))
            {
                var destGroup = _speakers[hash];
                destGroup.Text = (string)speakerRow["pName"];
                // Convert.ToInt16 on a decimal rounds to the nearest integer, with ties to even,
                // and throws OverflowException outside the short range.
                destGroup.Volume = Convert.ToInt16((decimal)speakerRow["Volume"]);
                destGroup.Muted = (bool)speakerRow["Flags_MUTE"];
                // An item created before its group existed has no parent; it is attached here once
                // the group appears in _groups.
                if (destGroup.Parent == null)
                    AddToGroupNew(destGroup, parentId);
            }
            else
            {
                DestinationItem item = AddNewSpeaker(speakerRow, hash, parentId);
                _speakers.Add(hash, item);
            }
        }

        /// <summary>
        /// Sorts the view by Id then Type because DataView.Find matches its key array against the
        /// sort columns in that order; it returns null when Find gives -1.
        /// </summary>
        private ELLELIX_SEST_SESSIONS_DESTS_Entity GetLocalDestination(decimal id, DestinationType type)
        {
            DataView view = GetPar(_locDestsPar);
            view.Sort = Tables.ELLELIX_SEST_SESSIONS_DESTS.Id.ColumnName + ',' + Tables.ELLELIX_SEST_SESSIONS_DESTS.Type.ColumnName;
            int index = view.Find(new object[]{id, type});

            if (index != -1)
            {
                return new ELLELIX_SEST_SESSIONS_DESTS_Entity(view[index].Row);
            }

            return null;
        }

        /// <summary>
        /// Inserts a local session destination row for this item under the current session id,
        /// inside a Begin and End pair on a new DbAccessor.
        /// </summary>
        private void CreateLocalDestination(DestinationItem destination)
        {
            DbAccessor accessor = new DbAccessor();

            accessor.Begin(delegate()
                   {
                       DbMain.CheckSaved();
                   });
                
            accessor.Insert(Tables.ELLELIX_SEST_SESSIONS_DESTS.LocalTableName, ApiMain.Instance.SessionId.ToString(),
                new DbColFill(Tables.ELLELIX_SEST_SESSIONS_DESTS.Type.ColumnName, destination.DestType.ToString()),
                new DbColFill(Tables.ELLELIX_SEST_SESSIONS_DESTS.Id.ColumnName, destination.DestId),
                new DbColFill(Tables.ELLELIX_SEST_SESSIONS_DESTS.Flags_ACTIVE.ColumnName, destination.IsChecked.HasValue && destination.IsChecked.Value));

            accessor.End();
        }

        /// <summary>
        /// A speaker whose group is not known yet gets ParentGroupId -1 and no place in the tree,
        /// not even the root.
        /// </summary>
        private DestinationItem AddNewSpeaker(DataRow speakerRow, long hash, decimal parentId)
        {
            var speaker = new ELLELIX_SRVT_SPEAKERS_Entity(speakerRow);

            DestinationItem parent = null;

            if (parentId != -1 && _groups.ContainsKey(parentId))
            {
                parent = _groups[parentId];
            }

            DestinationItem dest = new DestinationItem(DestinationType.SPEAKER, speakerRow, speaker.SpeakerId, speaker.Name, speaker.Volume, speaker.Muted, parent == null ? -1 : parent.DestId);
            dest.Parent = parent;
            // Check changes on this item are written back to the local destination table through
            // destination_ActiveChanged.
            dest.ActiveChanged += new EventHandler(destination_ActiveChanged);

            if (parent != null)
            {
                parent.Items.Add(dest);
            }

            return dest;
        }

        /// <summary>
        /// Handles ActiveChanged for items made by AddNewSpeaker and AddNewCommon. It updates the
        /// existing local row for the item or creates one.
        /// </summary>
        private void destination_ActiveChanged(object sender, EventArgs e)
        {
            DestinationItem destination = sender as DestinationItem;

            // Group check state is derived from children and has no local row of its own.
            if (destination.DestType == DestinationType.GROUP)
            {
                return;
            }

            var localDestination = GetLocalDestination(destination.DestId, destination.DestType);
            if (localDestination != null)
            {
                // The cast requires IsChecked to hold a value whenever a local row already exists.
                localDestination.Active = (bool)destination.IsChecked;
            }
            else
            {
                CreateLocalDestination(destination);
            }
            
            DbMain.CheckSaved();
        }

        /// <summary>
        /// Decodes each key back into a speaker id and group id and removes entries that no longer
        /// exist in the fresh rows or group links.
        /// </summary>
        private void DeleteObsoleteSpeakers(List<ELLELIX_SRVT_SPEAKERS_Entity> speakers, List<ELLELIX_SRVT_GROUPS_RECS_Entity> groupsRecords)
        {
            var keys = _speakers.Keys.ToArray();

            for (int i = keys.Length - 1; i > -1; i--)
            {
                decimal speakerId = -1;
                decimal parentId = -1;
                SpreadHash(keys[i], out speakerId, out parentId);
                parentId = parentId == 0 ? -1 : parentId;

                if (!SpeakerExists(speakers, groupsRecords, speakerId, parentId))
                {
                    var obsolete = _speakers[keys[i]];
                    _speakers.Remove(keys[i]);

                    // The item's own ParentGroupId, not the decoded key, decides where removal
                    // looks, because an item created before its group existed still carries -1.
                    if (obsolete.ParentGroupId == -1)
                        _dests.Remove(obsolete);
                    else if (_groups.ContainsKey(obsolete.ParentGroupId))
                        _groups[obsolete.ParentGroupId].Items.Remove(obsolete);
                }
            }
        }

        /// <summary>
        /// A top-level entry (-1) survives if the speaker row exists; a grouped entry also needs a
        /// SPEAKER record linking it to that same group.
        /// </summary>
        private bool SpeakerExists(List<ELLELIX_SRVT_SPEAKERS_Entity> speakers, List<ELLELIX_SRVT_GROUPS_RECS_Entity> groupsRecords, decimal speakerId, decimal parentId)
        {
            var spk = speakers.Any(s => s.SpeakerId == speakerId);

            if (!spk)
                return false;

            if (parentId == -1)
                return true;

            var spkRec = groupsRecords.Any(gr => gr.Id == speakerId && gr.GroupId == parentId && gr.Type == Tables.ELLELIX_SRVT_GROUPS_RECS.Type.ValueType.SPEAKER);

            if (!spkRec)
                return false;

            return true;
        }
        #endregion

        #region Common Destination Methods

        /// <summary>
        /// Matches without upper-casing, so only exact upper-case text is recognised. Unlike
        /// speakers, IDLE maps to Logged; null gives Error and other values leave UserState
        /// unchanged.
        /// </summary>
        private void SetCommonState(DestinationItem item, string commonState)
        {
            if (commonState != null)
            {
                switch (commonState)
                {
                    case "NOT_IN_DB":
                        item.UserState = DestinationState.Error;
                        break;
                    case "IDLE":
                        item.UserState = DestinationState.Logged;
                        break;
                    case "LOGGED":
                        item.UserState = DestinationState.Logged;
                        break;
                    case "TRANSMITTING":
                        item.UserState = DestinationState.Transmitting;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                item.UserState = DestinationState.Error;
            }
        }

        /// <summary>
        /// Linear scan for the first info row whose CommonDstId matches, or null when the view is
        /// null.
        /// </summary>
        private DataRow FindCommonInfoRow(DataView commonDestsInfo, decimal commonId)
        {
            if (commonDestsInfo != null)
            {
                foreach (DataRowView infoField in commonDestsInfo)
                {
                    if ((decimal)infoField["CommonDstId"] == commonId)
                    {
                        return infoField.Row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns every item for this common id across all its groups; the list is empty rather
        /// than null when none match.
        /// </summary>
        private List<DestinationItem> FindCommon(decimal id)
        {
            List<DestinationItem> commons = new List<DestinationItem>();
            var keys = _commonDests.Keys.ToArray();

            for (int i = keys.Length - 1; i > -1; i--)
            {
                decimal commonId = -1;
                decimal parentId = -1;
                SpreadHash(keys[i], out commonId, out parentId);
                parentId = parentId == 0 ? -1 : parentId;

                if (commonId == id)
                {
                    commons.Add(_commonDests[keys[i]]);
                }
            }
            return commons;
        }

        /// <summary>
        /// Copies the view into a new DataTable and returns the rows linking this common id with
        /// Type COMMON_DST.
        /// </summary>
        private DataRow[] GetCommonRecs(DataView recs, decimal commonId)
        {
            DataTable groupsRecs = recs.ToTable();
            EnumerableRowCollection<DataRow> query = from p in groupsRecs.AsEnumerable()
                     where p.Field<decimal>("Id") == commonId && p.Field<string>("Type") == "COMMON_DST"
                                                     select p;
            return query.ToArray();
        }

        /// <summary>
        /// Same keying as SolveSpeaker, but an existing item is moved from the root into its group
        /// once that group is known.
        /// </summary>
        private void SolveCommon(DataRow commonRow, decimal parentId)
        {
            long hash = ComputeHash((decimal)commonRow["CommonDstId"], parentId, DestinationType.COMMON_DST.GetHashCode());

            if (_commonDests.ContainsKey(hash))
            {
                var destGroup = _commonDests[hash];
                destGroup.Text = (string)commonRow["pName"];
                // Common destinations always show volume 0 and muted; the row's own values are not
                // read.
                destGroup.Volume = 0;
                destGroup.Muted = true;
                // The short-circuit order means the root collection is only changed when the group
                // exists, and Remove's result confirms the item really was at the root before it
                // is moved.
                if (destGroup.Parent == null && _groups.ContainsKey(parentId) && _dests.Remove(destGroup))
                    AddToGroupNew(destGroup, parentId);
            }
            else
            {
                DestinationItem item = AddNewCommon(commonRow, hash, parentId);
                _commonDests.Add(hash, item);
            }
        }

        /// <summary>
        /// Unlike AddNewSpeaker, a common destination whose group is unknown is shown at the root
        /// with ParentGroupId -1 until SolveCommon moves it.
        /// </summary>
        private DestinationItem AddNewCommon(DataRow commonRow, long hash, decimal parentId)
        {
            DestinationItem parent = null;

            if (parentId != -1 && _groups.ContainsKey(parentId))
            {
                parent = _groups[parentId];
            }

            DestinationItem dest = new DestinationItem(DestinationType.COMMON_DST, commonRow, (decimal)commonRow["CommonDstId"], (string)commonRow["pName"], 0, true, parent == null ? -1 : parent.DestId);
            dest.Parent = parent;
            dest.ActiveChanged += new EventHandler(destination_ActiveChanged);

            if (parent == null)
            {
                _dests.Add(dest);
            }
            else
            {
                parent.Items.Add(dest);
            }

            return dest;
        }

        /// <summary>
        /// Mirrors DeleteObsoleteSpeakers for common destinations, using CommonExists and the
        /// item's own ParentGroupId to find where it sits.
        /// </summary>
        private void DeleteObsoleteCommonDests(List<ELLELIX_SRVT_COMMON_DSTS_Entity> commons, List<ELLELIX_SRVT_GROUPS_RECS_Entity> groupsRecords)
        {
            var keys = _commonDests.Keys.ToArray();

            for (int i = keys.Length - 1; i > -1; i--)
            {
                decimal commonId = -1;
                decimal parentId = -1;
                SpreadHash(keys[i], out commonId, out parentId);
                parentId = parentId == 0 ? -1 : parentId;

                if (!CommonExists(commons, groupsRecords, commonId, parentId))
                {
                    var obsolete = _commonDests[keys[i]];
                    _commonDests.Remove(keys[i]);

                    if (obsolete.ParentGroupId == -1)
                        _dests.Remove(obsolete);
                    else if (_groups.ContainsKey(obsolete.ParentGroupId))
                        _groups[obsolete.ParentGroupId].Items.Remove(obsolete);
                }
            }
        }

        /// <summary>
        /// Same rule as SpeakerExists, checked against common rows and COMMON_DST records.
        /// </summary>
        private bool CommonExists(List<ELLELIX_SRVT_COMMON_DSTS_Entity> commons, List<ELLELIX_SRVT_GROUPS_RECS_Entity> groupsRecords, decimal commonId, decimal parentId)
        {
            var cmn = commons.Any(c => c.Id == commonId);

            if (!cmn)
                return false;

            if (parentId == -1)
                return true;

            var cmnRec = groupsRecords.Any(gr => gr.Id == commonId && gr.GroupId == parentId && gr.Type == Tables.ELLELIX_SRVT_GROUPS_RECS.Type.ValueType.COMMON_DST);

            if (!cmnRec)
                return false;
              
            return true;
        }
        #endregion


        /// <summary>
        /// Packs the id into bits 36 and up, the parent into bits 8 to 35 with -1 stored as 0, and
        /// the type code into the low byte. For id 5, parent 3 and code 2 the result is 5·2^36 +
        /// 3·256 + 2 = 343597384450.
        /// </summary>
        private long ComputeHash(decimal id, decimal parentValue, int uniqueId)
        {
            long id1 = 0;
            id1 += Convert.ToInt64(id) << 36;
            id1 += Convert.ToInt64(parentValue == -1 ? 0 : parentValue) << 8;
            // Convert.ToSByte throws OverflowException for a code outside -128 to 127.
            id1 += Convert.ToSByte(uniqueId);
            return id1;
        }

        /// <summary>
        /// Reverses ComputeHash: 343597384450 gives id 5 and parent 3. The mask keeps 28 bits, the
        /// low type byte is dropped, and a parent of 0 means -1, which callers restore themselves.
        /// </summary>
        private void SpreadHash(long hash, out decimal speakerId, out decimal parentId)
        {
            speakerId = hash >> 36;
            parentId = (hash >> 8) & 268435455;
        }
    }
}
