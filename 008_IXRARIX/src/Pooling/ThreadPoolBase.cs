/*
 * Base for worker pools that pass queued items to a ThreadPool<DataType>, which calls ProcessItem,
 * which calls DeletePacket. Subclasses can react through the error and completion hooks.
 * FProcessing holds the primary keys now in work, so two items with the same key never run at
 * once. Keys passed to the constructor start out as taken.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace Pooling
{
    public abstract partial class ThreadPoolBase<KeyValueType, DataType> where DataType : Evaluation.EntityItem
    {
        public ThreadPoolBase(int initPoolSize, string threadName, IEnumerable<KeyValueType> primaryKeys, int levelCount)
        {
            FProcessing = new ConcurrentDictionary<KeyValueType, byte>((primaryKeys ?? new KeyValueType[0]).Select(s => new KeyValuePair<KeyValueType, byte>(s, 0)));
            FThreadPool = new ThreadPool<DataType>(threadName, initPoolSize, levelCount, (val) => ProcessItem(val));
        }

        public void Start()
        {
            FThreadPool.WaitForEmptyQueue();
        }

        public void Stop()
        {
            FThreadPool.WaitForEnd();
        }

        public void Enqueue(DataType a, int level)
        {
            FThreadPool.Add(a, level);
        }

        public bool WaitForCompletion(TimeSpan timeout)
        {
            return FThreadPool.WaitIfPacketsIsTooMuch(timeout);
        }

        protected virtual void ProcessItem(DataType packet)
        {
            // A key already in work, or seeded at construction, makes the item be skipped
            // silently, with neither hook called.
            if (!FProcessing.TryAdd((KeyValueType)packet.PrimaryKey, 0))
                return;
            try
            {
                DeletePacket(packet);
                return;

            }
            catch (Exception ex)
            {
                // The exception is handled and logged here rather than rethrown, so the worker
                // thread keeps taking items.
                OnItemError(packet, ex);
                LogEntry.LogError(ex.GetExceptionMessages(), FThreadPool.JobName, LogLevel.Verbose);
            }
            finally
            {
                // Runs after the early return as well, so success and failure both call
                // OnItemCompleted and free the key for later items.
                OnItemCompleted(packet);
                byte value;
                FProcessing.TryRemove((KeyValueType)packet.PrimaryKey, out value);
            }
        }

        protected virtual void OnItemError(DataType packet, Exception ex)
        {
        }

        protected virtual void OnItemCompleted(DataType packet)
        {
        }
    }
}
