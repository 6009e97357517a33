/*
 * Registers the client side of the account-register feature and handles the processes it binds.
 * InitializeModule reads on/off flags from the parameters, adds unload commands to the
 * administrator menu, builds the register list entries and may add a toolbar button.
 * GetCommandBindings pairs each handled process name with an entity name. doProcessIncome switches
 * on the incoming process name: it runs server unload processes and writes the returned bytes to
 * disk, imports a file when a new register is opened, opens list and record forms, and resends a
 * temporary register. AddContextMenuItems reads flags that InitializeModule sets, so it relies on
 * InitializeModule having run first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using IXRARIX.Entities;
using RaldaVia.Reporting;
namespace SchetClient
{
    internal partial class SchetClientModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Вызывается при инициализации клиентского модуля. 
        /// </summary>
        public override void InitializeModule(MenuNode Platform, System.Collections.Hashtable Parameters)
        {
            // Each flag is true when its key is present in Parameters, whatever value the key
            // holds. showTempSchetList decides whether the temporary list entry is added below.
            // zpSendEnabled and unloadSchetToDataBus decide which items AddContextMenuItems
            // offers.
            showTempSchetList = (Parameters["TempSchetListEnabled"] != null);
            zpSendEnabled = (Parameters["TempSchetZpSendEnabled"] != null);
            isMo = (Parameters["SchetSmoRadioButton"] != null);
            isFilial = (Parameters["SchetFilialRadioButton"] != null);
            unloadSchetToDataBus = (Parameters["SchetUnloadToDataBusEnabled"] != null);
            // Если форма открылась --- значит есть права
            formEnabled = true;
            // Each command wraps a Process whose name appears both as a case in doProcessIncome
            // and in GetCommandBindings. Renaming a command means changing all three places
            // together.
            MenuNode af = Platform.GetNodeByPath("Модуль Администратора/Сервис/Выгрузка");
            af.AddCommand(new MenuCommand("Выгрузка счетов-реестров", new Process("UnloadSchetsProcessClient")));
            af.AddCommand(new MenuCommand("Массовая выгрузка актов", new Process("MassSchetActUnload")));
            af.AddCommand(new MenuCommand("Массовая выгрузка отчетов", new Process("MassReport")));
            // Each braced block declares its own nd, so the four entries can reuse the same
            // variable name without clashing.
            MenuNode af1 = Platform.GetNode("Счета-реестры");
            {
                MenuEntry nd = new MenuEntry();
                nd.Title = "Счета-реестры";
                ((ICodedObject)nd).QueryTable = "IXRARIX.OMS_SCHET";
                ((ICodedObject)nd).SessionContextParameterName = "operator";
                nd.ColorTypeField = "COLOR_TYPE";
                nd.Config = new ActAttributeRule((AccessLevel)AccessRights.View);
                FilterGroup filter = new FilterGroup();
                // Only the territorial entry gets FilterFields, which compares
                // AccessRights.SchetType with the integer value 693. The other entries are built
                // without a filter.
                filter.Add(new FilterCondition((AccessRightItem)AccessRights.SchetType, (AccessRightItem)new ValueFactory.IntegerValue(693, "IXRARIX.SCHET", "SchetType")));
                nd.FilterFields = filter;
                nd.ShowTotalCount = false;
                nd.Root = true;
                // The entry is wrapped in an OpenReestrFormOms command with nd as its payload. The
                // OpenReestrFormOms case in doProcessIncome builds a ReestrListForm only when the
                // process argument is a MenuEntry.
                af1.Add((IMenuEntry)AppServices.MenuItemConverter.Convert(AppServices.MenuCommandFactory.Create("Территориальные счета-реестры", "OpenReestrFormOms", nd)));
            }
            {
                MenuEntry nd = new MenuEntry();
                nd.Title = "Диспансерные Счета-реестры";
                ((ICodedObject)nd).QueryTable = "IXRARIX.DISP_SCHET";
                ((ICodedObject)nd).SessionContextParameterName = "operator";
                nd.ColorTypeField = "COLOR_TYPE";
                nd.Config = new ActAttributeRule((AccessLevel)AccessRights.View);
                nd.ShowTotalCount = false;
                nd.Root = true;
                af1.Add((IMenuEntry)AppServices.MenuItemConverter.Convert(AppServices.MenuCommandFactory.Create("Еженедельные диспансерные счета-реестры", "OpenReestrFormOms", nd)));
            }
            {
                MenuEntry nd = new MenuEntry();
                nd.Title = "Счета-реестры ФМО";
                ((ICodedObject)nd).QueryTable = "IXRARIX.FMO_SCHET";
                ((ICodedObject)nd).SessionContextParameterName = "operator";
                nd.ColorTypeField = "COLOR_TYPE";
                nd.Config = new ActAttributeRule((AccessLevel)AccessRights.View);
                nd.ShowTotalCount = false;
                nd.Root = true;
                af1.Add((IMenuEntry)AppServices.MenuItemConverter.Convert(AppServices.MenuCommandFactory.Create("Счета-реестры ФМО", "OpenReestrFormOms", nd)));
            }
            {
                MenuEntry nd = new MenuEntry();
                nd.Title = "Отчётные периоды реестров счетов";
                ((ICodedObject)nd).QueryTable = "IXRARIX.SCHET_PERIOD";
                ((ICodedObject)nd).SessionContextParameterName = "operator";
                nd.ShowTotalCount = false;
                nd.Root = true;
                // Unlike the other entries, the period entry is converted directly by
                // MenuEntryConverter, with no OpenReestrFormOms command and no Config rule. Its
                // records are handled by the SCHET_PERIOD branch of COMMAND_OPEN_FORM.
                af1.Add((IMenuEntry)AppServices.MenuEntryConverter.Convert(nd));
            }
            if (showTempSchetList)
            {
                MenuEntry nd = new MenuEntry();
                nd.Title = "Временные счета-реестры";
                ((ICodedObject)nd).QueryTable = "IXRARIX.TEMP_SCHET";
                ((ICodedObject)nd).SessionContextParameterName = "operator";
                nd.ColorTypeField = "COLOR_TYPE";
                nd.Config = new ActAttributeRule((AccessLevel)AccessRights.View);
                nd.ShowTotalCount = false;
                nd.Root = true;
                af1.Add((IMenuEntry)AppServices.MenuItemConverter.Convert(AppServices.MenuCommandFactory.Create("Временные счета-реестры", "OpenReestrFormOms", nd)));
            }
            MenuNode af2 = Platform.GetNode("ТулбарДляОператоров");
            // The button is added only when the LoadOMSSchet parameter key exists. Its command
            // name matches the LoadOMSSchet case, which creates and opens a new OMS_SCHET entity.
            if (Parameters["LoadOMSSchet"] != null)
                AppServices.ToolbarBuilder.AddButton(af2, new MenuCommand("Загрузить счёт ОМС", "LoadOMSSchet"), "IXRARIX.Client", "IXRARIX.Client.Resources.ActualSizeHS.ico", ToolbarButtonKind.Secondary);
        }
        /// <summary>
        /// Static, so it reports the flag for the whole class rather than one instance.
        /// InitializeModule sets the flag to true.
        /// </summary>
        public static bool IsEnabled() { return formEnabled; }
        public override List<OperationModels.CommandBinding> GetCommandBindings()
        {
            // Starts from the base bindings and appends to them. Each binding pairs a process name
            // with an entity name. The (string)null cast picks the string overload for bindings
            // that are not tied to an entity. COMMAND_OPEN_FORM is bound four times, once per
            // entity that the COMMAND_OPEN_FORM case recognises.
            List<OperationModels.CommandBinding> ret = base.GetCommandBindings();
            ret.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.DISP_SCHET"));
            ret.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET"));
            ret.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.TEMP_SCHET"));
            ret.Add(new OperationModels.CommandBinding("SchetUnloadToDataBus", "IXRARIX.OMS_SCHET"));
            ret.Add(new OperationModels.CommandBinding("TempSchetZpSendEnabled", "IXRARIX.TEMP_SCHET"));
            ret.Add(new OperationModels.CommandBinding("LoadOMSSchet", (string)null));
            ret.Add(new OperationModels.CommandBinding("UnloadSchetsProcessClient", (string)null));
            ret.Add(new OperationModels.CommandBinding("MassSchetActUnload", (string)null));
            ret.Add(new OperationModels.CommandBinding("MassReport", (string)null));
            ret.Add(new OperationModels.CommandBinding("OpenReestrFormOms", (string)null));
            ret.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.SCHET_PERIOD"));
            return ret;
        }
        /// <summary>
        /// Вызывается при получении клиентским модулем процесса.
        /// </summary>
        /// <param name="Process">
        /// Процесс, по которому "сработал" данный модуль. 
        /// </param>
        public override void doProcessIncome(Process Process, ProcessOutput Out)
        {
            Process.RemoveParameter("Context");
            // Form stays null whenever the argument is not a BusinessObject. In that case the
            // COMMAND_OPEN_FORM case opens nothing, and OpenReestrFormOms passes a null Entity to
            // its list form.
            BusinessObject Form = null;
            if (Process.Argument is BusinessObject)
                Form = (BusinessObject)Process.Argument;
            string stringProcesses = Process.Name;
            // A process name without a matching case leaves the switch with no action, and
            // Process.Continue stays unchanged.
            switch (stringProcesses)
            {
            #region SchetUnloadToDataBus
                case "SchetUnloadToDataBus":
                break;
            #endregion
            #region UnloadSchetsProcessClient
                case "UnloadSchetsProcessClient":
                {
                    // The dialog supplies the period and the SMO/MO choices. If the user cancels,
                    // nothing runs, but Continue is still cleared at the end of the case.
                    UnloadSchetsForm pr = new UnloadSchetsForm();
                    if (pr.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Process unloadProcess = new Process("UnloadSchetsProcess");
                        unloadProcess.AddParameter("DateBegin", pr.DateBegin);
                        unloadProcess.AddParameter("DateEnd", pr.DateEnd);
                        unloadProcess.AddParameter("IsSMO", pr.IsSmo);
                        unloadProcess.AddParameter("IsMO", pr.IsMo);


                        unloadProcess.SetExecutionOptions(true, true, true, 1000, "Выгрузка счетов за период...");
                        // The 'as' cast turns any result that is not a Hashtable into null, and
                        // then no folder is asked for and nothing is written.
                        Hashtable result = unloadProcess.GetExecutor().Execute(unloadProcess) as System.Collections.Hashtable;

                        // The casts below expect this shape: each result key (pun) maps to a
                        // Hashtable whose "FILES" entry maps a group key to a
                        // List<DictionaryEntry> of file name and byte[] content pairs.
                        if (result != null)
                        {
                            //Диалог для выбора папки
                            FolderBrowserDialog openDirectoryDialog = new FolderBrowserDialog();
                            // The last chosen folder is read from local settings and preselected.
                            // After OK, the new choice is written back under the same key.
                            System.Collections.Specialized.NameValueCollection settings = AppServices.LocalSettings.GetValues();
                            string curPath = settings == null ? null : settings["UnloadSchetsProcessPath"];
                            if (curPath != null && !string.IsNullOrEmpty(curPath))
                                openDirectoryDialog.SelectedPath = curPath;
                            openDirectoryDialog.Description = "Укажите путь выгрузки";

                            if (openDirectoryDialog.ShowDialog() == DialogResult.OK)
                            {
                                string path = openDirectoryDialog.SelectedPath;
                                AppServices.LocalSettings.GetValues()["UnloadSchetsProcessPath"] = openDirectoryDialog.SelectedPath;
                                if (pr.IsSmo)
                                {
                                    string baseSmoPath = Path.Combine(path, "SMO");
                                    foreach (string pun in result.Keys)
                                    {
                                        Hashtable punMap = (Hashtable)result[pun];
                                        string punDir = Path.Combine(baseSmoPath, pun);

                                        // Directory.CreateDirectory also creates the missing SMO
                                        // parent folder on the first pass.
                                        if (!Directory.Exists(punDir))
                                            Directory.CreateDirectory(punDir);

                                        // Добавляем папку с файлами
                                        Hashtable fileMap = (Hashtable)punMap["FILES"];
                                        foreach (string s in fileMap.Keys)
                                            foreach (DictionaryEntry files in (List<DictionaryEntry>)fileMap[s])
                                                File.WriteAllBytes(Path.Combine(punDir, (string)files.Key), (byte[])files.Value);

                                    }

                                }
                                if (pr.IsMo)
                                {
                                    string baseMoPath = Path.Combine(path, "MO");
                                    foreach (string pun in result.Keys)
                                    {
                                        Hashtable punMap = (Hashtable)((Hashtable)result[pun])["FILES"];
                                        foreach (string file in punMap.Keys)
                                        {
                                            List<DictionaryEntry> fileMap = (List<DictionaryEntry>)punMap[file];
                                            string fileDir = Path.Combine(baseMoPath, file);
                                            if (!Directory.Exists(fileDir))
                                                Directory.CreateDirectory(fileDir);

                                            foreach (DictionaryEntry de in fileMap)
                                            {
                                                File.WriteAllBytes(Path.Combine(fileDir, (string)de.Key), (byte[])de.Value);
                                            }

                                        }
                                    }
                                }
                                // Shown after the writes whatever the result holds, even if it has
                                // no keys.
                                MessageBox.Show("Все файлы выгружены!");



                            }

                        }
                    }
                    // Continue is cleared on every way out of this case, including a cancelled
                    // dialog or folder choice.
                    Process.Continue = false;

                    return;
                }
            #endregion
            #region LoadOMSSchet
                case "LoadOMSSchet":
                {
                    // The true argument to Create marks a new OMS_SCHET entity. If its open
                    // reaches COMMAND_OPEN_FORM here, the IsNew branch runs a file import instead
                    // of showing a form.
                    Process.AddNext(AppServices.ProcessFactory.CreateOpenProcess(AppServices.EntityFactory.Create("IXRARIX.OMS_SCHET", true)));
                    Process.Continue = false;
                    return;
                }
            #endregion
            #region MassSchetActUnload
                case "MassSchetActUnload":
                {
                    // Acts and reports differ only in the process name and the titles. The result
                    // is a flat map from file name to byte[], written straight into the dialog's
                    // OutputPath. An empty or null result creates no folder and shows no message.
                    DateRangeDialog pr = new DateRangeDialog("Выгрузка актов за период");
                    if (pr.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Process unloadProcess = new Process("UnloadActsProcess");
                        unloadProcess.AddParameter("DateBegin", pr.DateBegin);
                        unloadProcess.AddParameter("DateEnd", pr.DateEnd);

                        unloadProcess.SetExecutionOptions(true, true, true, 100, "Выгрузка актов за период...");
                        Hashtable result = unloadProcess.GetExecutor().Execute(unloadProcess) as System.Collections.Hashtable;

                        if (result != null && result.Count > 0)
                        {
                            if (!Directory.Exists(pr.OutputPath)) Directory.CreateDirectory(pr.OutputPath);

                            foreach (DictionaryEntry ds in result)
                            {
                                File.WriteAllBytes(Path.Combine(pr.OutputPath, (string)ds.Key), (byte[])ds.Value);
                            }
                        }
                    }
                    Process.Continue = false;
                    return;
                }
            #endregion
            #region MassReport
                case "MassReport":
                {
                    DateRangeDialog pr = new DateRangeDialog("Выгрузка отчетов за период");
                    if (pr.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Process unloadProcess = new Process("MassReportUnload");
                        unloadProcess.AddParameter("DateBegin", pr.DateBegin);
                        unloadProcess.AddParameter("DateEnd", pr.DateEnd);

                        unloadProcess.SetExecutionOptions(true, true, true, 100, "Выгрузка отчетов за период...");
                        Hashtable result = unloadProcess.GetExecutor().Execute(unloadProcess) as System.Collections.Hashtable;

                        if (result != null && result.Count > 0)
                        {
                            if (!Directory.Exists(pr.OutputPath)) Directory.CreateDirectory(pr.OutputPath);

                            foreach (DictionaryEntry ds in result)
                            {
                                File.WriteAllBytes(Path.Combine(pr.OutputPath, (string)ds.Key), (byte[])ds.Value);
                            }
                        }
                    }
                    Process.Continue = false;
                    return;
                }
            #endregion
            #region COMMAND_OPEN_FORM
                case "COMMAND_OPEN_FORM":
                {
                    // theForm stays null for a new register (the import path) and for entity names
                    // not listed below. In those cases no form is queued.
                    GEst.UI.Common.IForm theForm = null;
                    if (Form != null)
                    {
                        string queryTable = Form.EntityName.ToString();
                        // The three register entity names share one path, and the entity is cast
                        // to SelectionEvent for it.
                        if (queryTable.Equals("IXRARIX.OMS_SCHET") || queryTable.Equals("IXRARIX.TEMP_SCHET") || queryTable.Equals("IXRARIX.DISP_SCHET"))
                        {
                            SelectionEvent frm = (SelectionEvent)Form;
                            if (Form.IsNew)
                            {
                                // The normal open of the new entity is cancelled, and the record
                                // is produced by importing a chosen file instead.
                                frm.Cancel();
                                OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();
                                openFile.Multiselect = false;
                                // An empty Filter shows all files, with no type list.
                                openFile.Filter = "";
                                if (openFile.ShowDialog() == DialogResult.OK)
                                {
                                    byte[] inFile = File.ReadAllBytes(openFile.FileName);
                                    // An empty file is skipped with no message.
                                    if (inFile.Length != 0)
                                    {
                                        ImportProcess pr = (ImportProcess)AppServices.EntityFactory.Create("IXRARIX.PROCESS_IMPORT_OBJECT", true);
                                        pr.ImportMode.Value = 0;
                                        pr.SourceType.Value = 0;
                                        // ObjectType is chosen by the entity's runtime type.
                                        // OmsSchetEntry is tested first, so an entity that matches
                                        // both checks gets 28. Anything else, such as an entity
                                        // that is neither type, gets 0.
                                        if (Form is OmsSchetEntry)
                                            pr.ObjectType.Value = 28;
                                        else if (Form is TempSchetEntry)
                                            pr.ObjectType.Value = 1;
                                        else
                                            pr.ObjectType.Value = 0;
                                        pr.LoadData(inFile, false);
                                        pr.FileName.Value = Path.GetFileName(openFile.FileName);

                                        // There are two outcomes. If a created object comes back,
                                        // it is opened in its own form. Otherwise, if text files
                                        // come back, they are saved to a folder the user picks. A
                                        // null result, or no object and no files, ends silently.
                                        ImportResult iap = pr.Execute(null);
                                        if (iap != null && iap.CreatedObject != null)
                                        {
                                            AppServices.FormOpener.Open(iap.CreatedObject, false, "operator", this, null);
                                        }
                                        else if (iap != null && iap.Files.Count > 0)
                                        {
                                            
                                            FolderBrowserDialog fb = new FolderBrowserDialog();
                                            fb.ShowNewFolderButton = true;
                                            //Папка откуда открывали файл по умолчанию
                                            fb.SelectedPath = Path.GetDirectoryName(openFile.FileName);
                                            if (fb.ShowDialog() == DialogResult.OK)
                                            {
                                                
                                                string pf = fb.SelectedPath;
                                                foreach (string key in iap.Files.Keys)
                                                    File.WriteAllText(Path.Combine(pf, key), (string)iap.Files[key].Content, Encoding.GetEncoding(1251));
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An existing register record opens in RegistryForm.
                                theForm = new RegistryForm();
                            }
                        }
                        else if (queryTable.Equals("IXRARIX.SCHET_PERIOD"))
                        {
                            theForm = new PeriodForm();
                            SchetPeriodEntry sch = (SchetPeriodEntry)Form;
                            if (sch.IsNew)
                            {
                                // A new period gets the current user's saved settings, a creation
                                // date from ServerClock rather than the workstation clock, and an
                                // open flag, all before the form sees it.
                                sch.Settings = (PeriodSettings)AppServices.SettingsProvider.Load(AppServices.UserContext.GetCurrentUser());
                                sch.DateCreate.Value = AppServices.ServerClock.GetNow();
                                sch.IsOpen.Value = true;
                            }
                        }
                    }
                    if (theForm != null)
                    {
                        theForm.Entity = Form;
                        // Entity is set before the form is queued, so the form receives its
                        // record. Opening is then done by a follow-up COMMAND_OPEN_FORM process
                        // whose argument is the form itself.
                        Process.AddNext(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", theForm));
                    }
                    Process.Continue = false;

                    return;
                }
            #endregion
            #region OpenReestrFormOms
                case "OpenReestrFormOms":
                {
                    GEst.UI.Common.IForm frm = null;
                    // A form is built only when the argument is a MenuEntry, the payload of the
                    // menu entries added in InitializeModule. For any other argument nothing is
                    // queued.
                    if (Process.Argument is MenuEntry)
                        frm = new ReestrListForm(
                            (MenuEntry)Process.Argument);

                    if (frm != null)
                    {
                        frm.Entity = Form;
                        Process.AddNext(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", frm));
                    }
                    Process.Continue = false;

                    return;
                }
            #endregion
            #region TempSchetZpSendEnabled
                case "TempSchetZpSendEnabled":
                {
                    TempSchetEntry sender = (TempSchetEntry)Process.Argument;
                    // The direct cast requires a TempSchetEntry argument. Attributes are loaded
                    // under the Edit and ManualSend rights, and Reload refreshes the record so the
                    // status check below sees current data.
                    sender.LoadAttributes(new ActAttributeRule(new ParameterFactory.AccessList(new AccessRightItem[] { AccessRights.Edit, SchetRights.ManualSend })));
                    sender.Reload();
                    // If the entity has no Schet, the check is skipped and the send goes ahead. A
                    // closed Schet stops the case with a message.
                    if (sender.Schet != null && !AppServices.SchetStatusChecker.IsOpen(sender.Schet.Status))
                    {
                        
                        MessageBox.Show("Счет закрыт!", "Ручная отправка запроса в ЦС");
                        Process.Continue = false;
                        return;
                        
                    }
                    // Form and sender point to the same argument object when it is a
                    // BusinessObject. The second Reload picks up the state after sending.
                    AppServices.ZpRequestSender.Send((Guid)Form.Id);
                    sender.Reload();
                    Process.Continue = false;

                    return;
                }
            #endregion
            }
        }

        /// <summary>
        /// Items appear only when the flags from InitializeModule are set, and their command names
        /// match cases in doProcessIncome. An entity that matches both type checks gets both items.
        /// </summary>
        public void AddContextMenuItems(MenuNode vtn, BusinessObject Entity, string formAlias, ActionContext Platform)
        {
            if (Entity is TempSchetEntry && zpSendEnabled)
                vtn.AddItem(AppServices.ContextMenuFactory.Create("Повторно отправить в ФФОМС", "TempSchetZpSendEnabled"), null, null);
            if (Entity is SelectionEvent && unloadSchetToDataBus)
                vtn.AddItem(AppServices.ContextMenuFactory.Create("Выгрузить счет в ТФОМС", "SchetUnloadToDataBus"), null, null);
        }
    }
}
