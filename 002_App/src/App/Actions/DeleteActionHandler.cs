/*
 * When the status is Delete and the origin's process result is a ProcessResultType, passes the
 * origin's target to the entity logic's ProcessUnused with the label "Delete".
 */
using RaldaVia.Common;

namespace App.Actions
{
    /// <summary>
    /// Обработчик действия удаления записи
    /// </summary>
    internal class DeleteActionHandler : ActionHandlerBase
    {
        public override void Run(ActionStatus status, Process origin, ProcessOutput output)
        {
            // Any other status returns without doing anything.
            if (status == ActionStatus.Delete)
            {
                // A result of any other type, or none, skips the call below.
                if (ProcessHelpers.Processes.GetResult(origin) is ProcessResultType)
                {
                    var dropRecord = (ProcessResultType)ProcessHelpers.Processes.GetResult(origin);
                    ProcessHelpers.EntityLogic
                        .ProcessUnused(ProcessHelpers.Targets.GetTarget(origin), "Delete");
                }
            }
        }
    }
}
