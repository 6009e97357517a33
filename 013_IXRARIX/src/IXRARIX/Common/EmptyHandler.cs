/*
 * Implements a change handler whose HandleAsync has an empty body, so the process and its output
 * are never read or changed.
 */
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Common
{
    public class EmptyHandler : DynEntityChangedHandler
    {
        public override void HandleAsync(Process process, ProcessOutput processOutput)
        {
        }
    }
}
