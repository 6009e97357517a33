/*
 * Imports violations from a zip archive. Preparation does nothing and returns true, so all the
 * work happens in ImportExecute. ImportExecute unzips the content and, for each entry whose name
 * ends in ".xml" in any letter case, passes the root element's XML to the stored procedure
 * sp_LoadViolationsFromISZL, collecting load errors. Those errors go through FLK processing: a
 * failed result is stored as the process output and ends the import. Otherwise a QueueResult for
 * the load history's kernel id becomes the output. An archive with no entries leaves the output
 * unset and still reports status 100.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Xml;
using GEst.Common;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Entities.Common_Classes;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Extensions.BaseObject;
using Microsoft.Data.SqlClient;
using System.Data;

namespace IXRARIX.Server.Handlers.ImportDataHandlers {
    class ViolationsFromIszlProcessHandler : ImportDataHandler {
        public override List<ProcessKey> GetProcessKeys() {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey(IXRARIX.Entities.ImportProcesses.ViolationsFromIszl.Name, PROCESS_IMPORT_OBJECT._Entity));
            return result;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh) {
            return true;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh) {
            Action<int, string> sendStatus = this.GetStatusSender(process);

            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            byte[] content = this.GetContent(pio);

            process.SetProcesStatus(0, "Загрузка нарушений из ИСЗЛ");
            var dictFiles = UnZipFilesProcess.Run(content);
            if (dictFiles != null && dictFiles.Count > 0) {
                foreach (var item in dictFiles) {
                    // Entries with other extensions are skipped and never reach the database.
                    if (!item.Key.EndsWith(".XML", StringComparison.InvariantCultureIgnoreCase))
                        continue;
                    XmlDocument docInfoMedRo = new XmlDocument();
                    // With no resolver, Load does not fetch external resources such as DTDs
                    // referenced by the document.
                    docInfoMedRo.XmlResolver = null;
                    docInfoMedRo.Load(item.Value);

                    process.SetProcesStatus(10, "Загрузка нарушений...");
                    // Each XML entry gets its own error dictionary, so FLK below sees only that
                    // entry's errors.
                    Dictionary<string, string> LoadErrors = new Dictionary<string, string>();
                    List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                    // The whole document goes to the procedure as one non-Unicode string parameter
                    // named "xml".
                    parameters.Add(Parser.Current.CreateParameter("xml", docInfoMedRo.DocumentElement.OuterXml, DbType.AnsiString));
                    DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions {
                        Procedure = "sp_LoadViolationsFromISZL",
                        IsBulkMode = false,
                        Parameters = parameters.ToDictionary(p => p.ParameterName, p => p),
                        LoadErrors = LoadErrors,
                        FileName = pio.Filename.Value,
                        DataName = PAYMENT_ORDER_PACK_FILE._Entity,
                        Pio = pio,
                        StatusSender = sendStatus
                    });

                    // Определяем кодировку
                    Encoding encoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
                    // The encoding falls back to Windows-1251 when the parameter is missing or is
                    // not an Encoding.
                    var r = DataLoadUtils.FLKProcessing(null, lh, encoding, LoadErrors);
                    if (r != null && !r.Success) {
                        processOutput[process] = r;
                        process.SetProcesStatus(80, "Обнаружены ошибки...");
                        // Returning here skips the remaining entries and the final status of 100.
                        return;
                    }
                    // Возвращаем что все прошло успешно
                    var q = new QueueResult(lh.KernelId);
                    // Each successful entry overwrites the output, so with several XML entries
                    // only the last QueueResult remains.
                    processOutput[process] = q;
                }
            }
            process.SetProcesStatus(100, "Готово...");
        }
    }
}
