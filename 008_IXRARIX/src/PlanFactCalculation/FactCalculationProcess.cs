/*
 * Runs the fact calculation under the plan lock and then starts the grouping follow-up.
 * ValidateExecution takes the lock, runs a copy of the process marked ALLREADY_LOCKED with a
 * stopwatch attached, and releases every lock afterwards. The CreateSchetItemFactsMass step may
 * drop existing facts, then executes the queued insert commands. When that step completes,
 * OnStepCompleted reports the result and starts GroupAndConnectPlanFactProcess asynchronously,
 * whose step runs two prepared SQL commands. The steps share data only through values stored on
 * the Process, such as FACT_ERRORS, FACT_WARNINGS and LOCKED_STOPWATCH.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IXRARIX.Entities;
using IXRARIX.Server.Common;
using IXRARIX.Server.Interfaces;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Server.Config;
using RaldaVia.Server.Interfaces;
using static IXRARIX.Server.Common.Constants;
using Process = RaldaVia.Common.Process;

namespace PlanFactCalculation
{
    public partial class FactCalculationProcess : PlanFactCalculationHolderBase
    {
        /// <summary>
        /// Owner points at this instance, and the static script builders read it for configuration
        /// and for the logger.
        /// </summary>
        public FactCalculationProcess() : base("") { Owner = this; }

        public override IList<DictionaryMatrix> GetRequiredHolders()
        {
            IList<DictionaryMatrix> matrices = base.GetRequiredHolders();
            matrices.Add(new DictionaryMatrix("IES", "PlanSectionHolder"));
            matrices.Add(new DictionaryMatrix("IES", "FactCalcSettingHolder"));
            return matrices;
        }

        public override List<ProcessTriggerLink> GetProcessSteps()
        {
            var processTriggerTable = base.GetProcessSteps();
            processTriggerTable.Add(new ProcessTriggerLink("CreateSchetItemFactsMass", "IES.FACT_CALC_SETTING"));
            processTriggerTable.Add(new ProcessTriggerLink("GroupAndConnectPlanFactProcess", null));
            return processTriggerTable;
        }

        public override void ExecuteStep(Process process, ProcessOutput output)
        {
            var pName = GetBaseProcessName(process);
            if (pName == "CreateSchetItemFactsMass")
            {
                // Any error collected earlier stops the step before facts are dropped or written.
                var errors = process.GetValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                if (errors.Count > 0)
                    return;

                var p = Params.Get(process);
                // An explicit RECREATE value decides, and MonthIsClosed applies only when RECREATE
                // is absent. A MonthNumber up to 12 is a month, and larger values are quarters
                // offset by 12, so 14 sends quarter 2 and month 0.
                if ((process.GetValue("RECREATE") as bool?) ?? p.MonthIsClosed)
                {
                    // если мы в пересоздании или закрытом расчётном периоде, очищаем факт по заданным критериям
                    Hashtable inArgs = new Hashtable();
                    inArgs.Add("year", p.PeriodYear);
                    if (p.MonthNumber < 13)
                    {
                        inArgs.Add("quarter", 0);
                        inArgs.Add("month", p.MonthNumber);
                    }
                    else
                    {
                        inArgs.Add("quarter", p.MonthNumber - 12);
                        inArgs.Add("month", 0);
                    }
                    da.Fill("sp_DropSchetItemFacts", inArgs);
                }

                var insertItemFactCommandInfos = process.GetValue("INSERT_FACT_ITEMS") as ConcurrentBag<InsertItemFactCommand>;
                if (insertItemFactCommandInfos != null)
                {
                    int numerator = 0;
                    int denominator = insertItemFactCommandInfos.Count;

                    int warning = process.GetValue("FACT_WARNINGS") as int? ?? 0;
                    var sw = (Stopwatch)process.GetValue("LOCKED_STOPWATCH");

                    // Progress moves from 60 toward 100 in integer steps: with 4 commands it
                    // reports 60, 70, 80 and 90, leaving 100 to OnStepCompleted. ConcurrentBag
                    // gives no ordering guarantee, so the commands run in no fixed order.
                    foreach (var i in insertItemFactCommandInfos)
                    {
                        ExecuteProcess(i);
                        progressGetter(process, 60 + numerator++ * 40 / denominator, LogRecord("Сохранение записей факта", warning, errors.Count, sw.Elapsed));
                    }
                }
            }
            else if (pName == "GroupAndConnectPlanFactProcess")
            {
                // The Select lambda increments i as it is enumerated, so i is reset to 0 before
                // the second command. Both commands therefore bind the list's values as p0, p1 and
                // onward, in the order the scripts expect.
                var prepCommands = (List<GroupItemParameter>)process.GetValue("GROUP_ITEMS_PARAMETERS");
                var cmd = (string)process.GetValue("PREPARED_GROUP_ITEM_FACT_COMMAND");
                int i = 0;

                DataBase.Core.ExecuteQuery(cmd, prepCommands.Select(a => DataBase.Provider.CreateParameter($"p{i++}", a.Value)));
                cmd = (string)process.GetValue("PREPARED_GROUP_ITEM_PLAN_COMMAND");
                i = 0;
                DataBase.Core.ExecuteQuery(cmd, prepCommands.Select(a => DataBase.Provider.CreateParameter($"p{i++}", a.Value)));
            }
            else
            {
                base.ExecuteStep(process, output);
            }
        }

        public override void OnStepCompleted(Process process, ProcessOutput output)
        {
            // The summary, warnings and errors go to the log, the progress callback and the
            // output, and a message box process is queued for the client. If the stopwatch is
            // absent, the elapsed time shows as zero.
            if (GetBaseProcessName(process) == "CreateSchetItemFactsMass")
            {
                var errors = process.GetValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                int warning = process.GetValue("FACT_WARNINGS") as int? ?? 0;
                Stopwatch sw = (Stopwatch)process.GetValue("LOCKED_STOPWATCH");
                var logRecord = LogRecord("Операция завершена", warning, errors.Count, sw?.Elapsed ?? TimeSpan.Zero);

                Log.Record("Расчёт факта: " + logRecord, GetType().Log(), LogLevel.Debug);
                progressGetter(process, 100, logRecord);

                output.SetValue("WARNINGS", warning);
                if (errors.Count > 0)
                {
                    output.SetValue("ERROR_LIST", errors.ToList());
                    foreach (var e in errors)
                    {
                        Log.Record(e, "PlanDictionaryHolder", LogLevel.Debug);
                    }
                }

                output.SetValue(process, new Process("GenerateMessageBoxOnClient", new { type = MessageBoxType.Information, title = "Расчёт факта", icon = MessageBoxIcon.SuccessSmile, message = logRecord }));

                var plan = Params.Get(process);

                // The grouping run starts without being awaited, with MonthParameter or
                // QuarterParameter chosen by the same rule as in ExecuteStep, and a failure is
                // only logged. base.OnStepCompleted is not called for this step.
                var p = new Process("GroupAndConnectPlanFactProcess", plan.PeriodYear);
                if (plan.MonthNumber < 13)
                {
                    p.SetValue("MonthParameter", plan.MonthNumber);
                }
                else
                {
                    p.SetValue("QuarterParameter", plan.MonthNumber - 12);
                }
                StartProcessAsync(p, StateManager.Instance.CancelSource.Token, null, null).ContinueWith(LogFollowUpFailure);
                return;
            }
            base.OnStepCompleted(process, output);
        }

        /// <summary>
        /// Returns true only after taking the lock and running the process to completion here. The
        /// finally block releases the fact, plan and grouping lock operations and unlocks, even
        /// when the run throws. When ALLREADY_LOCKED is already true, nothing runs and the result
        /// is false, with errList holding at most the missing-settings message.
        /// </summary>
        public bool ValidateExecution(Process process, ProcessOutput output, out List<string> errList)
        {
            errList = new List<string>();
            if (!((process.GetValue("ALLREADY_LOCKED") as bool?) ?? false))
            {
                if (PlanLocker.TakeLockOperation(this))
                {
                    Stopwatch sw = Stopwatch.StartNew();
                    try
                    {
                        var pr = new Process(process);
                        pr.SetValue("ALLREADY_LOCKED", true);
                        pr.SetValue("LOCKED_STOPWATCH", sw);
                        output.Set(ExecuteProcess(pr));
                        return true;
                    }
                    finally
                    {
                        sw.Stop();
                        PlanLocker.ReleaseLockOperation(process, PlanLockOperation.FactCalculation);
                        PlanLocker.ReleaseLockOperation(process, PlanLockOperation.PlanCalculation);
                        PlanLocker.ReleaseLockOperation(process, PlanLockOperation.Grouping);
                        PlanLocker.UnLock(this);
                    }
                }
                errList.Add("Не удалось взять блокировку на выполнение процесса, попробуйте повторить попытку позднее");
            }
            if (FactCalcSettingHolder.Instance.SectionSettings.Count == 0)
            {
                errList.Add("Отсутствуют настройки разделов планирования или холдер настроек остановлен");
            }
            return false;
        }

        /// <summary>
        /// Builds the summary line: each error count appears only when above zero, otherwise a
        /// no-errors note, then the elapsed time. The hh specifier shows only the hours component,
        /// so days are dropped from runs longer than 24 hours.
        /// </summary>
        private static string LogRecord(string message, int warnings, int errors, TimeSpan elapsed)
        {
            StringBuilder record = new StringBuilder(message + ". ");
            if (warnings > 0 || errors > 0)
            {
                record.Append("Ошибок ");
                if (warnings > 0)
                {
                    record.Append(string.Format("сопоставления - {0}, ", warnings));
                }
                if (errors > 0)
                {
                    record.Append(string.Format("критических - {0}, ", errors));
                }
            }
            else
            {
                record.Append("Ошибок нет, ");
            }
            record.Append(string.Format("время выполнения: {0:hh\\:mm\\:ss}", elapsed));
            return record.ToString();
        }

        /// <summary>
        /// Only faulted tasks are logged, and cancelled or successful ones are ignored.
        /// </summary>
        private void LogFollowUpFailure(Task<ProcessOutput> task)
        {
            if (task.IsFaulted && task.Exception != null)
            {
                Log.Record(string.Format("{0}", task.Exception), GetType().Log(), LogLevel.Debug);
            }
        }
    }
}
