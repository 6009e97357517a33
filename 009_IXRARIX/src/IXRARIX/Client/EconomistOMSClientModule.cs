/*
 * Adds the account-register (счета-реестры) screens and bulk unload tools to a client shell, and
 * drives them through named processes. LoadModule reads feature flags from the features table and
 * registers menu and toolbar commands, each bound to a process name or to a СreateSchetCommand
 * routed through "OpenReestrFormOms". GetCommandsFromServerModule lists those same names, paired
 * with a table name where a form belongs to one table. LoadObjects dispatches an incoming process
 * by name: it shows dialogs or forms, writes unloaded files to disk and clears SendOnServer in
 * every case it handles. DefineCommands adds per-object commands that depend on the flags
 * LoadModule sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IXRARIX.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using GEst.Common;
using GEst.EntityModel;
using GEst.Expression;
using GEst.Processes.UI;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Common;
using RaldaVia.Entities.Client;
using RaldaVia.Client.UserInterface;
using Path = GEst.Expression.Path;

namespace IXRARIX.Client
{
    partial class EconomistOMSClientModule : ClientModuleBase, IClientModuleApi
    {
        /// <summary>
        /// Reads the feature flags first, because the temporary register entry below depends on
        /// TempSchetListEnabled. It then adds three unload processes under the admin service menu,
        /// one list entry per register table in a new "Счета-реестры" collection, and an optional
        /// operator toolbar button.
        /// </summary>
        public override void LoadModule(ICommandCollection commands, Hashtable features)
        {

            // A flag is on when the features table holds any non-null value under the flag's own
            // property name. A Hashtable returns null for a missing key, so an absent feature
            // stays off. For example, a features table holding "TempSchetListEnabled" with any
            // value makes the temporary register list appear below.
            TempSchetListEnabled = features[nameof(TempSchetListEnabled)] != null;
            TempSchetZpSendEnabled = features[nameof(TempSchetZpSendEnabled)] != null;
            SchetSmoRadioButton = features[nameof(SchetSmoRadioButton)] != null;
            SchetFilialRadioButton = features[nameof(SchetFilialRadioButton)] != null;
            SchetUnloadToDataBusEnabled = features[nameof(SchetUnloadToDataBusEnabled)] != null;

            // Read back through the static IsLoaded, so other code can tell whether this method
            // has run.
            isLoaded = true;

            // The result is used without a null check, so this path must already exist in the
            // incoming collection. The three commands below are added to it.
            ICommandCollection commandPath = commands.GetItem("Модуль Администратора/Сервис/Выгрузка");
            
            // Each Process is named by a constant that LoadObjects switches on, so choosing the
            // menu entry reaches the matching case there.
            var unloadSchetsCommand = new Process(UnloadSchetsProcessClient);
            commandPath.Add(new Command("Выгрузка счетов-реестров", unloadSchetsCommand));

            var massActsUnloadCommand = new Process(MassSchetActUnload);
            commandPath.Add(new Command("Массовая выгрузка актов", massActsUnloadCommand));

            var massReportUnloadCommand = new Process(MassReport);
            commandPath.Add(new Command("Массовая выгрузка отчетов", massReportUnloadCommand));

            ICommandCollection commandCollection = commands.AddCollection("Счета-реестры");

            // Each register entry gets its own СreateSchetCommand instance. Settings such as the
            // AdditionalInfo set for the territorial list therefore do not carry over to the later
            // entries.
            СreateSchetCommand c1 = new СreateSchetCommand();
            c1.CommandName = "Счета-реестры";
            c1.TableName = "IXRARIX.OMS_SCHET";
            c1.Context = Context;
            c1.BackgroundColorAttr = "COLOR_TYPE";
            c1.Filter = new OperatorExpression(SCHET.silSchetAct);

            // Only the territorial register list gets this lookup, which links the schet-type
            // field to the SchetType path. The other lists leave AdditionalInfo unset.
            LookupConfiguration lookupConfiguration = new LookupConfiguration();
            lookupConfiguration.Add(new PathLink(SCHET.sichSchetType, new Path(693, "IXRARIX.SCHET", "SchetType")));

            c1.AdditionalInfo = lookupConfiguration;
            c1.ShowUnitedListButton = false;
            c1.ShowCreateRegistryFromXMLButton = true;

            // The command name "OpenReestrFormOms" sends opening to the matching LoadObjects case,
            // which builds a ReestrListForm from c1.
            commandCollection.Add(CommandExtensions.Prepare(Command.Create("Территориальные счета-реестры", "OpenReestrFormOms", c1)));

            c1 = new СreateSchetCommand();
            c1.CommandName = "Диспансерные Счета-реестры";
            c1.TableName = "IXRARIX.DISP_SCHET";
            c1.Context = Context;
            c1.BackgroundColorAttr = "COLOR_TYPE";
            c1.Filter = new OperatorExpression(SCHET.silSchetAct);
            c1.ShowUnitedListButton = false;
            c1.ShowCreateRegistryFromXMLButton = true;

            commandCollection.Add(CommandExtensions.Prepare(Command.Create("Еженедельные диспансерные счета-реестры", "OpenReestrFormOms", c1)));

            c1 = new СreateSchetCommand();
            c1.CommandName = "Счета-реестры ФМО";
            c1.TableName = "IXRARIX.FMO_SCHET";
            c1.Context = Context;
            c1.BackgroundColorAttr = "COLOR_TYPE";
            c1.Filter = new OperatorExpression(SCHET.silSchetAct);
            c1.ShowUnitedListButton = false;
            c1.ShowCreateRegistryFromXMLButton = true;

            commandCollection.Add(CommandExtensions.Prepare(Command.Create("Счета-реестры ФМО", "OpenReestrFormOms", c1)));

            c1 = new СreateSchetCommand();
            c1.CommandName = "Еженедельные счета-реестры мониторинга тестирования(COVID-19)";
            c1.TableName = "IXRARIX.COVID_SCHET";
            c1.Context = Context;
            c1.BackgroundColorAttr = "COLOR_TYPE";
            c1.Filter = new OperatorExpression(SCHET.silSchetAct);
            c1.ShowUnitedListButton = false;
            c1.ShowCreateRegistryFromXMLButton = true;

            commandCollection.Add(CommandExtensions.Prepare(Command.Create("Еженедельный счета-реестры мониторинга тестирования(COVID-19)", "OpenReestrFormOms", c1)));


            // Unlike the register entries, the period list sets no background colour attribute and
            // no filter.
            c1 = new СreateSchetCommand();
            c1.CommandName = "Отчётные периоды реестров счетов";
            c1.TableName = "IXRARIX.SCHET_PERIOD";
            c1.Context = Context;
            c1.ShowUnitedListButton = false;
            c1.ShowCreateRegistryFromXMLButton = true;
            // Reporting periods use the plain table command rather than OpenReestrFormOms, so they
            // open through COMMAND_OPEN_FORM with IXRARIX.SCHET_PERIOD.
            commandCollection.Add(Command.PrepareTableCommand(c1));

            // The temporary register list is added only when the TempSchetListEnabled feature is
            // present.
            if (TempSchetListEnabled)
            {
                c1 = new СreateSchetCommand();
                c1.CommandName = "Временные счета-реестры";
                c1.TableName = "IXRARIX.TEMP_SCHET";
                c1.Context = Context;
                c1.BackgroundColorAttr = "COLOR_TYPE";
                c1.Filter = new OperatorExpression(SCHET.silSchetAct);
                c1.ShowUnitedListButton = false;
                c1.ShowCreateRegistryFromXMLButton = true;

                commandCollection.Add(CommandExtensions.Prepare(Command.Create("Временные счета-реестры", "OpenReestrFormOms", c1)));
            }

            ICommandCollection commandPathOperators = commands.AddCollection("ТулбарДляОператоров");
            // Here the key is the value of the DoNewRegistrMain constant, not a property name
            // taken through nameof as for the flags above. When it is present, operators get an
            // image-only toolbar button that starts that process.
            if (features[DoNewRegistrMain] != null)
            {
                commandPathOperators.Add(new Command("Загрузить счёт ОМС", DoNewRegistrMain), "IXRARIX.Client", "IXRARIX.Client.Resources.ActualSizeHS.ico", ButtonDisplayStyle.ImageOnly);
            }
        }

        /// <summary>
        /// Собирает список команд и данных для передачи клиенту
        /// </summary>
        /// <returns></returns>
        public override List<IClientCommand> GetCommandsFromServerModule()
        {
            // Extends the base list with each process name LoadObjects switches on, plus
            // SchetUnloadToDataBus. COMMAND_OPEN_FORM appears once for each table whose records
            // the open-form case can show. Entries with null name a process that is not bound to
            // any table.
            List<IClientCommand> result = base.GetCommandsFromServerModule();

            result.Add(new ClientCommand("COMMAND_OPEN_FORM", "IXRARIX.DISP_SCHET"));
            result.Add(new ClientCommand("COMMAND_OPEN_FORM", "IXRARIX.COVID_SCHET"));
            result.Add(new ClientCommand("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET"));
            result.Add(new ClientCommand("COMMAND_OPEN_FORM", "IXRARIX.TEMP_SCHET"));
            result.Add(new ClientCommand("COMMAND_OPEN_FORM", "IXRARIX.FRZL_MESSAGE_ZP"));
            // Pairs the data-bus unload and the temporary-register resend with the tables whose
            // objects DefineCommands gives those commands.
            result.Add(new ClientCommand(SchetUnloadToDataBus, "IXRARIX.OMS_SCHET"));
            result.Add(new ClientCommand("TempSchetZpSendEnabled", "IXRARIX.TEMP_SCHET"));
            
            result.Add(new ClientCommand(DoNewRegistrMain, null));
            result.Add(new ClientCommand(UnloadSchetsProcessClient, null));
            result.Add(new ClientCommand(MassSchetActUnload, null));        //Выгрузка актов
            result.Add(new ClientCommand(MassReport, null));                //Выгрузка отчетов
            result.Add(new ClientCommand("OpenReestrFormOms", null));

            result.Add(new ClientCommand("COMMAND_OPEN_FORM", "IXRARIX.SCHET_PERIOD"));

            return result;
        }


        /// <summary>
        /// boSchet is the process object when that object is a BasicObject, and null otherwise. The
        /// open-form case needs it, while OpenReestrFormOms reads process.Object directly. A
        /// process name that no case matches leaves the process unchanged.
        /// </summary>
        public override void LoadObjects(Process process, ProcessOutput processOutput)
        {
            
            //Пока не используется
            process.GetParameter("Context");
            BasicObject boSchet = null;
            if (process.Object is BasicObject)
            {
                boSchet = (BasicObject)process.Object;
            }

            switch (process.Name)
            {
                case DoNewRegistrMain:
                {
                    // Queues a form-opening process for a newly created OMS register object. The
                    // process itself stays on the client.
                    process.Add(OpenFormProcess.Create(BasicObject.CreateObject("IXRARIX.OMS_SCHET", true)));
                    process.SendOnServer = false;
                }
                break;
                case UnloadSchetsProcessClient:
                {
                    // The last settings saved in the GUI config prefill the form. A new default
                    // object is used when none are stored.
                    var schetSettings = MainForm.Form.GetGuiConfig<UnloadSchetSettings>(nameof(UnloadSchetSettings)) ??
                        new UnloadSchetSettings();

                    // Форма настроек
                    var settings = OpenFormProcess.Run(new UnloadSchetsForm(schetSettings), true) as UnloadSchetSettings;
                    // A null result stops the unload. This happens when the form returns nothing
                    // or returns something other than UnloadSchetSettings. SendOnServer is still
                    // cleared below.
                    if (settings != null)
                    {
                        // Settings are saved as soon as the form returns them, so they persist
                        // even if the operand check fails or the unload finds nothing.
                        MainForm.Form.SetGuiConfig(nameof(UnloadSchetSettings), settings);
                        var process1 = UnloadSchetProcess.Create(settings);
                        process1.SetIndicationMode(true, true, true, 1000, "Выгрузка счетов за период...");

                        // The unload runs only when this returns true. Otherwise the branch ends
                        // without a message.
                        if (settings.ResolveUserQueryOperands())
                        {
                            // Список файлов для выгрузки
                            var filesByPath = process1.Run()[process1] as Dictionary<string, byte[]>;
                            // The process result maps a relative file path to that file's bytes. A
                            // null result shows no message, while an empty one tells the user
                            // there is nothing to unload.
                            if (filesByPath != null)
                            {
                                if (filesByPath.Count > 0)
                                {
                                    // Выбор директории
                                    var fd = new FolderBrowserDialog();
                                    if (!string.IsNullOrEmpty(settings.UnloadSchetPath))
                                    {
                                        fd.SelectedPath = settings.UnloadSchetPath;
                                    }
                                    fd.Description = "Укажите путь выгрузки";

                                    // Cancelling the folder dialog drops the fetched files without
                                    // writing them and without storing a new path.
                                    if (fd.ShowDialog() == DialogResult.OK)
                                    {
                                        // Saved a second time so the chosen folder prefills the
                                        // dialog on the next unload.
                                        settings.UnloadSchetPath = fd.SelectedPath;
                                        MainForm.Form.SetGuiConfig(nameof(UnloadSchetSettings), settings);
                                        
                                        var basePath = fd.SelectedPath;
                                        foreach (var item in filesByPath)
                                        {
                                            // System.IO.Path is written out in full because Path
                                            // in this file is the GEst.Expression.Path alias. Keys
                                            // may contain subfolders: base "C:\Out" with key
                                            // "F1\a.xml" gives directory "C:\Out\F1", which is
                                            // created before the write. WriteAllBytes overwrites
                                            // an existing file.
                                            var path = System.IO.Path.Combine(basePath, item.Key);
                                            var directory = System.IO.Path.GetDirectoryName(path);
                                            if (!Directory.Exists(directory))
                                            {
                                                Directory.CreateDirectory(directory);
                                            }
                                            File.WriteAllBytes(path, item.Value);
                                        }

                                        // Shown only after every entry is written. An I/O
                                        // exception from any write leaves the method before this
                                        // message appears.
                                        MessageBox.Show("Все файлы выгружены!", "Выгрузка счетов", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Нет счетов для выгрузки", "Выгрузка счетов",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }

                    process.SendOnServer = false;
                }
                break;
                case MassSchetActUnload:
                    {
                        // The form supplies the date range and the target folder. Only an OK
                        // result starts the unload.
                        var form = new MassUnloadForm("Выгрузка актов за период");
                        if(form.ShowDialog() == DialogResult.OK)
                        {
                            Process p1 = new Process("UnloadActsProcess");
                            p1.SetParameterValue("DateBegin", form.DateBegin);
                            p1.SetParameterValue("DateEnd", form.DateEnd);
                            p1.SetIndicationMode(true, true, true, 100, "Выгрузка актов за период...");
                            // The result is a Hashtable mapping file name to bytes. Each key is
                            // joined directly to SelectedPath, whose folder is created if missing.
                            // A null or empty table writes nothing and shows no message, unlike
                            // the register unload above.
                            var files = p1.Run()[p1] as Hashtable;

                            if(files != null && files.Count > 0)
                            {
                                if (!Directory.Exists(form.SelectedPath))
                                {
                                    Directory.CreateDirectory(form.SelectedPath);
                                }
                                foreach(DictionaryEntry item in files)
                                {
                                    File.WriteAllBytes(System.IO.Path.Combine(form.SelectedPath, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case MassReport:
                    {
                        // Same flow as the act unload. Only the process name "MassReportUnload"
                        // and the window and indicator texts differ.
                        var form = new MassUnloadForm("Выгрузка отчетов за период");
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            Process p1 = new Process("MassReportUnload");
                            p1.SetParameterValue("DateBegin", form.DateBegin);
                            p1.SetParameterValue("DateEnd", form.DateEnd);
                            p1.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");
                            var files = p1.Run()[p1] as Hashtable;

                            if (files != null && files.Count > 0)
                            {
                                if (!Directory.Exists(form.SelectedPath))
                                {
                                    Directory.CreateDirectory(form.SelectedPath);
                                }
                                foreach (DictionaryEntry item in files)
                                {
                                    File.WriteAllBytes(System.IO.Path.Combine(form.SelectedPath, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case "COMMAND_OPEN_FORM":
                    {
                        // Stays null unless the object's table is matched below, and a null form
                        // means nothing is opened. An object that is not a BasicObject falls
                        // straight through.
                        IForm form = null;
                        
                        if (boSchet != null)
                        {
                            switch (boSchet.Description.Name)
                            {
                                case "IXRARIX.COVID_SCHET":
                                case "IXRARIX.OMS_SCHET":
                                case "IXRARIX.TEMP_SCHET":
                                case "IXRARIX.DISP_SCHET":

                                    // A new register object gets no form. After OnCreate it
                                    // prompts for a ZIP file through Utils.LoadSelectedFile. Only
                                    // an existing register opens SchetForm.
                                    if (boSchet.IsNew)
                                    {
                                        boSchet.OnCreate();
                                        // The third argument to LoadSelectedFile is 28 for
                                        // DISP_SCHET, 1 for TEMP_SCHET, and 0 for the OMS and
                                        // COVID tables. The DISP_SCHET check is made first.
                                        if (boSchet is Entities.DISP_SCHET)
                                        {
                                            Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip|Все файлы (*.*)|*.*", 0, 28, false, true, null, null);
                                        }
                                        else if (boSchet is TEMP_SCHET)
                                        {
                                            Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip|Все файлы (*.*)|*.*", 0, 1, false, true, null, null);
                                        }
                                        else
                                        {
                                            Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip|Все файлы (*.*)|*.*", 0, 0, false, true, null, null);
                                        }
                                    }
                                    else
                                    {
                                        form = new SchetForm();
                                    }
                                    break;
                                // The period form always opens. A new period is first stamped with
                                // the current user, the current date from LocalConfiguration, and
                                // IsClosed set to true. The cast assumes every object with this
                                // description name is a SCHET_PERIOD.
                                case "IXRARIX.SCHET_PERIOD":

                                    form = new SchetPeriodForm();
                                        var schetPeriod = (SCHET_PERIOD)boSchet;
                                        if (schetPeriod.IsNew)
                                        {
                                            schetPeriod.User =
                                                LocalConfiguration.CurrentUser.GetEntity<USERS>();

                                            schetPeriod.DateCreate.Set(LocalConfiguration.GetDateTime());
                                            schetPeriod.IsClosed.Set(true);
                                        }
                                        break;
                                case "IXRARIX.FRZL_MESSAGE_ZP":
                                    form = new FrzlMessageZpForm();
                                    break;
                            }
                        }

                        // The form receives the object and this module as its schema component. It
                        // then opens through a nested COMMAND_OPEN_FORM process that carries the
                        // form.
                        if (form != null)
                        {
                            form.Data = boSchet;
                            form.SchemaComponent = this;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                        }
                        process.SendOnServer = false;
                    }
                    break;
                // A list form is built only when process.Object is a СreateSchetCommand, and it is
                // built from that command. Any other object opens nothing.
                case "OpenReestrFormOms":
                    IForm reestrListForm = null;
                    if (process.Object is СreateSchetCommand)
                    {
                        reestrListForm = new ReestrListForm((СreateSchetCommand)process.Object);
                    }

                    if (reestrListForm != null)
                    {
                        // boSchet is set only when process.Object is a BasicObject, so Data may be
                        // null here.
                        reestrListForm.Data = boSchet;
                        reestrListForm.SchemaComponent = this;
                        process.Add(new Process("COMMAND_OPEN_FORM", reestrListForm));
                    }
                    process.SendOnServer = false;
                    break;

                case "TempSchetZpSendEnabled":
                    {
                        // The cast fails if the object is not a TEMP_SCHET. DefineCommands offers
                        // this command only for TEMP_SCHET objects.
                        var Schet = (TEMP_SCHET)process.Object;
                        Schet.QueryReestrCloseInfo(new OperatorExpression(new Path(Entities.SCHET.silReestrCloseInfo, Entities.REESTR_CLOSE_INFO.siaCloseDate)));
                        Schet.QueryReestrCloseInfo();
                        // A register whose close info has a non-empty close date counts as closed.
                        // The user is told, and the method returns at once without resending
                        // anything.
                        if (Schet.ReestrCloseInfo != null && !Schet.ReestrCloseInfo.CloseDate.IsNullOrEmpty())
                        {
                            MessageBox.Show("Счет закрыт!", "Ручная отправка запроса в ЦС");
                            process.SendOnServer = false;
                            return;
                        }

                        // Two steps run in this order: the register identification keyed by the
                        // primary key cast to Guid, then IdentificationProcess on the same object
                        // cast to SCHET. The Guid cast needs a non-null BasicObject whose key is a
                        // Guid.
                        SchetReestrProcess.SchetZapIdentificationRun((Guid)boSchet.PrimaryKey);
                        
                        IXRARIX.Processes.IdentificationProcess.Run((IXRARIX.Entities.SCHET)process.Object);

                        process.SendOnServer = false;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Reports whether LoadModule has run. Because the method is static, it can be checked
        /// without a module instance.
        /// </summary>
        public static bool IsLoaded()
        {
            return isLoaded;
        }

        #region  ClientModuleAPI members
        /// <summary>
        /// Adds per-object commands: a resend to ФФОМС for temporary registers and a data-bus
        /// unload for OMS registers, each only when LoadModule set its feature flag. The context
        /// and requestType arguments are not read.
        /// </summary>
        public void DefineCommands(ICommandCollection collection, BasicObject bo, string context, RequestType requestType)
        {
                //Временные счета
                if ((bo is TEMP_SCHET) && TempSchetZpSendEnabled)
                {
                    collection.Add(Command.FromProcess("Повторно отправить в ФФОМС", "TempSchetZpSendEnabled"), null, null);
                }

                if ((bo is Entities.OMS_SCHET) && SchetUnloadToDataBusEnabled)
                {
                    collection.Add(Command.FromProcess("Выгрузить счет в ТФОМС", SchetUnloadToDataBus), null, null);
                }
        }
        #endregion

    }
}
