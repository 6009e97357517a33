/*
 * Keeps PLAN_CUT_DICTIONARY entities keyed by their PlanCutDictionaryID, loading ID and status.
 * ApplyInfo picks up the holder state. When RefreshPlanCutProcess completes, that state runs an
 * inform-expire process for this holder with a five-second span, and the base handling is skipped.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities.Tags;
using RaldaVia.Entities.TransferData;
using RaldaVia.Expressions;
using RaldaVia.UI;
using RaldaVia.Entities.Containers;
using System.Collections.Generic;

namespace IXRARIX.Entities
{
    public class PlanCutHolder : QueriedIdentingDataHolder<Guid, PLAN_CUT_DICTIONARY>
    {
        public PlanCutHolder()
        {
            SetInfo("Холдер срезов");
			_holderEntityName = "IXRARIX.PLAN_CUT_DICTIONARY";
			_EssentialParameters = AutoActualParams.GetInstance().GetAutoActualParams();
            CurrentHolder = this;
        }
        public override void ApplyInfo(HolderAssemblyInfo info)
        {
            base.ApplyInfo(info);
            // PostViewHolderResult uses this state, so ApplyInfo has to have run before a
            // RefreshPlanCutProcess result arrives.
            _stateHolderState = info.GetProcessState().GetState(HolderAssemblyState.StateKey);
		}

		protected override QueriedEntitiesRequiredTransferData CustomQueriedEntitiesRequiredTransferData()
        {
            QueriedEntitiesRequiredTransferData result = base.CustomQueriedEntitiesRequiredTransferData();
            result.AddAttribute(EntityCommonTags.IDName);
            result.AddAttribute(PLAN_CUT_DICTIONARY.sichStatus);
            return result;
        }
        protected override Guid GetKey(PLAN_CUT_DICTIONARY pcd) => pcd.PlanCutDictionaryID.ObjectValue();
        public override List<VCProcessDescription> GetTransferOrder()
        {
            List<VCProcessDescription> result = base.GetTransferOrder();
            // The refresh process is added with no entity name, unlike the entity-bound processes.
            result.Add(new VCProcessDescription("RefreshPlanCutProcess", (string)null));
            return result;
        }

        public override void PostViewHolderResult(Process process, ProcessOutput processOutput)
        {
            // Only the refresh result bypasses the base; every other process is passed on to it.
            if (process.Name == "RefreshPlanCutProcess")
            {
                _stateHolderState.GetProcessState<HolderAssemblyState>().RunInformExpireProcess(this, TimeSpan.FromSeconds(5));
            }
            else
                base.PostViewHolderResult(process, processOutput);
        }
    }
}
