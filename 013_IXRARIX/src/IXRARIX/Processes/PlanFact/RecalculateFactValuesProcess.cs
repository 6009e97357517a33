using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Processes.PlanFact
{
    /// <summary>
    /// Recalculation of the fact values of the given cases (IES.SCHET_SLUCH keys, the process object), which the
    /// server's RecalculateFactValuesProcessHandler runs.
    /// </summary>
    public static class RecalculateFactValuesProcess
    {
        public const string Name = "RecalculateFactValuesProcess";

        public static Process Create(List<Guid> schetSluchIDs)
        {
            return new Process(Name, schetSluchIDs);
        }
    }
}
