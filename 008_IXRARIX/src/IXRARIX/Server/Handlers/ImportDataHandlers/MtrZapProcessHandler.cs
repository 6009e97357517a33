/*
 * Loads an "MtrZapError" error file through the stored procedure sp_LoadMtrSchetZapErrors, and
 * ImportPrepare never blocks it. A .ZIP or .OMS file, in any letter case, is unpacked first, and
 * only the first extracted file is sent; any other file's bytes go in as they are. The content is
 * passed as the Xml parameter. On success no output is set. A SqlException of severity 15 or 16
 * becomes a QueueResult whose Tag carries the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXRARIX.Entities;
using RaldaVia.Common;
using GEst.Processes;
using GEst.Common;
using Microsoft.Data.SqlClient;
using System.IO;
using IXRARIX.Entities.Processes;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    class MtrZapProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            list.Add(new ProcessKey("MtrZapError", "IES.PROCESS_IMPORT_OBJECT"));
            return list;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            return true;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (PROCESS_IMPORT_OBJECT)process.Object;
            var content = pio.GetContent();

            //проверка файла на ZIP архив
            string ext = Path.GetExtension(pio.Filename.Value);
            if (string.Equals(ext, ".ZIP", StringComparison.InvariantCultureIgnoreCase) || string.Equals(ext, ".OMS", StringComparison.InvariantCultureIgnoreCase))
            {
                // Unpacks with the UTF-8 code page, then reads only the first value from the
                // extracted paths; any further entries are ignored.
                var attach_files = UnZipFilesProcess.Run(content, Encoding.UTF8.CodePage);
                content = System.IO.File.ReadAllBytes(attach_files.Values.First());
            }


            var dctErrs = new Dictionary<string, string>();
            try
            {
                ExecStoredProcedureProcess.Run("sp_LoadMtrSchetZapErrors", new Dictionary<string, object> { { "Xml", content } });
            }
            catch (SqlException sqlException)
            {
                var qr = new QueueResult(lh.KernelId);

                // Severity 16 means the file was not loaded and a check report is built; severity
                // 15 means it loaded with a warning message. Any other SqlException is rethrown
                // to the caller.
                if (sqlException.Class == 16)
                {
                    var flkfile = Path.GetFileNameWithoutExtension(pio.Filename.Value);
                    // For severity 16 an FLK error set is built from the message, named from the
                    // FLK file name for this object with its extension removed.
                    dctErrs = DataLoadUtils.ExceptionToFlk($"Файл ошибок не был загружен. Причина: {sqlException.Message}", Path.GetFileNameWithoutExtension(DataLoadUtils.GetFLKfileName("IES.MTR_SCHET_ZAP_ERROR", flkfile, pio)));
                    qr.Tag = $"Файл ошибок не был загружен. Причина: {sqlException.Message}";
                }
                else if (sqlException.Class == 15)
                {
                    qr.Tag = $"Файл ошибок загружен. {sqlException.Message}";
                }
                else
                {
                    throw;
                }

                // For severity 15 dctErrs is still empty, so only the Tag message goes into the
                // answer.
                FillAnswer(qr, dctErrs);

                processOutput[process] = qr;
            }
        }
    }
}
