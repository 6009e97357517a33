/*
 * Supplies a process handler whose Handle override ignores its process and output and does
 * nothing.
 */
using RaldaVia.Common;
using RaldaVia.Expressions;

namespace IXRARIX.Common
{
    public class EmptyHandler : ProcessHandlers.ProcessHandler
    {
        public override void Handle(Process process, ProcessOutput processOutput)
        {
        }
    }
}
