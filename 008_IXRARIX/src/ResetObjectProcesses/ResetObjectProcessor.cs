/*
 * Handles ResetProcessObjectProcess for import objects with action 1. It finds the integration
 * queue in company settings whose id matches the object's form container id. In that queue's
 * auto-save folder it writes the bytes passed in the "file" parameter under the object's ElListUid
 * name. The write runs inside ForeignOperationTask.Do, which rejects paths outside the folder and
 * waits up to one second for an existing file to disappear first. Errors inside the task are
 * logged, not thrown. Actions 2 and 3 throw NotSupportedException, and other actions do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using IXRARIX.Entities;
using ProcessModel;
using SettingsRuntime;

namespace ResetObjectProcesses
{
    internal class ResetObjectProcessor : HolderBase
    {
        public override List<ProcessDescriptor> GetProcesses()
        {
            // Only this process is offered; the base list is not included.
            List<ProcessDescriptor> processes = new List<ProcessDescriptor>()
            {
                new ProcessDescriptor("ResetProcessObjectProcess", null)
            };

            return processes;
        }

        public override IList<HandlerKey> GetRequiredHolders()
        {
            IList<HandlerKey> branches = base.GetRequiredHolders();
            // Action 1 reads CompanySettingsHolder, hence the dependency.
            branches.Add(new HandlerKey("IXRARIX", "CompanySettingsHolder"));

            return branches;
        }

        public override void RunProcess(RaldaVia.Common.Process process, ProcessOutput @out)
        {
            // Other process names are ignored; the base method is not called.
            if (process.Name == "ResetProcessObjectProcess")
            {
                IProcessObjectWrapper processObject = (IProcessObjectWrapper)Common.GetParameter(process);
                PROCESS_IMPORT_OBJECT importObject = (PROCESS_IMPORT_OBJECT)processObject.GetObject();
                // Objects without a form container id are skipped silently.
                if (!HoldersHelper.HasValue(importObject.siaFormContainerId)) return;

                int action = HoldersHelper.GetInt(importObject.siaActionId);
                switch (action)
                {
                    case 1:
                        // Uses the first company settings entry, so at least one entry must exist.
                        COMPANY_SETTINGS companySettings = ((SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0].Value;
                        // First throws InvalidOperationException when no queue id matches.
                        INTEGRATION_QUEUE queue = companySettings.siaIntegrationQueues.Entities.Cast<INTEGRATION_QUEUE>().First((INTEGRATION_QUEUE item) => HoldersHelper.GetGuid(item.siaId) == HoldersHelper.GetGuid(importObject.siaFormContainerId));

                        byte[] fileData = (byte[])Common.GetParameter(process, "file");
                        string fileName = HoldersHelper.GetString(importObject.siaElListUid);
                        string folder = HoldersHelper.GetString(queue.siaAutoSaveReceivedMessagesFilePath);
                        // If fileName is rooted, Path.Combine returns it alone; IsInsideFolder
                        // catches that case.
                        var filePath = System.IO.Path.Combine(folder, fileName);

                        ForeignOperationTask.Do(() => {
                            try
                            {
                                if (!IsInsideFolder(folder, filePath))
                                {
                                    Logger.Log($"{{{PROCESS_IMPORT_OBJECT.ToString(processObject)}}}: Недопустимое имя файла '{fileName}'", Source.Name, LogLevel.Error);
                                    return;
                                }

                                // Polls every 100 ms while the file exists: if it never disappears
                                // the loop sleeps ten times and ends with elapsed 1000; if it
                                // vanishes after three sleeps, elapsed is 300.
                                int elapsed = 0;
                                for (; System.IO.File.Exists(filePath) && elapsed < 1000; elapsed += 100)
                                {
                                    Logger.Log($"{{{PROCESS_IMPORT_OBJECT.ToString(processObject)}}}: Ожидание удаления '{filePath}' (прошло {elapsed} мс)...", Source.Name, LogLevel.Info);
                                    System.Threading.Thread.Sleep(100);
                                }

                                // On timeout the existing file is left untouched and nothing is
                                // written.
                                if (System.IO.File.Exists(filePath))
                                {
                                    Logger.Log($"{{{PROCESS_IMPORT_OBJECT.ToString(processObject)}}}: Тайм-аут ожидания удаления '{filePath}' (прошло {elapsed} мс)", Source.Name, LogLevel.Info);
                                    return;
                                }

                                Logger.Log($"{{{PROCESS_IMPORT_OBJECT.ToString(processObject)}}}: Удалён '{filePath}' (прошло {elapsed} мс)", Source.Name, LogLevel.Info);

                                // Creates the file or overwrites one that appeared after the
                                // check.
                                System.IO.File.WriteAllBytes(filePath, fileData);

                                Logger.Log("Успешно сброшен '" + filePath + "'", Source.Name, LogLevel.Info);

                            }
                            catch (Exception e)
                            {
                                Logger.Log(string.Format("Ошибка для ProcessObject({0}):\n{1}", PROCESS_IMPORT_OBJECT.ToString(processObject), e), Source.Name, LogLevel.Error);
                            }
                        });

                        break;
                    case 2:
                    case 3:
                        throw new NotSupportedException();
                }


            }
        }

        /// <summary>
        /// An empty folder means the current directory. A trailing separator is added, so "C:\data"
        /// does not accept "C:\data2\f". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) && !baseFull.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
                baseFull += System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(filePath);
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

    }

}
