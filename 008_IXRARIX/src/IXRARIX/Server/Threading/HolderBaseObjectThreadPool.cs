using GEst.Common;
using GEst.Threading;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace IXRARIX.Server.Threading
{
    /// <summary>
    /// Base for pools that run BaseObject items on worker threads and record the primary keys of
    /// the items currently being processed.
    /// </summary>
    public abstract class HolderBaseObjectThreadPool<KT, VT>
        where VT : BaseObject
    {
        private readonly SafeThreadPoolProcessor<VT> _thread;
        protected readonly ConcurrentDictionary<KT, byte> PrimaryKeys;

        public HolderBaseObjectThreadPool(int initPoolSize, string threadName, IEnumerable<KT> primaryKeys, int levelCount)
        {
            // A null key list starts the set empty; the byte value is not used, so the dictionary
            // serves as a concurrent set.
            this.PrimaryKeys = new ConcurrentDictionary<KT, byte>((primaryKeys ?? Enumerable.Empty<KT>()).Select(k => new KeyValuePair<KT, byte>(k, 0)));
            this._thread = new SafeThreadPoolProcessor<VT>(threadName, initPoolSize, levelCount, Run);
        }
        public virtual void Start() => this._thread.Start();
        public virtual void Stop() => this._thread.Stop();
        public void Enqueue(VT item, int level) => this._thread.Enqueue(item, level);
        public virtual bool TryStop(TimeSpan timeout) => this._thread.TryStop(timeout);

        protected virtual void Run(VT obj)
        {
            // The key is added before the work runs and removed in finally, so it stays in
            // PrimaryKeys only while the item is running, even if the work throws. An item whose
            // key is already held is not run again.
            if (!this.PrimaryKeys.TryAdd((KT)obj.PrimaryKey, 0))
                return;
            try
            {
                ThreadRun(obj);
            }
            catch (Exception ex)
            {
                CatchRun(obj, ex);
                // The exception is logged as a warning and not rethrown, so one failing item does
                // not stop the worker.
                TraceWrapper.WriteLine(ex.ToString(), _thread.ThreadName, RaldaVia.Common.Logging.LogLevel.Warning);
            }
            finally
            {
                FinallyRun(obj);
                this.PrimaryKeys.TryRemove((KT)obj.PrimaryKey, out _);
            }
        }

        protected virtual void CatchRun(VT obj, Exception ex)
        {

        }
        protected virtual void FinallyRun(VT obj)
        {

        }

        protected abstract void ThreadRun(VT obj);
    }
}
