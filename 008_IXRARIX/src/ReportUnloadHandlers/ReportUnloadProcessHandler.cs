/*
 * Runs a saved report unload as a background process: it loads the unload definition, builds
 * report filters, produces the report files and writes them to disk or hands them to the web
 * server for saving. ExecuteProcess sets the static cron-job flag and calls UnloadReport, which
 * handles simple and generic unloads separately. When grouping paths are given, a grouped query
 * first returns the distinct value combinations, and one report is produced per combination with a
 * filter fixed to those values. The SaveResult overloads then build file names and target paths
 * from the combination values. PathValues and ValueArrayKey support that naming and the merging of
 * combinations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AliasModel;
using AttributeModel;
using ClientModel;
using ConditionModel;
using EntityModel;
using EntityTypeLookup;
using Evaluation;
using FilterComposition;
using FilterModel;
using Formatting;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Extensions;
using ProcessCore;
using ProcessModel;
using QueryCore;
using QueryModel;
using ValueModel;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Entities.Extensions;
using RaldaVia.Server;
using RaldaVia.Tools;
using RaldaVia.WebApi;

namespace ReportUnloadHandlers
{
    internal partial class ReportUnloadProcessHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Adds this handler's single process name to whatever the base class registers, so the
        /// process framework can route "ReportUnloadProcess" requests here.
        /// </summary>
        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            var result = base.GetProcessDescriptors();
            result.Add(new ProcessDescriptor("ReportUnloadProcess", (string)null));
            return result;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput output)
        {
            // Requests with another name or with data that is not a REPORT_UNLOAD are ignored
            // without error.
            if (process.GetOriginalProcessName() == "ReportUnloadProcess" && process.Data is REPORT_UNLOAD)
            {
                // The static flag stays set for the whole unload and is cleared in finally, so an
                // exception inside UnloadReport still resets it.
                ProcessorBase.IsCronJobMode = true;
                try
                {
                    UnloadReport(process, output, (REPORT_UNLOAD)process.Data);
                }
                finally
                {
                    ProcessorBase.IsCronJobMode = false;
                }
            }
        }

        /// <summary>
        /// Resolves client parameters and the target path, loads the attributes the chosen branch
        /// reads, then produces and saves one report or one report per grouping combination,
        /// updating progress as it goes. Only simple unloads and generic unloads with at least one
        /// item produce output; anything else only reaches the final 100% state.
        /// </summary>
        private void UnloadReport(RaldaVia.Common.Process process, ProcessOutput output, REPORT_UNLOAD reportUnload)
        {
            // Parameters may arrive either as a typed dictionary or as a Hashtable. If both are
            // absent, clientParameters stays null.
            Dictionary<string, ExpressionCore.PathSegment> clientParameters = process.GetClientParameter("ClientParameters") as Dictionary<string, ExpressionCore.PathSegment>;
            Hashtable tableParameters = process.GetClientParameter("ClientParameters") as Hashtable;
            if (clientParameters == null && tableParameters != null)
            {
                // Hashtable values that are not already path segments are wrapped in
                // ConstantValue, so later ApplyParameters calls always receive path segments.
                clientParameters = tableParameters.Cast<DictionaryEntry>().ToDictionary(item => (string)item.Key, item => item.Value as ExpressionCore.PathSegment ?? new ConstantValue(item.Value));
            }
            string path = process.GetClientParameter("SAVE_PATH") as string;
            REPORT_UNLOAD unload = reportUnload;

            // Paths for both subtypes are requested in one list so a single BindAttributes call
            // loads whatever either branch reads, including report file groups and generic report
            // items.
            AttributeList attributes = new AttributeList();
            attributes.Add(ExpressionRoot.PathSegment.AllAttributes);
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_SIMPLE"), REPORT_UNLOAD_SIMPLE.sipReport, ExpressionRoot.PathSegment.AllAttributes }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_SIMPLE"), REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.BaseReport.siaRepName }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_SIMPLE"), REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.Report.sipEntityID, RaldaVia.Entities.ENTITIES.siaEntName }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_SIMPLE"), REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.Report.sicFileGroups, ExpressionRoot.PathSegment.AllAttributes }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_SIMPLE"), REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.Report.sicFileGroups, RaldaVia.Entities.ReportFileGroup.sicFiles, ExpressionRoot.PathSegment.AllAttributes }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_SIMPLE"), REPORT_UNLOAD_SIMPLE.siaCondition }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_GENERIC"), REPORT_UNLOAD_GENERIC.sipGenericReportMain, RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportTemplates }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_GENERIC"), REPORT_UNLOAD_GENERIC.sipGenericReportMain, RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportMainItems, RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM.sipGenericReport, RaldaVia.Entities.GENERIC_REPORT.sipEntities, RaldaVia.Entities.ENTITIES.siaEntName }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_GENERIC"), REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, REPORT_UNLOAD_GR_ITEM.sipGenericReportMainItem }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_GENERIC"), REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, REPORT_UNLOAD_GR_ITEM.siaCondition }));
            attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityReference("IES.REPORT_UNLOAD_GENERIC"), REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems, REPORT_UNLOAD_GR_ITEM.siaGroupByPaths }));
            unload.BindAttributes(attributes);
            reportUnload.UpdateState();

            // A SAVE_PATH client parameter takes priority over the path stored on the unload.
            path = path ?? (string)reportUnload.SavePath;
            Logger.Info(string.Format("Формирование отчета {0}", reportUnload.Name));

            if (reportUnload is REPORT_UNLOAD_SIMPLE simple)
            {
                // If the grouping text is empty or does not parse to a CompositeFilter, groupBy is
                // null and a single report is produced.
                CompositeFilter groupBy = simple.GroupByPaths.IsNullOrWhiteSpace() ? null : ExpressionParser.Parse((string)simple.GroupByPaths) as CompositeFilter;
                // The unload's own condition wins. The report's condition is used only when the
                // unload has none, and when neither exists no filter is applied.
                Lexem condition = !simple.Condition.IsNullOrWhiteSpace()
                    ? ExpressionParser.Parse((string)simple.Condition) as Lexem
                    : (!simple.Report.Condition.IsNullOrWhiteSpace() ? ExpressionParser.Parse((string)simple.Report.Condition) as Lexem : null);
                if (condition != null)
                {
                    condition.ApplyParameters(clientParameters);
                }
                if (groupBy != null)
                {
                    groupBy.ApplyParameters(clientParameters);
                    // Grouping, GroupBy and OrderBy all use the same paths, so the query returns
                    // one row per distinct combination, ordered by those paths.
                    EntityRecord query = new EntityRecord((string)simple.Report.EntityID.EntName, (ExpressionCore.PathSegment)condition) { Grouping = groupBy };
                    ((QueryOptions)query).GroupBy = groupBy;
                    query.OrderBy = groupBy;
                    // Each row holds one value per grouping path, in the same order as groupBy,
                    // which the loop below relies on when pairing values with paths.
                    List<object[]> combinations = (List<object[]>)query.Execute();
                    int index = 0;
                    foreach (object[] combination in combinations)
                    {
                        index++;
                        // Progress uses integer division, so the 3rd of 8 combinations reports
                        // 37%. The count is always at least 1 inside the loop.
                        process.SetProcessingState(index * 100 / combinations.Count, string.Format("Формирование отчета ({0} из {1})", index, combinations.Count));

                        // The per-combination filter keeps the base condition and adds one
                        // FilterCondition per grouping path, bound to that combination's value.
                        ConditionGroup filter = new ConditionGroup();
                        if (condition != null)
                        {
                            filter.Add(condition);
                        }

                        int valueIndex = 0;
                        foreach (ExpressionCore.PathSegment groupPath in groupBy)
                        {
                            filter.Add(new FilterCondition(groupPath, new ConstantValue(combination[valueIndex])));
                            valueIndex++;
                        }

                        filter.ApplyParameters(clientParameters);
                        ReportResults results = Produce(clientParameters, simple, filter) as ReportResults;
                        SaveResult(reportUnload, path, combination, results);
                    }
                }
                else
                {
                    process.SetProcessingState(0, "Формирование отчета...");
                    // Without grouping, the result goes straight to the plain SaveResult overload,
                    // so the file name template and the {n} placeholders in the path are not
                    // applied.
                    SaveResult(Produce(clientParameters, simple, condition) as ReportResults, path, Convert.ToBoolean(reportUnload.SaveOnServer));
                }
            }
            else if (reportUnload is REPORT_UNLOAD_GENERIC generic && generic.ReportUnloadGrItems.Count > 0)
            {
                List<EntityRecord> groupedQueries = new List<EntityRecord>();
                List<REPORT_UNLOAD_GR_ITEM> groupedItems = new List<REPORT_UNLOAD_GR_ITEM>();
                Hashtable itemFilters = new Hashtable();
                // Templates chosen by the client replace the generic report's full template list.
                // Either way, the list is copied into a new collection.
                IList<GENERIC_REPORT_TEMPLATE> chosenTemplates = (IList<GENERIC_REPORT_TEMPLATE>)process.GetClientParameter("ChosenTemplates");
                IList<EntityItem> templates;
                if (chosenTemplates == null)
                {
                    templates = new List<EntityItem>((IEnumerable<EntityItem>)generic.GenericReportMain.GenericReportTemplates);
                }
                else
                {
                    templates = new List<EntityItem>((IEnumerable<EntityItem>)chosenTemplates);
                }

                foreach (REPORT_UNLOAD_GR_ITEM grItem in generic.ReportUnloadGrItems)
                {
                    CompositeFilter groupBy = new CompositeFilter();
                    if (!grItem.GroupByPaths.IsNullOrWhiteSpace())
                    {
                        CompositeFilter parsedGroupBy = ExpressionParser.Parse((string)grItem.GroupByPaths) as CompositeFilter;
                        if (parsedGroupBy != null)
                        {
                            // OfType keeps only aliased paths, so the count of distinct aliases
                            // can equal the total count only when every entry is an AliasedPath
                            // and no alias repeats. Example: "a AS x, b AS y" gives 2 and 2, so
                            // the aliases are stripped. "a AS x, b AS x" gives 1 and 2, so the
                            // parsed filter is kept as it is.
                            if (parsedGroupBy.OfType<AliasedPath>().GroupBy(item => item.Alias).ToList().Count == parsedGroupBy.Count)
                            {
                                foreach (AliasedPath aliasedPath in parsedGroupBy)
                                {
                                    groupBy.Add(aliasedPath.Source);
                                }
                            }
                            else
                            {
                                groupBy = parsedGroupBy;
                            }
                        }
                    }

                    // As in the simple branch, the item's own condition takes priority over the
                    // condition of its main item.
                    Lexem condition = null;
                    if (!grItem.Condition.IsNullOrWhiteSpace())
                    {
                        condition = ExpressionParser.Parse((string)grItem.Condition) as Lexem;
                        condition.ApplyParameters(clientParameters);
                    }
                    else if (!grItem.GenericReportMainItem.Condition.IsNullOrWhiteSpace())
                    {
                        condition = ExpressionParser.Parse((string)grItem.GenericReportMainItem.Condition) as Lexem;
                        condition.ApplyParameters(clientParameters);
                    }

                    // Only items with grouping paths get a grouped query. Their lists stay
                    // index-aligned with groupedItems so each query can be matched back to its
                    // item.
                    if (groupBy.Count > 0)
                    {
                        groupBy.ApplyParameters(clientParameters);
                        EntityRecord query = new EntityRecord((string)grItem.GenericReportMainItem.GenericReport.Entities.EntName, (ExpressionCore.PathSegment)condition);
                        query.Grouping = groupBy;
                        ((QueryOptions)query).GroupBy = groupBy;
                        query.OrderBy = groupBy;
                        groupedQueries.Add(query);
                        groupedItems.Add(grItem);
                    }
                    else
                    {
                        // Items without grouping pass their condition to every report unchanged.
                        // An item with no condition at all leaves condition null here and adds no filter.
                        if (condition != null)
                        {
                            // Keys are main-item IDs in a Hashtable. Two ungrouped items that
                            // share a main item make Add throw an ArgumentException.
                            itemFilters.Add(grItem.GenericReportMainItem.ID, condition.ToString());
                        }
                    }
                }

                // With no grouped items, one report is built with the collected item filters and
                // saved without file name templating.
                if (groupedQueries.Count == 0)
                {
                    process.SetProcessingState(0, "Формирование отчета...");
                    SaveResult(generic.GenericReportMain.CreateReport(templates, clientParameters, false, itemFilters) as ReportResults, path, Convert.ToBoolean(reportUnload.SaveOnServer));
                }
                else
                {
                    // Combinations from different items that carry equal value arrays merge into
                    // one entry. Example: two items grouped by region that both return ["North"]
                    // produce a single report holding both items' filters, keyed by their
                    // main-item IDs. Each report here receives only the filters collected for its
                    // own combination.
                    Dictionary<ValueArrayKey, Hashtable> filtersByValues = new Dictionary<ValueArrayKey, Hashtable>();
                    for (int itemIndex = 0; itemIndex < groupedQueries.Count; itemIndex++)
                    {
                        REPORT_UNLOAD_GR_ITEM groupItem = groupedItems[itemIndex];
                        EntityRecord query = groupedQueries[itemIndex];
                        foreach (object[] values in (List<object[]>)query.Execute())
                        {
                            ConditionGroup filter = new ConditionGroup();
                            // The query's existing filter, when set, is kept so the
                            // per-combination filter still respects the item condition.
                            if (((QueryOptions)query).Filter != null)
                            {
                                filter.Add(((QueryOptions)query).Filter);
                            }

                            // Position p in the row matches position p in the query's Grouping,
                            // which pairs each path with its value.
                            for (int p = 0; p < query.Grouping.Count; p++)
                            {
                                filter.Add(new FilterCondition(query.Grouping[p], new ConstantValue(values[p])));
                            }

                            filter.ApplyParameters(clientParameters);
                            ValueArrayKey key = new ValueArrayKey(values);
                            Hashtable filters;
                            if (!filtersByValues.TryGetValue(key, out filters))
                            {
                                filters = new Hashtable();
                                filtersByValues.Add(key, filters);
                            }

                            // Each filter is stored as text under the main-item ID. A second row
                            // with the same values for the same item would make Hashtable.Add
                            // throw.
                            filters.Add(groupItem.GenericReportMainItem.ID, filter.ToString());
                        }
                    }

                    foreach (KeyValuePair<ValueArrayKey, Hashtable> pair in filtersByValues)
                    {
                        ReportResults results = generic.GenericReportMain.CreateReport(templates, clientParameters, false, pair.Value) as ReportResults;
                        // The combination values feed both the file name template and the path
                        // format.
                        SaveResult(reportUnload, path, pair.Key.Values, results);
                    }
                }
            }

            // The final 100% state is reported even when neither branch produced anything.
            process.SetProcessingState(100, "Формирование завершено!");
        }

        /// <summary>
        /// The file name template may hold "{name}", which is replaced by the generated file name,
        /// and {0}, {1}… for the grouping values. Example: template "{name}_{0}" with file
        /// "rep.xlsx" and grouping ["North"] gives "rep.xlsx_North". The save path is formatted
        /// with the same values, e.g. "D:\out\{0}" becomes "D:\out\North".
        /// </summary>
        private static void SaveResult(REPORT_UNLOAD unload, string path
                                           , object[] grouping
                                           , ReportResults results)
        {
            object[] pathValues = PathValues(grouping);
            if (!unload.FileNameTemplate.IsNullOrWhiteSpace())
            {
                foreach (ReportResult reportResult in results)
                {
                    Logger.Write(unload.FileNameTemplate, new FileNameFormatter((string)unload.FileNameTemplate).Format(reportResult));
                    // Заменить шаблон имени файла
                    reportResult.FileName = string.Format(((string)unload.FileNameTemplate).Replace("{name}", reportResult.FileName), pathValues);

                    // Убрать недопустимые символы
                    foreach (var invalidChar in "[/:*?\"<>|]".ToCharArray())
                    {
                        // Each of the characters [ / : * ? " < > | ] is replaced with a space in
                        // the final file name.
                        reportResult.FileName = reportResult.FileName.Replace(invalidChar, ' ');
                    }
                }
            }

            SaveResult(results, string.Format(path, pathValues), Convert.ToBoolean(unload.SaveOnServer));
        }

        /// <summary>
        /// Makes string grouping values usable inside paths. Non-strings pass through unchanged for
        /// string.Format to render.
        /// </summary>
        private static object[] PathValues(object[] grouping)
        {
            return grouping.Select<object, object>(value =>
            {
                string text = value as string;
                if (text == null)
                {
                    return value;
                }

                foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
                {
                    text = text.Replace(invalidChar, ' ');
                }

                // Text that is only dots and whitespace after trimming, such as "..", has its dots
                // turned into spaces, so it cannot name the current or parent directory.
                return text.Trim().Trim('.').Length == 0 ? text.Replace('.', ' ') : text;
            }).ToArray();
        }

        /// <summary>
        /// When the flag is true, each result is written as a file under path. Otherwise the
        /// results are wrapped in a "SAVE_FILE_FROM_SERVER" process for the web server's file
        /// saver, and nothing happens if no handler instance exists.
        /// </summary>
        private static void SaveResult(ReportResults results, string path, bool clientOrFile)
        {
            if (clientOrFile)
            {
                // Normalises path to a full directory path ending in exactly one separator, so the
                // prefix test below cannot match a sibling folder such as "out2" for "out".
                string basePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(path, "."))
                    .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                    + System.IO.Path.DirectorySeparatorChar;
                foreach (ReportResult result in results)
                {
                    string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(path, result.FileName));
                    // File names that resolve outside the base directory, for example through
                    // "..\", throw. Results already written earlier in the loop stay on disk.
                    if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidOperationException(string.Format("Недопустимое имя файла: {0}", result.FileName));
                    }

                    string directoryName = System.IO.Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    File.WriteAllBytes(filePath, result.Content);
                }
            }
            else
            {
                IFileSaver fileSaver = (IFileSaver)HttpServerRequestHandler.Instance;
                if (fileSaver != null)
                {
                    var saveProcess = new RaldaVia.Common.Process("SAVE_FILE_FROM_SERVER", (object)results);
                    saveProcess.AddParameter("SAVE_PATH", path);
                    fileSaver.Save(saveProcess);
                }
            }
        }

        /// <summary>
        /// Runs the "REPORT_CREATE" process for the simple unload's report with the given filter
        /// and returns that process's output data. The caller casts it to ReportResults.
        /// </summary>
        private static object Produce(Dictionary<string, ExpressionCore.PathSegment> clientParameters, REPORT_UNLOAD_SIMPLE simple, Lexem filter)
        {
            RaldaVia.Common.Process process = new RaldaVia.Common.Process("REPORT_CREATE", (object)simple.Report);
            if (simple.Report.FileGroups.Count > 0)
            {
                // Only the first file group is passed as the default template. When the report has
                // no file groups, the parameter is omitted.
                process.AddParameter("DEFAULT_TEMPLATE", (ReportFileGroup)simple.Report.FileGroups[0]);
            }

            process.AddParameter("REPORT_NAME", (string)simple.Report.RepName);
            process.AddParameter("ClientFilter", filter);
            if (clientParameters != null)
            {
                process.AddParameter("ClientParameters", clientParameters);
            }

            // The execution result is looked up by the same process object, and its Data carries
            // the produced report.
            return (process.Execute()[process] as RaldaVia.Common.Process).Data;
        }

        private partial class ValueArrayKey
        {
            /// <summary>
            /// Stores the array itself, so later changes to the array change the key's hash and
            /// equality.
            /// </summary>
            public ValueArrayKey(object[] input)
            {
                Values = input;
            }

            public override int GetHashCode()
            {
                // XOR of the element hashes, with null counted as 0. It ignores order and cancels
                // equal pairs, so ["a","b"] and ["b","a"] collide and ["x","x"] hashes to 0.
                // Equals still tells them apart.
                return Values.Aggregate(0, (hash, value) => hash ^ (value != null ? value.GetHashCode() : 0));
            }

            /// <summary>
            /// Two keys are equal only when their arrays have the same length and object.Equals
            /// holds for each position, so order matters.
            /// </summary>
            public override bool Equals(object obj)
            {
                ValueArrayKey other = obj as ValueArrayKey;
                if (other == null)
                    return false;
                if (Values.Length != other.Values.Length)
                    return false;
                for (int i = 0; i < Values.Length; i++)
                {
                    if (!object.Equals(Values[i], other.Values[i]))
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}
