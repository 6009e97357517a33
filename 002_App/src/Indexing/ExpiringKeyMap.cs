/*
 * Keeps a version stamp for each named group of tables and lets a caller ask which groups changed
 * since a stamp it holds. A stamp is the current local time in ticks written as hexadecimal text.
 * AddGroup registers a group and stamps it. BuildIndex builds a reverse index from table to
 * groups. GetEventSubscriptions asks for insert, update and delete events on every grouped table.
 * When such a process completes, OnProcessEvent restamps each group that contains the affected
 * table. All reads take the reader lock, and every change to the stamps or groups happens under a
 * writer lock.
 */
using System.Collections.Generic;
using System;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;

namespace Indexing
{
    public partial class ExpiringKeyMap : StringMapBase<string, string>
    {
        /// <summary>
        /// Both sorted lists start empty. groupTables is filled only by AddGroup, and tableGroups
        /// is filled only by BuildIndex.
        /// </summary>
        public ExpiringKeyMap()
        {
            groupTables = new System.Collections.Generic.SortedList<string, System.Collections.Generic.List<string>>();
            tableGroups = new System.Collections.Generic.SortedList<string, System.Collections.Generic.List<string>>();
            this.Initialize("");
        }

        /// <summary>
        /// Returns true when at least one group key is put in tables. version always receives the
        /// current stamp, so the caller can send it back on the next call.
        /// </summary>
        public bool FindKeys(string clientVersion, out string version, out List<string> tables)
        {
            this.AcquireReaderLock();
            try
            {
                tables = new List<string>();
                DateTime now = DateTime.Now;
                long ticks = now.Ticks;
                // Ticks are large enough that this gives well over eight hex digits. Stamps made
                // close together therefore have equal length and compare in time order as strings.
                version = ticks.ToString("X8");
                // A client stamp that sorts after the current time cannot be checked against
                // stored stamps, so every group is reported as changed.
                if (string.Compare(clientVersion, version) > 0)
                {
                    foreach (string key in innerHashtable.Keys)
                    {
                        tables.Add(key);
                    }
                    return true;
                }
                // Only groups stamped after the client's version are returned. For example, an
                // empty clientVersion sorts before every stored stamp, so all groups are returned.
                foreach (KeyValuePair<string, string> keyValuePair in innerHashtable)
                {
                    if (string.Compare(keyValuePair.Value, clientVersion) > 0)
                        tables.Add(keyValuePair.Key);
                }
                if (tables.Count > 0)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                this.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Stamps the new group with the current time. It does not touch tableGroups, so the
        /// group's tables are not tracked for changes until BuildIndex runs again.
        /// </summary>
        public void AddGroup(string groupKey, List<string> groupTableNames)
        {
            this.AcquireWriterLock();
            try
            {
                // SortedList.Add throws on a group key that is already present, and the stamp is
                // then not written.
                groupTables.Add(groupKey, groupTableNames);
                DateTime now = DateTime.Now;
                long ticks = now.Ticks;
                innerHashtable.Add(groupKey, ticks.ToString("X8"));
            }
            finally
            {
                this.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Only the Completed phase is handled, and only when the process source is a
        /// ProcessCommand. Its sourceName is looked up as a table name.
        /// </summary>
        public override void OnProcessEvent(ProcessPhase phase, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            switch (phase)
            {
                case ProcessPhase.Completed:
                    {
                        ProcessCommand command = process.Source as ProcessCommand;
                        if (command != null)
                        {
                            string tableName = command.sourceName;
                            this.AcquireReaderLock();
                            try
                            {
                                if (tableGroups.ContainsKey(tableName))
                                {
                                    // The lock is raised to a writer lock only when the table
                                    // belongs to a group. It is lowered back before the reader
                                    // lock is released, which keeps the acquire and release calls
                                    // paired.
                                    System.Threading.LockCookie cookie = this.UpgradeToWriterLock();
                                    try
                                    {
                                        foreach (string groupKey in tableGroups[tableName])
                                        {
                                            // Every group holding the table gets a fresh stamp,
                                            // whether or not it already had one.
                                            if (!innerHashtable.ContainsKey(groupKey))
                                            {
                                                innerHashtable.Add(groupKey, DateTime.Now.Ticks.ToString("X8"));
                                            }
                                            else
                                            {
                                                innerHashtable[groupKey] = DateTime.Now.Ticks.ToString("X8");
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        this.DowngradeFromWriterLock(ref cookie);
                                    }
                                }
                            }
                            finally
                            {
                                this.ReleaseReaderLock();
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Three subscriptions are added per table per group. A table listed in two groups is
        /// therefore subscribed twice.
        /// </summary>
        public override List<EventSubscription> GetEventSubscriptions()
        {
            List<EventSubscription> commands = base.GetEventSubscriptions();
            foreach (KeyValuePair<string, System.Collections.Generic.List<string>> kvp in groupTables)
            {
                foreach (string tableName in kvp.Value)
                {
                    commands.Add(new EventSubscription("KERNEL_INSERT", tableName));
                    commands.Add(new EventSubscription("KERNEL_UPDATE", tableName));
                    commands.Add(new EventSubscription("KERNEL_DELETE", tableName));
                }
            }
            return commands;
        }

        /// <summary>
        /// Inverts groupTables into tableGroups. The Contains check keeps a group from being listed
        /// twice under the same table.
        /// </summary>
        protected override void BuildIndex(System.Collections.Generic.Dictionary<string, object> kernel)
        {
            base.BuildIndex(kernel);
            foreach (KeyValuePair<string, System.Collections.Generic.List<string>> group in groupTables)
            {
                foreach (string tableName in group.Value)
                {
                    List<string> lsDefaults;
                    if (!tableGroups.TryGetValue(tableName, out lsDefaults))
                    {
                        lsDefaults = new List<string>();
                        lsDefaults.Add(group.Key);
                        tableGroups.Add(tableName, lsDefaults);
                    }
                    else
                    {
                        if (!lsDefaults.Contains(group.Key))
                        {
                            lsDefaults.Add(group.Key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the reverse index under the writer lock. The group lists and stamps stay as
        /// they are, and BuildIndex fills the reverse index again.
        /// </summary>
        protected override void ResetIndex()
        {
            this.EnsureWriterLock();
            tableGroups.Clear();
        }
    }
}
