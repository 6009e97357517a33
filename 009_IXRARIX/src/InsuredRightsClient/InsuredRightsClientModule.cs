/*
 * Builds the client menu, command bindings and handlers for complaints, handlings, propositions
 * and statements, the object types coded IES.COMPLAINT, IES.HANDLING, IES.PROPOSITION and
 * IES.STATEMENT. InitializeModule hangs four list entries under each of three menu nodes: the main
 * node lists non-archived records, "Архив" lists archived ones, and "СМО" lists records matched by
 * a file-access condition. GetCommandDescriptors declares the command names, and ProcessCommand
 * dispatches on those same names, so a new command must be added in both places. BuildContextMenu
 * offers the archive, open and close commands for a selected record, which come back through
 * ProcessCommand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;

namespace InsuredRightsClient
{
    /// <summary>
    /// Модуль клиентского приложения Защита прав застрахованных
    /// </summary>
    internal class InsuredRightsClientModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Доступен ли модуль
        /// </summary>
        public static bool IsModuleAvailable() {
            // Static, so availability can be checked without an instance of the module, against
            // the module identifier built from the "IES" and "InsuredRightsClientModule" pair.
            return ModuleAccess.IsEnabled(new ModuleIdentifier("IES", "InsuredRightsClientModule"));
        }

        /// <summary>
        /// Инициализировать модуль
        /// </summary>
        /// <param name="moduleNode"></param>
        /// <param name="userSettings">Настройки пользователя</param>
        public override void InitializeModule(MenuNode moduleNode, Hashtable userSettings) {
            // The flag becomes true whenever the key exists in the settings, whatever its value,
            // because the Hashtable indexer returns null only for a missing key; a stored boxed
            // false still turns the tab on.
            ShowExpertiseResultsTab = userSettings["ShowExpertiseResultsTab"] != null;

            // The command name "ManualLoadIrp" added below must match the binding in
            // GetCommandDescriptors and the branch in ProcessCommand that runs the file import.
            MenuNode serviceNode = moduleNode.GetNodeByPath("Модуль реэкспертизы/Сервис/Загрузка");

            serviceNode.AddCommand(new MenuCommand("Загрузить файл обращений и жалоб граждан", "ManualLoadIrp"));

            // This node receives the four main entries and also holds the "Архив" and "СМО"
            // subnodes looked up further down.
            MenuNode rightInsured = moduleNode.GetNodeByName("Защита прав застрахованных");

            // Code selects the object type listed, and Role separates the three variants of each
            // list: operator here, operator_archive and operator_smo below. Only the complaints
            // entry also sets a ColorType.
            MenuEntry complaints = new MenuEntry();
            complaints.Text = "Жалобы";
            ((ICodedObject)complaints).Code = "IES.COMPLAINT";
            ((ICodedObject)complaints).Role = "operator";
            complaints.IsColored = true;
            complaints.ColorField = "COLOR_TYPE";
            complaints.ColorType = typeof(ComplaintColorType);
            // Two conditions go into one group: the record is not archived, and the files
            // condition against an IES.INSURED_RIGTH_PROTECT_FILE query with its last argument
            // false. The СМО entries reuse the same files condition with true and without the
            // archived test.
            FilterGroup filter = new FilterGroup();
            filter.Add(new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(false)));
            filter.Add(new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), false));
            complaints.Filter = filter;
            // The entry is built and then adapted into a menu item before it is added, the same
            // pattern used for all twelve entries in this method.
            rightInsured.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(complaints)));

            MenuEntry handlings = new MenuEntry();
            handlings.Text = "Консультации";
            ((ICodedObject)handlings).Code = "IES.HANDLING";
            ((ICodedObject)handlings).Role = "operator";
            handlings.IsColored = true;
            handlings.ColorField = "COLOR_TYPE";
            // A new group is created rather than the old one being cleared, since
            // complaints.Filter still refers to the earlier group object and clearing it would
            // change that entry's filter too.
            filter = new FilterGroup();
            filter.Add(new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(false)));
            filter.Add(new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), false));
            handlings.Filter = filter;
            rightInsured.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(handlings)));

            MenuEntry propositions = new MenuEntry();
            propositions.Text = "Предложения";
            ((ICodedObject)propositions).Code = "IES.PROPOSITION";
            ((ICodedObject)propositions).Role = "operator";
            propositions.IsColored = true;
            propositions.ColorField = "COLOR_TYPE";
            filter = new FilterGroup();
            filter.Add(new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(false)));
            filter.Add(new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), false));
            propositions.Filter = filter;
            rightInsured.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(propositions)));

            MenuEntry statements = new MenuEntry();
            statements.Text = "Заявления";
            ((ICodedObject)statements).Code = "IES.STATEMENT";
            ((ICodedObject)statements).Role = "operator";
            statements.IsColored = true;
            statements.ColorField = "COLOR_TYPE";
            filter = new FilterGroup();
            filter.Add(new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(false)));
            filter.Add(new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), false));
            statements.Filter = filter;
            rightInsured.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(statements)));

            // The archive entries carry a single condition, archived equals true, and no files
            // condition, so they list every archived record of the type.
            MenuNode archive = rightInsured.GetNodeByName("Архив");

            MenuEntry archiveComplaints = new MenuEntry();
            archiveComplaints.Text = "Жалобы";
            ((ICodedObject)archiveComplaints).Code = "IES.COMPLAINT";
            ((ICodedObject)archiveComplaints).Role = "operator_archive";
            archiveComplaints.IsColored = true;
            archiveComplaints.ColorField = "COLOR_TYPE";
            archiveComplaints.Filter = new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(true));
            archive.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(archiveComplaints)));

            MenuEntry archiveHandlings = new MenuEntry();
            archiveHandlings.Text = "Консультации";
            ((ICodedObject)archiveHandlings).Code = "IES.HANDLING";
            ((ICodedObject)archiveHandlings).Role = "operator_archive";
            archiveHandlings.IsColored = true;
            archiveHandlings.ColorField = "COLOR_TYPE";
            archiveHandlings.Filter = new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(true));
            archive.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(archiveHandlings)));

            MenuEntry archivePropositions = new MenuEntry();
            archivePropositions.Text = "Предложения";
            ((ICodedObject)archivePropositions).Code = "IES.PROPOSITION";
            ((ICodedObject)archivePropositions).Role = "operator_archive";
            archivePropositions.IsColored = true;
            archivePropositions.ColorField = "COLOR_TYPE";
            archivePropositions.Filter = new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(true));
            archive.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(archivePropositions)));

            MenuEntry archiveStatements = new MenuEntry();
            archiveStatements.Text = "Заявления";
            ((ICodedObject)archiveStatements).Code = "IES.STATEMENT";
            ((ICodedObject)archiveStatements).Role = "operator_archive";
            archiveStatements.IsColored = true;
            archiveStatements.ColorField = "COLOR_TYPE";
            archiveStatements.Filter = new FilterCondition(InsuredRightProtect.IsArchivedField, new BoolValue(true));
            archive.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(archiveStatements)));

            // The СМО entries have no archived condition, so archived and non-archived records
            // both appear; only the files condition with its flag set to true restricts them.
            MenuNode vrachDeskNode = rightInsured.GetNodeByName("СМО");

            MenuEntry smoComplaints = new MenuEntry();
            smoComplaints.Text = "Жалобы";
            ((ICodedObject)smoComplaints).Code = "IES.COMPLAINT";
            ((ICodedObject)smoComplaints).Role = "operator_smo";
            smoComplaints.IsColored = true;
            smoComplaints.ColorField = "COLOR_TYPE";
            smoComplaints.Filter = new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), true);
            vrachDeskNode.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(smoComplaints)));

            MenuEntry smoHandlings = new MenuEntry();
            smoHandlings.Text = "Консультации";
            ((ICodedObject)smoHandlings).Code = "IES.HANDLING";
            ((ICodedObject)smoHandlings).Role = "operator_smo";
            smoHandlings.IsColored = true;
            smoHandlings.ColorField = "COLOR_TYPE";
            smoHandlings.Filter = new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), true);
            vrachDeskNode.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(smoHandlings)));

            MenuEntry smoPropositions = new MenuEntry();
            smoPropositions.Text = "Предложения";
            ((ICodedObject)smoPropositions).Code = "IES.PROPOSITION";
            ((ICodedObject)smoPropositions).Role = "operator_smo";
            smoPropositions.IsColored = true;
            smoPropositions.ColorField = "COLOR_TYPE";
            smoPropositions.Filter = new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), true);
            vrachDeskNode.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(smoPropositions)));

            MenuEntry smoStatements = new MenuEntry();
            smoStatements.Text = "Заявления";
            ((ICodedObject)smoStatements).Code = "IES.STATEMENT";
            ((ICodedObject)smoStatements).Role = "operator_smo";
            smoStatements.IsColored = true;
            smoStatements.ColorField = "COLOR_TYPE";
            smoStatements.Filter = new FilterCondition(new AccessList((AccessLevel)InsuredRightProtect.FilesField), new ObjectQuery("IES.INSURED_RIGTH_PROTECT_FILE", (object)null, (string)null), true);
            vrachDeskNode.Add(MenuItemAdapter.Adapt(MenuEntryBuilder.Build(smoStatements)));
        }

        /// <summary>
        /// Список команд модуля
        /// </summary>
        /// <returns></returns>
        public override List<CommandBinding> GetCommandDescriptors() {
            // The module's registered commands come first, and the bindings below are appended to
            // that same list, so both sets reach the client.
            List<CommandBinding> result = OperationRegistry.GetCommands(this);

            // All eleven bindings share the command name COMMAND_OPEN_FORM and differ only in
            // object type; ProcessCommand then chooses the form from the object's type name.
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_ITEM"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_ORGANIZATION"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.IRP_WAY"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.STATEMENT_REASON"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.HANDLING_REASON"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_REASON"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_INITIATOR"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.IRP_ORIGIN_ORGANIZATION"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.IRP_ATTACHMENT_DOC"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.TREATMENT_TYPE"));

            // Archiving, unarchiving, opening and closing are all bound to the record type,
            // matching the commands that BuildContextMenu adds.
            result.Add(new CommandBinding("DoArchive", "IES.INSURED_RIGTH_PROTECT"));
            result.Add(new CommandBinding("UndoArchive", "IES.INSURED_RIGTH_PROTECT"));

            result.Add(new CommandBinding("Open", "IES.INSURED_RIGTH_PROTECT"));
            result.Add(new CommandBinding("Close", "IES.INSURED_RIGTH_PROTECT"));

            // A null type leaves this command unattached to any object type, so it can run from
            // the service menu with nothing selected.
            result.Add(new CommandBinding("ManualLoadIrp", (string)null));
            return result;
        }

        /// <summary>
        /// Выполнить обработку процесса
        /// </summary>
        /// <param name="process">Процесс</param>
        /// <param name="output">Параметры исходящие</param>
        public override void ProcessCommand(Process process, ProcessOutput output) {
            // Each branch below calls ReturnProcessResult with false and then returns at once, so
            // only one branch runs per call.
            string commandName = ProcessHelper.GetCommandName(process);
            if (commandName == "COMMAND_OPEN_FORM") {
                // The parameters are checked before being cast to BusinessObject, and that cast
                // throws if they hold some other type.
                ProcessHelper.CheckParameter(process, "Context");
                BusinessObject businessObject = (BusinessObject)ProcessHelper.GetProcessParameters(process);
                IForm form = null;
                // Upper-casing makes the match independent of case; a type name of "ies.complaint"
                // becomes "IES.COMPLAINT" and hits the complaint case.
                string val = businessObject.ObjectTypeSystemName.ToUpper();
                switch (val) {
                    case "IES.COMPLAINT_ITEM":
                        form = new ComplaintItemForm();
                        break;
                    case "IES.COMPLAINT_ORGANIZATION":
                        form = new ComplaintOrganizationForm();
                        break;
                    // IRP_WAY falls through, together with the reasons, initiators, origin
                    // organizations and treatment types, to the generic AutoDataForm.
                    case "IES.IRP_WAY":
                    // Причины
                    case "IES.STATEMENT_REASON":
                    case "IES.HANDLING_REASON":
                    case "IES.COMPLAINT_REASON":
                    // Инициаторы
                    case "IES.COMPLAINT_INITIATOR":
                    // Организации - источники обращения
                    case "IES.IRP_ORIGIN_ORGANIZATION":
                    case "IES.TREATMENT_TYPE":
                        form = new AutoDataForm();
                        break;
                    // No form is opened for an attachment: the file opens in the document editor
                    // instead, and form stays null so the form-opening step below is skipped.
                    case "IES.IRP_ATTACHMENT_DOC": {
                        // Показываем документ, связанный с обращением
                        FormHelper.FillObjectOfFilledObject(businessObject as IDocument, new ActAttributeRule());
                        IDocument document = businessObject as IDocument;
                        DataHelper.LoadProperty(EntityInfoNotifier.Get(document), IDocument.ContentField);
                        DataHelper.LoadProperty(EntityInfoNotifier.Get(document), IDocument.FileNameField);
                        // The modified flag is cleared after the two property loads, so merely
                        // viewing the attachment does not leave the document marked as changed.
                        DocHelper.SetModified(document, false);

                        // The content is read from the document's storage path, while the editor
                        // is given the path built from its file name.
                        byte[] fileData = FileHelper.GetFileData(DocHelper.GetPath(document.StoragePath));
                        DocumentEditor.Open(DocHelper.GetPath(document.FileName), fileData, null, false, null, null);
                        break;
                    }

                    case "IES.COMPLAINT":
                        form = new ComplaintForm();
                        break;

                    case "IES.HANDLING":
                        form = new HandlingForm();
                        break;

                    case "IES.PROPOSITION":
                        form = new PropositionForm();
                        break;

                    case "IES.STATEMENT":
                        form = new StatementForm();
                        break;

                    case "IES.OTHER":
                        form = new OtherForm();
                        break;
                }
                // form is still null for an attachment and for any type name without a case, and
                // then only the result is returned.
                if (form != null) {
                    // Form properties are filled from the object before the form is opened in a
                    // nested COMMAND_OPEN_FORM process.
                    UIHelper.SetFormProperties(form, businessObject);
                    ProcessHelper.OpenForm(process, new Process("COMMAND_OPEN_FORM", form));
                }
                ProcessHelper.ReturnProcessResult(process, false);
                return;

            }

            // The steps run in order: fill the object, load its attachments, enter edit state,
            // then archive the root of the aggregate. The attachments are loaded first so they are
            // in memory when the root is handed to ArchiveAndDelete, and refreshing the bindings
            // afterwards updates any open form.
            if (commandName == "DoArchive") {
                InsuredRightProtect curr = (InsuredRightProtect) ProcessHelper.GetProcessParameters(process);
                FormHelper.FillObjectOfFilledObject(curr, new ActAttributeRule());
                DataValueService.Load(EntityInfoNotifier.Get(curr), new AccessList((AccessLevel)InsuredRightProtect.AttachmentsField));
                FormHelper.SetEditState(curr);
                DataHelper.ArchiveAndDelete(AggregationHelper.GetRootEntity(curr), true);
                FormHelper.RefreshBindingSources(curr);
                ProcessHelper.ReturnProcessResult(process, false);
                return;
            }

            // Same sequence as DoArchive; the only difference is the false flag passed to
            // ArchiveAndDelete.
            if (commandName == "UndoArchive") {
                InsuredRightProtect curr = (InsuredRightProtect) ProcessHelper.GetProcessParameters(process);
                FormHelper.FillObjectOfFilledObject(curr, new ActAttributeRule());
                DataValueService.Load(EntityInfoNotifier.Get(curr), new AccessList((AccessLevel)InsuredRightProtect.AttachmentsField));
                FormHelper.SetEditState(curr);
                DataHelper.ArchiveAndDelete(AggregationHelper.GetRootEntity(curr), false);
                FormHelper.RefreshBindingSources(curr);
                ProcessHelper.ReturnProcessResult(process, false);
                return;
            }

            // Reopening clears the close date, sets IsClosed to 0 and records who changed the
            // status, or null when no user is set, and then runs DoRules. A parameter that is not
            // an InsuredRightProtect just returns the result.
            if (commandName == "Open") {
                InsuredRightProtect doc = ProcessHelper.GetProcessParameters(process) as InsuredRightProtect;

                if (doc != null) {
                    DataHelper.SetNull(doc.CloseDate, true);

                    DataHelper.SetValue(doc.IsClosed, 0);

                    if (ContextStore.CurrentUser != null)
                        doc.StatusChangedBy = (PeriodSettings)UserHelper.GetUserObject(ContextStore.CurrentUser);
                    else
                        doc.StatusChangedBy = null;

                    // DoRules runs after every field change, so rules see the reopened state.
                    DataProcessing.DoRules(doc);
                }
                ProcessHelper.ReturnProcessResult(process, false);
                return;
            }

            // Closing needs a current user; without one, only an error box appears and the
            // document is not changed.
            if (commandName == "Close") {
                InsuredRightProtect doc = ProcessHelper.GetProcessParameters(process) as InsuredRightProtect;

                if (doc != null) {
                    if (ContextStore.CurrentUser != null) {
                        // A date already passed in the "CloseDate" parameter is used as is, and
                        // the dialog appears only when that parameter holds no date.
                        DateTime? curTime = ProcessHelper.GetParameterValue(ProcessHelper.GetParameters(process), "CloseDate") as DateTime?;
                        if (!curTime.HasValue) {
                            CloseDateDialog closeDateDialog = new CloseDateDialog();
                            if (closeDateDialog.ShowDialog() == DialogResult.OK)
                                curTime = closeDateDialog.CloseDate;
                            else
                                curTime = null;
                            // The chosen date, or null after Cancel, is written back into the
                            // process parameters, so the same process carries the answer.
                            ProcessHelper.SetParameterValue(ProcessHelper.GetParameters(process), "CloseDate", curTime);
                        }
                        // After OK in the dialog, curTime holds the chosen date, and the document
                        // gets that close date, the current user as the status changer and
                        // IsClosed 1, followed by DoRules; after Cancel, curTime is null and
                        // nothing changes.
                        if (curTime.HasValue) {
                            DataHelper.SetValue(doc.CloseDate, curTime.Value);
                            doc.StatusChangedBy = (PeriodSettings)UserHelper.GetUserObject(ContextStore.CurrentUser);
                            DataHelper.SetValue(doc.IsClosed, 1);
                            DataProcessing.DoRules(doc);
                        }
                    }
                    else {
                        MessageBox.Show("Сбой в настройках системы, не установлен пользователь", "Ошибка");
                    }
                }
                ProcessHelper.ReturnProcessResult(process, false);
                return;
            }

            // Imports one user-chosen file. An empty file, or a cancelled file dialog, ends the
            // command without any message.
            if (commandName == "ManualLoadIrp") {
                OpenFileDialog manualLoadIrpOpenFileDialog = new OpenFileDialog();
                manualLoadIrpOpenFileDialog.Multiselect = false;
                manualLoadIrpOpenFileDialog.Title = "";

                if (manualLoadIrpOpenFileDialog.ShowDialog() == DialogResult.OK) {
                    byte[] fileBytes = FileHelper.GetData(manualLoadIrpOpenFileDialog.FileName);
                    if (fileBytes.Length != 0) {
                        // A new import object is created through the context, and its status
                        // fields are set before the file content is attached.
                        ImportProcess processImportObject =
                            (ImportProcess) ContextStore.Context.Create("IES.PROCESS_IMPORT_OBJECT", true);
                        DataHelper.SetValue(processImportObject.TableStatus, 0);
                        DataHelper.SetValue(processImportObject.TableResult, 0);
                        DataHelper.SetValue(processImportObject.IsSelfProcess, 7);

                        // Only the bare file name, without its folder, is stored on the import
                        // object.
                        FileHelper.FillContentFromByteMemory(processImportObject, fileBytes, false);
                        DataHelper.SetValue(processImportObject.FileName,
                            Path.GetFileName(manualLoadIrpOpenFileDialog.FileName));

                        // The import has three outcomes: an imported object means success, no
                        // object with processing reports means the reports are saved, and neither
                        // means an error message.
                        ImportResult importReport = ImportExportCommunicator.Import(processImportObject, null);
                        if (importReport.ImportedObject != null) {
                            MessageBox.Show("Успешно загружен", "Загрузка обращений и жалоб граждан");
                        }
                        else if (importReport.ProcessingProcessReports.Count > 0) {
                            // The folder dialog starts in the source file's directory; cancelling
                            // it discards the reports without a message.
                            System.Windows.Forms.FolderBrowserDialog outFileFolderBrowserDialog = new FolderBrowserDialog();
                            outFileFolderBrowserDialog.ShowNewFolderButton = true;
                            outFileFolderBrowserDialog.SelectedPath =
                                Path.GetDirectoryName(manualLoadIrpOpenFileDialog.FileName);
                            if (outFileFolderBrowserDialog.ShowDialog() == DialogResult.OK) {
                                string outFileFolder = outFileFolderBrowserDialog.SelectedPath;

                                // Each report key becomes the output file name. File.WriteAllText
                                // overwrites a file of the same name, and the text is written in
                                // the Windows-1251 code page.
                                foreach (string fileName in importReport.ProcessingProcessReports.Keys) {
                                    File.WriteAllText(Path.Combine(outFileFolder, fileName),
                                        (string)importReport.ProcessingProcessReports[fileName].Text,
                                        Encoding.GetEncoding(1251));
                                }
                            }
                            
                        }
                        else {
                            MessageBox.Show("Не загружен, обратитесь к разработчикам",
                                "Ошибка загрузки обращений и жалоб граждан");
                        }
                    }
                }

                ProcessHelper.ReturnProcessResult(process, false);
                return;
            }
        }

        /// <summary>
        /// Метод, вызываемый перед открытием контекстного списка команд
        /// для элементов списка
        /// </summary>
        /// <param name="commandList"></param>
        /// <param name="selectedFormObject"></param>
        /// <param name="tag"></param>
        /// <param name="mode"></param>
        public void BuildContextMenu(MenuNode commandList, BusinessObject selectedFormObject, string tag, ActionContext mode) {

            // Only InsuredRightProtect selections are changed; for those, the Monitor and
            // Expertise2 commands are removed before the module's own commands are added.
            if (selectedFormObject is InsuredRightProtect) {
                commandList.RemoveCommand(BusinessObject.Monitor);
                commandList.RemoveCommand(BusinessObject.Expertise2);

                // In list mode the record is not inspected: the archive toggle follows only the
                // tag, with a case-sensitive search for "archive", and both Open and Close are
                // always offered.
                if (mode == ActionContext.List) {
                    if (tag != null && tag.Contains("archive"))
                        commandList.AddItem(MenuCommandFactory.Create("Вернуть из архива", "UndoArchive"), null, null);
                    else
                        commandList.AddItem(MenuCommandFactory.Create("В архив", "DoArchive"), null, null);

                    commandList.AddItem(MenuCommandFactory.Create("Открыть", "Open"), null, null);
                    commandList.AddItem(MenuCommandFactory.Create("Закрыть\u00A0", "Close"), null, null);
                    return;
                }

                // Outside list mode the archive toggle follows the archived value of the record's
                // root entity rather than the tag.
                InsuredRightProtect irp = (InsuredRightProtect)selectedFormObject;
                bool isArchived = DataHelper.GetArchivedValue(AggregationHelper.GetRootEntity(irp));

                if (isArchived)
                    commandList.AddItem(MenuCommandFactory.Create("Вернуть из архива", "UndoArchive"), null, null);
                else
                    commandList.AddItem(MenuCommandFactory.Create("В архив", "DoArchive"), null, null);

                // Open and Close are offered here based on the close date and administrator
                // rights: a closed record shows only Open, and only to an administrator, while an
                // open record shows only Close. A non-administrator therefore sees neither command
                // for a closed record.
                if (!DataHelper.IsNull(irp.CloseDate) && SecurityHelper.IsAdministrator()) {
                    commandList.AddItem(MenuCommandFactory.Create("Открыть", "Open"), null, null);
                    return;
                }

                if (DataHelper.IsNull(irp.CloseDate))
                    commandList.AddItem(MenuCommandFactory.Create("Закрыть\u00A0", "Close"), null, null);
            }
        }

    }
}
