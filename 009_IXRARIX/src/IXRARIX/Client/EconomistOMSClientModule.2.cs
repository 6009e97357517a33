/*
 * Wires a client module for invoice registers into the application's menus and toolbar, then
 * handles the processes those commands start. InitializeModule reads feature flags and adds menu
 * entries. GetProcessKeys declares which process names and object types the module answers.
 * Prepare dispatches on the process name to run client-side work: unloading files to disk, opening
 * list and edit forms, or re-sending a temporary invoice for identification. DefineCommands adds
 * context commands for single objects based on the same flags, so InitializeModule must run before
 * those flags take effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using System.Windows.Forms;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using IXRARIX.Processes;


namespace IXRARIX.Client
{
    internal partial class EconomistOMSClientModule : ClientModuleBase, IContextCommandProvider
    {
        /// <summary>
        /// These names are used three ways: as menu process names in InitializeModule, as
        /// registered keys in GetProcessKeys, and as case labels in Prepare. Renaming one therefore
        /// needs all three places kept in step.
        /// </summary>
        const string UnloadSchetsProcessClient = "UnloadSchetsProcessClient", MassSchetActUnload = "MassSchetActUnload", MassReport = "MassReport", DoNewRegistrMain = "DoNewRegistrMain", SchetUnloadToDataBus = "SchetUnloadToDataBus";
        /// <summary>
        /// Static, so it is shared by every instance and stays true once any instance has been
        /// initialized. Nothing in the shown code resets it.
        /// </summary>
        static bool isLoaded;
        /// <summary>
        /// Each flag is true when its key is merely present in the features table, whatever value
        /// that key holds. Until InitializeModule runs, all are false.
        /// </summary>
        bool TempSchetListEnabled, TempSchetZpSendEnabled, SchetSmoRadioButton, SchetFilialRadioButton, SchetUnloadToDataBusEnabled;

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // A present key with a null value counts as absent, because the test is on the
            // looked-up value.
            TempSchetListEnabled = features["TempSchetListEnabled"] != null;
            TempSchetZpSendEnabled = features["TempSchetZpSendEnabled"] != null;
            SchetSmoRadioButton = features["SchetSmoRadioButton"] != null;
            SchetFilialRadioButton = features["SchetFilialRadioButton"] != null;
            SchetUnloadToDataBusEnabled = features["SchetUnloadToDataBusEnabled"] != null;
            isLoaded = true;

            // The Process objects below exist only to supply their Name to each CustomCommand, so
            // the menu command starts a process with that name. Prepare later handles it.
            RaldaVia.Commands.Commands ms = commands["Модуль Администратора/Сервис/Выгрузка"];
            Process unloadSchetProc = new Process(UnloadSchetsProcessClient);
            ms.Add(new CustomCommand("Выгрузка счетов-реестров", unloadSchetProc.Name));

            Process massSchetAct = new Process(MassSchetActUnload);
            ms.Add(new CustomCommand("Массовая выгрузка актов", massSchetAct.Name));

            Process massReport = new Process(MassReport);
            ms.Add(new CustomCommand("Массовая выгрузка отчетов", massReport.Name));

            RaldaVia.Commands.Commands collection = commands["Счета-реестры"];
            WorkingStatusList statusList = new WorkingStatusList();
            // This status filter is attached only to the territorial list below. The other
            // register lists get no StatusData.
            statusList.AddCondition(new EqualExpression(new GEst.Expression.StepString("SchetType"), new MetaObjectKey(693, "IES.SCHET", "SchetType")));
            OmsSchetSearchFormData data = new OmsSchetSearchFormData
            {
                Caption = "Счета-реестры",
                POID = "IES.OMS_SCHET",
                ContextKey = Context,
                ColorTypeName = "COLOR_TYPE",
                ColorTypeProperty = new BindingPropertyKey(SCHET.silSchetAct),
                StatusData = statusList,
                WithClosedExport = false,
                WithExpandControls = true
            };
            // The data object travels with the command and comes back as process.Object. The
            // "OpenReestrFormOms" case in Prepare uses it to build a ReestrListForm.
            collection.Add(RaldaVia.Client.UI.Command.CreateWithParameter("Территориальные счета-реестры", "OpenReestrFormOms", data));

            // A fresh data object is built for each list, so no list shares or changes another's
            // settings.
            data = new OmsSchetSearchFormData
            {
                Caption = "Диспансерные Счета-реестры",
                POID = "IES.DISP_SCHET",
                ContextKey = Context,
                ColorTypeName = "COLOR_TYPE",
                ColorTypeProperty = new BindingPropertyKey(SCHET.silSchetAct),
                WithClosedExport = false,
                WithExpandControls = true
            };
            collection.Add(RaldaVia.Client.UI.Command.CreateWithParameter("Еженедельные диспансерные счета-реестры", "OpenReestrFormOms", data));

            data = new OmsSchetSearchFormData
            {
                Caption = "Счета-реестры ФМО",
                POID = "IES.FMO_SCHET",
                ContextKey = Context,
                ColorTypeName = "COLOR_TYPE",
                ColorTypeProperty = new BindingPropertyKey(SCHET.silSchetAct),
                WithClosedExport = false,
                WithExpandControls = true
            };
            collection.Add(RaldaVia.Client.UI.Command.CreateWithParameter("Счета-реестры ФМО", "OpenReestrFormOms", data));

            data = new OmsSchetSearchFormData
            {
                Caption = "Еженедельные счета-реестры мониторинга тестирования(COVID-19)",
                POID = "IES.COVID_SCHET",
                ContextKey = Context,
                ColorTypeName = "COLOR_TYPE",
                ColorTypeProperty = new BindingPropertyKey(SCHET.silSchetAct),
                WithClosedExport = false,
                WithExpandControls = true
            };
            collection.Add(RaldaVia.Client.UI.Command.CreateWithParameter("Еженедельный счета-реестры мониторинга тестирования(COVID-19)", "OpenReestrFormOms", data));

            data = new OmsSchetSearchFormData
            {
                Caption = "Отчётные периоды реестров счетов",
                POID = "IES.SCHET_PERIOD",
                ContextKey = Context,
                WithClosedExport = false,
                WithExpandControls = true
            };
            // Reporting periods open through a plain list command rather than OpenReestrFormOms.
            // They also carry no colour settings.
            collection.Add(new OpenListCommand(data.Caption, data.POID));

            // Only with the TempSchetListEnabled feature is the temporary-register list added. Its
            // process key is registered in GetProcessKeys either way.
            if (TempSchetListEnabled)
            {
                data = new OmsSchetSearchFormData
                {
                    Caption = "Временные счета-реестры",
                    POID = "IES.TEMP_SCHET",
                    ContextKey = Context,
                    ColorTypeName = "COLOR_TYPE",
                    ColorTypeProperty = new BindingPropertyKey(SCHET.silSchetAct),
                    WithClosedExport = false,
                    WithExpandControls = true
                };
                collection.Add(RaldaVia.Client.UI.Command.CreateWithParameter("Временные счета-реестры", "OpenReestrFormOms", data));
            }

            RaldaVia.Commands.Commands toolBarCommands = commands["ТулбарДляОператоров"];
            // This feature is read directly from the table rather than kept in a field. The
            // toolbar button is added only when the key exists, and it starts the DoNewRegistrMain
            // case in Prepare.
            if (features[DoNewRegistrMain] != null)
            {
                toolBarCommands.AddCommand(RaldaVia.Client.UI.Command.Create("Загрузить счёт ОМС", DoNewRegistrMain), "IES.Client", "IES.Client.Resources.ActualSizeHS.ico", RaldaVia.Client.UI.CommandDisplayMode.ImageAndText);
            }
        }

        /// <summary>
        /// Static check of the shared isLoaded flag. It reports whether any instance of this module
        /// has been initialized.
        /// </summary>
        public static bool IsLoaded()
        {
            return isLoaded;
        }

        /// <summary>
        /// Extends the base list with the process names this module answers. A key with a data name
        /// limits it to that object type, and a null second argument leaves it unrestricted.
        /// Prepare's switch on process.Name must have a matching case for any key meant to do
        /// client work.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var channels = base.GetProcessKeys();
            channels.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.DISP_SCHET"));
            channels.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.COVID_SCHET"));
            channels.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET"));
            channels.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TEMP_SCHET"));
            channels.Add(new ProcessKey(SchetUnloadToDataBus, "IES.OMS_SCHET"));
            channels.Add(new ProcessKey("TempSchetZpSendEnabled", "IES.TEMP_SCHET"));
            channels.Add(new ProcessKey(DoNewRegistrMain, null));
            channels.Add(new ProcessKey(UnloadSchetsProcessClient, null));
            channels.Add(new ProcessKey(MassSchetActUnload, null));
            channels.Add(new ProcessKey(MassReport, null));
            channels.Add(new ProcessKey("OpenReestrFormOms", null));
            channels.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_PERIOD"));
            return channels;
        }

        /// <summary>
        /// Runs client-side logic before a process would go to the server. Every case sets
        /// SendOnServer to false, so these processes finish on the client. A name with no matching
        /// case leaves SendOnServer as it was.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");

            // Holds process.Object only when it is a BaseObject. For list commands it stays null.
            BaseObject omsSchet = null;
            if (process.Object is BaseObject)
            {
                omsSchet = (BaseObject)process.Object;
            }

            switch (process.Name)
            {
                case UnloadSchetsProcessClient:
                    UnloadSchetsForm unloadSchetForm = new UnloadSchetsForm();
                    if (unloadSchetForm.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog's period and the two target flags are passed to a separate
                        // server process. That process returns the file set written out below.
                        Process unloadSchetProc = new Process("UnloadSchetsProcess");
                        unloadSchetProc.SetParameterValue("DateBegin", unloadSchetForm.DateBegin);
                        unloadSchetProc.SetParameterValue("DateEnd", unloadSchetForm.DateEnd);
                        unloadSchetProc.SetParameterValue("IsSMO", unloadSchetForm.IsSMO);
                        unloadSchetProc.SetParameterValue("IsMO", unloadSchetForm.IsMO);
                        unloadSchetProc.SetIndicationMode(true, true, true, 1000, "Выгрузка счетов за период...");
                        // Run returns a lookup by process. "as" yields null when the entry is not
                        // a Hashtable, which skips the whole save step.
                        Hashtable result = unloadSchetProc.Run()[unloadSchetProc] as Hashtable;
                        if (result != null)
                        {
                            // The last folder used is read from AppSettings to preselect the
                            // dialog. It is then saved again after a successful choice.
                            FolderBrowserDialog dialog = new FolderBrowserDialog();
                            var savedPath = ConfigurationManager.AppSettings?["UnloadSchetsProcessPath"];
                            if (savedPath != null && !string.IsNullOrEmpty(savedPath)) dialog.SelectedPath = savedPath;
                            dialog.Description = "Укажите путь выгрузки";
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                // The chosen folder is saved in the exe's config (AppSettings itself
                                // is read-only; Remove first, as Add would join the values) and re-read.
                                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                                config.AppSettings.Settings.Remove("UnloadSchetsProcessPath");
                                config.AppSettings.Settings.Add("UnloadSchetsProcessPath", dialog.SelectedPath);
                                config.Save(ConfigurationSaveMode.Modified);
                                ConfigurationManager.RefreshSection("appSettings");
                                // The result maps each organisation to a table whose "FILES" entry
                                // maps a sub-key to a list of file-name and byte pairs. Both
                                // layouts below read this same data, so choosing both writes every
                                // file twice.
                                string path = dialog.SelectedPath;
                                if (unloadSchetForm.IsSMO)
                                {
                                    // Layout path\SMO\org\file, where the sub-key is ignored. For
                                    // org "A" with FILES {"X": [("f.xml", bytes)]}, this writes
                                    // path\SMO\A\f.xml. Equal file names under different sub-keys
                                    // of one org land in the same folder, and WriteAllBytes keeps
                                    // the last one.
                                    var currentpath = Path.Combine(path, "SMO");
                                    foreach (string org in result.Keys)
                                    {
                                        Hashtable orgHashtable = (Hashtable)result[org];
                                        var orgpath = Path.Combine(currentpath, org);
                                        if (!Directory.Exists(orgpath))
                                        {
                                            Directory.CreateDirectory(orgpath);
                                        }
                                        Hashtable files = (Hashtable)orgHashtable["FILES"];
                                        foreach (string pathkeys in files.Keys)
                                        {
                                            foreach (DictionaryEntry kvp in (List<DictionaryEntry>)files[pathkeys])
                                            {
                                                File.WriteAllBytes(Path.Combine(orgpath, (string)kvp.Key), (byte[])kvp.Value);
                                            }
                                        }
                                    }
                                }
                                if (unloadSchetForm.IsMO)
                                {
                                    // Layout path\MO\subkey\file, where the organisation is
                                    // ignored. The same example writes path\MO\X\f.xml, so files
                                    // from different orgs with one sub-key share a folder.
                                    var currentpath = Path.Combine(path, "MO");
                                    foreach (string org in result.Keys)
                                    {
                                        Hashtable files = (Hashtable)((Hashtable)result[org])["FILES"];
                                        foreach (string pathkeys in files.Keys)
                                        {
                                            var dpath = Path.Combine(currentpath, pathkeys);
                                            if (!Directory.Exists(dpath))
                                            {
                                                Directory.CreateDirectory(dpath);
                                            }
                                            foreach (DictionaryEntry kvp in (List<DictionaryEntry>)files[pathkeys])
                                            {
                                                File.WriteAllBytes(Path.Combine(dpath, (string)kvp.Key), (byte[])kvp.Value);
                                            }
                                        }
                                    }
                                }
                                // Shown after the writes whenever a folder was chosen, even if
                                // neither flag was set.
                                MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
               
                case DoNewRegistrMain:
                    // The new-register toolbar command opens the edit form for a new OMS_SCHET
                    // instance. That goes through the "COMMAND_OPEN_FORM" case, which for new
                    // registers loads a file rather than showing a form.
                    process.Add(new Process("COMMAND_OPEN_FORM", BaseObject.GetInstance("IES.OMS_SCHET", true)));
                    process.SendOnServer = false;
                    break;

                case MassSchetActUnload:
                    MassUnloadForm unload = new MassUnloadForm("Выгрузка актов за период");
                    if (unload.ShowDialog() == DialogResult.OK)
                    {
                        // Unlike the register unload, this result is a flat table of file name to
                        // bytes. Every file goes straight into the folder picked in the dialog.
                        Process massSchetAct = new Process("UnloadActsProcess");
                        massSchetAct.SetParameterValue("DateBegin", unload.DateBegin);
                        massSchetAct.SetParameterValue("DateEnd", unload.DateEnd);
                        massSchetAct.SetIndicationMode(true, true, true, 100, "Выгрузка актов за период...");
                        Hashtable result = massSchetAct.Run()[massSchetAct] as Hashtable;
                        // An empty or missing result writes nothing and shows no message. The
                        // target folder is created only when there is something to write.
                        if (result != null && result.Count > 0)
                        {
                            if (!Directory.Exists(unload.SelectedPath))
                            {
                                Directory.CreateDirectory(unload.SelectedPath);
                            }
                            foreach (DictionaryEntry pair in result)
                            {
                                File.WriteAllBytes(Path.Combine(unload.SelectedPath, (string)pair.Key), (byte[])pair.Value);
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                
                case MassReport:
                    MassUnloadForm unload1 = new MassUnloadForm("Выгрузка отчетов за период");
                    if (unload1.ShowDialog() == DialogResult.OK)
                    {
                        // Same flow as the act unload, only with a different server process. The
                        // result again maps file names directly to byte arrays.
                        Process massReport = new Process("MassReportUnload");
                        massReport.SetParameterValue("DateBegin", unload1.DateBegin);
                        massReport.SetParameterValue("DateEnd", unload1.DateEnd);
                        massReport.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");
                        Hashtable result = massReport.Run()[massReport] as Hashtable;
                        if (result != null && result.Count > 0)
                        {
                            if (!Directory.Exists(unload1.SelectedPath))
                            {
                                Directory.CreateDirectory(unload1.SelectedPath);
                            }
                            foreach (DictionaryEntry pair in result)
                            {
                                File.WriteAllBytes(Path.Combine(unload1.SelectedPath, (string)pair.Key), (byte[])pair.Value);
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;

                // Chooses the form by the object's data name. Any other data name, or a null
                // object, leaves form null, so no form is opened.
                case "COMMAND_OPEN_FORM":
                    IForm form = null;
                    if (omsSchet != null)
                    {
                        switch (omsSchet.DataName)
                        {
                            case "IES.OMS_SCHET":
                            case "IES.TEMP_SCHET":
                            case COVID_SCHET._Entity:
                            case "IES.DISP_SCHET":
                                // All four register data names are handled as OMS_SCHET here. The
                                // cast would throw for an object of that data name that is not
                                // one.
                                var schet = (OMS_SCHET)omsSchet;
                                // A new register is not edited in a form. It is removed from its
                                // Apartment and replaced by loading a user-chosen ZIP file, and
                                // since form stays null nothing opens.
                                if (omsSchet.IsNew)
                                {
                                    schet.Apartment?.Remove(schet);
                                    int schetType;
                                    // The type number passed to LoadSelectedFile comes from the
                                    // runtime type. DISP_SCHET gives 28, TEMP_SCHET gives 1, and
                                    // any other register gives 0. DISP_SCHET is tested first.
                                    if (omsSchet is DISP_SCHET)
                                        schetType = 28;
                                    else if (omsSchet is TEMP_SCHET)
                                        schetType = 1;
                                    else
                                        schetType = 0;
                                    Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip|Все файлы (*.*)|*.*", 0, schetType, false, true, null, null);
                                }
                                else
                                    form = new SchetForm();
                                break;
                            case "IES.SCHET_PERIOD":
                                form = new SchetPeriodForm();
                                var schetPeriod = (SCHET_PERIOD)omsSchet;
                                // A new period gets the current user, the local date and time, and
                                // IsClosed set before the form receives it. The form therefore
                                // starts with these values.
                                if (schetPeriod.IsNew)
                                {
                                    schetPeriod.User = LocalConfiguration.CurrentUser;
                                    schetPeriod.DateCreate.Value = LocalConfiguration.GetDateTime();
                                    schetPeriod.IsClosed.Value = true;
                                }
                                break;
                        }
                    }
                    if (form != null)
                    {
                        // Data is assigned before the nested open-form process is added, so the
                        // form has its object when it is shown.
                        form.Data = omsSchet;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;

                case "OpenReestrFormOms":
                    IForm omsForm = null;
                    // Only an OmsSchetSearchFormData object, as attached to the list commands in
                    // InitializeModule, produces a form. Anything else ends the case with nothing
                    // opened.
                    if (process.Object is OmsSchetSearchFormData) omsForm = new ReestrListForm((OmsSchetSearchFormData)process.Object);
                    if (omsForm != null)
                    {
                        omsForm.Data = omsSchet;
                        process.Add(new Process("COMMAND_OPEN_FORM", omsForm));
                    }
                    process.SendOnServer = false;
                    break;

                case "TempSchetZpSendEnabled":
                    // This name serves both as the feature key and as the process name used by the
                    // context command in DefineCommands. The cast assumes the command was offered
                    // only for TEMP_SCHET objects.
                    TEMP_SCHET temp = (TEMP_SCHET)process.Object;
                    // The close-info date is added to the fetched attributes and the object is
                    // reloaded. This makes the check below see current data rather than whatever
                    // was loaded before.
                    temp.FetchAttributes.Add(new GEst.Expression.Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate));
                    temp.Fetch(true);

                    // A register with a close date is refused with a message. The break then skips
                    // both identification steps.
                    if (temp.ReestrCloseInfo != null
                        && !temp.ReestrCloseInfo.CloseDate.IsNull)
                    {
                        MessageBox.Show("Счет закрыт!", "Ручная отправка запроса в ЦС");
                        process.SendOnServer = false;
                        break;
                    }
                    
                    // The request identification runs by primary key first. The identification
                    // process then runs on the same object as a SCHET, so the order is fixed here.
                    SchetReestrProcess.SchetZapIdentificationRun((Guid)omsSchet.PrimaryKey);
                    IdentificationProcess.Run((SCHET)process.Object);
                    process.SendOnServer = false;
                    

                    break;
            }
        }

        /// <summary>
        /// Offers per-object context commands whose process names match keys in GetProcessKeys.
        /// Each command is added only when its feature flag was set in InitializeModule.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is TEMP_SCHET && TempSchetZpSendEnabled)
            {
                // This starts the "TempSchetZpSendEnabled" case in Prepare for the chosen
                // temporary register.
                collection.AddToAll(ProcessCommand.CreateForObject("Повторно отправить в ФФОМС", "TempSchetZpSendEnabled"), null, null);
            }
            if (bo is OMS_SCHET && SchetUnloadToDataBusEnabled)
            {
                // Offered for OMS_SCHET objects. Its key is registered in GetProcessKeys against
                // IES.OMS_SCHET.
                collection.AddToAll(ProcessCommand.CreateForObject("Выгрузить счет в ТФОМС", SchetUnloadToDataBus), null, null);
            }
        }
    }
}
