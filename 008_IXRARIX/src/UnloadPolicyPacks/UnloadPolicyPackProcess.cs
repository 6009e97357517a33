/*
 * The start process launches UnloadLoop on a background thread held in workerThread, and the stop
 * process aborts that thread. Each pass reads the unload folder and the delay from company
 * settings, then runs sp_CreateAllPolicyPacks with the current time. It then writes the file
 * content of every unfinished policy pack into the folder and marks the pack finished. The
 * WorkState flag is set at the start of a pass and cleared in its finally. Every pass sleeps for
 * the delay before the next one, whether it succeeds, errs or finds no folder set.
 */
using System;
using System.Collections.Generic;
using BillingServices;
using Lexems;
using ValidationCore;
using RaldaVia.Common;

namespace UnloadPolicyPacks
{
    internal partial class UnloadPolicyPackProcess : ProcessBase
    {
        public override void Execute( Process Input, ProcessOutput Output )
        {
            if (StringUtil.AreEqual(ProcessInfo2.GetName(Input), "UnloadPolicyPackStartProcess"))
            {
                System.Threading.Thread _tmp_Thread = new System.Threading.Thread(UnloadLoop);
                // A background thread does not keep the process alive once foreground threads have
                // ended.
                _tmp_Thread.IsBackground = true;
                workerThread = _tmp_Thread;
                workerThread.Start();
            }
            if (StringUtil.AreEqual(ProcessInfo2.GetName(Input), "UnloadPolicyPackStopProcess"))
            {
                // Abort raises ThreadAbortException inside UnloadLoop, where the catch logs it and
                // skips the sleep.
                workerThread.Abort();
            }
        }

        private void UnloadLoop()
        {
            while (true)
            {
                // The delay is reset to its default on each pass, so if the delay setting is
                // absent the value 3600 goes to Durations.FromDelay.
                int delay = 3600;
                try
                {
                    WorkState.SetActive(true);
                    string folder = "";
                    string KeyUnloadPolicyPackHolder2UnloadPathParametr = "UnloadPolicyPackHolder2UnloadPathParametr";
                    string KeyUnloadPolicyPackHolder2UDelayTimeParametr = "UnloadPolicyPackHolder2UDelayTimeParametr";
                    EntityQuery select = new EntityQuery("IES.COMPANY_SETTINGS_PARAMETER");
                    ColumnSet p_Filter = new ColumnSet();
                    ProcessInvoker.SetColumns(select, p_Filter);
                    ListAdder.Add(QueueAccessor.GetColumns(select), IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey);
                    ListAdder.Add(QueueAccessor.GetColumns(select), IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamValue);
                    // The loop below compares each row's key again, so each row sets only its
                    // matching variable. If a key appears in several rows, the last row read wins.
                    ConditionGroup allGroup = new ConditionGroup(ComparisonKind.HaveOne);
                    CriteriaBuilder.AddCondition(allGroup, new FieldCondition(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, new ConstantValue(KeyUnloadPolicyPackHolder2UnloadPathParametr)));
                    CriteriaBuilder.AddCondition(allGroup, new FieldCondition(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, new ConstantValue(KeyUnloadPolicyPackHolder2UDelayTimeParametr)));
                    ((ConditionHolder)select).Condition = allGroup;
                    IEnumerator<CalcContext> settings = QueryEnumerator.GetEnumerator(QueryFactory.Load(select));
                    try
                    {
                        while (EnumeratorHelper.MoveNext(settings))
                        {
                            IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER _param = (IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER)(object)settings.Current;
                            if (StringUtil.AreEqual(Stringifier.ToText(SettingsParameterAccessor.GetKey(_param)), KeyUnloadPolicyPackHolder2UnloadPathParametr))
                            {
                                folder = Stringifier.ToText(SettingsParameterAccessor.GetValue(_param));
                            }
                            if (StringUtil.AreEqual(Stringifier.ToText(SettingsParameterAccessor.GetKey(_param)), KeyUnloadPolicyPackHolder2UDelayTimeParametr))
                            {
                                delay = NumberConverter.ToInt32(Stringifier.ToText(SettingsParameterAccessor.GetValue(_param)));
                            }
                        }
                    }
                    finally
                    {
                        if (settings != null)
                        {
                            QueryDisposer.Release(settings);
                        }
                    }
                    // Without a folder the pass neither creates nor unloads packs. It only logs
                    // and waits, and the check is repeated on the next pass.
                    if (string.IsNullOrEmpty(folder))
                    {
                        WorkState.SetActive(false);
                        ServerUtil.Log("UnloadPolicyPackHolder: Требуется заполнить параметр UnloadPolicyPackHolder2UnloadPathParametr в COMPANY_SETTINGS_PARAMETER");
                        ThreadPause.Sleep(Durations.FromDelay(delay));
                        continue;
                    }
                    Dictionary<string, object> paramDates = new Dictionary<string, object>();
                    DateTime currentDate = Clock.Now();
                    // All three parameters get the same moment, so the procedure receives a
                    // one-instant range.
                    paramDates.Add("DateBegin", currentDate);
                    paramDates.Add("DateEnd", currentDate);
                    paramDates.Add("date", currentDate);
                    DataServer.ExecuteProcedure("sp_CreateAllPolicyPacks", paramDates);
                    // Selects only packs not yet finished; each one's file is written before it
                    // is flagged and saved, so a failed write is retried on later passes.
                    FieldCondition fixExpression = new FieldCondition(new GEst.Expression.Path((FieldReference)IXRARIX.Entities.POLICY_PACK.siaIsFinished), new ConstantValue(false));
                    QueryResult fixResult = QueryFactory.Load(new EntityQuery("IES.POLICY_PACK", fixExpression));
                    if (QueryCounter.Count(fixResult) != 0)
                    {
                        IEnumerator<CalcContext> packs = QueryEnumerator.GetEnumerator(fixResult);
                        try
                        {
                            while (EnumeratorHelper.MoveNext(packs))
                            {
                                IXRARIX.Entities.POLICY_PACK item = (IXRARIX.Entities.POLICY_PACK)(object)packs.Current;
                                // The pack file column is added to the load columns and the entity
                                // reloaded, so that the pack file can be read in the next step.
                                ListAdder.Add(EntityAccessor.GetLoadColumns(item), IXRARIX.Entities.POLICY_PACK.silPackFileXml);
                                EntityLoader.Reload(item, false);
                                IXRARIX.Entities.PACK_FILE_XML siaPackFileXml = PackFileAccessor.GetPackFileXml(item);
                                string log_this = folder;
                                if (!System.IO.Directory.Exists(log_this))
                                {
                                    System.IO.Directory.CreateDirectory(log_this);
                                }
                                // FileMode.Create overwrites an existing file of the same name in
                                // the folder. The name comes from the pack file's own file name.
                                System.IO.FileStream fs = new System.IO.FileStream(ErrorMessages.CombinePath(log_this, Stringifier.ToText(PackFileInfo.GetFileName(siaPackFileXml))), System.IO.FileMode.Create);
                                try
                                {
                                    // The content is fetched twice, once to write it and once for
                                    // its length, and the whole array is written.
                                    fs.Write((byte[])FieldValue.Get(PackFileData.GetContent(siaPackFileXml)), 0, ((byte[])FieldValue.Get(PackFileData.GetContent(siaPackFileXml))).Length);
                                }
                                finally
                                {
                                    if (fs != null)
                                    {
                                        QueryDisposer.Release(fs);
                                    }
                                }
                                // An exception on one pack ends the whole pass. Packs after it
                                // stay unfinished until a later pass reaches them.
                                FlagWriter.Set(PolicyPackAccessor.GetFinishedFlag(item), true);
                                EntityStore.Save(item);
                            }
                        }
                        finally
                        {
                            if (packs != null)
                            {
                                QueryDisposer.Release(packs);
                            }
                        }
                    }
                    // This sleep runs after a successful pass. After an exception the catch below
                    // pauses for the same delay before the next pass.
                    ThreadPause.Sleep(Durations.FromDelay(delay));
                    continue;
                }
                catch (Exception e)
                {
                    ServerUtil.Log(StringFormatter.Format("Выгрузка пакета полисов. Произошла ОШИБКА!!! {0}", CodeFormatter.Describe(e)));
                    // After the catch ends, the runtime raises ThreadAbortException again, so the
                    // continue does not resume the loop. The finally clears the flag and the
                    // thread ends.
                    if (!(e is System.Threading.ThreadAbortException))
                    {
                        ThreadPause.Sleep(Durations.FromDelay(delay));
                    }
                    continue;
                }
                finally
                {
                    // The finally runs on each way out of the try, including continue, so the flag
                    // is cleared after every pass. On the missing-folder path it is cleared twice.
                    WorkState.SetActive(false);
                }
            }
        }
    }
}
