/*
 * Loads GIS protocol files for the "GisProtocolDownload" process through sp_GisProtocolLoad.
 * ImportPrepare does nothing, so ImportExecute picks the path from the upload's extension. .ZIP
 * and .OMS uploads are unpacked and every entry is sent as binary with its entry name. An .XML
 * upload is sent as is under its name without the extension. Errors go into one shared dictionary
 * and are FLK-checked once per branch; a failure returns with the FLK result as output. Otherwise,
 * including for any other extension or an empty archive, the output is FillAnswer over a
 * QueueResult and the error dictionary.
 */
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using IXRARIX.Entities.Common_Classes;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class GisProtocolDownloadProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var keyList = base.GetProcessKeys();
            keyList.Add(new ProcessKey("GisProtocolDownload", "IES.PROCESS_IMPORT_OBJECT"));
            return keyList;
        }
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            return true;
        }

        internal override void ImportExecute(RaldaVia.Common.Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (PROCESS_IMPORT_OBJECT)process.Object;

            byte[] content = base.GetContent(pio);
            var sender = this.GetStatusSender(process);

            process.SetProcesStatus(0, "Загрузка протокола ГИС");
            var LoadErrors = new Dictionary<string, string>();
            // For example, "prot_01.zip" gives "prot_01", which is used as the load's FileName in
            // both branches and as the procedure's FileName in the XML branch.
            string realFileName = System.IO.Path.GetFileNameWithoutExtension(pio.Filename.Value);
            string ext = System.IO.Path.GetExtension(pio.Filename.Value).ToUpper();
            if (string.Equals(ext, ".ZIP", System.StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(ext, ".OMS", System.StringComparison.InvariantCultureIgnoreCase))
            {
                // Each unpacked item maps an entry name to a file path that is read below.
                var files = UnZipFilesProcess.Run(content);
                // An empty or failed unpack skips loading and the FLK check and falls through to
                // the success answer.
                if (files != null && files.Count > 0)
                {
                    foreach (var item in files)
                    {
                        // Entries are not filtered by extension, so every file in the archive is
                        // read whole and sent to the procedure.
                        var xmlData =  System.IO.File.ReadAllBytes(item.Value);
                        var parameters = new List<System.Data.IDbDataParameter>();
                        // Inside an archive, the procedure gets the entry's own name rather than
                        // the archive's name.
                        parameters.Add(GEst.Parsing.Parser.Current.CreateParameter("FileName", item.Key, System.Data.DbType.AnsiString));
                        parameters.Add(GEst.Parsing.Parser.Current.CreateParameter("Xml", xmlData, System.Data.DbType.Binary));
                        DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions
                        {
                            Procedure = "sp_GisProtocolLoad",
                            IsBulkMode = false,
                            Parameters = parameters.ToDictionary(p => p.ParameterName, p => p),
                            LoadErrors = LoadErrors,
                            FileName = realFileName,
                            DataName = "IES.MTR_SCHET_PROTOCOL",
                            Pio = pio,
                            StatusSender = sender
                        });
                    }
                    var encoding = process.GetParameter("FlkFileOutputEncodingParam") as System.Text.Encoding ?? IesConst.Encoding.Windows1251; // загрузка
                    // The check covers the errors of all entries together, after the loop.
                    var loadResult = DataLoadUtils.FLKProcessing(null, lh, encoding, LoadErrors);
                    if (loadResult != null && !loadResult.Success)
                    {
                        processOutput[process] = loadResult;
                        return;
                    }
                }
            }
            else if (string.Equals(ext, ".XML", System.StringComparison.InvariantCultureIgnoreCase))
            {
                var parameters = new List<System.Data.IDbDataParameter>();
                parameters.Add(GEst.Parsing.Parser.Current.CreateParameter("FileName", realFileName, System.Data.DbType.AnsiString));
                // The raw uploaded bytes are passed without parsing.
                parameters.Add(GEst.Parsing.Parser.Current.CreateParameter("Xml", content, System.Data.DbType.Binary));
                DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions
                {
                    Procedure = "sp_GisProtocolLoad",
                    IsBulkMode = false,
                    Parameters = parameters.ToDictionary(p => p.ParameterName, p => p),
                    LoadErrors = LoadErrors,
                    FileName = realFileName,
                    DataName = "IES.MTR_SCHET_PROTOCOL",
                    Pio = pio,
                    StatusSender = sender
                });
                var encoding = process.GetParameter("FlkFileOutputEncodingParam") as System.Text.Encoding ?? IesConst.Encoding.Windows1251; // загрузка
                var loadResult = DataLoadUtils.FLKProcessing(null, lh, encoding, LoadErrors);
                if (loadResult != null && !loadResult.Success)
                {
                    processOutput[process] = loadResult;
                    return;
                }
            }
            // Reached on success, on an empty archive and on an unrecognised extension; in the
            // last two cases nothing was loaded.
            var res = new QueueResult(lh.KernelId);
            processOutput[process] = FillAnswer(res, LoadErrors);
            process.SetProcesStatus(100, "Готово...");
        }
    }
}
