/*
 * Imports a file into a schet entity in two phases for whichever process this handler receives.
 * ImportPrepare detects and unpacks the content, builds the schet, runs FLK checks and the XML
 * load, and saves the schet unless the data is marked additional. It hands the schet and its
 * common data to ImportExecute through process data keyed by process name. ImportExecute then
 * returns the schet unprocessed, runs identification, or runs optional expertise and builds the
 * response. The catch hooks attach the raw file to the load history as an error file, and the
 * finalize hooks set the load result codes.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities.Processes.Expertise;
using IXRARIX.Processes;
using IXRARIX.Server.Handlers.SchetLoadXml;
using ZENDATRA.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class DirectSchetImportProcessHandler : SchetImportProcessHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "DirectSchetImportProcessHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("TempSchetImport", "IES.PROCESS_IMPORT_OBJECT"));
            result.Add(new ProcessKey("OmsSchetImport", "IES.PROCESS_IMPORT_OBJECT"));
            result.Add(new ProcessKey("MtrSchetOutImport", "IES.PROCESS_IMPORT_OBJECT"));
            result.Add(new ProcessKey("DispSchetImport", "IES.PROCESS_IMPORT_OBJECT"));
            result.Add(new ProcessKey("MtrSchetLpuImport", "IES.PROCESS_IMPORT_OBJECT"));
            result.Add(new ProcessKey("FmoSchetImport", "IES.PROCESS_IMPORT_OBJECT"));
            result.Add(new ProcessKey("MtrSchetInImport", "IES.PROCESS_IMPORT_OBJECT"));
            result.Add(new ProcessKey("CovidSchetImport", "IES.PROCESS_IMPORT_OBJECT"));

            return result;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

            byte[] fileContent;
            List<System.Security.Cryptography.Pkcs.SignedCms> signs;
            // ContentDetect returns the content to load and fills signs, which InitSchet receives
            // below.
            fileContent = DataLoadUtils.ContentDetect(pio, out signs);
            ImportDataProcess.LoadFrom loadFrom = (ImportDataProcess.LoadFrom)pio.LoadFrom.Value;
            var statusSender = GetStatusSender(process);

            SCHET_LOAD_HISTORY loadHistory = (SCHET_LOAD_HISTORY)lh;
            process.SetProcesStatus(0, "Загрузка счета...");
            SCHET schet = null;
            string fileName = pio.Filename.Value.ToUpper();
            Dictionary<string, string> schetCommonData = new Dictionary<string, string>();
            List<LoadFileData> loadFiles = new List<LoadFileData>();

            bool isAdditional = false;

            process.SetProcesStatus(10, "Проведение ФЛК контроля...");
            schet = DataLoadUtils.InitSchet(pio, signs);
            loadHistory.Schet.Value = schet.SchetID.Value;
            loadHistory.ObjectID.Value = schet.SchetID.Value;
            List<Guid> attachFiles = new List<Guid>();

            // LoadFiles fills loadFiles, schetCommonData and attachFiles from the content. The
            // partOfNames it returns is used by both the FLK processing and the failure documents
            // below.
            Dictionary<string, string> partOfNames = DataLoadUtils.LoadFiles(fileName, fileContent, loadFiles, schetCommonData, schet.DataName, pio, attachFiles, loadHistory);

            DataLoadUtils.UpdateSchetLoadHistory(loadHistory, schetCommonData);


            // Falls back to IesConst.Encoding.Windows1251 when the process parameter is absent or
            // is not an Encoding.
            Encoding flkEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
            QueueResult flkResult = DataLoadUtils.FLKProcessing(DataLoadUtils.GetPartOfPathSchet(schet.DataName, schetCommonData), loadHistory, flkEncoding, partOfNames);

            // A null result counts as passed; only an explicit unsuccessful result stops the
            // import. In that case the method returns false with the FLK result as output, and
            // each partOfNames entry is stored as an FLK document whose text is encoded with
            // IesConst.Encoding.Windows1251, whatever flkEncoding is.
            if (flkResult != null && !flkResult.Success)
            {
                processOutput[process] = flkResult;
                foreach (var part in partOfNames)
                {
                    FLK_DOCUMENT initDoc = (FLK_DOCUMENT)loadHistory.FlkDocuments.AddNewChild();
                    Utils.CreateDocument(initDoc, part.Key, IesConst.Encoding.Windows1251.GetBytes(part.Value));
                }
                loadHistory.LoadResult.Value = 2;//no load
                loadHistory.FileLoadResult.Value = 1;
                return false;
            }

            // The body is empty because only the out argument matters. A missing key or unparsable
            // text leaves isAdditional false, so "True" gives true and "yes" gives false.
            if (schetCommonData.TryGetValue("IsAdditional", out var isAd) && bool.TryParse(isAd, out isAdditional))
            {
            }

            // SchetLoadXML receives everything gathered so far. Its failure is handled like an FLK
            // failure, except that the output is its own result.
            QueueResult errs = DataLoadUtils.SchetLoadXML(new SchetLoadData(schet, loadHistory, schetCommonData, loadFiles, partOfNames, fileName, attachFiles, pio, statusSender), null);
            if (errs != null && !errs.Success)
            {
                processOutput[process] = errs;
                foreach (var part in partOfNames)
                {
                    FLK_DOCUMENT initDoc = (FLK_DOCUMENT)loadHistory.FlkDocuments.AddNewChild();
                    Utils.CreateDocument(initDoc, part.Key, IesConst.Encoding.Windows1251.GetBytes(part.Value));
                }
                loadHistory.FileLoadResult.Value = 1;
                loadHistory.LoadResult.Value = 2;//no load
                return false;
            }

            // Only a non-additional schet is saved. An additional one is dropped, so ImportExecute
            // receives null under the _SCHET key.
            if (!isAdditional)
            {
                schet.Save();
                loadHistory.LoadResult.Value = 0;//no errors
            }
            else
            {
                schet = null;
                loadHistory.LoadResult.Value = 3;//additional
            }

            // The DropIsLoadingflag process runs unless the IsLongSchetWait company setting is
            // true.
            if (!CompanySettingsProcess.GetBoolParamValue("IsLongSchetWait"))
            {
                Process dropFlag = new Process("DropIsLoadingflag");
                dropFlag.Run();
            }
            // These two keys are the only link to ImportExecute, which casts the values back to
            // SCHET and Dictionary.
            process.SetDataValue(process.Name + "_SCHET", schet);
            process.SetDataValue(process.Name + "_schet_data", schetCommonData);

            return true;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            ImportDataProcess.LoadFrom loadFrom = (ImportDataProcess.LoadFrom)pio.LoadFrom.Value;
            var schet = (SCHET)process.GetDataValue(process.Name + "_SCHET");
            Dictionary<string, string> schetCommonData = (Dictionary<string, string>)process.GetDataValue(process.Name + "_schet_data");
            bool isAdditional = false;
            // isAdditional is recomputed from the same common data, so it agrees with the value
            // ImportPrepare used.
            if (schetCommonData.TryGetValue("IsAdditional", out var isAd) && bool.TryParse(isAd, out isAdditional))
            {
            }

            var queue = GetIntegrationQueue(pio);

            // For TempSchetImport, only the SdRouting, FileSystem and MailBox sources return
            // early; any other source falls through to the common handling below.
            if (pio.ImportRecord.ProcessName.Value.Equals("TempSchetImport"))
            {
                //Вернуть без обработки
                if (loadFrom == ImportDataProcess.LoadFrom.SdRouting)
                {
                    QueueResult res = new QueueResult(lh.KernelId);
                    // With SdRouting, the schet content is returned as an OMS schet XML file under
                    // the original file name and the stored schet is deleted. For an additional
                    // import the schet is null, and the result carries no file.
                    if (schet != null)
                    {
                        res.Files.Add(pio.Filename.Value, new SingleResult(DataLoadUtils.GetOmsSchetContent((OMS_SCHET)schet), SingleResult.SRType.OmsSchetXML));
                        schet.Delete();
                    }
                    processOutput[process] = res;
                    return;
                }
                //Отправить пользователю
                else if (loadFrom == ImportDataProcess.LoadFrom.FileSystem || loadFrom == ImportDataProcess.LoadFrom.MailBox)
                {
                    // Returns without setting an output for the process. Unlike the
                    // MtrSchetLpuImport branch, the routing key is passed whatever the source.
                    IdentificationProcess.Run(schet, queue.IntegrationQueueID.Value.ToString(), pio.RoutingKey.Value);
                    return;
                }
            }

            if (pio.ImportRecord.ProcessName.Value.Equals("MtrSchetLpuImport") && queue != null)
            {
                process.SetProcesStatus(80, "Обработка...");
                // The routing key is passed only for Rabbit sources; otherwise null is passed.
                IdentificationProcess.Run(schet, queue.IntegrationQueueID.Value.ToString(), loadFrom == ImportDataProcess.LoadFrom.Rabbit ? pio.RoutingKey.Value : null);
                process.SetProcesStatus(100, "Готово...");
            }
            else
            {
                // Additional imports skip this block. Because ImportPrepare stores a non-null
                // schet only when the import is not additional, schet is non-null here for
                // DataName and the casts below.
                if (!isAdditional)
                {
                    try
                    {
                        var cs = CompanySettingsHolder.CurrentHolder.GetValues()[0];

                        if (NeedExpertise(cs, schet.DataName))
                        {
                            process.SetProcesStatus(80, "Проведение контроля МЭК...");
                            ExpertiseSchetProcess.Run(schet);
                        }

                        // For OmsSchetImport, the check status is set to 1 after a successful
                        // expertise, or when none was needed. It is set to 3 in the catch before
                        // the exception is rethrown, so a failure is still recorded on the saved
                        // schet.
                        if (pio.ImportRecord.ProcessName.Value.Equals("OmsSchetImport"))
                        {
                            OMS_SCHET oms = (OMS_SCHET)schet;
                            oms.ALRITOCheckStatusOMS.Value = 1;
                            oms.Save();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (pio.ImportRecord.ProcessName.Value.Equals("OmsSchetImport"))
                        {
                            OMS_SCHET oms = (OMS_SCHET)schet;
                            oms.ALRITOCheckStatusOMS.Value = 3;
                            oms.Save();
                        }
                        throw ex;
                    }

                }
                process.SetProcesStatus(95, "Формирование ответов...");
                // A response is generated only when there is a queue and the schet is not
                // additional. Otherwise the output is an empty QueueResult carrying the schet,
                // which is null for an additional import.
                if (queue != null && !isAdditional)
                {
                    var queryRes = SupportProcess.GenerateResponseRun(schet, queue, lh);
                    // Only file-system and mailbox sources get a PartOfPath, which is derived from
                    // the schet's data name and common data.
                    if (loadFrom == ImportDataProcess.LoadFrom.FileSystem || loadFrom == ImportDataProcess.LoadFrom.MailBox)
                    {
                        queryRes.PartOfPath = DataLoadUtils.GetPartOfPathSchet(schet.DataName, schetCommonData);
                    }
                    queryRes.obj = schet;
                    processOutput[process] = queryRes;
                }
                else
                {
                    processOutput[process] = new QueueResult(lh.KernelId) { obj = schet };
                }

                process.SetProcesStatus(100, "Готово...");
            }
        }


        /// <summary>
        /// Builds an error file in the load history's apartment from the file name and the raw
        /// import content, and attaches it as ErrorSchetFile; ExecuteCatch does the same.
        /// </summary>
        internal override void PrepareCatch(Process process, LOAD_HISTORY lh, Exception ex)
        {
            base.PrepareCatch(process, lh, ex);

            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

            ERROR_SCHET_FILE errSchet = (ERROR_SCHET_FILE)lh.Apartment.GetInstance("IES.ERROR_SCHET_FILE", true);
            errSchet.Name.Value = pio.Filename.Value;
            errSchet.FileName.Value = pio.Filename.Value;
            errSchet.SetContent(pio.GetContent());
            ((SCHET_LOAD_HISTORY)lh).ErrorSchetFile = errSchet;
        }

        internal override void PrepareFinalize(Process process, LOAD_HISTORY lh)
        {
            base.PrepareFinalize(process, lh);
            SCHET_LOAD_HISTORY slh = (SCHET_LOAD_HISTORY)lh;
            // An error description counts only if it was edited and is not empty; then both result
            // codes become 1. Otherwise an edited LoadResult sets FileLoadResult to 0 whatever it
            // held before. For example, with LoadResult 2, FileLoadResult 1 and no error
            // description, FileLoadResult ends at 0.
            if (slh.ErrorDescription.WasEdited && !slh.ErrorDescription.IsEmpty)
            {
                slh.LoadResult.Value = 1;
                slh.FileLoadResult.Value = 1;
            }
            else
            {
                if (slh.LoadResult.WasEdited)
                {
                    slh.FileLoadResult.Value = 0;
                }
            }
        }

        internal override void ExecuteCatch(Process process, LOAD_HISTORY lh, Exception ex)
        {
            base.ExecuteCatch(process, lh, ex);
            SCHET_LOAD_HISTORY slh = (SCHET_LOAD_HISTORY)lh;

            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

            ERROR_SCHET_FILE errSchet = (ERROR_SCHET_FILE)slh.Apartment.GetInstance("IES.ERROR_SCHET_FILE", true);
            errSchet.Name.Value = pio.Filename.Value;
            errSchet.FileName.Value = pio.Filename.Value;
            errSchet.SetContent(pio.GetContent());
            slh.ErrorSchetFile = errSchet;
        }

        internal override void ExecuteFinalize(Process process, LOAD_HISTORY lh)
        {
            base.ExecuteFinalize(process, lh);
            SCHET_LOAD_HISTORY slh = (SCHET_LOAD_HISTORY)lh;
            // Unlike PrepareFinalize, any edit of the error description sets both codes to 1, even
            // when the description is empty.
            if (slh.ErrorDescription.WasEdited)
            {
                slh.LoadResult.Value = 1;
                slh.FileLoadResult.Value = 1;
            }
            else
            {
                if (slh.LoadResult.WasEdited)
                {
                    slh.FileLoadResult.Value = 0;
                }
            }
            // sp_SetLoadErrors receives the load history key as SLHID. It runs in a transaction
            // under the IsolatedSaveConnectionName connection context, which the using block
            // disposes after the call.
            var ht = new System.Collections.Hashtable();
            ht.Add("SLHID", slh.PrimaryKey);
            Process pr = ExecStoredProcedureProcess.Create("sp_SetLoadErrors", ht);
            pr.NeedTransaction = true;
            using (Parser.GetConnectionContext("IsolatedSaveConnectionName", false))
            {
                pr.Run();
            }
        }

        /// <summary>
        /// Returns false only when the data name is one of the four listed types and its flag bit
        /// is clear in DoExpertise; any other data name always gets expertise. For example, with
        /// only the Oms bit set, IES.OMS_SCHET gets expertise, IES.TEMP_SCHET does not, and an
        /// unlisted type does.
        /// </summary>
        private bool NeedExpertise(COMPANY_SETTINGS cs, string dataName)
        {
            if (dataName == "IES.OMS_SCHET" && (cs.DoExpertise.Value & (int)SchetExpertiseOpt.Oms) != (int)SchetExpertiseOpt.Oms)
            { return false; }
            else if (dataName == "IES.MTR_SCHET_LPU" && (cs.DoExpertise.Value & (int)SchetExpertiseOpt.OutLpu) != (int)SchetExpertiseOpt.OutLpu)
            { return false; }
            else if (dataName == "IES.MTR_SCHET_IN" && (cs.DoExpertise.Value & (int)SchetExpertiseOpt.InputMo) != (int)SchetExpertiseOpt.InputMo)
            { return false; }
            else if (dataName == "IES.TEMP_SCHET" && (cs.DoExpertise.Value & (int)SchetExpertiseOpt.Temp) != (int)SchetExpertiseOpt.Temp)
            { return false; }

            return true;
        }
    }
}
