/*
 * Overrides OnProcessOutput with an empty body, so any process output passed to it is ignored.
 */
namespace App.Processes
{
    using __nac0c8045707501c2acac156f;
    using RaldaVia.Common;
    
    public class ProcessOutputHandler : __n59f5df3adaaa49846cabfd23
    {
        public override void OnProcessOutput(Process process, ProcessOutput output)
        {
        }
    }
}
