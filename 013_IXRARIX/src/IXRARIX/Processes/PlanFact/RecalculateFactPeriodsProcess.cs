using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace IXRARIX.Processes.PlanFact
{
    /// <summary>
    /// Recalculation of the fact values of the given fact calculation settings (the server's
    /// RecalculateFactPeriodsProcessHandler reads their keys from the process object); the invoices
    /// the recalculation was asked for travel as the parameter SchetIDs.
    /// </summary>
    public static class RecalculateFactPeriodsProcess
    {
        public const string Name = "RecalculateFactPeriodsProcess";

        public static Process Create(IEnumerable<Guid> factCalcSettingIDs, IEnumerable<Guid> schetIDs = null)
        {
            var process = new Process(Name, factCalcSettingIDs.ToList());
            if (schetIDs != null)
                process.SetParameterValue("SchetIDs", schetIDs.ToList());
            return process;
        }
    }
}
