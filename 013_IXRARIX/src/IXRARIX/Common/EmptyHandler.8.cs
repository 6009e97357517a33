/*
 * Provides a project event handler whose OnExecuted override ignores the process and its output
 * entirely.
 */
using IXRARIX.Projects;

namespace IXRARIX.Common
{
    public class EmptyHandler : ProjectEventHandler
    {
        public override void OnExecuted(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
        }
    }
}
