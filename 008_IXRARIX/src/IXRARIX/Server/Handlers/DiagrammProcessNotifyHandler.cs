/*
 * Fills in the load history of a schet process object before the diagram process runs. It listens
 * for the "DIAGRAMM_PROCESS" notification on PROCESS_OBJECT_SCHET and registers no processes of
 * its own. At the Prepare stage it sets LoadHistory through the inherited GetLoadHistory, but only
 * when it is still null. It then always passes the notification on to the base handler.
 */
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Server.Handlers.ImportDataHandlers;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Обработчик бинарных процессов для схемы ОМС
    /// </summary>
    internal class DiagrammProcessNotifyHandler : SchetImportProcessHandler
    {
        public static ComponentKey Key = new("IES", "DiagrammProcessNotifyHandler");

        public override List<ProcessKey> GetProcessKeys() => new();

        public override List<ProcessKey> GetNotifyKeys()
        {
            return new()
            {
                new ProcessKey("DIAGRAMM_PROCESS", "IES.PROCESS_OBJECT_SCHET")
            };
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.Prepare:
                    switch (process.Name)
                    {
                        case "DIAGRAMM_PROCESS":
                            if (process.Object is PROCESS_OBJECT_SCHET pos)
                            {
                                // A LoadHistory that is already set is kept. The assignment
                                // happens before base.Notify, so the base handler receives the
                                // object with LoadHistory filled.
                                if (pos.LoadHistory == null)
                                    pos.LoadHistory = GetLoadHistory(pos);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            base.Notify(stage, process, processOutput);
        }

        /// <summary>
        /// Returns false for every process and load history, whatever their content.
        /// </summary>
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh) => false;
    }


}
