/*
 * Adds client commands for attachment data and handles their processes on the client: a journal
 * command, an optional list of insured persons and an optional toolbar command that exports
 * attachment packets to files. InitializeModule reads two feature flags into static fields, and
 * those flags decide which commands it adds. GetProcessKeys lists the process names and form types
 * that this module answers, and Prepare handles each of them, marking every handled process as not
 * sent to the server. DefineCommands removes the delete and open-form commands from attachment
 * info records, and from insured persons shown in this module's own context.
 */
namespace IXRARIX.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using GEst.Client.ClientModules;
    using GEst.Common;
    using GEst.Entities;
    using GEst.UI.Common;
    using global::IXRARIX.Entities;
    using RaldaVia.Common;

    [Loader(Activation = LoaderActivation.OnServer, Level = LoaderLevel.High, Context = "COMMAND_OPEN_FORM", Type = "IES.ATTACHMENT_DATA_FILE")]
    [Loader(Activation = LoaderActivation.OnServer, Level = LoaderLevel.High, Context = "COMMAND_OPEN_FORM", Type = "IES.ATTACHMENT_INFO_FILE")]
    [Loader(Activation = LoaderActivation.OnServer, Level = LoaderLevel.High, Context = "COMMAND_OPEN_FORM", Type = "IES.INSURED",CheckAccessRight = false)]
    [Loader(Activation = LoaderActivation.OnServer, Level = LoaderLevel.High, Context = UnloadAttachment, CheckAccessRight = false)]
    [Loader(Activation = LoaderActivation.OnServer, Level = LoaderLevel.High, Context = OpenAttachmentJournalProcessClient, CheckAccessRight = false)]
    [Feature("AttachmentPacketUnload", "Выгрузка пакета подачи прикреплений")]
    [Feature("InsuredAttachmentOpenForm", "Открытие формы прикрепленного ЗЛ")]
    partial class AttachmentClientModule: RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// These names are used three times: as loader contexts in the attributes above, as
        /// ProcessKey names and as switch cases in Prepare, so all three must stay the same.
        /// </summary>
        const string UnloadAttachment = "UnloadAttachment";
        const string OpenAttachmentJournalProcessClient = "OpenAttachmentJournalProcessClient";
        /// <summary>
        /// Compared with the "Context" process parameter in Prepare and with the context argument
        /// in DefineCommands; when they match, insured persons get FindAttachmentsInsuredForm and
        /// lose their delete and open commands.
        /// </summary>
        const string Context = "AttachmentClientModule";
        /// <summary>
        /// A feature counts as on when its key has any non-null value in the features table. Both
        /// flags stay false until InitializeModule runs, and being static, they are shared by every
        /// instance.
        /// </summary>
        static bool AttachmentPacketUnload, InsuredAttachmentOpenForm;

        public static bool IsLoaded
        {
            get
            {
                // The check runs again on every read; it is not cached.
                return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "AttachmentClientModule"));
            }
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            AttachmentPacketUnload = features["AttachmentPacketUnload"] != null;
            InsuredAttachmentOpenForm = features["InsuredAttachmentOpenForm"] != null;

            // The journal command is added whatever the flags say; only the insured list and the
            // export command depend on features.
            RaldaVia.Commands.Commands mainCommands = commands["Модуль Администратора/Сервис"];
            mainCommands.Add(new RaldaVia.Client.CustomCommand("Журнал прикреплений", OpenAttachmentJournalProcessClient));
            if (InsuredAttachmentOpenForm)
            {
                RaldaVia.Commands.Commands tabbedCommands = commands["Журналы"];
                tabbedCommands.Add(new RaldaVia.Client.OpenListCommand("Застрахованные(прикрепления)", "IES.INSURED"));
            }
            if (AttachmentPacketUnload)
            {
                commands["ТулбарДляОператоров"].Add(new RaldaVia.Client.CustomCommand("Выгрузка прикреплений XML", UnloadAttachment));
            }
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            // Starts from the base list so that processes the base class handles still reach this
            // module.
            List<ProcessKey> l = base.GetProcessKeys();
            l.Add(new ProcessKey(UnloadAttachment));
            l.Add(new ProcessKey(OpenAttachmentJournalProcessClient));
            l.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ATTACHMENT_DATA_FILE"));
            l.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ATTACHMENT_INFO_FILE"));
            l.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.INSURED"));
            return l;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // bo stays null when the process object is not a BaseObject. In that case no type test
            // in COMMAND_OPEN_FORM matches and no form opens.
            BaseObject bo = null;
            if(process.Object is BaseObject)
                bo = (BaseObject)process.Object;
            switch (process.Name)
            {
                case UnloadAttachment:
                    {
                        var unloadAttachmentForm = new MassUnloadForm("Выгрузка прикреплений за период");
                        // Preselects the folder saved by the last export; when the setting is
                        // missing or empty, the form keeps its own default.
                        string path = System.Configuration.ConfigurationManager.AppSettings["UnloadAttachmentProcessPath"];
                        if (path != null && !String.IsNullOrEmpty(path))
                        {
                            unloadAttachmentForm.SelectedPath = path;
                        }

                        // Cancelling the dialog skips the export, but SendOnServer is still
                        // cleared below.
                        if (unloadAttachmentForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            try
                            {
                                // Saves the chosen folder in the exe config for the next export.
                                // RefreshSection makes the cached AppSettings read above see the
                                // new value in this same session, and a configuration error is
                                // ignored so the export still goes ahead.
                                var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                                config.AppSettings.Settings.Remove("UnloadAttachmentProcessPath");
                                config.AppSettings.Settings.Add("UnloadAttachmentProcessPath", unloadAttachmentForm.SelectedPath);
                                config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                                System.Configuration.ConfigurationManager.RefreshSection("appSettings");
                            }
                            catch (System.Configuration.ConfigurationErrorsException)
                            {
                            }
                            // The export itself runs as a separate MassAttachmentUnload process
                            // over the chosen date range, with a progress indication.
                            var p = new RaldaVia.Common.Process("MassAttachmentUnload");
                            p.SetParameterValue("DateBegin", unloadAttachmentForm.DateBegin);
                            p.SetParameterValue("DateEnd", unloadAttachmentForm.DateEnd);
                            p.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");
                            // The result for p must be a Hashtable that maps file names to byte
                            // arrays; any other type, or an empty table, means no file is written.
                            Hashtable result = p.Run()[p] as Hashtable;
                            if (result != null && result.Count > 0)
                            {
                                if (!System.IO.Directory.Exists(unloadAttachmentForm.SelectedPath))
                                {
                                    // The folder is created only when files are about to be
                                    // written.
                                    System.IO.Directory.CreateDirectory(unloadAttachmentForm.SelectedPath);
                                }
                                // Each entry becomes one file in the folder, and an existing file
                                // with the same name is overwritten. A key that is not a string,
                                // or a value that is not a byte[], throws InvalidCastException.
                                foreach (DictionaryEntry res in result)
                                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(unloadAttachmentForm.SelectedPath, (string)res.Key), (byte[])res.Value);
                            }
                        }
                        // The export is done entirely on the client, so the original process must
                        // not go on to the server.
                        process.SendOnServer = false;
                        break;
                    }
                case OpenAttachmentJournalProcessClient:
                    {
                        AttachmentJournalForm.OpenJournal(false);
                        process.SendOnServer = false;
                        break;
                    }
                case "COMMAND_OPEN_FORM":
                    {
                        // Null when the parameter is absent or is not a string.
                        string searchContext = process.GetParameter("Context") as string;
                        if (bo is ATTACHMENT_DATA_FILE)
                        {
                            var attDataForm = new FindInsuredForm();
                            // If the record has no insured person, no form opens at all.
                            if (((ATTACHMENT_DATA_FILE)bo).Insured != null)
                            {
                                // The form shows the data file's insured person, not the data file
                                // itself.
                                attDataForm.Data = ((ATTACHMENT_DATA_FILE)bo).Insured;
                                // This form is run at once. The other branches instead add their
                                // form to the current process.
                                new RaldaVia.Common.Process("COMMAND_OPEN_FORM", attDataForm).Run();
                            }
                        }
                        else if(bo as ATTACHMENT_INFO_FILE != null)
                        {
                            var attInfoForm = new AttachmentInfoFileForm();
                            // Info files are always shown read-only; the open-form command is also
                            // removed for them in DefineCommands.
                            attInfoForm.ForceReadOnly = true;
                            attInfoForm.Data = bo as ATTACHMENT_INFO_FILE;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", attInfoForm));
                        }
                        else if(bo as INSURED != null)
                        {
                            // Case-sensitive match. Any other context, null included, gets the
                            // general FindInsuredForm; the else-if below is its exact complement,
                            // so an INSURED always gets one of the two forms.
                            if(String.IsNullOrEmpty(searchContext) || !searchContext.Equals(Context))
                            {
                                var insuredForm = new FindInsuredForm();
                                // ForceModal is set on the outer process, not on the child form
                                // process.
                                process.SetParameterValue("ForceModal", true);
                                insuredForm.Data = bo as INSURED;
                                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", insuredForm));
                            }
                            else if (!String.IsNullOrEmpty(searchContext) && searchContext.Equals(Context))
                            {
                                var insuredForm = new FindAttachmentsInsuredForm();
                                process.SetParameterValue("ForceModal", true);
                                insuredForm.Data = bo as INSURED;
                                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", insuredForm));
                            }
                        }
                        // Set even when no form was opened, so COMMAND_OPEN_FORM for these types
                        // never reaches the server.
                        process.SendOnServer = false;
                        break;
                    }
            }
        }

        #region IAttachmentProvider implementation

        /// <summary>
        /// Removes commands by name from the collection it is given. For example, an INSURED with
        /// context "AttachmentClientModule" loses delete and open-form, while the same INSURED with
        /// a null context keeps both. An ATTACHMENT_INFO_FILE loses both whatever the context is.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, String context, GEst.CommandsRequestType requestType)
        {
            if (bo is ATTACHMENT_INFO_FILE)
            {
                collection.RemoveByName(BaseObject.DeleteObjectCommandName);
                collection.RemoveByName(BaseObject.OpenFormCommandName);
            }
            if(bo is INSURED && (!String.IsNullOrEmpty(context) && context.Equals(Context)) )
            {
                collection.RemoveByName(BaseObject.DeleteObjectCommandName);
                collection.RemoveByName(BaseObject.OpenFormCommandName);
            }
        }
        #endregion IAttachmentProvider implementation
    }
}
