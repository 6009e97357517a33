/*
 * Handles the process named ResetProcessObjectProcess by writing a file passed in the process
 * parameters into an integration queue folder. The input ProcessObject wraps a
 * PROCESS_IMPORT_OBJECT. When it has a file provider and its diagnostic value is 1, the queue
 * named after that provider is looked up in the first company settings item, and the target path
 * is the queue folder combined with the remote file id. The write runs in the background: the path
 * is checked to lie inside the queue folder, any existing file there is waited on for about a
 * second, and then the bytes are written, with every outcome only logged.
 */
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Services.Server;
using RaldaVia.Services.Server.Processes.Hooks;
using RaldaVia.Tools;

namespace ResetProcessObject
{
    internal class ResetProcessObjectProcess : ConfigSettingsContainerBase
    {
        public override List<ProcessName> GetProcesses()
        {
            return new List<ProcessName>()
            {
                new ProcessName("ResetProcessObjectProcess", null)
            };
        }

        public override IList<AssemblyName> GetHolderTypes()
        {
            var list = base.GetHolderTypes();
            // Adds the company settings holder, whose CurrentHolder the queue lookup below reads.
            list.Add(new AssemblyName("IES", "CompanySettingsHolder"));
            return list;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // Any other process name is ignored, and base.Execute is not called.
            if (CollectionTools.CompareOrdinalIgnoreCase(process.name, "ResetProcessObjectProcess"))
            {
                ProcessObject processObject = (ProcessObject)process.inputParam;
                PROCESS_IMPORT_OBJECT processImportObject = (PROCESS_IMPORT_OBJECT)processObject.BusinessObject;
                if (!processImportObject.siaFileProvider.HasValue)
                    return;

                // A missing diagnostic value counts as 0 and, like 0 or any value other than 1,
                // does nothing.
                switch (processImportObject.siaDiagnostic2005.GetValueOrDefault())
                {
                    case 0:
                        break;
                    case 1:
                        {
                            // First throws if no queue name equals the file provider, and
                            // GetItems()[0] requires at least one company settings item.
                            INTEGRATION_QUEUE queue = CompanySettingsHolder.CurrentHolder.GetItems()[0].Value.siaIntegration.siaIntegrationQueue.Cast<INTEGRATION_QUEUE>()
                            .First(fp => fp.siaName.Value == processImportObject.siaFileProvider.Value);
                            byte[] file = (byte[])process.parameterCollection["file"];

                            string sendQueueName = queue.siaQueueName.Trim();
                            string receiveQueueName = processImportObject.siaRemoteFileId.Trim();

                            // Path.Combine returns the second part unchanged when it is rooted,
                            // and it keeps .. segments, which is why the folder check runs before
                            // any file access.
                            string resQueue = Path.Combine(sendQueueName, receiveQueueName);
                            // Execute returns before the write happens, so the caller gets no
                            // result or exception from it.
                            AsyncContextHelper.FireAndForget(()=>
                            {
                                try
                                {
                                    if (!IsInsideFolder(sendQueueName, resQueue))
                                    {
                                        LogHelper.LogMessage(string.Format("{{{0}}}: Путь '{1}' находится вне папки очереди '{2}'",
                                            processObject.Id,
                                            resQueue,
                                            sendQueueName), Context.Logger, LogLevel.Error);
                                        return;
                                    }

                                    // i counts elapsed milliseconds in steps of 100, so the loop
                                    // sleeps at most ten times, about one second, ending at i =
                                    // 1000.
                                    int i = 0;
                                    while (File.Exists(resQueue) && i < 1000)
                                    {
                                        LogHelper.LogMessage(string.Format("{{{0}}}: Ожидание удаления '{1}' (прошло {2} мс)...",
                                            processObject.Id,
                                            resQueue,
                                            i), Context.Logger, LogLevel.Info);
                                        Thread.Sleep(100);
                                        i += 100;
                                    }

                                    // If the file is still there after the wait, it is left as it
                                    // is and the write is skipped.
                                    if (File.Exists(resQueue))
                                    {
                                        LogHelper.LogMessage(string.Format("{{{0}}}: Тайм-аут ожидания удаления '{1}' (прошло {2} мс)",
                                            processObject.Id,
                                            resQueue,
                                            i), Context.Logger, LogLevel.Info);
                                        return;
                                    }

                                    LogHelper.LogMessage(string.Format("{{{0}}}: Удалён '{1}' (прошло {2} мс)",
                                        processObject.Id,
                                        resQueue,
                                        i), Context.Logger, LogLevel.Info);


                                    // WriteAllBytes creates the file, or overwrites one that
                                    // appeared after the check.
                                    File.WriteAllBytes(resQueue, file);
                                    LogHelper.LogMessage(string.Concat("Успешно сброшен '", resQueue, "'"), Context.Logger, LogLevel.Info);
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.LogMessage(string.Format("Ошибка для ProcessObject({0}):\n{1}", processObject.Id, ex), Context.Logger, LogLevel.Error);
                                }
                            });
                            return;
                        }
                    default:
                        return;
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty folder means the current directory; GetFullPath resolves relative segments
            // in both paths.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // A trailing separator is added so that, for example, root C:\q\ does not match
            // C:\q2\f while C:\q\f does.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            // The prefix comparison ignores case.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
