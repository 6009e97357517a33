/*
 * A client-side module that adds attachment commands to the menus and toolbar and handles those
 * commands' processes locally instead of sending them to the server. InitializeCommands reads the
 * feature table and sets the AttachmentPacketUnload and InsuredAttachmentOpenForm flags, which
 * decide which commands are registered. InitializeComponentProcess chooses a branch by process
 * name. It opens the journal, opens a form chosen by the business object's type and context, or
 * runs a period unload and writes the returned files to a folder. DefineCommands adds lookup and
 * hierarchy commands for attachment info files and for insured records opened in this module's
 * context.
 */
using GEst.Client.ClientModules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    class AttachmentClientModule : ClientModuleBase
    {
        /// <summary>
        /// Asks the module processor whether the module registered under the key pair "IES" /
        /// "AttachmentClientModule" is loaded.
        /// </summary>
        public static bool IsLoaded { get { return ClientModulesProcessor.IsModuleLoaded(new System.Collections.Generic.KeyValuePair<string, string>("IES", "AttachmentClientModule")); } }

        public override void InitializeCommands(GEst.UI.Common.CommandCollection commands, Hashtable features)
        {
            // A feature counts as on when its key maps to any non-null value, even false, because
            // a Hashtable indexer returns null only for a missing key or a null value.
            AttachmentPacketUnload = features["AttachmentPacketUnload"] != null;
           
            InsuredAttachmentOpenForm = features["InsuredAttachmentOpenForm"] != null;

            GEst.UI.Common.CommandCollection serviceCategory = commands.SafeEnsureCategory("Модуль Администратора/Сервис");

            // The journal command is registered whatever the features say.
            RaldaVia.Common.Process processOpenFormJournalProcessClient = new RaldaVia.Common.Process(OpenAttachmentJournalProcessClient);

            serviceCategory.Add(new GEst.UI.Common.ProcessCommand("Журнал прикреплений", processOpenFormJournalProcessClient));

            // The insured journal command carries this module's Context. For INSURED objects,
            // InitializeComponentProcess and DefineCommands compare against this same value.
            if (InsuredAttachmentOpenForm)
            {
                var journalCategory = commands.EnsureCategory("Журналы");

                RaldaVia.Common.OpenFormWithDataObjectCommand AttachmentInsuredForm = new RaldaVia.Common.OpenFormWithDataObjectCommand()
                {
                    Name = "Застрахованные(прикрепления)",
                    TypeName = "IES.INSURED",
                    Context = Context,
                };
              

                journalCategory.Add(Commands.METADATA_EDITOR_COMMANDS.TryGetCommand(AttachmentInsuredForm));
            }

            if (AttachmentPacketUnload)

            {
                commands.EnsureCategory("ТулбарДляОператоров").Add(new GEst.UI.Common.ProcessCommand("Выгрузка прикреплений XML", UnloadAttachment), "IES.Client", "IES.Client.Resources.ActualSizeHS.ico", 3);
            }
        }

        /// <summary>
        /// Extends the base list with the processes and form types handled below: the unload, the
        /// journal, and opening attachment data files, attachment info files and insured records.
        /// </summary>
        public override List<RaldaVia.Common.KeyRequestCommand> GetKeyRequestCommands()
        {
            List<RaldaVia.Common.KeyRequestCommand> commands = base.GetKeyRequestCommands();

            commands.Add(new RaldaVia.Common.KeyRequestCommand(UnloadAttachment));
            commands.Add(new RaldaVia.Common.KeyRequestCommand(OpenAttachmentJournalProcessClient));
            commands.Add(new RaldaVia.Common.KeyRequestCommand(Commands.COMMAND_OPEN_FORM, "IES.ATTACHMENT_DATA_FILE"));
            commands.Add(new RaldaVia.Common.KeyRequestCommand(Commands.COMMAND_OPEN_FORM, "IES.ATTACHMENT_INFO_FILE"));
            commands.Add(new RaldaVia.Common.KeyRequestCommand(Commands.COMMAND_OPEN_FORM, "IES.INSURED"));

            return commands;
        }

        /// <summary>
        /// Each handled branch sets SendOnServer to false, so the work stays on the client. A
        /// process with any other name is left unchanged.
        /// </summary>
        public override void InitializeComponentProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            GEst.Data.BusinessObject bo = null;
            // When the process object is not a BusinessObject, bo stays null, every cast below
            // yields null, and the form-opening branch opens nothing.
            if (process.Object is GEst.Data.BusinessObject) bo = (GEst.Data.BusinessObject)process.Object;

            string processName = process.Name;

            if (processName == OpenAttachmentJournalProcessClient)
            {
                GEst.UI.ApplicationProcessing.OpenForm(new AttachmentJournalForm(), false);
                process.SendOnServer = false;
            }
            else if (processName == RaldaVia.Common.Commands.COMMAND_OPEN_FORM)
            {
                string context = process.GetParameter("Context") as string;

                var fileECP = bo as Entities.ATTACHMENT_DATA_FILE;
                if (fileECP != null)
                {
                    var form = new FindInsuredForm();
                    fileECP.BeginEdit(new GEst.Data.SimpleItemChange(new GEst.Expression.Path(Entities.ATTACHMENT_DATA_FILE.sipInsured)));
                    fileECP.RejectChanges(false); // Необходимо для определения была сделана ли корректировка                     

                    // A data file with no linked insured opens no form, but the branch still keeps
                    // the process off the server.
                    if (fileECP.Insured != null)
                    {
                        form.Data = fileECP.Insured;
                        // This branch runs the form itself. The info-file and insured branches
                        // instead add a child open-form process to the current process.
                        GEst.UI.ApplicationProcessing.OpenForm(form, true).Run();
                    }
                }
                else
                {
                    var attachmentInfoForm = bo as Entities.ATTACHMENT_INFO_FILE;
                    if (attachmentInfoForm != null)
                    {
                        var form = new AttachmentInfoFileForm();
                        // Attachment info files are only ever shown read-only here.
                        form.ForceReadOnly = true;
                        form.Data = attachmentInfoForm;
                        process.Add(new RaldaVia.Common.Process(RaldaVia.Common.Commands.COMMAND_OPEN_FORM, form));

                    }
                    else
                    {
                        var insured = bo as Entities.INSURED;
                        if (insured != null)
                        {
                            // The else-if below is the exact opposite of this test, so an insured
                            // record always gets one of the two forms. For example, a context
                            // equal to Context gives FindAttachmentsInsuredForm, while a null,
                            // empty or different context gives FindInsuredForm.
                            if (string.IsNullOrEmpty(context) || !context.Equals(Context))
                            {
                                var formInsured = new FindInsuredForm();
                                process.SetParameterValue("ForceModal", true);
                                formInsured.Data = insured;
                                process.Add(new RaldaVia.Common.Process(RaldaVia.Common.Commands.COMMAND_OPEN_FORM, formInsured));
                            }
                            else if (!string.IsNullOrEmpty(context) && context.Equals(Context))
                            {
                                var formInsured = new FindAttachmentsInsuredForm();
                                process.SetParameterValue("ForceModal", true);
                                formInsured.Data = insured;
                                process.Add(new RaldaVia.Common.Process(RaldaVia.Common.Commands.COMMAND_OPEN_FORM, formInsured));
                            }
                        }
                    }
                }
                
                process.SendOnServer = false;
            }
            else if (processName == UnloadAttachment)
            {
                MassUnloadForm form2 = new MassUnloadForm("Выгрузка прикреплений за период");

                // Preselects the folder used in the last unload, when one was saved.
                string path = ConfigurationManager.AppSettings?["UnloadAttachmentProcessPath"];
                if (path != null && !string.IsNullOrEmpty(path))
                {
                    form2.SelectedPath = path;
                }

                if (form2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Saves the chosen folder to the executable's configuration. Remove
                        // followed by Add replaces any earlier value, and RefreshSection makes the
                        // next AppSettings read return the new value without a restart.
                        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                        config.AppSettings.Settings.Remove("UnloadAttachmentProcessPath");
                        config.AppSettings.Settings.Add("UnloadAttachmentProcessPath", form2.SelectedPath);
                        config.Save(ConfigurationSaveMode.Modified);
                        ConfigurationManager.RefreshSection("appSettings");
                    }
                    catch (ConfigurationErrorsException)
                    {
                    }

                    // The server process receives only the period bounds. The folder is used on
                    // the client when the results are written.
                    RaldaVia.Common.Process process2 = new RaldaVia.Common.Process("MassAttachmentUnload");
                    process2.SetParameterValue("DateBegin", form2.DateBegin);
                    process2.SetParameterValue("DateEnd", form2.DateEnd);

                    process2.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");

                    // The process result is looked up by the process itself and is expected to be
                    // a Hashtable of file name to bytes. A null, non-Hashtable or empty result
                    // writes nothing.
                    Hashtable files = process2.Run()[process2] as Hashtable;
                    if (files != null && files.Count > 0)
                    {
                        if (!Directory.Exists(form2.SelectedPath))
                        {
                            Directory.CreateDirectory(form2.SelectedPath);
                        }

                        foreach (DictionaryEntry entry in files)
                        {
                            // Each key is joined to the selected folder as a file name, and
                            // File.WriteAllBytes overwrites any file already there. A key that is
                            // not a string or a value that is not a byte array throws here.
                            File.WriteAllBytes(Path.Combine(form2.SelectedPath, (string)entry.Key), (byte[])entry.Value);
                        }
                    }
                }

                // Set whether or not the dialog was confirmed.
                process.SendOnServer = false;
            }

        }

        /// <summary>
        /// Info files always get the find and hierarchy commands. Insured records get them only
        /// when the context matches this module's Context, the same test that picks
        /// FindAttachmentsInsuredForm above.
        /// </summary>
        public void DefineCommands(GEst.UI.Common.CommandCollection collection, GEst.Data.BusinessObject bo, string context, RaldaVia.Common.RequestType requestType)
        {
            if (bo is Entities.ATTACHMENT_INFO_FILE)
            {
                collection.TryAddCommand(GEst.Data.BusinessObject.findMetadataObjectCommand);
                collection.TryAddCommand(GEst.Data.BusinessObject.OpenHierarchyForm);
              
            }

            if (bo is Entities.INSURED && !string.IsNullOrEmpty(context) && context.Equals(Context))
            {
                collection.TryAddCommand(GEst.Data.BusinessObject.findMetadataObjectCommand);
                collection.TryAddCommand(GEst.Data.BusinessObject.OpenHierarchyForm);
            }
        }
    }
}
