/*
 * Provides a ProcessHandler whose Handle does nothing, leaving process and output unchanged.
 */
using RaldaVia.Common;
using RaldaVia.Entities;
using ProcessHandling;

namespace IXRARIX.Common
{
    public class EmptyHandler:ProcessHandler
    {

        public override void Handle(Process process, ProcessOutput processOutput)
        {
            
        }
    }
}
