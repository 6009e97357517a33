using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;

using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// Handles two process names: the start name launches a background loop that builds policy
    /// packs and writes their XML files, and the stop name aborts that loop.
    /// </summary>
    class UnloadPolicyPackProcessHandler : BaseHandler
    {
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
        /// Only one thread is held here; a second start replaces this reference and leaves the
        /// earlier loop running beyond the reach of the stop process.
        /// </summary>
        private Thread workerThread;

        public override void Prepare(Process _process, ProcessOutput _po)
        {
            if (_process.Name == "UnloadPolicyPackStartProcess")
            {
                UnloadPolicyPackProcessHandler handler = this;
                // The loop never returns on its own, so it runs on its own thread and the process
                // call can finish.
                Thread thread = new System.Threading.Thread(RunUnloadLoop);
                // As a background thread it does not keep the server process alive at shutdown.
                Services2.ThreadConfigurator.SetIsBackground(thread, true);
                handler.workerThread = thread;
                Services2.ThreadControl.Start(workerThread);
            }
            if (_process.Name == "UnloadPolicyPackStopProcess")
            {
                // If no start has run on this handler instance, the field is still null here.
                Services2.ThreadControl.Abort(workerThread);
            }
        }
        /// <summary>
        /// Each pass rereads the settings, so a changed path or delay takes effect on the next pass
        /// without a restart.
        /// </summary>
        private void RunUnloadLoop()
        {
            while (true)
            {
                try
                {
                    Services2.ProcessingState.SetActive(true);
                    string unloadPath;
                    unloadPath = "";
                    // Default pause of one hour between passes, used when no delay parameter is
                    // found.
                    int delaySeconds = 3600;
                    string unloadPathParameterKey = "UnloadPolicyPackHolder2UnloadPathParametr";
                    string delayTimeParameterKey = "UnloadPolicyPackHolder2UDelayTimeParametr";
                    QueryModel.EntityQuery settingsQuery = new QueryModel.EntityQuery("IES.COMPANY_SETTINGS_PARAMETER");
                    Services2.QueryAttributesSetter.Set(settingsQuery, new AttributeList());
                    Services2.AttributeListOps.Add(Services2.QueryAttributesAccessor.Get(settingsQuery), IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey);
                    Services2.AttributeListOps.Add(Services2.QueryAttributesAccessor.Get(settingsQuery), IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamValue);
                    // The two keys are combined with Or, so one query returns both settings rows;
                    // either may be absent.
                    ConditionGroup conditions = new ConditionGroup(GEst.Expression.ConditionType.Or);
                    Services2.ConditionGroupOps.Add(conditions, new FilterModel.FilterCondition(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey as ExpressionCore.PathSegment, new ValueModel.ConstantValue(unloadPathParameterKey as object)));
                    Services2.ConditionGroupOps.Add(conditions, new FilterModel.FilterCondition(IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER.siaParamKey as ExpressionCore.PathSegment, new ValueModel.ConstantValue(delayTimeParameterKey as object)));
                    (settingsQuery as QueryCore.QueryOptions).Condition = conditions;
                    foreach (Evaluation.EntityItem settingsItem in Services2.QueryExecutor.Execute(settingsQuery))
                    {
                        COMPANY_SETTINGS_PARAMETER setting = (IXRARIX.Entities.COMPANY_SETTINGS_PARAMETER)(settingsItem as object);
                        if (Services2.StringOps.AreEqual(Services2.DateFormatter.Format(Services2.CompanySettingsParameterAccessor.GetParamKey(setting)), unloadPathParameterKey))
                        {
                            unloadPath = Services2.DateFormatter.Format(Services2.CompanySettingsParameterAccessor.GetParamValue(setting));
                        }
                        if (Services2.StringOps.AreEqual(Services2.DateFormatter.Format(Services2.CompanySettingsParameterAccessor.GetParamKey(setting)), delayTimeParameterKey))
                        {
                            // The value is a count of seconds; a value that is not an integer
                            // throws, which lands in the catch below and the pass starts again
                            // without the pause.
                            delaySeconds = Services2.IntParser.Parse(Services2.DateFormatter.Format(Services2.CompanySettingsParameterAccessor.GetParamValue(setting)));
                        }
                    }

                    // With no target folder the pass writes a log entry and waits out the delay
                    // before reading the settings again, so packs are neither built nor marked
                    // finished.
                    if (Services2.ValueChecks.IsNullOrEmpty(unloadPath))
                    {
                        Services2.ProcessingState.SetActive(false);
                        Services2.FileDeleter.WriteLog("UnloadPolicyPackHolder: Требуется заполнить параметр UnloadPolicyPackHolder2UnloadPathParametr в COMPANY_SETTINGS_PARAMETER");
                        Services2.ThreadSleeper.Sleep(Services2.TimeSpanFactory.FromSeconds(delaySeconds));

                        continue;
                    }


                    Dictionary<string, object> procedureParameters = new Dictionary<string, object>();
                    DateTime now = Services2.Clock.Now();
                    procedureParameters.Add("DateBegin", now);
                    procedureParameters.Add("DateEnd", now);
                    procedureParameters.Add("date", now);
                    // All three date parameters get the same current moment.
                    Services2.StoredProcedureRunner.Execute("sp_CreateAllPolicyPacks", procedureParameters);

                    FilterModel.FilterCondition notFinishedCondition = new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.POLICY_PACK.siaIsFinished) as ExpressionCore.PathSegment, new ValueModel.ConstantValue(false as object));
                    QueryResult policyPacks = Services2.QueryExecutor.Execute(new QueryModel.EntityQuery("IES.POLICY_PACK", notFinishedCondition as ExpressionCore.PathSegment));
                    if (Services2.QueryResultOps.Count(policyPacks) != 0)
                    {
                        foreach (Evaluation.EntityItem packItem in policyPacks)
                        {
                            POLICY_PACK policyPack = (IXRARIX.Entities.POLICY_PACK)(packItem as object);
                            // The pack is marked finished and committed before its file is
                            // written, so a failure while writing leaves it finished and it is not
                            // selected again on a later pass.
                            Services2.BooleanFieldSetter.SetValue(Services2.PolicyPackFields.GetIsFinished(policyPack), true);
                            Services2.ResponseCommitter.Commit(policyPack);
                            Services2.AttributeListOps.Add(Services2.EntityAttributesAccessor.Get(policyPack), IXRARIX.Entities.POLICY_PACK.silPackFileXml);
                            // The XML file relation is added to the attribute list and then
                            // loaded, because the query above did not fetch it.
                            Services2.EntityLoader.Load(policyPack, false);
                            PACK_FILE_XML packFile = Services2.PolicyPackFileAccessor.GetPackFileXml(policyPack);
                            string directory = unloadPath;
                            if (!Services2.ValueChecks.DirectoryExists(directory))
                            {
                                Services2.DirectoryCreator.Create(directory);
                            }
                            // FileMode.Create overwrites an existing file that has the same pack
                            // file name.
                            System.IO.FileStream fileStream = new System.IO.FileStream(Services2.FileNameBuilder.Combine(directory, Services2.DateFormatter.Format(Services2.PackFileXmlAccessor.GetName(packFile))), System.IO.FileMode.Create);
                            try
                            {
                                Services2.StreamOps.Write(fileStream, ((byte[])Services2.FieldValueReader.GetValue(Services2.PackFileXmlDataAccessor.GetData(packFile))), 0, ((byte[])Services2.FieldValueReader.GetValue(Services2.PackFileXmlDataAccessor.GetData(packFile))).Length);
                            }
                            finally
                            {
                                if (fileStream != null)
                                {
                                    ((IDisposable)(fileStream)).Dispose();
                                }
                            }
                        }
                    }

                    // The pause comes after a full pass; when an exception is thrown the catch
                    // only logs, and the loop retries at once with no delay.
                    Services2.ThreadSleeper.Sleep(Services2.TimeSpanFactory.FromSeconds(delaySeconds));

                    continue;

                }
                catch (System.Exception ex)
                {
                    Services2.FileDeleter.WriteLog(Services2.StringFormatter.Format("Выгрузка пакета полисов. Произошла ОШИБКА!!! {0}", Services2.ExceptionFormatter.Format(ex)));
                }
                finally
                {
                    // Runs on every exit from the try, including continue, so the active flag is
                    // always cleared between passes.
                    Services2.ProcessingState.SetActive(false);
                }
            }
        }
    }
}
