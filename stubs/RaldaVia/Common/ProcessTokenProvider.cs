// Stands in for the framework's ProcessTokenProvider (RaldaVia.Common): the cancellation token of a process for the
// time a handler works on it (nothing here cancels a running process, so the token is cancelled only by Cancel).
using System;
using System.Threading;

namespace RaldaVia.Common
{
    public partial class ProcessTokenProvider : IDisposable
    {
        private readonly CancellationTokenSource source = new CancellationTokenSource();

        public ProcessTokenProvider(Process process)
        {
            Process = process;
        }

        public Process Process { get; private set; }

        public CancellationToken Token { get { return source.Token; } }

        public void Cancel()
        {
            source.Cancel();
        }

        public void Dispose()
        {
            source.Dispose();
        }
    }
}
