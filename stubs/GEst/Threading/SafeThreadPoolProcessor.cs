// Stands in for the framework's worker pool (GEst.Threading.SafeThreadPoolProcessor): a named set of
// threads that take queued items, the lowest level first, and hand each to the action; an exception
// in the action is logged and the worker goes on.
using System;
using System.Collections.Generic;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace GEst.Threading
{
	public partial class SafeThreadPoolProcessor<T>
	{
		private readonly Queue<T>[] queues;
		private readonly Action<T> action;
		private readonly int poolSize;
		private readonly List<Thread> threads = new List<Thread>();
		private volatile bool stopping;

		public SafeThreadPoolProcessor(string threadName, int poolSize, int levelCount, Action<T> action)
		{
			ThreadName = threadName;
			this.poolSize = Math.Max(1, poolSize);
			this.action = action;
			queues = new Queue<T>[Math.Max(1, levelCount)];
			for (int i = 0; i < queues.Length; i++)
				queues[i] = new Queue<T>();
		}

		public string ThreadName { get; }

		public void Enqueue(T item, int level)
		{
			lock (queues)
			{
				queues[Math.Max(0, Math.Min(level, queues.Length - 1))].Enqueue(item);
				Monitor.PulseAll(queues);
			}
		}

		public void Start()
		{
			lock (threads)
			{
				if (threads.Count > 0)
					return;
				stopping = false;
				for (int i = 0; i < poolSize; i++)
				{
					var thread = new Thread(Work) { Name = ThreadName + " " + i, IsBackground = true };
					threads.Add(thread);
					thread.Start();
				}
			}
		}

		public void Stop()
		{
			TryStop(Timeout.InfiniteTimeSpan);
		}

		/// <summary>
		/// Asks the workers to end after their current item; true when all ended within the timeout.
		/// </summary>
		public bool TryStop(TimeSpan timeout)
		{
			lock (queues)
			{
				stopping = true;
				Monitor.PulseAll(queues);
			}
			bool ended = true;
			lock (threads)
			{
				foreach (var thread in threads)
					ended &= timeout == Timeout.InfiniteTimeSpan ? thread.Join(Timeout.Infinite) : thread.Join(timeout);
				if (ended)
					threads.Clear();
			}
			return ended;
		}

		private void Work()
		{
			while (true)
			{
				T item = default(T);
				lock (queues)
				{
					Queue<T> queue;
					while (!stopping && (queue = Array.Find(queues, q => q.Count > 0)) == null)
						Monitor.Wait(queues);
					if (stopping)
						return;
					item = Array.Find(queues, q => q.Count > 0).Dequeue();
				}
				try
				{
					action(item);
				}
				catch (Exception ex)
				{
					TraceWrapper.WriteLine(ex.ToString(), ThreadName, LogLevel.Warning);
				}
			}
		}
	}
}
