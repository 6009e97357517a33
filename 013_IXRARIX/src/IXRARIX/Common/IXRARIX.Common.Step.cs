/*
 * Defines a process step whose Execute does nothing when it runs.
 */
namespace IXRARIX.Common
{
    using RaldaVia.Common;

    public class EmptyHandler : RaldaVia.Common.Step
    {
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // empty
        }
    }
}
