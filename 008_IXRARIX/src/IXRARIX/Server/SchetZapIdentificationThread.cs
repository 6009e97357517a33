/*
 * Runs one background loop per invoice, querying SCHET_ZAP records of that invoice each pass until
 * one matches. MTR and OMS invoices match only while their check status equals 2. Each pass runs
 * CheckResultsByFOMS with security bypassed. It returns true while nothing matched, and false once
 * the invoice was processed or an exception was logged; the out timeout is always lockTimeout. On
 * a match, a TEMP_SCHET gets insurance stored procedures, optional expertise and an unload. An
 * MTR_SCHET_LPU gets cashiering, expertise, distribution and a Rabbit or folder delivery, and an
 * OMS_SCHET gets sp_AfterALRITOCheck. The thread then removes itself from
 * SchetZapIdentificationHolder.CurrentHolder. The static UnLoadResult, also used by the holder,
 * writes the response files for a folder queue.
 */
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using GEst.Threading;
using GEst.Common;
using GEst.Processes.LowLevel;
using GEst.Expression;
using IXRARIX.Entities.Processes;
using System.Threading;
using System.Collections;
using System.IO;
using IXRARIX.Entities.Processes.Expertise;
using RaldaVia.Common;
using IXRARIX.Common;
using IXRARIX.Processes;

namespace IXRARIX.Server
{
    public class SchetZapIdentificationThread : SafeLoopThread
    {
    
        /// <summary>
        /// Returned by Loop as the timeout on every pass, 10 seconds.
        /// </summary>
        protected static readonly TimeSpan lockTimeout = TimeSpan.FromSeconds(10);

        private SCHET Schet;

        private string OutPath;
        private string RoutingKey;

        private INTEGRATION_QUEUE Queue;

        protected readonly ReaderWriterLock rwl = new ReaderWriterLock();

        /// <summary>
        /// Инициализация нового экземпляра потока.
        /// </summary>
        /// <param name="threadName">   Name of the thread. </param>
        /// <param name="ts">           The temp_schet. </param>
        /// <param name="queue">        The integration queue. </param>
        /// <param name="routingKey">   The routing key. </param>
        public SchetZapIdentificationThread(string threadName, SCHET ts, INTEGRATION_QUEUE queue, string routingKey)
            : base(threadName)
        {
            Schet = ts;
            RoutingKey = routingKey;
            Queue = queue;

            // For a TEMP_SCHET with a folder queue, OutPath is the queue's Output, optionally
            // joined with the MO code. For example, Output "out" with MCOD "M1" and
            // CreateSubfolders gives "out\M1".
            if (ts is TEMP_SCHET)
            {
                FOLDER_QUEUE fq = Queue as FOLDER_QUEUE;

                if(fq != null)
                {
                    if (fq.CreateSubfolders.Value)
                    {
                        string codeMO = ((TEMP_SCHET)ts).CODE_MO.MCOD.Value;

                        OutPath = System.IO.Path.Combine(fq.Output.Value, codeMO);
                    }
                    else
                    {
                        OutPath = fq.Output.Value;
                    }
                }
            }
            else if ((ts is MTR_SCHET_LPU || ts is OMS_SCHET) && Queue != null)
            {
                OutPath = Queue.Output.Value;
            }
        }


        protected override bool Loop(out TimeSpan timeout)
        {
            timeout = lockTimeout;

            try
            {
                // The bypass is switched off in finally, so it is reset even when the check
                // throws.
                SecurityManager.BypassSecurity = true;

                return CheckResultsByFOMS();
            }
            catch (Exception e)
            {
                // Exceptions that CheckResultsByFOMS rethrows end up here: they are logged, and
                // the pass returns false.
                TraceWrapper.WriteLine(e.ToString(), "SchetZapIdentificationHolder", RaldaVia.Common.Logging.LogLevel.Error);
            }
            finally
            {
                SecurityManager.BypassSecurity = false;
            }

            return false;
        }


        private bool CheckResultsByFOMS()
        {
            Query q = new Query("IES.SCHET_ZAP");
            Criteria c = new Criteria();
            c.Add(SCHET_ZAP.sipSchet, SCHET.siaSchetID, ConditionOperator.Equal, Schet.SchetID.Value);

            if (Schet is MTR_SCHET_LPU)
            {
                // StepAs treats the record's invoice as MTR_SCHET_LPU to reach its status, so only
                // records whose invoice is at status 2 count.
                c.Add(SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.sichALRITOCheckStatus, ConditionOperator.Equal, 2);
            }
            else if (Schet is OMS_SCHET)
            {
                c.Add(SCHET_ZAP.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sichALRITOCheckStatusOMS, ConditionOperator.Equal, 2);
            }

            q.Condition = c;

            QueryResult qr = q.Run();

            // Nothing matched yet: no state changes, and true is returned.
            if (qr.Count == 0)
            {
                return true;
            }

            {
                if (Schet is TEMP_SCHET)
                {
                    // Status 4 is saved before the insurance procedures, and status 1 after
                    // optional expertise.
                    OMS_SCHET os = (OMS_SCHET)Schet;

                    os.ALRITOCheckStatusOMS.Value = 4;
                    KernelUpdateProcess.Create(os).Run();


                    // Both procedures get the invoice primary key as "SchetID" and run in their
                    // own transactions, sp_SetInsurance first, then sp_SetInsuranceByHistory.
                    Hashtable parameterValues = new Hashtable();
                    parameterValues.Add("SchetID", Schet.PrimaryKey);

                    Process p = GEst.Processes.ExecStoredProcedureProcess.Create("sp_SetInsurance", parameterValues);
                    p.NeedTransaction = true;
                    p.Run();

                    p = GEst.Processes.ExecStoredProcedureProcess.Create("sp_SetInsuranceByHistory", parameterValues);
                    p.NeedTransaction = true;
                    p.Run();

                    var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];


                    


                    if ((companySettings.DoExpertise.Value & 16) == 16)
                    {
                        ExpertiseSchetProcess.Run(os);
                    }



                    os.ALRITOCheckStatusOMS.Value = 1;
                    KernelUpdateProcess.Create(os).Run();

                    // Queue may be null here; the holder passes null to StartResultsWaiting.
                    if (Queue != null)
                    {
                        UnLoadResult(os, Queue.IntegrationQueueID.Value);
                    }
                }
                else if (Schet is MTR_SCHET_LPU)
                {
                    MTR_SCHET_LPU ts = (MTR_SCHET_LPU)Schet;

                    var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];


                    try
                    {
                        // With full cashiering, status 6 is saved before it runs. Expertise
                        // (DoExpertise bit 4) then saves status 3 first.
                        if(CompanySettingsProcess.GetBoolParamValue("IsFullTfomsCashering"))
                        {
                            ts.ALRITOCheckStatus.Value = 6;
                            KernelUpdateProcess.Create(ts).Run();

                            IXRARIX.Processes.FullTFOMSCashieringProcess.FullTFOMSCashieringRun(ts);
                        }

                        if ((companySettings.DoExpertise.Value & 4) == 4)
                        {
                            ts.ALRITOCheckStatus.Value = 3;
                            KernelUpdateProcess.Create(ts).Run();

                            ExpertiseSchetProcess.Run(ts);
                        }
                    }
                    catch (Exception e)
                    {
                        // On failure, status 5 and the load history are saved. The rethrow leaves
                        // before RemoveThread, so the holder keeps this thread's entry while Loop
                        // logs the error and returns false.
                        ts.ALRITOCheckStatus.Value = 5;
                        KernelUpdateProcess.Create(ts).Run();

                        SchetZapIdentificationHolder.UpdateSchetLoadHistory(ts.SchetID.Value, e.ToString());

                        // всплытие ошибки в холдер, который запустил поток
                        throw e;
                        
                    }



                    // Same branch as in the holder: automatic cashiering saves status 4 and
                    // recalculates the distribution, while manual cashiering stops at status 8.
                    if (!CompanySettingsProcess.GetBoolParamValue("IsManualMTRCashering"))
                    {
                        ts.ALRITOCheckStatus.Value = 4;
                        KernelUpdateProcess.Create(ts).Run();

                        DataLoadUtils.RecalcSchets(IXRARIX.Entities.Processes.MtrSchetOut.MtrSchetLpuDistributionProcess.Run(ts),"SchetZapIdentificationHolder");
                    }
                    else
                    {
                        ts.ALRITOCheckStatus.Value = 8;
                        KernelUpdateProcess.Create(ts).Run();
                    }

                    // Only sent when a routing key exists. Send failures are logged and swallowed,
                    // so the folder unload and RemoveThread still run.
                    if (Queue is RABBIT_QUEUE && !string.IsNullOrEmpty(RoutingKey))
                    {
                        try
                        {
                            RabbitMQHolder.CurrentHolder.SendToRabbit(ts, Queue as RABBIT_QUEUE, RoutingKey, null, "SchetOuterResult");
                        }
                        catch (Exception e)
                        {
                            TraceWrapper.WriteLine(e.ToString());
                        }
                    }

                    MTR_SCHET_LPU mschet = (MTR_SCHET_LPU)Schet;

                    // OutPath is only non-null when the constructor got a queue, so this needs
                    // both a folder queue and that earlier setup.
                    if (Queue is FOLDER_QUEUE && OutPath != null)
                    {
                        // Если это экспорт в папку

                        UnLoadResult(mschet, Queue.IntegrationQueueID.Value);
                    }

                }
                else if (Schet is OMS_SCHET os)
                {
                    Hashtable parameterValues = new Hashtable();
                    parameterValues.Add("SchetID", Schet.PrimaryKey);

                    // Runs in its own transaction with the invoice primary key as "SchetID".
                    Process p = GEst.Processes.ExecStoredProcedureProcess.Create("sp_AfterALRITOCheck", parameterValues);
                    p.NeedTransaction = true;
                    p.Run();

                    OMS_SCHET omssch = (OMS_SCHET)Schet;

                    // The status is saved, so the check no longer finds the invoice at status 2.
                    omssch.ALRITOCheckStatusOMS.Value = 1;
                    KernelUpdateProcess.Create(omssch).Run();
                }

                // Removes this thread's entry; RemoveThread then calls TryStop on this same
                // thread.
                SchetZapIdentificationHolder.CurrentHolder.RemoveThread(Schet);

                return false;
            }
        }



        /// <summary>
        /// Writes the response files for an invoice to the folder queue with the given id. When the
        /// id resolves to anything other than a folder queue, fq is null and nothing is written,
        /// but the TEMP_SCHET deletion at the end still applies. With CreateSubfolders, the target
        /// folder is Output joined with the MO code, else with C_OKATO1, else Output itself, and
        /// subfolders are created when missing.
        /// </summary>
        public static void UnLoadResult(SCHET schet, Guid queue)
        {
            var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];


            FOLDER_QUEUE fq = companySettings.GetIQ(queue) as FOLDER_QUEUE;

            string outPath = fq?.Output.Value;

            if (fq != null && fq.CreateSubfolders.Value)
            {
                // The fetch list is replaced so the load history, file names, MO code and OKATO
                // are loaded before being read below.
                schet.FetchAttributes = new PathsCollection();
                schet.FetchAttributes.Add(SCHET.sipSchetLoadHistory);
                schet.FetchAttributes.Add(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName);

                schet.FetchAttributes.Add(new GEst.Expression.Path(new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                schet.FetchAttributes.Add(new GEst.Expression.Path(new StepAs("IES.MTR_SCHET"), MTR_SCHET.siaC_OKATO1));

                schet.Fetch();

                string codeMO = string.Empty;
                string okato = string.Empty;

                if (schet is OMS_SCHET)
                {
                    codeMO = ((OMS_SCHET)schet).CODE_MO.MCOD.Value;
                }
                else if (schet is MTR_SCHET)
                {
                    okato = ((MTR_SCHET)schet).C_OKATO1.Value;
                }

                if (!string.IsNullOrEmpty(codeMO))
                {
                    outPath = System.IO.Path.Combine(fq.Output.Value, codeMO);

                    if (!Directory.Exists(outPath))
                    {
                        Directory.CreateDirectory(outPath);
                    }
                } else if (!string.IsNullOrEmpty(okato))
                {
                    outPath = System.IO.Path.Combine(fq.Output.Value, okato);

                    if (!Directory.Exists(outPath))
                    {
                        Directory.CreateDirectory(outPath);
                    }
                }
            }

            // Responses are generated only when the queue has response definitions. The load
            // history passed in is taken from the invoice's attribute.
            if (fq != null && fq.QueueResponses.Count > 0)
            {
                QueueResult qResult = SupportProcess.GenerateResponseRun(schet, fq, schet.GetAttribute(SCHET.sipSchetLoadHistory) as LOAD_HISTORY);

                RabbitMessageObject rObj = null;

                // In zip mode, every generated file goes into one FileZip named qResult.ZipName
                // and a single archive is written. For example, two files become one zip in
                // outPath. Otherwise each file is written under its own key.
                if (fq.IsZipResponse.Value)
                {
                    rObj = new RabbitMessageObject();

                    rObj.File = new FileZip();
                    rObj.File.Name = qResult.ZipName;
                }


                foreach (var pair in qResult.Files)
                {
                    if (fq.IsZipResponse.Value)
                    {
                        rObj.File.Files.Add(new File(pair.Key, pair.Value.FileContent));
                    }
                    else
                    {
                        System.IO.File.WriteAllBytes(System.IO.Path.Combine(outPath, pair.Key), pair.Value.FileContent);
                    }
                }

                if (fq.IsZipResponse.Value)
                {
                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(outPath, rObj.File.Name), rObj.File.GetContent());
                }
            }

            // A TEMP_SCHET is deleted after the unload when IsDeleteTempSchets is on, even if no
            // folder queue was found.
            if (schet is TEMP_SCHET && CompanySettingsProcess.GetBoolParamValue("IsDeleteTempSchets"))
            {
                schet.Delete();
            }

        }
    }
}
