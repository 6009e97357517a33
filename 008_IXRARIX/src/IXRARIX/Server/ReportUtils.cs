/*
 * Static helpers that generate report output for one business object through the platform's report
 * processes. Apart from GenerateReport, each variant fetches the attributes its report kind needs,
 * builds a user-query dictionary mapping "ID" to the object's primary key as a string, runs the
 * matching process and returns the generated contents as byte arrays, or as a file-name-to-bytes
 * map for data export. SimpleReportProcessing logs errors and returns null, while the other
 * variants let exceptions propagate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Processes;
using GEst.Common;
using System.IO;
using RaldaVia.Extensions.BaseObject;
using GEst.Expression;
using GEst.Report;
using RaldaVia.SDProcessing;
using Path = GEst.Expression.Path;

namespace IXRARIX.Server
{
    internal static class ReportUtils
    {
        /// <summary>
        /// Runs CREATE_DOCUMENT_SERVER for reportObj with the template name and both fetch flags as
        /// parameters; the result is the output entry keyed by the process itself.
        /// </summary>
        public static ReportResults GenerateReport(object reportObj, string templName, bool needFetch, bool smartFetch)
        {
            RaldaVia.Common.Process p = new RaldaVia.Common.Process("CREATE_DOCUMENT_SERVER", reportObj);
            p.SetParameterValue("Template", templName);
            p.SetParameterValue("NEED_FETCH", needFetch);
            p.SetParameterValue("SMART_FETCH", smartFetch);

            ReportResults reportResults = (ReportResults)p.Run()[p];

            return reportResults;
        }

        public static byte[] SimpleReportProcessing(Report dbReport, BaseObject bo)
        {
            try
            {
                if (dbReport != null)
                {
                    // Only the filter value attribute is fetched, since the client filter below is
                    // read from it.
                    dbReport.FetchAttributes = new PathsCollection(Report.siaFilterValue);
                    dbReport.Fetch(false);

                    Process proc = new Process("REPORT_CREATE", dbReport);
                    proc.SetParameterValue("SKIP_OPEN_FILE", true);
                    proc.SetParameterValue("ClientFilter", true);
                    proc.SetParameterValue("NEED_FETCH", true);
                    var uqoDictionary = new Dictionary<string, ILexem>();
                    uqoDictionary.Add("ID", new ConstOperand(bo.PrimaryKeyAsString));

                    // The report's filter gets its user queries resolved from the dictionary, so
                    // "ID" carries the object's key when it is passed as ClientFilter.
                    var clientfilter = ReportHelper.GetFilterValue(dbReport);
                    UserQueryOperand.ImportResolvedUserQueries(clientfilter, uqoDictionary);

                    proc.SetParameterValue("ClientFilter", clientfilter);
                    ProcessOutput procOut = proc.Run();

                    var reportResults = (ReportResults)procOut[proc];

                    // Only the first generated result is returned.
                    return reportResults[0].Content;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as null, the same value returned for a null
                // report.
                TraceWrapper.WriteLine(ex.ToString());
            }

            return null;
        }

        public static List<byte[]> GenericReportProcessing(GENERIC_REPORT_MAIN report, BaseObject bo)
        {
            var ret = new List<byte[]>();
            PathsCollection pc = new PathsCollection();
            // Templates, item conditions, grouping paths, static group conditions and generator
            // parameter values and authors are all requested in a single fetch.
            pc.Add(new Path(GENERIC_REPORT_MAIN.sicGenericReportTemplates, Step.All));
            pc.Add(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.siaCondition));
            pc.Add(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new StepAs(GENERIC_REPORT_GROUPBY.typeName), GENERIC_REPORT_GROUPBY.siaGroupByPaths));
            pc.Add(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorLinks, GENERATOR_LINK.sipGrCommonGenerator, GR_COMMON_GENERATOR.sicGenericReportGroups, new StepAs(STATIC_GROUPS.typeName), STATIC_GROUPS.siaCondition));
            pc.Add(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaValue));
            pc.Add(new Path(GENERIC_REPORT_MAIN.sicGenericReportMainItems, GENERIC_REPORT_MAIN_ITEM.sipGenericReport, GENERIC_REPORT.sicGeneratorParams, GENERATOR_PARAMS.siaMakeUser));
            report.FetchAttributes = pc;
            report.Fetch();

            // With no templates nothing is generated and an empty list comes back.
            if (report.GenericReportTemplates.Count > 0)
            {
                GENERIC_REPORT_TEMPLATE[] templs = new GENERIC_REPORT_TEMPLATE[report.GenericReportTemplates.Count];
                templs.SetValue(report.GenericReportTemplates[0], 0);

                Dictionary<string, ILexem> uqoDictionary = new Dictionary<string, ILexem>();
                uqoDictionary.Add("ID", new ConstOperand(bo.PrimaryKeyAsString));

                // Each result of the generic report process adds its content, in the order the
                // results are enumerated.
                ReportResults rrrr = (ReportResults)CreateGenericReportProcess.Run(report, templs, uqoDictionary, false, null);

                foreach (var r in rrrr)
                {
                    ret.Add(r.Content);
                }
            }

            return ret;
        }

        public static List<byte[]> FileReportProcessing(GENERIC_REPORT_FILE report, BaseObject bo)
        {
            var ret = new List<byte[]>();
            // The content is loaded through the copy returned by GetTheSame, set on this report
            // and marked as read and unedited.
            report.SetContent(GetFileContentProcess.Run(report.GetTheSame<GENERIC_REPORT_FILE>((Apartment)null)), null);
            report.Content.WasEdited = false;
            report.Content.WasReaded = true;

            if (report.Content.IsNull)
            {
                // Empty stored content is an error rather than an empty result.
                throw new Exception("Содержимое файла пустое.");
            }

            string xmlData = null;
            using MemoryStream ms = new MemoryStream(report.Content.Value);
            using StreamReader st = new StreamReader(ms, true);
            xmlData = st.ReadToEnd();

            // On failure the string returned in path becomes the exception message below.
            if (GENERIC_REPORT_MAIN.TryReadGenericReport(xmlData, out GENERIC_REPORT_MAIN genReport, out string path, out var dso))
            {
                if (genReport.GenericReportTemplates.Count > 0)
                {
                    GENERIC_REPORT_TEMPLATE[] templs = new GENERIC_REPORT_TEMPLATE[genReport.GenericReportTemplates.Count];
                    templs.SetValue(genReport.GenericReportTemplates[0], 0);

                    Dictionary<string, ILexem> uqoDictionary = new Dictionary<string, ILexem>();
                    uqoDictionary.Add("ID", new ConstOperand(bo.PrimaryKeyAsString));

                    // Same as GenericReportProcessing, except that the fourth argument is true
                    // here.
                    ReportResults rrrr = (ReportResults)CreateGenericReportProcess.Run(genReport, templs, uqoDictionary, true, null);

                    foreach (var r in rrrr)
                    {
                        ret.Add(r.Content);
                    }
                }

            }
            else
            {
                throw new Exception(path);
            }

            return ret;
        }

        public static List<byte[]> XMLReportProcessing(XML_REPORT rep, BaseObject bo)
        {
            PathsCollection pc = new PathsCollection();
            pc.Add(XML_REPORT.siaFileNameLexem);
            pc.Add(XML_REPORT.siaXMLCondition);
            pc.Add(XML_REPORT.siaIsOpen);
            rep.FetchAttributes = pc;
            rep.Fetch();

            List<UserQueryOperand> lsResolvedUserQueries = new List<UserQueryOperand>();
            // The condition and the file name are stored as serialized lexems; both are read back
            // and their user-query operands gathered into one list.
            UserQueryOperand.CollectUserQueryOperands((Lexem)XmlHRSerializer.ReadString(rep.XMLCondition.Value), lsResolvedUserQueries);
            UserQueryOperand.CollectUserQueryOperands((Lexem)XmlHRSerializer.ReadString(rep.FileNameLexem.Value), lsResolvedUserQueries);

            // The process is looked up by the CreateXMLReportProcess type name and receives the ID
            // dictionary as its "uqo" parameter.
            Process proc = new Process(nameof(CreateXMLReportProcess), rep);
            Dictionary<string, ILexem> uqoDictionary = new Dictionary<string, ILexem>();
            uqoDictionary.Add("ID", new ConstOperand(bo.PrimaryKeyAsString));
            proc.SetParameterValue("uqo", uqoDictionary);

            List<byte[]> res = new List<byte[]>();

            // Results come from the "data" output entry; when it is null an empty list is
            // returned.
            ReportResults ress = (ReportResults)proc.Run()["data"];

            if (ress != null)
            {
                foreach (var r in ress)
                {
                    res.Add(r.Content);
                }
            }

            return res;
        }

        public static Dictionary<string, byte[]> ExportDataProcessing(EXPORT_DATA ed, BaseObject bo)
        {
            var pc = new PathsCollection();
            pc.Add(new Path(EXPORT_DATA.siaParameters));
            pc.Add(new Path(EXPORT_DATA.siaIsOpen));
            pc.Add(new Path(EXPORT_DATA.sicExportTables, EXPORT_TABLE.siaCondition));
            pc.Add(new Path(EXPORT_DATA.sicExportTables, EXPORT_TABLE.siaFileNameAttrs));
            pc.Add(new Path(EXPORT_DATA.sicExportTables, EXPORT_TABLE.sicExportColumns, EXPORT_COLUMN.siaAttributePath));
            ed.FetchAttributes = pc;
            ed.Fetch();

            Hashtable parameters = new Hashtable();

            // Parameters is a ';'-separated list of key=value pairs; empty entries are dropped, so
            // "a=1;;b=2" gives two pairs, and a repeated key keeps its last value.
            if (!ed.Parameters.IsEmpty)
            {
                var paramsStr = ed.Parameters.Value;
                var param_vals = paramsStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                var param_map = new Hashtable(param_vals.Length);

                foreach (var param in param_vals)
                {
                    // Only the text after the first '=' is kept, so "k=v=w" stores "v"; an entry
                    // without '=' throws IndexOutOfRangeException, which nothing here catches.
                    var parameter = param.Split('=');
                    param_map[parameter[0].Trim()] = parameter[1].Trim();
                }

                foreach (string val in param_map.Values)
                {
                    // The lazy match finds each %%...%% placeholder separately: "x%%A%%y%%B%%"
                    // yields "%%A%%" and "%%B%%".
                    var matches = Regex.Matches(val, @"%%.*?%%");
                    foreach (Match match in matches)
                    {
                        try
                        {
                            // Substring drops two percent signs at each end, so "%%A%%" parses
                            // "A"; text that fails to parse or is not a user-query operand is
                            // skipped silently.
                            var expr = (UserQueryOperand)LexemProcessor.Parse(match.Value.Substring(2, match.Value.Length - 4));
                            // The placeholder is stored under its full text including the percent
                            // signs, so a placeholder repeated in several values shares one entry.
                            parameters[match.Value] = expr;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            Dictionary<string, ILexem> uqoDictionary = new Dictionary<string, ILexem>();
            uqoDictionary.Add("ID", new ConstOperand(bo.PrimaryKeyAsString));
            ReportResults results = ExportDataProcess.Run(ed, uqoDictionary, parameters, null);

            // Each export result becomes a file-name-to-content entry; ToDictionary throws if two
            // results share a file name.
            var resultDictionary = results.ToDictionary(r => r.FileName, r => r.Content);
            return resultDictionary;
        }
    }
}
