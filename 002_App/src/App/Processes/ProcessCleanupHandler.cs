/*
 * Passes a value taken from the process, with the text "Delete", to h.aw, but only for output in
 * the zero-valued phase.
 */
using RaldaVia.Common;

namespace App.Processes
{
  internal class ProcessCleanupHandler : EventHandlerBase
  {
    public override void HandleProcessOutput(ProcessPhase phase, Process process, ProcessOutput output)
    {
      // Other phases, or a result from h.au.ii that is not a ProcessCommand, leave the output
      // unhandled.
      if (phase == default(ProcessPhase) && h.au.ii(process) is ProcessCommand)
      {
        ProcessCommand command = (ProcessCommand) h.au.ii(process);
        h.aw.f51d59ca14f44fcfa83ed05e35a3400e(h.av.ik(process), "Delete");
      }
    }
  }
}
