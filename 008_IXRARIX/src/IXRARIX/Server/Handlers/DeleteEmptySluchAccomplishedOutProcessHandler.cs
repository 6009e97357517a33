/*
 * Removes empty outgoing invoice structures in three passes, limited to invoices of the
 * MTR_SCHET_OUT type. The first pass deletes accomplished cases that have no cases under them, the
 * second deletes invoice records that have no cases, and the third deletes MTR_SCHET_OUT invoices
 * that have no records. Each pass collects ids with a query and deletes them together through
 * DeleteEntities. The invoice pass runs last so that invoices left empty by the record pass can be
 * found in the same run.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using System.Collections.Generic;
using System.Data;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    class DeleteEmptySluchAccomplishedOutProcessHandler : BaseHandler
    {

        /// <summary>
        /// This handler is registered by process name only, without an entity.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = new List<ProcessKey>() { new ProcessKey("DeleteEmptySluchAccomplishedOut") };
            return keys;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "DeleteEmptySluchAccomplishedOut")
            {
                Criteria criteria = new Criteria();
                CriterionChildExists accomplishedExists = new CriterionChildExists()
                {
                    Not = true,
                    EntityName = SCHET_SLUCH._Entity,
                    Path = new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs)
                };
                criteria.Add(accomplishedExists);
                // The invoice is checked through its object type, so accomplished cases under
                // other kinds of invoices are kept even when they are empty.
                criteria.Add(new Criterion(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, BaseObject.SSObjectTypeID), new ConstOperand(MTR_SCHET_OUT._Entity), CriterionOperator.Equal));
                QueryValue getAccomplished = new QueryValue
                {
                    EntityName = SCHET_SLUCH_ACCOMPLISHED._Entity,
                    Condition = criteria,
                    Value = new Path(SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID),
                    IsolationLevel = IsolationLevel.Snapshot
                };

                QueryValueResult accomplishedResult = getAccomplished.Run();
                // The delete group is skipped when the query returns no rows.
                if (accomplishedResult.Count > 0)
                {
                    DeleteEntities(accomplishedResult, SCHET_SLUCH_ACCOMPLISHED._Entity);
                }

                Criteria schetZapCriteria = new Criteria();
                CriterionChildExists szExists = new CriterionChildExists()
                {
                    Not = true,
                    EntityName = SCHET_SLUCH._Entity,
                    Path = new Path(SCHET_ZAP.sicSchetSluchs),
                    IsolationLevel = IsolationLevel.Snapshot
                };
                schetZapCriteria.Add(szExists);
                // Invoice records are likewise limited to those of MTR_SCHET_OUT invoices.
                schetZapCriteria.Add(new Criterion(new Path(SCHET_ZAP.sipSchet, BaseObject.SSObjectTypeID), new ConstOperand(MTR_SCHET_OUT._Entity), CriterionOperator.Equal));
                QueryValue getSchetZap = new QueryValue
                {
                    EntityName = SCHET_ZAP._Entity,
                    Condition = schetZapCriteria,
                    Value = new Path(SCHET_ZAP.siaSchetZapID)
                };

                QueryValueResult SchetZapResult = getSchetZap.Run();
                if (SchetZapResult.Count > 0)
                {
                    DeleteEntities(SchetZapResult, SCHET_ZAP._Entity);
                }

                CriterionChildExists schetExists = new CriterionChildExists()
                {
                    Not = true,
                    EntityName = SCHET_ZAP._Entity,
                    Path = new Path(SCHET.sicSchetZaps)
                };

                // Querying the MTR_SCHET_OUT entity itself limits this pass to that invoice type,
                // so it needs no separate type check.
                QueryValue getSchet = new QueryValue
                {
                    EntityName = MTR_SCHET_OUT._Entity,
                    Condition = schetExists,
                    Value = new Path(SCHET.siaSchetID),
                    IsolationLevel = IsolationLevel.Snapshot
                };

                QueryValueResult SchetResult = getSchet.Run();
                if (SchetResult.Count > 0)
                {
                    DeleteEntities(SchetResult, MTR_SCHET_OUT._Entity);
                }

            }
        }

        /// <summary>
        /// The first column of each result row is an object id. Each id becomes a delete process
        /// for an instance of the named entity, and all of them are run together as one group.
        /// </summary>
        private void DeleteEntities(QueryValueResult qvResult, string entityName)
        {
            List<Process> ids = new List<Process>();
            foreach (object[] values in qvResult)
            {
                ids.Add(DeleteProcess.Create(BaseObject.GetInstance(entityName, values[0])));
            }
            GroupProcess.Run(ids);
        }
    }
}
