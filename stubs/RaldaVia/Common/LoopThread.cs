// Stands in for the framework's plain loop thread (RaldaVia.Common.LoopThread): a named thread that calls
// GetLoopTimeout until it returns false, waiting the timeout it gives between rounds; Join waits for the end,
// ForceStop ends the loop and aborts a round that does not return.
using System;
using System.Security.Principal;
using System.Threading;

namespace RaldaVia.Common
{
    public abstract partial class LoopThread
    {
        private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        private readonly IPrincipal principal;
        private Thread thread;

        protected LoopThread(string threadName, IPrincipal principal)
        {
            ThreadName = threadName;
            this.principal = principal;
        }

        public string ThreadName { get; }

        /// <summary>
        /// One round; false ends the loop.
        /// </summary>
        protected abstract bool GetLoopTimeout(out TimeSpan timeout);

        public void Start()
        {
            stopEvent.Reset();
            thread = new Thread(Run) { Name = ThreadName, IsBackground = true };
            thread.Start();
        }

        public bool Join(TimeSpan timeout)
        {
            return thread == null || thread.Join(timeout);
        }

        public void ForceStop()
        {
            stopEvent.Set();
            if (thread != null && thread != Thread.CurrentThread && !thread.Join(TimeSpan.FromSeconds(1)))
                thread.Abort();
        }

        private void Run()
        {
            if (principal != null)
                Thread.CurrentPrincipal = principal;
            TimeSpan timeout;
            while (!stopEvent.WaitOne(0) && GetLoopTimeout(out timeout))
                stopEvent.WaitOne(timeout < TimeSpan.Zero ? TimeSpan.Zero : timeout);
        }
    }
}
