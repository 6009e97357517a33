/*
 * Serialises loads identified by string prefixes so that only one is marked as processing at a
 * time, using a high and a low priority list of waiting prefixes. A LowLevelPriorityLoadQueue or
 * HighLevelPriorityLoadQueue process appends its prefix to the matching list and then blocks in
 * BackgroundWork, polling once a second until its prefix may take over. DropIsLoadingflag clears
 * the processing mark so the next waiter can proceed. Abort and ClearAll take prefixes out of the
 * lists, and GetLoadQueueInfo reports both lists and the current prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using SettingsRuntime;
using ProcessModel;

namespace LoadQueues
{
	public class LoadQueueHolder : SettingsMap<String, List<String>>
	{
		/// <summary>
		/// True from the moment a waiter claims its turn until DropIsLoadingflag or ClearAll clears
		/// it; while it is true, no other waiter can claim.
		/// </summary>
		private bool current_processing;
		/// <summary>
		/// The prefix that last claimed its turn; it is reported as "current" and reset to an empty
		/// string along with the flag.
		/// </summary>
		private string current_processing_riprefix;

		public LoadQueueHolder()
		{
            this.SetDescription("");

			innerHashtable = new Dictionary<String, List<String>>();
			// The numbers are initial capacities only, and the lists grow as needed. Both keys
			// must exist, since Execute and BackgroundWork index them directly.
			innerHashtable.Add("LowLevelPriorityLoadQueue", new List<String>(2));
			innerHashtable.Add("HighLevelPriorityLoadQueue", new List<String>(3));

			CurrentInstance = this;
		}

        protected override void RestoreState(Dictionary<string, object> aChanges)
        {
            base.RestoreState(aChanges);
            // Fills the lists from the saved state after the base restore.
            RestoreDictionary(aChanges, innerHashtable);
        }

		protected override void Reset()
		{
			base.Reset();
			innerHashtable = new Dictionary<String, List<String>>();
			innerHashtable.Add("LowLevelPriorityLoadQueue", new List<String>(2));
			innerHashtable.Add("HighLevelPriorityLoadQueue", new List<String>(3));
		}

        public override List<ProcessDescriptor> GetProcesses()
        {
            List<ProcessDescriptor> aTaskList = base.GetProcesses();
            aTaskList.Add(new ProcessDescriptor("LowLevelPriorityLoadQueue"));
            aTaskList.Add(new ProcessDescriptor("HighLevelPriorityLoadQueue"));
            aTaskList.Add(new ProcessDescriptor("GetLoadQueueInfo"));
            aTaskList.Add(new ProcessDescriptor("DropIsLoadingflag"));
            aTaskList.Add(new ProcessDescriptor("ClearAll"));
            aTaskList.Add(new ProcessDescriptor("Abort"));
            return aTaskList;
        }

        /// <summary>
        /// For the two queue tasks the call does not return until BackgroundWork finishes, so the
        /// process stays busy while its prefix waits.
        /// </summary>
        public override void Execute(Process aProcess, ProcessOutput aOutput)
        {
            String aTask = AbstractScheduler.GetProcessName(aProcess);
            
            switch(aTask)
            {
                        
                case "LowLevelPriorityLoadQueue":
                    String aRIPreFix;
                    AcquireReaderLock();
                    try
                    {
                        aRIPreFix = (String)aProcess.bElement;
                        // The upgrade is needed to change the list. The prefix is added at the
                        // end, so waiters within one priority are served in arrival order.
                        System.Threading.LockCookie lockCookie = this.UpgradeToWriterLock();
                        try
                        {
                            innerHashtable["LowLevelPriorityLoadQueue"].Add(aRIPreFix);
                        }
                        finally
                        {
                            this.DowngradeFromWriterLock(ref lockCookie);
                        }
                    }
                    finally
                    {
                        this.ReleaseReaderLock();
                    }
                    // Runs after the locks are released, because BackgroundWork takes and releases
                    // them on each poll.
                    BackgroundWork("LowLevelPriorityLoadQueue", aRIPreFix);
                    break;
                case "HighLevelPriorityLoadQueue":
                    String aHLRIPreFix;
                    AcquireReaderLock();
                    try
                    {
                        aHLRIPreFix = (String)aProcess.bElement;
                        System.Threading.LockCookie lockCookie2 = this.UpgradeToWriterLock();
                        try
                        {
                            innerHashtable["HighLevelPriorityLoadQueue"].Add(aHLRIPreFix);
                        }
                        finally
                        {
                            this.DowngradeFromWriterLock(ref lockCookie2);
                        }
                    }
                    finally
                    {
                        this.ReleaseReaderLock();
                    }
                    BackgroundWork("HighLevelPriorityLoadQueue", aHLRIPreFix);
                    break;
                case "GetLoadQueueInfo":
                    bool result = false;
                    this.EnterReadLock();
                    try
                    {
                        aOutput.Set("HLPQ", this.innerHashtable["HighLevelPriorityLoadQueue"]);
                        aOutput.Set("LLPQ", this.innerHashtable["LowLevelPriorityLoadQueue"]);
                        aOutput.Set("current", current_processing_riprefix);
                        // The result is set to true only once all three values are in the output.
                        result = true;
                    }
                    finally
                    {
                        this.ExitReadLock();
                    }
                    aOutput.Set("result", result);

                    break;
                // Ends the current load, so a waiter whose prefix is at the head of its list can
                // claim its turn on its next poll.
                case "DropIsLoadingflag":
                    this.AcquireWriterLock();
                    try
                    {
                        current_processing = false;
                        current_processing_riprefix = String.Empty;
                    }
                    finally
                    {
                        this.ReleaseWriterLock();
                    }
                    break;
                // Removes the first matching prefix from the high priority list only, and a low
                // priority prefix is not removed here. The removed prefix's waiter then leaves
                // BackgroundWork on its next poll because its prefix is gone.
                case "Abort":
                    AcquireReaderLock();
                    try
                    {
                        string RIPerfix = (String)aProcess.bElement;
                        System.Threading.LockCookie lockCookie = this.UpgradeToWriterLock();
                        try
                        {
                            innerHashtable["HighLevelPriorityLoadQueue"].Remove(RIPerfix);
                        }
                        finally
                        {
                            this.DowngradeFromWriterLock(ref lockCookie);
                        }
                    }
                    finally
                    {
                        this.ReleaseReaderLock();
                    }
                    break;
                // Empties both lists and clears the processing mark; every waiting BackgroundWork
                // call returns on its next poll without claiming.
                case "ClearAll":
                    this.AcquireWriterLock();
                    try
                    {
                        current_processing = false;
                        current_processing_riprefix = String.Empty;

                        innerHashtable["HighLevelPriorityLoadQueue"].Clear();
                        innerHashtable["LowLevelPriorityLoadQueue"].Clear();
                    }
                    finally
                    {
                        this.ReleaseWriterLock();
                    }
                    break;
            }

			
        }

		#region private
        /// <summary>
        /// Polls every 1000 ms while the section is running, and returns without claiming once it
        /// stops or messageName is no longer in its list. It claims and returns when nothing is
        /// processing, messageName heads its list and, for the low list, the high list is empty.
        /// Example: high ["A"], low ["B"], nothing processing. B's waiter sees one high entry and
        /// sleeps, while A's waiter claims A and empties the high list. B can claim only after
        /// DropIsLoadingflag.
        /// </summary>
        private void BackgroundWork(string queueName, string messageName)
        {

            while (Section.State == SectionState.Running)
            {

                this.AcquireReaderLock();
                try
                {
                    if (innerHashtable != null && !innerHashtable[queueName].Contains(messageName))
                        break;
                    if (current_processing == false && innerHashtable != null)
                    {
                        // Index 0 is valid here because the Contains check above has just found
                        // the prefix in this list.
                        if (innerHashtable[queueName][0] == messageName)
                        {
                            // A low priority prefix yields to any high priority one, even one
                            // added after it.
                            if (queueName.Equals("HighLevelPriorityLoadQueue") || innerHashtable["HighLevelPriorityLoadQueue"].Count == 0)
                            {

                                System.Threading.LockCookie lockCookie = this.UpgradeToWriterLock();
                                try
                                {
                                    // Marks the prefix as processing and removes it from the queue
                                    // in one write-locked step; the break leaves the loop without
                                    // sleeping.
                                    // The upgrade can let other writers in first, so the state is
                                    // checked again under the writer lock.
                                    if (current_processing == false && innerHashtable[queueName].Count > 0 && innerHashtable[queueName][0] == messageName
                                        && (queueName.Equals("HighLevelPriorityLoadQueue") || innerHashtable["HighLevelPriorityLoadQueue"].Count == 0))
                                    {
                                        current_processing = true;
                                        current_processing_riprefix = innerHashtable[queueName][0];

                                        innerHashtable[queueName].RemoveAt(0);
                                        break;
                                    }
                                }
                                finally
                                {
                                    this.DowngradeFromWriterLock(ref lockCookie);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    this.ReleaseReaderLock();
                }

                // Reached only when the prefix could not claim yet; the lock has already been
                // released before sleeping.
                BackgroundWorker_Sleep(1000);
              
            }
        }

        protected override void ReleaseAll()
        {
            base.ReleaseAll();
        }
		#endregion private
	}
}
