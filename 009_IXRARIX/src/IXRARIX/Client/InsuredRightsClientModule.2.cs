/*
 * Adds a client module for insured-rights records. At start-up it builds a menu of filtered
 * preview lists, declares the process keys it serves, and later runs those processes on the client
 * in Prepare. The lists fall into three branches: working records (not archived, with a null test
 * on the file path flagged false), an archive branch (archived only) and a branch that uses the
 * same file-path null test flagged true. DefineCommands puts the archive, open and close commands
 * on records, and Prepare carries them out by fetching, changing and saving the entity. A manual
 * command sends a chosen ZIP file to the import process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Expression;
using GEst.UI.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// Acts as a client module and, through DefineCommands, as the context-command provider for
    /// insured-rights entities. The process names used in its menus and commands are matched by
    /// string in GetProcessKeys and Prepare.
    /// </summary>
    internal class InsuredRightsClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Set once in InitializeModule. It is true whenever the features table holds any non-null
        /// value under this key, so a stored false still turns it on.
        /// </summary>
        bool ShowExpertiseResultsTab;

        /// <summary>
        /// Lets other code check whether this module is loaded by asking the module processor with
        /// the module's component key.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "InsuredRightsClientModule"));
            }
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // Tests only for presence, not for the value itself.
            ShowExpertiseResultsTab = features["ShowExpertiseResultsTab"] != null;
            // The process name "ManualLoadIrp" on this command must match the key in
            // GetProcessKeys and the case in Prepare, or the command reaches no handler.
            commands["Модуль реэкспертизы/Сервис/Загрузка"].Add(
                new CustomCommand(
                    "Загрузить файл обращений и жалоб граждан",
                    "ManualLoadIrp"
                )
            );

            // Each of the four braced blocks below registers one preview list under the root menu.
            // The blocks differ only in entity name, select target and, for complaints, the
            // preview form type.
            RaldaVia.Commands.Commands irp = commands.AddCommand("Защита прав застрахованных");
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Жалобы";
                capacity.ForSelect = "IES.COMPLAINT";
                // Working lists take the module's own Context. The archive and third branches use
                // fixed context strings, and DefineCommands reads those strings.
                capacity.DefaultContext = Context;
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                // Only the complaints lists set a preview form type. The other lists leave this
                // property unset.
                capacity.PreviewFormType = typeof(ComplaintIPreviewForm);
                // Both criteria are added to one group, so a working list applies the not-archived
                // test and the file-path null test together.
                Criteria group = new Criteria();
                group.Add(new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(false)));
                group.Add(new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), false));
                capacity.Condition = group;
                irp.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Консультации";
                capacity.ForSelect = "IES.HANDLING";
                capacity.DefaultContext = Context;
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                Criteria group = new Criteria();
                group.Add(new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(false)));
                group.Add(new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), false));
                capacity.Condition = group;
                irp.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Предложения";
                capacity.ForSelect = "IES.PROPOSITION";
                capacity.DefaultContext = Context;
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                Criteria group = new Criteria();
                group.Add(new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(false)));
                group.Add(new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), false));
                capacity.Condition = group;
                irp.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Заявления";
                capacity.ForSelect = "IES.STATEMENT";
                capacity.DefaultContext = Context;
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                Criteria group = new Criteria();
                group.Add(new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(false)));
                group.Add(new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), false));
                capacity.Condition = group;
                irp.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            // Archive branch: its context string "operator_archive" contains "archive". That makes
            // the list context menu in DefineCommands offer UndoArchive instead of DoArchive.
            RaldaVia.Commands.Commands mnemo = irp.AddCommand("Архив");
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Жалобы";
                capacity.ForSelect = "IES.COMPLAINT";
                capacity.DefaultContext = "operator_archive";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                // Filters on the archive flag alone, with no file-path test.
                capacity.Condition = new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(true));
                mnemo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Консультации";
                capacity.ForSelect = "IES.HANDLING";
                capacity.DefaultContext = "operator_archive";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                capacity.Condition = new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(true));
                mnemo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Предложения";
                capacity.ForSelect = "IES.PROPOSITION";
                capacity.DefaultContext = "operator_archive";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                capacity.Condition = new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(true));
                mnemo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Заявления";
                capacity.ForSelect = "IES.STATEMENT";
                capacity.DefaultContext = "operator_archive";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                capacity.Condition = new Criterion(INSURED_RIGTH_PROTECT.siaIsArchive, new ConstOperand(true));
                mnemo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            // Third branch under the root menu. Its context "operator_smo" has no "archive" in it,
            // so list context menus here offer DoArchive.
            RaldaVia.Commands.Commands smo = irp.AddCommand("СМО");
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Жалобы";
                capacity.ForSelect = "IES.COMPLAINT";
                capacity.DefaultContext = "operator_smo";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                // Same file-path null test as the working lists, but with the flag set to true
                // instead of false. The archive flag is not filtered here.
                capacity.Condition = new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), true);
                smo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Консультации";
                capacity.ForSelect = "IES.HANDLING";
                capacity.DefaultContext = "operator_smo";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                capacity.Condition = new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), true);
                smo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Предложения";
                capacity.ForSelect = "IES.PROPOSITION";
                capacity.DefaultContext = "operator_smo";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                capacity.Condition = new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), true);
                smo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
            {
                MetaPreviewCapacity capacity = new MetaPreviewCapacity();
                capacity.EntityName = "Заявления";
                capacity.ForSelect = "IES.STATEMENT";
                capacity.DefaultContext = "operator_smo";
                capacity.IsVisibleColorTypeAndRemark = true;
                capacity.ColorTypePropertyName = "COLOR_TYPE";
                capacity.Condition = new Criterion(new Path(INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile), new ConstOperand(null), true);
                smo.Add(CommandSecurity.Apply(CommandCaptionAction.RegisterCapacity(capacity)));
            }
        }

        /// <summary>
        /// Extends the base key list with pairs of process name and data name. The names must match
        /// the switch cases in Prepare exactly.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> metadata = base.GetProcessKeys();
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COMPLAINT_ITEM"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COMPLAINT_ORGANIZATION"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.IRP_WAY"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.STATEMENT_REASON"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.HANDLING_REASON"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COMPLAINT_REASON"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COMPLAINT_INITIATOR"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.IRP_ORIGIN_ORGANIZATION"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.IRP_ATTACHMENT_DOC"));
            metadata.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TREATMENT_TYPE"));
            // The archive, open and close keys are registered only for the base insured-rights
            // data name.
            metadata.Add(new ProcessKey("DoArchive", "IES.INSURED_RIGTH_PROTECT"));
            metadata.Add(new ProcessKey("UndoArchive", "IES.INSURED_RIGTH_PROTECT"));
            metadata.Add(new ProcessKey("Open", "IES.INSURED_RIGTH_PROTECT"));
            metadata.Add(new ProcessKey("Close", "IES.INSURED_RIGTH_PROTECT"));
            // The manual load is not tied to any object, so its data name is null.
            metadata.Add(new ProcessKey("ManualLoadIrp", (string)null));
            return metadata;
        }


        /// <summary>
        /// Dispatches on the process name. Every case sets SendOnServer to false, so each process
        /// handled here finishes on the client.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                //======================= обработка формы
                case "COMMAND_OPEN_FORM":
                    process.GetParameter("Context");
                    // Direct cast, so it throws if the process object is not a BaseObject.
                    BaseObject IesEntity = (BaseObject)process.Object;
                    IForm form = null;
                    // Picks a form by data name. All the lookup entities share AutoDataForm.
                    switch (IesEntity.DataName)
                    {
                        case "IES.HANDLING":
                            form = new HandlingForm();
                            break;
                        case "IES.OTHER":
                            form = new OtherForm();
                            break;
                        case "IES.STATEMENT":
                            form = new StatementForm();
                            break;
                        case "IES.COMPLAINT":
                            form = new ComplaintForm();
                            break;
                        case "IES.PROPOSITION":
                            form = new PropositionForm();
                            break;
                        case "IES.COMPLAINT_ORGANIZATION":
                            form = new ComplaintOrganizationForm();
                            break;
                        case "IES.COMPLAINT_ITEM":
                            form = new ComplaintItemForm();
                            break;
                        case "IES.IRP_WAY":
                        case "IES.IRP_ORIGIN_ORGANIZATION":
                        case "IES.HANDLING_REASON":
                        case "IES.STATEMENT_REASON":
                        case "IES.COMPLAINT_REASON":
                        case "IES.COMPLAINT_INITIATOR":
                        case "IES.TREATMENT_TYPE":
                            form = new AutoDataForm();
                            break;
                        case "IES.IRP_ATTACHMENT_DOC":

                            // Attachments open no form. The content and name attributes are added
                            // to the fetch list before Fetch so both are loaded. The Base64 text
                            // is then decoded to bytes and given to the file opener with the
                            // stored name; for example, four Base64 characters decode to at most
                            // three bytes.
                            IRP_ATTACHMENT_DOC doc = IesEntity as IRP_ATTACHMENT_DOC;
                            doc.FetchAttributes.Add(IRP_ATTACHMENT_DOC.siaContentB64);
                            doc.FetchAttributes.Add(IRP_ATTACHMENT_DOC.siaName);
                            doc.Fetch();
                            byte[] data = Convert.FromBase64String(doc.ContentB64.Value);
                            ClientFile.OpenFileSimple(doc.Name.Value, data, null, false, null, null);
                            break;
                    }
                    // Data names with no case here leave form null, so nothing is queued. That
                    // includes attachments, which were already opened above.
                    if (form != null)
                    {
                        form.Data = IesEntity;
                        // Queues a child process with the same name that carries the ready form.
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;

                case "DoArchive":
                    {
                        // становится в архив
                        IXRARIX.Entities.INSURED_RIGTH_PROTECT irp_do = (Entities.INSURED_RIGTH_PROTECT)process.Object;
                                                // WorkStatus is added to the fetch list before
                                                // Fetch. IsArchive is then set and the record saved.
                                                // The direct cast throws for other object types,
                                                // whereas Open and Close use as and skip them.
                                                irp_do.FetchAttributes.Add(new Path(INSURED_RIGTH_PROTECT.sichWorkStatus));
                        irp_do.Fetch();
                        irp_do.IsArchive.Value = true;
                        irp_do.Save();
                        process.SendOnServer = false;
                    }
                    break;
                case "UndoArchive":
                    {
                        // возврат из архива
                        IXRARIX.Entities.INSURED_RIGTH_PROTECT irp_undo = (Entities.INSURED_RIGTH_PROTECT)process.Object;
                                                // Mirrors DoArchive but clears the archive flag.
                                                irp_undo.FetchAttributes.Add(new Path(INSURED_RIGTH_PROTECT.sichWorkStatus));
                        irp_undo.Fetch();
                        irp_undo.IsArchive.Value = false;
                        irp_undo.Save();

                        process.SendOnServer = false;
                    }
                    break;

                case "Open":
                    {
                        // With as, objects of another type fall through and are neither changed
                        // nor saved.
                        Entities.INSURED_RIGTH_PROTECT irp = process.Object as Entities.INSURED_RIGTH_PROTECT;
                        if (irp != null)
                        {
                            // Reopening clears the closing date and sets WorkStatus to 0, while
                            // Close sets it to 1. DefineCommands reads this null date to offer
                            // Close instead of Open.
                            irp.UserClosingDate.SetNull();
                            irp.WorkStatus.Value = 0;
                            // ClosingUser is set to the current user when there is one, and to
                            // null otherwise.
                            if (Entities.LocalConfiguration.CurrentUser != null)
                            {
                                irp.ClosingUser = Entities.LocalConfiguration.CurrentUser;
                            }
                            else
                            {
                                irp.ClosingUser = null;
                            }

                            irp.Save();
                        }
                        process.SendOnServer = false;
                    }
                    break;
                case "Close":
                    {
                        Entities.INSURED_RIGTH_PROTECT irp = process.Object as Entities.INSURED_RIGTH_PROTECT;
                        if (irp != null)
                        {
                            if ((Entities.LocalConfiguration.CurrentUser != null))
                            {
                                // The close date is kept on the head process so that one run over
                                // several objects asks only once. For example, if three records
                                // are closed and OK is pressed with a date on the first, the
                                // second and third reuse that date with no dialog.
                                DateTime? closeDate = process.GetHeadProcess().GetParameterValue("CloseDate") as DateTime?;
                                if (closeDate == null)
                                {
                                    ChangeCloseDateForm closeForm = new ChangeCloseDateForm();
                                    DialogResult result = closeForm.ShowDialog();
                                    if (result == DialogResult.OK)
                                    {
                                        closeDate = closeForm.Date;
                                    }
                                    else
                                    {
                                        // On cancel a null is stored. A later object in the same
                                        // run then reads null again and shows the dialog again.
                                        closeDate = null;
                                    }
                                    process.GetHeadProcess().SetParameterValue("CloseDate", closeDate);
                                }
                                // The record is changed and saved only when a date was chosen. A
                                // cancel leaves it untouched.
                                if (closeDate.HasValue)
                                {
                                    irp.UserClosingDate.Value = closeDate.Value;
                                    irp.ClosingUser = Entities.LocalConfiguration.CurrentUser;
                                    irp.WorkStatus.Value = 1;

                                    irp.Save();
                                }
                            }
                            else
                            {
                                // Without a current user nothing is saved; only a message is
                                // shown.
                                MessageBox.Show("Сбой в настройках системы, не установлен пользователь", "Ошибка");
                            }
                        }
                        process.SendOnServer = false;
                    }
                    break;

                case "ManualLoadIrp":
                    // The dialog filter limits the choice to .zip files. Cancelling skips the
                    // whole import.
                    var dialog = new OpenFileDialog { Filter = "ZIP файл (*.zip)|*.zip" };
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // 008's InsuredRightProtectProcessHandler loads it as the import record of its process key.
                        var pio = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
                        // The source is set to the file system with load type 0.
                        pio.LoadFrom.Value = (int)IXRARIX.Processes.ImportDataProcess.LoadFrom.FileSystem;
                        pio.LoadType.Value = 0;
                        // Takes the first import record whose process name is
                        // "InsuredRightProtect". If none exists, FirstOrDefault gives null.
                        pio.ImportRecord = (IMPORT_RECORD)new Query("IES.IMPORT_RECORD") { Condition = new Criterion(IMPORT_RECORD.siaProcessName, new ConstOperand("InsuredRightProtect")) }.Run().FirstOrDefault();
                        // The whole file is read into memory before LoadFile.
                        pio.LoadFile(System.IO.File.ReadAllBytes(dialog.FileName));
                        // Only the file name is stored, so "C:\in\batch.zip" becomes "batch.zip".
                        pio.Filename.Value = System.IO.Path.GetFileName(dialog.FileName);
                        // The success message follows the Run call, so it is not shown if Run
                        // throws.
                        IXRARIX.Processes.ImportDataProcess.Run(pio);
                        MessageBox.Show("Успешно загружен", "Загрузка обращений и жалоб граждан");
                    }
                    process.SendOnServer = false;
                    break;
            }
        }

        /// <summary>
        /// Sets the commands for insured-rights entities and leaves the collection untouched for
        /// any other object.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is IXRARIX.Entities.INSURED_RIGTH_PROTECT)
            {
                // Standard commands are always removed. Administration commands are removed as
                // well unless the administration module is loaded.
                collection.RemoveCommands(BaseObject.StandardCommands);
                if (!AdministrationClientModule.IsLoaded())
                {
                    collection.RemoveCommands(BaseObject.AdministrationCommands);
                }

                // List context menus read no entity state and decide by the context string alone.
                // For example, "operator_archive" gets UndoArchive, while null or "operator_smo"
                // gets DoArchive. Open and Close are both always added.
                if (requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    if (context != null && context.Contains("archive"))
                        collection.AddToAll(ProcessCommand.CreateForObject("Вернуть из архива", "UndoArchive"), null, null);
                    else
                        collection.AddToAll(ProcessCommand.CreateForObject("В архив", "DoArchive"), null, null);
                    collection.AddToAll(ProcessCommand.CreateForObject("Открыть", "Open"), null, null);
                    collection.AddToAll(ProcessCommand.CreateForObject("Закрыть\u00A0", "Close"), null, null); // сделано с пробелом, чтобы были разные

                }
                else
                {
                    // For a single object, the entity's own archive flag chooses between
                    // UndoArchive and DoArchive.
                    IXRARIX.Entities.INSURED_RIGTH_PROTECT irp = (IXRARIX.Entities.INSURED_RIGTH_PROTECT)bo;
                    if (irp.IsArchive.Value)
                        collection.AddToAll(ProcessCommand.CreateForObject("Вернуть из архива", "UndoArchive"), null, null);
                    else
                        collection.AddToAll(ProcessCommand.CreateForObject("В архив", "DoArchive"), null, null);

                    // A closed record gets Open only when the local admin module is loaded. An
                    // open record gets Close. A closed record without that module gets neither
                    // command.
                    if (!irp.UserClosingDate.IsNull && LocalAdminClientModule.IsLoaded)
                    {
                        collection.AddToAll(ProcessCommand.CreateForObject("Открыть", "Open"), null, null);
                    }
                    else if (irp.UserClosingDate.IsNull)
                    {
                        collection.AddToAll(ProcessCommand.CreateForObject("Закрыть\u00A0", "Close"), null, null); // сделано с пробелом, чтобы были разные
                    }
                }
            }
        }
    }
}
