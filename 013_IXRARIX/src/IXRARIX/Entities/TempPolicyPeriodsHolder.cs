/*
 * Holds TEMP_POLICY_PERIOD objects keyed by their begin date, so an end date can be looked up from
 * a begin date. The constructor asks for every attribute of the stored entity, turns on temp-table
 * mode only on the server side, and publishes itself through the static CurrentHolder. A process
 * named RefreshTempPolicyPeriodsHolder is added to the process keys, and Prepare answers that
 * process with CI.Refresh instead of the base preparation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Holders;

namespace IXRARIX.Entities
{
    public class TempPolicyPeriodsHolder : BaseObjectHolder<DateTime, TEMP_POLICY_PERIOD>
    {
        public static TempPolicyPeriodsHolder CurrentHolder;

        public TempPolicyPeriodsHolder()
        {
            Description = "";
            storedEntity = "IES.TEMP_POLICY_PERIOD";
            TempTableMode = GEst.Common.Starter.CurrentStarter.IsServerSide;
            // Each new instance overwrites CurrentHolder, so the static always refers to the
            // holder created last.
            CurrentHolder = this;
        }

        protected override GEst.Expression.PathsCollection GetRequiredAttributes()
        {
            GEst.Expression.PathsCollection r = base.GetRequiredAttributes();

            r.Add(GEst.Expression.Step.All);

            return r;
        }

        protected override DateTime GetHashKey(TEMP_POLICY_PERIOD tpp)
        {
            // Keys are the begin date's value, which is what GetEndDate searches by.
            return tpp.DateBegin.Value;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ProcessKey("RefreshTempPolicyPeriodsHolder"));
            return list;
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == "RefreshTempPolicyPeriodsHolder")
            {
                CI.Refresh();
            }
            else
            {
                base.Prepare(process, processOutput);
            }
        }

        /// <summary>
        /// Получить дату окончания срока действия полиса по дате начала
        /// </summary>
        /// <param name="beginDate">Дата начала</param>
        /// <returns>Дата окончания или null</returns>
        public DateTime? GetEndDate(DateTime beginDate)
        {
            // Checking Contains first turns an unknown begin date into null instead of an indexer
            // lookup.
            if (Contains(beginDate))
            {
                return this[beginDate].DateEnd.Value;
            }
            return null;
        }
    }
}
