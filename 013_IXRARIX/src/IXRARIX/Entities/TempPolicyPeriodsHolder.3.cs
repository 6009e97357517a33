/*
 * Caches temporary policy periods keyed by their DateBegin value, so one cached period stands for
 * each begin date. Its refresh process reloads the data at once. GetEndDate reads a period's end
 * by its exact begin date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXRARIX.Expressions;

using EntityID = System.Guid;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    public class TempPolicyPeriodsHolder : IXRARIX.Entities.Holders.CachedDataHolder<DateTime, TEMP_POLICY_PERIOD>
    {
        public TempPolicyPeriodsHolder()
        {
            base.Name = "";
            base.EntityName = "IXRARIX.TEMP_POLICY_PERIOD";
            // Data-changed events are raised only for administration sessions.
            EnableDataChangedEventRaising = RaldaVia.Security.SecHelper.GetInstance().IsAdministration();
            CurrentHolder = this;
        }

        protected override QueryDescriptor GetQueryDescriptor()
        {
            var qd = base.GetQueryDescriptor();

            qd.AddCollectableField(RaldaVia.Entities.EntityField.All);

            return qd;
        }

        protected override DateTime GetEntityID(TEMP_POLICY_PERIOD tpp)
        {
            return tpp.DateBegin.Value;
        }

        public override List<RaldaVia.Common.Processing.IXRARIXProcess> GetIndependantProcesses()
        {
            var rp = base.GetIndependantProcesses();

            rp.Add(new RaldaVia.Common.Processing.IXRARIXProcess("RefreshTempPolicyPeriodsHolder"));

            return rp;
        }

        public override void AfterProcessProcessing(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == "RefreshTempPolicyPeriodsHolder")
            {
                // The reload happens immediately, and base after-processing is skipped for this
                // process.
                DataLoader().InvokeLoad();
                return;
            }

            base.AfterProcessProcessing(process, processOutput);
        }

        public DateTime? GetEndDate(DateTime beginDate)
        {
            // Only an exact begin-date key matches: a date inside a period but not its start gives
            // null.
            if (GetEntity(beginDate))
                return this[beginDate].DateEnd.Value;

            return null;
        }
    }
}
