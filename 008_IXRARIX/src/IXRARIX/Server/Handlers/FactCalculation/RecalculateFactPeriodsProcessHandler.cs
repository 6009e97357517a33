/*
 * Handles "RecalculateFactPeriodsProcess" in two steps. First, before the base preparation, it
 * rebuilds plan-fact items once per fact calculation setting id given in the process object,
 * merging each child's output into this one. Then, after execution, it regroups and connects plan
 * and fact values using the open setting, or the closed one if none is open. If no setting is
 * found, a stop message box is added to the output, the grouping never runs and the base
 * post-execution is skipped.
 */
using System;
using System.Collections.Generic;


using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.FactCalculation
{
    using IXRARIX.Entities;
    using IXRARIX.Processes;
    using IXRARIX.Processes.PlanFact;

    using GEst.Processes;
    using RaldaVia;
    using GEst.Expression;
    using GEst.Common;

    class RecalculateFactPeriodsProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "RecalculateFactPeriodsProcessHandler");
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("RecalculateFactPeriodsProcess"));
            return result;
        }
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "RecalculateFactPeriodsProcess":
                    // Null or any object that is not a List<Guid> makes this cast null, so no
                    // child process runs and only the base preparation happens.
                    List<Guid> schetIDs = process.Object as List<Guid>;
                    if (schetIDs != null)
                        for (int i = 0; i < schetIDs.Count; i++)
                        {
                            // Each id is loaded as an IES.FACT_CALC_SETTING instance and handed to
                            // a "CreateSchetItemFactsMass" child with the RECREATE parameter set
                            // to true.
                            Process createPlanFact = new Process("CreateSchetItemFactsMass", BaseObject.GetInstance("IES.FACT_CALC_SETTING", schetIDs[i]));
                            createPlanFact.SetParameterValue("RECREATE", true);
                            // Each child is attached to this process and run at once, so children
                            // run one after another in list order and their outputs accumulate in
                            // processOutput.
                            processOutput.Merge(process.Add(createPlanFact).Run());
                        }
                    break;
            }
            base.Prepare(process, processOutput);
        }
        public override void PostExecute(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "RecalculateFactPeriodsProcess":
                    // The open setting is tried first; the closed setting is asked for only when
                    // there is no open one, and it reuses the same out variable.
                    if (!FactCalcSettingHolder.CurrentHolder.TryGetOpenSetting(out FACT_CALC_SETTING setting) && !FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting(out setting))
                    {
                        ClientUtils.appendMessageBox(processOutput, "Пересчёт факта по указанным периодам", "Не найдена настройка факта для перегруппировки значений", GEst.Common.UI.MessageBoxButtons.OK, GEst.Common.UI.MessageBoxIcon.Stop);
                        // Returning here skips base.PostExecute for this process as well as the
                        // grouping.
                        return;
                    }
                    // A closed setting includes both period ends; an open one includes only the
                    // start, e.g. IsClosed false gives Start alone.
                    InclusivePeriod inclusivePeriod = InclusivePeriod.Start | InclusivePeriod.End;
                    if (!setting.IsClosed.Value)
                        inclusivePeriod = InclusivePeriod.Start;
                    GroupingFlags flags = GroupingFlags.Full;
                    // A final plan cut dictionary adds NoTransitions to the full grouping; a
                    // missing dictionary leaves Full alone.
                    if (setting.PlanCutDictionary?.Status.Value == (int)IXRARIX.Entities.PlanFact.PlanCutStatus.Final)
                        flags |= GroupingFlags.NoTransitions;
                    // The regrouping runs as a new process built from the chosen setting, and its
                    // output is merged before the base post-execution.
                    processOutput.Merge(GroupAndConnectPlanFactProcess.Create(setting, flags, inclusivePeriod).Run());
                    break;
            }
            base.PostExecute(process, processOutput);
        }
    }


}
