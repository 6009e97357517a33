/*
 * Starts one background loop thread per company whose settings have an "IsOnline" parameter equal
 * to "True", and keys each thread by company ID. Each thread keeps one current policy pack in
 * memory. On each pass it either loads an unfinished pack from the database, or builds and sends
 * the pack file it already holds. After a send it marks the pack finished and replaces it with a
 * new instance. Other code reads or replaces a company's pack through GetPolicyPack and
 * SetPolicyPack, and a reader-writer lock guards that field.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Processes;
using System;
using System.Collections.Generic;
using System.Threading;
using GEst.Threading;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    internal class PolicyPackSendHolder : HolderBase
    {
        public PolicyPackSendHolder()
        {
            Description = "PolicyPackSendHolder";
            CurrentHolder = this;
        }

        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed holder.
        /// </summary>
        public static PolicyPackSendHolder CurrentHolder;

        /// <summary>
        /// Keyed by company ID, not settings ID; RestartThread maps from one to the other.
        /// </summary>
        private readonly Dictionary<Guid, PolicyPackSendHolderThread> holderThreads = new Dictionary<Guid, PolicyPackSendHolderThread>();
        public override IList<ComponentKey> GetReferences()
        {
            var a = base.GetReferences();
            a.Add(GEst.Description.ObjectDescriptionHolder.Key);
            a.Add(new ComponentKey("IES", "RabbitMQHolder"));
            a.Add(new ComponentKey("IES", "RabbitWatcherHolder"));
            return a;
        }

        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);
            // Selects settings rows that have a child parameter matching the Criteria built below,
            // which sets value "True" and key "IsOnline".
            var criterionChildExists = new CriterionChildExists();
            criterionChildExists.Path = new Path(Entities.COMPANY_SETTINGS.sicCompanySettingsParameters);
            criterionChildExists.EntityName = "IES.COMPANY_SETTINGS_PARAMETER";

            var criteria = new Criteria();
            criteria.Add(new Criterion(new Path(Entities.COMPANY_SETTINGS_PARAMETER.siaParamValue),
                new ConstOperand("True")));
            criteria.Add(new Criterion(new Path(Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey),
                new ConstOperand("IsOnline")));
            criterionChildExists.Condition = criteria;

            var query = new Query("IES.COMPANY_SETTINGS", criterionChildExists);
            // The query loads only WaitTime and Company. The thread reads WaitTime for its pause,
            // and the company ID becomes the dictionary key.
            query.ReturnAttributes = new PathsCollection();
            query.ReturnAttributes.Add(Entities.COMPANY_SETTINGS.siaWaitTime);
            query.ReturnAttributes.Add(Entities.COMPANY_SETTINGS.sipCompany);
            var res = query.Run();

            foreach (Entities.COMPANY_SETTINGS cs in res)
            {
                var thread = new PolicyPackSendHolderThread("PolicyPackSendHolderThread", cs);
                // Add throws ArgumentException if two returned settings rows belong to the same
                // company, and any threads started before that point keep running.
                holderThreads.Add(cs.Company.CompanyID.Value, thread);
                thread.Start();
            }
        }

        protected override void OnStop()
        {
            foreach (var threadKvp in holderThreads)
            {
                // Each thread gets lockTimeout to stop before the base shutdown runs.
                threadKvp.Value.TryStop(lockTimeout);
            }
            base.OnStop();
        }

        /// <summary>
        /// Does nothing for an ID without a running thread. The settings ID is mapped to its
        /// company ID, the dictionary key, and the new thread takes fresh settings from
        /// CompanySettingsHolder.
        /// </summary>
        public void RestartThread(Guid companySettingsID)
        {
            var cs = Entities.CompanySettingsHolder.CurrentHolder[companySettingsID];
            if (cs == null)
                return;
            var companyID = cs.Company.CompanyID.Value;
            if (holderThreads.ContainsKey(companyID))
            {
                // The replacement thread starts with no pack, so its first pass queries for an
                // unfinished one. The old thread's in-memory pack is not carried over.
                holderThreads[companyID].Stop();
                holderThreads[companyID] = new PolicyPackSendHolderThread("PolicyPackSendHolderThread", cs);
                holderThreads[companyID].Start();
            }
        }

        public Entities.POLICY_PACK GetPolicyPack(Guid companyID)
        {
            // Returns null when the company has no running thread.
            if (holderThreads.ContainsKey(companyID))
            {
                return holderThreads[companyID].CurrentPolicyPack;
            }

            return null;
        }

        public void SetPolicyPack(Guid companyID, Entities.POLICY_PACK polPack)
        {
            // The call is ignored when the company has no thread. Setting null makes that thread
            // query the database again on its next pass.
            if (holderThreads.ContainsKey(companyID))
            {
                holderThreads[companyID].CurrentPolicyPack = polPack;
            }
        }
    }

    public class PolicyPackSendHolderThread : SafeLoopThread
    {
        public PolicyPackSendHolderThread(string threadName, Entities.COMPANY_SETTINGS cs) : base(threadName)
        {
            companySettings = cs;
        }

        private readonly Entities.COMPANY_SETTINGS companySettings;

        protected static readonly TimeSpan lockTimeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Goes through the same lock that SendPolicyPack holds during a whole send, so reads and
        /// writes wait until the send finishes.
        /// </summary>
        public Entities.POLICY_PACK CurrentPolicyPack
        {
            get
            {
                rwl.EnterReadLock();
                try
                {
                    return policyPack;
                }
                finally
                {
                    rwl.ExitReadLock();
                }
            }
            set
            {
                rwl.EnterWriteLock();
                try
                {
                    policyPack = value;
                }
                finally
                {
                    rwl.ExitWriteLock();
                }
            }
        }

        private Entities.POLICY_PACK policyPack = null;
        /// <summary>
        /// ReaderWriterLockSlim is non-recursive by default. Using CurrentPolicyPack while
        /// SendPolicyPack holds the write lock on the same thread would throw
        /// LockRecursionException.
        /// </summary>
        protected readonly ReaderWriterLockSlim rwl = new ReaderWriterLockSlim();

        protected override bool Loop(out TimeSpan timeout)
        {
            // Assigned before the try so the out value is set even when sending fails. For
            // example, a WaitTime of 60 gives a one-minute TimeSpan.
            timeout = TimeSpan.FromSeconds(companySettings.WaitTime.Value);
            try
            {
                SendPolicyPack();
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings, and both paths return true, so one failed pass
                // does not end the loop.
                TraceWrapper.WriteLine("PolicyPackSendHolder", ex.ToString(), RaldaVia.Common.Logging.LogLevel.Warning);
            }

            return true;
        }

        public void SendPolicyPack()
        {
            using (new BypassSecuritySection())
            {
                // The write lock covers file creation, sending and saving, so SetPolicyPack cannot
                // swap the pack halfway through a send.
                rwl.EnterWriteLock();
                try
                {
                    if (policyPack is not null)
                    {
                        // If CreatePackFile returns null, the pack stays current and is tried
                        // again on the next pass.
                        policyPack.PackFileXml = CreatePackFile.Run(policyPack);
                        if (policyPack.PackFileXml is not null)
                        {
                            // Takes the settings from CompanySettingsHolder by ID rather than the
                            // copy kept by this thread.
                            SendPPByRabbit.Run(policyPack.PackFileXml.Name.Value, policyPack.PackFileXml.Content.Value, Entities.CompanySettingsHolder.CurrentHolder[companySettings.CompanySettingsID.Value]);
                            policyPack.IsFinished.Value = true;
                            policyPack.Save();
                            // After a save, the field holds a new non-null instance, so the next
                            // pass takes this send branch again instead of querying.
                            policyPack = (Entities.POLICY_PACK)BaseObject.GetInstance("IES.POLICY_PACK", true);
                        }
                    }
                    else
                    {
                        // Fetches at most one pack whose IsFinished is false, along with its file
                        // name and the two linked paths.
                        var q = new Query("IES.POLICY_PACK",
                            new Criterion(Entities.POLICY_PACK.siaIsFinished, new ConstOperand(false)))
                        {
                            ReturnAttributes = new PathsCollection(Entities.POLICY_PACK.siaFILENAME),
                            Top = 1
                        };
                        q.ReturnAttributes.Add(Entities.POLICY_PACK.siaIsFinished);
                        q.ReturnAttributes.Add(Entities.POLICY_PACK.sipPRZCOD);
                        q.ReturnAttributes.Add(Entities.POLICY_PACK.sipSMOCOD);
                        var pps = q.Run();
                        if (pps != null && pps.Count > 0)
                        {
                            policyPack = (Entities.POLICY_PACK)pps[0];
                        }
                        else
                        {
                            // When no unfinished pack exists, a new instance is used, so the next
                            // pass goes straight to building a file.
                            policyPack = (Entities.POLICY_PACK)BaseObject.GetInstance("IES.POLICY_PACK",
                                true);
                        }
                    }
                }
                finally
                {
                    rwl.ExitWriteLock();
                }
            }
        }
    }
}
