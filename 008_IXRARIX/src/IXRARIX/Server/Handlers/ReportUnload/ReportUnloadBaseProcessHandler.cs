/*
 * Runs the shared part of a batch report unload. Prepare turns the client parameters into a lexem
 * dictionary, loads the report and calls the subclass's ProcessOperation with security bypassed,
 * setting progress before and after. Subclasses pass their results to SaveReportWithFormat, which
 * renames them from the report's file-name template and then either hands them back or saves them.
 * SaveReport writes the files under a server folder checked by GetFilePathInFolder, or sends them
 * to the connected client.
 */
using GEst.Authentication;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Server.Handlers.LexemProcessing;
using IXRARIX.Server.Handlers.PlanCut;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;


namespace IXRARIX.Server.Handlers.ReportUnload
{
    internal abstract class ReportUnloadBaseProcessHandler : BaseHandler
    {
        protected ReportUnloadBaseProcessHandler() { }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "ReportUnloadProcess" && process.Object is REPORT_UNLOAD report)
            {
                // The bypass is a static flag held for the whole run; the finally block sets it
                // back to false whether ProcessOperation returns or throws.
                SecurityManager.BypassSecurity = true;
                try
                {
                    // ClientParameters may arrive as a typed dictionary or as a Hashtable; each
                    // cast yields null for the other form.
                    Dictionary<string, ILexem> hashtable2 =
                process.GetParameterValue("ClientParameters") as Dictionary<string, ILexem>;
                    Hashtable DictionaryClientParams =
                        process.GetParameterValue("ClientParameters") as Hashtable;
                    if (hashtable2 == null && DictionaryClientParams != null)
                    {
                        // Hashtable keys are cast to string, so a non-string key throws. Values
                        // that are not already lexems are wrapped in ConstOperand. If neither form
                        // is present, null is passed on.
                        hashtable2 = DictionaryClientParams.Cast<DictionaryEntry>().ToDictionary(
                            kvp => (string)kvp.Key,
                            kvp => (kvp.Value is ILexem ? (ILexem)kvp.Value : new ConstOperand(kvp.Value)));
                    }
                    report.FetchAttributes = report.GetRequiredAttributes(new ReportUnloadRequiredAttributes());
                    report.Fetch();
                    TraceWrapper.WriteLine($"Формирование пакетной выгрузки по {report.Description.Description} {report.PrimaryKey}",
                        "ReportUnloadBaseProcessHandler", LogLevel.Info);
                    process.SetProcesStatus(0, "Формирование отчета...");

                    ProcessOperation(process, processOutput, hashtable2);

                    process.SetProcesStatus(100, "Формирование завершено!");
                }
                finally
                {
                    SecurityManager.BypassSecurity = false;
                }
            }
        }
        //объявляем методы для запуска отчёта и его обработки в дочерних классах
        protected abstract void ProcessOperation(Process process, ProcessOutput processOutput, Dictionary<string, ILexem> reportParameters);

        /// <summary>
        /// Names every result from the FileName template. It returns the results for
        /// FromApiOnServer, or for InApi with no save path or an API call. Otherwise it saves them
        /// and returns null, throwing if savePath is empty.
        /// </summary>
        protected static ReportResults SaveReportWithFormat(REPORT_UNLOAD report, string savePath,
    object[] groups, ReportResults reportResults, bool fromApi)
        {
            if (!report.FileName.IsEmpty)
            {
                foreach (ReportResult result in reportResults)
                {
                    // The template is processed against each result into a local copy, so the
                    // report itself keeps the original template.
                    string fileNameTemplate = new InjectedLexemString(report.FileName.Value).Process(result);
                    // Example: if the processed template is "Sales_{0}_{name}", result name
                    // "rep.xlsx" and groups {"North"} give "Sales_North_rep.xlsx". Because {name}
                    // is inserted before string.Format, braces in the old name are read as format
                    // items too.
                    result.FileName = string.Format(fileNameTemplate.Replace("{name}", result.FileName), groups);
                    // Each listed character becomes a space, so "a/b:c" turns into "a b c".
                    foreach (char symbol in new[] { '[', '/', ':', '*', '?', '"', '<', '>', '|', ']' })
                    {
                        result.FileName = result.FileName.Replace(symbol, ' ');
                    }
                }
            }
            if (report.ResultsHandling.Value == REPORT_UNLOAD._ResultsHandling.FromApiOnServer
                || (report.ResultsHandling.Value == REPORT_UNLOAD._ResultsHandling.InApi
                && string.IsNullOrEmpty(savePath)) ||
                (fromApi && report.ResultsHandling.Value == REPORT_UNLOAD._ResultsHandling.InApi))
            {
                return reportResults;
            }
            if (string.IsNullOrEmpty(savePath))
            {
                throw new ClientInformationException("Не задан путь до папки для сохранения отчёта.",
                    "Ошибка выполнения операции", GEst.Common.UI.MessageBoxIcon.Error, null, null);
            }
            // The folder is formatted with the same group values, so "out\{0}" gives one folder
            // per group; only OnServer writes locally.
            SaveReport(reportResults, string.Format(savePath, groups),
                report.ResultsHandling.Value == REPORT_UNLOAD._ResultsHandling.OnServer);
            return null;
        }

        protected static void SaveReport(ReportResults results, string folder, bool onServer)
        {
            if (onServer)
            {
                foreach (ReportResult result in results)
                {
                    var path = GetFilePathInFolder(folder, result.FileName);
                    var directory = System.IO.Path.GetDirectoryName(path);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    System.IO.File.WriteAllBytes(path, result.Content);
                }
            }
            else
            {
                // With no current principal nothing is saved and no error is raised; a principal
                // of another type fails the cast.
                ConnectedUser cu = (ConnectedUser)Thread.CurrentPrincipal;
                if (cu != null)
                {
                    Process saveProcess = new Process("SAVE_FILE_FROM_SERVER", results);
                    saveProcess.SetParameterValue("SAVE_PATH", folder);
                    cu.SendProcess(saveProcess);
                }
            }
        }

        /// <summary>
        /// Resolves fileName against folder and throws when the result lies outside it; an empty
        /// folder means the current directory. Example: folder "C:\out" and name "..\x.txt" resolve
        /// to "C:\x.txt", which is rejected.
        /// </summary>
        private static string GetFilePathInFolder(string folder, string fileName)
        {
            string baseFolder = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFolder, fileName ?? string.Empty));
            // The trailing separator stops a sibling such as "C:\outer" from passing as inside
            // "C:\out"; the match ignores case.
            string prefix = baseFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())
                ? baseFolder
                : baseFolder + System.IO.Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new ClientInformationException($"Недопустимое имя файла отчёта: {fileName}",
                    "Ошибка выполнения операции", GEst.Common.UI.MessageBoxIcon.Error, null, null);
            }
            return fullPath;
        }

    }
}
