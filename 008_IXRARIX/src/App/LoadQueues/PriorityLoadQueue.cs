/*
 * Holds two named lists of order strings, a high-priority and a low-priority queue, plus a loading
 * flag and the current item, behind the base class's reader/writer lock. Execute handles dashboard
 * commands: it appends orders, reports both queues and the current item, clears the flag, removes
 * an order, or empties everything. LoadNextOrder polls once a second until the given order is
 * first in its queue, nothing is loading, and no high-priority order is waiting. It then claims
 * the order as current and sets the flag, which blocks every other order until DropIsLoadingflag
 * or ClearAll clears it.
 */
using System;
using System.Collections.Generic;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.Entities;
using RaldaVia.Tools;

using FMisc = FOMS.Common.Misc;
using RaldaVia.SDProcessing;
using System.Threading;

namespace App.LoadQueues
{
    public partial class PriorityLoadQueue : CacheBase<string, List<string>>
    {
        /// <summary>
        /// Both queue keys are created here, and again in ResetState, because Execute and
        /// LoadNextOrder index them directly and would throw KeyNotFoundException if either were
        /// missing.
        /// </summary>
        public PriorityLoadQueue()
        {
            this.Code = "ReportMonitor";
            this.innerHashtable = new Dictionary<string, List<string>>();
            // The capacities 2 and 3 are only initial sizes; the lists grow as orders are added.
            this.innerHashtable.Add("LowLevelPriorityLoadQueue", new List<string>(2));
            this.innerHashtable.Add("HighLevelPriorityLoadQueue", new List<string>(3));
            // The static Instance points to the most recently constructed queue.
            Instance = this;
        }

        protected override void LoadState(Dictionary<string, object> oState)
        {
            base.LoadState(oState);

            // After the base state is restored, the saved queue contents are loaded into
            // innerHashtable.
            base.LoadCustomStateObjectValue(oState, innerHashtable);
        }

        protected override void ResetState()
        {
            base.ResetState();
            // This rebuilds both keys with empty lists so that later lookups by queue name keep
            // working after a reset.
            this.innerHashtable = new Dictionary<string, List<string>>();
            this.innerHashtable.Add("LowLevelPriorityLoadQueue", new List<string>(2));
            this.innerHashtable.Add("HighLevelPriorityLoadQueue", new List<string>(3));
        }

        public override List<ActionDescriptor> GetCommands()
        {
            // These command names must match the uri strings that Execute compares against.
            var result = this.GetBaseDashBoardInfo();
            result.Add(new ActionDescriptor("LowLevelPriorityLoadQueue"));
            result.Add(new ActionDescriptor("HighLevelPriorityLoadQueue"));
            result.Add(new ActionDescriptor("GetLoadQueueInfo"));
            result.Add(new ActionDescriptor("DropIsLoadingflag"));
            result.Add(new ActionDescriptor("ClearAll"));
            result.Add(new ActionDescriptor("Abort"));
            return result;
        }

        public override void Execute(Process p, ProcessOutput po)
        {
            var uri = GetUriFromProcess(p);

            if (String.Equals(uri, "LowLevelPriorityLoadQueue"))
            {
                string orderInfo;
                // The read lock is taken as upgradeable so it can be raised to a write lock just
                // for the append, and then lowered again through the cookie.
                EnterUpgradeableReadLock();
                try
                {
                    orderInfo = (string)GetDataFromProcess(p);
                    LockCookie cookie = UpgradeToWriteLock();
                    try
                    {
                        this.innerHashtable["LowLevelPriorityLoadQueue"].Add(orderInfo);
                    }
                    finally { DowngradeFromWriteLock(ref cookie); }
                }
                finally { ExitUpgradeableReadLock(); }
                // The new order is persisted under its queue's key after both locks have been
                // released.
                SaveCustomStateObjectValue("LowLevelPriorityLoadQueue", orderInfo);
            }
            else if (String.Equals(uri, "HighLevelPriorityLoadQueue"))
            {
                string orderInfo;
                EnterUpgradeableReadLock();
                try
                {
                    orderInfo = (string)GetDataFromProcess(p);
                    LockCookie cookie = UpgradeToWriteLock();
                    try
                    {
                        this.innerHashtable["HighLevelPriorityLoadQueue"].Add(orderInfo);
                    }
                    finally { DowngradeFromWriteLock(ref cookie); }
                }
                finally { ExitUpgradeableReadLock(); }
                SaveCustomStateObjectValue("HighLevelPriorityLoadQueue", orderInfo);
            }
            else if (String.Equals(uri, "GetLoadQueueInfo"))
            {
                var result = false;
                EnterReadLock();
                try
                {
                    // The live list objects are placed in the output, not snapshots.
                    FMisc.SetParam(po, "HLPQ", this.innerHashtable["HighLevelPriorityLoadQueue"]);
                    FMisc.SetParam(po, "LLPQ", this.innerHashtable["LowLevelPriorityLoadQueue"]);
                    FMisc.SetParam(po, "current", this.currentItem);
                    result = true;
                }
                finally { ExitReadLock(); }

                FMisc.SetParam(po, "result", result);
            }
            else if (String.Equals(uri, "DropIsLoadingflag"))
            {
                EnterWriteLock();
                try
                {
                    // Clearing the flag lets a LoadNextOrder call that is waiting on an order at
                    // the head of its queue go ahead on its next poll.
                    this.isLoading = false;
                    this.currentItem = String.Empty;
                }
                finally { ExitWriteLock(); }
            }
            else if (String.Equals(uri, "Abort"))
            {
                EnterUpgradeableReadLock();
                try
                {
                    var orderInfo = (string)GetDataFromProcess(p);
                    LockCookie cookie = UpgradeToWriteLock();
                    try
                    {
                        // Abort searches only the high-priority queue; List.Remove drops the first
                        // matching entry and does nothing if the order is absent.
                        this.innerHashtable["HighLevelPriorityLoadQueue"].Remove(orderInfo);
                    }
                    finally { DowngradeFromWriteLock(ref cookie); }
                }
                finally { ExitUpgradeableReadLock(); }
            }
            else if (String.Equals(uri, "ClearAll"))
            {
                EnterWriteLock();
                try
                {
                    this.isLoading = false;
                    this.currentItem = String.Empty;
                    // This empties both queues, so each waiting LoadNextOrder call leaves the loop
                    // on its next poll without loading.
                    this.innerHashtable["HighLevelPriorityLoadQueue"].Clear();
                    this.innerHashtable["LowLevelPriorityLoadQueue"].Clear();
                }
                finally { ExitWriteLock(); }
            }
        }

        /// <summary>
        /// Waits for the order one_of in the queue named almost and returns once it has been
        /// claimed, dropped from its queue, or the current process stops running. For example, with
        /// high ["A"] and low ["B"], a call for "B" keeps waiting while "A" is queued. After "A" is
        /// claimed it still waits for the loading flag to be cleared.
        /// </summary>
        private void LoadNextOrder(string almost, string one_of)
        {
            while (this.CurrentProcess.Status == ProcessStatus.Running)
            {
                EnterUpgradeableReadLock();

                try
                {
                    if (!this.isLoading)
                    {
                        if (this.innerHashtable != null)
                        {
                            // An order no longer in its queue (cleared or aborted) ends the wait
                            // without loading, so an empty queue is never indexed.
                            if (!this.innerHashtable[almost].Contains(one_of))
                                break;
                            if (this.innerHashtable[almost][0] == one_of)
                            {
                                // A low-priority order goes ahead only when the high-priority
                                // queue is empty, while a high-priority order ignores the other
                                // queue.
                                if (almost == "HighLevelPriorityLoadQueue" || this.innerHashtable["HighLevelPriorityLoadQueue"].Count == 0)
                                {
                                    LockCookie cookie = UpgradeToWriteLock();
                                    try
                                    {
                                        this.isLoading = true;
                                        this.currentItem = this.innerHashtable[almost][0];
                                        this.innerHashtable[almost].RemoveAt(0);
                                        // The break leaves the loop with no sleep; the finally
                                        // blocks still downgrade the lock and then release it.
                                        break;
                                    }
                                    finally { DowngradeFromWriteLock(ref cookie); }
                                }
                            }
                        }
                    }
                }
                finally { ExitUpgradeableReadLock(); }
                // Sleeping outside the lock lets other callers add, abort or clear orders between
                // polls.
                Thread.Sleep(1000);
            }
        }

        protected override void OnReset()
        {
            // On reset, only the lock is reset here.
            ResetLock();
        }
    }
}
