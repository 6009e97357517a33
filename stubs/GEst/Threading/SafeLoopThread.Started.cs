// Stands in for the framework's SafeLoopThread.Started: the loop runs and has not been asked to stop.
namespace GEst.Threading
{
    public abstract partial class SafeLoopThread
    {
        public bool Started
        {
            get { return IsAlive && !stopEvent.WaitOne(0); }
        }
    }
}
