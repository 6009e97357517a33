/*
 * Adds the GAR FIAS administration entries to the client menu and handles the commands those
 * entries raise. AddMenuItems puts a load command and five journal forms under "Администратор",
 * and GetCommandDefinitions and GetSecondaryCommandDefinitions declare the matching command names.
 * HandleOpenForm builds a view form for the five journal entities. ExecuteLoadCommand turns the
 * load form and GAR version commands into a new "LoadGARFIAS" process sent through ModuleHelper.
 * DefineCommands adds the three version commands to the context menu of an ArchiveSource, so the
 * command strings must stay the same in all these places.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Client;
using GEst.UI.Common;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using WELTELIN.Entities;
using GEst.Business.Common.MenuItems;
using GEst.Business.Common;
using GEst.Business.Common.Entities;
using GEst.Business.Common.ContextMenu;

namespace WeltelinAdministration
{
    /// <summary>
    /// Модуль загрузки ГАР ФИАС, открытия журналов ФИАС
    /// </summary>
    partial class WeltelinAdministratorModule : ClientModuleBase, IClientModule, ICommandDefiner
    {
        /// <summary>
        /// The module is identified by the group "WELTELIN" and its own name; IsAccessAllowed
        /// checks access with this value and the registration class registers the module type under
        /// it.
        /// </summary>
        public static readonly ModuleInformation Information = new ModuleInformation("WELTELIN", "AdministratorClientModule");

        /// <summary>
        /// Доступен ли модуль
        /// </summary>
        internal static bool IsAccessAllowed()
        {
            return ClientModuleHelper.IsAccessAllowed(Information);
        }

        /// <summary>
        /// Добавляем в меню
        /// </summary>
        public override void AddMenuItems(Menu menu, Hashtable hashtable)
        {
            // "Администратор" --> "Загрузить ГАР ФИАС"
            menu.GetLevel("Администратор").Add(new CommandItem("Загрузить ГАР ФИАC", "OpenLoadForm"));

            // "Администратор" / "ФИАС" / журналы
            Menu menuWELTELIN = menu.Add("Администратор").Add("ФИАС");
            // One variable is reused, but each journal gets a new MenuCommand instance bound to
            // its own form entity.
            MenuCommand menuItem;

            menuItem = new MenuCommand { Caption = "Реестр образующих элементов" };
            ((IDataSourceBinding)menuItem).Form = "WELTELIN.ADDROBJ";
            menuItem.ShowAll = true;
            menuWELTELIN.Add(menu.Add(menuItem));

            menuItem = new MenuCommand { Caption = "Сведения по отдельным зданиям, сооружениям" };
            ((IDataSourceBinding)menuItem).Form = "WELTELIN.HOUSE";
            menuItem.ShowAll = true;
            menuWELTELIN.Add(menu.Add(menuItem));

            menuItem = new MenuCommand { Caption = "Сведения по нормативному документу" };
            ((IDataSourceBinding)menuItem).Form = "WELTELIN.NORMDOC";
            menuItem.ShowAll = true;
            menuWELTELIN.Add(menu.Add(menuItem));

            menuItem = new MenuCommand { Caption = "Сведения по помещениям" };
            ((IDataSourceBinding)menuItem).Form = "WELTELIN.ROOM";
            menuItem.ShowAll = true;
            menuWELTELIN.Add(menu.Add(menuItem));

            menuItem = new MenuCommand { Caption = "Сведения по земельным участкам" };
            ((IDataSourceBinding)menuItem).Form = "WELTELIN.STEAD";
            menuItem.ShowAll = true;
            menuWELTELIN.Add(menu.Add(menuItem));
        }

        /// <summary>
        /// Перечень команд, которые может выполнить модуль, по данным из меню
        /// </summary>
        public override List<ClientModuleCommand> GetCommandDefinitions()
        {
            // The command list starts from what ClientModuleHelper derives for this module, and
            // the entries below are appended to it.
            List<ClientModuleCommand> result = ClientModuleHelper.GetCommands(this);
            // Меню "Администратор" --> "Загрузить ГАР ФИАС"
            result.Add(new ClientModuleCommand("OpenLoadForm", null));
            // The three GAR commands are bound to the version entity and match, by name, the
            // branches of ExecuteLoadCommand and the items built in DefineCommands.
            result.Add(new ClientModuleCommand("LoadGARFIAS_Client", "WELTELIN.GAR_VERSION"));
            result.Add(new ClientModuleCommand("LoadGARFIAS_Delta", "WELTELIN.GAR_VERSION"));
            result.Add(new ClientModuleCommand("SetMainVersion", "WELTELIN.GAR_VERSION"));
            // These five entries name the same entities as the journal menu items and as the check
            // in HandleOpenForm; a new journal has to be added in all three places.
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            return result;
        }

        /// <summary>
        /// Перечень команд, которые может принимать к исполнению объект.
        /// </summary>
        /// <returns>Список команд</returns>
        public override List<ClientModuleCommand> GetSecondaryCommandDefinitions()
        {
            // The commands the module accepts start from the helper's list, and only the five
            // journal open commands are appended.
            List<ClientModuleCommand> result = ClientModuleHelper.GetReciviableCommands(this);
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
            result.Add(new ClientModuleCommand("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            return result;
        }
        
        /// <summary>
        /// Обработчик GetNotification сервера
        /// </summary>
        public override void HandleOpenForm(ProcessTarget target, Process process, ProcessOutput processOutput)
        {
            // только для запроса, и если это наше уведомление
            if (target == ProcessTarget.COMMON &&
                String.Equals(process.GetCommand(), "COMMAND_OPEN_FORM", StringComparison.InvariantCultureIgnoreCase))
            {
                // With `as`, a parameter of another type gives null and the whole notification is
                // skipped without an error.
                var entityData = process.ExecutorParams as FormHost;
                // Если получены корректные данные
                if (entityData != null)
                {
                    // удаляем из тасклиста это уведомление
                    process.ClearParam();
                    // The form stays null unless the entity name matches; then nothing is sent,
                    // although the parameters have already been cleared.
                    IForm form = null;

                    // Если во входных аргументах контекст не задан
                    if (String.IsNullOrEmpty(process.GetParamValue("Context") as String))
                    {
                        // The name is compared ignoring case, so for example "weltelin.house" also
                        // opens the house journal.
                        string entityName = entityData.EntityName;
                        if (String.Equals(entityName, "WELTELIN.ADDROBJ", StringComparison.InvariantCultureIgnoreCase) ||
                            String.Equals(entityName, "WELTELIN.HOUSE", StringComparison.InvariantCultureIgnoreCase) ||
                            String.Equals(entityName, "WELTELIN.NORMDOC", StringComparison.InvariantCultureIgnoreCase) ||
                            String.Equals(entityName, "WELTELIN.ROOM", StringComparison.InvariantCultureIgnoreCase) ||
                            String.Equals(entityName, "WELTELIN.STEAD", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Сразу формируем просмотр
                            form = new AutoDataForm();
                            ((AutoDataForm) form).IsPersistFormStyle = true;
                        }

                        // если форму на просмотр явно создали
                        if (form != null)
                        {
                            // если там нет редактора, то создаем и человек сразу видит объекты
                            if (form.EditForm == null)
                            {
                                // Data is shown and the module is set as parent only when the form
                                // has no edit form; a non-null form is sent in either case.
                                form.ShowForms(entityData);
                                form.ParentModule = this;
                            }
                            ModuleHelper.SendNotification(process, new Process("COMMAND_OPEN_FORM", form));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик execute сервера
        /// </summary>
        public override void ExecuteLoadCommand(Process process, ProcessOutput output)
        {
            // This is a direct cast, unlike the `as` in HandleOpenForm: parameters of another type
            // throw InvalidCastException before any command is checked.
            var entityData = (FormHost)process.ExecutorParams;
            string command = process.GetCommand();
            // Открываем форму загрузки ГАР ФИАС
            if (String.Equals(command,"OpenLoadForm", StringComparison.InvariantCultureIgnoreCase))
            {
                // The load form is opened through the same "COMMAND_OPEN_FORM" notification that
                // the journals use.
                ModuleHelper.SendNotification(process, new Process("COMMAND_OPEN_FORM", new WeltelinLoadForm()));
                process.ClearParam();
            }
            else if (String.Equals(command, "LoadGARFIAS_Client", StringComparison.InvariantCultureIgnoreCase))
            {
                // Загрузка полной версии ГАРа
                if (IsPathValid(ClientUIHandler))
                {
                    // The full load runs only if the user answers Yes; on No the parameters are
                    // still cleared below.
                    if (ModuleHelper.ShowInformationMessage("Будет загружена полная версия ГАР ФИАС", "Загрузка ГАР ФИАС", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // A full load resets the entity's update request from
                        // ArchiveSource.Current and clears its modified flag, which the delta load
                        // does not do.
                        entityData.UpdateRequest = new WeltelinUpdateRequest(ArchiveSource.Current);
                        entityData.IsModified = false;
                        // The "LoadGARFIAS" process carries IsFull = true, the same
                        // ClientUIHandler value that passed IsPathValid as ParamZip, and the
                        // version key.
                        Process newProcess = new Process("LoadGARFIAS");
                        newProcess.SetParamValue("IsFull", true);
                        newProcess.SetParamValue("ParamZip", ClientUIHandler);
                        newProcess.SetParamValue("VersionId", entityData.KeyValue);
                        // The common request notification with the "Загрузка:" caption is sent
                        // first, and then the load process itself.
                        ModuleHelper.SendCommonRequestNotification(newProcess, true, false, true, "Загрузка:");
                        ModuleHelper.SendNotification(newProcess);
                    }
                }
                else
                {
                    ModuleHelper.ShowInformationMessage("Путь к папке указан некорректно", "Загрузка ГАР ФИАС");
                }

                // Parameters are cleared in every outcome of this branch: invalid path, No, or a
                // sent load.
                process.ClearParam();

            }
            else if (String.Equals(command, "LoadGARFIAS_Delta", StringComparison.InvariantCultureIgnoreCase))
            {
                // Загрузка дополнительной версии ГАРа
                if (IsPathValid(ClientUIHandler))
                {
                    if (ModuleHelper.ShowInformationMessage("Будет загружена дополнительная версия ГАР ФИАС", "Загрузка ГАР ФИАС", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The delta load uses the same process name as the full load and differs
                        // only in IsFull = false.
                        Process newProcess = new Process("LoadGARFIAS");
                        newProcess.SetParamValue("IsFull", false);
                        // When IsVersionFull is true, the ClientUIHandler value is sent as
                        // ParamZip, as in the full load; otherwise the user picks an archive file.
                        if (IsVersionFull)
                        {
                            newProcess.SetParamValue("ParamZip", ClientUIHandler);
                            newProcess.SetParamValue("VersionId", entityData.KeyValue);
                            ModuleHelper.SendCommonRequestNotification(newProcess, true, false, true, "Загрузка:");
                            ModuleHelper.SendNotification(newProcess);
                        }
                        else
                        {
                            System.Windows.Forms.OpenFileDialog myOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
                            myOpenFileDialog.Filter = "";
                            if (myOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                // Here ParamZip holds the whole file as a byte array and the
                                // ClientUIHandler value goes into UnpackFolder, so ParamZip is a
                                // byte array here and not the handler value. File.ReadAllBytes
                                // throws if the file cannot be read.
                                newProcess.SetParamValue("ParamZip", File.ReadAllBytes(myOpenFileDialog.FileName));
                                newProcess.SetParamValue("UnpackFolder", ClientUIHandler);
                                // If the dialog is cancelled, no process is sent and only the
                                // parameters are cleared.
                                newProcess.SetParamValue("VersionId", entityData.KeyValue);
                                ModuleHelper.SendCommonRequestNotification(newProcess, true, false, true, "Загрузка:");
                                ModuleHelper.SendNotification(newProcess);
                            }
                        }

                    }
                }
                else
                {
                    ModuleHelper.ShowInformationMessage("Путь к папке указан некорректно", "Загрузка ГАР ФИАС");
                }

                process.ClearParam();

            }
            else if (String.Equals(command, "SetMainVersion", StringComparison.InvariantCultureIgnoreCase))
            {
                // Устанавливаем полную версию ГАРа как основную
                if (ModuleHelper.ShowInformationMessage("Данная версия будет помечена как основная", "ГАР ФИАС", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The mark-as-main command sends only VersionId and IsFull = true, with no
                    // ParamZip, and no progress notification is sent before it.
                    Process newProcess = new Process("LoadGARFIAS");
                    newProcess.SetParamValue("VersionId", entityData.KeyValue);
                    newProcess.SetParamValue("IsFull", true);
                    ModuleHelper.SendNotification(newProcess);
                }

                // As in the other branches, parameters are cleared whether the user answers Yes or
                // No.
                process.ClearParam();
            }
        }

        /// <summary>
        /// Не пустое ли значение
        /// </summary>
        /// <param name="value">Проверяемое значение</param>
        /// <returns>Да или нет</returns>
        private bool IsNotNull(String value)
        {
            // This gives true only if the value has at least one non-whitespace character: null,
            // "" and "   " all give false.
            return !String.IsNullOrEmpty(value) && !String.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Добавление команд в меню
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="entity"></param>
        /// <param name="primaryKeys"></param>
        /// <param name="parentLevel"></param>
        public void DefineCommands(Menu menu, FormHost entity, string primaryKeys, MenuLevel parentLevel)
        {
            // The version commands are added only for an ArchiveSource; for any other entity the
            // menu is left as it is.
            var entityData = entity as ArchiveSource;
            if (entityData != null)
            {
                // Each item carries a Process whose command name matches a branch of
                // ExecuteLoadCommand, together with the selected version entity.
                menu.Add(parentLevel, new MenuCommand("Загрузить основную версию",
                                                      new Process("LoadGARFIAS_Client", entityData)));
                menu.Add(parentLevel, new MenuCommand("Загрузить дополнительную версию",
                                                      new Process("LoadGARFIAS_Delta", entityData)));
                menu.Add(parentLevel, new MenuCommand("Пометить версию как основную",
                new Process("SetMainVersion", entityData)));
                // Three empty lines are appended to the same level after the commands.
                menu.AddEmptyLine(parentLevel);
                menu.AddEmptyLine(parentLevel);
                menu.AddEmptyLine(parentLevel);
            }
        }
    }
}
