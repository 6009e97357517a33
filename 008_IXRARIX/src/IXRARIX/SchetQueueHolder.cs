/*
 * Lets callers take turns for one load at a time, using a high-priority list and a low-priority
 * list of the names they pass in. A queue request adds the caller's name to one list and then
 * blocks in WaitingLoad, which polls once a second. The wait ends when the name is granted the
 * load slot, when the name is gone from its list, or when CI.State leaves Run. Granting sets the
 * static IsLoading and currentName, which every instance shares. The slot stays taken until a
 * DropIsLoadingflag or ClearAll request resets them, so a granted caller must send one of those
 * once its load is done.
 */
using GEst;
using GEst.Common;
using System;
using System.Collections.Generic;
using RaldaVia.Expressions;

namespace IXRARIX
{
    using System.Threading;
    using RaldaVia.Common;

    namespace Server
    {
        /// <summary>
        /// The cache always holds two entries, one list per priority. Every Prepare branch indexes
        /// them by constant, so both keys must exist after construction, load and unload, or the
        /// lookup throws KeyNotFoundException.
        /// </summary>
        public class SchetQueueHolder : GEst.Common.CachedDataHolder<string, List<string>>
        {
            /// <summary>
            /// These process names also serve as the dictionary keys of the two lists.
            /// </summary>
            public const string LowLevelPriorityLoadQueue = "LowLevelPriorityLoadQueue";
            public const string HighLevelPriorityLoadQueue = "HighLevelPriorityLoadQueue";

            /// <summary>
            /// Control requests handled by Prepare, alongside the two queue requests.
            /// </summary>
            public const string DropIsLoadingflag = "DropIsLoadingflag";
            public const string GetLoadQueueInfo = "GetLoadQueueInfo";
            public const string ClearAll = "ClearAll";
            public const string Abort = "Abort";
            public SchetQueueHolder()
                : base()
            {
                Description = "";
                innerHashtable = new Dictionary<string, List<string>>();
                // The capacities 2 and 3 are only initial sizes; the lists grow as names are
                // added.
                innerHashtable.Add(LowLevelPriorityLoadQueue, new List<string>(2));
                innerHashtable.Add(HighLevelPriorityLoadQueue, new List<string>(3));
                // CurrentHolder is static, so it exposes the last instance constructed.
                CurrentHolder = this;
            }

            protected override void OnLoad(Dictionary<string, object> data)
            {
                base.OnLoad(data);
                // A saved table is used as is. Without one, the same two empty lists as in the
                // constructor are rebuilt, so the Prepare branches find both keys.
                if (data[HD_innerTable] != null)
                    SetInnerHashtable((Dictionary<string, List<string>>)data[HD_innerTable]);
                else
                    SetInnerHashtable(new Dictionary<string, List<string>>() { { LowLevelPriorityLoadQueue, new List<string>(2) }, { HighLevelPriorityLoadQueue, new List<string>(3) } });
            }
            protected override void OnUnload()
            {
                base.OnUnload();
                // Unloading discards every queued name and restores the two empty lists.
                innerHashtable = new Dictionary<string, List<string>>();
                innerHashtable.Add(LowLevelPriorityLoadQueue, new List<string>(2));
                innerHashtable.Add(HighLevelPriorityLoadQueue, new List<string>(3));
            }
            public override List<ProcessKey> GetProcessKeys()
            {
                // Prepare switches on the six names added here; any other process name falls to
                // the default case and does nothing.
                var res = base.GetProcessKeys();
                res.Add(new ProcessKey(LowLevelPriorityLoadQueue));
                res.Add(new ProcessKey(HighLevelPriorityLoadQueue));
                res.Add(new ProcessKey(GetLoadQueueInfo));
                res.Add(new ProcessKey(DropIsLoadingflag));
                res.Add(new ProcessKey(ClearAll));
                res.Add(new ProcessKey(Abort));
                return res;
            }

            public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
            {
                switch (process.Name)
                {
                    case LowLevelPriorityLoadQueue:
                        {
                            string name;
                            // The name is appended under the writer lock, and the lock is fully
                            // released before WaitingLoad, which enters it again on each poll. No
                            // lock is held while the caller sleeps.
                            EnterUpgradeableReadLock();
                            try
                            {
                                name = (string)process.Object;
                                var lc = UpgradeToWriterLock();
                                try
                                {
                                    innerHashtable[LowLevelPriorityLoadQueue].Add(name);
                                }
                                finally { DowngradeFromWriterLock(ref lc); }
                            }
                            finally
                            {
                                ExitUpgradeableReadLock();
                            }
                            // Prepare does not return for this request until WaitingLoad ends.
                            WaitingLoad(LowLevelPriorityLoadQueue, name);
                        }
                        break;
                    // Same steps as the low-priority case; only the list differs, and WaitingLoad
                    // serves this list first.
                    case HighLevelPriorityLoadQueue:
                        {
                            string name;
                            EnterUpgradeableReadLock();
                            try
                            {
                                name = (string)process.Object;
                                var lc = UpgradeToWriterLock();
                                try
                                {
                                    innerHashtable[HighLevelPriorityLoadQueue].Add(name);
                                }
                                finally { DowngradeFromWriterLock(ref lc); }
                            }
                            finally
                            {
                                ExitUpgradeableReadLock();
                            }
                            WaitingLoad(HighLevelPriorityLoadQueue, name);
                        }
                        break;
                    // Reports both lists and the name now loading under a reader lock, so no name
                    // is added or granted part-way through the read.
                    case GetLoadQueueInfo:
                        {
                            bool res = false;
                            AcquireReaderLock();
                            try
                            {
                                processOutput["HLPQ"] = innerHashtable[HighLevelPriorityLoadQueue];
                                processOutput["LLPQ"] = innerHashtable[LowLevelPriorityLoadQueue];
                                processOutput["current"] = currentName;
                                res = true;
                            }
                            finally { ReleaseReaderLock(); }

                            processOutput["result"] = res;
                        }
                        break;
                    // Frees the load slot after a granted load finishes, so a waiting caller can
                    // be granted on its next poll. The queued lists are left as they are.
                    case DropIsLoadingflag:
                        {
                            AcquireWriterLock();
                            try
                            {
                                IsLoading = false;
                                currentName = string.Empty;
                            }
                            finally { ReleaseWriterLock(); }
                        }
                        break;
                    // Only the high-priority list is searched, and Remove drops only the first
                    // match if a name was queued twice. A caller waiting on the removed name ends
                    // its wait at the next poll.
                    case Abort:
                        {
                            EnterUpgradeableReadLock();
                            try
                            {
                                string name = (string)process.Object;
                                var lc = UpgradeToWriterLock();
                                try
                                {
                                    innerHashtable[HighLevelPriorityLoadQueue].Remove(name);
                                }
                                finally { DowngradeFromWriterLock(ref lc); }
                            }
                            finally
                            {
                                ExitUpgradeableReadLock();
                            }
                        }
                        break;
                    // Clearing the lists does not wake callers already in WaitingLoad; their next
                    // check finds their name gone and ends the wait without loading.
                    case ClearAll:
                        {
                            AcquireWriterLock();
                            try
                            {
                                IsLoading = false;
                                currentName = string.Empty;
                                innerHashtable[HighLevelPriorityLoadQueue].Clear();
                                innerHashtable[LowLevelPriorityLoadQueue].Clear();
                            }
                            finally { ReleaseWriterLock(); }
                        }
                        break;
                    default:
                        break;
                }
            }
            /// <summary>
            /// Example: the high list holds "b", the low list holds "a", and the slot is free. The
            /// poll for "b" finds it first in the high list and takes the slot. "a" is blocked
            /// while "b" is queued, and after "b" is granted it stays blocked until
            /// DropIsLoadingflag or ClearAll clears IsLoading.
            /// </summary>
            private void WaitingLoad(string queue, string name)
            {
                // If CI.State is anything other than Run, the loop exits without granting, or
                // never starts, and the name stays in its list.
                while (CI.State == ExecutionState.Run)
                {
                    EnterUpgradeableReadLock();
                    try
                    {
                        // A name no longer in its list (cleared or aborted) ends the wait
                        // without loading.
                        if (innerHashtable != null && !innerHashtable[queue].Contains(name))
                            break;
                        // IsLoading is static, so only one granted load exists at a time across
                        // all instances.
                        if (!IsLoading)
                        {
                            if (innerHashtable != null)
                            {
                                // The list still holds this name here, so it is not empty.
                                if (innerHashtable[queue][0] == name)
                                {
                                    // A low-priority head must also wait until the high-priority
                                    // list is empty.
                                    if (queue == HighLevelPriorityLoadQueue || innerHashtable[HighLevelPriorityLoadQueue].Count == 0)
                                    {
                                        // The slot is claimed and the name removed together under
                                        // the writer lock. The break then ends the wait with the
                                        // caller holding the slot.
                                        var lc = UpgradeToWriterLock();
                                        try
                                        {
                                            IsLoading = true;
                                            currentName = innerHashtable[queue][0];
                                            innerHashtable[queue].RemoveAt(0);
                                        }
                                        finally { DowngradeFromWriterLock(ref lc); }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        ExitUpgradeableReadLock();
                    }
                    // The sleep runs after the lock is exited, so other callers can queue, abort
                    // or poll in the meantime.
                    Thread.Sleep(1000);

                }

            }



            protected override void OnStop()
            {
                base.OnStop();
            }
            /// <summary>
            /// These are static, so every SchetQueueHolder instance shares them. currentName is
            /// empty whenever no load is granted.
            /// </summary>
            static bool IsLoading = false;
            static string currentName = string.Empty;
            public static SchetQueueHolder CurrentHolder;
        }
    }
}
