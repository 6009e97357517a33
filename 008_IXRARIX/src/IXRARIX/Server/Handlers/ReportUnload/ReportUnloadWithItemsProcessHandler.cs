/*
 * Shared logic for batch unloads made of several items, each pointing at a target report.
 * ProcessOperation reads each item's grouping paths and condition. Ungrouped items add their
 * condition to one table keyed by report id; grouped items become grouping queries, which are
 * allowed only when every item groups. PrepareItemFilters runs those queries and builds one
 * condition table per distinct row of group values. ReportRun then calls ReportItemRun once with
 * the fixed table, or once per group, and returns or saves the results; T is the unload type
 * ReportRun accepts.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Processes;


namespace IXRARIX.Server.Handlers.ReportUnload
{
    internal abstract class ReportUnloadWithItemsProcessHandler<T> :
        ReportUnloadBaseProcessHandler where T : REPORT_UNLOAD
    {
        protected abstract ReportResults ReportItemRun(Process process,
            Dictionary<string, ILexem> reportParameters, Hashtable conditions);

        protected override void ProcessOperation(Process process, ProcessOutput processOutput, Dictionary<string, ILexem> reportParameters)
        {
            REPORT_UNLOAD report = (REPORT_UNLOAD)process.Object;
            List<QueryValue> unloadQueries = new List<QueryValue>();
            Hashtable result = new Hashtable();
            //формируем условия
            List<REPORT_UNLOAD_ITEM> unloadItems = report.ReportUnloadItems.OfType<REPORT_UNLOAD_ITEM>().ToList();
            foreach (REPORT_UNLOAD_ITEM unloadItem in unloadItems)
            {
                LexemList groupPaths = new LexemList();
                if (!unloadItem.GroupByPaths.IsEmpty)
                {
                    var gpl = XmlHRSerializer.ReadString(unloadItem.GroupByPaths.Value) as LexemList;
                    if (gpl != null)
                    {
                        // When every element is a UserQueryOperand with a distinct name, the group
                        // count equals the list count and their Values become the paths; otherwise
                        // the list is used as is. An empty list gives no paths.
                        List<IGrouping<string, UserQueryOperand>> queryGroups = gpl.OfType<UserQueryOperand>().GroupBy(uq => uq.Name).ToList();
                        if (queryGroups.Count == gpl.Count)
                        {
                            foreach (UserQueryOperand uq in gpl)
                            {
                                groupPaths.Add(uq.Value);
                            }
                        }
                        else
                        {
                            groupPaths = gpl;
                        }
                    }
                }

                // The Condition attribute comes first, then the siaRealCondition attribute string.
                Lexem condition = null;
                if (!unloadItem.Condition.IsEmpty)
                {
                    condition = XmlHRSerializer.ReadString(unloadItem.Condition.Value) as Lexem;
                    UserQueryOperand.ImportResolvedUserQueries(condition, reportParameters);
                }
                else
                {
                    string unloadItemCondition = unloadItem.GetAttribute(REPORT_UNLOAD_ITEM.siaRealCondition) as string;
                    if (unloadItemCondition != null && !string.IsNullOrEmpty(unloadItemCondition))
                    {
                        condition = XmlHRSerializer.ReadString(unloadItemCondition) as Lexem;
                        UserQueryOperand.ImportResolvedUserQueries(condition, reportParameters);
                    }
                }

                // An item with no readable condition stops the whole unload, and the message names
                // the item.
                if (condition == null)
                {
                    throw new ClientInformationException(
                        $"Отсутствует фильтр на элемент пакетной выгрузки {unloadItem.ReportUnloadItemID.Value}",
                        "Ошибка выполнения операции", GEst.Common.UI.MessageBoxIcon.Error, null, null);
                }

                if (groupPaths.Count > 0)
                {
                    UserQueryOperand.ImportResolvedUserQueries(groupPaths, reportParameters);

                    ENTITIES entity = (ENTITIES)unloadItem.GetAttribute(REPORT_UNLOAD_ITEM.sipEntities);

                    // The item condition becomes the query's own condition, which
                    // PrepareItemFilters reuses when filtering each group.
                    QueryValue qvAll = new QueryValue(entity.FullName, condition)
                    {
                        GroupBy = groupPaths,
                        OrderBy = groupPaths,
                        Value = groupPaths
                    };

                    unloadQueries.Add(qvAll);
                }
                else
                {
                    // For an ungrouped item, the condition XML is stored under the target report
                    // id; a later item with the same id replaces it.
                    Guid id = (Guid)unloadItem.GetAttribute(REPORT_UNLOAD_ITEM.siaRealReportID);
                    result[id] = condition.Xml;
                }
            }

            Dictionary<ReportUnloadKey, Hashtable> conditions = new Dictionary<ReportUnloadKey, Hashtable>();
            if (unloadQueries.Count > 0)
            {
                // Mixing grouped and ungrouped items is rejected. Past this check every item added
                // exactly one query in order, so query i belongs to item i, which
                // PrepareItemFilters relies on. When every item groups, the fixed table stays
                // empty.
                if (unloadQueries.Count != unloadItems.Count)
                {
                    throw new ClientInformationException(
                        "Не для всех элементов пакетной выгрузки настроена группировка. Запуск выгрузки невозможен",
                        "Ошибка выполнения операции", GEst.Common.UI.MessageBoxIcon.Error, null, null);
                }

                conditions = PrepareItemFilters(unloadQueries, reportParameters, unloadItems);
            }

            // With no grouping, conditions is empty and ReportRun takes the single-run path; an
            // empty item list runs once with an empty table.
            ReportResults report1 = ReportRun(process, conditions, reportParameters, result);

            if (report1 != null && report1.Count > 0)
            {
                processOutput[process] = report1;
            }
        }

        /// <summary>
        /// Returns the collected results, or null when everything was saved or the process object
        /// is not a T.
        /// </summary>
        protected virtual ReportResults ReportRun(Process process, Dictionary<ReportUnloadKey, Hashtable> groups,
            Dictionary<string, ILexem> reportParameters, Hashtable conditions)
        {
            if (!(process.Object is T report)) return null;

            // Any non-bool FromWebApi value counts as false, and a string SAVE_PATH parameter
            // overrides the configured SavePath.
            bool fromApi = (process.GetParameter("FromWebApi") as bool?) ?? false;

            //Output path
            string savePath = process.GetParameterValue("SAVE_PATH") as string ?? report.SavePath.Value;

            if (groups.Count == 0)
            {
                // In a single run, results go back for FromApiOnServer or for InApi on an API
                // call; otherwise they are saved without renaming and null is returned.
                ReportResults reportResults = ReportItemRun(process, reportParameters, conditions);
                if (report.ResultsHandling.Value == REPORT_UNLOAD_EXPORT._ResultsHandling.FromApiOnServer
                    || (fromApi && report.ResultsHandling.Value == REPORT_UNLOAD_EXPORT._ResultsHandling.InApi))
                {
                    return reportResults;
                }
                else
                {
                    SaveReport(reportResults, savePath, report.ResultsHandling.Value == REPORT_UNLOAD_EXPORT._ResultsHandling.OnServer);
                }
            }
            else
            {
                ReportResults report1 = new ReportResults();
                foreach (KeyValuePair<ReportUnloadKey, Hashtable> kvp in groups)
                {
                    // Runs once per group with that group's table; the key's values are the format
                    // arguments for the file name and save path.
                    ReportResults reportResults = ReportItemRun(process, reportParameters, kvp.Value);
                    reportResults = SaveReportWithFormat(report, savePath, kvp.Key.Input,
                        reportResults, fromApi);
                    if (reportResults != null)
                    {
                        report1.AddRange(reportResults);
                    }
                }
                if (report1.Count > 0)
                {
                    return report1;
                }
            }
            return null;
        }

        /// <summary>
        /// For item i, each row of query i gives the filter "item condition AND each group path =
        /// row value". That filter is stored under item i's report id in the table for that row's
        /// values. Rows with equal values from different items share one table, so one run covers
        /// every report for that group.
        /// </summary>
        private static Dictionary<ReportUnloadKey, Hashtable> PrepareItemFilters(List<QueryValue> groupQueries,
            Dictionary<string, ILexem> reportParameters,
            List<REPORT_UNLOAD_ITEM> unloadItems)
        {
            Dictionary<ReportUnloadKey, Hashtable> conditionsByData =
                new Dictionary<ReportUnloadKey, Hashtable>();
            for (int i = 0; i < unloadItems.Count; i++)
            {
                Guid id = (Guid)unloadItems[i].GetAttribute(REPORT_UNLOAD_ITEM.siaRealReportID);
                QueryValue queryValue = groupQueries[i];
                QueryValueResult queryValueResult = queryValue.Run();
                foreach (object[] dataResult in queryValueResult)
                {
                    Criteria groupFilter = new Criteria();
                    if (queryValue.Condition != null)
                    {
                        groupFilter.Add(queryValue.Condition);
                    }

                    for (int j = 0; j < queryValue.GroupBy.Count; j++)
                    {
                        groupFilter.Add(new Criterion(queryValue.GroupBy[j], new ConstOperand(dataResult[j])));
                    }
                    UserQueryOperand.ImportResolvedUserQueries(groupFilter, reportParameters);
                    ReportUnloadKey key = new ReportUnloadKey(dataResult);

                    // Example: item A yields rows ["North"] and ["South"], item B only ["North"];
                    // the tables become North {A, B} and South {A}, and B is added to South below.
                    if (!conditionsByData.TryGetValue(key, out Hashtable table))
                    {
                        table = new Hashtable();
                        conditionsByData.Add(key, table);
                    }

                    // Two items with the same report id overwrite each other's filter for a shared
                    // row, and the later one wins.
                    table[id] = groupFilter.Xml;
                }
            }

            // 1 != 1 never holds, so a report with no row for a group is run with a filter that
            // matches nothing.
            string fails =
                new ConstOperand(1).NotEquals(new ConstOperand(1)).Xml;
            foreach (REPORT_UNLOAD_ITEM unloadItem in unloadItems)
            {
                Guid id = (Guid)unloadItem.GetAttribute(REPORT_UNLOAD_ITEM.siaRealReportID);

                foreach (Hashtable table in conditionsByData.Values)
                {
                    if (!table.Contains(id))
                    {
                        table[id] = fails;
                    }
                }
            }

            return conditionsByData;
        }
    }
}
