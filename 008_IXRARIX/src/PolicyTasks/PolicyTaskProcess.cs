/*
 * Handles processes of type "PolicyTaskProcess" whose input is an array of policy task IDs. The
 * type 1 tasks among them go to FOMS_HL7_A08_Process with the NotAttachACT subtype. The type 0
 * tasks are then read under the task context, and each is attached to a stop list; one list is
 * created and numbered for each issuing point code the first time that code appears. Each updated
 * task adds its NotificationOfPollution result to a BLANK_PROCESS transaction, which is committed
 * after the loop. The private helpers build column sets for task queries and read one
 * INTEGRATION_QUEUE output for the IES.POLICY_PACK entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.Common;
using IXRARIX.Processes;
using RaldaVia.Entities;
using RaldaVia.Entities.Common;
using RaldaVia.Entities.ExpressionExtension;
using Lexems;
using ValidationCore;
using __n42bbbb003a4bf80327ee46c6;
using __n4e48708273aa3058c54ab441;
using __n77c59d96e7fb26c00ebc7ef6;
using __nb44d0becb5c56872529412e7;
using ce311966053a4afa9d6e85396329a478;

namespace PolicyTasks
{
    /// <summary>
    /// Процесс по выставлению номеров листов ожидания по заявлениям
    /// </summary>
    class PolicyTaskProcess : ProcessBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            // Processes of any other type fall through, and nothing is done for them.
            if (process.typeName == "PolicyTaskProcess")
            {
                // The input must be a Guid array, or this cast throws InvalidCastException.
                var ifomsPolicyTaskID = (Guid[])process.input;

                EntityQuery HL7Process = new EntityQuery("IES.POLICY_TASK");
                ConditionGroup HL7expression = new ConditionGroup();
                HL7expression.Add_
                (
                    new FieldCondition(POLICY_TASK.siaPolicyTaskID, new ConstantValue(ifomsPolicyTaskID), Compare.In)
                );

                // Narrows the ID filter to tasks whose type is 1.
                HL7expression.Add_
                (
                    new FieldCondition(POLICY_TASK.sichTaskType, new ConstantValue(1))
                );

                (HL7Process as ConditionHolder).Expression = HL7expression;
                // This query runs under Context itself, while the type 0 query below runs under
                // GetTaskContext(Context).
                HL7Process.SetContext(Context);
                FOMS_HL7_A08_Process.Run(HL7Process.getQueryForDataRead(), FOMS_HL7_A08_Process.SubTypes.NotAttachACT);

                EntityQuery HL7ProcessDet = new EntityQuery("IES.POLICY_TASK");
                ConditionGroup HL7expressionDet = new ConditionGroup();
                HL7expressionDet.Add_
                (
                    new FieldCondition(POLICY_TASK.siaPolicyTaskID, new ConstantValue(ifomsPolicyTaskID), Compare.In)
                );

                // The same ID filter as above, here with task type 0. These are the tasks that get
                // stop lists.
                HL7expressionDet.Add_
                (
                    new FieldCondition(POLICY_TASK.sichTaskType, new ConstantValue(0))
                );

                (HL7ProcessDet as ConditionHolder).Expression = HL7expressionDet;
                HL7ProcessDet.SetContext(GetTaskContext(Context));

                var TASKS = HL7ProcessDet.getQueryForDataRead();

                Process notificationPollutionProcess = new Process("BLANK_PROCESS");
                // Started before the loop and committed after it, so every task's notification is
                // added to this one process.
                notificationPollutionProcess.TransactionStart(true);

                // Keyed by issuing point code only. Tasks from one point in a run share a single
                // list, and the SMO code of the first such task is the one stored on it.
                Dictionary<string, STOP_LIST> dictListStop = new Dictionary<string, STOP_LIST>();
                // One timestamp serves as the creation date, the pollution date and the month and
                // year in the list number.
                DateTime now = DateTime.Now;

                STOP_LIST currentStop = null;
                foreach (POLICY_TASK task in TASKS)
                {
                    if (!dictListStop.TryGetValue(task.sipInsuredPolicy.sipIssuingPoint.siaCODPVP.ToString(), out currentStop))
                    {
                        currentStop = (STOP_LIST)SchedulerHelper.GetWorking("IES.STOP_LIST", true);
                        currentStop.sipIssuingPoint = task.sipInsuredPolicy.sipIssuingPoint.siaCODPVP.ToString();
                        // The trimmed SMO code is used, or "0" when the policy has no SMO or its
                        // code is empty.
                        currentStop.sipSMO = task.sipInsuredPolicy.sipSMO != null && !string.IsNullOrEmpty(task.sipInsuredPolicy.sipSMO.siaSMOCOD) ? task.sipInsuredPolicy.sipSMO.siaSMOCOD.ToString().Trim() : "0";
                        currentStop.sidDateCreate = now;
                        // Gives MMYY: the month as two digits, then the last two digits of the
                        // year.
                        string sDate = now.Month.ToString("00") + now.Year.ToString().Substring(2);

                        // The counter key includes MMYY, so each month keeps its own sequence. The
                        // value is padded to four digits, so 7 becomes "0007"; values above 9999
                        // keep all their digits.
                        string rows = string.Format("{0:0000}", SchedulerHelper.GetNextNumber("IES.STOP_LIST", string.Format("StopList-{0}", sDate)));

                        // The parts are joined with no separators. Point "123", SMO "45", MMYY and
                        // rows "0007" give "S12345", then the MMYY value, then "0007".
                        currentStop.siaNumberStoplist = string.Format("S{0}{1}{2}{3}", currentStop.sipIssuingPoint.ToString(), currentStop.sipSMO.ToString(), sDate, rows);

                        currentStop.Save(0);

                        // The list is cached only after it has been saved, so later tasks from the
                        // same point reuse the saved list.
                        dictListStop.Add(task.sipInsuredPolicy.sipIssuingPoint.siaCODPVP.ToString(), currentStop);
                    }

                    task.sipStopList = currentStop ?? null;
                    task.sidDatePollution = now;
                    // Only these two policy type codes set a cell number; any other type leaves
                    // sicNumberCell as it was.
                    if (task.sipInsuredPolicy.sichTypeInsurancePolicy == "П022")
                    {
                        task.sicNumberCell = "2.4";
                    }
                    else if (task.sipInsuredPolicy.sichTypeInsurancePolicy == "П021")
                    {
                        task.sicNumberCell = "2.2";
                    }

                    notificationPollutionProcess.AddArgument(task.NotificationOfPollution());
                }
                notificationPollutionProcess.TransactionCommit();
            }
        }

        /// <summary>
        /// Column set of the task's own fields: policy, change reason, status, type and the execute
        /// and create dates.
        /// </summary>
        private ColumnSet GetOMSPolicyTaskExpr()
        {
            ColumnSet expression = new ColumnSet();

            expression.Add(POLICY_TASK.sipInsuredPolicy);
            expression.Add(POLICY_TASK.sipR001ChangeReason);
            expression.Add(POLICY_TASK.sichStatus);
            expression.Add(POLICY_TASK.sichTaskType);
            expression.Add(POLICY_TASK.siaDateExecute);
            expression.Add(POLICY_TASK.siaDateCreate);

            return expression;
        }

        /// <summary>
        /// Adds paths to the issuing point code and the SMO code, the two related values that the
        /// stop list loop reads.
        /// </summary>
        private ColumnSet GetOmsPolicyTask(ColumnSet expression)
        {
            expression.Add(new Path(POLICY_TASK.sipInsuredPolicy, INSURED_POLICY.sipIssuingPoint, F013_ISSUING_POINT.siaCODPVP));
            expression.Add(new Path(POLICY_TASK.sipInsuredPolicy, INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD));

            return expression;
        }

        /// <summary>
        /// Reads at most one INTEGRATION_QUEUE row whose entity type ID matches that of
        /// IES.POLICY_PACK and returns its siaOutput, or null when no row is found.
        /// </summary>
        private string GetEntityId()
        {
            string EntityID = null;

            EntityQuery Process4 = new EntityQuery("IES.INTEGRATION_QUEUE");
            Process4.Columns.Add(INTEGRATION_QUEUE.siaOutput);

            ConditionGroup expression = new ConditionGroup();
            expression.Add_
            (
                new FieldCondition(new Path(INTEGRATION_QUEUE.sipEntityType, ENTITIES.siaEntityID), new ConstantValue(EntityData.GetEntity("IES.POLICY_PACK").siaEntityID))
            );

            (Process4 as ConditionHolder).Expression = expression;
            (Process4 as ConditionHolder).maxCount = 1;
            var res = Process4.getQueryForDataRead();

            if (res.Count() == 1)
            {
                var Output = ((INTEGRATION_QUEUE)res.ElementAt(0)).siaOutput;

                EntityID = Output;
            }

            return EntityID;
        }
    }
}
