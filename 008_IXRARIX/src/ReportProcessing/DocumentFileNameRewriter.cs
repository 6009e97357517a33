/*
 * When a completed CREATE_DOCUMENT step produces a document, each report result's file name is
 * rebuilt from the naming settings, the old name and that document, before the chain continues.
 */
using RaldaVia.Common;
using RaldaVia.Common.Collections;

namespace ReportProcessing
{
    internal class DocumentFileNameRewriter : ProcessCommandHandler
    {

        public override void OnProcessExecuted(ProcessStage stepResult, Process proc, ProcessOutput procOut)
        {
            if (stepResult == ProcessStage.Completed && TextHelper.AreEqual(ProcessCommandReader.GetMethodName(proc), "CREATE_DOCUMENT"))
            {
                DocumentInfo recEnc = null;

                // The result may be a single DocumentInfo or an array of them; for an array only
                // the first element names the files.
                if (ProcessResultReader.GetDocument(proc) is DocumentInfo)
                {
                    recEnc = (DocumentInfo)ProcessResultReader.GetDocument(proc);
                }
                else if (ProcessResultReader.GetDocument(proc) is DocumentInfo[])
                {
                    recEnc = ((DocumentInfo[])ProcessResultReader.GetDocument(proc))[0];
                }

                // Any other result type leaves every file name unchanged.
                if (recEnc != null)
                {
                    ReportResults reportResults = (ReportResults)ReportResultExtractor.Extract(procOut, proc);
                    foreach (ReportResult reportResult in reportResults)
                    {
                        reportResult.FileName = FileNameResolver.CreateDocumentFileName(DocumentNaming.Settings, reportResult.FileName, recEnc);

                    }
                }
            }

            // This is reached for every stage and method, so later handlers run whether or not
            // names were rewritten.
            ProcessChain.Continue(this, stepResult, proc, procOut);
        }
    }
}
