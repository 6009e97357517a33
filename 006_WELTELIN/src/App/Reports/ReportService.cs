/*
 * Builds report documents through a remote CREATE_DOCUMENT process and shows each returned report
 * in a preview window. The Show entry points go through ProcessReports, which calls CreateDocument
 * and hands every ReportResult to PrintReport and then SaveReport for display. CreateDocument
 * sends the template, both fetch flags and the path of a reports.config file that sits in the
 * folder of the application data path. That path is computed on first use and cached in a static
 * field shared by all calls.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Common.Collections;

namespace App.Reports
{
    public static class ReportService
    {
        private static String __s_configFilePath;
        /// <summary>
        /// Computed once: the directory part of AllDataAppPath is kept, its file name is dropped
        /// and reports.config is appended with the platform separator; later reads return the
        /// cached string.
        /// </summary>
        private static string __pr_configFilePath
        {
            get
            {
                if (null == __s_configFilePath)
                {
                    __s_configFilePath = WELTELIN.Client.ApplicationConfig.AllDataAppPath;
                    string directory = System.IO.Path.GetDirectoryName(__s_configFilePath);
                    __s_configFilePath = String.Concat(directory, System.IO.Path.DirectorySeparatorChar.ToString(), "reports.config");
                }
                return __s_configFilePath;
            }
        }

        /// <summary>
        /// Returns the results without showing them, with data fetch on and smart fetch off.
        /// </summary>
        internal static ReportResults ReadReports(object context, string template)
        {
            return (ReportService.CreateDocument(context, template, true, false));
        }
        internal static ReportResults CreateDocument(object context, string template, Boolean needFetch, bool smartFetch)
        {
            Process pcs = new Process("CREATE_DOCUMENT", context);
            pcs.AddArgument("Template", template);
            pcs.AddArgument("XmlFilePath", __pr_configFilePath);
            pcs.AddArgument("NEED_FETCH", needFetch);
            pcs.AddArgument("SMART_FETCH", smartFetch);
            // Prepare builds the request from the process and Excute sends it; the direct cast
            // means a reply of any other type throws InvalidCastException.
            ReportResults rr = (ReportResults)RaldaVia.Entities.Protocol.Communicator.Excute(RaldaVia.Entities.Protocol.Communicator.Prepare(pcs), pcs);
            return (rr);
        }
        /// <summary>
        /// Always shows the report on the printer stored in the report itself, with force false.
        /// </summary>
        internal static void PrintReport(ReportResult report, Boolean isPrintable)
        {
            ReportService.SaveReport(report, isPrintable, false, report.Printer);
        }
        internal static void SaveReport(ReportResult report, Boolean isPrintable, Boolean force, string printerName)
        {
            String windowTitle;
            String postfix;

            // The title depends on Extension(): with no extension it reads "name - preview text";
            // otherwise the preview text is placed between the bare name and the returned
            // extension.
            postfix = report.FileName.Extension();
            if (String.IsNullOrWhiteSpace(postfix))
            {
                windowTitle = String.Format("{0} - {1}", report.FileName, "print.preview".Translate());
            }
            else
            {
                windowTitle = String.Format("{0} - {1}{2}", report.FileName.NameWithoutExtension(), "print.preview".Translate(), postfix);
            }
            RaldaVia.Client.Reports.VCReport.ShowReportInWindow(windowTitle, report.Content, config: null, isPrintable: isPrintable, force: force, printerName: printerName);
        }
        /// <summary>
        /// Shows results with needFetch true, smartFetch off, not printable and not forced.
        /// </summary>
        internal static void ShowReport(Object context, String template)
        {
            ReportService.ProcessReports(context, template, true, false, false, false);
        }
        /// <summary>
        /// Same as ShowReport except needFetch comes from the caller and the preview is printable.
        /// </summary>
        internal static void ShowReportFetch(Object context, String template, Boolean needFetch)
        {
            ReportService.ProcessReports(context, template, needFetch, false, true, false);
        }
        internal static void ShowReportWithOptions(Object context, String template, Boolean needFetch, Boolean smartFetch)
        {
            ReportService.ProcessReports(context, template, needFetch, smartFetch, true, false);
        }
        internal static void ProcessReports(Object context, String template, Boolean needFetch, bool smartFetch, Boolean isPrintable, Boolean force)
        {
            // Arguments three and four here are needFetch and smartFetch, followed by isPrintable
            // and force; keep argument order in mind when adding callers.
            ReportResults rc = ReportService.CreateDocument(context, template, needFetch, smartFetch);
            // Each result opens its own preview window in the order CreateDocument returned them.
            foreach (ReportResult result in rc) ReportService.PrintReport(result, isPrintable);
        }
    }
}
