/*
 * Adds report-unload commands to the client UI and handles the matching server-driven processes on
 * the client. InitializeModule puts two buttons into the reports command collection and reads a
 * feature flag. DefineCommands later uses that flag to offer a generate-and-save item in context
 * menus. GetProcessKeys registers the pairs of process name and object kind that this module
 * answers. Prepare then dispatches on the process name: it runs an unload after collecting
 * work-project answers and a target folder, opens the simple or generic unload form, generates
 * reports and stores them as saved files, or opens a stored file, clearing SendOnServer so the
 * work stays on the client.
 */
namespace IXRARIX.Client {
    
    
    /// <summary>
    /// Модуль клиентской стороны для выгрузки отчетов
    /// </summary>
    public partial class ReportUnloadClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider {
        
        /// <summary>
        /// Инициализация модуля
        /// </summary>
        /// <param name="features">Аттрибуты типа "название аттрибута"="значение аттрибута"</param>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features) {
            // Only the presence of the key matters: any non-null value, even a text such as
            // "false", turns the flag on, and a missing key gives null from the Hashtable and
            // leaves it off.
            this.AddGenerateAndSaveButton = (features["addGenerateAndSaveButton"] != null);
            // Both buttons go into the same "Отчеты" collection, which is reused if it already
            // exists and created otherwise.
            RaldaVia.Commands.Commands collPack = commands.FindOrCreateCollection("Отчеты");
            // The first button launches the IES.REPORT_UNLOAD action and, unlike the second, also
            // reacts to a double click.
            GEst.UI.Classes.ClientToolStripButton csb = new GEst.UI.Classes.ClientToolStripButton {
                Text = "Выгрузка отчетов",
                Action = "IES.REPORT_UNLOAD",
                DoubleClickEnable = true,
            };
            collPack.Add(GEst.UI.Common.ManagerProvider.CreateItemCollection(GEst.UI.Classes.ToolStripItemFactory.FromButton(csb)));
            // Reusing the variable does not affect the first button, because that button was
            // already wrapped and added to the collection above.
            csb = new GEst.UI.Classes.ClientToolStripButton {
                Text = "Сформированные отчёты",
                Action = "IES.REPORT_SAVED_FILE",
            };
            collPack.Add(GEst.UI.Common.ManagerProvider.CreateItemCollection(GEst.UI.Classes.ToolStripItemFactory.FromButton(csb)));
        }

        /// <summary>
        /// Список команд, поступающих с сервера.
        /// </summary>
        public override System.Collections.Generic.List<ProcessKey> GetProcessKeys() {
            // The base list is kept, and this module's pairs are appended after it.
            System.Collections.Generic.List<ProcessKey> lstFileHandler = base.GetProcessKeys();
            lstFileHandler.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REPORT_UNLOAD_SIMPLE"));
            lstFileHandler.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REPORT_UNLOAD_GENERIC"));
            // The unload command is registered with a null kind rather than one specific kind,
            // unlike the other entries.
            lstFileHandler.Add(new ProcessKey(COMMAND_NAME_Handle, (string)null));
            lstFileHandler.Add(new ProcessKey(OpenSavedReport, "IES.REPORT_SAVED_FILE"));
            // Both plain reports and generic per-user reports route the same generate-and-save
            // process name here; Prepare tells them apart by their runtime type.
            lstFileHandler.Add(new ProcessKey(GenerateAndSaveReport, "RaldaVia.BaseReport"));
            lstFileHandler.Add(new ProcessKey(GenerateAndSaveReport, "RaldaVia.GENERIC_REPORT_FOR_USER"));
            return lstFileHandler;
        }

        /// <summary>
        /// Обработка команд с сервера.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput) {
            process.GetParameter("Context");
            // report stays null when the process object is not server logic, so later branches
            // must cope with a null object.
            RaldaVia.Entities.BaseServerLogic report = null;
            if (process.Object is RaldaVia.Entities.BaseServerLogic) {
                report = ((RaldaVia.Entities.BaseServerLogic)(process.Object));
            }
            string procName = process.Name;
            if ((procName == COMMAND_NAME_Handle)) {
                // The client runs the unload itself through a new root process that carries the
                // same object, so the incoming process is not forwarded to the server.
                process.SendOnServer = false;
                RaldaVia.Common.Process root = new RaldaVia.Common.Process("ReportUnloadProcess", process.Object);
                // The cast requires the object to be an unload runner, because its SaveOnServer
                // and ExportFolder settings decide below whether a folder must be asked for.
                RaldaVia.Entities.BaseProcessRunner_ReportUnload brs = ((RaldaVia.Entities.BaseProcessRunner_ReportUnload)(report));
                // The title is always requested; each branch below adds the fields its own object
                // needs before loading.
                RaldaVia.Entities.LoadParameters fc = new RaldaVia.Entities.LoadParameters();
                fc.AddField(RaldaVia.Entities.FieldDescriptor.Title);
                RaldaVia.Assembling.PerformCustomerScheme scheme = (report as RaldaVia.Assembling.PerformCustomerScheme);
                if ((scheme != null)) {
                    fc.AddField(RaldaVia.Assembling.PerformCustomerScheme.NormativeClassifierField);
                    fc.AddField(RaldaVia.Assembling.PerformCustomerScheme.DesignWorkPlanningField);
                    // The load parameters must be set before FillRequiredObjects, so that the
                    // classifier and planning fields are actually loaded.
                    scheme.SetLoadParameters(fc);
                    scheme.FillRequiredObjects();
                    System.Collections.Generic.List<RaldaVia.Assembling.WRK_PROJ> workProjWithoutNP = new System.Collections.Generic.List<RaldaVia.Assembling.WRK_PROJ>();
                    // The starting point is the Performer looked up by id in ObjectCache, or the
                    // converted ScheduleSD when no Performer is set.
                    RaldaVia.Entities.ISerializableLogic crParametert = (scheme.Performer().IsNullOrDummy() ? RaldaVia.Entities.LogicConverter.ToSerializable(scheme.ScheduleSD()) : ((RaldaVia.Entities.ISerializableLogic)(RaldaVia.Entities.ObjectCache.GetById(scheme.Performer().GetValue()))));
                    if ((crParametert != null)) {
                        // The list is filled with the work projects found under that starting
                        // point; with a null starting point it stays empty.
                        RaldaVia.Assembling.WRK_PROJ.GetNotPlanningOnChildWrkProj(crParametert, workProjWithoutNP);
                    }
                    // The user-query process runs synchronously and only when such projects exist;
                    // with none, ClientParameters is not set in this branch.
                    if ((workProjWithoutNP.Count > 0)) {
                        RaldaVia.Common.Process sp = new RaldaVia.Common.Process(PROC_RESOLVE_USER_QUERIES, workProjWithoutNP);
                        System.Collections.Generic.Dictionary<string, RaldaVia.Entities.ISerializableLogic> res = (sp.Run()[sp] as System.Collections.Generic.Dictionary<string, RaldaVia.Entities.ISerializableLogic>);
                        // A missing result, or one that is not a dictionary, ends the unload
                        // before the folder dialog and before the root process starts.
                        if ((res == null)) {
                            return;
                        }
                        root.SetParameterValue("ClientParameters", res);
                    }
                }
                else {
                    // Objects that are neither schemes nor list runners get only the title loaded
                    // and no ClientParameters.
                    RaldaVia.Assembling.BaseProcessRunner_List rl = (report as RaldaVia.Assembling.BaseProcessRunner_List);
                    if ((rl != null)) {
                        // These paths preload the nested data the unload reads: each selected
                        // item's normativ, the report's template titles and document content, the
                        // settings name, and each column's source and grouping targets.
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.SelectedWorkProjsField,
                                    RaldaVia.Assembling.WRK_PROJ_ITEM.NormativField}));
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.ReportField,
                                    RaldaVia.Entities.GenericReport.TemplatesField,
                                    RaldaVia.Entities.FieldDescriptor.Title}));
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.ReportField,
                                    RaldaVia.Entities.GenericReport.SettingsField,
                                    RaldaVia.Entities.ReportSettings.NameField}));
                        // The KindFilter makes this path continue only through grouping targets of
                        // kind RaldaVia.GENERIC_REPORT_GROUPBY, and the next path only through
                        // targets of kind RaldaVia.STATIC_GROUPS.
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.ReportField,
                                    RaldaVia.Entities.GenericReport.SettingsField,
                                    RaldaVia.Entities.ReportSettings.ColumnsField,
                                    RaldaVia.Entities.ReportColumn.GroupingField,
                                    RaldaVia.Entities.ReportGrouping.ItemsField,
                                    RaldaVia.Entities.ReportGroupingItem.TargetField,
                                    new RaldaVia.Entities.KindFilter("RaldaVia.GENERIC_REPORT_GROUPBY"),
                                    RaldaVia.Entities.GENERIC_REPORT_GROUPBY.FieldsField}));
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.ReportField,
                                    RaldaVia.Entities.GenericReport.SettingsField,
                                    RaldaVia.Entities.ReportSettings.ColumnsField,
                                    RaldaVia.Entities.ReportColumn.GroupingField,
                                    RaldaVia.Entities.ReportGrouping.ItemsField,
                                    RaldaVia.Entities.ReportGroupingItem.TargetField,
                                    new RaldaVia.Entities.KindFilter("RaldaVia.STATIC_GROUPS"),
                                    RaldaVia.Entities.STATIC_GROUPS.GroupsField}));
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.ReportField,
                                    RaldaVia.Entities.GenericReport.SettingsField,
                                    RaldaVia.Entities.ReportSettings.ColumnsField,
                                    RaldaVia.Entities.ReportColumn.SourceField,
                                    RaldaVia.Entities.ReportSource.ObjectTypeField}));
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.ReportField,
                                    RaldaVia.Entities.GenericReport.SettingsField,
                                    RaldaVia.Entities.ReportSettings.ColumnsField,
                                    RaldaVia.Entities.ReportColumn.SourceField,
                                    RaldaVia.Entities.ReportSource.ObjectField}));
                        fc.AddPath(new RaldaVia.Entities.FieldPath(new RaldaVia.Entities.ISerializableLogic[] {
                                    RaldaVia.Assembling.BaseProcessRunner_List.ReportField,
                                    RaldaVia.Entities.GenericReport.TemplatesField,
                                    RaldaVia.Entities.REPORT_TEMPLATE.DocumentField,
                                    RaldaVia.Entities.DOCUMENT_TEMPLATE.ContentField}));
                        rl.SetLoadParameters(fc);
                        rl.LoadRequiredObjects(false);
                        // The current user's work projects for the report form the base list,
                        // which the loop below extends in place.
                        System.Collections.Generic.List<RaldaVia.Assembling.WRK_PROJ> workProj = RaldaVia.Entities.GenericReport.GetWRKPROJForCurrentUser(rl.Report(), false);
                        foreach (RaldaVia.Assembling.WRK_PROJ_ITEM selected in rl.SelectedWorkProjs()) {
                            if (!selected.Normativ().IsNullOrDummy()) {
                                // Selected items with no normativ are skipped; for the others, the
                                // normativ is fetched from ObjectCache and its non-planning child
                                // projects are appended to the same list.
                                RaldaVia.Assembling.WRK_PROJ.GetNotPlanningOnChildWrkProj(((RaldaVia.Entities.ISerializableLogic)(RaldaVia.Entities.ObjectCache.GetById(selected.Normativ().GetValue()))), workProj);
                            }
                        }
                        // A null approval stops the unload only when there are projects to
                        // approve; with an empty list, the null result is passed on as
                        // ClientParameters.
                        System.Collections.Generic.Dictionary<string, RaldaVia.Entities.ISerializableLogic> res = RaldaVia.Assembling.WRK_PROJ.ApproveNPForExportProcess(workProj);
                        if ((res == null) 
                                    && (workProj.Count > 0)) {
                            return;
                        }
                        root.SetParameterValue("ClientParameters", res);
                    }
                }
                // A folder is asked for only when results are not saved on the server and the
                // runner has no export folder of its own.
                if ((!brs.SaveOnServer().AsBoolean() && brs.ExportFolder().IsNullOrDummy())) {
                    System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
                    // The last folder the user picked, kept in appSettings, preselects the dialog;
                    // the null-conditional read keeps a missing section from throwing.
                    string path = System.Configuration.ConfigurationManager.AppSettings?["ReportUnloadClientProcessPath"];
                    if (((path != null) 
                                && !string.IsNullOrEmpty(path))) {
                        fbd.SelectedPath = path;
                    }
                    fbd.Description = "Укажите путь для выгрузки результата...";
                    // Cancelling the dialog ends the unload without starting the root process.
                    if ((fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                        try {
                            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                            // Removing the key before adding it leaves a single entry that holds
                            // only the new folder.
                            config.AppSettings.Settings.Remove("ReportUnloadClientProcessPath");
                            config.AppSettings.Settings.Add("ReportUnloadClientProcessPath", fbd.SelectedPath);
                            config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                            // Refreshing the section makes the next AppSettings read see the
                            // folder that was just saved instead of the cached value.
                            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
                        }
                        catch (System.Configuration.ConfigurationErrorsException) {
                        }
                        // A failed write of the configuration is ignored, so the chosen folder
                        // still reaches the process as SAVE_PATH.
                        root.SetParameterValue("SAVE_PATH", fbd.SelectedPath);
                    }
                    else {
                        return;
                    }
                }
                // While the root process runs, the user sees a progress indication with the text
                // "Формирование выгрузки...".
                root.SetIndicationMode(true, true, false, 1500, "Формирование выгрузки...");
                // The process runs asynchronously with the main form as owner; resFunc receives
                // the result, and Utils.excFunc receives any exception.
                root.RunAsync(RaldaVia.Client.UserInterface.MainForm.Form, new RaldaVia.Client.Const.ProcessResultDelegate(resFunc), new RaldaVia.Client.Const.ProcessExceptionDelegate(Utils.excFunc), null);
                return;
            }
            else if ((procName == "COMMAND_OPEN_FORM")) {
                GEst.UI.Common.IForm form = null;
                if ((report != null)) {
                    // Only the two unload kinds have a form; for any other kind, or for a null
                    // object, no form result is added.
                    switch (report.Kind().GetName()) {
                        case "IES.REPORT_UNLOAD_SIMPLE":
                            form = new ReportUnloadSimpleForm();
                            break;
                        case "IES.REPORT_UNLOAD_GENERIC":
                            form = new ReportUnloadGenericForm();
                            break;
                    }
                }
                if ((form != null)) {
                    form.Data = report;
                    // The form is bound to the report object before it is wrapped and added to the
                    // process as its result.
                    process.Add(RaldaVia.Client.FormResult.Create(form, true));
                }
                process.SendOnServer = false;
                return;
            }
            else {
                if ((procName == GenerateAndSaveReport)) {
                    RaldaVia.Entities.BaseReport file = (report as RaldaVia.Entities.BaseReport);
                    if ((file != null)) {
                        RaldaVia.Common.Process pr = new RaldaVia.Common.Process("REPORT_CREATE", file);
                        // Report creation runs synchronously; its output is a process whose Object
                        // holds the generated files, and any other shape saves nothing.
                        RaldaVia.Common.Process pror = (pr.Run()[pr] as RaldaVia.Common.Process);
                        if ((pror != null)) {
                            RaldaVia.Common.Collections.ReportResults res = (pror.Object as RaldaVia.Common.Collections.ReportResults);
                            if ((res != null)) {
                                foreach (RaldaVia.Common.Collections.ReportResult oRuItem in res) {
                                    // Each generated file becomes a new saved-file object; the
                                    // file name fills both FileName and Name, and the current user
                                    // is recorded as author.
                                    IXRARIX.Entities.REPORT_SAVED_FILE polyfil = ((IXRARIX.Entities.REPORT_SAVED_FILE)(RaldaVia.Entities.BaseServerLogic.Create("IES.REPORT_SAVED_FILE", true)));
                                    polyfil.Content().SetContent(oRuItem.Content);
                                    polyfil.FileName().SetValue(oRuItem.FileName);
                                    polyfil.Name().SetValue(oRuItem.FileName);
                                    polyfil.SetAuthor(RaldaVia.Client.UserSession.GetCurrentUser());
                                    polyfil.Save();
                                }
                            }
                        }
                    }
                    else {
                        RaldaVia.Entities.GENERIC_REPORT_FOR_USER rl = (report as RaldaVia.Entities.GENERIC_REPORT_FOR_USER);
                        if ((rl != null)) {
                            // Fresh load parameters with only the templates path keep
                            // FillRequiredObjects from loading anything else.
                            rl.SetLoadParameters(new RaldaVia.Entities.LoadParameters());
                            rl.GetLoadParameters().AddPath(new RaldaVia.Entities.FieldPath(RaldaVia.Entities.GenericReport.TemplatesField));
                            rl.FillRequiredObjects();
                            System.Collections.Generic.List<RaldaVia.Entities.REPORT_TEMPLATE> templates = rl.GetTemplates();
                            // The array is sized to the template count, so with exactly one
                            // template it holds that template at index 0.
                            RaldaVia.Entities.REPORT_TEMPLATE[] chosenTemplate = new RaldaVia.Entities.REPORT_TEMPLATE[templates.Count];
                            // With several templates the user picks from a dialog, and the
                            // selection replaces the array; for example, choosing 2 of 3 leaves an
                            // array of length 2.
                            if ((templates.Count > 1)) {
                                RaldaVia.Client.GenericReportTemplateChooseForm choiceTemplateForm = new RaldaVia.Client.GenericReportTemplateChooseForm(templates);
                                if ((choiceTemplateForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                                    chosenTemplate = ((RaldaVia.Entities.REPORT_TEMPLATE[])(choiceTemplateForm.GetSelectedObjects));
                                    // Confirming the dialog with nothing selected shows a warning
                                    // and stops, as does cancelling it.
                                    if ((chosenTemplate.Length == 0)) {
                                        System.Windows.Forms.MessageBox.Show("Не выбран не один из предложенных шаблонов", "Формирование шаблона", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                }
                                else {
                                    return;
                                }
                            }
                            else {
                                if ((templates.Count == 1)) {
                                    chosenTemplate.SetValue(templates[System.Convert.ToInt32(0)], System.Convert.ToInt32(0));
                                }
                                else {
                                    // A report with no templates cannot be generated, so the user
                                    // is warned and nothing runs.
                                    System.Windows.Forms.MessageBox.Show("Отчет не имеет шаблона!", "Формирование шаблона", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                            System.Collections.Generic.List<RaldaVia.Assembling.WRK_PROJ> workProj = RaldaVia.Entities.GenericReport.GetWRKPROJForCurrentUser(rl, true);
                            System.Collections.Generic.Dictionary<string, RaldaVia.Entities.ISerializableLogic> res = RaldaVia.Assembling.WRK_PROJ.ApproveNPForExportProcess(workProj);
                            // As in the unload branch, a null approval stops generation only when
                            // there are work projects to approve.
                            if ((res == null) 
                                        && (workProj.Count > 0)) {
                                return;
                            }
                            if ((res == null)) {
                                // With no projects to approve, an empty dictionary stands in for
                                // the null result, so the report runner always receives a
                                // dictionary.
                                res = new System.Collections.Generic.Dictionary<string, RaldaVia.Entities.ISerializableLogic>();
                            }
                            RaldaVia.Common.Collections.ReportResults resultFiles = (RaldaVia.Common.Collections.ReportResults)(RaldaVia.Client.ReportRunner.RunProcessRunner(rl.GetReference(), chosenTemplate, res, false, null));
                            if ((resultFiles != null)) {
                                IXRARIX.Entities.REPORT_SAVED_FILE polyfil;
                                foreach (RaldaVia.Common.Collections.ReportResult oRuItem in resultFiles) {
                                    // In this branch each result is opened on the client under a
                                    // new Guid and also stored as a saved file; the plain-report
                                    // branch above only stores it.
                                    GEst.Client.ClientFile.OpenFile(oRuItem.FileName, oRuItem.Content, System.Guid.NewGuid(), false, false);
                                    polyfil = ((IXRARIX.Entities.REPORT_SAVED_FILE)(RaldaVia.Entities.BaseServerLogic.Create("IES.REPORT_SAVED_FILE", true)));
                                    polyfil.Content().SetContent(oRuItem.Content);
                                    polyfil.FileName().SetValue(oRuItem.FileName);
                                    polyfil.Name().SetValue(oRuItem.FileName);
                                    polyfil.SetAuthor(RaldaVia.Client.UserSession.GetCurrentUser());
                                    polyfil.Save();
                                }
                            }
                        }
                    }
                    // Reached after either report branch finishes, and also when the object is
                    // neither report type, in which case nothing is generated.
                    process.SendOnServer = false;
                    return;
                }
                else {
                    if ((procName == OpenSavedReport)) {
                        process.SendOnServer = false;
                        // The object is cast directly to a saved file, since this process name is
                        // registered only for the saved-file kind.
                        IXRARIX.Entities.REPORT_SAVED_FILE storedReport = ((IXRARIX.Entities.REPORT_SAVED_FILE)(report));
                        // Only the file name and the content are loaded, which is all that opening
                        // the file needs.
                        storedReport.SetLoadParameters(new RaldaVia.Entities.LoadParameters());
                        storedReport.GetLoadParameters().AddField(IXRARIX.Entities.REPORT_SAVED_FILE.FileNameField);
                        storedReport.GetLoadParameters().AddField(RaldaVia.Entities.BaseFile.ContentField);
                        storedReport.FillRequiredObjects();
                        // A saved file with empty content is silently not opened.
                        if ((!storedReport.Content().IsEmpty())) {
                            GEst.Client.ClientFile.OpenFile(storedReport.FileName().GetValue(), ((byte[])(storedReport.Content().GetContent())), System.Guid.NewGuid(), false, false);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Result handler for the asynchronous unload: it ignores the process and its output and
        /// always shows the same completion message.
        /// </summary>
        private void resFunc(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput po) {
            System.Windows.Forms.MessageBox.Show("Все отчеты успешно сформированы!", "Выгрузка отчетов", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
        
        /// <summary>
        /// Метод добавления контекстного меню для того или иного типа объекта.
        /// </summary>
        /// <param name="collection">Ссылка на коллекцию контекстного меню.</param>
        /// <param name="bo">Ссылка на объект бизнес-логики.</param>
        /// <param name="context">Ссылка на запись, по которой кликнули ПКМ.</param>
        /// <param name="requestType">Тип запроса к форме.</param>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType) {
            // The generate-and-save item depends on the flag read in InitializeModule and appears
            // only for the two report types that Prepare can generate.
            if (AddGenerateAndSaveButton) {
                if ((bo is RaldaVia.Entities.BaseReport) 
                            || (bo is RaldaVia.Entities.GENERIC_REPORT_FOR_USER)) {
                    collection.AddItem(GEst.UI.Classes.ToolStripItemFactory.CreateButton("Сформировать и сохранить", GenerateAndSaveReport), null, null);
                }
            }
            // The checks are independent, so an object that matches several types receives several
            // items.
            if ((bo is IXRARIX.Entities.REPORT_SAVED_FILE)) {
                // The standard open, help and copy items are taken away from saved files, and
                // opening the stored content replaces them.
                collection.Remove(RaldaVia.Entities.BaseServerLogic.ACT_OPEN_FORM_NAME);
                collection.Remove(RaldaVia.Entities.BaseServerLogic.ACT_HELP_FORM_NAME);
                collection.Remove(RaldaVia.Entities.BaseServerLogic.ACT_COPY_FORM_NAME);
                collection.AddItem(GEst.UI.Classes.ToolStripItemFactory.CreateButton("Открыть сохранённый отчёт", OpenSavedReport), null, null);
            }
            if ((bo is RaldaVia.Entities.BaseProcessRunner_ReportUnload)) {
                // The launch item sends COMMAND_NAME_Handle, which Prepare turns into the
                // client-side unload.
                collection.AddItem(GEst.UI.Classes.ToolStripItemFactory.CreateButton("Запустить выгрузку", COMMAND_NAME_Handle), null, null);
            }
        }
        
        /// <summary>
        /// Process name of the client-side unload; it is registered in GetProcessKeys with a null
        /// kind and used for the launch menu item.
        /// </summary>
        internal const string COMMAND_NAME_Handle = "ReportUnloadClientProcess";
        
        /// <summary>
        /// Name of the synchronous process that Prepare runs over the work projects found in a
        /// scheme, expecting a dictionary back.
        /// </summary>
        internal const string PROC_RESOLVE_USER_QUERIES = "RESOLVE_USER_QUERIES";
    }
}
