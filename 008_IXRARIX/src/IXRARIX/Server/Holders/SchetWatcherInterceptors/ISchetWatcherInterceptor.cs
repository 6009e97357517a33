using System.Threading;
using System.Threading.Tasks;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server.Holders.SchetWatcherInterceptors
{
    /// <summary>
    /// A component that a queue's SchetWatcher asks, under its key, before it imports a file it found (true: the
    /// interceptor has taken it) and before it writes an import's answer (a result: the interceptor has handled it;
    /// null: it is left to the watcher).
    /// </summary>
    internal interface ISchetWatcherInterceptor
    {
        ComponentKey Key { get; }

        Task<bool> TryInterceptImportAsync(SchetInterceptorKey interceptedKey, PROCESS_IMPORT_OBJECT importObject, CancellationToken cancellationToken);

        Task<QueueResult> InterceptAnswerAsync(SchetInterceptorKey interceptedKey, QueueResult interceptedResult, CancellationToken cancellationToken);
    }
}
