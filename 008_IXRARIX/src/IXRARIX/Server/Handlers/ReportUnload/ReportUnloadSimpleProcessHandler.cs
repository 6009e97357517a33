/*
 * Runs batch unloads of REPORT_UNLOAD_SIMPLE, which wrap a single report. ProcessOperation reads
 * the optional group-by paths and a filter, then takes one of two paths. With grouping, it queries
 * the distinct group-value rows and builds, names and saves or collects one report per row through
 * SaveReportWithFormat. Without grouping, it builds a single report and returns or saves it
 * according to ResultsHandling. CreateReportSimple builds each report by running a REPORT_CREATE
 * process.
 */
using GEst.Authentication;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Processes;


namespace IXRARIX.Server.Handlers.ReportUnload
{
    internal class ReportUnloadSimpleProcessHandler : ReportUnloadBaseProcessHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processKeys = base.GetProcessKeys();

            processKeys.Add(new ProcessKey("ReportUnloadProcess", "IES.REPORT_UNLOAD_SIMPLE"));
            return processKeys;
        }

        protected override void ProcessOperation(Process process, ProcessOutput processOutput, Dictionary<string, ILexem> reportParameters)
        {
            if (process.Object is REPORT_UNLOAD_SIMPLE rus)
            {
                // Any value that is not a bool counts as false.
                bool fromApi = (process.GetParameter("FromWebApi") as bool?) ?? false;

                // If GroupByPaths does not read back as a LexemList, the ungrouped branch is
                // taken.
                LexemList groupByPath = rus.GroupByPaths.IsEmpty ? null : XmlHRSerializer.ReadString(rus.GroupByPaths.Value) as LexemList;
                // The unload's own Condition wins over the report's FilterValue; with neither,
                // null is passed on as the filter.
                Lexem client_filter = (rus.Condition.IsEmpty ?
                    (rus.Report.FilterValue.IsEmpty ? null : XmlHRSerializer.ReadString(rus.Report.FilterValue.Value)) :
                    XmlHRSerializer.ReadString(rus.Condition.Value)) as Lexem;
                if (client_filter != null)
                {
                    UserQueryOperand.ImportResolvedUserQueries(client_filter, reportParameters);
                }

                //Output path
                string savePath = process.GetParameterValue("SAVE_PATH") as string ?? rus.SavePath.Value;

                if (groupByPath != null)
                {
                    UserQueryOperand.ImportResolvedUserQueries(groupByPath, reportParameters);

                    // Grouping, ordering and selecting by the same paths gives one row per
                    // distinct value combination, with the values in path order.
                    QueryValue qvAll = new QueryValue(rus.Report.EntityID.EntName.Value, client_filter)
                    {
                        GroupBy = groupByPath,
                        OrderBy = groupByPath,
                        Value = groupByPath
                    };

                    QueryValueResult valueResult = qvAll.Run();

                    int itemNo = 0;
                    ReportResults report = new ReportResults();
                    foreach (object[] item in valueResult)
                    {
                        itemNo++;
                        // Example: row 3 of 8 gives 300 / 8 = 37 percent by integer division; with
                        // no rows the loop body never runs, so there is no division by zero.
                        process.SetProcesStatus(itemNo * 100 / valueResult.Count, $@"Формирование отчета ({itemNo} из {valueResult.Count})");
                        Criteria mapCriteria = new Criteria();
                        if (client_filter != null)
                        {
                            mapCriteria.Add(client_filter);
                        }

                        //добавляем критерии
                        int i = 0;
                        // The i-th path is matched to the i-th row value: paths [Region, Dept] and
                        // row ["North", 7] add Region = "North" and Dept = 7 to the client filter.
                        foreach (Lexem path in groupByPath)
                        {
                            mapCriteria.Add(new Criterion(path, new ConstOperand(item[i])));
                            i++;
                        }
                        UserQueryOperand.ImportResolvedUserQueries(mapCriteria, reportParameters);

                        // The row doubles as format arguments, so {0} in the file name or save
                        // path becomes the first group value.
                        ReportResults result = SaveReportWithFormat(rus, savePath, item,
                            CreateReportSimple(reportParameters, rus, mapCriteria), fromApi);
                        if (result != null)
                        {
                            report.AddRange(result);
                        }
                    }
                    // Only results returned rather than saved are collected; if every row was
                    // saved, no output is set.
                    if (report.Count > 0)
                    {
                        processOutput[process] = report;
                    }
                }
                else
                {
                    ReportResults reportResults = CreateReportSimple(reportParameters, rus,
                            client_filter);
                    // This branch skips the file-name template; InApi outside an API call goes to
                    // SaveReport even with an empty save path.
                    if (rus.ResultsHandling.Value == REPORT_UNLOAD_SIMPLE._ResultsHandling.FromApiOnServer
                        || (fromApi && rus.ResultsHandling.Value == REPORT_UNLOAD_SIMPLE._ResultsHandling.InApi))
                    {
                        processOutput[process] = reportResults;
                    }
                    else
                    {
                        SaveReport(reportResults, savePath, rus.ResultsHandling.Value == REPORT_UNLOAD_SIMPLE._ResultsHandling.OnServer);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one report for rus.Report under client_filter, passing the first file group as
        /// the default template when there is one. It returns an empty collection when the run
        /// yields no ReportResults.
        /// </summary>
        private static ReportResults CreateReportSimple(Dictionary<string, ILexem> hashtable2, REPORT_UNLOAD_SIMPLE rus, Lexem client_filter)
        {
            Process createReportProcess = new Process("REPORT_CREATE", rus.Report);

            //Шаблон отчета
            if (rus.Report.FileGroups.Count > 0)
            {
                createReportProcess.SetParameterValue("DEFAULT_TEMPLATE", (ReportFileGroup)rus.Report.FileGroups[0]);
            }

            //Имя отчета
            createReportProcess.SetParameterValue("REPORT_NAME", rus.Report.RepName.Value);

            //Фильтр на отчет
            createReportProcess.SetParameterValue("ClientFilter", client_filter);

            if (hashtable2 != null)
            {
                createReportProcess.SetParameterValue("ClientParameters", hashtable2);
            }

            //формируем отчет
            Process resultReport = createReportProcess.Run()[createReportProcess] as Process;
            return resultReport?.Object as ReportResults ?? new ReportResults();
        }
    }
}
