/*
 * Defines a PeriodicProcessTracker subclass keyed by UserID 1 and CommandID 0.
 */
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    public class ProcessTracker : PeriodicProcessTracker
    {
        public static ProcessKey Key = new ProcessKey { UserID = 1, CommandID = 0 };
    }
}
