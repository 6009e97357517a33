/*
 * Registers the insured-rights menus and handles, on the client, the events the module subscribes
 * to. InitializeModule builds a root menu with four document lists: complaints, consultations,
 * proposals and statements. Each list comes in three filtered variants (active, archive and SMO),
 * and a manual load item is added under an existing service menu. GetEvents subscribes to form
 * opening, archive, open/close and load events, and ProcessCommand handles them, clearing
 * SendOnServer for each name it matches. FillCommands adds per-entity buttons whose command names
 * are exactly the archive and open/close names that ProcessCommand switches on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using GEst.BindingList;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.UI.Common;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Entities.Operations;
using RaldaVia.Expressions;
using ConditionalExpression = RaldaVia.Expressions.ConditionalExpression;
using IXRARIX.Entities;
using GEst.Client;
using RaldaVia.Client;
using RaldaVia.Client.DataEditors;
using RaldaVia.WinForms.Controls;

namespace IXRARIX.Client
{
    /// <summary>
    /// Модуль защиты прав застрахованных
    /// </summary>
    class InsuredRightsClientModule : ClientModuleBase, IEntityCommandsProvider
    {
        /// <summary>
        /// Computed on every access by asking the module processor about this exact module/class
        /// name pair. The strings must match how the module is registered, or this always reports
        /// false.
        /// </summary>
        public static bool IsLoaded =>
            ClientModulesProcessor.IsModuleLoaded(new ClientModuleIdentity("IXRARIX", "InsuredRightsClientModule"));

        /// <summary>
        /// ShowExpertiseResultsTab depends only on whether the key is present with a non-null
        /// value. A Hashtable returns null for a missing key, so any stored value turns the flag
        /// on, even the string "false".
        /// </summary>
        public override void InitializeModule(ClientCommandCollection commands, Hashtable features)
        {
            ShowExpertiseResultsTab = features["ShowExpertiseResultsTab"] != null;
            // The load item is hung under an existing command found by this path. Its action name
            // "ManualLoadIrp" must match the registration in GetEvents and the case in
            // ProcessCommand.
            var toolButton = commands.GetCommand("Модуль реэкспертизы/Сервис/Загрузка");
            toolButton.AddSubCommand(new ClientCommandAction("Загрузить файл обращений и жалоб граждан",
                "ManualLoadIrp"));

            var collection = commands.CreateCommand("Защита прав застрахованных");

            {
                // Active complaints are the only list given an ExtraTask form type. The
                // consultation, proposal and statement buttons, and the archive and SMO complaint
                // buttons, set none.
                var buttonRecord = new ButtonRecord {Name = "Жалобы", EntityCode = "IXRARIX.COMPLAINT", Context = Context, IsSimpleCreating = true};
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.ExtraTask = typeof(ComplaintIPreviewForm);
                // The active-list filter holds two conditions. The first is the expertise-result
                // flag compared with false. The second is the source link compared with the
                // file-source entity, with a trailing false argument. The SMO lists pass true with
                // the same path and value, and that argument is what separates the two groups.
                var expressions = new ExpressionGroup();
                // Не установлен признак "Результаты экспертизы"
                expressions.Add(new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(false)));
                // Документ не связан с нужным источником
                expressions.Add(new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false));
                buttonRecord.Expression = expressions;
                collection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                // Same filter and context as the complaints button; only the entity code and
                // caption differ, and no ExtraTask is set.
                var buttonRecord = new ButtonRecord { Name = "Консультации", EntityCode = "IXRARIX.HANDLING", Context = Context, IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                var expressions = new ExpressionGroup();
                expressions.Add(new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(false)));
                // Документ не связан с нужным источником
                expressions.Add(new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false));
                buttonRecord.Expression = expressions;
                collection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                // Proposals use the identical two-condition filter as the other active lists.
                var buttonRecord = new ButtonRecord { Name = "Предложения", EntityCode = "IXRARIX.PROPOSITION", Context = Context, IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                var expressions = new ExpressionGroup();
                expressions.Add(new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(false)));
                // Документ не связан с нужным источником
                expressions.Add(new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false));
                buttonRecord.Expression = expressions;
                collection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                // Statements use the identical two-condition filter as the other active lists.
                var buttonRecord = new ButtonRecord { Name = "Заявления", EntityCode = "IXRARIX.STATEMENT", Context = Context, IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                var expressions = new ExpressionGroup();
                expressions.Add(new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(false)));
                // Документ не связан с нужным источником
                expressions.Add(new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), false));
                buttonRecord.Expression = expressions;
                collection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            // Archive lists use the context "operator_archive". FillCommands looks for "archive"
            // in the context, so these list forms offer "Вернуть из архива" instead of "В архив".
            // Their only filter is the expertise-result flag equal to true. They do not filter on
            // ArchiveState.
            var archiveCollection = collection.CreateCommand("Архив");
            {
                var buttonRecord = new ButtonRecord { Name = "Жалобы", EntityCode = "IXRARIX.COMPLAINT", Context = "operator_archive", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(true));
                archiveCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                // Same archive filter as the complaints archive button, applied to consultations.
                var buttonRecord = new ButtonRecord { Name = "Консультации", EntityCode = "IXRARIX.HANDLING", Context = "operator_archive", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(true));
                archiveCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                var buttonRecord = new ButtonRecord { Name = "Предложения", EntityCode = "IXRARIX.PROPOSITION", Context = "operator_archive", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(true));
                archiveCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                var buttonRecord = new ButtonRecord { Name = "Заявления", EntityCode = "IXRARIX.STATEMENT", Context = "operator_archive", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(InsuredRightsProtect.IsExpertiseResultPath,
                    new BaseValue(true));
                archiveCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            // SMO lists filter only on the source link with the trailing true and have no
            // expertise-flag condition. A record loaded from the file with the flag set can
            // therefore appear in both the SMO and archive lists. "operator_smo" contains no
            // "archive", so these list forms show "В архив".
            var smoCollection = collection.CreateCommand("СМО");
            {
                var buttonRecord = new ButtonRecord { Name = "Жалобы", EntityCode = "IXRARIX.COMPLAINT", Context = "operator_smo", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true); // Этот документ из файла
                smoCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                // Same SMO filter as the complaints SMO button, applied to consultations.
                var buttonRecord = new ButtonRecord { Name = "Консультации", EntityCode = "IXRARIX.HANDLING", Context = "operator_smo", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true); // Этот документ из файла
                smoCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                var buttonRecord = new ButtonRecord { Name = "Предложения", EntityCode = "IXRARIX.PROPOSITION", Context = "operator_smo", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true); // Этот документ из файла
                smoCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }

            {
                var buttonRecord = new ButtonRecord { Name = "Заявления", EntityCode = "IXRARIX.STATEMENT", Context = "operator_smo", IsSimpleCreating = true };
                buttonRecord.ColorAttribute = "COLOR_TYPE";
                buttonRecord.Expression = new ConditionalExpression(
                    new AttributePath(InsuredRightsProtect.IrpWayAttribute),
                    new EntityValue("IXRARIX.INSURED_RIGTH_PROTECT_FILE", null, null), true); // Этот документ из файла
                smoCollection.Add(CommandStyle.Apply(ClientCommandAction.CreateToolButtonFrom(buttonRecord)));
            }
        }

        /// <summary>
        /// Every command name handled in ProcessCommand must be registered here, or it never
        /// reaches this module. "IXRARIX.OTHER" has a form case but no registration.
        /// </summary>
        public override List<RegisterForEvent> GetEvents()
        {
            // Base registrations come first, and the module's own entries are appended to that
            // list.
            var events = base.GetEvents();
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.INSURED_RIGTH_PROTECT"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_ITEM"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_ORGANIZATION"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.IRP_WAY"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.STATEMENT_REASON"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.HANDLING_REASON"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_REASON"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.COMPLAINT_INITIATOR"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.IRP_ORIGIN_ORGANIZATION"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.IRP_ATTACHMENT_DOC"));
            events.Add(new RegisterForEvent("COMMAND_OPEN_FORM", "IXRARIX.TREATMENT_TYPE"));
            events.Add(new RegisterForEvent("DoArchive", "IXRARIX.INSURED_RIGTH_PROTECT"));
            events.Add(new RegisterForEvent("UndoArchive", "IXRARIX.INSURED_RIGTH_PROTECT"));
            events.Add(new RegisterForEvent("Open", "IXRARIX.INSURED_RIGTH_PROTECT"));
            events.Add(new RegisterForEvent("Close", "IXRARIX.INSURED_RIGTH_PROTECT"));
            // The load command is not tied to any entity type, so it is registered with a null
            // entity code.
            events.Add(new RegisterForEvent("ManualLoadIrp", null));
            return events;
        }

        /// <summary>
        /// Dispatches on the process name. Each matched branch sets SendOnServer to false, so these
        /// commands are finished on the client. Names that match no case leave the process
        /// untouched.
        /// </summary>
        public override void ProcessCommand(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                {
                    process.GetParameter("Context");
                    var entity = (BaseEntity)process.Object;
                    IForm form = null;
                    // The form is chosen by entity code. Seven lookup codes share the generic
                    // AutoDataForm. Attachment documents open their file directly and leave form
                    // null. Codes not listed also leave form null, so nothing is opened.
                    switch (entity.EntityInfo.Code)
                    {
                        case "IXRARIX.HANDLING":
                            form = new HandlingForm();
                            break;
                        case "IXRARIX.OTHER":
                            form = new OtherForm();
                            break;
                        case "IXRARIX.STATEMENT":
                            form = new StatementForm();
                            break;
                        case "IXRARIX.COMPLAINT":
                            form = new ComplaintForm();
                            break;
                        case "IXRARIX.PROPOSITION":
                            form = new PropositionForm();
                            break;
                        case "IXRARIX.COMPLAINT_ORGANIZATION":
                            form = new ComplaintOrganizationForm();
                            break;
                        case "IXRARIX.COMPLAINT_ITEM":
                            form = new ComplaintItemForm();
                            break;
                        case "IXRARIX.IRP_WAY":
                        case "IXRARIX.TREATMENT_TYPE":
                        case "IXRARIX.HANDLING_REASON":
                        case "IXRARIX.STATEMENT_REASON":
                        case "IXRARIX.COMPLAINT_INITIATOR":
                        case "IXRARIX.COMPLAINT_REASON":
                        case "IXRARIX.IRP_ORIGIN_ORGANIZATION":
                            form = new AutoDataForm();
                            break;
                        case "IXRARIX.IRP_ATTACHMENT_DOC":
                            // Only the content and name attributes are included before loading.
                            // These are the two values the next lines read.
                            var doc = entity as AttachmentDocument;
                            doc.LoadOptions = new LoadOptions();
                            doc.LoadOptions.Include(AttachmentDocument.ContentAttribute);
                            doc.LoadOptions.Include(AttachmentDocument.NameAttribute);
                            doc.Load(false);
                            // The attachment content is stored as Base64 text.
                            // Convert.FromBase64String throws FormatException if the text is not
                            // valid Base64.
                            var encodedDoc = Convert.FromBase64String(doc.Attachment.Content);
                            ClientFile.OpenFileSimple(doc.AttachmentName.Content, encodedDoc, null, false, null, null);
                            break;
                    }
                    // The chosen form gets the entity as its data and is queued as a child process
                    // of the same name, with the form as its object.
                    if (form != null)
                    {
                        form.Data = entity;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }

                    process.SendOnServer = false;
                    break;
                }
                case "DoArchive":
                {
                    // DoArchive and UndoArchive differ only in the value written to IsArchive.
                    var insuredRightsProtect = (InsuredRightsProtect)process.Object;

                    // Replacing LoadOptions drops any options the entity already had. Including
                    // only the archive-state path before Reload makes sure ArchiveState is loaded
                    // before it is changed and saved.
                    insuredRightsProtect.LoadOptions = new LoadOptions();
                    insuredRightsProtect.LoadOptions.IncludePath(new AttributePath(InsuredRightsProtect.ArchiveStateAttribute));
                    insuredRightsProtect.Reload();
                    insuredRightsProtect.ArchiveState.IsArchive = true;
                    insuredRightsProtect.Save();
                    process.SendOnServer = false;
                    break;
                }
                case "UndoArchive":
                {
                    var insuredRightsProtect = (InsuredRightsProtect)process.Object;

                    insuredRightsProtect.LoadOptions = new LoadOptions();
                    insuredRightsProtect.LoadOptions.IncludePath(new AttributePath(InsuredRightsProtect.ArchiveStateAttribute));
                    insuredRightsProtect.Reload();
                    insuredRightsProtect.ArchiveState.IsArchive = false;
                    insuredRightsProtect.Save();
                    process.SendOnServer = false;
                    break;
                }
                case "Open":
                {
                    // The as-cast makes Open a no-op for any other object type. The branch still
                    // clears SendOnServer.
                    var insuredRightsProtect = process.Object as InsuredRightsProtect;
                    if (insuredRightsProtect != null)
                    {
                        // Opening sets IsOpen to true and the state key to 0, and assigns the
                        // current user's owner as operator. The cast to Employee throws if the
                        // owner is another type. The entity is then handed to
                        // IrpsSingleton.ChangeStateOpen. This branch does not call Save.
                        insuredRightsProtect.IrpDocumentState.IsOpen = true;
                        insuredRightsProtect.FkIrpState.Value = 0;
                        if (LocalCore.GetCurrentUser() != null)
                        {
                            insuredRightsProtect.IrpOperator = (Employee)LocalCore.GetCurrentUser().Owner;
                        }
                        else
                        {
                            // Without a current user, Open still proceeds and clears the operator,
                            // whereas Close shows an error and changes nothing.
                            insuredRightsProtect.IrpOperator = null;
                        }
                        IrpsSingleton.ChangeStateOpen(insuredRightsProtect);
                    }
                    process.SendOnServer = false;
                    break;
                }
                case "Close":
                {
                    if (process.Object is InsuredRightsProtect insuredRightsProtect)
                    {
                        if (LocalCore.GetCurrentUser() != null)
                        {
                            // The close date is kept on the head process. For example, when three
                            // records are closed under one head process, the dialog appears for
                            // the first and the next two reuse its date.
                            var closeDate = process.GetHeadProcess().GetParameterValue("CloseDate") as DateTime?;
                            if (!closeDate.HasValue)
                            {
                                // The dialog asks only when no date has been stored yet.
                                var form = new ChangeCloseDateForm();
                                if (form.ShowDialog() == DialogResult.OK)
                                {
                                    closeDate = form.Date;
                                }
                                else
                                {
                                    closeDate = null;
                                }

                                // Storing the result, even null after a cancel, writes back to the
                                // head process. A later read through the as DateTime? cast sees
                                // null as no date, so the dialog is shown again.
                                process.GetHeadProcess().SetParameterValue("CloseDate", closeDate);
                            }

                            // With a date, the record gets DateClose, the current operator and
                            // state key 1, then goes to ChangeStateOpen. This branch does not
                            // touch IsOpen. With no date, the record is left unchanged.
                            if (closeDate.HasValue)
                            {
                                insuredRightsProtect.IrpDocumentState.DateClose = closeDate.Value;
                                insuredRightsProtect.IrpOperator = (Employee)LocalCore.GetCurrentUser().Owner;
                                insuredRightsProtect.FkIrpState.Value = 1;
                                IrpsSingleton.ChangeStateOpen(insuredRightsProtect);
                            }
                        }
                        else
                        {
                            // Without a current user, the record is left unchanged and only this
                            // message is shown.
                            MessageBox.Show("Сбой в настройках системы, не установлен пользователь", "Ошибка");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                }
                case "ManualLoadIrp":
                {
                    // One ZIP file is picked. An empty file, or a cancelled dialog, ends the
                    // command with no message.
                    var fileDialog = new OpenFileDialog();
                    fileDialog.Multiselect = false;
                    fileDialog.Filter = @"ZIP файл (*.zip)|*.zip";
                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        var content = System.IO.File.ReadAllBytes(fileDialog.FileName);
                        if (content.Length > 0)
                        {
                            // An import-object entity carries the file bytes and the bare file
                            // name (no directory) to the server-side command. ObjectId and
                            // ParentId are 0 and Archive is 7.
                            var process2 = (ProcessImportObject)BaseEntity.CreateEntity("IXRARIX.PROCESS_IMPORT_OBJECT", true);
                            process2.ObjectId.Value = 0;
                            process2.ParentId.Value = 0;
                            process2.Archive.Value = 7;
                            process2.SetFileContent(content, false);
                            process2.OutputPath.Content = System.IO.Path.GetFileName(fileDialog.FileName);
                            // The import runs synchronously, and its outcome is read from Result
                            // and Output.
                            var processOutput2 = ProcessesProcessor.ExecuteCommand(process2, null);
                            // A non-null Result means success. A null Result leads either to
                            // saving the returned text files or, when Output is empty, to the
                            // failure message.
                            if (processOutput2.Result == null)
                            {
                                if (processOutput2.Output.Count > 0)
                                {
                                    // The folder dialog starts in the ZIP's own folder and allows
                                    // creating a new one. Cancelling it writes nothing.
                                    var diag = new FolderBrowserDialog();
                                    diag.ShowNewFolderButton = true;
                                    diag.SelectedPath = System.IO.Path.GetDirectoryName(fileDialog.FileName);
                                    if (diag.ShowDialog() == DialogResult.OK)
                                    {
                                        var pathFolderSave = diag.SelectedPath;
                                        // Each Output key becomes a file name inside the chosen
                                        // folder, and each value is cast to string.
                                        // File.WriteAllText overwrites any existing file with the
                                        // same name, and the text is encoded with code page 1251.
                                        foreach (string name in processOutput2.Output.Keys)
                                        {
                                            System.IO.File.WriteAllText(
                                                System.IO.Path.Combine(pathFolderSave, name),
                                                (string) processOutput2.Output[name].Value,
                                                System.Text.Encoding.GetEncoding(1251));
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Не загружен, обратитесь к разработчикам", "Ошибка загрузки обращений и жалоб граждан");
                                }
                            }
                            else
                            {
                                MessageBox.Show("Успешно загружен", "Загрузка обращений и жалоб граждан");
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Adds buttons only for InsuredRightsProtect entities; any other entity gets none from
        /// this provider. Each button's command name matches a case in ProcessCommand.
        /// </summary>
        public void FillCommands(ClientCommandCollection collection, BaseEntity entity, string context,
            RequestType requestType)
        {
            if (entity is InsuredRightsProtect doc)
            {
                // Both default creating buttons are added before any other buttons, for list forms
                // and single records alike.
                collection.AddDefaultCreatingButton(BaseEntity.BaseCommandFilter);
                collection.AddDefaultCreatingButton(BaseEntity.TaskCommandFilter);
                // List forms choose buttons from the context, not from a record. Open and Close
                // are both always offered there. The return keeps the per-record rules below from
                // also running.
                if (requestType == RequestType.ListForm)
                {
                    // A null context counts as non-archive and gets "В архив". Any context
                    // containing "archive", such as "operator_archive", gets the return button.
                    if ((context != null) && context.Contains("archive"))
                    {
                        collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("Вернуть из архива", "UndoArchive"), null, null);
                    }
                    else
                    {
                        collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("В архив", "DoArchive"), null, null);
                    }
                    collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("Открыть", "Open"), null, null);
                    // The caption ends in a no-break space (U+00A0), and the single-record button
                    // uses the identical string.
                    collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("Закрыть\u00A0", "Close"), null, null);
                    return;
                }

                // For a single record, the archive button follows its stored ArchiveState.
                if (doc.ArchiveState.IsArchive)
                    collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("Вернуть из архива", "UndoArchive"), null, null);
                else
                    collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("В архив", "DoArchive"), null, null);

                // Open is offered for a closed record only when the local admin module is loaded,
                // and Close only for an open record. A closed record without that module gets
                // neither button.
                if (!doc.IrpDocumentState.IsOpen && LocalAdminClientModule.IsLoaded)
                {
                    collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("Открыть", "Open"), null, null);
                }
                else if (doc.IrpDocumentState.IsOpen)
                {
                    collection.AddCommand(ClientCommandAction.CreateToolButtonFrom("Закрыть\u00A0", "Close"), null, null);
                }
            }
        }
    }
}
