// Stand-in for the framework's client report call (GEst.Client.Utils.Show): the object's document by its
// template, made on the server (CREATE_DOCUMENT), each file shown in a report window (printed at once when forced).
using RaldaVia.Client.Reports;
using RaldaVia.Common;
using RaldaVia.Common.Collections;

namespace GEst.Client
{
    public static partial class Utils
    {
        public static void Show(object context, string template, bool force = false, bool isPrintable = false)
        {
            var results = CreateDocument(context, template, true);
            if (results != null)
                foreach (ReportResult result in results)
                    VCReport.ShowReportInWindow(result.FileName, result.Content, null, isPrintable, force, null);
        }

        /// <summary>The files of the object's document by its template, made on the server (null when none).</summary>
        public static ReportResults CreateDocument(object context, string template, bool needFetch)
        {
            var process = new Process("CREATE_DOCUMENT", context);
            process.AddArgument("Template", template);
            process.AddArgument("NEED_FETCH", needFetch);
            return process.Run()[process] as ReportResults;
        }
    }
}
