/*
 * Adds report-unloading entries to the client menu and toolbars, and runs the matching commands on
 * the client. It registers command names in Describe, and InterfaceProcessExecute branches on
 * those same names. For an unload, it loads the unload object and collects values for user-input
 * queries found in its conditions. It then asks for a target folder when one is needed and starts
 * a separate ReportUnloadProcess in the background. Generate-and-save builds reports and stores
 * each result as a REPORT_SAVED_FILE, and open-saved loads a stored file and opens it. The last
 * folder chosen is kept in a static field shared by every run.
 */
using GEst;
using GEst.Client;
using GEst.Server;
using GEst.Shared.Serialization;
using GEst.UI.Common;
using GEst.UI.Common.Enumerations;
using GEst.UI.WinForms;
using IXRARIX.Entities;
using IES.Resources.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Documents;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Common.FolderFilters;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.WELTELINClient.Initialization;
using RaldaVia.Processes;
using RaldaVia.WinForms.Controls;
using GEst.Expression;
using GEst.UI.WinForms;
using RaldaVia.Client.Interfaces;
using RaldaVia.Client.UserInterface;

namespace IXRARIX.Client
{
    /// <summary>
    /// Client module class; madeToolBarVariables offers commands whose strings are the same names
    /// InterfaceProcessExecute switches on, so a renamed command must change in both places.
    /// </summary>
    public class ReportUnloadClientModule : ClientModuleBase
    {
        /// <summary>
        /// Static, so one remembered folder is shared by every instance of the module until the
        /// process ends; it takes priority over the configured default when the folder dialog
        /// opens.
        /// </summary>
        private static string lastUnloadPath;

        public override void ModuleInitialize(RaldaVia.Common.Collections.ActionCommandCollection commands, Hashtable features)
        {
            // Only the presence of a non-null value under this key matters; its actual value is
            // ignored.
            AddGenerateAndSaveButton = features["addGenerateAndSaveButton"] != null;

            // Both menu items go into the sub-collection stored under this key of the command
            // collection.
            RaldaVia.Common.Collections.ActionCommandCollection collection = commands["Отчеты"];
            RaldaVia.Common.Collections.InputObject inputObject = new RaldaVia.Common.Collections.InputObject();
            inputObject.Title = "Выгрузка отчетов";
            inputObject.ContextInfoType = "IES.REPORT_UNLOAD";
            // Only the first (unload) item sets StartWithHistory; the saved-reports item below
            // keeps the InputObject default.
            inputObject.StartWithHistory = true;
            collection.Add(IXRARIX.Processes.StandartClientMenuSupportProcess.CreateStandartMenuItem(inputObject));


            inputObject = new RaldaVia.Common.Collections.InputObject();
            inputObject.Title = "Сформированные отчёты";
            inputObject.ContextInfoType = "IES.REPORT_SAVED_FILE";
            collection.Add(IXRARIX.Processes.StandartClientMenuSupportProcess.CreateStandartMenuItem(inputObject));

        }

        /// <summary>
        /// Extends the base registrations with the process names this module handles. The two
        /// form-opening entries pair COMMAND_OPEN_FORM with the classes the form switch below
        /// knows, and the generate-and-save entries cover both report kinds madeToolBarVariables
        /// checks.
        /// </summary>
        public override List<Describing> Describe()
        {
            List<Describing> result = base.Describe();
            result.Add(new Describing("COMMAND_OPEN_FORM", "IES.REPORT_UNLOAD_SIMPLE"));
            result.Add(new Describing("COMMAND_OPEN_FORM", "IES.REPORT_UNLOAD_GENERIC"));
            result.Add(new Describing("ReportUnloadClientProcess"));
            result.Add(new Describing(OpenSavedReport, "IES.REPORT_SAVED_FILE"));
            result.Add(new Describing(GenerateAndSaveReport, "RaldaVia.BaseReport"));
            result.Add(new Describing(GenerateAndSaveReport, "RaldaVia.GENERIC_REPORT_FOR_USER"));

            return result;
        }

        /// <summary>
        /// Dispatches on process.Name; GenerateAndSaveReport and OpenSavedReport appear as case
        /// labels, so they must be compile-time string constants.
        /// </summary>
        public override void InterfaceProcessExecute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            BaseObject context = process.Object as BaseObject;
            switch (process.Name)
            {
                case "ReportUnloadClientProcess":
                    // The incoming process stays on the client; the real server work is a new
                    // ReportUnloadProcess built on the same object, which collects parameters
                    // before it runs.
                    process.SendOnServer = false;
                    RaldaVia.Common.Process p = new RaldaVia.Common.Process("ReportUnloadProcess", process.Object);

                    // Direct cast, so this branch requires process.Object to be a REPORT_UNLOAD
                    // (or a subclass such as the simple or generic variants tested below).
                    REPORT_UNLOAD repUnload = (REPORT_UNLOAD)context;

                    //если формируется отчет по условию, собираем значения высыпающихся параметров
                    GEst.Expression.PathLoadPattern pathLoadPattern = new GEst.Expression.PathLoadPattern();
                    // The creation moment is loaded for either variant; each branch then adds its
                    // own paths before the single load call.
                    pathLoadPattern.Add(BaseObject.FP.CreatedMomentLexemId);
                    REPORT_UNLOAD_SIMPLE repUnloadSimple = context as REPORT_UNLOAD_SIMPLE;
                    if (repUnloadSimple != null)
                    {
                        pathLoadPattern.Add(REPORT_UNLOAD_SIMPLE.siaCondition);
                        pathLoadPattern.Add(REPORT_UNLOAD_SIMPLE.siaGroupByPaths);
                        // Loads the report's filter value so that Report.Filter is available as
                        // the fallback condition below.
                        pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_SIMPLE.sipReport, RaldaVia.Entities.Report.siaFilterValue));
                        repUnloadSimple.FillLoadPattern(pathLoadPattern);
                        // The load must happen after FillLoadPattern, otherwise Condition and
                        // Report.Filter read below would not be populated.
                        repUnloadSimple.FormContextLoad();

                        List<GEst.Expression.UserInputQuery> uicGenerics = new List<GEst.Expression.UserInputQuery>();
                        // A stored condition overrides the report filter. For example, an empty
                        // Condition with a report filter "X" searches "X"; a non-empty Condition
                        // is parsed from its text instead. If both are absent, cond is null and no
                        // queries are searched.
                        GEst.Expression.Expression cond = repUnloadSimple.Condition.IsNull() ? repUnloadSimple.Report.Filter : GEst.Expression.Expression.Parse(repUnloadSimple.Condition.GetValue());

                        if (cond != null)
                        {
                            GEst.Expression.UserInputQuery.SeekUserInputQueries(cond, uicGenerics);
                        }                        

                        if (uicGenerics.Count > 0)
                        {
                            // Resolving the queries is run synchronously here, before the folder
                            // prompt, so the user answers parameters first.
                            RaldaVia.Common.Process pp = new RaldaVia.Common.Process("RESOLVE_USER_QUERIES", uicGenerics);
                            ProcessParameters pps = pp.Run();
                            // Anything other than a name-to-lexem dictionary abandons the whole
                            // unload: no folder is asked and ReportUnloadProcess is never started.
                            if (!(pps[pp] is Dictionary<string, GEst.Expression.Lexem> prms))
                                return;

                            p.SetParameterValue("ClientParameters", prms);
                        }

                    }
                    else
                    {
                        REPORT_UNLOAD_GENERIC repUnloadGeneric = context as REPORT_UNLOAD_GENERIC;
                        if (repUnloadGeneric != null)
                        {
                            // Each path below adds one nested piece the generic unload needs: item
                            // and main-item conditions, template creation moments, and generator
                            // groupings and parameters.
                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(
                                REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems,
                                REPORT_UNLOAD_GR_ITEM.siaCondition));

                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(
                                    REPORT_UNLOAD_GENERIC.sicReportUnloadGrItems,
                                    REPORT_UNLOAD_GR_ITEM.sipGenericReportMainItem));

                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportTemplates,
                                    BaseObject.FP.CreatedMomentLexemId));

                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportMainItems,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM.siaCondition));

                            // The SDType segment limits this path to groups of the
                            // GENERIC_REPORT_GROUPBY subclass; the next path does the same for
                            // STATIC_GROUPS conditions.
                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportMainItems,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM.sipGenericReport,
                                    RaldaVia.Entities.GENERIC_REPORT.sicGeneratorLinks,
                                    RaldaVia.Entities.GENERATOR_LINK.sipGrCommonGenerator,
                                    RaldaVia.Entities.GR_COMMON_GENERATOR.sicGenericReportGroups,
                                    new SDType(RaldaVia.Entities.GENERIC_REPORT_GROUPBY.ClassName),
                                    RaldaVia.Entities.GENERIC_REPORT_GROUPBY.siaGroupByPaths));

                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportMainItems,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM.sipGenericReport,
                                    RaldaVia.Entities.GENERIC_REPORT.sicGeneratorLinks,
                                    RaldaVia.Entities.GENERATOR_LINK.sipGrCommonGenerator,
                                    RaldaVia.Entities.GR_COMMON_GENERATOR.sicGenericReportGroups,
                                    new SDType(RaldaVia.Entities.STATIC_GROUPS.ClassName),
                                    RaldaVia.Entities.STATIC_GROUPS.siaCondition));

                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportMainItems,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM.sipGenericReport,
                                    RaldaVia.Entities.GENERIC_REPORT.sicGeneratorParams,
                                    RaldaVia.Entities.GENERATOR_PARAMS.siaValue));

                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                                RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportMainItems,
                                RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM.sipGenericReport,
                                RaldaVia.Entities.GENERIC_REPORT.sicGeneratorParams,
                                RaldaVia.Entities.GENERATOR_PARAMS.siaMakeUser));

                            pathLoadPattern.LoadInnerObject(new GEst.Expression.Path(REPORT_UNLOAD_GENERIC.sipGenericReportMain,
                                    RaldaVia.Entities.GENERIC_REPORT_MAIN.sicGenericReportTemplates,
                                    RaldaVia.Entities.GENERIC_REPORT_TEMPLATE.sicGenericTemplateParameters,
                                    RaldaVia.Entities.LEXEM_PARAMETER.siaParamValue));


                            repUnloadGeneric.FillLoadPattern(pathLoadPattern);
                            repUnloadGeneric.FormContextLoad(false);

                            // Starts the query list from the generic report main object, then the
                            // loop adds queries from each unload item.
                            var fillLoadPattern = RaldaVia.Entities.GENERIC_REPORT_MAIN.CollectUCOValues(repUnloadGeneric.GenericReportMain, false);
                            foreach (REPORT_UNLOAD_GR_ITEM item in repUnloadGeneric.ReportUnloadGrItems)
                            {
                                // An item's own condition takes priority; the main item's
                                // condition is searched only when the item has none, and an item
                                // with neither adds nothing.
                                if (!item.Condition.IsNull())
                                    GEst.Expression.UserInputQuery.SeekUserInputQueries(GEst.Expression.Expression.Parse(item.Condition.GetValue()), fillLoadPattern);
                                else if (!item.GenericReportMainItem.Condition.IsNull())
                                    GEst.Expression.UserInputQuery.SeekUserInputQueries(GEst.Expression.Expression.Parse(item.GenericReportMainItem.Condition.GetValue()), fillLoadPattern);
                            }

                            var prms = GEst.Expression.UserInputQuery.AskUCOValues(fillLoadPattern);
                            // A null answer aborts only when there were queries to answer; with an
                            // empty list, null is passed on as ClientParameters.
                            if ((prms == null) && (fillLoadPattern.Count > 0))
                                return;
                            p.SetParameterValue("ClientParameters", prms);
                        }
                    }

                    //если выгрузка не сохраняется на сервере и не указан путь для сохранения - спрашиваем путь
                    if ((!repUnload.SaveOnServer.GetValue()) && repUnload.SavePath.IsNull())
                    {
                        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                        // The remembered folder wins over the app setting. For example, after
                        // choosing D:\out once, later dialogs start there even if
                        // ReportUnloadClientProcessPath names another folder.
                        var path = lastUnloadPath ?? ConfigurationManager.AppSettings?["ReportUnloadClientProcessPath"];
                        if (path != null && !string.IsNullOrEmpty(path))
                        {
                            folderBrowserDialog.SelectedPath = path;
                        }
                        folderBrowserDialog.Description = "Укажите путь для выгрузки результата...";
                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                        {
                            // This keeps the folder only in memory, so the
                            // remembered folder lasts for the running session.
                            lastUnloadPath = folderBrowserDialog.SelectedPath;
                            p.SetParameterValue("SAVE_PATH", folderBrowserDialog.SelectedPath);
                        }
                        else
                        {
                            // Cancelling the dialog abandons the unload; parameters already
                            // collected above are discarded with p.
                            return;
                        }
                    }

                    p.SetIndicationMode(true, true, false, 1500, "Формирование выгрузки...");
                    // Runs in the background against the main form, with resFunc and Utils.excFunc
                    // passed as the callbacks, so this method returns before the unload finishes.
                    p.RunAsync(MainForm.Form, resFunc, Utils.excFunc);
                    break;
                case "COMMAND_OPEN_FORM":
                    IForm form = null;
                    if (context != null)
                    {
                        // Only the two registered unload classes get a form; any other class
                        // leaves form null, and the process is still kept off the server.
                        switch (context.Describe().CurrentClassName)
                        {
                            case "IES.REPORT_UNLOAD_SIMPLE":
                                form = new ReportUnloadSimpleForm();
                                break;
                            case "IES.REPORT_UNLOAD_GENERIC":
                                form = new ReportUnloadGenericForm();
                                break;
                        }
                    }
                    if (form != null)
                    {
                        form.Data = context;
                        // The opened form node is added to the process after Data is assigned, so
                        // the form opens already bound to the context object.
                        process.Add(ClientElements.NodeManager.AddForm(form, true));
                    }
                    process.SendOnServer = false;
                    break;
                case GenerateAndSaveReport:
                    if (context is BaseReport brep)
                    {
                        RaldaVia.Common.Process p1 = new RaldaVia.Common.Process("REPORT_CREATE", brep);
                        // Run returns parameters keyed by the process itself; the created report
                        // results come back as that process's Object.
                        var res = p1.Run()[p1] as RaldaVia.Common.Process;
                        if (res != null)
                        {
                            var reportResults = res.Object as ReportResults;
                            if (reportResults != null)
                                foreach (var report in reportResults)
                                {
                                    // Each generated file becomes its own REPORT_SAVED_FILE, with
                                    // the file name used both as the stored file name and as the
                                    // display name, owned by the current worker.
                                    var savedFile = (REPORT_SAVED_FILE)BaseObject.CreateNewObject(REPORT_SAVED_FILE.ClassName, true);
                                    savedFile.Content.SetValue(report.Content);
                                    savedFile.ReportFileName.SetValue(report.FileName);
                                    savedFile.Name.SetValue(report.FileName);
                                    savedFile.Worker = LocalConfiguration.CurrentWorker;
                                    savedFile.FormContextSaveWithQuestions();
                                }
                        }
                    }
                    else if (context is GENERIC_REPORT_FOR_USER rep)
                    {
                        rep.FillLoadPattern(new GEst.Expression.PathLoadPattern());
                        // Only the template collection is requested for loading, which is all the
                        // template choice below needs.
                        rep.GetFormLoadPattern().LoadInnerObject(new GEst.Expression.Path(GENERIC_REPORT_MAIN.sicGenericReportTemplates));
                        rep.FormContextLoad();
                        // Sized to the template count: with one template, slot 0 is filled
                        // directly; with several, the chooser's selection replaces the array; with
                        // none, the user is warned and nothing is generated.
                        GENERIC_REPORT_TEMPLATE[] templates = new GENERIC_REPORT_TEMPLATE[rep.GenericReportTemplates.Count];
                        if (rep.GenericReportTemplates.Count > 1)
                        {
                            GenericReportTemplateChooseForm form1 = new GenericReportTemplateChooseForm(rep.GenericReportTemplates);
                            // Closing the chooser without OK, or confirming with nothing selected,
                            // stops generation.
                            if (form1.ShowDialog() == DialogResult.OK)
                            {
                                templates = form1.GetSelectedObjects;
                                if (templates.Length == 0)
                                {
                                    MessageBox.Show("Не выбран не один из предложенных шаблонов", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            else
                                return;
                        }
                        else if (rep.GenericReportTemplates.Count == 1)
                            templates.SetValue(rep.GenericReportTemplates[0], 0);
                        else
                        {
                            MessageBox.Show("Отчет не имеет шаблона!", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Query values are gathered after the template choice, so the user picks
                        // templates before answering parameters.
                        var source = RaldaVia.Entities.GENERIC_REPORT_MAIN.CollectUCOValues(rep, true);
                        var prms = GEst.Expression.UserInputQuery.AskUCOValues(source);
                        if ((prms == null) && (source.Count > 0))
                            return;
                        // With no queries, an empty dictionary is passed instead of null so report
                        // creation always receives a parameter set.
                        if (prms == null)
                            prms = new Dictionary<string, Lexem>();
                        ReportResults rr = (ReportResults)RaldaVia.Processes.CreateGenericReportProcess.Run(GENERIC_REPORT_FOR_USER.Get(rep), templates, prms, false, (Hashtable)null);
                        if (rr != null)
                        {
                            foreach (var report in rr)
                            {
                                // Unlike the BaseReport branch, each generated file is opened
                                // locally and then also stored as a saved file.
                                ClientFile.OpenFile(report.FileName, report.Content, Guid.NewGuid(), false, false);
                                var savedFile = (REPORT_SAVED_FILE)BaseObject.CreateNewObject(REPORT_SAVED_FILE.ClassName, true);
                                savedFile.Content.SetValue(report.Content);
                                savedFile.ReportFileName.SetValue(report.FileName);
                                savedFile.Name.SetValue(report.FileName);
                                savedFile.Worker = LocalConfiguration.CurrentWorker;
                                savedFile.FormContextSaveWithQuestions();
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case OpenSavedReport:
                    process.SendOnServer = false;
                    // Direct cast, so this branch requires the context to be a REPORT_SAVED_FILE.
                    REPORT_SAVED_FILE saved = (REPORT_SAVED_FILE)context;
                    // Resets the load pattern, then requests only the file name and content, so
                    // the load fetches just what opening the file needs.
                    saved.FillLoadPattern(new GEst.Expression.PathLoadPattern());
                    saved.GetFormLoadPattern().Add(REPORT_SAVED_FILE.siaReportFileName);
                    saved.GetFormLoadPattern().Add(RaldaVia.Entities.FILE.siaContent);
                    saved.FormContextLoad();
                    // A file whose content length is null is not opened, and the user gets no
                    // message.
                    if (!saved.Content.Length.Null)
                    {
                        ClientFile.OpenFile(saved.ReportFileName.GetValue(), saved.Content.GetValue(), Guid.NewGuid(), false, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Completion callback for the background unload; it always shows the same success message
        /// and does not inspect p or po.
        /// </summary>
        private void resFunc(RaldaVia.Common.Process p, ProcessOutput po)
        {
            MessageBox.Show("Все отчеты успешно сформированы!", "Выгрузка отчетов", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds the toolbar for the object shown; the checks are independent, so an object
        /// matching more than one type gets each matching change.
        /// </summary>
        public void madeToolBarVariables(RaldaVia.Common.Collections.ActionCommandCollection collection, BaseObject bo, string context, RaldaVia.Client.RequestType requestType)
        {
            if (AddGenerateAndSaveButton)
            {
                // The generate-and-save button appears only when the module was initialised with
                // the feature flag, and only for the two report kinds GenerateAndSaveReport
                // handles.
                if ((bo is RaldaVia.Entities.BaseReport) || (bo is GENERIC_REPORT_FOR_USER))
                    collection.Add(new RaldaVia.Common.Collections.ActionCommand("Сформировать и сохранить", GenerateAndSaveReport));
            }
            if (bo is REPORT_SAVED_FILE)
            {
                // For saved report files, the delete, unlink and reload-all commands are removed,
                // and the open command is added instead.
                collection.RemoveByCommand(BaseObject.COMMAND_DELETE_SELF_OBJECT);
                collection.RemoveByCommand(BaseObject.COMMAND_UNLINK_SELF_OBJECT);
                collection.RemoveByCommand(BaseObject.COMMAND_RELOAD_ALL);
                collection.Add(new RaldaVia.Common.Collections.ActionCommand("Открыть сохранённый отчёт", OpenSavedReport));
            }
            if (bo is REPORT_UNLOAD)
                collection.Add(new RaldaVia.Common.Collections.ActionCommand("Запустить выгрузку", "ReportUnloadClientProcess"));

        }
    }
}
