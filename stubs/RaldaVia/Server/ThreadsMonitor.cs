// Stands in for the framework's register of running loop threads (RaldaVia.Server.ThreadsMonitor): threads kept by name.
using System.Collections.Concurrent;
using GEst.Threading;

namespace RaldaVia.Server
{
    public partial class ThreadsMonitor
    {
        public static readonly ThreadsMonitor Instance = new ThreadsMonitor();

        public readonly ConcurrentDictionary<string, SafeLoopThread> Threads = new ConcurrentDictionary<string, SafeLoopThread>();

        public void RegisterThread(SafeLoopThread thread)
        {
            Threads[thread.ThreadName] = thread;
        }

        public void Unregister(SafeLoopThread thread)
        {
            Threads.TryRemove(thread.ThreadName, out _);
        }
    }
}
