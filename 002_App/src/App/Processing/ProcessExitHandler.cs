/*
 * Answers process callbacks: source records come from the runtime provider for this handler, and
 * only a Done status reads the process's temp file back as FileProcessInfo.
 */
using System.Collections.Generic;
using RaldaVia.Common;

namespace App.Processing
{
    internal class ProcessExitHandler : ProcessHandlerBase
    {
        public override List<SourceRecord> GetSourceRecords()
        {
            return Runtime.SourceRecordProvider.GetRecords(this);
        }

        public override void HandleProcessStatus(ProcessStatus status, Process process, ProcessOutput result)
        {
            if (status != ProcessStatus.None)
            {
                if (status == ProcessStatus.Done)
                {
                    // The "as" cast gives null rather than throwing when the stored object is
                    // another type.
                    var obj = Runtime.ProcessRegistry.DeserializeFromTempFile(process) as FileProcessInfo;
                }
            }
        }
    }
}
