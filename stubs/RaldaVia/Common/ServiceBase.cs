// Stand-in for the framework's RaldaVia.Common.ServiceBase: the serializable base of the results and holders that services pass on (QueueResult, SingleResult, PlanFactStruct, RabbitWatcherHolderDict).
using System;

namespace RaldaVia.Common
{
    [Serializable]
    public abstract partial class ServiceBase
    {
    }
}
