/*
 * Keeps one background SchetZapIdentificationThread per invoice, keyed by SchetID in
 * innerHashtable, and handles the "IdentificationProcess" for three invoice kinds. For a
 * TEMP_SCHET without an OutPath parameter it starts a waiting thread when the invoice has records
 * matching the FAM/FAM_P conditions; with OutPath it runs optional expertise and unloads results
 * to that queue. For an MTR_SCHET_LPU it steps ALRITOCheckStatus through 0, 3, 4 or 8 (5 on
 * failure), runs expertise and distribution, then sends results to a Rabbit or folder queue. For
 * an OMS_SCHET it starts a waiting thread when specific expertise errors exist. Threads are added
 * under the writer lock by StartResultsWaiting, and the thread removes itself through RemoveThread
 * when it finishes.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using GEst.Threading;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Entities.Processes.Expertise;
using IXRARIX.Processes;
using System.Runtime.Serialization.Json;
using System;
using System.Collections.Generic;
using System.IO;
using static IXRARIX.Server.SchetZapIdentificationThread;
using GEst;
using RaldaVia.Common;
using RaldaVia.Diagnostics;
using RaldaVia.Common.Logging;
using IXRARIX.Entities.Processes.MtrSchetOut;

namespace IXRARIX.Server
{
    public class SchetZapIdentificationHolder : CachedDataHolder<Guid, SchetZapIdentificationThread>
    {
        private Locker<string> locker = new Locker<string>();
        private class ERZParam
        {
            public TEMP_SCHET ts;
            public string rKey;
            public FOLDER_QUEUE fq;
            public Criteria criteria;
        }

        /// <summary>
        /// Create a menager of Identification threads.
        /// </summary>
        public SchetZapIdentificationHolder() : base()
        {
            Description = "";
            // The static CurrentHolder initializer constructs the first instance, and this
            // assignment makes that instance current; any later construction replaces it.
            CurrentHolder = this;
            // innerHashtable belongs to the base CachedDataHolder; it maps SchetID to the thread
            // waiting on that invoice.
            innerHashtable = new Dictionary<Guid, SchetZapIdentificationThread>();
        }


        /// <summary>
        /// Unload cached objects.
        /// </summary>
        protected override void OnUnload()
        {
            base.OnUnload();
            // After the base unload, the map starts empty; stopping the threads is left to OnStop.
            innerHashtable = new Dictionary<Guid, SchetZapIdentificationThread>();
        }

        /// <summary>
        /// Stop all Identification threads.
        /// </summary>
        protected override void OnStop()
        {
            // Each registered thread gets TryStop with the holder's lockTimeout before the base
            // stop runs.
            foreach (KeyValuePair<Guid, SchetZapIdentificationThread> pair in innerHashtable)
            {
                pair.Value.TryStop(lockTimeout);
            }
            base.OnStop();
        }


        /// <summary>
        /// Prepare the process to execute.
        /// </summary>
        /// <param name="process">Process to prepare</param>
        /// <param name="processOutput">The stream where the result of the execution is written</param>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Executing process
            switch (process.Name)
            {
                // This is the only process name handled here; every other name goes to the base
                // Prepare.
                case "IdentificationProcess":
            
                    {
                        if (process.Object is TEMP_SCHET ts)
                        {
                            var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];

                            // Without an OutPath parameter, the invoice is checked for records
                            // that still need identification. With one, the parameter must hold a
                            // queue Guid.
                            if (process.GetParameter("OutPath") == null)
                            {
                                Criteria c = new Criteria();
                                c.Add(SCHET_ZAP.sipSchet, SCHET.siaSchetID, ConditionOperator.Equal, ts.SchetID.Value);


                                Criteria c1 = new Criteria(ConditionType.Or);
                                c1.Add(SCHET_ZAP.siaFAM, null, true);
                                c1.Add(SCHET_ZAP.siaFAM_P, null, true);

                                c.Add(c1);



                                Query q = new Query("IES.SCHET_ZAP", c);
                                // Only existence matters, so a single row is enough.
                                q.Top = 1;
                                QueryResult selResult = q.Run();


                                if (selResult.Count > 0)
                                {
                                    // Queue and routing key are null, so the thread's constructor
                                    // leaves its OutPath null and the thread later skips the
                                    // folder unload.
                                    StartResultsWaiting(ts, null, null);
                                }
                            }
                            else
                            {
                                // new Guid throws FormatException if OutPath does not hold a Guid
                                // string.
                                Guid queueID = new Guid(process.GetParameter("OutPath").ToString());

                                
                                    // DoExpertise is a bit mask: 16 enables expertise here and for
                                    // TEMP_SCHET threads, and 4 enables it for MTR invoices. For
                                    // example, a value of 20 (16 + 4) turns on both.
                                    if ((companySettings.DoExpertise.Value & 16) == 16)
                                    {
                                        ExpertiseSchetProcess.Run(ts);

                                    }


                                    // UnLoadResult is SchetZapIdentificationThread.UnLoadResult,
                                    // imported by the using static directive.
                                    UnLoadResult(ts, queueID);
                                
                            }
                        }
                        else
                        {
                            if (process.Object is MTR_SCHET_LPU msl)
                            {
                                try
                                {
                                    var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];



                                    object routingKey = process.GetParameterValue("RoutingKey");
                                    object queueID = process.GetParameterValue("OutPath");

                                    // An empty key is kept when no RoutingKey parameter is given,
                                    // so SendToRabbit below always receives a non-null string.
                                    string rKey = string.Empty;

                                    INTEGRATION_QUEUE queue = null;
                                    if (routingKey != null)
                                    {
                                        rKey = routingKey.ToString();
                                    }

                                    if (queueID != null)
                                    {
                                        Guid queueId = new Guid(process.GetParameterValue("OutPath").ToString());

                                        // Resolves the queue by id; it is later dispatched as
                                        // either a Rabbit or a folder queue.
                                        queue = companySettings.GetIQ(queueId);
                                    }

                                    // Each status change is saved immediately with its own
                                    // KernelUpdateProcess, so the stored status shows how far
                                    // processing got if a later step throws.
                                    msl.LastAfiliationRequest.Value = LocalConfiguration.GetDateTime();
                                    msl.ALRITOCheckStatus.Value = 0;
                                    KernelUpdateProcess.Create(msl).Run();

                                    var criteria = GetMTRCriteriaAndPrepare(msl);

                                    Query q = new Query("IES.SCHET_ZAP", criteria);
                                    q.Top = 1;
                                    QueryResult selResult = q.Run();

                                    // Status 3 is saved before the optional expertise runs.
                                    msl.ALRITOCheckStatus.Value = 3;
                                    KernelUpdateProcess.Create(msl).Run();

                                    if ((companySettings.DoExpertise.Value & 4) == 4)
                                    {
                                        ExpertiseSchetProcess.Run(msl);

                                    }

                                    // With automatic cashiering, status 4 is saved and the
                                    // distribution result is fed to RecalcSchets under this
                                    // process name. With manual cashiering, the invoice stops at
                                    // status 8.
                                    if (!CompanySettingsProcess.GetBoolParamValue("IsManualMTRCashering"))
                                    {
                                        msl.ALRITOCheckStatus.Value = 4;
                                        KernelUpdateProcess.Create(msl).Run();

                                        DataLoadUtils.RecalcSchets(IXRARIX.Entities.Processes.MtrSchetOut.MtrSchetLpuDistributionProcess.Run(msl), process.Name);
                                    }
                                    else
                                    {
                                        msl.ALRITOCheckStatus.Value = 8;
                                        KernelUpdateProcess.Create(msl).Run();
                                    }

                                    // Rabbit queues receive the invoice as a "SchetResult"
                                    // message, and folder queues get the files from UnLoadResult.
                                    // When no OutPath was given, queue is null and neither runs.
                                    if (queue is RABBIT_QUEUE)
                                    {
                                        RabbitMQHolder.CurrentHolder.SendToRabbit(msl, queue as RABBIT_QUEUE, rKey, null, "SchetResult");
                                    }
                                    else if (queue is FOLDER_QUEUE)
                                    {
                                        UnLoadResult(msl,queue.IntegrationQueueID.Value);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Any failure in the steps above leaves status 5 and writes
                                    // the error text into the load history before the exception is
                                    // rethrown.
                                    msl.ALRITOCheckStatus.Value = 5;
                                    KernelUpdateProcess.Create(msl).Run();
                                    UpdateSchetLoadHistory(msl.SchetID.Value, e.ToString());

                                    // всплытие ошибки в холдер, который запустил поток
                                    throw e;
                                }
                            }
                            else if (process.Object is OMS_SCHET os)
                            {
                                Criteria c = new Criteria();
                                // Walks from the error up through the act item, the accomplished
                                // case and the record to the invoice, and keeps only errors that
                                // belong to this invoice.
                                c.Add(ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, ConditionOperator.Equal, os.SchetID.Value);

                                Criteria c1 = new Criteria(ConditionType.Or);

                                // Не нуждаются в сопоставлении: Исправление ошибок экспертизы, Введение ручного экспертного заключения, Автоматическая отмена выделения счета 
                                c1.Add(ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode, ConditionOperator.Equal, "110");
                                c1.Add(ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode, ConditionOperator.Equal, "111");
                                c1.Add(ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode, ConditionOperator.Equal, "114");

                                c.Add(c1);

                                Query q = new Query("IES.ACT_ITEM_ERROR", c);
                                q.Top = 1;
                                QueryResult result = q.Run();

                                //Если есть унесенные из счета случаи, ожидается второй ответ об идентефикации


                                if (result.Count > 0)
                                {
                                    // Status 0 is saved before the thread starts. The thread only
                                    // acts once this invoice's status reaches 2.
                                    os.ALRITOCheckStatusOMS.Value = 0;

                                    os.LastAfiliationRequest.Value = DateTime.Now;

                                    KernelUpdateProcess.Create(os).Run();

                                    StartResultsWaiting(os, null, null);
                                }
                            }
                        }

                    }
                    break;
                default:
                    base.Prepare(process, processOutput);
                    break;
            }
        }

        /// <summary>
        /// Builds the same filter as the TEMP_SCHET branch: records of the given invoice plus an OR
        /// group of FAM and FAM_P conditions. It does not change msl.
        /// </summary>
        private static Criteria GetMTRCriteriaAndPrepare(MTR_SCHET_LPU msl)
        {
            Criteria c = new Criteria();

            c.Add(SCHET_ZAP.sipSchet, SCHET.siaSchetID, ConditionOperator.Equal, msl.SchetID.Value);


            Criteria c1 = new Criteria(ConditionType.Or);
            c1.Add(SCHET_ZAP.siaFAM, null, true);
            c1.Add(SCHET_ZAP.siaFAM_P, null, true);


            c.Add(c1);

            return c;
        }


        /// <summary>
        /// Get all keys of processes that holder can execute
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = base.GetProcessKeys();
         

            // Registers the process for entity type "IES.SCHET", alongside the keys the base
            // already reports.
            keys.Add(new ProcessKey("IdentificationProcess", "IES.SCHET"));

            return keys;
        }



        /// <summary>   Removes the thread 'ts'. </summary>
        ///
        /// <param name="ts">   The TempSchet. </param>
        public void RemoveThread(SCHET ts)
        {
            // The entry is removed under the writer lock, but TryStop runs after the lock is
            // released, so waiting up to lockTimeout does not block other callers of the map. The
            // thread itself calls this when it finishes.
            SchetZapIdentificationThread thread = null;

            AcquireWriterLock();

            try
            {
                if (innerHashtable.TryGetValue(ts.SchetID.Value, out thread))
                {
                    innerHashtable.Remove(ts.SchetID.Value);
                }
            }
            finally
            {
                ReleaseWriterLock();
            }

            if (thread != null)
            {
                thread.TryStop(lockTimeout);
            }
        }


        /// <summary>
        /// Public entry point that takes the writer lock. The private overload expects the caller
        /// to hold it.
        /// </summary>
        public void StartResultsWaiting(SCHET ts, INTEGRATION_QUEUE queue, string routingKey)
        {
            AcquireWriterLock();
            try
            {
                StartResultsWaiting(ts, queue, true, routingKey);
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        private void StartResultsWaiting(SCHET ts, INTEGRATION_QUEUE queue, bool selfContained, string routingKey)
        {
            // A second request for an invoice that already has a thread does nothing; the existing
            // thread keeps its original queue and routing key.
            if (!innerHashtable.ContainsKey(ts.SchetID.Value))
            {
                SchetZapIdentificationThread thread = new SchetZapIdentificationThread("SchetZapIdentificationThread", ts, queue, routingKey);

                innerHashtable.Add(ts.SchetID.Value, thread);

                thread.Start();
            }
        }

        /// <summary>
        /// Marks the invoice's load history as failed: ErrorDescription gets the error text, and
        /// LoadResult and FileLoadResult are set to 1. Its own exceptions are only logged, so a
        /// failure here does not replace the exception the callers rethrow.
        /// </summary>
        public static void UpdateSchetLoadHistory(Guid schetID, string error)
        {
            try
            {
                Query q = new Query("IES.SCHET_LOAD_HISTORY");
                q.Condition = new Criterion(SCHET_LOAD_HISTORY.siaSchet, new ConstOperand(schetID));
                q.Top = 1;
                q.ReturnAttributes.Add(LOAD_HISTORY.siaErrorDescription);
                q.ReturnAttributes.Add(SCHET_LOAD_HISTORY.sichLoadResult);

                QueryResult result = q.Run();

                // With Top = 1 the count is 0 or 1; when the invoice has no history row, nothing
                // is updated.
                if (result.Count == 1)
                {
                    SCHET_LOAD_HISTORY history = (SCHET_LOAD_HISTORY)result[0];

                    history.ErrorDescription.Value = string.Format("Ошибка после загрузки {0}", error);
                    history.LoadResult.Value = 1;
                    history.FileLoadResult.Value = 1;

                    KernelUpdateProcess.Create(history).Run();
                }
            }
            catch (Exception e)
            {
                TraceWrapper.WriteLine(string.Format("Ошибка обновление истории загрузки счета: {0}", e.ToString()));
            }
        }

        /// <summary>
        /// Initialized once by the static initializer, then used by the threads to call
        /// RemoveThread.
        /// </summary>
        public static SchetZapIdentificationHolder CurrentHolder = new SchetZapIdentificationHolder();
    }
}
