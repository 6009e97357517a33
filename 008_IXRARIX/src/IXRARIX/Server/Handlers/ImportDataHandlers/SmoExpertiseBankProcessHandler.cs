/*
 * Loads an expertise bank file in two stages that share state through process data values.
 * ImportPrepare creates the archive file and its bank object, runs the format checks and stores
 * the parsed part list, bank and file under keys prefixed with the process name. ImportExecute
 * queues deletion of any earlier file with the same name and every row hanging from it. It then
 * feeds each parsed part to its procedure and saves the new file. The old rows are deleted only
 * after every part has passed its checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GEst.Common;
using GEst.Entities;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using RaldaVia.Common;
using BaseObject = GEst.Common.BaseObject;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    /// <summary>
    /// Imports an expertise-results bank file. Each part of the file is loaded through its own
    /// procedure, then any earlier load of a file with the same name is deleted.
    /// </summary>
    internal class SmoExpertiseBankProcessHandler : ImportDataHandler
    {
        /// <summary>
        /// Adds the "SmoExpertiseBank" key for PROCESS_IMPORT_OBJECT to the keys returned by the
        /// base class.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey("SmoExpertiseBank", IXRARIX.Entities.PROCESS_IMPORT_OBJECT._Entity));
            return result;
        }
    
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (IXRARIX.Entities.PROCESS_IMPORT_OBJECT) process.Object;

            var data = GetContent(pio);

            process.SetProcesStatus(0, "Загрузка сведений об исполнении по банку результатов экспертиз.");

            //Формируем архивный файл акта экспертизы и файл ответа.
            var smoExpertiseBankFile = (SMO_EXPERTISE_BANK_FILE)BaseObject.GetInstance(SMO_EXPERTISE_BANK_FILE._Entity, true);

            smoExpertiseBankFile.Name.Value = pio.Filename.Value;
            smoExpertiseBankFile.SetContent(pio.GetContent(), null);

            var seb = (SMO_EXPERTISE_BANK)smoExpertiseBankFile.Apartment.GetInstance(SMO_EXPERTISE_BANK._Entity, true);
            seb.DropIsNewFlag();

            smoExpertiseBankFile.SmoExpertiseBank = seb;

            process.SetProcesStatus(10, "Проведение ФЛК контроля...");

            var cells = new Dictionary<string, string>();
            var fileList = new List<LoadFileData>();
            // The file object's DataName, rather than an entity name, tells LoadFiles what kind of
            // data to expect; fileList gets one entry per part to load.
            var flcReturn = DataLoadUtils.LoadFiles(pio.Filename.Value, data, fileList, cells,
                smoExpertiseBankFile.DataName, pio);

            var encoding = (process.GetParameter("FlkFileOutputEncodingParam") as Encoding) ??
                           IesConst.Encoding.Windows1251;

            // A null qr counts as passing; only an explicit failure stops the load and stores the
            // check result as the output.
            var qr = DataLoadUtils.FLKProcessing(string.Empty, lh, encoding, flcReturn);

            if (qr != null && !qr.Success)
            {
                processOutput[process] = qr;
                return false;
            }

            // ImportExecute casts these three values back under the same keys, so the key strings
            // and types must stay in step.
            process.SetDataValue(process.Name + "_load_files", fileList);
            process.SetDataValue(process.Name + "_SMO_EXPERTISE_BANK", seb);
            process.SetDataValue(process.Name + "_SMO_EXPERTISE_BANK_FILE", smoExpertiseBankFile);

            return true;
        }
    
        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            process.SetProcesStatus(30, "Загрузка сведений об исполнении по банку результатов экспертиз...");

            var fileList = (List<LoadFileData>) process.GetDataValue(process.Name + "_load_files");
            var seb = (SMO_EXPERTISE_BANK) process.GetDataValue(process.Name + "_SMO_EXPERTISE_BANK");
            var smoExpertiseBankFile = (SMO_EXPERTISE_BANK_FILE) process.GetDataValue(process.Name + "_SMO_EXPERTISE_BANK_FILE");

            var records = new Dictionary<string, string>();

            var pio = (IXRARIX.Entities.PROCESS_IMPORT_OBJECT) process.Object;

            var statusSender = GetStatusSender(process);

            //Если в списке загрузок в списке есть запись с более старой загрузкой то - чистим после успешной загрузки
            var q = new Query(SMO_EXPERTISE_BANK_FILE._Entity);

            var c = new Criteria
            {
                new Criterion(new Path(RaldaVia.Entities.FILE.siaName), new ConstOperand(pio.Filename.Value))
            };
            q.Condition = c;
            q.ReturnAttributes.Add(RaldaVia.Entities.FILE.siaFileID);
            q.IsolationLevel = IsolationLevel.ReadUncommitted;
            q.Top = 1;

            var fileResult = q.Run();

            // p3 stays null when no earlier file exists, and the final run is then skipped.
            Process p3 = null;
            if (fileResult.Count > 0)
            {
                p3 = new Process("BLANK_PROCESS");
                p3.NeedTransaction = true;
                p3.DisableSorting = true;
                p3.DisableMoving = true;

                var f = (SMO_EXPERTISE_BANK_FILE) fileResult[0];
                q = new Query(SMO_EXPERTISE_BANK._Entity);
                c = new Criteria
                {
                    new Criterion(new Path(SMO_EXPERTISE_BANK.silSmoExpertiseBankFile, RaldaVia.Entities.FILE.siaFileID),
                        new ConstOperand(f.FileID.Value))
                };
                q.Condition = c;
                q.ReturnAttributes.Add(SMO_EXPERTISE_BANK.siaSmoExpertiseBankID);
                fileResult = q.Run();

                // Deletions are queued in this order: the file first, then for each bank each
                // item's case links before that item, and all items before the bank.
                p3.Add(DeleteProcess.Create(f));

                foreach (SMO_EXPERTISE_BANK seb2 in fileResult)
                {
                    q = new Query(SMO_BANK_ITEM._Entity);
                    c = new Criteria
                    {
                        new Criterion(new Path(SMO_BANK_ITEM.sipSmoExpertiseBank),
                            new ConstOperand(seb2.SmoExpertiseBankID.Value))
                    };
                    q.Condition = c;
                    var bitems = q.Run();

                    foreach (SMO_BANK_ITEM bitem in bitems)
                    {
                        q = new Query(SMO_BANK_SCHET_SLUCH._Entity);
                        c = new Criteria
                        {
                            new Criterion(new Path(SMO_BANK_SCHET_SLUCH.sipSmoBankItem),
                                new ConstOperand(bitem.SmoBankItemID.Value))
                        };
                        q.Condition = c;
                        var bsccts = q.Run();

                        foreach (SMO_BANK_SCHET_SLUCH bcct in bsccts)
                        {
                            p3.Add(DeleteProcess.Create(bcct));
                        }

                        p3.Add(DeleteProcess.Create(bitem));
                    }

                    p3.Add(DeleteProcess.Create(seb2));
                }
            }


            // Each part runs its own procedure (_procedureName) with the bank id, its XML as an
            // AnsiString and the worker id.
            foreach (LoadFileData lfd in fileList)
            {
                var functionParameters = new List<IDbDataParameter>();
                functionParameters.Add(Parser.Current.CreateParameter(seb.SmoExpertiseBankID.Description, "SmoExpertiseBankID", seb.SmoExpertiseBankID.Value));
                functionParameters.Add(Parser.Current.CreateParameter("xml", lfd._xml, DbType.AnsiString));
                // When no current worker is set, the Worker parameter is sent as a DBNull Guid.
                functionParameters.Add(LocalConfiguration.CurrentWorker != null
                    ? Parser.Current.CreateParameter(LocalConfiguration.CurrentWorker.WorkerID.Description, "Worker",
                        LocalConfiguration.CurrentWorker.WorkerID.Value)
                    : Parser.Current.CreateParameter("Worker", DBNull.Value, DbType.Guid));

                var opts = new DataLoadUtils.DBLoadRunOptions
                {
                    Procedure = lfd._procedureName,
                    IsBulkMode = false,
                    Parameters = functionParameters.ToDictionary(p => p.ParameterName, p => p),
                    LoadErrors = records,
                    FileName = pio.Filename.Value,
                    DataName = smoExpertiseBankFile.DataName,
                    Pio = pio,
                    StatusSender = statusSender
                };
                DataLoadUtils.DBLoadRun(opts);

                var encoding = (process.GetParameter("FlkFileOutputEncodingParam") as Encoding) ??
                               IesConst.Encoding.Windows1251;

                var qr2 = DataLoadUtils.FLKProcessing(string.Empty, lh, encoding, records);

                // The first failed part ends the import: the new file is not saved and p3 does not
                // run, so the earlier load stays in place.
                if (qr2 != null && !qr2.Success)
                {
                    processOutput[process] = qr2;
                    return;
                }
            }

            // The new file is saved before the old rows are deleted, and p3 performs those
            // deletions in its own transaction.
            smoExpertiseBankFile.Save();

            if (p3 != null)
                p3.Run();

            // FillAnswer builds the reply from the errors collected across all parts.
            processOutput[process] = FillAnswer(new QueueResult(lh.KernelId), records);

            process.SetProcesStatus(100, "Готово...");
        }
    }
}
