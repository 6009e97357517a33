/*
 * Declares a single constant, Name, holding "RegisterFactRecalcInfoProcess".
 */
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes.PlanFact
{
    public static class RegisterFactRecalcInfoProcess
    {
        public const string Name = "RegisterFactRecalcInfoProcess";
    }
}
