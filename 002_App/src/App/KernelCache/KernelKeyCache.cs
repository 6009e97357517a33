/*
 * Keeps a hex tick stamp per key in the base cache's innerHashtable, plus groups that map a name
 * to process configuration IDs and a reverse index from configuration ID to those names. AddEntry
 * registers a group and stamps its name, and TryGetKeys reports which keys carry a stamp that
 * compares greater than a given stamp string. When a process tagged with a DeleteAction ends,
 * HandleEvent restamps the names that the reverse index lists under the action's entity name, so
 * later TryGetKeys calls report them. GetKernelItems expands every group into kernel steps, while
 * BuildReverseIndex and ResetIndex rebuild and clear the reverse index. Reads and writes go
 * through the base reader/writer lock methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using RaldaVia.Common;

namespace App.KernelCache
{
    public class KernelKeyCache : KernelCacheBase<string, string>
    {
        /// <summary>
        /// Maps a name to the process configuration IDs it affects, kept in key order by
        /// SortedList.
        /// </summary>
        private SortedList<string, List<string>> entryGroups;
        /// <summary>
        /// Inverse of entryGroups, mapping a configuration ID to the names whose groups list it,
        /// and filled only by BuildReverseIndex.
        /// </summary>
        private SortedList<string, List<string>> reverseIndex;

        public KernelKeyCache()
        {
            entryGroups = new SortedList<string, List<string>>();
            reverseIndex = new SortedList<string, List<string>>();
            Add(string.Empty);
        }

        /// <summary>
        /// The out stamp is always the current time as uppercase hex ticks padded to at least 8
        /// digits, and the result is true when at least one key is reported.
        /// </summary>
        public bool TryGetKeys(string entityName, out string entityNameTimeStamps, out List<string> impactedProcessConfigs)
        {
            AcquireReaderLock();
            try
            {
                impactedProcessConfigs = new List<string>();
                DateTime dtimeNow = Global.GetGregorianDateTime();
                long ticks = dtimeNow.Ticks;
                entityNameTimeStamps = ticks.ToString("X8");
                string latestTimeStamps = entityNameTimeStamps;
                // When the given string compares greater than the current stamp, every key is
                // reported without checking stored stamps.
                if (string.Compare(entityName, latestTimeStamps) > 0)
                {
                    // ทุก Process Configuration ได้รับผลกระทบ (Impact)
                    foreach (string id in innerHashtable.Keys)
                        impactedProcessConfigs.Add(id);
                    return true;
                }
                // Otherwise only keys whose stored stamp compares greater are reported; with a
                // given "0000000A", a key stamped "0000000B" is included and one stamped
                // "0000000A" is not.
                foreach (KeyValuePair<string, string> latestTimeStampsInfo in innerHashtable)
                {
                    string pConfigID = latestTimeStampsInfo.Key;
                    if (string.Compare(latestTimeStampsInfo.Value, entityName) > 0)
                        impactedProcessConfigs.Add(pConfigID);
                }
                if (impactedProcessConfigs.Count > 0)
                    return true;
                else
                    return false;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        /// <summary>
        /// The caller's list is stored itself, so later changes to it show up in GetKernelItems and
        /// BuildReverseIndex.
        /// </summary>
        public void AddEntry(string entityName, List<string> impactedProcessConfigs)
        {
            AcquireWriterLock();
            try
            {
                // SortedList.Add throws on a duplicate name before innerHashtable is touched.
                entryGroups.Add(entityName, impactedProcessConfigs);
                innerHashtable.Add(entityName, Global.GetGregorianDateTime().Ticks.ToString("X8"));
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Only the End stage of a process whose Tag is a DeleteAction does anything; every other
        /// call returns without taking a lock.
        /// </summary>
        public override void HandleEvent(OutputStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == OutputStage.End)
            {
                if (process.Tag is DeleteAction deleteAction)
                {
                    string eName = deleteAction.EntityName;
                    AcquireReaderLock();
                    try
                    {
                        if (reverseIndex.TryGetValue(eName, out List<string> impctedEntityNames))
                        {
                            // The writer lock is taken only when the reverse index has an entry,
                            // and downgrading returns to the reader lock that the outer finally
                            // then releases.
                            LockCookie cookie = UpgradeToWriterLock();
                            try
                            {
                                foreach (string impactedEntityName in impctedEntityNames)
                                {
                                    // Names absent from innerHashtable are added, and present ones
                                    // are overwritten, both with the current stamp.
                                    if (!innerHashtable.ContainsKey(impactedEntityName))
                                        innerHashtable.Add(impactedEntityName, Global.GetGregorianDateTime().Ticks.ToString("X8"));
                                    else
                                        innerHashtable[impactedEntityName] = Global.GetGregorianDateTime().Ticks.ToString("X8");
                                }
                            }
                            finally
                            {
                                DowngradeFromWriterLock(ref cookie);
                            }
                        }
                    }
                    finally
                    {
                        ReleaseReaderLock();
                    }
                }
            }
        }

        /// <summary>
        /// Appends three steps per configuration ID in group order, so one group listing two IDs
        /// adds six steps, and an ID listed by two groups yields its steps twice.
        /// </summary>
        public override List<ImportStep> GetKernelItems()
        {
            List<ImportStep> allObjectCfgs = base.GetKernelItems();
            foreach (KeyValuePair<string, List<string>> entityNameImpactInfo in entryGroups)
            {
                foreach (string impactedProcessConfig in entityNameImpactInfo.Value)
                {
                    allObjectCfgs.Add(new ImportStep("KERNEL_INSERT", impactedProcessConfig));
                    allObjectCfgs.Add(new ImportStep("KERNEL_UPDATE", impactedProcessConfig));
                    allObjectCfgs.Add(new ImportStep("KERNEL_DELETE", impactedProcessConfig));
                }
            }
            return allObjectCfgs;
        }

        /// <summary>
        /// Inverts entryGroups without clearing first: {A:[p1,p2], B:[p1]} yields {p1:[A,B],
        /// p2:[A]}, and a repeat call without ResetIndex adds no duplicate names.
        /// </summary>
        protected override void BuildReverseIndex(Dictionary<string, object> iKernelKAOConfigs)
        {
            base.BuildReverseIndex(iKernelKAOConfigs);
            foreach (KeyValuePair<string, List<string>> entityNameImpactInfo in entryGroups)
            {
                foreach (string impactedProcessConfig in entityNameImpactInfo.Value)
                {
                    if (!reverseIndex.TryGetValue(impactedProcessConfig, out List<string> impactProcessConfigEntityNames))
                    {
                        impactProcessConfigEntityNames = new List<string>();
                        impactProcessConfigEntityNames.Add(entityNameImpactInfo.Key);
                        reverseIndex.Add(impactedProcessConfig, impactProcessConfigEntityNames);
                    }
                    else
                    {
                        if (!impactProcessConfigEntityNames.Contains(entityNameImpactInfo.Key))
                            impactProcessConfigEntityNames.Add(entityNameImpactInfo.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the reverse index, so entryGroups and the stamps remain.
        /// </summary>
        protected override void ResetIndex()
        {
            base.ResetIndex();
            reverseIndex.Clear();
        }
    }
}
