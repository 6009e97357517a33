/*
 * Runs a report-unload task: it reads client parameters and a save path from the incoming process,
 * loads the unload entity with the report data it needs, builds report files and saves them. A
 * simple unload asks a REPORT_CREATE handler for one report, or one per distinct group-by row. A
 * generic unload runs one group query per item and merges rows with equal values into groups, then
 * calls GenericReportBuilder once per group. Results go either straight to disk or to the report
 * submission host. ProcessTask turns notification on for the whole run and turns it off again
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using RaldaVia.Common;
using GEst.Expression;
using RaldaVia.Common.Collections;

namespace App.ReportUnload
{
    internal class ReportUnloadHandler : ProcessBase
    {
        #region Processor members

        /// <summary>
        /// Extends the base definitions with the ReportUnloadProcess entry, whose default value is
        /// null.
        /// </summary>
        public override List<ProcessDenifition> GetParameterDefinitions()
        {
            List<ProcessDenifition> result = base.GetParameterDefinitions();
            result.Add(new ProcessDenifition("ReportUnloadProcess", (string)null));
            return result;
        }

        /// <summary>
        /// Acts only when the process name matches and its object is a REPORT_UNLOAD; any other
        /// process is ignored without error.
        /// </summary>
        public override void ProcessTask(RaldaVia.Common.Process po, RaldaVia.Common.ProcessOutput r)
        {
            if ("ReportUnloadProcess" == po.GetName() && po.Object is IXRARIX.Entities.REPORT_UNLOAD)
            {
                BackgroundBO.ChangeAllowNotify(true);
                try
                {
                    ReportUnloadProcess(po, r, (IXRARIX.Entities.REPORT_UNLOAD)po.Object);
                }
                finally
                {
                    // In finally so that notification is switched off again even when report
                    // generation throws.
                    BackgroundBO.ChangeAllowNotify(false);
                }
            }
        }

        private void ReportUnloadProcess(RaldaVia.Common.Process ap, RaldaVia.Common.ProcessOutput cw, IXRARIX.Entities.REPORT_UNLOAD dc)
        {
            // ClientParameters may arrive as a typed dictionary or as a Hashtable; the typed form
            // wins when both casts could apply.
            Dictionary<string, Operand> common_params = ap.GetInput("ClientParameters") as Dictionary<string, Operand>;
            Hashtable tb_common_params = ap.GetInput("ClientParameters") as Hashtable;
            // Converts a Hashtable into the typed form; values that are not already an Operand are
            // wrapped in IdFilter, so a plain value 5 becomes IdFilter(5).
            if (common_params == null && tb_common_params != null)
                common_params = tb_common_params.Cast<DictionaryEntry>().ToDictionary(key => (string)key.Key, value => value.Value is Operand ? (Operand)value.Value : new IdFilter(value.Value));

            string spath = ap.GetInput("SAVE_PATH") as string;

            // All Preload paths must be registered before TransactionLoad below so that they load
            // in one pass. Each path starts with a TypeCast, so it applies only to the simple or
            // the generic subtype.
            dc.Attach(new DiagramContext());
            dc.Session.LoadFacts(FactsPath.All);
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_SIMPLE"), IXRARIX.Entities.REPORT_UNLOAD_SIMPLE.sipReport, FactsPath.All }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_SIMPLE"), IXRARIX.Entities.REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.BaseReport.siaRepName }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_SIMPLE"), IXRARIX.Entities.REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.Report.sipEntityID, RaldaVia.Entities.ENTITIES.siaEntName }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_SIMPLE"), IXRARIX.Entities.REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.Report.sicFileGroups, FactsPath.All }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_SIMPLE"), IXRARIX.Entities.REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.Report.sicFileGroups, RaldaVia.Entities.ReportFileGroup.sicFiles, FactsPath.All }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_SIMPLE"), IXRARIX.Entities.REPORT_UNLOAD_SIMPLE.siaCondition }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_GENERIC"), IXRARIX.Entities.REPORT_UNLOAD_GENERIC.sipGenericReportMain, RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportTemplates }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_GENERIC"), IXRARIX.Entities.REPORT_UNLOAD_GENERIC.sipGenericReportMain, RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportMainItems, RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM.sipGenericReport, RaldaVia.Entities.GENERIC_REPORT.sipEntities, RaldaVia.Entities.ENTITIES.siaEntName }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_GENERIC"), IXRARIX.Entities.REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, IXRARIX.Entities.REPORT_UNLOAD_GR_ITEM.sipGenericReportMainItem }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_GENERIC"), IXRARIX.Entities.REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, IXRARIX.Entities.REPORT_UNLOAD_GR_ITEM.siaCondition }));
            dc.Session.Preload(new GEst.Expression.Path(new Operand[] { new TypeCast("IES.REPORT_UNLOAD_GENERIC"), IXRARIX.Entities.REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, IXRARIX.Entities.REPORT_UNLOAD_GR_ITEM.siaGroupByPaths }));

            dc.TransactionLoad();

            // An explicit SAVE_PATH input takes precedence over the entity's own SavePath.
            spath = spath ?? dc.SavePath;
            System.Diagnostics.Trace.WriteLine(string.Format("Формирование отчета {0}", dc.ToString()));

            if (dc is IXRARIX.Entities.REPORT_UNLOAD_SIMPLE simple)
            {
                // GroupByPaths that is empty, or that does not parse to a PathList, leaves groupBy
                // null, and the report is then built once without grouping.
                PathList groupBy = (string.IsNullOrEmpty(simple.GroupByPaths) ? null : Lexem.Parse(simple.GroupByPaths)) as PathList;
                // The unload's own Condition takes precedence over the report's Condition; when
                // both are empty, criterion stays null and no filter is applied.
                Lexem criterion = (string.IsNullOrEmpty(simple.Condition)
                    ? (string.IsNullOrEmpty(simple.Report.Condition) ? null : Lexem.Parse(simple.Report.Condition))
                    : Lexem.Parse(simple.Condition)) as Lexem;
                if (criterion != null)
                {
                    ParameterBinder.Bind(criterion, common_params);
                }
                if (groupBy != null)
                {
                    ParameterBinder.Bind(groupBy, common_params);
                    // Grouping, selecting and ordering all use the same paths, so each returned
                    // row holds one value per group-by path in that order.
                    GroupQuery query = new GroupQuery(simple.Report.EntityID.EntName, criterion) { GroupBy = groupBy };
                    ((ItemTarget)query).Select = groupBy;
                    query.OrderBy = groupBy;
                    QueryResult rows = query.Execute();
                    int index = 0;
                    // One report is built per distinct group row. With no rows the loop body never
                    // runs, so nothing is saved and the progress division is never reached.
                    foreach (object[] row in rows)
                    {
                        index++;
                        // Integer percentage: the 3rd of 8 rows gives 3 * 100 / 8 = 37.
                        ap.SetProgress(index * 100 / rows.Count, string.Format("Формирование отчета ({0} из {1})", index, rows.Count));
                        AndFilter filter = new AndFilter();
                        if (criterion != null)
                        {
                            filter.Add(criterion);
                        }
                        int column = 0;
                        // Column positions in row follow the order of groupBy. For paths [Region,
                        // Year] and row ["North", 2020], the filter becomes criterion AND Region =
                        // "North" AND Year = 2020.
                        foreach (Lexem path in groupBy)
                        {
                            filter.Add(new EqualFilter(path, new IdFilter(row[column])));
                            column++;
                        }
                        ParameterBinder.Bind(filter, common_params);
                        ReportResults results = GetReportWithParamsResult(common_params, simple, filter) as ReportResults;
                        if (!string.IsNullOrEmpty(dc.FileNameTemplate))
                        {
                            foreach (ReportResult result in results)
                            {
                                // {name} is replaced with the generated file name first, then the
                                // row values fill numbered placeholders. Template "{name}_{0}"
                                // with file "rep.xlsx" and row ["North"] gives "rep.xlsx_North".
                                result.FileName = string.Format(dc.FileNameTemplate.Replace("{name}", result.FileName), row);
                            }
                        }
                        // The save path is also formatted with the row, so "out\{0}" becomes
                        // "out\North" and each group gets its own folder.
                        SaveFiles(results, string.Format(spath, row), Convert.ToBoolean(dc.SaveLocal));
                    }
                }
                else
                {
                    ap.SetProgress(0, "Формирование отчета...");
                    SaveFiles(GetReportWithParamsResult(common_params, simple, criterion) as ReportResults, spath, Convert.ToBoolean(dc.SaveLocal));
                }
            }
            else
            {
                IXRARIX.Entities.REPORT_UNLOAD_GENERIC generic = dc as IXRARIX.Entities.REPORT_UNLOAD_GENERIC;
                // Runs only for a generic unload that has at least one item; any other case skips
                // straight to the final progress update.
                if (generic != null && generic.ReportUnloadGrItems.Count > 0)
                {
                    List<GroupQuery> queries = new List<GroupQuery>();
                    List<IXRARIX.Entities.REPORT_UNLOAD_GR_ITEM> queryItems = new List<IXRARIX.Entities.REPORT_UNLOAD_GR_ITEM>();
                    Hashtable filters = new Hashtable();
                    // Templates are copied once and passed to every Build call below.
                    IList<ProcessResultObject> templates = new List<ProcessResultObject>(generic.GenericReportMain.GenericReportTemplates);
                    foreach (IXRARIX.Entities.REPORT_UNLOAD_GR_ITEM item in generic.ReportUnloadGrItems)
                    {
                        PathList groupBy = new PathList();
                        if (!string.IsNullOrEmpty(item.GroupByPaths))
                        {
                            PathList parsed = Lexem.Parse(item.GroupByPaths) as PathList;
                            if (parsed != null)
                            {
                                // When every element is a GroupItem and all their aliases differ,
                                // only the bare paths are kept. Otherwise, because of
                                // non-GroupItem elements or repeated aliases, the parsed list is
                                // used as it is.
                                if (parsed.OfType<GroupItem>().GroupBy(x => x.Alias).ToList().Count == parsed.Count)
                                {
                                    foreach (GroupItem groupItem in parsed)
                                    {
                                        groupBy.Add(groupItem.Path);
                                    }
                                }
                                else
                                {
                                    groupBy = parsed;
                                }
                            }
                        }

                        // An item's own Condition takes precedence over the Condition of its main
                        // report item; both are bound to the client parameters.
                        Lexem condition = null;
                        if (!string.IsNullOrEmpty(item.Condition))
                        {
                            condition = Lexem.Parse(item.Condition) as Lexem;
                            ParameterBinder.Bind(condition, common_params);
                        }
                        else if (!string.IsNullOrEmpty(item.GenericReportMainItem.Condition))
                        {
                            condition = Lexem.Parse(item.GenericReportMainItem.Condition) as Lexem;
                            ParameterBinder.Bind(condition, common_params);
                        }

                        // Items with grouping get a query and are paired by index with queryItems.
                        // Items without grouping contribute a fixed filter string keyed by the
                        // main item ID; a null condition becomes an empty string.
                        if (groupBy.Count > 0)
                        {
                            ParameterBinder.Bind(groupBy, common_params);
                            GroupQuery query = new GroupQuery(item.GenericReportMainItem.GenericReport.Entities.EntName, condition);
                            query.GroupBy = groupBy;
                            ((ItemTarget)query).Select = groupBy;
                            query.OrderBy = groupBy;
                            queries.Add(query);
                            queryItems.Add(item);
                        }
                        else
                        {
                            filters[item.GenericReportMainItem.ID] = Convert.ToString(condition);
                        }
                    }

                    // The ungrouped filters are passed to the builder only in this branch; it
                    // builds a single set of results without per-group naming.
                    if (queries.Count == 0)
                    {
                        ap.SetProgress(0, "Формирование отчета...");
                        SaveFiles(GenericReportBuilder.Build(generic.GenericReportMain, templates, common_params, false, filters) as ReportResults, spath, Convert.ToBoolean(dc.SaveLocal));
                    }
                    else
                    {
                        // Groups are keyed by row values, not by query. Rows with equal values
                        // from different items merge into one group, which holds one filter per
                        // item for that value tuple.
                        Dictionary<ObjectArrayKey, Hashtable> groups = new Dictionary<ObjectArrayKey, Hashtable>();
                        for (int index = 0; index < queries.Count; index++)
                        {
                            IXRARIX.Entities.REPORT_UNLOAD_GR_ITEM item = queryItems[index];
                            GroupQuery query = queries[index];
                            foreach (object[] row in query.Execute())
                            {
                                AndFilter filter = new AndFilter();
                                // The query's own filter, when set, is combined with equality
                                // conditions on each grouped column of the row.
                                if (((ItemTarget)query).Filter != null)
                                {
                                    filter.Add(((ItemTarget)query).Filter);
                                }
                                for (int column = 0; column < query.GroupBy.Count; column++)
                                {
                                    filter.Add(new EqualFilter(query.GroupBy[column], new IdFilter(row[column])));
                                }
                                ParameterBinder.Bind(filter, common_params);
                                ObjectArrayKey key = new ObjectArrayKey(row);
                                Hashtable groupFilters;
                                // The first row with a given value tuple creates the group; later
                                // rows with the same values from other items add to it. A repeated
                                // item ID overwrites the earlier filter.
                                if (!groups.TryGetValue(key, out groupFilters))
                                {
                                    groupFilters = new Hashtable();
                                    groups.Add(key, groupFilters);
                                }
                                groupFilters[item.GenericReportMainItem.ID] = Convert.ToString(filter);
                            }
                        }
                        foreach (KeyValuePair<ObjectArrayKey, Hashtable> group in groups)
                        {
                            // Each group's Hashtable holds only the items whose queries returned
                            // that value tuple.
                            ReportResults results = GenericReportBuilder.Build(generic.GenericReportMain, templates, common_params, false, group.Value) as ReportResults;
                            if (!string.IsNullOrEmpty(dc.FileNameTemplate))
                            {
                                foreach (ReportResult result in results)
                                {
                                    // Same naming rule as the simple branch, with the group's row
                                    // values filling the placeholders.
                                    result.FileName = string.Format(dc.FileNameTemplate.Replace("{name}", result.FileName), group.Key.Input);
                                }
                            }
                            SaveFiles(results, string.Format(spath, group.Key.Input), Convert.ToBoolean(dc.SaveLocal));
                        }
                    }
                }
            }
            // Reached after every branch, including the generic case with nothing to do.
            ap.SetProgress(100, "Формирование завершено!");
        }

        /// <summary>
        /// isSimple receives the SaveLocal flag. When true, files are written directly under
        /// directory. When false, the whole result set is handed to the submission host, and the
        /// call blocks until that process finishes.
        /// </summary>
        private static void SaveFiles(RaldaVia.Common.Collections.ReportResults reportResults, string directory, bool isSimple)
        {
            if (isSimple)
            {
                foreach (ReportResult reportResult in reportResults)
                {
                    // FileName may contain subfolders, so the directory of the combined path is
                    // created when it is missing, not just the base directory.
                    string path = System.IO.Path.Combine(directory, reportResult.FileName);
                    string directory1 = System.IO.Path.GetDirectoryName(path);
                    if (!Directory.Exists(directory1))
                    {
                        Directory.CreateDirectory(directory1);
                    }
                    File.WriteAllBytes(path, reportResult.Content);
                }
            }
            else
            {
                ListenerHost reportSubmissionBO = SubmissionBO.GetReportSubmissionBO();
                // With no submission host available, nothing is saved and no error is raised.
                if (reportSubmissionBO != null)
                {
                    RaldaVia.Common.Process processTask = new RaldaVia.Common.Process("SAVE_FILE_FROM_SERVER", reportResults);
                    processTask.AddInput("SAVE_PATH", directory);
                    reportSubmissionBO.SendServerProcessAndWaitFinish(processTask);
                }
            }
        }

        /// <summary>
        /// Builds and runs a REPORT_CREATE process for the unload's report and returns the object
        /// that the handler's result process carries, which callers cast to ReportResults.
        /// </summary>
        private static object GetReportWithParamsResult(Dictionary<string, Operand> parameters, IXRARIX.Entities.REPORT_UNLOAD_SIMPLE rep, GEst.Expression.Lexem criterion)
        {
            RaldaVia.Common.Process reportCreateProcess = new RaldaVia.Common.Process("REPORT_CREATE", rep.Report);
            if (rep.Report.FileGroups.Count > 0)
            {
                // When the report has file groups, the first one serves as the default template;
                // with none, that input is left out.
                reportCreateProcess.AddInput("DEFAULT_TEMPLATE", (RaldaVia.Entities.ReportFileGroup)rep.Report.FileGroups[0]);
            }
            reportCreateProcess.AddInput("REPORT_NAME", rep.Report.RepName);
            // ClientFilter is always added, even when criterion is null; ClientParameters is added
            // only when parameters were supplied.
            reportCreateProcess.AddInput("ClientFilter", criterion);
            if (parameters != null)
            {
                reportCreateProcess.AddInput("ClientParameters", parameters);
            }

            return (ProcessHandlers.GetHandler(reportCreateProcess).Execute(reportCreateProcess) as RaldaVia.Common.Process).Object;
        }

        #endregion

        /// <summary>
        /// Dictionary key that compares group rows by their values instead of by array reference,
        /// so two separate rows ["North", 2020] land in the same group.
        /// </summary>
        private class ObjectArrayKey
        {
            public object[] Input;

            public ObjectArrayKey(object[] input)
            {
                Input = input;
            }

            public override int GetHashCode()
            {
                // XOR of the element hashes, with null counted as 0. Element order does not change
                // the hash, so ["A","B"] and ["B","A"] share a hash code, and Equals tells them
                // apart.
                return Input.Aggregate(0, (sum, x) => sum ^ (x != null ? x.GetHashCode() : 0));
            }

            /// <summary>
            /// Equal only when both arrays have the same length and every position matches under
            /// object.Equals, which treats two nulls as equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                ObjectArrayKey key = obj as ObjectArrayKey;
                if (key == null) return false;
                if (Input.Length != key.Input.Length) return false;

                for (int i = 0; i < Input.Length; i++)
                {
                    if (!object.Equals(Input[i], key.Input[i])) return false;
                }
                return true;
            }
        }
    }
}
