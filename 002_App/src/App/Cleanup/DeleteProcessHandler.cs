/*
 * Acts on a process's delete action only in the default phase, passing a value taken from the
 * process, with "Delete", to another call.
 */
namespace App.Cleanup
{
    internal class DeleteProcessHandler:ProcessActionBase
    {
        public override void HandleDeleteAction(ProcessPhase phase,RaldaVia.Common.Process process,RaldaVia.Common.ProcessOutput output)
        {
            // Any other phase, or a lookup result that is not a ProcessDocument, leaves the method
            // doing nothing.
            if(phase == default(ProcessPhase) && o.aq.a9824158cb214cb392472b849243344b(process) is ProcessDocument){
                _ = (ProcessDocument)o.aq.a9824158cb214cb392472b849243344b(process);
                o.at.ic(o.ar.ia(process),"Delete");
            }
        }
    }
}
