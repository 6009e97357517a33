// Stand-in for the framework's ExtraUIReportOpenProcess: the client process that opens (or saves) the
// report files a server process produced.
using RaldaVia.Common;
using RaldaVia.Common.Collections;

namespace RaldaVia.Processes
{
    public static partial class ExtraUIReportOpenProcess
    {
        public const string Name = "ExtraUIReportOpenProcess";

        public static Process Create(ReportResults results, bool open)
        {
            var process = new Process(Name, results) { SendOnServer = false };
            process.SetParameterValue("Open", open);
            return process;
        }
    }
}
