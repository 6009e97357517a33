/*
 * Rewrites report output file names once a CREATE_DOCUMENT process completes, using the ActEntry
 * in the process data as the template for name formatting, while other processes and stages go
 * straight to the base handler.
 */
using RaldaVia.Common;

namespace DocumentCreation
{
    internal class CreateDocumentHandler : ProcessHandlerBase
    {
        public override void Execute(ProcessStage _actionType, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput _output)
        {
            // Acts only in the Completed stage of "CREATE_DOCUMENT"; every stage still reaches the
            // base call.
            if (_actionType == ProcessStage.Completed && AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetName(process), "CREATE_DOCUMENT"))
            {
                ActEntry ReportTemplate = null;

                // Process data may be a single ActEntry or an array of them; for an array only the
                // first element is used, so an empty array throws.
                if (AppServices.ProcessData.GetData(process) is ActEntry)
                {
                    ReportTemplate = (ActEntry)AppServices.ProcessData.GetData(process);
                }
                else if (AppServices.ProcessData.GetData(process) is ActEntry[])
                {
                    ReportTemplate = ((ActEntry[])AppServices.ProcessData.GetData(process))[0];
                }

                if (ReportTemplate != null)
                {
                    // Each result's FileName is reformatted from its current value and the
                    // template.
                    foreach (RaldaVia.Common.Collections.ReportResult RepRes in (RaldaVia.Common.Collections.ReportResults)AppServices.OutputResults.Get(_output, process))
                    {
                        RepRes.FileName = AppServices.NameFormatter.Format(ReportNames.ReportNameResolver.FilePath, RepRes.FileName, ReportTemplate);
                    }
                }
            }

            base.Execute(_actionType, process, _output);
        }
    }
}
