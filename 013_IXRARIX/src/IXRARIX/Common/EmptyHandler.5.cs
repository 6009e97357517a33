/*
 * A binding handler whose HandleBinding override does nothing with the process or its output.
 */
using RaldaVia.Entities;
using RaldaVia.Common;
using IXRARIX.Entities;

namespace IXRARIX.Common
{
    public class EmptyHandler : CustomBindingHandler
    {
        public override void HandleBinding(Process process, ProcessOutput processOutput)
        {
        }
    }
}
