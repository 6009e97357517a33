/*
 * Registers attachment menu and toolbar commands on the client and runs them locally without a
 * server round trip. AddCommands turns entries in the features table into the
 * AttachmentPacketUnload and InsuredAttachmentOpenForm flags, which decide whether the insured
 * journal page and the XML export button appear. GetTypeFilters lists the process names and form
 * handlers this module claims, and OnExecOnClient dispatches those processes by name. Form-open
 * requests are resolved by the runtime type of the process object, and each handled case clears
 * SendOnServer. The export case asks for a period and folder, runs "MassAttachmentUnload", and
 * writes every returned entry to that folder as a file.
 */
using GEst.UI;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    partial class AttachmentClientModule :ClientModuleBase, IInsuredClient
    {
        #region Свойства

        /// <summary>
        /// Shared by all instances in the process and null until the first confirmed export. After
        /// that it takes priority over the "UnloadAttachmentProcessPath" app setting.
        /// </summary>
        private static string lastUnloadAttachmentPath;

        public static bool IsLoaded
        {
            get
            {
                // Asks the module processor by the fixed "IES"/"AttachmentClientModule"
                // identifier, so the answer does not depend on any instance of this class.
                return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.TypeIdentifier("IES", "AttachmentClientModule"));
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// A flag counts as on when its key is present with a non-null value; the value itself is
        /// never read.
        /// </summary>
        public override void AddCommands(GEst.UI.Common.CollectionCommands commands, System.Collections.Hashtable features)
        {
            // Получение настроек из файла конфигурации
            AttachmentPacketUnload = features["AttachmentPacketUnload"] != null;
            InsuredAttachmentOpenForm = features["InsuredAttachmentOpenForm"] != null;
            // The journal command is added whatever the flags say, unlike the two optional
            // commands below.
            GEst.UI.Common.CollectionCommands parent1 = commands.Add("Модуль Администратора/Сервис");
            RaldaVia.Common.Process processOpenJournalOfAttachment = new RaldaVia.Common.Process(OpenAttachmentJournalProcessClient);
            parent1.Add(new GEst.UI.Common.MenuCommand("Журнал прикреплений", processOpenJournalOfAttachment));
            // Добавление в "Журналы" страниц ОМС.
            if (InsuredAttachmentOpenForm)
            {
                GEst.UI.Common.CollectionCommands collection = commands.Add("Журналы");
                // "Застрахованные(прикрепления)"
                GEst.UI.OpenFormSettings insuredSettings = new GEst.UI.OpenFormSettings
                {
                    Name = "Застрахованные(прикрепления)",
                    FormHandler = "IES.INSURED",
                    Context = Context
                };
                // The "IES.INSURED" handler matches a COMMAND_OPEN_FORM filter in GetTypeFilters.
                // The module's own Context is the value OnExecOnClient compares against when
                // choosing the insured form.
                collection.Add(new GEst.UI.Common.ButtonCommand(UI_Controlled.CreateOpenFormCommand(new GEst.UI.Common.MenuCommand(null, insuredSettings))));
            }
            if (AttachmentPacketUnload == true)
            {
                // The button runs the UnloadAttachment process, which is handled in the last case
                // of OnExecOnClient.
                commands.Add("ТулбарДляОператоров").Add(new GEst.UI.Common.MenuCommand("Выгрузка прикреплений XML", UnloadAttachment), "IES.Client", "IES.Client.Resources.ActualSizeHS.ico", GEst.UI.Common.SubmenuType.Image);
            }
        }

        public override List<TypeIdentifier> GetTypeFilters()
        {
            // Base filters are kept. The additions let the module receive its two own processes
            // and form-open requests for three entity types.
            List<TypeIdentifier> result = base.GetTypeFilters();
            result.Add(new TypeIdentifier(UnloadAttachment, null));
            result.Add(new TypeIdentifier(OpenAttachmentJournalProcessClient, null));

            result.Add(new TypeIdentifier("COMMAND_OPEN_FORM", "IES.ATTACHMENT_DATA_FILE"));
            result.Add(new TypeIdentifier("COMMAND_OPEN_FORM", "IES.ATTACHMENT_INFO_FILE"));
            result.Add(new TypeIdentifier("COMMAND_OPEN_FORM", "IES.INSURED"));

            return result;
        }

        public override void OnExecOnClient(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // eO stays null when the process object is not a VCObject. Then every type test below
            // fails, and COMMAND_OPEN_FORM opens nothing but still stays on the client.
            VCObject eO = null;
            if (process.Object is VCObject)
                eO = (VCObject)process.Object;

            switch (process.Name)
            {
                case OpenAttachmentJournalProcessClient:
                    GEst.UI.Common.EntityControlled.OpenForm(new AttachmentJournalForm(), false);
                    // Opens the journal directly and stops the process from going to the server.
                    process.SendOnServer = false;
                    return;

                case "COMMAND_OPEN_FORM":
                    GEst.UI.Common.IForm form;
                    string context = process.GetParameter("Context") as string;
                    ATTACHMENT_DATA_FILE attachmentDataFile = eO as ATTACHMENT_DATA_FILE;
                    if (attachmentDataFile != null)
                    {
                        form = new FindInsuredForm();
                        // Loads the insured data with the sipInsured retrieval mode before the
                        // mask lookup. If Insured is still null afterwards, no form is opened.
                        attachmentDataFile.UpdateObject(new GEst.Expression.DataRetrievalModeExpression(ATTACHMENT_DATA_FILE.sipInsured));
                        attachmentDataFile.GetInsuredByMask(false);

                        if (attachmentDataFile.Insured != null)
                        {
                            form.Data = attachmentDataFile.Insured;
                            // Only this branch opens its form directly. The other branches add a
                            // nested COMMAND_OPEN_FORM process that carries the form.
                            GEst.UI.Common.EntityControlled.OpenForm(form, true);
                        }
                    }
                    else
                    {
                        ATTACHMENT_INFO_FILE attachmentInfoFile = eO as ATTACHMENT_INFO_FILE;
                        if (attachmentInfoFile != null)
                        {
                            form = new AttachmentInfoFileForm();
                            form.ForceReadOnly = true;
                            form.Data = attachmentInfoFile;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                        }
                        else
                        {
                            INSURED insured = eO as INSURED;
                            if (insured != null)
                            {
                                // The two conditions are complementary. An insured record
                                // requested with no context or another context gets
                                // FindInsuredForm; one requested with exactly this module's
                                // Context gets FindAttachmentsInsuredForm. Both are forced modal.
                                if (string.IsNullOrEmpty(context) || !context.Equals(Context))
                                {
                                    form = new FindInsuredForm();
                                    process.SetParameterValue("ForceModal", true);
                                    form.Data = insured;
                                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                                }
                                else
                                if (!string.IsNullOrEmpty(context) && context.Equals(Context))
                                {
                                    form = new FindAttachmentsInsuredForm();
                                    process.SetParameterValue("ForceModal", true);
                                    form.Data = insured;
                                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                                }
                            }
                        }
                    }
                    process.SendOnServer = false;
                    return;

                case UnloadAttachment:
                    MassUnloadForm unloadAttachmentsForm = new MassUnloadForm("Выгрузка прикреплений за период");
                    // If neither the session value nor the app setting gives a non-empty path,
                    // SelectedPath is left unset.
                    var state = lastUnloadAttachmentPath ?? System.Configuration.ConfigurationManager.AppSettings?["UnloadAttachmentProcessPath"];
                    if (state != null && !string.IsNullOrEmpty(state))
                    {
                        unloadAttachmentsForm.SelectedPath = state;
                    }
                    if (unloadAttachmentsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // This keeps the folder only in the memory of the running process and is
                        // read back by the next export in the same session; it is not written to
                        // the configuration file.
                        lastUnloadAttachmentPath = unloadAttachmentsForm.SelectedPath;
                        // Carries the dialog's period as DateBegin and DateEnd, and runs with a
                        // progress indication showing the given message.
                        RaldaVia.Common.Process FrmpReportMassProduction = new RaldaVia.Common.Process("MassAttachmentUnload");
                        FrmpReportMassProduction.SetParameterValue("DateBegin", unloadAttachmentsForm.DateBegin);
                        FrmpReportMassProduction.SetParameterValue("DateEnd", unloadAttachmentsForm.DateEnd);
                        FrmpReportMassProduction.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");
                        // The output is looked up by the process itself in the map that Run
                        // returns. Anything other than a Hashtable becomes null, and then nothing
                        // is written.
                        var result = FrmpReportMassProduction.Run()[FrmpReportMassProduction] as System.Collections.Hashtable;
                        if (result != null && result.Count > 0)
                        {
                            // Проверка существования директории.
                            if (!System.IO.Directory.Exists(unloadAttachmentsForm.SelectedPath))
                            {
                                // The folder is created here because the chosen path may not exist
                                // yet.
                                System.IO.Directory.CreateDirectory(unloadAttachmentsForm.SelectedPath);
                            }
                            foreach (System.Collections.DictionaryEntry item in result)
                            {
                                // Each key becomes a file name under the chosen folder and each
                                // value its bytes. For example, key "a.xml" with folder "Out"
                                // gives "Out\a.xml". An existing file of the same name is
                                // overwritten.
                                System.IO.File.WriteAllBytes(System.IO.Path.Combine(unloadAttachmentsForm.SelectedPath, (string)item.Key), (byte[])item.Value);
                            }
                        }
                    }
                    // Also cleared when the dialog is cancelled or the result is empty.
                    process.SendOnServer = false;
                    return;
            }
        }

        /// <summary>
        /// An ATTACHMENT_INFO_FILE gets its parent registry commands plus the data-file open
        /// command. An INSURED gets the data-file command only when context equals this module's
        /// Context. Any other object adds nothing.
        /// </summary>
        public void AddInsuredPages(GEst.UI.Common.CollectionCommands collection, VCObject bo, string context, RaldaVia.Common.RequestType requestType)
        {
            if (bo is ATTACHMENT_INFO_FILE)
            {
                // добавляем команды открытия реестров ОМС родителя записи прикрепления, если она заполнена
                collection.AddCommandOpenRegistryOMS((bo as ATTACHMENT_INFO_FILE).rid_PARENT);

                collection.Add(ATTACHMENT_DATA_FILE.CreateOpenFormCommand());
            }

            if (bo is INSURED
                && !string.IsNullOrEmpty(context)
                && context.Equals(Context))
            {
                collection.Add(ATTACHMENT_DATA_FILE.CreateOpenFormCommand());
            }
        }
        #endregion
    }
}
