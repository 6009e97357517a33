/*
 * Registers three report process names and, when a CREATE_DOCUMENT process completes, renames each
 * produced report file using the entity the process was run for. The base handling then runs for
 * every event.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Tools;
using IXRARIX.Server.Services;

namespace ReportDocuments
{
    internal class ReportCreateProcess : ProcessCore.ProcessHandlerBase
    {
        public override List<ProcessModel.ProcessDescriptor> GetReportProcesses()
        {
            List<ProcessModel.ProcessDescriptor> lResults = base.GetReportProcesses();
            lResults.Add(new ProcessModel.ProcessDescriptor("REPORT_CREATE", null));
            lResults.Add(new ProcessModel.ProcessDescriptor("CREATE_DOCUMENT_FROM_MEMORY", null));
            lResults.Add(new ProcessModel.ProcessDescriptor("CREATE_DOCUMENT", null));
            return lResults;
        }

        public override void ExecuteReportProcess(ProcessEvent aRobotState, Process aProcess, ProcessOutput aOutput)
        {
            if (aRobotState == ProcessEvent.Complete
                    && StringHelper.AreEqual(ProcessHelper.GetSelector(aProcess), "CREATE_DOCUMENT"))
            {
                Evaluation.EntityItem lCommandResult = null;
                // RobotParameter may be a single entity or an array, in which case its first
                // element is used; an empty array throws, and any other type leaves the names
                // unchanged.
                if (aProcess.Parameters[ProcessParameterNames.RobotParameter] is Evaluation.EntityItem)
                {
                    lCommandResult = (Evaluation.EntityItem)aProcess.Parameters[ProcessParameterNames.RobotParameter];
                }
                else if (aProcess.Parameters[ProcessParameterNames.RobotParameter] is Evaluation.EntityItem[])
                {
                    lCommandResult = ((Evaluation.EntityItem[])aProcess.Parameters[ProcessParameterNames.RobotParameter])[0];
                }

                if (lCommandResult != null)
                {
                    // The process result is cast to ReportResults, and each FileName is rebuilt by
                    // ReportFileHelper from the current name and the entity.
                    foreach (ReportResult lReportResult in (ReportResults)ProcessHelperServer.GetProcessResult(aOutput, aProcess))
                    {
                        lReportResult.FileName = ReportFileHelper.GetReactAttachmentFilename(FileNameRule.ReportNameHolder.Instance, lReportResult.FileName, lCommandResult);
                    }
                }

            }
            // Called for every event and selector, after any renaming.
            base.ExecuteReportProcess(aRobotState, aProcess, aOutput);
        }

    }
}
