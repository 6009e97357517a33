/*
 * Unpacks an uploaded archive for the "ImportPackageUnzipProcess" process and returns the unpacked
 * files as the result without loading any of them. ImportPrepare does all the work: it unpacks the
 * archive at the object's FilePath and maps each entry name to a file-path SingleResult. That map
 * and the archive name go into a successful QueueResult. The method always returns false.
 */
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class ImportPackageUnzipProcessHandler : ImportDataHandler
    {
        /// <summary>
        /// Component key under which this handler is identified.
        /// </summary>
        public static readonly RaldaVia.Common.ComponentKey Key = new RaldaVia.Common.ComponentKey("IES", "ImportPackageUnzipProcessHandler");


        public override List<ProcessKey> GetProcessKeys()
        {
            var keyList = base.GetProcessKeys();
            keyList.Add(new ProcessKey("ImportPackageUnzipProcess", "IES.PROCESS_IMPORT_OBJECT"));
            return keyList;
        }
        internal override bool ImportPrepare(RaldaVia.Common.Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            // Данная реализация предназначена для распаковки ZIP без проверок, поэтому ImportExecute не нужен, так как все выполняется в ImportPrepare.
            if (process.Object is PROCESS_IMPORT_OBJECT processImportObject && !processImportObject.Filename.IsEmpty && !processImportObject.FilePath.IsEmpty)
            {
                // Unpacks from the stored file path, not from content bytes.
                IEnumerable<KeyValuePair<string, string>> unzipProcessResult = UnZipFilesProcess.Run(processImportObject.FilePath.Value); // пытаемся распаковать весь архив

                Dictionary<string, SingleResult> createdFilesOnStorage = new Dictionary<string, SingleResult>();
                if (unzipProcessResult != null)
                {
                    foreach (KeyValuePair<string, string> unzippedFile in unzipProcessResult)
                    {
                        // Dictionary.Add throws if two entries share a name.
                        createdFilesOnStorage.Add(unzippedFile.Key, new SingleResult(unzippedFile.Value, SingleResult.SRType.FileWithPath)); // формируем набор файлов, распакованных из архива
                    }
                }
                // Success is set even when the unpack yields no entries.
                QueueResult res = new QueueResult(lh.KernelId) { Success = true, Files = createdFilesOnStorage, ZipName = processImportObject.Filename.Value }; // кладем их в ответ
                processOutput[process] = res;
            }
            // Returns false for every input, including when no output was set because the object,
            // file name or path was missing.
            return false;
        }


    }
}
