using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Server.Holders.SchetWatcherInterceptors;
using RaldaVia.Common;

namespace IXRARIX.Server
{
    /// <summary>
    /// The folder robot of one folder queue, as EmailWatcher is of a mail queue: every TimeOut seconds the files of
    /// the queue's Input folder that match its FileFilter, in its OrderingType, are loaded by its import record's
    /// process (unless an interceptor takes the file) and the answer's files are written to its Output folder. A
    /// loaded file is deleted; one that fails is counted in BadFiles and moved to FailPath when the queue has one.
    /// </summary>
    internal partial class SchetWatcher
    {
        private readonly FOLDER_QUEUE folderQueue;
        private readonly ComponentInfo holderInfo;
        private readonly List<ISchetWatcherInterceptor> interceptors;
        private readonly CancellationTokenSource stop = new CancellationTokenSource();
        private readonly Thread thread;

        public readonly ConcurrentDictionary<string, int> BadFiles = new ConcurrentDictionary<string, int>();

        public SchetWatcher(FOLDER_QUEUE folderQueue, ComponentInfo holderInfo, List<ISchetWatcherInterceptor> interceptors)
        {
            this.folderQueue = folderQueue;
            this.holderInfo = holderInfo;
            this.interceptors = interceptors;
            thread = new Thread(ThreadMethod) { IsBackground = true };
        }

        public void Start()
        {
            thread.Start();
        }

        public void Stop()
        {
            stop.Cancel();
        }

        private void ThreadMethod()
        {
            while (!stop.IsCancellationRequested)
            {
                try
                {
                    foreach (var file in GetFiles())
                    {
                        if (stop.IsCancellationRequested)
                            break;
                        LoadFile(file);
                    }
                }
                catch (Exception e)
                {
                    TraceWrapper.WriteLine(e.ToString(), "Очередь робота папки", RaldaVia.Common.Logging.LogLevel.Error);
                }
                stop.Token.WaitHandle.WaitOne(folderQueue.TimeOut.IsNull ? TimeSpan.FromSeconds(1) : TimeSpan.FromSeconds(folderQueue.TimeOut.Value));
            }
        }

        /// <summary>
        /// The files waiting in the Input folder, sorted as the queue's OrderingType says (FilesComparer's CompareType).
        /// </summary>
        public FileInfo[] GetFiles()
        {
            var folder = new DirectoryInfo(folderQueue.Input.Value);
            if (!folder.Exists)
                return new FileInfo[0];
            var files = folder.GetFiles(folderQueue.FileFilter.IsNull || folderQueue.FileFilter.Value == "" ? "*" : folderQueue.FileFilter.Value);
            Array.Sort(files, new FilesComparer(folderQueue.OrderingType.IsNull ? CompareType.LastWriteAsc : (CompareType)folderQueue.OrderingType.Value));
            return files;
        }

        public void LoadFile(FileInfo file)
        {
            var key = new SchetInterceptorKey(folderQueue.IntegrationQueueID.Value, file.FullName);
            SecurityManager.BypassSecurity = true;
            try
            {
                var pio = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
                pio.LoadFrom.Value = (int)Processes.ImportDataProcess.LoadFrom.FileSystem;
                pio.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName(folderQueue.ImportRecordName.Value);
                pio.LoadFile(System.IO.File.ReadAllBytes(file.FullName));
                pio.Filename.Value = file.Name;
                pio.IsSignedContent.Value = folderQueue.IsSignedContent.Value;
                pio.IntegrationQueueKey.Value = folderQueue.IntegrationQueueID.Value;
                if (!interceptors.Any(i => i.TryInterceptImportAsync(key, pio, stop.Token).Result))
                {
                    var result = Processes.ImportDataProcess.RunWithDefaultDeployer(pio);
                    foreach (var interceptor in interceptors)
                        result = interceptor.InterceptAnswerAsync(key, result, stop.Token).Result ?? result;
                    WriteAnswer(result);
                }
                file.Delete();
                BadFiles.TryRemove(file.Name, out _);
            }
            catch (Exception e)
            {
                BadFiles.AddOrUpdate(file.Name, 1, (name, count) => count + 1);
                TraceWrapper.WriteLine(e.ToString(), "Очередь робота папки", RaldaVia.Common.Logging.LogLevel.Error);
                if (!folderQueue.FailPath.IsNull && folderQueue.FailPath.Value != "" && file.Exists)
                {
                    Directory.CreateDirectory(folderQueue.FailPath.Value);
                    file.MoveTo(Path.Combine(folderQueue.FailPath.Value, file.Name));
                }
            }
            finally
            {
                SecurityManager.BypassSecurity = false;
            }
        }

        private void WriteAnswer(QueueResult result)
        {
            if (result == null || result.Files == null || result.Files.Count == 0 || folderQueue.Output.IsNull)
                return;
            var folder = folderQueue.Output.Value;
            if (folderQueue.CreateSubfolders.Value && !string.IsNullOrEmpty(result.PartOfPath))
                folder = Path.Combine(folder, result.PartOfPath);
            Directory.CreateDirectory(folder);
            if (folderQueue.IsZipResponse.Value)
            {
                var zip = new FileZip { Name = result.ZipName ?? folderQueue.Name.Value + ".zip" };
                foreach (var file in result.Files)
                    zip.Files.Add(new File(file.Key, file.Value.FileContent));
                System.IO.File.WriteAllBytes(Path.Combine(folder, zip.Name), zip.GetContent());
                return;
            }
            foreach (var file in result.Files)
                System.IO.File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value.FileContent);
        }
    }
}
