/*
 * Declares a single constant, Name, holding the string "ProcessFactRecalcInfo".
 */
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Processes.PlanFact
{
    public static class ProcessFactRecalcInfo
    {
        public const string Name = "ProcessFactRecalcInfo";
    }
}
