/*
 * Runs one SCHET from an integration queue on a pool thread and publishes its processing results.
 * The constructor picks the output folder from the schet kind and the queue. Each wake-up turns
 * the before-processed insurance flag on around GeneralLoaderProcess and then waits a shared
 * timeout. SaveSchetResult does nothing while any matching SCHET_ZAP record exists. Otherwise it
 * steps the schet through check statuses, runs stored processes and sends or exports results. It
 * then registers the schet with SchetIdentificationHandler. ExportSchetFiles is static: it reloads
 * the schet, builds result files from the folder queue's formats, and writes them plainly or as
 * one zip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using GEst.Expression;
using IXRARIX.Entities;
using TFOMS_Lib;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using Attachments;
using ConditionModel;
using EntityTypeLookup;
using Exports;
using FilterModel;
using QueryModel;
using SchetIdentification;
using ThreadPooling;
using ValueModel;

namespace Billing
{
    
    public class SchetZapWorker : PoolThreadBase
    {
        /// <summary>
        /// Shared by every worker, because it is static and public. The static constructor sets it
        /// to 10 seconds, and TryGetWaitTime hands it out as the sleep time on every pass,
        /// including failed ones.
        /// </summary>
        static public TimeSpan waitTimeout;
        static SchetZapWorker()
        {
            waitTimeout = TimeSpan.FromSeconds(10d);
        }
        
        //Схет, по которому идёт загрузка данных
        protected SCHET schet;
        protected INTEGRATION_QUEUE queue;
        protected string routingKey;
        protected ReaderWriterLock sessionLock;
        /// <summary>
        /// Stays null when no branch in the constructor matches, for example a TEMP_SCHET on a
        /// queue that is not a FOLDER_QUEUE, or an MTR_SCHET_LPU or OMS_SCHET with a null queue.
        /// </summary>
        protected string folderPath;

        public SchetZapWorker(string threadName, SCHET ts, INTEGRATION_QUEUE queue, string routingKey)
            : base(threadName, null)
        {
            sessionLock = new ReaderWriterLock();
            schet = ts;
            this.routingKey = routingKey;
            this.queue = queue;
            // The TEMP_SCHET test comes first so that a temporary schet takes this branch even if
            // it also matches a later type test. The same order is kept in SaveSchetResult.
            if (ts is TEMP_SCHET)
            {
                FOLDER_QUEUE folderQueue = this.queue as FOLDER_QUEUE;
                // With separate users the schet's MCOD becomes a subfolder. For example, queue
                // path C:\in and MCOD 123 give C:\in\123.
                if (folderQueue != null && (bool)folderQueue.IsSeparateUser)
                {
                    folderPath = System.IO.Path.Combine(folderQueue.QueuePath.ToString(), ((TEMP_SCHET)ts).CODE_MO.MCOD.ToString());
                }
                else if (folderQueue != null)
                {
                    folderPath = folderQueue.QueuePath.ToString();
                }
            }
            else if (ts is MTR_SCHET_LPU || ts is OMS_SCHET)
            {
                // Here any non-null queue supplies its QueuePath, whatever its queue type.
                if (this.queue != null)
                {
                    folderPath = this.queue.QueuePath.ToString();
                }
            }
        }

        override protected bool TryGetWaitTime(out TimeSpan sleepTime)
        {
            sleepTime = waitTimeout;
            try
            {
                // The flag is switched off in the finally block, so it is reset whether
                // GeneralLoaderProcess returns normally or throws.
                TFOMS_Lib.Tools.SetBeforeProcessedInsuranceStatus(true);
                return GeneralLoaderProcess(this);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the method returns false, the thread
                // keeps running, and it retries after the same timeout.
                Logger.WriteException(ex.ToString(), "SchetZapItendificationHolder", LogLevel.Error);
            }
            finally
            {
                TFOMS_Lib.Tools.SetBeforeProcessedInsuranceStatus(false);
            }
            return false;
        }

        private bool SaveSchetResult()
        {
            EntityQuery __globalSimpleSetting = new EntityQuery("IES.SCHET_ZAP");
            ConditionGroup __Filter = new ConditionGroup();
            // Looks for SCHET_ZAP rows of this schet. The result depends only on whether any rows
            // exist.
            __Filter.Add(new FilterCondition(new Path(SCHET_ZAP.sipSchet, SCHET.siaSchetID), new ConstantValue(schet.SchetID.Value)));
            // For MTR_SCHET_LPU and OMS_SCHET, only rows whose parent schet has check status 2
            // count.
            if (schet is MTR_SCHET_LPU)
            {
                __Filter.Add(new FilterCondition(new Path(SCHET_ZAP.sipSchet, new EntityReference("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.sichALRITOCheckStatus), new ConstantValue(2)));
            }
            else if (schet is OMS_SCHET)
            {
                __Filter.Add(new FilterCondition(new Path(SCHET_ZAP.sipSchet, new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sichALRITOCheckStatusOMS), new ConstantValue(2)));
            }

            __globalSimpleSetting.Filter = __Filter;
            // With no matching rows the method returns true at once and changes no status. It also
            // skips SchetIdentificationHandler registration.
            if (__globalSimpleSetting.GetObjects().Count == 0)
            {
                return true;
            }
            if (schet is TEMP_SCHET)
            {

                #region TEMP_SCHET
                OMS_SCHET __baseSchet = (OMS_SCHET)schet;

                // The status goes to 4 and is saved before the stored processes start. It goes to
                // 1 only after they and the optional expertise step are done.
                __baseSchet.ALRITOCheckStatusOMS.SetValue(4);
                TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                Hashtable __Parameters = new Hashtable();
                __Parameters.Add("SchetID", IDHolder.gSchetID(schet)); /* Идентификтатор счета*/
                // Both stored processes get the same parameter table holding the schet ID. Each is
                // started and then recorded with AddStoredProcessInfo.
                RaldaVia.Common.Process __SetInsuranceStoredProcess = Process.ProcessFactory("sp_SetInsurance", __Parameters);
                ExtensionsMethods.StartStoredProcess(__SetInsuranceStoredProcess, true);
                TFOMS_Lib.Tools.AddStoredProcessInfo(__SetInsuranceStoredProcess);

                RaldaVia.Common.Process __SetInsuranceAfterCheckingStoredProcess = Process.ProcessFactory("sp_SetInsuranceByHistory", __Parameters);
                ExtensionsMethods.StartStoredProcess(__SetInsuranceAfterCheckingStoredProcess, true);
                TFOMS_Lib.Tools.AddStoredProcessInfo(__SetInsuranceAfterCheckingStoredProcess);

                // Bit test on the first company settings entry. For example, UseFunctions 20 gives
                // 20 & 16 = 16, so ExpertiseSchet is queued; a value of 4 gives 0, so it is
                // skipped.
                if ((Convert.ToInt32(CompanySettingsHolder.CurrentHolder.mEntities[0].UseFunctions) & 16) == 16)
                {
                    TFOMS_Lib.Tools.AddStoredProcessInfo(new Process("ExpertiseSchet", __baseSchet));
                }
                __baseSchet.ALRITOCheckStatusOMS.SetValue(1);
                TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                ExportSchetFiles(__baseSchet, folderPath, queue.ID.Value);
                #endregion
            }
            else if (schet is MTR_SCHET_LPU)
            {
                #region MTR_SCHET_LPU
                MTR_SCHET_LPU __baseSchet = (MTR_SCHET_LPU)schet;

                COMPANY_SETTINGS __companySettings = CompanySettingsHolder.CurrentHolder.mEntities[0];
                try
                {
                    // A null FullTFOMSCashiering counts as false. Both settings can apply in one
                    // pass; in that case status 6 is saved first and then overwritten by 3.
                    if (__companySettings.FullTFOMSCashiering != null && (bool)__companySettings.FullTFOMSCashiering)
                    {
                        __baseSchet.ALRITOCheckStatus.SetValue(6);
                        TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                        TFOMS_Lib.Tools.AddStoredProcessInfo(new Process("FullTFOMSCashiering", __baseSchet));
                    }
                    // Same mask test with bit 4. UseFunctions 20 gives 20 & 4 = 4, so the schet is
                    // set to status 3 and expertise is queued.
                    if ((Convert.ToInt32(__companySettings.UseFunctions) & 4) == 4)
                    {
                        __baseSchet.ALRITOCheckStatus.SetValue(3);
                        TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                        TFOMS_Lib.Tools.AddStoredProcessInfo(new Process("ExpertiseSchet", __baseSchet));
                    }
                }
                catch (Exception ex)
                {
                    // On any failure inside the try, status 5 is saved and the error is stored
                    // against the schet ID. The exception is then rethrown, so the answer, send
                    // and export steps below do not run.
                    __baseSchet.ALRITOCheckStatus.SetValue(5);
                    TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                    IXRARIX.Entities.ALRITO_ERROR.SaveCheckerExceptionSchetExpertise(__baseSchet.SchetID.Value, ex.ToString());
                    throw ex;
                }

                // Without file answers, check results are saved and sent between statuses 4 and 1.
                // With file answers the schet is left at status 8.
                if (!(bool)__companySettings.CopyAnswerByFile)
                {
                    __baseSchet.ALRITOCheckStatus.SetValue(4);
                    TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                    TFOMS_Lib.Tools.SendCheckResults(TFOMS_Lib.Tools.SaveSchetChecks(schet, null) as List<Guid>);
                    __baseSchet.ALRITOCheckStatus.SetValue(1);
                    TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                }
                else
                {
                    __baseSchet.ALRITOCheckStatus.SetValue(8);
                    TFOMS_Lib.Tools.SaveSchet(__baseSchet);
                }
                // A send failure is only logged, so the folder export below still runs.
                if (queue is RABBIT_QUEUE && !string.IsNullOrEmpty(routingKey))
                {
                    try
                    {
                        SendResults<MTR_SCHET_LPU>(Queues.QueueHolders.RabbitSchetOut, __baseSchet, queue as RABBIT_QUEUE, routingKey, null, "SchetOuterResult", null);
                    }
                    catch (Exception ex)
                    {
                        SimpleLogger.Log(ex.ToString());
                    }
                }
                MTR_SCHET_LPU __resultSchet = (MTR_SCHET_LPU)schet;
                // Export needs both a FOLDER_QUEUE and a folder resolved by the constructor.
                if (queue is FOLDER_QUEUE && folderPath != null)
                {
                    ExportSchetFiles(__resultSchet, folderPath, queue.ID.Value);
                }
                #endregion
            }
            else if (schet is OMS_SCHET)
            {
                #region OMS_SCHET
                // OMS branch: runs sp_AfterALRITOCheck with the schet ID, then sets status 1.
                System.Collections.Hashtable __Parameters = new System.Collections.Hashtable();
                __Parameters.Add("SchetID", IDHolder.gSchetID(schet)); /* Идентификтатор счета*/
                RaldaVia.Common.Process __AfterALRITOCheckStoredProcess = Process.ProcessFactory("sp_AfterALRITOCheck", __Parameters);
                ExtensionsMethods.StartStoredProcess(__AfterALRITOCheckStoredProcess, true);
                TFOMS_Lib.Tools.AddStoredProcessInfo(__AfterALRITOCheckStoredProcess);
                ((OMS_SCHET)schet).ALRITOCheckStatusOMS.SetValue(1);
                TFOMS_Lib.Tools.SaveSchet((OMS_SCHET)schet);
                #endregion
            }
            // Reached after every kind-specific branch completes, including schet kinds that match
            // none of them. Exceptions rethrown above skip it.
            SchetIdentificationHandler.Instance.Add(schet);
            return false;
        }

        public static void ExportSchetFiles(SCHET schet, string tempFolder, Guid guid)
        {
            // Replacing the attribute list before Load makes sure the file name, the MCOD and
            // C_OKATO1 are loaded before they are read below.
            schet.Attributes = new AttributeModel.AttributeList();
            schet.Attributes.Add(new Path(SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
            schet.Attributes.Add(new Path(new EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
            schet.Attributes.Add(new Path(new EntityReference("IES.MTR_SCHET"), MTR_SCHET.siaC_OKATO1));
            schet.Load();

            COMPANY_SETTINGS __companySettings = CompanySettingsHolder.CurrentHolder.mEntities[0];
            // The queue is looked up by ID in the first company settings entry. If it is not a
            // FOLDER_QUEUE, no files are written, but the temporary schet deletion at the end can
            // still happen.
            FOLDER_QUEUE folderQueue = __companySettings.GetQueueByID(guid) as FOLDER_QUEUE;

            string resultFolder = folderQueue != null ? folderQueue.QueuePath.ToString() : null;
            if (folderQueue != null && (bool)folderQueue.IsSeparateUser)
            {
                string mcod = string.Empty;
                string okato = string.Empty;
                // OMS schets use MCOD and MTR schets use C_OKATO1. When both are empty, output
                // stays in the queue root. The subfolder is created when missing.
                if (schet is OMS_SCHET)
                {
                    mcod = ((OMS_SCHET)schet).CODE_MO.MCOD.ToString();
                }
                else if (schet is MTR_SCHET)
                {
                    okato = ((MTR_SCHET)schet).C_OKATO1.ToString();
                }
                if (!string.IsNullOrEmpty(mcod))
                {
                    resultFolder = System.IO.Path.Combine(folderQueue.QueuePath.ToString(), mcod);
                    if (!System.IO.Directory.Exists(resultFolder))
                    {
                        System.IO.Directory.CreateDirectory(resultFolder);
                    }
                }
                else if (!string.IsNullOrEmpty(okato))
                {
                    resultFolder = System.IO.Path.Combine(folderQueue.QueuePath.ToString(), okato);
                    if (!System.IO.Directory.Exists(resultFolder))
                    {
                        System.IO.Directory.CreateDirectory(resultFolder);
                    }
                }
            }

            if (folderQueue != null && folderQueue.ResultFormats.Count > 0)
            {
                QueueResult queueResult = QueueProcess.BuildResult(schet, folderQueue, null, false);
                ExportRequest request = null;
                // In zip mode, request is created only here. All files go into one archive named
                // by queueResult.ZipName, which is written once after the loop. Otherwise each
                // file is written under its own key.
                if ((bool)folderQueue.ZipResults)
                {
                    request = new ExportRequest();
                    request.Archive = new ZipModel.ZipArchive();
                    request.Archive.FileName = queueResult.ZipName;
                }
                foreach (KeyValuePair<string, SingleResult> resultFile in queueResult.Files)
                {
                    if ((bool)folderQueue.ZipResults)
                    {
                        request.Archive.Files.Add(new FileAttachment(resultFile.Key, (byte[])resultFile.Value.File));
                    }
                    else
                    {
                        // File.WriteAllBytes overwrites any existing file with the same name.
                        System.IO.File.WriteAllBytes(System.IO.Path.Combine(resultFolder, resultFile.Key), (byte[])resultFile.Value.File);
                    }
                }
                if ((bool)folderQueue.ZipResults)
                {
                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(resultFolder, request.Archive.FileName), request.Archive.ToBytes());
                }
            }

            // Deletion depends only on the schet kind and the setting, not on whether any file was
            // written.
            if (schet is TEMP_SCHET && __companySettings.DeleteTempSchetAfterExport != null && (bool)__companySettings.DeleteTempSchetAfterExport)
            {
                TFOMS_Lib.Tools.DeleteSchet(schet);
            }
        }
    }
}
