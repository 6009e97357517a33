/*
 * Builds the client menus for OMS bill-registers and handles the commands they raise.
 * CreateUserInterface reads feature flags from the features table, adds the admin unload items,
 * the register list items and an optional toolbar button, and sets the static isLoaded flag that
 * IsLoaded reports. GetTextClassifyRelations pairs the same command names with entity class names.
 * ClientCall switches on process.Name: unload commands show a dialog, run a named process and
 * write the returned byte arrays to disk, while open-form commands build a form and queue it as a
 * child process. AddCommandCollectionItems adds per-object commands gated by the flags that
 * CreateUserInterface sets.
 */
using System;
using System.IO;

using System.Collections;
using System.Collections.Generic;

using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Common;
using RaldaVia.Expressions;

using IXRARIX.Entities;
using IXRARIX.Processes;

using GEst.UI.Common;

namespace IXRARIX.Client
{
    partial class EconomistOMSClientModule : ClientModuleBase, IUserInterfaceComponent
    {
        public override void CreateUserInterface(MMenus commands, Hashtable features)
        {
            // A flag is on when the features table holds a non-null value under the property's own
            // name. A Hashtable returns null for a missing key, so an absent feature reads as off.
            TempSchetListEnabled = features[nameof(TempSchetListEnabled)] != null;
            TempSchetZpSendEnabled = features[nameof(TempSchetZpSendEnabled)] != null;
            SchetSmoRadioButton = features[nameof(SchetSmoRadioButton)] != null;
            SchetFilialRadioButton = features[nameof(SchetFilialRadioButton)] != null;

            SchetUnloadToDataBusEnabled = features[nameof(SchetUnloadToDataBusEnabled)] != null;

            // The static field behind IsLoaded is set to true here and nowhere else in this code.
            isLoaded = true;
            MMenus administratorModuleMenu = commands["Модуль Администратора/Сервис/Выгрузка"];
            
            // Each admin item wraps a constant process name. ClientCall matches that same constant
            // in its switch when the item is chosen.
            RaldaVia.Common.Process unloadSchetsProcess = new RaldaVia.Common.Process(UnloadSchetsProcessClient);
            administratorModuleMenu.Add(new MenuItem("Выгрузка счетов-реестров", unloadSchetsProcess));

            RaldaVia.Common.Process massSchetActUnload = new RaldaVia.Common.Process(MassSchetActUnload);
            administratorModuleMenu.Add(new MenuItem("Массовая выгрузка актов", massSchetActUnload));

            RaldaVia.Common.Process massReport = new RaldaVia.Common.Process(MassReport);
            administratorModuleMenu.Add(new MenuItem("Массовая выгрузка отчетов", massReport));

            MMenus reestr = commands["Счета-реестры"];

            // A fresh Parameters object is made for every list. Settings given to one list, such
            // as SchetTypeWhere below, therefore never carry into the lists built after it.
            ReestrListForm.Parameters reestrListFormParameters = new ReestrListForm.Parameters();
            reestrListFormParameters.Caption = "Счета-реестры";
            reestrListFormParameters.ClassName = "IXRARIX.OMS_SCHET";
            reestrListFormParameters.Context = Context;
            reestrListFormParameters.ColorProperty = "COLOR_TYPE";
            // Every bill list except the period list shares the same COLOR_TYPE property and the
            // silSchetAct colour rule.
            reestrListFormParameters.ColorRule = new ExpressionItem(SCHET.silSchetAct);
            Where schetTypeWhere = new Where();
            // Only the territorial list gets a SchetType filter, the classifier value 693 of
            // "IXRARIX.SCHET"/"SchetType". The other lists set no SchetTypeWhere.
            schetTypeWhere.Add(new Equal(SCHET.sichSchetType, new ClassifierValue(693, "IXRARIX.SCHET", "SchetType")));
            reestrListFormParameters.SchetTypeWhere = schetTypeWhere;
            reestrListFormParameters.UseContext = false;
            reestrListFormParameters.UseSelect = true;

            // The item carries the command name "OpenReestrFormOms". ClientCall's branch for that
            // name only builds a ReestrListForm when process.Object is a
            // ReestrListForm.Parameters.
            reestr.Add(EconomistMainClientModule.ShowListForm(MenuItem.CreateListItem("Территориальные счета-реестры", "OpenReestrFormOms", reestrListFormParameters)));

            reestrListFormParameters = new ReestrListForm.Parameters();
            reestrListFormParameters.Caption = "Диспансерные Счета-реестры";
            reestrListFormParameters.ClassName = "IXRARIX.DISP_SCHET";
            reestrListFormParameters.Context = Context;
            reestrListFormParameters.ColorProperty = "COLOR_TYPE";
            reestrListFormParameters.ColorRule = new ExpressionItem(SCHET.silSchetAct);
            reestrListFormParameters.UseContext = false;
            reestrListFormParameters.UseSelect = true;

            reestr.Add(EconomistMainClientModule.ShowListForm(MenuItem.CreateListItem("Еженедельные диспансерные счета-реестры", "OpenReestrFormOms", reestrListFormParameters)));

            reestrListFormParameters = new ReestrListForm.Parameters();
            reestrListFormParameters.Caption = "Счета-реестры ФМО";
            reestrListFormParameters.ClassName = "IXRARIX.FMO_SCHET";
            reestrListFormParameters.Context = Context;
            reestrListFormParameters.ColorProperty = "COLOR_TYPE";
            reestrListFormParameters.ColorRule = new ExpressionItem(SCHET.silSchetAct);
            reestrListFormParameters.UseContext = false;
            reestrListFormParameters.UseSelect = true;

            reestr.Add(EconomistMainClientModule.ShowListForm(MenuItem.CreateListItem("Счета-реестры ФМО", "OpenReestrFormOms", reestrListFormParameters)));

            reestrListFormParameters = new ReestrListForm.Parameters();
            reestrListFormParameters.Caption = "Еженедельные счета-реестры мониторинга тестирования(COVID-19)";
            reestrListFormParameters.ClassName = "IXRARIX.COVID_SCHET";
            reestrListFormParameters.Context = Context;
            reestrListFormParameters.ColorProperty = "COLOR_TYPE";
            reestrListFormParameters.ColorRule = new ExpressionItem(SCHET.silSchetAct);
            reestrListFormParameters.UseContext = false;
            reestrListFormParameters.UseSelect = true;

            reestr.Add(EconomistMainClientModule.ShowListForm(MenuItem.CreateListItem("Еженедельный счета-реестры мониторинга тестирования(COVID-19)", "OpenReestrFormOms", reestrListFormParameters)));

            reestrListFormParameters = new ReestrListForm.Parameters();
            reestrListFormParameters.Caption = "Отчётные периоды реестров счетов";
            reestrListFormParameters.ClassName = "IXRARIX.SCHET_PERIOD";
            reestrListFormParameters.Context = Context;
            reestrListFormParameters.UseContext = false;
            reestrListFormParameters.UseSelect = true;

            // The period list uses MenuItem.FromParameters instead of the "OpenReestrFormOms"
            // command and has no colour rule. GetTextClassifyRelations maps COMMAND_OPEN_FORM to
            // this class, and ClientCall has a SCHET_PERIOD case that opens SchetPeriodForm.
            reestr.Add(MenuItem.FromParameters(reestrListFormParameters));

            // The temporary-bill list appears only when the TempSchetListEnabled feature was
            // present above.
            if (TempSchetListEnabled)
            {
                reestrListFormParameters = new ReestrListForm.Parameters();
                reestrListFormParameters.Caption = "Временные счета-реестры";
                reestrListFormParameters.ClassName = "IXRARIX.TEMP_SCHET";
                reestrListFormParameters.Context = Context;
                reestrListFormParameters.ColorProperty = "COLOR_TYPE";
                reestrListFormParameters.ColorRule = new ExpressionItem(SCHET.silSchetAct);
                reestrListFormParameters.UseContext = false;
                reestrListFormParameters.UseSelect = true;

                reestr.Add(EconomistMainClientModule.ShowListForm(MenuItem.CreateListItem("Временные счета-реестры", "OpenReestrFormOms", reestrListFormParameters)));
            }

            MMenus toolBarForOperators = commands["ТулбарДляОператоров"];
            // Unlike the flags above, this looks up the features table by the value of the
            // DoNewRegistrMain constant, not by a nameof. The same value is the command name that
            // ClientCall handles by opening a new OMS_SCHET.
            if (features[DoNewRegistrMain] != null)
            {
                toolBarForOperators.Add(new MenuItem("Загрузить счёт ОМС", DoNewRegistrMain), "IXRARIX.Client", "IXRARIX.Client.Resources.ActualSizeHS.ico", IconImages.Templates);
            }
        }

        public static bool IsLoaded()
        {
            return isLoaded;
        }

        /// <summary>
        /// Extends the base list with pairs of a command name and an entity class name. A null
        /// class is used for commands that are not tied to a class, such as the admin unload
        /// processes and the list-opening command.
        /// </summary>
        public override List<EntityTextClassRelation> GetTextClassifyRelations()
        {
            List<EntityTextClassRelation> relations = base.GetTextClassifyRelations();

            relations.Add(new EntityTextClassRelation("COMMAND_OPEN_FORM", "IXRARIX.DISP_SCHET"));
            relations.Add(new EntityTextClassRelation("COMMAND_OPEN_FORM", "IXRARIX.COVID_SCHET"));
            relations.Add(new EntityTextClassRelation("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET"));
            relations.Add(new EntityTextClassRelation("COMMAND_OPEN_FORM", "IXRARIX.TEMP_SCHET"));
            relations.Add(new EntityTextClassRelation(SchetUnloadToDataBus, "IXRARIX.OMS_SCHET"));
            relations.Add(new EntityTextClassRelation(nameof(TempSchetZpSendEnabled), "IXRARIX.TEMP_SCHET"));

            relations.Add(new EntityTextClassRelation(DoNewRegistrMain, null));
            relations.Add(new EntityTextClassRelation(UnloadSchetsProcessClient, null));
            relations.Add(new EntityTextClassRelation(MassSchetActUnload, null));
            relations.Add(new EntityTextClassRelation(MassReport, null));
            relations.Add(new EntityTextClassRelation("OpenReestrFormOms", null));
            relations.Add(new EntityTextClassRelation("COMMAND_OPEN_FORM", "IXRARIX.SCHET_PERIOD"));

            return relations;
        }

        public override void ClientCall(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");

            // Stays null when process.Object is some other type, such as the list parameters that
            // come with OpenReestrFormOms.
            SchetActBase schetActBaseObject = null;
            if (process.Object is SchetActBase)
            {
                schetActBaseObject = (SchetActBase)process.Object;
            }
            
            switch (process.Name)
            {
                case UnloadSchetsProcessClient:
                    // The unload runs only if the dialog returns OK. Its dates and the IsSMO/IsMO
                    // choices are passed to "UnloadSchetsProcess" as parameters named after the
                    // form properties.
                    UnloadSchetsForm unloadSchetsForm = new UnloadSchetsForm();

                    if (unloadSchetsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        RaldaVia.Common.Process unloadSchetsProcess = new RaldaVia.Common.Process("UnloadSchetsProcess");
                        unloadSchetsProcess.SetParameterValue(nameof(unloadSchetsForm.DateBegin), unloadSchetsForm.DateBegin);
                        unloadSchetsProcess.SetParameterValue(nameof(unloadSchetsForm.DateEnd), unloadSchetsForm.DateEnd);
                        unloadSchetsProcess.SetParameterValue(nameof(unloadSchetsForm.IsSMO), unloadSchetsForm.IsSMO);
                        unloadSchetsProcess.SetParameterValue(nameof(unloadSchetsForm.IsMO), unloadSchetsForm.IsMO);
                        unloadSchetsProcess.SetIndicationMode(true, true, true, 1000, "Выгрузка счетов за период...");
                        // Запускаем процесс со всеми параметрами из формы
                        Hashtable unloadFiles = unloadSchetsProcess.Run()[unloadSchetsProcess] as Hashtable;
                        if (unloadFiles != null) // Если есть параметры которые вернул процесс
                        {
                            // The result is expected to nest like this: an outer key maps to a
                            // Hashtable whose "FILES" entry maps each SchetType to a List of
                            // DictionaryEntry pairs, each a file name and its bytes. Any other
                            // result type gives null here, and then nothing is written.
                            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                            // The folder chosen last time is read from appSettings, so the dialog
                            // opens there. When the setting is missing, the dialog keeps its
                            // default folder.
                            string path = System.Configuration.ConfigurationManager.AppSettings?["UnloadSchetsProcessPath"];

                            if (path != null && !String.IsNullOrEmpty(path))
                            {
                                folderDialog.SelectedPath = path;
                            }

                            folderDialog.Description = "Укажите путь выгрузки";
                            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                try
                                {
                                    System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                                    // Removing the key before adding it replaces the stored
                                    // folder, because calling Add alone on an existing key does
                                    // not overwrite its value. RefreshSection makes the next
                                    // AppSettings read see the new path.
                                    config.AppSettings.Settings.Remove("UnloadSchetsProcessPath");
                                    config.AppSettings.Settings.Add("UnloadSchetsProcessPath", folderDialog.SelectedPath);
                                    config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                                    System.Configuration.ConfigurationManager.RefreshSection("appSettings");
                                }
                                catch (System.Configuration.ConfigurationErrorsException)
                                {
                                    // The folder is not remembered when the configuration file cannot be written.
                                }

                                String mainPath = folderDialog.SelectedPath;

                                // IsSMO and IsMO can both be set, and then the same data is
                                // written twice in two layouts. For example, outer key "K",
                                // SchetType "T" and file "a" become SMO/K/a here and MO/T/a in the
                                // MO branch.
                                if (unloadSchetsForm.IsSMO)
                                {
                                    String smoPath = Path.Combine(mainPath, "SMO");

                                    foreach (string Smo in unloadFiles.Keys)
                                    {
                                        Hashtable nhSchetFizData = (Hashtable)unloadFiles[Smo];

                                        
                                        // In the SMO layout, the outer key names the folder and
                                        // the SchetType plays no part in the path.
                                        String SmoPath = Path.Combine(smoPath, Smo);

                                        if (!Directory.Exists(SmoPath))
                                        {
                                            // CreateDirectory also creates the missing SMO parent
                                            // folder, so that folder needs no separate step.
                                            Directory.CreateDirectory(SmoPath);
                                        }

                                        Hashtable SmoValues = (Hashtable)nhSchetFizData["FILES"];

                                        foreach (string SchetType in SmoValues.Keys)
                                        {
                                            foreach (DictionaryEntry file in (List<DictionaryEntry>)SmoValues[SchetType])
                                            {
                                                // File.WriteAllBytes replaces any existing file of
                                                // the same name in the target folder.
                                                File.WriteAllBytes(Path.Combine(SmoPath, (string)file.Key), (Byte[])file.Value);
                                            }
                                        }

                                    }
                                }
                                if (unloadSchetsForm.IsMO)
                                {
                                    String moPath = Path.Combine(mainPath, "MO");

                                    foreach (string MO in unloadFiles.Keys)
                                    {
                                        Hashtable nhSchetFizData = (Hashtable)unloadFiles[MO];
                                        Hashtable Values = (Hashtable)nhSchetFizData["FILES"];
                                        foreach (string SchetType in Values.Keys)
                                        {

                                            List<DictionaryEntry> files = (List<DictionaryEntry>)Values[SchetType];

                                            // In the MO layout, only the SchetType names the
                                            // folder under MO. Files from every outer key that
                                            // share a SchetType end up in one folder.
                                            var name = Path.Combine(moPath, SchetType);

                                            if (!Directory.Exists(name))
                                            {
                                                Directory.CreateDirectory(name);
                                            }

                                            foreach (DictionaryEntry file in files)
                                            {
                                                File.WriteAllBytes(Path.Combine(name, (string)file.Key), (Byte[])file.Value);
                                            }
                                        }

                                    }
                                }
                                System.Windows.Forms.MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                    }

                    // The command is kept on the client whether the dialogs were confirmed or
                    // cancelled.
                    process.SendOnServer = false;
                    break;
                case DoNewRegistrMain:
                    // Creates a new OMS_SCHET entity and queues a process that opens a form for
                    // it. No data goes to the server from this branch.
                    process.Add(ProcessFactory.CreateOpenFormProcess(SchetActBase.CreateEntity("IXRARIX.OMS_SCHET", true)));
                    process.SendOnServer = false;
                    break;
                case MassSchetActUnload:
                    // Acts and reports follow one pattern. The result is a flat Hashtable of file
                    // names and bytes, written into the folder picked on the form.
                    MassUnloadForm massSchetActUnloadForm = new MassUnloadForm("Выгрузка актов за период");
                    if (massSchetActUnloadForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        RaldaVia.Common.Process massSchetActUnloadProcess = new RaldaVia.Common.Process("UnloadActsProcess");
                        massSchetActUnloadProcess.SetParameterValue(nameof(massSchetActUnloadForm.DateBegin), massSchetActUnloadForm.DateBegin);
                        massSchetActUnloadProcess.SetParameterValue(nameof(massSchetActUnloadForm.DateEnd), massSchetActUnloadForm.DateEnd);
                        massSchetActUnloadProcess.SetIndicationMode(true, true, true, 100, "Выгрузка актов за период...");
                        Hashtable processResult = massSchetActUnloadProcess.Run()[massSchetActUnloadProcess] as Hashtable;

                        // An empty or null result writes nothing and does not create the target
                        // folder. No completion message is shown in this branch.
                        if (processResult != null && processResult.Count > 0)
                        {
                            if (!Directory.Exists(massSchetActUnloadForm.SelectedPath))
                            {
                                Directory.CreateDirectory(massSchetActUnloadForm.SelectedPath);
                            }

                            foreach (DictionaryEntry file in processResult)
                            {
                                File.WriteAllBytes(Path.Combine(massSchetActUnloadForm.SelectedPath, (string)file.Key), (Byte[])file.Value);
                            }
                        }
                    }

                    process.SendOnServer = false;
                    break;
                case MassReport:
                    // Works like the act unload above, but runs the "MassReportUnload" process.
                    MassUnloadForm massReportUnloadForm = new MassUnloadForm("Выгрузка отчетов за период");
                    if (massReportUnloadForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        RaldaVia.Common.Process massReportUnloadProcess = new RaldaVia.Common.Process("MassReportUnload");
                        massReportUnloadProcess.SetParameterValue(nameof(massReportUnloadForm.DateBegin), massReportUnloadForm.DateBegin);
                        massReportUnloadProcess.SetParameterValue(nameof(massReportUnloadForm.DateEnd), massReportUnloadForm.DateEnd);
                        massReportUnloadProcess.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");
                        Hashtable processResult = massReportUnloadProcess.Run()[massReportUnloadProcess] as Hashtable;

                        if (processResult != null && processResult.Count > 0)
                        {
                            if (!Directory.Exists(massReportUnloadForm.SelectedPath))
                            {
                                Directory.CreateDirectory(massReportUnloadForm.SelectedPath);
                            }

                            foreach (DictionaryEntry file in processResult)
                            {
                                File.WriteAllBytes(Path.Combine(massReportUnloadForm.SelectedPath, (string)file.Key), (Byte[])file.Value);
                            }
                        }
                    }

                    process.SendOnServer = false;
                    break;
                case "COMMAND_OPEN_FORM":
                    IForm form = null;
                    if (schetActBaseObject != null)
                    {
                        // The branch is chosen by the entity's class name, not by its runtime
                        // type. Class names outside the cases below leave form null, so no form is
                        // queued.
                        String className = schetActBaseObject.GetEntityClass().GetName();
                        switch (className)
                        {
                            case "IXRARIX.OMS_SCHET":
                            case "IXRARIX.TEMP_SCHET":
                            case "IXRARIX.COVID_SCHET":
                            case "IXRARIX.DISP_SCHET":
                                OMS_SCHET omsSchet = (OMS_SCHET)schetActBaseObject;
                                // A new bill opens no form. Its status is updated first, and then
                                // a ZIP file is picked and loaded with a template id chosen by
                                // runtime type: DISP_SCHET gets 28, TEMP_SCHET gets 1, and all
                                // others get 0. DISP_SCHET is tested first, so it wins when both
                                // checks would match.
                                if (schetActBaseObject.IsNew())
                                {
                                    omsSchet.UpdateSchetStatusFLCProcess();
                                    int templateId = 0;
                                    if (schetActBaseObject is DISP_SCHET)
                                    {
                                        templateId = 28;
                                    }
                                    else if (schetActBaseObject is TEMP_SCHET)
                                    {
                                        templateId = 1;
                                    }
                                    else 
                                    {
                                        templateId = 0;
                                    }

                                    Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip|Все файлы (*.*)|*.*", 0, templateId, false, true, null, null);
                                }
                                else
                                {
                                    // An existing bill opens in SchetForm. Its Data is set after
                                    // the switch.
                                    form = new SchetForm();
                                }
                                break;
                            case "IXRARIX.SCHET_PERIOD":
                                form = new SchetPeriodForm();
                                SCHET_PERIOD obj = (SCHET_PERIOD)schetActBaseObject;
                                // A new period is filled with the current user, the current date
                                // from LocalConfiguration and IsClosed set to true before its form
                                // is shown.
                                if (obj.IsNew())
                                {
                                    obj.User = (USERS)LocalConfiguration.CurrentUser.Select(null);
                                    obj.DateCreate.Value = LocalConfiguration.GetDateTime();
                                    obj.IsClosed.Value = true;
                                }
                                break;
                        }
                    }

                    if(form != null)
                    {
                        form.Data = schetActBaseObject;
                        // The form travels in a child process that takes the current process's
                        // name.
                        process.Add(new RaldaVia.Common.Process(process.Name, form));
                    }
                    process.SendOnServer = false;
                    break;
                case "OpenReestrFormOms":
                    IForm commandForm = null;
                    if (process.Object is ReestrListForm.Parameters)
                    {
                        // The list form is built from the parameters that the list menu item
                        // passed as process.Object.
                        commandForm = new ReestrListForm((ReestrListForm.Parameters)process.Object);
                    }
                    if(commandForm != null)
                    {
                        // schetActBaseObject was taken from the same process.Object, which holds
                        // the parameters object in this branch. The child process is named
                        // COMMAND_OPEN_FORM.
                        commandForm.Data = schetActBaseObject;
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", commandForm));
                    }
                    process.SendOnServer = false;
                    break;
                case nameof(TempSchetZpSendEnabled):
                    {
                        // The cast expects a TEMP_SCHET. AddCommandCollectionItems offers this
                        // command only for TEMP_SCHET objects.
                        TEMP_SCHET schetTemp = (TEMP_SCHET)process.Object;
                        // The close date is added as a path expression and loaded first, so the
                        // check below sees the stored value and not what the client object held
                        // before.
                        schetTemp.Add(new ExpressionItem(new GEst.Expression.Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate)));
                        schetTemp.Load();

                        if (schetTemp.ReestrCloseInfo != null && !schetTemp.ReestrCloseInfo.CloseDate.IsNull())
                        {
                            // A bill with a close date gets a message, and the branch returns
                            // before any identification runs.
                            System.Windows.Forms.MessageBox.Show("Счет закрыт!", "Ручная отправка запроса в ЦС");
                            process.SendOnServer = false;
                            return;
                        }

                        // Identification by the bill's id runs first. IdentificationProcess then
                        // runs on the same object treated as a SCHET.
                        SchetReestrProcess.SchetZapIdentificationRun((Guid)schetActBaseObject.GetId());
                        IdentificationProcess.Run(process.Object as SCHET);
                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        public void AddCommandCollectionItems(MMenus collection, SchetActBase bo, String context, SCHET.DirectionEnum requestType)
        {
            // context and requestType are not read. Each command appears only when the object's
            // type matches and its feature flag from CreateUserInterface is on.
            if (bo is TEMP_SCHET && TempSchetZpSendEnabled)
            {
                collection.Add(MenuItem.CreateCommand("Повторно отправить в ФФОМС", nameof(TempSchetZpSendEnabled)), null, null);
            }

            if (bo is OMS_SCHET && SchetUnloadToDataBusEnabled)
            {
                // SchetUnloadToDataBus is paired with OMS_SCHET in GetTextClassifyRelations, and
                // ClientCall has no case for it.
                collection.Add(MenuItem.CreateCommand("Выгрузить счет в ТФОМС", SchetUnloadToDataBus), null, null);
            }
        }
    }
}
