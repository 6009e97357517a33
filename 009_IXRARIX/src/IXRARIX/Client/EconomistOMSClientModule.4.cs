/*
 * Registers the module's menu commands, register list views and toolbar button from a feature
 * table, then finishes those commands on the client when their processes come back.
 * InitializeModule turns feature keys into flags that later decide whether the temporary-register
 * list and the extra buttons in AddUserCommands appear. GetRequiredDataSource declares the command
 * and table pairs the module relies on. EndProcess switches on the process name: the unload
 * commands ask for dates, run a named server process and write the returned byte arrays to disk.
 * The open commands build forms for register and period entities, or import a ZIP file for a new
 * register, and every handled branch ends with SendOnServer set to false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.UI.Common;
using AF.Entity;
using SDT = AF.Data.SDT;
using DC = AF.Data.DC;
using MDT = AF.Data.MDT;
using DK = AF.Data.DK;
using GES = AF.Data.GES;
using ALRITO = AF.DataBus.Base;
using System.ComponentModel;
using IXRARIX.Entities.OMS;
using IXRARIX.Entities.Admin;
using TFOMS = AF.DataBus.Base;
using System.Xml.Serialization;
using IXRARIX.Service.Entities;
using IXRARIX.Service.Entities.Tables;
using IXRARIX.Service;
using System.Configuration;
using IXRARIX.Entities.Commons;
using IXRARIXInteractions.Report;
using IXRARIX.Entities;
using GEst.Client.Forms;
using IXRARIX.Client.Services.Mail;
using IXRARIX.Client.Services.Mail.Form;
using RaldaVia.UI.Mail;

namespace IXRARIX.Client
{
    internal partial class EconomistOMSClientModule : ClientModuleBase, IUserCommandsProvider
    {
        public override void InitializeModule(MainModuleCommand commands, Hashtable features)
        {
            // Each flag is true only when the key is present with a non-null value, since a
            // Hashtable returns null for a missing key; the stored value itself is never read.
            TempSchetListEnabled= (features["TempSchetListEnabled"] != null);
            TempSchetZpSendEnabled= (features["TempSchetZpSendEnabled"] != null);
            SchetSmoRadioButton= (features["SchetSmoRadioButton"] != null);
            SchetFilialRadioButton = (features["SchetFilialRadioButton"] != null);
            SchetUnloadToDataBusEnabled = features["SchetUnloadToDataBusEnabled"] != null;
            // isLoaded is read by the static IsLoaded, so it is shared by all instances and
            // becomes true once any instance has been initialized.
            isLoaded = true;

            // The three unload entries below wrap process names that EndProcess matches by name,
            // so a renamed constant must match in both places.
            MainModuleCommand mainModuleCommand = commands.SetDefaultModuleCommand("Модуль Администратора/Сервис/Выгрузка");
            Process a = new Process(UnloadSchetsProcessClient);
            mainModuleCommand.Commands.Add(new ModuleCommand("Выгрузка счетов-реестров", a));
            
            a = new Process(MassSchetActUnload);
            mainModuleCommand.Commands.Add(new ModuleCommand("Массовая выгрузка актов", a));

            a = new Process(MassReport);
            mainModuleCommand.Commands.Add(new ModuleCommand("Массовая выгрузка отчетов", a));

            // Each scroll item below describes one register list: DefaultFieldName picks the
            // table, COLOR_TYPE marks rows, and the icon comes from the root element. All of them
            // open through "OpenReestrFormOms", which EndProcess turns into a ReestrListForm built
            // from that item.
            MainModuleCommand Command = commands.GetDefaultModuleCommand("Счета-реестры");
            AF_Entity_Admin_Scroll item_1 = new AF_Entity_Admin_Scroll();
            item_1.Name = "Счета-реестры";
            item_1.DefaultFieldName = "IXRARIX.OMS_SCHET";
            item_1.Context = Context;
            item_1.MarkedFieldName = "COLOR_TYPE";
            item_1.ImageRootEntityFieldLink = new IXRARIX_Entities_FieldLink(AF.Entity.Names.RootElement);
            // Only the territorial list gets a filter: rows whose root element string value equals
            // the SchetType element constant; the other lists are unfiltered.
            ComplexFilter filter_1 = new ComplexFilter();
            filter_1.AddFilter(new EqualExpression(AF.Entity.Names.RootElementStringValue, new ElementValueConstant(693, "IXRARIX.SCHET", "SchetType")));
            item_1.Filter = filter_1;
            item_1.IsOnlyNewEnabled = false;
            item_1.SaveActiveRowInContext = true;
            Command.Commands.Add(mainModuleCommand.CreateModuleCommand("Территориальные счета-реестры", "OpenReestrFormOms", item_1));

            AF_Entity_Admin_Scroll item_ = new AF_Entity_Admin_Scroll();
            item_.Name = "Диспансерные Счета-реестры";
            item_.DefaultFieldName = "IXRARIX.DISP_SCHET";
            item_.Context = Context;
            item_.MarkedFieldName = "COLOR_TYPE";
            item_.ImageRootEntityFieldLink = new IXRARIX_Entities_FieldLink(AF.Entity.Names.RootElement);
            item_.IsOnlyNewEnabled = false;
            item_.SaveActiveRowInContext = true;
            Command.Commands.Add(mainModuleCommand.CreateModuleCommand("Еженедельные диспансерные счета-реестры", "OpenReestrFormOms", item_));

            AF_Entity_Admin_Scroll item_Spid = new AF_Entity_Admin_Scroll();
            item_Spid.Name = "Счета-реестры ФМО";
            item_Spid.DefaultFieldName = "IXRARIX.FMO_SCHET";
            item_Spid.Context = Context;
            item_Spid.MarkedFieldName = "COLOR_TYPE";
            item_Spid.ImageRootEntityFieldLink = new IXRARIX_Entities_FieldLink(AF.Entity.Names.RootElement);
            item_Spid.IsOnlyNewEnabled = false;
            item_Spid.SaveActiveRowInContext = true;
            Command.Commands.Add(mainModuleCommand.CreateModuleCommand("Счета-реестры ФМО", "OpenReestrFormOms", item_Spid));

            AF_Entity_Admin_Scroll item_Covid = new AF_Entity_Admin_Scroll();
            item_Covid.Name = "Еженедельные счета-реестры мониторинга тестирования(COVID-19)";
            item_Covid.DefaultFieldName = "IXRARIX.COVID_SCHET";
            item_Covid.Context = Context;
            item_Covid.MarkedFieldName = "COLOR_TYPE";
            item_Covid.ImageRootEntityFieldLink = new IXRARIX_Entities_FieldLink(AF.Entity.Names.RootElement);
            item_Covid.IsOnlyNewEnabled = false;
            item_Covid.SaveActiveRowInContext = true;
            Command.Commands.Add(mainModuleCommand.CreateModuleCommand("Еженедельный счета-реестры мониторинга тестирования(COVID-19)", "OpenReestrFormOms", item_Covid));

            // The period list is registered through CreateDefaultModuleCommand rather than
            // "OpenReestrFormOms" and has no row marking or image link.
            AF_Entity_Admin_Scroll item_Period = new AF_Entity_Admin_Scroll();
            item_Period.Name = "Отчётные периоды реестров счетов";
            item_Period.DefaultFieldName = "IXRARIX.SCHET_PERIOD";
            item_Period.Context = Context;
            item_Period.IsOnlyNewEnabled = false;
            item_Period.SaveActiveRowInContext = true;
            Command.Commands.Add(mainModuleCommand.CreateDefaultModuleCommand(item_Period));

            // item_ gets a new instance here, so the dispensary scroll already added to the menu
            // keeps its own settings.
            if (TempSchetListEnabled)
            {
                item_ = new AF_Entity_Admin_Scroll();
                item_.Name = "Временные счета-реестры";
                item_.DefaultFieldName = "IXRARIX.TEMP_SCHET";
                item_.Context = Context;
                item_.MarkedFieldName = "COLOR_TYPE";
                item_.ImageRootEntityFieldLink = new IXRARIX_Entities_FieldLink(AF.Entity.Names.RootElement);
                item_.IsOnlyNewEnabled = false;
                item_.SaveActiveRowInContext = true;
                Command.Commands.Add(mainModuleCommand.CreateModuleCommand("Временные счета-реестры", "OpenReestrFormOms", item_));
            }

            var toolBarOperatorsCommands = commands.GetDefaultModuleCommand("ТулбарДляОператоров");

            // DoNewRegistrMain is both the feature key and the process name, so the toolbar button
            // exists only when that feature is present, and pressing it reaches the
            // DoNewRegistrMain case in EndProcess.
            if (features[DoNewRegistrMain] != null)
            {
                toolBarOperatorsCommands.AddBarButton(
                    new ModuleCommand("Загрузить счёт ОМС", DoNewRegistrMain),
                    "IXRARIX.Client", "IXRARIX.Client.Resources.ActualSizeHS.ico", ToolBarPosition.DenyArrows);
            }
        }


        /// <summary>
        /// Static, so callers can check it without an instance; it stays false until some instance
        /// has run InitializeModule.
        /// </summary>
        public static bool IsLoaded()
        {
            return isLoaded;
        }


        /// <summary>
        /// Extends the base list; each entry pairs a command or process name with a table name, or
        /// with null for commands not tied to a table. The temporary-register entries are declared
        /// whether or not TempSchetListEnabled is on.
        /// </summary>
        public override List<IXRARIX.Service.Entities.Tables.TableIndentity> GetRequiredDataSource()
        {
            List<IXRARIX.Service.Entities.Tables.TableIndentity> result = base.GetRequiredDataSource();
            result.Add(new TableIndentity("COMMAND_OPEN_FORM", "IXRARIX.DISP_SCHET"));
            result.Add(new TableIndentity("COMMAND_OPEN_FORM", "IXRARIX.COVID_SCHET"));
            result.Add(new TableIndentity("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET"));
            result.Add(new TableIndentity("COMMAND_OPEN_FORM", "IXRARIX.TEMP_SCHET"));
            result.Add(new TableIndentity(SchetUnloadToDataBus, "IXRARIX.OMS_SCHET"));
            result.Add(new TableIndentity("TempSchetZpSendEnabled", "IXRARIX.TEMP_SCHET"));
            result.Add(new TableIndentity(DoNewRegistrMain, null));
            result.Add(new TableIndentity(UnloadSchetsProcessClient, null));
            result.Add(new TableIndentity(MassSchetActUnload, null));
            result.Add(new TableIndentity(MassReport, null));
            result.Add(new TableIndentity("OpenReestrFormOms", null));
            result.Add(new TableIndentity("COMMAND_OPEN_FORM", "IXRARIX.SCHET_PERIOD"));
            return result;
        }


        /// <summary>
        /// Called with a finished process; entity holds process.Object when that is an
        /// AF_Entity_Element and stays null otherwise, and the branches that use it rely on that.
        /// </summary>
        public override void EndProcess(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            AF_Entity_Element entity = null;
            if (process.Object is AF_Entity_Element) entity = (AF_Entity_Element)process.Object;
            switch (process.Name)
            {
                case UnloadSchetsProcessClient:
                    UnloadSchetsForm unloadSchetForm = new UnloadSchetsForm();
                    if (unloadSchetForm.ShowDialog() == DialogResult.OK)
                    {
                        // The server process gets the date range and the two layout choices from
                        // the dialog. Run returns a map keyed by process, and the entry for this
                        // process is taken as a Hashtable, which gives null if it is anything
                        // else.
                        Process uploadProcess = new Process("UnloadSchetsProcess");
                        uploadProcess.SetParameterValue("DateBegin", unloadSchetForm.DateBegin);
                        uploadProcess.SetParameterValue("DateEnd", unloadSchetForm.DateEnd);
                        uploadProcess.SetParameterValue("IsSMO", unloadSchetForm.IsSMO);
                        uploadProcess.SetParameterValue("IsMO", unloadSchetForm.IsMO);

                        uploadProcess.SetIndicationMode(true, true, true, 1000, "Выгрузка счетов за период...");
                        Hashtable results = uploadProcess.Run()[uploadProcess] as Hashtable;

                        // With no results, no folder dialog is shown and nothing is written.
                        if (results != null)
                        {
                            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
                            // The last folder chosen, kept in appSettings, is preselected if one
                            // is stored.
                            string UnloadSchetsProcessPath = ConfigurationManager.AppSettings["UnloadSchetsProcessPath"];
                            if (UnloadSchetsProcessPath != null && !string.IsNullOrEmpty(UnloadSchetsProcessPath))
                            {
                                folderBrowser.SelectedPath = UnloadSchetsProcessPath;
                            }
                            folderBrowser.Description = "Укажите путь выгрузки";

                            if (folderBrowser.ShowDialog() == DialogResult.OK)
                            {
                                // The chosen folder is saved to the executable's config before any
                                // file is written. Removing the key first keeps a single stored
                                // value, and RefreshSection makes the next AppSettings read return
                                // the new path.
                                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                                config.AppSettings.Settings.Remove("UnloadSchetsProcessPath");
                                config.AppSettings.Settings.Add("UnloadSchetsProcessPath", folderBrowser.SelectedPath);
                                config.Save(ConfigurationSaveMode.Modified);
                                ConfigurationManager.RefreshSection("appSettings");
                                string selectedPath = folderBrowser.SelectedPath;
                                if (unloadSchetForm.IsSMO)
                                {
                                    string directoryPath = Path.Combine(selectedPath, "SMO");

                                    foreach (string SmoOgrn_key in results.Keys)
                                    {
                                        Hashtable folders = (Hashtable)results[SmoOgrn_key];
                                        // CreateDirectory also creates the missing "SMO" parent,
                                        // so one call per key is enough.
                                        string totalPath = Path.Combine(directoryPath, SmoOgrn_key);
                                        bool exists = System.IO.Directory.Exists(totalPath);
                                        if (!exists)
                                            System.IO.Directory.CreateDirectory(totalPath);
                                        var mont3Records = (Hashtable)folders["FILES"];

                                        foreach (string month_key in mont3Records.Keys)
                                        {
                                            List<DictionaryEntry> records = (List<DictionaryEntry>)mont3Records[month_key];
                                            foreach (DictionaryEntry record in records)
                                            {
                                                var bytes = (byte[])record.Value;
                                                File.WriteAllBytes(Path.Combine(totalPath, (string)record.Key), bytes);
                                            }
                                        }
                                    }
                                }

                                // MO layout walks the same results: the inner "FILES" keys become
                                // folders and the top-level key is not used. For example, {"A":
                                // {"FILES": {"D1": [("f.xml", bytes)]}}} gives MO/D1/f.xml here
                                // and SMO/A/f.xml in the SMO layout. When both options are chosen,
                                // both trees are written.
                                if (unloadSchetForm.IsMO)
                                {
                                    string directoryPath = Path.Combine(selectedPath, "MO");
                                    foreach (string CommonIDKey in results.Keys)
                                    {
                                        var mo_doc = (Hashtable)((Hashtable)results[CommonIDKey])["FILES"];
                                        foreach (string moDocKey in mo_doc.Keys)
                                        {
                                            List<DictionaryEntry> records = (List<DictionaryEntry>)mo_doc[moDocKey];
                                            string divFolderPath = Path.Combine(directoryPath, moDocKey);
                                            if (!Directory.Exists(divFolderPath))
                                                Directory.CreateDirectory(divFolderPath);
                                            foreach (DictionaryEntry record in records)
                                            {
                                                var bytes = (byte[])record.Value;
                                                File.WriteAllBytes(Path.Combine(divFolderPath, (string)record.Key), bytes);
                                            }
                                        }
                                    }
                                }

                                // Shown after both layouts have been handled, including the case
                                // where neither option was chosen and no file was written.
                                MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Queues a child process that opens a freshly created OMS_SCHET entity; nothing is
                // sent to the server.
                case DoNewRegistrMain:
                    {
                        process.Add(ClientUtils.CreateOpenEntityProcess(AF_Entity_Element.CreateEntity("IXRARIX.OMS_SCHET", true)));
                        process.SendOnServer = false;
                        break;
                    }

                // MassUnloadForm supplies the date range and a target folder. The results are a
                // flat Hashtable of file name to bytes, written straight into that folder, which
                // is created if missing. Empty or null results write nothing and create no folder.
                case MassSchetActUnload:

                    MassUnloadForm actUnloadForm = new MassUnloadForm("Выгрузка актов за период");
                    if (actUnloadForm.ShowDialog() == DialogResult.OK)
                    {
                        RaldaVia.Common.Process uploadProcess = new RaldaVia.Common.Process("UnloadActsProcess");
                        uploadProcess.SetParameterValue("DateBegin", actUnloadForm.DateBegin);
                        uploadProcess.SetParameterValue("DateEnd", actUnloadForm.DateEnd);

                        uploadProcess.SetIndicationMode(true, true, true, 100, "Выгрузка актов за период...");
                        Hashtable results = uploadProcess.Run()[uploadProcess] as Hashtable;

                        if (results != null && results.Count > 0)
                        {
                            if (!Directory.Exists(actUnloadForm.SelectedPath))
                            {
                                Directory.CreateDirectory(actUnloadForm.SelectedPath);
                            }

                            foreach (DictionaryEntry item in results)
                            {
                                File.WriteAllBytes(Path.Combine(actUnloadForm.SelectedPath, (string)item.Key), (byte[])item.Value);
                            }
                        }

                    }
                    process.SendOnServer = false;
                    break;
                // Same flow as the act unload, differing only in the dialog title, the server
                // process name and the indication text.
                case MassReport:
                    MassUnloadForm reportUnloadForm = new MassUnloadForm("Выгрузка отчетов за период");
                    if (reportUnloadForm.ShowDialog() == DialogResult.OK)
                    {
                        RaldaVia.Common.Process uploadProcess = new RaldaVia.Common.Process("MassReportUnload");
                        uploadProcess.SetParameterValue("DateBegin", reportUnloadForm.DateBegin);
                        uploadProcess.SetParameterValue("DateEnd", reportUnloadForm.DateEnd);

                        uploadProcess.SetIndicationMode(true, true, true, 100, "Выгрузка отчетов за период...");
                        Hashtable results = uploadProcess.Run()[uploadProcess] as Hashtable;

                        if (results != null && results.Count > 0)
                        {
                            if (!Directory.Exists(reportUnloadForm.SelectedPath))
                            {
                                Directory.CreateDirectory(reportUnloadForm.SelectedPath);
                            }

                            foreach (DictionaryEntry item in results)
                            {
                                File.WriteAllBytes(Path.Combine(reportUnloadForm.SelectedPath, (string)item.Key), (byte[])item.Value);
                            }
                        }

                    }
                    process.SendOnServer = false;
                    break;
                //Открыть счет
                case "COMMAND_OPEN_FORM":
                    // form stays null when there is no entity, the table is not handled, or a new
                    // register is imported instead, and then no form is opened.
                    IForm form = null;

                    if (entity != null)
                    {
                        // The model object's short id picks the branch; the four register tables
                        // share one handling because each is used as IOmsSchetEntity.
                        string entityShortName = entity.GetModelObjectShortId();
                        switch (entityShortName)
                        {
                            case "IXRARIX.OMS_SCHET":
                            case "IXRARIX.TEMP_SCHET":
                            case "IXRARIX.COVID_SCHET":
                            case "IXRARIX.DISP_SCHET":
                                {
                                    IOmsSchetEntity schet = (IOmsSchetEntity)entity;

                                    // A new register is not edited in a form: it is filled by
                                    // importing a file. Cancelling the dialog or choosing an empty
                                    // file breaks out of the inner switch with form still null, so
                                    // nothing opens.
                                    if (entity.IsNew())
                                    {
                                        ((AF_Entity_Element)schet).Reset();
                                        OpenFileDialog fd = new OpenFileDialog();
                                        fd.Multiselect = false;
                                        fd.Filter = "ZIP файл (*.zip)|*.zip|Все файлы (*.*)|*.*";
                                        if (fd.ShowDialog() != DialogResult.OK) break;

                                        byte[] bytes = File.ReadAllBytes(fd.FileName);
                                        if (bytes.Length == 0) break;

                                        // The import object gets schet type and period type 0. The
                                        // PA value depends on the entity's interface and is tested
                                        // in order: 28 for ITfomsImportDataEntity, else 1 for
                                        // IEntitySchetZapResult, else 0, so an entity implementing
                                        // both gets 28.
                                        IImportFILE file = (IImportFILE)AF_Entity_Element.CreateEntity("IXRARIX.PROCESS_IMPORT_OBJECT", true);
                                        file.EditSchetType().SetValue(0);
                                        file.EditPeriodType().SetValue(0);
                                        if (entity is ITfomsImportDataEntity)
                                        {
                                            file.EditPA().SetValue(28);
                                        }
                                        else if (entity is IEntitySchetZapResult)
                                        {
                                            file.EditPA().SetValue(1);
                                        }
                                        else
                                        {
                                            file.EditPA().SetValue(0);
                                        }

                                        // Only the file name goes to the server, so C:\in\reg.zip
                                        // is sent as "reg.zip".
                                        file.SetBytesForImport(bytes, false);
                                        file.EditServerFileName().SetValue(Path.GetFileName(fd.FileName));

                                        // If the import returns an entity, it opens in a view.
                                        // Otherwise, if it returns result strings, the user picks
                                        // a folder, starting at the ZIP's folder, and each string
                                        // is written as a file named by its key in the
                                        // Windows-1251 code page. With neither, nothing is shown.
                                        var result_process = client.ImportLoadRegistry(file, null);
                                        if (result_process != null && result_process.Result != null)
                                        {
                                            ClientUtils.OpenEntityView(result_process.Result, false, Context, this, null);
                                        }
                                        else if (result_process != null && result_process.ResultStrings.Count > 0)
                                        {
                                            FolderBrowserDialog folder = new FolderBrowserDialog();
                                            folder.ShowNewFolderButton = true;
                                            folder.SelectedPath = Path.GetDirectoryName(fd.FileName);
                                            if (folder.ShowDialog() == DialogResult.OK)
                                            {
                                                string selectedPath = folder.SelectedPath;
                                                foreach (string key in result_process.ResultStrings.Keys)
                                                {
                                                    File.WriteAllText(Path.Combine(selectedPath, key), (string)result_process.ResultStrings[key].Value, Encoding.GetEncoding(1251));
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An existing register opens in SchetForm, and the entity
                                        // is attached as its Data below.
                                        form = new SchetForm();
                                    }
                                }
                                break;
                            // A period always gets a form. A new one is first given the current
                            // user's organization as source, the server date as period date, and
                            // events refresh switched on.
                            case "IXRARIX.SCHET_PERIOD":
                                form = new SchetPeriodForm();
                                IEntitySchetPeriod schetPeriod = entity as IEntitySchetPeriod;
                                if (((AF_Entity_Element)schetPeriod).IsNew())
                                {
                                    schetPeriod.SetSchetPeriodSource((IEntityOrganization)((AF_Entity_Element)ClientSession.GetCurrentUser()).GetOrganization());
                                    schetPeriod.EditPeriodDate().SetValue(ClientSession.GetServerDate());
                                    schetPeriod.EditEventsRefreshEnable().SetValue(true);
                                }
                                break;

                        }
                    }

                    // The form receives the entity as Data and is wrapped in a child
                    // COMMAND_OPEN_FORM process carrying the form.
                    if (form != null)
                    {
                        form.Data = entity;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;

                //Реестры счетов
                case "OpenReestrFormOms":
                    // process.Object is expected to be one of the scroll items configured in
                    // InitializeModule; any other object opens nothing.
                    IForm retForm = null;
                    if (process.Object is AF_Entity_Admin_Scroll)
                    {
                        retForm = new ReestrListForm((AF_Entity_Admin_Scroll)process.Object);
                    }

                    if (retForm != null)
                    {
                        retForm.Data = entity;
                        process.Add(new Process("COMMAND_OPEN_FORM", retForm));
                    }
                    process.SendOnServer = false;
                    break;
                case "TempSchetZpSendEnabled":
                    {
                        // The object must be an IEntitySchetZapResult, or the cast throws. The
                        // parent's SchetState is added to the loaded fields and the entity
                        // reloaded, so the state read below comes from the current data.
                        IEntitySchetZapResult result = (IEntitySchetZapResult)process.Object;
                        ((AF_Entity_Element)result).AddLoadedField(new IXRARIX_Entities_FieldLink(new FieldLinkPath(new FieldLinkBase[] { AF.Entity.Names.ParentElement, SchetNames.SchetState })));
                        ((AF_Entity_Element)result).Reload();
                        var rootElement = ((AF.Entity.Names)result).GetRootElement();
                        // A closed register stops the resend with a message; with no root element
                        // the check is skipped and the request is sent.
                        if (rootElement != null && !((ISchetState)rootElement.GetValue()).IsOpen())
                        {
                            MessageBox.Show("Счет закрыт!", "Ручная отправка запроса в ЦС");
                            process.SendOnServer = false;
                            break;
                        }
                        // Sends the response for the entity's id, then refreshes the view so the
                        // result shows the new state.
                        SchetZpClient.SendSchetZpResponse((Guid)entity.GetId());
                        EntityViewManager.Refresh((AF.Entity.Names)process.Object);
                        process.SendOnServer = false;
                        break;
                    }
            }
        }


        /// <summary>
        /// Adds element-specific toolbar buttons, gated by the flags set in InitializeModule. Their
        /// command names are the process names that come back to EndProcess, and an element
        /// matching both tests gets both buttons.
        /// </summary>
        public void AddUserCommands(MainModuleCommand collection, AF_Entity_Element element, string context, ClientRequestType requestType)
        {
            if (element is IEntitySchetZapResult && TempSchetZpSendEnabled)
            {
                collection.AddBarButton(new TextModuleCommand("Повторно отправить в ФФОМС", "TempSchetZpSendEnabled"));
            }

            if(element is IOmsSchetEntity && SchetUnloadToDataBusEnabled)
            {
              collection.AddBarButton(new TextModuleCommand("Выгрузить счет в ТФОМС", SchetUnloadToDataBus));
            }
        }

    }
}
