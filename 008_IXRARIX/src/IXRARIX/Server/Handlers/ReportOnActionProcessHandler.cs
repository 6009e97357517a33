/*
 * Handles ReportOnActionProcess for SCHET objects by producing one report entry for each
 * REPORT_ON_ACTION record whose action code equals the ReportType parameter. For each record it
 * reads a stored name expression, fetches the attributes that expression needs onto the SCHET, and
 * evaluates it as the report name. It then fills the content with a generator chosen by the
 * record's report type. The collected list is stored as this process's output.
 */
using System.Collections.Generic;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

using IXRARIX.Entities;
using IXRARIX.Processes;

using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    class ReportOnActionProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "ReportOnActionProcessHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            var list = new List<ProcessKey>();
            list.Add(new ProcessKey("ReportOnActionProcess", "IES.SCHET"));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            IXRARIX.Entities.SCHET schet;
            // Other process names, and objects that are not SCHET, are ignored and no output is
            // set.
            if (process.Name == "ReportOnActionProcess" && (schet = process.Object as IXRARIX.Entities.SCHET) != null)
            {
                // ReportType must be present and hold an int, otherwise this cast throws.
                int reportType = (int)process.GetParameterValue("ReportType");

                var query = new GEst.Expression.Query("IES.REPORT_ON_ACTION");
                query.ReturnAttributes = new PathsCollection(new StepAll());
                query.Condition = new Criterion(REPORT_ON_ACTION.sichModAction, new ConstOperand(reportType));

                var qResult = query.Run();
                List<ReportOnActionProcess.RepInfo> reportInfos = new List<ReportOnActionProcess.RepInfo>();

                foreach (REPORT_ON_ACTION repOnAction in qResult)
                {
                    // The name is stored as a serialized expression. The attributes it references
                    // are collected and fetched onto the SCHET before evaluation, so Evaluate
                    // works on loaded values. FetchAttributes is replaced for every record, so
                    // only the current record's paths are fetched.
                    var nameExpression = (Lexem)XmlHRSerializer.ReadString(repOnAction.Name.Value);
                    var pathCollection = new PathsCollection();
                    Utilities.CollectRequiredAttributes(nameExpression, pathCollection);
                    schet.FetchAttributes = pathCollection;
                    schet.Fetch(false);

                    ReportOnActionProcess.RepInfo reportInfo = new ReportOnActionProcess.RepInfo();
                    // Object fields supply their inner value as the name, and any other result
                    // uses its own ToString.
                    var evln = nameExpression.Evaluate(schet);
                    if(evln is ObjectField_)
                    {
                        reportInfo.Name = ((ObjectField_)evln).Value.ToString();
                    }
                    else
                    {
                        reportInfo.Name = evln.ToString();
                    }
                    // A null archive flag is treated as false.
                    reportInfo.InArchive = !repOnAction.IsInArchive.IsNull && repOnAction.IsInArchive.Value;
                    // A report type outside these cases leaves Content unset, but the entry is
                    // still added to the list.
                    switch (repOnAction.ReportType.Value)
                    {
                        // List renders the configured report by name and Simple renders the linked
                        // simple report. For both, a null result leaves Content unset.
                        case ReportOnActionTypes.List:
                            byte[] reportContent = IXRARIX.Entities.Utils.GetReport(schet, repOnAction.ConfigReportName.Value);
                            if (reportContent != null)
                                reportInfo.Content = reportContent;
                            break;
                        case ReportOnActionTypes.Simple:
                            byte[] content = ReportUtils.SimpleReportProcessing(repOnAction.SimpleReport, schet);
                            if (content != null)
                                reportInfo.Content = content;
                            break;
                        case ReportOnActionTypes.Generic:
                            List<byte[]> contentGeneric = ReportUtils.GenericReportProcessing(repOnAction.GenericReportMain, schet);
                            foreach (byte[] contentG in contentGeneric)
                            {
                                reportInfo.Content = contentG;
                            }
                            break;
                        case ReportOnActionTypes.File:
                            List<byte[]> contentFile = ReportUtils.FileReportProcessing(repOnAction.GenericReportFile, schet);
                            foreach (byte[] contentFIl in contentFile)
                            {
                                reportInfo.Content = contentFIl;
                            }
                            break;
                        case ReportOnActionTypes.XML:
                            List<byte[]> contentXml = ReportUtils.XMLReportProcessing(repOnAction.XmlReport, schet);
                            foreach (byte[] contentX in contentXml)
                            {
                                reportInfo.Content = contentX;
                            }
                            break;
                        case ReportOnActionTypes.ExportData:
                            Dictionary<string, byte[]> contentExportData = ReportUtils.ExportDataProcessing(repOnAction.ExportData, schet);
                            foreach (KeyValuePair<string, byte[]> curContent in contentExportData)
                            {
                                reportInfo.Content = curContent.Value;
                            }
                            break;
                    }
                    reportInfos.Add(reportInfo);
                }
                // The output is set even when no records match, giving an empty list.
                processOutput[process] = reportInfos;
            }
        }
    }
}
