using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using GEst;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Client.SchemaProviders;
using GEst.Common;
using GEst.Data;
using GEst.Expression;
using GEst.Metadata;
using GEst.Object;
using GEst.Object.CommandExecutors;
using GEst.Processes;
using GEst.UI.Common;
using GEst.UI.Commands;
using GEst.UI.Controls.Command;
using GEst.UI.Controls.Query;
using GEst.UI.Forms;
using GEst.UI.Forms.Journals;
using IXRARIX.Data;
using IXRARIX.Entities;
using IXRARIX.Globals;
using IXRARIX.Structures;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Processes;
using Path = System.IO.Path;

namespace IXRARIX.Client
{
    partial class AttachmentClientModule : ClientModuleBase, IBusinessObjectCommandsProvider
    {
        /// <summary>
        /// True when the IXRARIX AttachmentClientModule is registered as loaded with
        /// ClientModulesProcessor.
        /// </summary>
        public static bool IsLoaded
        {
            get { return ClientModulesProcessor.IsModuleLoaded(new ModuleIdentifier("IXRARIX", "AttachmentClientModule")); }
        }

        /// <summary>
        /// Sets the two feature flags and builds the menus; a feature counts as enabled when its
        /// key maps to any non-null value in the hashtable, whatever that value is. The flags
        /// decide which of the optional commands below are added.
        /// </summary>
        public override void DefineCommands(CommandCollection commands, System.Collections.Hashtable features)
        {
            AttachmentPacketUnload = features["AttachmentPacketUnload"] != null;
            InsuredAttachmentOpenForm = features["InsuredAttachmentOpenForm"] != null;

            CommandCollection service = commands.GetGroupByPath("Модуль Администратора/Сервис");

            // The attachment journal command is added on every call, whatever the features say.
            Process process = new Process(OpenAttachmentJournalProcessClient);
            service.Add(new CommandObject("Журнал прикреплений", process));

            // The insured command carries this module's Context. ProcessExecute and the per-object
            // DefineCommands compare an incoming context against it to tell requests from this
            // journal apart from other ways of opening INSURED.
            if (InsuredAttachmentOpenForm)
            {
                var commandGroup = commands.GetGroup("Журналы");
                var command = new Command
                {
                    Name = "Застрахованные(прикрепления)",
                    Collection = "IXRARIX.INSURED",
                    Context = Context

                };
                commandGroup.Add(CommandFactory.CreateCommand(CommandObject.Create(command)));
            }

            if (AttachmentPacketUnload)
            {
                // The toolbar button starts the UnloadAttachment process, which ProcessExecute
                // handles on the client; its icon is read from the IXRARIX.Client resources.
                var toolbar = commands.GetGroup("ТулбарДляОператоров");
                toolbar.Add(new CommandObject("Выгрузка прикреплений XML", UnloadAttachment), "IXRARIX.Client", "IXRARIX.Client.Resources.ActualSizeHS.ico", CommandDisplayStyle.ImageAndText);
            }
        }

        /// <summary>
        /// Registers the processes this module handles. The COMMAND_OPEN_FORM entries are bound to
        /// the three collections so open-form requests for those objects reach ProcessExecute, and
        /// the reload process is bound only to the data file collection.
        /// </summary>
        public override List<ProcessIdentifier> GetProcessList()
        {
            List<ProcessIdentifier> list = base.GetProcessList();
            list.Add(new ProcessIdentifier(UnloadAttachment, null));
            list.Add(new ProcessIdentifier(OpenAttachmentJournalProcessClient, null));
            list.Add(new ProcessIdentifier("COMMAND_OPEN_FORM", "IXRARIX.ATTACHMENT_DATA_FILE"));
            list.Add(new ProcessIdentifier("COMMAND_OPEN_FORM", "IXRARIX.ATTACHMENT_INFO_FILE"));
            list.Add(new ProcessIdentifier("COMMAND_OPEN_FORM", "IXRARIX.INSURED"));
            list.Add(new ProcessIdentifier(ReloadAttachmentDataFile, "IXRARIX.ATTACHMENT_DATA_FILE"));
            return list;
        }
        /// <summary>
        /// Dispatches on the process name. Each handled branch sets SendOnServer to false so the
        /// work stays on the client, and a name that matches no branch leaves the process
        /// untouched.
        /// </summary>
        public override void ProcessExecute(Process process, ProcessOutput processOutput)
        {
            // bo stays null when the process object is not a BusinessObject; the open-form and
            // reload branches rely on it.
            BusinessObject bo = null; if (process.Object is BusinessObject)
            {
                bo = (BusinessObject)process.Object;
            }
            string processName = process.Name;
            if (processName == OpenAttachmentJournalProcessClient)
            {
                OpenFormProcess.Run(new AttachmentJournalForm(), false);
                process.SendOnServer = false;
                return;
            }

            // For objects other than the three attachment types this branch adds no form, but it
            // still keeps the process on the client.
            if (processName == "COMMAND_OPEN_FORM")
            {
                string context = process.GetParameter("Context") as string;

                if (bo is ATTACHMENT_DATA_FILE)
                {
                    IForm form = new AttachmentDataFileForm
                    {
                        ForceReadOnly = true,
                        Data = bo,
                        SchemaComponent = this
                    };

                    process.Add(new Process("COMMAND_OPEN_FORM", form));
                }
                else if (bo is ATTACHMENT_INFO_FILE)
                {
                    IForm form = new AttachmentInfoFileForm
                    {
                        ForceReadOnly = true,
                        Data = bo,
                        SchemaComponent = this
                    };
                    process.Add(new Process("COMMAND_OPEN_FORM", form));
                }
                else if (bo is INSURED)
                {
                    IForm form = null;
                    // The two conditions are exact complements, so exactly one form is chosen. A
                    // request carrying this module's Context, as from the
                    // "Застрахованные(прикрепления)" command, gets FindAttachmentsInsuredForm; an
                    // empty or different context gets FindInsuredForm.
                    if (string.IsNullOrEmpty(context) || !context.Equals(Context))
                    {
                        form = new FindInsuredForm();
                    } 
                    else if(!string.IsNullOrEmpty(context) && context.Equals(Context))
                    {
                        form = new FindAttachmentsInsuredForm();
                    }

                    // ForceModal is set on the outer process, not on the child open-form process
                    // added next.
                    process.SetParameterValue("ForceModal", true);
                    process.Add(new Process("COMMAND_OPEN_FORM", form));
                    // Data and SchemaComponent are set on the same form instance that the child
                    // process already holds.
                    form.Data = bo;
                    form.SchemaComponent = this;
                }
                process.SendOnServer = false;
                return;
            }
            if (processName == UnloadAttachment)
            {
                // Opens the period dialog and prefills its folder from the saved
                // UnloadAttachmentProcessPath setting; a missing or blank setting leaves the
                // dialog's own default.
                var dialog = new MassUnloadForm($"Выгрузка прикреплений за период");
                var appSettings = ConfigurationManager.AppSettings;
                var setting = appSettings?["UnloadAttachmentProcessPath"];
                if (setting != null && !string.IsNullOrEmpty(setting))
                {
                    dialog.SelectedPath = setting;
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // After OK, the chosen folder is written back to the executable's config file
                    // so the next unload starts there. RefreshSection makes
                    // ConfigurationManager.AppSettings return the new value without a restart.
                    var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    var configSettings = config.AppSettings.Settings;
                    if (configSettings["UnloadAttachmentProcessPath"] == null)
                    {
                        configSettings.Add("UnloadAttachmentProcessPath", dialog.SelectedPath);
                    }
                    else
                    {
                        configSettings["UnloadAttachmentProcessPath"].Value = dialog.SelectedPath;
                    }
                    config.Save(ConfigurationSaveMode.Modified);
                    ConfigurationManager.RefreshSection("appSettings");
                    // The server-side MassAttachmentUnload takes the dialog's date range. Its
                    // result, looked up by the process itself, is expected to be a Hashtable
                    // mapping file names to byte arrays.
                    var unloadProcess = new Process("MassAttachmentUnload");
                    unloadProcess.SetParameterValue("DateBegin", dialog.DateBegin);
                    unloadProcess.SetParameterValue("DateEnd", dialog.DateEnd);
                    unloadProcess.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");
                    var files = unloadProcess.Run()[unloadProcess] as Hashtable;
                    // A null or empty result writes nothing, and the target folder is created only
                    // when there is at least one file to write.
                    if (files != null && files.Count > 0)
                    {
                        if (!Directory.Exists(dialog.SelectedPath))
                        {
                            Directory.CreateDirectory(dialog.SelectedPath);
                        }
                        foreach (DictionaryEntry file in files)
                        {
                            // File.WriteAllBytes overwrites any existing file with the same name
                            // in the chosen folder.
                            File.WriteAllBytes(Path.Combine(dialog.SelectedPath, (string)file.Key), (byte[])file.Value);
                        }
                    }
                }
                process.SendOnServer = false;
                return;
            }

            // Reimports a data file package from its stored source file once the user confirms.
            if (processName == ReloadAttachmentDataFile)
            {
                ATTACHMENT_DATA_FILE data = (ATTACHMENT_DATA_FILE)bo;
                var dialogResult = MessageBox.Show("Вы уверены, что хотите перезагрузить пакет прикрепления?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    // Adding the FILE.siaName load path before LoadProperties loads the linked
                    // file data that GetFileContentProcess reads next.
                    data.AddFilter(new CompareFilter());
                    data.GetLoadPaths().Add(new GEst.Expression.Path(FILE.siaName));
                    data.LoadProperties(false);
                    byte[] file = GetFileContentProcess.Run(data);
                    // The import object is built as a new business object, and the stored bytes
                    // are passed to LoadFile.
                    PROCESS_IMPORT_OBJECT fileImport = (PROCESS_IMPORT_OBJECT)BusinessObject.CreateBusinessObject("IXRARIX.PROCESS_IMPORT_OBJECT", true);
                    fileImport.LoadFile(file, false);
                    // Only the file-name part of the data file's Name is used, so any directory
                    // part is dropped.
                    fileImport.Filename.SetValue(Path.GetFileName(data.Name.GetValue()));
                    fileImport.LoadFrom.SetValue(2);
                    fileImport.LoadType.SetValue(0);
                    fileImport.LoadMode.SetValue(8);
                    if (file != null)
                    {
                        // The import runs as ImportDataProcess with IsReload set to true. The
                        // success message is shown after Run returns.
                        Process newProcess = new Process("ImportDataProcess", fileImport);
                        process.SetIndicationMode(true, true, true, 100, "Перезагрузка пакета прикрепления...");
                        newProcess.SetParameterValue("IsReload", true);
                        newProcess.Run();
                        MessageBox.Show("Пакет прикрепления перезагружен!", "Информация");
                    }
                    else
                    {
                        // A null file content means the source file could not be retrieved, so no
                        // import is run.
                        MessageBox.Show("Не найден исходный файл счета", "Ошибка");
                    }
                }
                // The process stays on the client even when the user answers No.
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// Supplies the commands for a single object. Info files always get the standard data and
        /// property commands, and insured records get them only when the request carries this
        /// module's Context. Data files get "Перезагрузить", which starts ReloadAttachmentDataFile
        /// in ProcessExecute.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            if (bo is ATTACHMENT_INFO_FILE)
            {
                collection.Add(BusinessObject.StandardDataCommand);
                collection.Add(BusinessObject.StandardPropertyCommand);
            }
            if (bo is INSURED && !string.IsNullOrEmpty(context) && context.Equals(Context))
            {
                collection.Add(BusinessObject.StandardDataCommand);
                collection.Add(BusinessObject.StandardPropertyCommand);
            }
            if (bo is ATTACHMENT_DATA_FILE)
            {
                collection.Add(CommandObject.Create("Перезагрузить", ReloadAttachmentDataFile), null, null);
            }
        }
    }
}
