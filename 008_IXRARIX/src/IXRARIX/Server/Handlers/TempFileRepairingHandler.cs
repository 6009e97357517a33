/*
 * Returns a usable path for a temporary file named in a process request. If the file at the given
 * path exists, that path is returned unchanged. Otherwise, when the diagram setting is on, it gets
 * a fresh path from the temp file holder, downloads the file by its ID from the diagram client
 * into it, and returns the new path. Initialize must run before Prepare, because it resolves the
 * holder that Prepare uses. The result is stored in processOutput under the process.
 */
using System;
using System.IO;
using System.Collections.Generic;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using RaldaVia.Common;
using RaldaVia.Tools;
using RaldaVia.Server;

namespace IXRARIX.Server.Handlers
{
   
    internal class TempFileRepairingHandler : BaseHandler
    {
        /// <summary>
        /// nameof makes the process name the constant's own identifier.
        /// </summary>
        public const string RepairTempFileProcess = nameof(RepairTempFileProcess);


        private ComponentInfo _tempFileHolder;


        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            // Resolved once here, so Prepare can fail if it is called before Initialize.
            _tempFileHolder = info.Provider.GetComponentInfo(Holders.TempFileHolder.Key);
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey>
            {
                new ProcessKey(RepairTempFileProcess, null)
            };
        }

        public override IList<ComponentKey> GetReferences()
        {
            var list = base.GetReferences();
            // Adds the holder used in Prepare and a settings holder to the base dependencies.
            list.Add(Holders.TempFileHolder.Key);
            list.Add(new ComponentKey("IES", "CompanySettingsHolder"));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Any other process name is ignored and leaves no output.
            switch (process.Name)
            {
                case RepairTempFileProcess:
                    {
                        string tempFilePath = (string)process.GetParameterValue("FilePath");
                        Guid fileID = (Guid)process.GetParameterValue("ID");

                        // Only a missing file is restored; an existing path is passed through as
                        // is.
                        if (!System.IO.File.Exists(tempFilePath))
                        {
                            if (!CompanySettingsProcess.GetBoolParamValue("IsUsingDiagram"))
                                throw new Exception("Процесс восстановления временного файла не может быть вызван, потому что программой не используется Бизнес-Диаграмма!");

                            string newTempFilePath = _tempFileHolder.Get<Holders.TempFileHolder>().GetFile();

                            // The stream is closed before the new path is returned, so the
                            // downloaded content is complete on disk.
                            using (Stream tempFileStream = System.IO.File.OpenWrite(newTempFilePath))
                            {
                                try
                                {
                                    Server.ProcessDiagram.ComponentsDiagram.Current.Thread.Client.LoadFile(fileID, tempFileStream);
                                }
                                catch (Exception exc)
                                {
                                    // Wraps the failure with the file ID while keeping the
                                    // original exception as the inner one.
                                    throw new Exception($"Не удалось получить файл с ID = {fileID} из Бизнес-Диаграммы, чтобы восстановить временный файл!", exc);
                                }
                            }

                            tempFilePath = newTempFilePath;
                        }

                        processOutput[process] = tempFilePath;
                        break;
                    }
            }
        }
    }
}
