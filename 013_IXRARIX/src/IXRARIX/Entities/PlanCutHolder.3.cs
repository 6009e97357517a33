/*
 * Caches plan-cut dictionary entries keyed by PlanCutDictionaryID, loading their status along with
 * all fields. Data-changed events are raised only in administration sessions. Its refresh process
 * does not reload at once: it asks the default-cache state captured during initialization to
 * reload the data after five seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EntityID = System.Guid;
using RaldaVia.Common;
using RaldaVia.Common.Processing;

namespace IXRARIX.Entities
{
    public class PlanCutHolder : IXRARIX.Entities.Holders.CachedDataHolder<Guid, PLAN_CUT_DICTIONARY>
    {
        public PlanCutHolder()
        {
            Name = "Холдер срезов";
            base.EntityName = "IXRARIX.PLAN_CUT_DICTIONARY";
            EnableDataChangedEventRaising = RaldaVia.Security.SecHelper.GetInstance().IsAdministration();
            CurrentHolder = this;
        }

        public override void InitializeDataHolder(RaldaVia.Common.DataSource.UpdatedDataInfo info)
        {
            base.InitializeDataHolder(info);

            // The state is stored here and used by the refresh branch of AfterProcessProcessing,
            // so InitializeDataHolder must have run before a refresh arrives.
            _stateHolderState = info.GetStateHolderInfo().Match(IXRARIXStateHolder.CacheType.Default);
        }

        protected override RaldaVia.Entities.QueryDescriptor GetQueryDescriptor()
        {
            var qd = base.GetQueryDescriptor();

            qd.AddCollectableField(RaldaVia.Entities.EntityField.All);
            qd.AddCollectableField(PLAN_CUT_DICTIONARY.sichStatus);

            return qd;
        }

        protected override Guid GetEntityID(PLAN_CUT_DICTIONARY pcd)
        {
            return pcd.PlanCutDictionaryID.Value;
        }

        public override List<RaldaVia.Common.Processing.IXRARIXProcess> GetIndependantProcesses()
        {
            var rp = base.GetIndependantProcesses();

            rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("RefreshPlanCutProcess"));

            return rp;
        }

        public override void AfterProcessProcessing(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == "RefreshPlanCutProcess")
            {
                // The delay is fixed at five seconds, and base handling is skipped for this
                // process.
                _stateHolderState.GetState<IXRARIXStateHolder.CacheType>().RefreshDataAfter(this, TimeSpan.FromSeconds(5));
                return;
            }

            base.AfterProcessProcessing(process, processOutput);
        }
    }
}
