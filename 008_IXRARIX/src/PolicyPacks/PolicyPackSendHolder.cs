/*
 * Keeps one PolicyPackSendThread for each active company setting, keyed by the Guid parsed from
 * that setting's code, and registers itself with WebApiObjectsHolder. Initialize builds and starts
 * the threads, and StopService stops them and then unregisters the holder. RestartThread,
 * GetPolicyPack and SetPolicyPack act on a thread only when its key is already in the dictionary.
 * Only Initialize fills the dictionary, so these lookups find nothing until it has run.
 */
using System;
using System.Collections.Generic;
using Caches;
using Caching;
using Queries;
using Queries.Conditions;
using Queries.Params;
using Queries.Sorting;
using SendThreading;
using Services;
using RaldaVia.WebApi;

namespace PolicyPacks
{
    public partial class PolicyPackSendHolder : LockEvent
    {
        public PolicyPackSendHolder()
        {
            holderThreads = new Dictionary<Guid, PolicyPackSendThread>();
            WebApiObjectsHolder.Register(this, "PolicyPackSendHolder");
            // Every construction overwrites the shared instance, so after the static constructor
            // runs, instance is the object it created.
            instance = this;
        }

        protected override void Initialize(Dictionary<string, object> services)
        {
            Config.LoadConfig(this, services);
            var standQry = new EntityQuery("IES.COMPANY_SETTINGS", new FilterClause(InsuranceSource.CompanySettings.IsActiveField, new ConstParam(true)));
            standQry.AddSort(new MessageList());
            standQry.Fields.Add(InsuranceSource.CompanySettings.CodeField);
            standQry.Fields.Add(InsuranceSource.CompanySettings.SendIntervalField);
            foreach (InsuranceSource.CompanySettings dt in standQry.Execute())
            {
                var p = new PolicyPackSendThread("PolicyPackSendHolderThread", dt);
                // Guid.Parse throws on a code that is not a Guid, and Add throws on a repeated
                // code; either one ends Initialize, and threads started before that point keep
                // running.
                holderThreads.Add(Guid.Parse(dt.Code.ToString()), p);
                p.Start();
            }
        }

        protected override void StopService()
        {
            foreach (var spms in holderThreads)
            {
                spms.Value.Stop(StopTimeout);
            }
            WebApiObjectsHolder.Unregister(this);
        }
        
        public void RestartThread(Guid packcode)
        {
            if (holderThreads.ContainsKey(packcode))
            {
                holderThreads[packcode].Stop();
                // The replacement thread is built from the cached settings for this code, not from
                // the Initialize query, so it uses whatever the cache returns now.
                holderThreads[packcode] = new PolicyPackSendThread("PolicyPackSendHolderThread",
                    ((RecordCacheBase<string, InsuranceSource.CompanySettings>)CacheRegistry.EmptyCast).Get(packcode.ToString()));
                holderThreads[packcode].Start();
            }
        }

        public PolicyPack GetPolicyPack(Guid reportCode)
        {
            if (holderThreads.ContainsKey(reportCode))
                return holderThreads[reportCode].PolicyPack;
            return null;
        }

        public void SetPolicyPack(Guid reportCode, PolicyPack spms)
        {
            // An unknown code is ignored without any error.
            if (holderThreads.ContainsKey(reportCode))
                holderThreads[reportCode].PolicyPack = spms;
        }

        static PolicyPackSendHolder()
        {
            instance = new PolicyPackSendHolder();
        }
    }
}
