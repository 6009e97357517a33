/*
 * Runs a report unload for a report template and writes out the generated files.
 * ExecuteReportUnload checks the process and switches off MetaRepository attribute execution
 * around Generate. Generate loads the template with its related data and takes one of two paths. A
 * V25RegReportTemplate is rendered through GetReports, which starts a REPORT_CREATE process. A
 * GenericReportTemplate is rendered through ReportBuilder.Build, with filter text for each query.
 * When column expressions are present, a query runs and each returned row gets its own report set,
 * with the row values substituted into the save path and file names. FillResults either writes the
 * files to disk or hands them to a message service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RaldaVia.ApplicationServices.Metadata;
using RaldaVia.ApplicationServices.Metadata.Domain;
using RaldaVia.ApplicationServices.Processes;
using RaldaVia.Attributes;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Entities.Builders;
using RaldaVia.Expressions;
using RaldaVia.Expressions.Named;
using RaldaVia.Expressions.Operators;
using RaldaVia.Interfaces;
using RaldaVia.Services;
using RaldaVia.Tools;

namespace Reporting
{
    /// <summary>
    /// Process handler whose only public entry point is ExecuteReportUnload; the other members are
    /// helpers called from Generate.
    /// </summary>
    class ReportUnloadHandler : ApplicationProcess
    {
        /// <summary>
        /// Does nothing unless the process definition inherits "ReportUnloadProcess" and the
        /// argument is a ReportTemplate.
        /// </summary>
        public override void ExecuteReportUnload(RaldaVia.Common.Process process, ProcessOutput output)
        {
            if (Process.IsInherited(ProcessRepository.Get(process.Definition), "ReportUnloadProcess") &&
                process.Argument is ReportTemplate)
            {
                // Attribute execution stays off for the whole generation; the finally block turns
                // it back on even when Generate throws.
                MetaRepository.IgnoreAttributeExecution(true);
                try
                {
                    Generate(process, output, (ReportTemplate)process.Argument);
                }
                finally
                {
                    MetaRepository.IgnoreAttributeExecution(false);
                }
            }
        }

        /// <summary>
        /// Builds the includes, loads the template, resolves the save path, renders reports by
        /// template kind and finally reports 100% progress. A generic template with no queries, or
        /// a template of another kind, produces no files but still gets the final message.
        /// </summary>
        private void Generate(RaldaVia.Common.Process process, ProcessOutput output, ReportTemplate entity)
        {
            // ClientParameters may arrive as a typed dictionary or as a Hashtable. When it is
            // neither, clientParams stays null and is passed on as null.
            var clientParams = process.GetParameter("ClientParameters") as Dictionary<string, Condition>;
            var clientParamsHT = process.GetParameter("ClientParameters") as Hashtable;
            // Hashtable keys are cast to string, and values that are not already a Condition are
            // wrapped in a ValueExpression. A key that is not a string makes the cast throw.
            if (clientParams == null && clientParamsHT != null)
                clientParams = clientParamsHT.Cast<DictionaryEntry>().ToDictionary(a => (string)a.Key, a => a.Value is Condition ? (Condition)a.Value : new ValueExpression(a.Value));

            // An explicit SAVE_PATH parameter takes precedence; the template's own SavePath is
            // used only when the parameter is missing.
            var savePath = process.GetParameter("SAVE_PATH") as string;
            entity.Messages = new MessageList();
            // Each ConditionGroup starts with a ContextKey for the simple or generic unload,
            // followed by the field path to load. Load must run after all includes are added.
            entity.Includes.Add(CompareOperator.Any);
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_SIMPLE"), V25RegReportTemplate.FormField, CompareOperator.Any }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_SIMPLE"), V25RegReportTemplate.FormField, ReportFormBase.ParametersField }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_SIMPLE"), V25RegReportTemplate.FormField, ReportForm.QueryField, QueryType.Full }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_SIMPLE"), V25RegReportTemplate.FormField, ReportForm.TemplatesField, CompareOperator.Any }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_SIMPLE"), V25RegReportTemplate.FormField, ReportForm.TemplatesField, FormTemplate.ContentField, CompareOperator.Any }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_SIMPLE"), V25RegReportTemplate.DataSourceField }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_GENERIC"), GenericReportTemplate.FormField, GenericReportForm.SectionsField }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_GENERIC"), GenericReportTemplate.FormField, GenericReportForm.ActsField, ActLink.EntryField, ActDefinition.QueryField, QueryType.Full }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_GENERIC"), GenericReportTemplate.QueriesField, ReportQueryItem.ColumnsField }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_GENERIC"), GenericReportTemplate.QueriesField, ReportQueryItem.GroupingField }));
            entity.Includes.Add(new ConditionGroup(new Condition[] { new ContextKey("IES.REPORT_UNLOAD_GENERIC"), GenericReportTemplate.QueriesField, ReportQueryItem.QueryField }));
            entity.Load();

            savePath = savePath ?? Macros.Expand(entity.SavePath);

            Loggers.Trace.Add(string.Format("Формирование отчета {0}", entity.Name));

            if (entity is V25RegReportTemplate report)
            {
                // Both texts are macro-expanded and then parsed. A parse result of another type
                // becomes null through "as", which behaves like an empty text.
                var command = string.IsNullOrEmpty(report.Columns) ? null : ExpressionParser.Parse(Macros.Expand(report.Columns)) as ExpertiseCommand;
                var grouping = string.IsNullOrEmpty(report.Grouping) ? null : ExpressionParser.Parse(Macros.Expand(report.Grouping)) as GroupingItem;
                if (grouping != null)
                {
                    grouping.SetParameters(clientParams);
                }
                if (command != null)
                {
                    command.SetParameters(clientParams);
                    // Columns, GroupColumns and SortColumns share the same command, so the rows
                    // come back grouped and sorted by exactly the parsed columns.
                    var query = new ReportQuery(Macros.Expand(report.Form.DataSource.Text), grouping) { Columns = command };
                    query.GroupColumns = command;
                    query.SortColumns = command;
                    var rows = query.Execute();
                    int number = 0;
                    foreach (object[] row in rows)
                    {
                        number++;
                        // Progress is number*100/rows.Count with integer division; for 3 rows it
                        // reports 33, 66 and 100. The division only runs inside the loop, so
                        // rows.Count is never zero here.
                        ProcessOutput.Message(process, number * 100 / rows.Count, string.Format("Формирование отчета ({0} из {1})", number, rows.Count));
                        var parameters = new ParameterCollection();
                        if (grouping != null)
                        {
                            parameters.Add(grouping);
                        }
                        int index = 0;
                        // Columns are matched to row values by position: the first command item
                        // filters on row[0], and so on.
                        foreach (GroupingItem item in command)
                        {
                            parameters.Add(new FilterClause(item, new ValueExpression(row[index])));
                            index++;
                        }
                        parameters.SetParameters(clientParams);
                        var results = GetReports(clientParams, report, parameters) as ReportResults;
                        // Row values are cleaned before they fill the {0}, {1}… placeholders in
                        // the path and file name formats.
                        var pathValues = ToPathValues(row);
                        if (!string.IsNullOrEmpty(entity.FileNameTemplate))
                        {
                            foreach (ReportResult result in results)
                            {
                                // The template is macro-expanded, "{name}" is replaced with the
                                // generated file name and the result is formatted with the row
                                // values. For example, "{name}_{0}" with "r.pdf" and the row value
                                // "A/B" gives "r.pdf_A_B".
                                result.FileName = string.Format(Macros.Expand(entity.FileNameTemplate).Replace("{name}", result.FileName), pathValues);
                            }
                        }
                        // The save path is formatted with the same row values, so each row can
                        // write into its own folder.
                        FillResults(results, string.Format(savePath, pathValues), Convert.ToBoolean(entity.SaveOnServer));
                    }
                }
                else
                {
                    // Without columns there is one report run, filtered only by the grouping,
                    // which may be null.
                    ProcessOutput.Message(process, 0, "Формирование отчета...");
                    FillResults(GetReports(clientParams, report, grouping) as ReportResults, savePath, Convert.ToBoolean(entity.SaveOnServer));
                }
            }
            else
            {
                var greport = entity as GenericReportTemplate;
                if (greport != null && greport.Queries.Count > 0)
                {
                    var queries = new List<ReportQuery>();
                    var queryItems = new List<ReportQueryItem>();
                    var filters = new Hashtable();
                    // Copy of the form's acts that every ReportBuilder.Build call uses.
                    IList<ActEntry> acts = new List<ActEntry>(greport.Form.Acts);

                    foreach (ReportQueryItem item in greport.Queries)
                    {
                        var columns = new ExpertiseCommand();
                        if (!string.IsNullOrEmpty(item.Columns))
                        {
                            var command = ExpressionParser.Parse(Macros.Expand(item.Columns)) as ExpertiseCommand;
                            if (command != null)
                            {
                                // The condition holds only when every item is a NamedField and all
                                // names differ. In that case the named values become the columns;
                                // otherwise the command is used unchanged. An empty command also
                                // passes and leaves the columns empty.
                                if (command.OfType<NamedField>().GroupBy(f => f.Name).ToList().Count == command.Count)
                                {
                                    foreach (NamedField field in command)
                                    {
                                        columns.Add(field.Value);
                                    }
                                }
                                else
                                {
                                    columns = command;
                                }
                            }
                        }

                        GroupingItem grouping = null;
                        if (!string.IsNullOrEmpty(item.Grouping))
                        {
                            grouping = ExpressionParser.Parse(Macros.Expand(item.Grouping)) as GroupingItem;
                            grouping.SetParameters(clientParams);
                        }

                        // A query with columns is run and splits the output by row. A query
                        // without columns only adds its grouping text as a fixed filter under its
                        // query code, and a null grouping becomes an empty string. Hashtable.Add
                        // throws if two queries share a code.
                        if (columns.Count > 0)
                        {
                            columns.SetParameters(clientParams);
                            var query = new ReportQuery(Macros.Expand(MetaRepository.Get(item.Query).DataSource.Text), grouping);
                            query.Columns = columns;
                            query.GroupColumns = columns;
                            query.SortColumns = columns;
                            queries.Add(query);
                            queryItems.Add(item);
                        }
                        else
                        {
                            filters.Add(item.Query.Code, Convert.ToString(grouping));
                        }
                    }

                    // When no query has columns, one report set is built from the fixed filters.
                    if (queries.Count == 0)
                    {
                        ProcessOutput.Message(process, 0, "Формирование отчета...");
                        FillResults(ReportBuilder.Build(greport.Form, acts, clientParams, false, filters) as ReportResults, savePath, Convert.ToBoolean(entity.SaveOnServer));
                    }
                    else
                    {
                        // Rows from all queries are merged by their values, so an identical value
                        // tuple from different queries shares one filter table and one report set.
                        var rowFilters = new Dictionary<RowKey, Hashtable>();
                        for (int index = 0; index < queries.Count; index++)
                        {
                            var item = queryItems[index];
                            var query = queries[index];
                            foreach (object[] row in query.Execute())
                            {
                                var parameters = new ParameterCollection();
                                if (query.Filter != null)
                                {
                                    parameters.Add(query.Filter);
                                }
                                // Each column is paired with the row value at the same index, as
                                // in the simple path.
                                for (int column = 0; column < query.Columns.Count; column++)
                                {
                                    parameters.Add(new FilterClause(query.Columns[column], new ValueExpression(row[column])));
                                }
                                parameters.SetParameters(clientParams);
                                var key = new RowKey(row);
                                Hashtable rowFilter;
                                if (!rowFilters.TryGetValue(key, out rowFilter))
                                {
                                    rowFilter = new Hashtable();
                                    rowFilters.Add(key, rowFilter);
                                }
                                // Stores the filter text under the query's code. If the same query
                                // returns the same row twice, Add throws ArgumentException.
                                rowFilter.Add(item.Query.Code, Convert.ToString(parameters));
                            }
                        }

                        // Builds one report set per distinct row key and saves it with that row's
                        // values substituted into the path and file names.
                        foreach (var rowFilter in rowFilters)
                        {
                            var results = ReportBuilder.Build(greport.Form, acts, clientParams, false, rowFilter.Value) as ReportResults;
                            var pathValues = ToPathValues(rowFilter.Key.Values);
                            if (!string.IsNullOrEmpty(entity.FileNameTemplate))
                            {
                                foreach (ReportResult result in results)
                                {
                                    result.FileName = string.Format(Macros.Expand(entity.FileNameTemplate).Replace("{name}", result.FileName), pathValues);
                                }
                            }
                            FillResults(results, string.Format(savePath, pathValues), Convert.ToBoolean(entity.SaveOnServer));
                        }
                    }
                }
            }
            ProcessOutput.Message(process, 100, "Формирование завершено!");
        }

        /// <summary>
        /// When saveOnServer is set, the files are written under savePath. Otherwise the whole
        /// result set is sent as a SAVE_FILE_FROM_SERVER process together with the path.
        /// </summary>
        private static void FillResults(ReportResults results0, string savePath, bool saveOnServer)
        {
            if (saveOnServer)
            {
                // An empty path resolves to the current directory. The trailing separator keeps
                // the prefix check from accepting a sibling folder such as "out2" for "out".
                var basePath = Path.GetFullPath(string.IsNullOrEmpty(savePath) ? "." : savePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (ReportResult result in results0)
                {
                    var path = Path.Combine(savePath, result.FileName);
                    // Rejects any file name that resolves outside the base folder. For example,
                    // with savePath "C:\out" the name "..\x.pdf" resolves to "C:\x.pdf", which
                    // does not start with "C:\out\", so the method throws. The comparison ignores
                    // case.
                    if (!Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidOperationException(string.Format("Недопустимое имя файла отчета: {0}", result.FileName));
                    }
                    // Subfolders contained in the file name are created on demand, and
                    // WriteAllBytes overwrites any existing file.
                    var rep = Path.GetDirectoryName(path);
                    if (!Directory.Exists(rep))
                    {
                        Directory.CreateDirectory(rep);
                    }
                    File.WriteAllBytes(path, result.Content);
                }
            }
            else
            {
                // The explicit cast throws if the service does not implement IMessageService. A
                // null service means the results are dropped without an error.
                var provider = (IMessageService)MetaRepository.Provider.ProcessingService;
                if (provider != null)
                {
                    var p = new RaldaVia.Common.Process("SAVE_FILE_FROM_SERVER", results0);
                    p.SetParameter("SAVE_PATH", savePath);
                    provider.Send(p);
                }
            }
        }

        /// <summary>
        /// Values that are not strings pass through unchanged. In strings, each invalid file-name
        /// character becomes '_'.
        /// </summary>
        private static object[] ToPathValues(object[] values)
        {
            var invalid = Path.GetInvalidFileNameChars();
            return values.Select(v =>
            {
                var text = v as string;
                if (text == null)
                {
                    return v;
                }
                var segment = new string(text.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
                // A non-empty string made only of dots and spaces becomes underscores of the same
                // length, so ".." becomes "__" and cannot point to a parent folder. An empty
                // string stays empty.
                return segment.Length > 0 && segment.Trim('.', ' ').Length == 0 ? (object)new string('_', segment.Length) : segment;
            }).ToArray();
        }

        /// <summary>
        /// Runs REPORT_CREATE for the form, with the first template as the default and filter as
        /// ClientFilter, and returns the argument of the process that comes back.
        /// </summary>
        private static object GetReports(Dictionary<string, Condition> clientParams, V25RegReportTemplate report, GroupingItem filter)
        {
            RaldaVia.Common.Process compileProcess = new RaldaVia.Common.Process("REPORT_CREATE", report.Form);
            if (report.Form.Templates.Count > 0)
            {
                compileProcess.SetParameter("DEFAULT_TEMPLATE", report.Form.Templates[0]);
            }
            compileProcess.SetParameter("REPORT_NAME", Macros.Expand(report.Form.Name));
            compileProcess.SetParameter("ClientFilter", filter);
            if (clientParams != null)
            {
                compileProcess.SetParameter("ClientParameters", clientParams);
            }
            return (ProcessRepository.Execute(ProcessRepository.GetDefinition(compileProcess), compileProcess) as RaldaVia.Common.Process).Argument;
        }

        /// <summary>
        /// Dictionary key that compares row arrays element by element with object.Equals.
        /// </summary>
        private class RowKey
        {
            public readonly object[] Values;

            public RowKey(object[] input)
            {
                // Keeps the array reference itself, so changing the array after it has been used
                // as a key would break lookups.
                Values = input;
            }

            public override int GetHashCode()
            {
                // The XOR hash ignores element order and cancels equal pairs, so (1,1) and (2,2)
                // both hash to 0. Equals still tells such keys apart.
                return Values.Aggregate(0, (hash, value) => hash ^ (value != null ? value.GetHashCode() : 0));
            }

            public override bool Equals(object obj)
            {
                var other = obj as RowKey;
                if (other == null)
                {
                    return false;
                }
                // Arrays of different lengths are never equal, even when their common prefix
                // matches.
                if (Values.Length != other.Values.Length)
                {
                    return false;
                }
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
