/*
 * Extends the report menu holder with role paths for four kinds of report-unload menu items and
 * with a MENU_REPORT_CREATE process that builds a report in the background. Prepare turns a
 * MENU_REPORT_CREATE request for a REPORT_UNLOAD object into a ReportUnloadProcess and copies the
 * client's parameters onto it. It then runs that process asynchronously and reports a monitor
 * entry, then the result or the error, to the client through client processes.
 */
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Processes;
using RaldaVia.Server;

namespace IXRARIX.Server.Holders
{
    public class ReportMenuHolder : RaldaVia.Server.Holders.ReportMenuHolder
    {
        /// <summary>
        /// Registers MENU_REPORT_CREATE so that Prepare below receives it.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ProcessKey("MENU_REPORT_CREATE", null));
            return list;
        }

        /// <summary>
        /// Each added path starts at a report-unload menu item and casts its report-unload
        /// reference to one concrete kind: generic, XML, export or simple report. It then follows
        /// that kind's report to its role records and ends at ROLES.siaRoleID, so the menu query
        /// also fetches the role ids linked to each item.
        /// </summary>
        protected override PathsCollection GetReportMenuItemPaths()
        {
            var pc = base.GetReportMenuItemPaths();
            //ObjectCopyGeneric
            pc.Add(new Path(
                new StepAs("IES.REPORT_UNLOAD_MENU_ITEM"),
                REPORT_UNLOAD_MENU_ITEM.sipReportUnload,
                new StepAs("IES.REPORT_UNLOAD_GENERIC"),
                REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportRights,
                GENERIC_REPORT_RIGHTS.sipRoles,
                ROLES.siaRoleID
                ));
            //ObjectXmlReport
            pc.Add(new Path(
                new StepAs("IES.REPORT_UNLOAD_MENU_ITEM"),
                REPORT_UNLOAD_MENU_ITEM.sipReportUnload,
                new StepAs("IES.REPORT_UNLOAD_XML"),
                REPORT_UNLOAD_XML.sipXmlReport,
                RaldaVia.Entities.XML_REPORT.sicXmlReportRoles,
                XML_REPORT_ROLE.sipRoles,
                ROLES.siaRoleID
                ));
            //ExportData
            pc.Add(new Path(
                new StepAs("IES.REPORT_UNLOAD_MENU_ITEM"),
                REPORT_UNLOAD_MENU_ITEM.sipReportUnload,
                new StepAs("IES.REPORT_UNLOAD_EXPORT"),
                REPORT_UNLOAD_EXPORT.sipExportData,
                RaldaVia.Entities.EXPORT_DATA.sicExportDataRoles,
                EXPORT_DATA_ROLE.sipRoles,
                ROLES.siaRoleID
                ));
            //SimpleReport
            pc.Add(new Path(
                new StepAs("IES.REPORT_UNLOAD_MENU_ITEM"),
                REPORT_UNLOAD_MENU_ITEM.sipReportUnload,
                new StepAs("IES.REPORT_UNLOAD_SIMPLE"),
                REPORT_UNLOAD_SIMPLE.sipReport,
                RaldaVia.Entities.BaseReport.sicAccess,
                RaldaVia.Entities.ReportRole.sipRoleID,
                RaldaVia.Entities.ROLES.siaRoleID
                ));

            return pc;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "MENU_REPORT_CREATE":
                    REPORT_UNLOAD reportUnload;
                    // If the process object is missing or is not a REPORT_UNLOAD, the base
                    // handling runs instead.
                    if ((reportUnload = process.Object as REPORT_UNLOAD) != null)
                    {
                        // Only the name is fetched, because it labels the monitor entry and the
                        // result messages.
                        reportUnload.FetchAttributes.Add(REPORT_UNLOAD.siaName);
                        reportUnload.Fetch(false);
                        string reportName = reportUnload.Name.Value;
                        Process thisProcess = ReportUnloadProcess.Create(reportUnload);
                        // The unload runs as its own process, so the request's chosen templates,
                        // client parameters, save path and web-client flag are copied onto it.
                        thisProcess.SetParameterValue("ChosenTemplates", process.GetParameterValue("ChosenTemplates"));
                        thisProcess.SetParameterValue("ClientParameters",
                            process.GetParameterValue("ClientParameters"));
                        thisProcess.SetParameterValue("SAVE_PATH", process.GetParameterValue("SAVE_PATH"));
                        //Флаг, нужный для понимания, что процесс создания отчётов идёт из web-клиента
                        thisProcess.SetParameterValue("FromWebApi", process.GetParameterValue("FromWebApi"));
                        // RunAsync returns before the report is built. On success, the callback
                        // wraps the unload's output in an open-report process and sends it to the
                        // client. On failure, it sends the packed exception instead. The current
                        // apartment context, if any, is detached and handed to the async run.
                        thisProcess.RunAsync(
                            process.GetData("IHandleAsyncProcessOutput") as IHandleAsyncProcessOutput,
                            delegate(Process p, ProcessOutput po)
                            {
                                Process processing = ExtraUIReportOpenProcess.Create(po[p]);
                                sendToClient(
                                    AddClientResultProcess.Create(
                                        processing, reportName,
                                        "Формирование отчётов"), po);
                            },
                            delegate(System.Exception e)
                            {
                                sendToClient(
                                    AddClientResultProcess.Create(
                                        ShowProcessErrorOnClientProcess.Create(
                                            new PackedProcessException(process, e.Message,
                                                e.InnerException)), reportName,
                                        "Формирование отчётов"));
                            }, GEst.Common.ApartmentContext.Current?.DetachContect());

                        // Sent right after the start so the client can track the background
                        // process by its Guid and the server id while it runs.
                        sendToClient(AddClientMonitorProcess.Create(thisProcess.Guid, BaseConfiguration.ServerID,
                            reportName));
                    }
                    else
                        base.Prepare(process, processOutput);

                    break;
                default:
                    base.Prepare(process, processOutput);
                    break;
            }
        }
    }
}
