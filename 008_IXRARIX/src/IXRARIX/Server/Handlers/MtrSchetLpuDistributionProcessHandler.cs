/*
 * Runs the mass distribution of incoming MTR_SCHET_LPU accounts into outgoing MTR_SCHET_OUT
 * accounts inside Prepare. The selected accounts come either from KernelIds or from a Lexem
 * filter. Their OMS_SCHET_ZAP records are then loaded, narrowed by company settings and by the
 * absence of linked MTR_SCHET_SLUCH cases. Each record is routed through
 * DataLoadUtils.GetMtrSchetOut, and records are grouped into one save process per outgoing account
 * in SchetMap, while openOuts tracks which outgoing accounts remain open. After every save process
 * has run, each source account gets status 5 or 1, depending on whether any save process holding
 * it failed.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes.MtrSchetOut;
using IXRARIX.Entities.RequiredAttributeContexts;
using IXRARIX.Processes;
using IXRARIX.Server.Holders;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;
using RaldaVia.Extensions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Extensions.Lexem;
using GEst.Processes;
using GEst.Processes.LowLevel;

namespace IXRARIX.Server.Handlers;

/// <summary>
/// Обработчик процесса массового раскассирования счетов МТР от МО
/// </summary>
internal class MtrSchetLpuDistributionProcessHandler : BaseHandler
{
    public static ComponentKey Key = new(nameof(IES), nameof(MtrSchetLpuDistributionProcessHandler));

    /// <summary>
    /// Ключи обрабатываемых процессов
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
        var keys = new List<ProcessKey>
        {
            new(MtrSchetLpuDistributionProcess.Key)
        };

        return keys;
    }

    /// <summary>
    /// Формирует низкоуровневый процесс на основе высокоуровневого процесса раскассирования
    /// </summary>
    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        // Any other process name leaves the process untouched, because the whole body sits under
        // this check.
        if (process.Name == nameof(MtrSchetLpuDistributionProcess))
        {
            process.NeedTransaction = true;

            process.DisableSorting = true;
            process.DisableMoving  = true;
            // Progress runs 0 here, 20 after the query, 20–70 while records are processed, 70–90
            // while saving and 95 at the end.
            process.SetProcesStatus(0, "Подготовка раскассирования...");

            MTR_SCHET_LPU[]? mtrSchets = null;

            // Any other type of process.Object leaves mtrSchets null and ends in the throw below.
            // An empty KernelId array passes through with no error and yields an empty filter.
            if (process.Object is KernelId[] schetKernels)
            {
                mtrSchets = MTR_SCHET_LPU.GetInstances(schetKernels).ToArray();
            }
            else if (process.Object is Lexem mtrSchetLexem)
            {
                mtrSchets = MTR_SCHET_LPU.QueryInstances(mtrSchetLexem).ToArray();

                if (mtrSchets.Length == 0)
                {
                    throw new ClientInformationException("По указанному фильтру не были найдены счета для раскассирования");
                }
            }

            if (mtrSchets is null)
            {
                throw new ArgumentNullException(nameof(mtrSchets), $"В процесс массового раскассирования {nameof(MtrSchetLpuDistributionProcess)} не переданы счета МТР от МО");
            }

            Query query = new("IES.OMS_SCHET_ZAP")
            {
                TempTableMode    = true,
                IsolationLevel   = System.Data.IsolationLevel.Snapshot,
                ReturnAttributes = BaseObject.GetRequiredAttributes("IES.OMS_SCHET_ZAP", new SchetDistributionContext()),
            };

            // Keeps only records whose parent account id is among the selected accounts; each
            // primary key value is cast to Guid, so it must hold a Guid.
            Criteria criteria = new()
            {
                new Path(SCHET_ZAP.sipSchet, SCHET.siaSchetID).In(new ConstOperand(mtrSchets.Select(x => (Guid)x.PrimaryKeyField.Value).ToArray()))
            };

            // The first element of the company settings is used; if it carries a serialized Lexem,
            // that Lexem is added as an extra filter.
            COMPANY_SETTINGS CompanySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            if (!CompanySettings.CasheringLexem.IsNull)
            {
                criteria.Add((Lexem)XmlHRSerializer.ReadString(CompanySettings.CasheringLexem.Value));
            }

            //Только без ошибок ФЛК
            if (!CompanySettingsProcess.GetBoolParamValue(CompanySettingsProcess.IsCasheringRejectedMtr))
            {
                // Drops records whose accomplished case has an act item that is added to the act
                // and has a negative retention sum, unless the setting allows such records.
                criteria.Add(new CriterionChildExists
                {
                    Not       = true,
                    Path      = new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems),
                    Condition = new Criteria(ConditionType.And)
                    {
                        new Criterion(new Path(SCHET_ACT_ITEM.siaIsAddToAct), new ConstOperand(true)),
                        new Criterion(new Path(SCHET_ACT_ITEM.siaRetentionSum), new ConstOperand(0), CriterionOperator.LessThan)
                    },
                    EntityName = "IES.SCHET_ACT_ITEM"
                });
            }

            if (!CompanySettingsProcess.GetBoolParamValue(CompanySettingsProcess.IsMtrLpuMeeEkmpCashering))
            {
                // Unless the setting enables it, drops records whose accomplished case has any act
                // item with expertise type 5.
                criteria.Add(new CriterionChildExists
                {
                    Not        = true, 
                    Path       = new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems),
                    Condition  = new Criterion(new Path(SCHET_ACT_ITEM.sichExpertiseType), new ConstOperand(5)),
                    EntityName = "IES.SCHET_ACT_ITEM"
                });
            }

            // Drops records that have any case which, viewed as OMS_SCHET_SLUCH, already has a
            // linked MTR_SCHET_SLUCH.
            criteria.Add(new CriterionChildExists()
            {
                Not        = true,
                Path       = new Path(SCHET_ZAP.sicSchetSluchs),
                EntityName = "IES.SCHET_SLUCH",
                Condition  = new CriterionChildExists()
                {
                    Path = new Path(new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sicMtrSchetSluchs),
                    EntityName = "IES.MTR_SCHET_SLUCH"
                }
            });

            query.Condition = criteria;

            var df = query.Run(true);

            process.SetProcesStatus(20, $"Обработка входящих счетов МТР от МО...");

            Apartment ap = new();

            Dictionary<MTR_SCHET_OUT, Process> SchetMap = new();

            // The open outgoing accounts come from the process parameter when it holds such a
            // dictionary, else from GetOpenedOutDict; the same dictionary is passed to every
            // GetMtrSchetOut call and trimmed below.
            var openOuts = process.GetParameterValue(DataLoadUtils.CreateMtrSchetOutOpenedDictionary_PName) as Dictionary<OutSchet, MTR_SCHET_OUT> ?? DataLoadUtils.GetOpenedOutDict();

            for (int i = 0; i < df.Count; i++)
            {
                OMS_SCHET_ZAP zap = (OMS_SCHET_ZAP)df[i];

                // Integer arithmetic with the multiplication first: with 200 records and i = 100
                // the status is 20 + 100*50/200 = 45.
                process.SetProcesStatus(20 + i * 50 / df.Count, $"Раскассировка записей входящих счетов МТР от МО {i}/{df.Count}");

                MTR_SCHET_LPU schet = (MTR_SCHET_LPU) zap.Schet;

                bool needReg = DataLoadUtils.GetMtrSchetOut(zap, schet, openOuts, out MTR_SCHET_OUT schetOut);

                // A record for which no outgoing account was found is skipped and takes no part in
                // saving.
                if (schetOut is null)
                {
                    continue;
                }

                Process schetOutSaveProc;

                // When GetMtrSchetOut returns true, the new outgoing account also gets an insert
                // step; otherwise later records reuse the save process already mapped to the same
                // account.
                if (needReg)
                {
                    schetOutSaveProc = SaveMtrSchetOutProcess.Create(schetOut, process.IsRecalcNeeded());
                    schetOutSaveProc.Add(KernelInsertProcess.Create(schetOut));

                    SchetMap.Add(schetOut, schetOutSaveProc);
                }
                else if (!SchetMap.TryGetValue(schetOut, out schetOutSaveProc!))
                {
                    schetOutSaveProc = SaveMtrSchetOutProcess.Create(schetOut, process.IsRecalcNeeded());
                    SchetMap.Add(schetOut, schetOutSaveProc);
                }

                // The source account is remembered on the save process so a failed save can be
                // traced back to the accounts it came from.
                schetOutSaveProc.PushSourceSchet(schet);

                // A copy prepared by the holder is used first; only if none exists is the record
                // copied with CopyZap into the outgoing account.
                bool mtrSchetOutCopied = Holders.MtrSchetOutCopyHolder.CurrentHolder.TryGetCopyObject(zap, OMS_SCHET_ZAP.EntityName, out BaseObject? copy, ap);

                if (!mtrSchetOutCopied)
                {
                    copy = CreateMtrSchetOutProcessHandler.CopyZap(ap, zap, schetOut, schetOutSaveProc);
                }

                if (copy is not null)
                {
                     //Костыль! Открытых в финконтрол или ошибочных входящих быть не может! А с учетом расфинконтроля - и 
                    //закрытых.
                    if (schetOut.TFOMS_OUT is not null && !schetOut.TFOMS_OUT.CountSluchs.IsNull && schetOut.SchetZaps.Count >= schetOut.TFOMS_OUT.CountSluchs.Value)
                    {
                        // Once the outgoing account holds as many records as
                        // TFOMS_OUT.CountSluchs, it is removed from openOuts, so it no longer
                        // appears there for later GetMtrSchetOut calls. For example, CountSluchs
                        // 10 and 10 records removes it.
                        openOuts.Remove(new OutSchet(schetOut));
                    }
                }
            }

            // j counts the save processes started; after the loop it equals SchetMap.Count.
            int j = 0;

            var errors = new System.Collections.Generic.HashSet<MTR_SCHET_LPU>();

            foreach (var saveProc in SchetMap.Values)
            {
                try
                {
                    // The percentage is evaluated before j++ in the message. With 4 save processes
                    // and j = 2 it gives 70 + 2*20/4 = 80, and the message then shows 2/4.
                    process.SetProcesStatus(70 + j * 20 / SchetMap.Count, $"Сохранение сформированных исходящих МТР счетов {j++}/{SchetMap.Count}");
                    saveProc.Run();
                }
                catch (Exception ex)
                {
                    // A failure is logged and not rethrown, so the remaining save processes still
                    // run; every source account of the failed save is marked as an error.
                    TraceWrapper.WriteLine(ex.ToString(), nameof(MtrSchetLpuDistributionProcessHandler), LogLevel.Error);

                    foreach (var source in saveProc.GetSourceSchets())
                    {
                        errors.Add(source);
                    }
                }
            }

            // Every selected account gets a status and an update step, including accounts that had
            // no qualifying records, which get status 1.
            foreach (var mtrSchet in mtrSchets)
            {
                var tkMtrSchet = mtrSchet.GetTheSame();

                if (errors.Contains(mtrSchet))
                {
                    mtrSchet.ALRITOCheckStatus.Value = 5;
                }
                else
                {
                    mtrSchet.ALRITOCheckStatus.Value = 1;
                }

                process.Add(KernelUpdateProcess.Create(mtrSchet));
            }


            process.SetProcesStatus(95, $"Установка статусов проверки ФФОМС");

            // The summary text depends only on whether any source account ended up in errors.
            if (errors.Count > 0)
            {
                new ProcessResultInfo($"При раскассировании произошло ошибок: {errors.Count}. Успешно сформировано счетов: {j - errors.Count}", "Итог раскассирования"
                    ).DefineFor(processOutput);
            }
            else
            {
                new ProcessResultInfo($"Раскассирование успешно завершено! Успешно сформировано счетов: {j}.", "Итог раскассирования"
                    ).DefineFor(processOutput);
            }
        }
    }
}
