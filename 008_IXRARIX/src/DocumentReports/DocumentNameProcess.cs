/*
 * Renames the files produced when a document is created. After the process stage, for the
 * CREATE_DOCUMENT action, each report result's file name is rebuilt through the report name
 * repository from its current name and the report context, and the base process always runs
 * afterwards.
 */
using RaldaVia.Common.Collections;

namespace DocumentReports
{
    internal class DocumentNameProcess : global::ValidationCore.ProcessBase
    {
        public override void RunProcess(global::ProcessStage step, global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput processOutput)
        {
            if (step == global::ProcessStage.AFTER)
            {

                if (global::BillingServices.StringUtil.AreEqual(global::BillingServices.ProcessInfo2.GetAction(process), "CREATE_DOCUMENT"))
                {
                    global::CalcContext rpt = null;
                    // The argument may be a single context or an array, in which case only its
                    // first element is used; any other argument type leaves rpt null and the names
                    // unchanged.
                    if (global::BillingServices.ProcessArguments.GetArgument(process) is global::CalcContext)
                        rpt = (global::CalcContext)global::BillingServices.ProcessArguments.GetArgument(process);
                    else if (global::BillingServices.ProcessArguments.GetArgument(process) is global::CalcContext[])
                        rpt = ((global::CalcContext[])global::BillingServices.ProcessArguments.GetArgument(process))[0];

                    if (rpt != null)
                    {
                        foreach (RaldaVia.Common.Collections.ReportResult result in (global::RaldaVia.Common.Collections.ReportResults)global::BillingServices.ProcessOutputReader.GetResult(processOutput, process))
                        {
                            result.FileName = global::BillingServices.ReportFileNamer.BuildFileName(global::App.Reporting.ReportNameRepository.Instance, result.FileName, rpt);
                        }
                    }
                }
            }

            base.RunProcess(step, process, processOutput);
        }
    }
}
