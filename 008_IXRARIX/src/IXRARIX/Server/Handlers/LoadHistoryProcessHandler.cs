/*
 * Re-imports the files stored in a load history. For LoadHistoryProcessImport, Prepare fetches the
 * history's file requests, entity and import record name. For each request with non-empty content,
 * it builds a PROCESS_IMPORT_OBJECT, loads the content into it and runs ImportDataProcess. The
 * handler also declares DirectSchetImportProcessHandler among its references.
 */
using System.Collections.Generic;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Processes;
using IXRARIX.Server.Handlers.ImportDataHandlers;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Processes;

namespace IXRARIX.Server.Handlers
{
    class LoadHistoryProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "LoadHistoryProcessHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            var result = new List<ProcessKey>();
            result.Add(new ProcessKey("LoadHistoryProcessImport"));
            return result;
        }

        /// <summary>
        /// Adds DirectSchetImportProcessHandler's key to whatever the base class already lists.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> result = base.GetReferences();
            result.Add(DirectSchetImportProcessHandler.Key);
            return result;
        }
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Any other process name falls through with no output set.
            switch (process.Name)
            {
                case "LoadHistoryProcessImport":
                    {
                        if (process.Object is LOAD_HISTORY lh)
                        {
                            lh.FetchAttributes.Add(new Path(LOAD_HISTORY.silFileLoadHistory, FILE_LOAD_HISTORY.sicFileRequests,
                                FILE.siaName));
                            lh.FetchAttributes.Add(new Path(LOAD_HISTORY.sipEntity, ENTITIES.sipSchema));
                            lh.FetchAttributes.Add(new Path(LOAD_HISTORY.sipEntity, ENTITIES.siaEntName));
                            lh.FetchAttributes.Add(new Path(LOAD_HISTORY.siaImportRecordName));
                            lh.Fetch(applypreload: false);
                            // A history with no file load history, or with zero file requests, is
                            // reported to the client as an error.
                            if (lh.FileLoadHistory != null &&
                                lh.FileLoadHistory.FileRequests.Count > 0)
                            {
                                var flh = lh.FileLoadHistory;
                                foreach (FILE_REQUEST fileReq in flh.FileRequests)
                                {
                                    var content = GetFileContentProcess.Run(fileReq);
                                    // A request whose content comes back empty is skipped silently
                                    // and gives no output.
                                    if (content.Length > 0)
                                    {
                                        var imp = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT");
                                        imp.Filename.Value = fileReq.Name.Value;
                                        imp.LoadFrom.Value = 0;
                                        imp.LoadType.Value = 0;
                                        // The import record is looked up by the process name saved
                                        // in the history, so the re-import goes through the same
                                        // import record as the original load.
                                        imp.ImportRecord = ImportRecordHolder.CurrentHolder
                                            .GetImportRecordByProcessName(lh.ImportRecordName.Value);
                                        imp.LoadFile(content, false);
                                        var qr = ImportDataProcess.RunWithDefaultDeployer(imp);
                                        // The output is overwritten on each file, so with several
                                        // requests only the last import's result remains.
                                        processOutput[process] = qr;
                                    }

                                }
                            }
                            else
                            {
                                throw new ClientInformationException(
                                    "История загрузок не содержит загруженного файла!");
                            }
                        }
                        else
                        {
                            throw new System.Exception("Объекты типа " + process.Object.GetType().FullName +
                                                       " не поддерживаются!");
                        }
                    }
                    break;
            }
        }
    }
}
