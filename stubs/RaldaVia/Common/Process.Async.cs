// Stands in for the framework's process (RaldaVia.Common.Process), its background run: RunAsync runs the process
// on a thread of its own, for the same user and in the apartment scope handed to it, then hands its output to the
// async output handler and to onResult, or its exception to onError; Guid names the run to the client's monitor.
using System;
using System.Threading;
using GEst.Common;

namespace RaldaVia.Common
{
    public partial class Process
    {
        public Guid Guid { get { return ID; } }

        public void RunAsync(IHandleAsyncProcessOutput outputHandler, Action<Process, ProcessOutput> onResult,
            Action<Exception> onError, ApartmentContext context)
        {
            var principal = Thread.CurrentPrincipal;
            var thread = new Thread(() =>
            {
                Thread.CurrentPrincipal = principal;
                context?.AttachToThread();
                try
                {
                    var output = Run();
                    outputHandler?.HandleOutput(this, output);
                    onResult?.Invoke(this, output);
                }
                catch (Exception e)
                {
                    onError?.Invoke(e);
                }
                finally
                {
                    context?.Dispose();
                }
            }) { IsBackground = true, Name = Name };
            thread.Start();
        }
    }

    /// <summary>Takes the output of a process run in the background.</summary>
    public partial interface IHandleAsyncProcessOutput
    {
        void HandleOutput(Process process, ProcessOutput output);
    }
}
