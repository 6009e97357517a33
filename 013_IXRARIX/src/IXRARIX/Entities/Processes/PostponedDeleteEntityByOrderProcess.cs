using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// Deletes an object's dependent rows in the order of the postponed delete settings (process
    /// DeleteEntityByOrderProcess, parameter PostponedDeleteEntityKernelId), run by the server's handler.
    /// </summary>
    public static class PostponedDeleteEntityByOrderProcess
    {
        public const string Name = "DeleteEntityByOrderProcess";

        public static Process Create(KernelId kernelId)
        {
            Process process = new Process(Name);
            process.SetParameterValue("PostponedDeleteEntityKernelId", kernelId);
            return process;
        }
    }
}
