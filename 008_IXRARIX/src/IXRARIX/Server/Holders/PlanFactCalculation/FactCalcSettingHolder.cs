/*
 * Reacts to process notifications so that fact-calculation settings stay current. GetNotifyKeys
 * subscribes to saves and deletes of FACT_CALC_SETTING and PLAN_CUT_DICTIONARY and to the
 * "CreateSchetItemFactsMass" process. On save it stamps the setting's EditDate. A plan-cut edit is
 * noted in the process data during the Notify stage, and the End stage of the same process reads
 * that note back. At End it runs "RefreshFactCalcSettingHolder" and sends the refresh, plus a
 * kernel-update notice for a saved setting, to the connected user.
 */
using GEst.Authentication;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Processes;
using GEst.Processes;
using System.Threading;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    class FactCalcSettingHolder : IXRARIX.Entities.FactCalcSettingHolder
    {
        #region Overrides of BaseHolder

        /// <inheritdoc />
        public override List<ProcessKey> GetNotifyKeys()
        {
            // Starts from the base class keys so its subscriptions are kept, then appends this
            // holder's own.
            var list = base.GetNotifyKeys();
            list.Add(new ProcessKey(ObjectNotifyOperation.Save, FACT_CALC_SETTING.Od.Name));
            list.Add(new ProcessKey(ObjectNotifyOperation.Save, PLAN_CUT_DICTIONARY.Od.Name));
            list.Add(new ProcessKey(ObjectNotifyOperation.Delete, FACT_CALC_SETTING.Od.Name));
            list.Add(new ProcessKey(ObjectNotifyOperation.Delete, PLAN_CUT_DICTIONARY.Od.Name));
            // The mass-calculation process is matched by name alone, with no object type.
            list.Add(new ProcessKey("CreateSchetItemFactsMass"));
            return list;
        }

        /// <inheritdoc />
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.After:
                {
                    // After stage: a saved setting gets the current configured time as its edit
                    // date.
                    if (process.Name == ObjectNotifyOperation.Save && process.Object is FACT_CALC_SETTING factCalcSetting)
                    {
                        factCalcSetting.EditDate.Value = LocalConfiguration.GetDateTime();
                    }
                    // The After and Notify branches return early, so base.Notify is only reached
                    // for End and any other stage.
                    return;
                }

                case NotifyStage.Notify:
                {
                    if (process.Name == ObjectNotifyOperation.Save)
                    {
                        if (process.Object is FACT_CALC_SETTING factCalcSetting)
                        {
                            factCalcSetting.EditDate.Value = LocalConfiguration.GetDateTime();
                        }
                        else
                        {
                            // Only a plan cut whose sipFactCalcSetting field was actually edited
                            // sets the flag. The flag is stored on the process itself, so the End
                            // stage of the same process can see it.
                            if (process.Object is PLAN_CUT_DICTIONARY planCut && planCut.Fields[PLAN_CUT_DICTIONARY.sipFactCalcSetting].WasEdited)
                            {
                                process.SetDataValue("factCalcSettingWasEdited", true);
                            }
                        }
                    }
                    return;
                }

                case NotifyStage.End:
                {
                    var isMassCalc = process.Name == "CreateSchetItemFactsMass";
                    var isObjectDeleted = process.Name == ObjectNotifyOperation.Delete;
                    // When the flag was never set, GetDataValue gives no bool, and the
                    // null-coalescing turns that into false.
                    var factCalcSettingOrPlanCutWasEdited = process.GetDataValue("factCalcSettingWasEdited") as bool? ?? false;
                    var isEditedFactCalcSetting = // нам нет необходимости перезапускать прием когда делаем save настроек когда нет редактирования
                        process.Name == ObjectNotifyOperation.Save && process.Object is FACT_CALC_SETTING ||
                        process.Name == ObjectNotifyOperation.Save && process.Object is PLAN_CUT_DICTIONARY && factCalcSettingOrPlanCutWasEdited;
                    // A delete of either subscribed type always triggers the refresh; a save
                    // triggers it only under the conditions above.
                    if (isMassCalc || isObjectDeleted || isEditedFactCalcSetting)
                    {
                        var refreshProcess = new Process("RefreshFactCalcSettingHolder");
                        // Mass calculation runs the refresh directly. Other triggers run a
                        // separate refresh process through a locker starter that uses the same
                        // locker id and timeout as CreateSchetItemFactMassProcess.
                        if (isMassCalc)
                        {
                            refreshProcess.Run();
                        }
                        else
                        {
                            var refreshProcessWithLock = ProcessLockerStarterProcess.Create(
                                new Process("RefreshFactCalcSettingHolder"),
                                CreateSchetItemFactMassProcess.LockerId,
                                "Не удалось взять блокировку на выполнение процесса, попробуйте повторить попытку позднее",
                                CreateSchetItemFactMassProcess.LockerTimeout);
                            refreshProcessWithLock.Run();
                        }

                        // refreshProcess is always the first entry of the list sent to the client,
                        // whichever branch ran the refresh.
                        var processes = new List<Process> {refreshProcess};

                        // Only a saved or deleted FACT_CALC_SETTING adds the kernel-update notice.
                        // It is keyed by the object's DataName and carries the setting's ID value.
                        if (process.Object is FACT_CALC_SETTING factCalcSetting)
                        {
                            var notifyProcess = NotifyObjectsChangedProcess.Create(new KernelProcess()
                            {
                                {
                                    "KERNEL_UPDATE",
                                    new KernelObjects()
                                    {
                                        {
                                            factCalcSetting.DataName,
                                            new KernelObject(factCalcSetting.FactCalcSettingID.Description)
                                            {
                                                factCalcSetting.FactCalcSettingID.Value
                                            }
                                        }
                                    }
                                }
                            });
                            processes.Add(notifyProcess);
                        }


                        // Sending happens only when the thread's principal is a ConnectedUser.
                        // Otherwise the refresh has still run, but nothing is sent.
                        if (Thread.CurrentPrincipal is ConnectedUser connectedUser)
                        {
                            foreach (var sendProcess in processes)
                            {
                                connectedUser.SendProcess(sendProcess);
                            }
                        }
                    }

                    break;
                }
            }

            base.Notify(stage, process, processOutput);
        }

        #endregion
    }
}
