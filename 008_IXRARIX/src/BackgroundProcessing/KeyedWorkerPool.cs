/*
 * Runs items on a leveled pool of worker threads and keeps a concurrent set of the primary keys of
 * the items currently being processed. Callers enqueue items at a level, start and stop the pool,
 * and can wait for it to go idle. Each worker calls Process, which adds the item's key, runs
 * OnProcess, and on an exception calls OnError and then logs the split stack trace. OnFinished
 * runs for every item, whether it succeeded or failed, and the key is removed only after
 * OnFinished returns.
 */
namespace BackgroundProcessing
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using e7b510d6781a47119c9fdc21411677c6;
    using RaldaVia.Common;
    using RaldaVia.Common.Logging;
    using RaldaVia.SDProcessing.Worker;

    public abstract partial class KeyedWorkerPool<TKey, TItem>
        where TItem : CalcContext
    {
        public KeyedWorkerPool(
            int initPoolSize,
            string threadName,
            IEnumerable<TKey> primaryKeys,
            int levelCount)
        {
            // The keys passed in are present from construction, and a null collection gives an
            // empty set. Every value stored is default, so the dictionary serves only as a
            // thread-safe set of keys.
            this.processingKeys = new ConcurrentDictionary<TKey, byte>(
                collection: (primaryKeys ?? Enumerable.Empty<TKey>()).Select(key => new KeyValuePair<TKey, byte>(
                    key: key,
                    value: default)));
            // Process is passed as the callback that each worker runs for a dequeued item.
            this.workerPool = new LeveledWorkerPool<TItem>(
                threadName,
                initPoolSize,
                levelCount,
                this.Process,
                null);
        }

        public void Start() => this.workerPool.ToRun();

        public void Stop() => this.workerPool.Stop();

        public void Enqueue(TItem item, int level) =>
            ((ILeveledQueue<TItem>)this.workerPool).Enqueue(
                item: item,
                level: level);

        public bool WaitForIdle(TimeSpan msRemain) =>
            this.workerPool.WaitCompleted(millisecondsTimeout: msRemain);

        protected virtual void Process(TItem item)
        {
            try
            {
                // TryAdd returns without waiting if the key is already present, so two items with
                // the same key can run at once. The finally block still removes the key, even one
                // seeded by the constructor.
                this.processingKeys.TryAdd(key: (TKey)item.PKey, value: default);
                this.OnProcess(item);
            }
            catch (Exception e)
            {
                this.OnError(
                    item: item,
                    e: e);
                Logger.Log(
                    objectList: e.SeparateStackTrace(),
                    additionalPath: this.workerPool.LogPath,
                    logLevel: LogLevel.Error);
            }
            finally
            {
                this.OnFinished(item: item);
                this.processingKeys.TryRemove(
                    key: (TKey)item.PKey,
                    value: out _);
            }
        }

        protected virtual void OnError(TItem item, Exception e)
        {
        }

        protected virtual void OnFinished(TItem item)
        {
        }
    }
}
