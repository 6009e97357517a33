// Stands in for the framework's background loop (GEst.Threading.SafeLoopThread): a named thread that calls
// Loop until it returns false or the thread is stopped, waiting the timeout Loop gives between rounds; an
// exception in a round is logged and the loop goes on.
using System;
using System.Security.Principal;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace GEst.Threading
{
    public abstract partial class SafeLoopThread
    {
        private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        private readonly IPrincipal principal;
        private Thread thread;

        protected SafeLoopThread(string threadName) : this(threadName, null) { }

        protected SafeLoopThread(string threadName, IPrincipal principal)
        {
            ThreadName = threadName;
            this.principal = principal;
        }

        public string ThreadName { get; }

        public bool IsAlive { get { return thread != null && thread.IsAlive; } }

        /// <summary>
        /// One round; false ends the loop.
        /// </summary>
        protected abstract bool Loop(out TimeSpan timeout);

        public void Start()
        {
            if (IsAlive)
                return;
            stopEvent.Reset();
            thread = new Thread(Run) { Name = ThreadName, IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            TryStop(Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Asks the loop to stop and waits for it; false when it is still running after timeout.
        /// </summary>
        public bool TryStop(TimeSpan timeout)
        {
            stopEvent.Set();
            return thread == null || thread == Thread.CurrentThread || thread.Join(timeout);
        }

        private void Run()
        {
            if (principal != null)
                Thread.CurrentPrincipal = principal;
            while (!stopEvent.WaitOne(0))
            {
                TimeSpan timeout;
                try
                {
                    if (!Loop(out timeout))
                        return;
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine(ex.ToString(), ThreadName, LogLevel.Error);
                    timeout = TimeSpan.FromSeconds(1);
                }
                stopEvent.WaitOne(timeout < TimeSpan.Zero ? TimeSpan.Zero : timeout);
            }
        }
    }
}
