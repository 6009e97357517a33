// Stand-in for the framework's ExtraUIReportOpenProcess made from a process's output: the report files it holds,
// opened on the client.
using RaldaVia.Common;
using RaldaVia.Common.Collections;

namespace RaldaVia.Processes
{
    public static partial class ExtraUIReportOpenProcess
    {
        public static Process Create(object output)
        {
            return Create(output as ReportResults, true);
        }
    }
}
