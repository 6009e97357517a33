// Stand-in for the framework's process output, client side (RaldaVia.Common.ProcessOutput): a client
// handler's answer to a process.
namespace RaldaVia.Common
{
    public partial class ProcessOutput
    {
        public void SendOutput(Process process, object value)
        {
            this[process] = value;
        }
    }
}
