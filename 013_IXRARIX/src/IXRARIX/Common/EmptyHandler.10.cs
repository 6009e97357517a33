/*
 * Provides a result handler that discards every process result it receives.
 */
using RaldaVia.Common;

namespace IXRARIX.Common
{
    public class EmptyHandler : RaldaVia.Common.ProcessResultHandler
    {
        /// <summary>
        /// Reads neither argument, so null inputs cause no exception.
        /// </summary>
        public override void HandleResult(Process process, ProcessOutput processOutput)
        {
        }
    }
}
