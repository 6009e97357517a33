/*
 * Runs one policy pack sending thread per company whose settings are marked online, keyed by the
 * company's Guid. InnerFill builds and starts these threads, and StopSendThreads stops each one
 * with the base timeout before disposing the holder. Other code can restart a company's thread or
 * read and replace the policy pack held by its thread; for a company with no thread these calls do
 * nothing or return null.
 */
using GEst.Expression;
using System;
using System.Collections;
using System.Collections.Generic;
using Lexems;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Server.DataSetHolders;
using RaldaVia.Server.Processes;

namespace PolicyPackSend
{
    internal class PolicyPackSendManager : HolderServiceBase
    {
        internal static PolicyPackSendManager current;
        Dictionary<Guid, SendHolderThread> innerHashtable;

        public PolicyPackSendManager()
        {
            innerHashtable = new Dictionary<Guid, SendHolderThread>();
            this.ResetHashtable();
            current = this;
        }
        public override IList<ProcessDependency> GetDependencies()
        {
            var result = base.GetDependencies();
            result.Add(new ProcessDependency("IES", "CompanySettingsHolder"));
            result.Add(new ProcessDependency("IES", "RabbitMQHolder"));
            result.Add(new ProcessDependency("IES", "RabbitWatcherHolder"));
            return result;
        }
        protected override void InnerFill(Dictionary<string, object>buff)
        {
            base.InnerFill(buff);
            // Only settings with the online flag set to true get a thread, and the query loads
            // only the wait time and the company reference.
            var query = new EntityQuery("IES.COMPANY_SETTINGS", new FieldCondition(IXRARIX.Entities.COMPANY_SETTINGS.siaIsOnline, new ConstantValue(true)));
            query.Columns = new ColumnSet();
            query.Columns.Add(IXRARIX.Entities.COMPANY_SETTINGS.siaWaitTime);
            query.Columns.Add(IXRARIX.Entities.COMPANY_SETTINGS.sipCompany);
            foreach (object item in query.Execute())
            {
                var item2 = (IXRARIX.Entities.COMPANY_SETTINGS)item;
                var holder = new SendHolderThread($"PolicyPackSendHolderThread", item2);
                // Keyed by company Id through Add, so two online settings rows for the same
                // company would throw here.
                innerHashtable.Add(item2.sicCompany.Id, holder);
                holder.StartRThread();
            }
        }

        protected override void StopSendThreads()
        {
            foreach (var comp in innerHashtable)
            {
                comp.Value.StopThread(HolderServiceBase.ThreadStopTimeout);
            }
            IESHolders.Dispose(this);
        }
        /// <summary>
        /// Does nothing for an unknown company. Otherwise it stops the old thread and builds a new
        /// one from the company's current settings, looked up by its Id as a string.
        /// </summary>
        public void RestartThread(Guid comp)
        {
            if (this.innerHashtable.ContainsKey(comp))
            {
                innerHashtable[comp].StopRThread();
                innerHashtable[comp] = new SendHolderThread($"PolicyPackSendHolderThread", IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.FindItemByPK(comp.ToString()));
                innerHashtable[comp].StartRThread();
            }
        }
        /// <summary>
        /// Returns the pack held by the company's thread, or null when no thread exists for that
        /// company.
        /// </summary>
        public IXRARIX.Entities.POLICY_PACK GetPolicyPack(Guid comp)
        {
            if (this.innerHashtable.ContainsKey(comp))
            {
                return this.innerHashtable[comp].policyPack;
            }
            return null;
        }
        /// <summary>
        /// Silently ignored when no thread exists for the company.
        /// </summary>
        public void SetPolicyPack(Guid comp,IXRARIX.Entities.POLICY_PACK policyPack)
        {
            if (this.innerHashtable.ContainsKey(comp))
            {
                this.innerHashtable[comp].policyPack = policyPack;
            }
        }
    }
}
