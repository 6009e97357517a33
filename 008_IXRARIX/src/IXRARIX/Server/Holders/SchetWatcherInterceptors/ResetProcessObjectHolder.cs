/*
 * Restores a file into an integration queue's input folder when a ResetProcessObjectProcess runs
 * for an import object, then hands it to the schet watcher as an intercepted import. Prepare looks
 * up the queue, starts ResetFile, which waits for the existing file to disappear and then writes
 * the supplied bytes, and registers that task under the file name. When the watcher later offers
 * an import with that file name, the interceptor removes the task, marks the import object and
 * awaits the task. OnStart reads the wait parameters and creates the cancellation source that
 * Prepare and OnStop rely on.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Server;
using IXRARIX.Server.ProcessDiagram;
using RaldaVia.Common;

namespace IXRARIX.Server.Holders.SchetWatcherInterceptors
{
    internal class ResetProcessObjectHolder : HolderBase, ISchetWatcherInterceptor, RaldaVia.ISchemaComponent
    {
        public static readonly ComponentKey Key = new ComponentKey("IXRARIX", "ResetProcessObjectHolder");

        #region Process

        public const string ResetProcessObjectProcess = "ResetProcessObjectProcess";

        #endregion

        #region Constructors

        /// <summary>
        /// The static constructor registers the type with SchetWatcher once, on first use of the
        /// class.
        /// </summary>
        static ResetProcessObjectHolder() => SchetWatcher.RegisterInterceptor<ResetProcessObjectHolder>();

        public ResetProcessObjectHolder()
        {
            Description = "Холдер для перезапуска PROCESS_IMPORT_OBJECT";
            _tasksRegister = new ConcurrentDictionary<string, Task>();
        }

        #endregion

        #region Parameters

        private int _resetTimeout;
        private int _resetStep;

        /// <summary>
        /// Defaults in milliseconds for absent ResetTimeout and ResetStep parameters; with these
        /// ResetFile waits at most 10 steps.
        /// </summary>
        private const int resetTimeoutDefault = 1000;
        private const int resetStepDefault = 100;

        #endregion

        #region Ctrl

        /// <summary>
        /// One per instance; OnStop cancels and nulls it, and Prepare ignores reload requests
        /// while it is null.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);
            _cancellationTokenSource = new CancellationTokenSource();

            _resetTimeout = GetParameterValueInt("ResetTimeout", resetTimeoutDefault);
            _resetStep = GetParameterValueInt("ResetStep", resetStepDefault);
        }

        protected override void OnStop()
        {
            base.OnStop();

            _cancellationTokenSource.Cancel();
            _cancellationTokenSource = null;
            // Emptying the register means later imports of those file names are no longer
            // intercepted.
            _tasksRegister.Clear();
        }

        #endregion

        /// <summary>
        /// Pending reset tasks keyed by bare file name, not by queue or full path; a newer reset
        /// for the same name replaces the older entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, Task> _tasksRegister;

        RaldaVia.Common.ComponentKey ISchetWatcherInterceptor.Key => Key;

        async Task<bool> ISchetWatcherInterceptor.TryInterceptImportAsync(SchetInterceptorKey interceptedKey, PROCESS_IMPORT_OBJECT importObject, CancellationToken cancellationToken)
        {
            // Only an import whose file name has a registered task is intercepted, and removing it
            // means each task is awaited by at most one import.
            if (TryRemove(importObject.Filename.Value, out Task fileLoadTask))
            {
                TraceWrapper.WriteLine($"Перезагрузка файла из Диаграммы с именем {importObject.Filename.Value}.", nameof(ResetProcessObjectHolder), RaldaVia.Common.Logging.LogLevel.Information);

                importObject.LoadFrom.Value = 4;
                // ResetFile catches and logs its own exceptions, so this await does not rethrow
                // them.
                await fileLoadTask;
                return true;
            }

            return false;
        }

        public bool TryRemove(string fileName, out Task fileLoadTask)
        {
            return _tasksRegister.TryRemove(fileName, out fileLoadTask);
        }

        Task<QueueResult> ISchetWatcherInterceptor.InterceptAnswerAsync(SchetInterceptorKey interceptedKey, QueueResult interceptedResult, CancellationToken cancellationToken)
        {
            // Answers are not intercepted; a null result is returned.
            return Task.FromResult<QueueResult>(null);
        }

        #region Operations

        public override List<ProcessKey> GetProcessKeys() => new List<ProcessKey>() { new ProcessKey(ResetProcessObjectProcess) };

        public override IList<RaldaVia.Common.ComponentKey> GetReferences()
        {
            var refs = base.GetReferences();
            // Prepare reads CompanySettingsHolder.CurrentHolder, hence this reference.
            refs.Add(new RaldaVia.Common.ComponentKey("IXRARIX", "CompanySettingsHolder"));

            return refs;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            string processName = process.Name;
            switch (processName)
            {
                case ResetProcessObjectProcess:
                    var obj = (ProcessObject)process.Object;
                    PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)obj.Object;
                    // Objects without a queue key or load source are ignored, and only load source
                    // 1 is handled below.
                    if (pio.IntegrationQueueKey.IsNull || pio.LoadFrom.IsNull) break;
                    switch (pio.LoadFrom.Value)
                    {
                        case 1:
                            var queueId = pio.IntegrationQueueKey.Value;
                            // Only the first company settings pair is searched; First throws if no
                            // queue has the object's queue id.
                            var queue = CompanySettingsHolder.CurrentHolder
                                .GetPairs()[0]
                                .Value
                                .IntegrationQueues
                                .Cast<INTEGRATION_QUEUE>().First(x => x.IntegrationQueueID.Value == queueId);
                            var file = (byte[])process.GetParameterValue("file");
                            string fileName = pio.Filename.Value;
                            string input = queue.Input.Value;
                            string filePath = Path.Combine(input, fileName);

                            // The field is copied so a concurrent OnStop cannot null it between
                            // the check and its use; once stopped, the reset is skipped.
                            var cts = _cancellationTokenSource;
                            if (cts == null) break;
                            // ResetFile runs on this thread until its first await, so if the file
                            // is already gone the bytes are written before Prepare goes on.
                            var resetFileTask = ResetFile(obj.GetID(), file, filePath, cts.Token);
                            _tasksRegister.AddOrUpdate(fileName, resetFileTask, (string key, Task oldValue) => resetFileTask);
                            break;
                    }
                    break;
            }
        }

        private async Task ResetFile(Guid objId, byte[] content, string filePath, CancellationToken cancellationToken)
        {
            try
            {
                int elpsedTime = 0;
                // Elapsed time is the sum of step delays, not measured time; with 1000 and 100 the
                // loop makes at most 10 waits.
                while (System.IO.File.Exists(filePath) && elpsedTime < _resetTimeout)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    TraceWrapper.WriteLine($"{{{objId}}}: Ожидание удаления '{filePath}' (прошло {elpsedTime} мс)...", GetType().Name, RaldaVia.Common.Logging.LogLevel.Information);
                    await Task.Delay(_resetStep, cancellationToken).ConfigureAwait(false);
                    elpsedTime += _resetStep;
                }

                cancellationToken.ThrowIfCancellationRequested();

                // A file still present after the timeout is left alone and nothing is written.
                if (System.IO.File.Exists(filePath))
                {
                    TraceWrapper.WriteLine($"{{{objId}}}: Тайм-аут ожидания удаления '{filePath}' (прошло {elpsedTime} мс)", GetType().Name, RaldaVia.Common.Logging.LogLevel.Information);
                    return;
                }

                TraceWrapper.WriteLine($"{{{objId}}}: Удалён '{filePath}' (прошло {elpsedTime} мс)", GetType().Name, RaldaVia.Common.Logging.LogLevel.Information);

                cancellationToken.ThrowIfCancellationRequested();
                System.IO.File.WriteAllBytes(filePath, content);
                TraceWrapper.WriteLine($"Успешно сброшен '{filePath}'", GetType().Name, RaldaVia.Common.Logging.LogLevel.Information);
            }
            catch (Exception ex)
            {
                TraceWrapper.WriteLine("Ошибка для ProcessObject(" + objId + "):\n" + ex, GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
            }
        }
        #endregion
    }
}
