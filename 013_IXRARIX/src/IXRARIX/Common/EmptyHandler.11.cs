/*
 * Provides an application component whose Load returns at once, leaving the process output
 * untouched.
 */
namespace IXRARIX.Common
{
    public class EmptyHandler : IXRARIXApplicationComponent
    {
        public override void Load(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            return;
        }
    }
}
