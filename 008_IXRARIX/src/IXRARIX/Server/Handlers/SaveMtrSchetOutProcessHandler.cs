/*
 * Handles SaveMtrSchetOutProcess on an MTR_SCHET_OUT by linking it to its source MTR_SCHET_LPU
 * records. When recalculation is needed, it also queues a recalc for each source. Both loops call
 * GetSourceSchets on the process, and all inserts and recalcs are added as child processes of one
 * process that requires a transaction.
 */
using RaldaVia.Common;
using GEst.Entities;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Common;
using System.Collections.Generic;

using IXRARIX.Entities.Holders;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes.MtrSchetOut;
using IXRARIX.Processes;

namespace IXRARIX.Server.Handlers
{
    internal class SaveMtrSchetOutProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "SaveMtrSchetOutProcessHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            result.Add(new ProcessKey("SaveMtrSchetOutProcess", "IES.MTR_SCHET_OUT"));

            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            process.NeedTransaction = true;
            foreach (MTR_SCHET_LPU item in process.GetSourceSchets())
            {
                MTR_SCHET_OUT_LINK link = (MTR_SCHET_OUT_LINK)BaseObject.GetInstance("IES.MTR_SCHET_OUT_LINK", true);
                link.MtrSchetLpu = item;
                link.MtrSchetOut = (MTR_SCHET_OUT)process.Object;

                // Each link becomes a child insert process. The process object is cast to
                // MTR_SCHET_OUT, which throws for any other type.
                process.Add(KernelInsertProcess.Create(link));
            }

            if (process.IsRecalcNeeded())
            {
                foreach (MTR_SCHET_LPU item in process.GetSourceSchets())
                {
                    // The recalc is keyed by the source's SchetID and records this process's name
                    // as the reason.
                    process.Add(SchetRecalcProcess.Create(item.SchetID.Value, reason: process.Name));
                }
            }
        }
    }
}
