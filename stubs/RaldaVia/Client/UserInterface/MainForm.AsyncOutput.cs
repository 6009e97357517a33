// Stand-in for the framework's main window as the taker of a background process's output
// (RaldaVia.Common.IHandleAsyncProcessOutput): the client's pipeline has already run the processes the
// output's process added, so the window has nothing left to do with it.
using RaldaVia.Common;

namespace RaldaVia.Client.UserInterface
{
    public partial class MainForm : IHandleAsyncProcessOutput
    {
        public void HandleOutput(Process process, ProcessOutput output)
        {
        }
    }
}
