/*
 * Runs a repeating background unload of policy pack files. The start process puts a new background
 * thread into workerThread, and each pass of its loop reads the unload folder and the pause length
 * from company settings. The pass runs sp_CreateAllPolicyPacks with the current time, writes the
 * stored XML file of every unfinished pack into that folder, marks each pack finished, then
 * sleeps. The stop process aborts the thread stored by an earlier start on the same handler
 * instance. The security bypass switched on for each pass is switched off again in the finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;

using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;

namespace IXRARIX.Server
{
    class UnloadPolicyPackProcessHandler : BaseHandler
    {
        /// <summary>
        /// Declares the two process names that Prepare reacts to.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey>() {
                new ProcessKey("UnloadPolicyPackStartProcess", null),
                new ProcessKey("UnloadPolicyPackStopProcess", null),

            };
        }
        public static
             ComponentKey Key = new ComponentKey("IES", "UnloadPolicyPackProcessHandler");

        /// <summary>
        /// Holds the thread from the most recent start request; the stop request aborts whatever
        /// thread is stored here.
        /// </summary>
        private Thread workerThread;

        public override void Prepare(Process _process, ProcessOutput _po)
        {
            if (_process.Name == "UnloadPolicyPackStartProcess")
            {
                UnloadPolicyPackProcessHandler handler = this;
                Thread thread = new System.Threading.Thread(RunUnloadLoop);
                // As a background thread, it does not keep the host process alive on shutdown.
                thread.IsBackground = true;
                handler.workerThread = thread;
                workerThread.Start();
            }
            if (_process.Name == "UnloadPolicyPackStopProcess")
            {
                // Abort raises ThreadAbortException inside the loop. The catch logs it without
                // sleeping and the finally clears the bypass. The exception is then raised again
                // at the end of the catch, so the loop ends.
                workerThread.Abort();
            }
        }
        private void RunUnloadLoop()
        {
            while (true)
            {
                // Defaults to 3600 seconds when no delay setting is found, and is reset at the
                // start of every pass.
                int delaySeconds = 3600;
                try
                {
                    SecurityManager.BypassSecurity = true;
                    string unloadPath;
                    // Reset on each pass, so a removed path setting leads to the wait branch
                    // below.
                    unloadPath = "";
                    string unloadPathParameterKey = "UnloadPolicyPackHolder2UnloadPathParametr";
                    string delayTimeParameterKey = "UnloadPolicyPackHolder2UDelayTimeParametr";
                    Query settingsQuery = new Query("IES.COMPANY_SETTINGS_PARAMETER");
                    settingsQuery.ReturnAttributes = new PathsCollection();
                    settingsQuery.ReturnAttributes.Add(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey);
                    settingsQuery.ReturnAttributes.Add(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamValue);
                    // Or fetches the rows for either key in one query; if a key appears in several
                    // rows, the last one read wins.
                    Criteria conditions = new Criteria(GEst.Expression.ConditionType.Or);
                    conditions.Add(new Criterion(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, new ConstOperand(unloadPathParameterKey)));
                    conditions.Add(new Criterion(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey, new ConstOperand(delayTimeParameterKey)));
                    settingsQuery.Condition = conditions;
                    foreach (BaseObject settingsItem in settingsQuery.Run())
                    {
                        COMPANY_SETTINGS_PARAMETER setting = (IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER)(settingsItem as object);
                        if (setting.ParamKey.Value == unloadPathParameterKey)
                        {
                            unloadPath = setting.ParamValue.Value;
                        }
                        if (setting.ParamKey.Value == delayTimeParameterKey)
                        {
                            // The value is a count of seconds; a value that is not an integer
                            // throws, which lands in the catch below and the pass starts again
                            // after the pause.
                            delaySeconds = int.Parse(setting.ParamValue.Value);
                        }
                    }

                    // Without a path nothing is unloaded: the message is logged, the thread waits
                    // the delay and starts a new pass, and the continue also runs the finally.
                    if (string.IsNullOrEmpty(unloadPath))
                    {
                        SecurityManager.BypassSecurity = false;
                        TraceWrapper.WriteLine("UnloadPolicyPackHolder: Требуется заполнить параметр UnloadPolicyPackHolder2UnloadPathParametr в COMPANY_SETTINGS_PARAMETER", nameof(UnloadPolicyPackProcessHandler));
                        Thread.Sleep(TimeSpan.FromSeconds(delaySeconds));

                        continue;
                    }


                    Dictionary<string, object> procedureParameters = new Dictionary<string, object>();
                    // The same timestamp is passed for DateBegin, DateEnd and date.
                    DateTime now = DateTime.Now;
                    procedureParameters.Add("DateBegin", now);
                    procedureParameters.Add("DateEnd", now);
                    procedureParameters.Add("date", now);
                    ExecStoredProcedureProcess.Create("sp_CreateAllPolicyPacks", procedureParameters).Run();

                    // Packs are selected after the procedure runs, so both newly created packs and
                    // packs left unfinished by earlier passes are written.
                    Criterion notFinishedCondition = new Criterion(new GEst.Expression.Path(IXRARIX.Entities.POLICY_PACK.siaIsFinished), new ConstOperand(false));
                    QueryResult policyPacks = new Query("IES.POLICY_PACK") { Condition = notFinishedCondition }.Run();
                    if (policyPacks.Count != 0)
                    {
                        foreach (BaseObject packItem in policyPacks)
                        {
                            POLICY_PACK policyPack = (IXRARIX.Entities.POLICY_PACK)(packItem as object);
                            // The pack is marked finished and committed after its file is
                            // written, so a failure while writing leaves it unfinished and it is
                            // selected again on a later pass.
                            policyPack.FetchAttributes.Add(IXRARIX.Entities.POLICY_PACK.silPackFileXml);
                            policyPack.Fetch(false);
                            PACK_FILE_XML packFile = policyPack.PackFileXml;
                            string directory = unloadPath;
                            // The folder is created if it is missing; this check is repeated for
                            // every pack.
                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }
                            // FileMode.Create overwrites any file with the same name already in
                            // the folder.
                            System.IO.FileStream fileStream = new System.IO.FileStream(System.IO.Path.Combine(directory, packFile.Name.Value), System.IO.FileMode.Create);
                            try
                            {
                                fileStream.Write(packFile.Content.Value, 0, packFile.Content.Value.Length);
                            }
                            finally
                            {
                                if (fileStream != null)
                                {
                                    ((IDisposable)(fileStream)).Dispose();
                                }
                            }
                            policyPack.IsFinished.Value = true;
                            policyPack.Save();
                        }
                    }

                    // The pause comes after a full pass; when an exception is thrown the catch
                    // logs and waits the same delay before the next pass.
                    Thread.Sleep(TimeSpan.FromSeconds(delaySeconds));

                    continue;

                }
                catch (System.Exception ex)
                {
                    TraceWrapper.WriteLine(string.Format("Выгрузка пакета полисов. Произошла ОШИБКА!!! {0}", ex), nameof(UnloadPolicyPackProcessHandler));
                    // After an abort the sleep is skipped so the thread can end at once; any other
                    // error waits the delay before the next pass.
                    if (!(ex is ThreadAbortException))
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(delaySeconds));
                    }
                }
                finally
                {
                    SecurityManager.BypassSecurity = false;
                }
            }
        }
    }
}
