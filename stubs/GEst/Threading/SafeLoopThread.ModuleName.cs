// Stands in for the framework's SafeLoopThread.ModuleName: the module a loop thread logs under (none until set).
namespace GEst.Threading
{
    public abstract partial class SafeLoopThread
    {
        public string ModuleName { get; set; }
    }
}
