/*
 * An internal event handler that keeps its base subscriptions and ignores every process event it
 * receives.
 */
using System.Collections.Generic;

namespace Processing
{
    internal class KernelEventHandler : EventHandlerBase
    {
        public override List<EventSubscription> GetEventSubscriptions()
        {
            return base.GetEventSubscriptions();
        }

        public override void OnProcessEvent(ProcessPhase phase, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
        }
    }
}
