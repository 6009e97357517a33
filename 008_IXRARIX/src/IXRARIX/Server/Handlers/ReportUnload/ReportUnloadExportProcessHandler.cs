/*
 * Registers the batch-unload handler for REPORT_UNLOAD_EXPORT objects; the shared item logic
 * builds the conditions, and each ReportItemRun call runs the unload's ExportData export with
 * them.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Processes;


namespace IXRARIX.Server.Handlers.ReportUnload 
{
    internal class ReportUnloadExportProcessHandler : ReportUnloadWithItemsProcessHandler<REPORT_UNLOAD_EXPORT>
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processKeys = base.GetProcessKeys();

            processKeys.Add(new ProcessKey("ReportUnloadProcess", "IES.REPORT_UNLOAD_EXPORT"));
            return processKeys;
        }

        protected override ReportResults ReportItemRun(Process process,
            Dictionary<string, ILexem> reportParameters, Hashtable conditions)
        {
            // conditions maps each target report id to condition XML, either for all items or for
            // one group; a fresh empty Hashtable goes as the last argument on every call.
            REPORT_UNLOAD_EXPORT report = (REPORT_UNLOAD_EXPORT)process.Object;
            Hashtable clientHashtable = conditions;

            //запускаем отчет по экспорту
            return (ExportDataProcess.Run(report.ExportData, reportParameters, clientHashtable, new Hashtable()));
        }
    }
}
