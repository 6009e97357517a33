using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes.MtrSchetOut
{
    /// <summary>
    /// Save of an outgoing MTR invoice (SaveMtrSchetOutProcessHandler): the incoming LPU invoices
    /// it is built from are pushed onto the process, and whether they are recalculated afterwards
    /// travels with it (the distribution process hands its own flag on).
    /// </summary>
    public static class SaveMtrSchetOutProcess
    {
        public const string Name = "SaveMtrSchetOutProcess";
        public const string pSourceSchets = "SourceSchets";
        public const string pIsRecalcNeeded = "IsRecalcNeeded";

        public static Process Create(MTR_SCHET_OUT schetOut, bool isRecalcNeeded)
        {
            Process process = new Process(Name, schetOut);
            process.SetParameterValue(pIsRecalcNeeded, isRecalcNeeded);
            return process;
        }

        /// <summary>
        /// Adds a source invoice once.
        /// </summary>
        public static void PushSourceSchet(this Process process, MTR_SCHET_LPU schet)
        {
            var schets = process.GetParameterValue(pSourceSchets) as List<MTR_SCHET_LPU>;
            if (schets == null)
                process.SetParameterValue(pSourceSchets, schets = new List<MTR_SCHET_LPU>());
            if (!schets.Contains(schet))
                schets.Add(schet);
        }

        public static IEnumerable<MTR_SCHET_LPU> GetSourceSchets(this Process process)
        {
            return process.GetParameterValue(pSourceSchets) as List<MTR_SCHET_LPU> ?? new List<MTR_SCHET_LPU>();
        }

        /// <summary>
        /// False when the flag was not given.
        /// </summary>
        public static bool IsRecalcNeeded(this Process process)
        {
            return process.GetParameterValue(pIsRecalcNeeded) as bool? ?? false;
        }
    }
}
