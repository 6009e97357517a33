/*
 * Caches PLAN_CUT_DICTIONARY rows by PlanCutDictionaryID, with all attributes plus status. It uses
 * temp-table mode only on the server side. A "RefreshPlanCutProcess" request does not reload at
 * once; it queues a refresh of this holder five seconds later through the StateHolderState
 * component.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using IXRARIX.Entities.Holders;

namespace IXRARIX.Entities
{
    /// <summary>Холдер срезов</summary>
    public class PlanCutHolder : BaseObjectHolder<Guid, PLAN_CUT_DICTIONARY>
    {
        #region Constructors

        public PlanCutHolder()
        {
            Description = "Холдер срезов";
            storedEntity = PLAN_CUT_DICTIONARY.EntityName;
            TempTableMode = Starter.CurrentStarter.IsServerSide;
            CurrentHolder = this;
        }

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            // The StateHolderState component info is captured here, and Prepare depends on it, so
            // Initialize must run before any refresh process is prepared.
            _stateHolderState = info.Provider.GetComponentInfo(StateHolderState.Key);
        }

        #endregion

        #region Data
        ComponentInfo _stateHolderState;
        /// <summary>Экземпляр холдера на клиенте</summary>
        public static PlanCutHolder CurrentHolder;

        #endregion

        protected override PathsCollection GetRequiredAttributes()
        {
            var requiredAttributes = base.GetRequiredAttributes();
            requiredAttributes.Add(Step.All);
            requiredAttributes.Add(PLAN_CUT_DICTIONARY.sichStatus);
            return requiredAttributes;
        }

        protected override Guid GetHashKey(PLAN_CUT_DICTIONARY pcd)
        {
            return pcd.PlanCutDictionaryID.Value;
        }
        public override List<ProcessKey> GetProcessKeys()
        {
            var pk = base.GetProcessKeys();
            pk.Add(new ProcessKey("RefreshPlanCutProcess"));
            return pk;
        }


        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "RefreshPlanCutProcess":
                    // The refresh is only scheduled with a five-second delay; the request returns
                    // without reloading, and other process names fall through to the base
                    // handling.
                    _stateHolderState.Get<StateHolderState>().AddHolderRefreshTask(this, TimeSpan.FromSeconds(5));
                    break;
                default:
                    base.Prepare(process, processOutput);
                    break;
            }
        }
    }
}
