/*
 * Adds FLK schema and settings commands to the administrator menu and to object context menus, and
 * handles the processes those commands raise on the client. GetBOInfos registers the process names
 * and object types that ProcessBusinessObject serves. The menu commands carry the same type names,
 * and the context commands carry the process names RefreshFLK and LoadSchemaFile, so a name
 * changed in one place must change in the others. Opening a form wraps the chosen editor in a
 * child COMMAND_OPEN_FORM process, while refresh and file loading start processes of their own.
 */
using System;
using System.Collections.Generic;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System.Collections;
using RaldaVia.Common;
using GEst.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// Клиентский модуль для работы с ФЛК
    /// </summary>
    class FlkSchemaClientModule : RaldaVia.Client.ClientModuleBase, GEst.Common.IClientModule
    {
        /// <summary>
        /// Определяет команды, которые нужно добавить в главное меню
        /// </summary>
        /// <param name="commands">Коллекция команд, в которую следует добавить выпадающие меню</param>
        /// <param name="features">Таблица features, по которым строится главное меню</param>
        public override void InitializeFormsMenuCommands(RaldaVia.Common.BaseActionCommandCollection commands, Hashtable features)
        {
            // Both commands below go into the submenu found by this path; their EditBOType values
            // match types that ProcessBusinessObject maps to editor forms.
            var moduleMenu = commands.GetMenuByPath("Модуль Администратора/Администрирование/Настройка принятия");

            var bdmNew = new RaldaVia.Common.BaseActionCommand()
            {
                Text = "Настройки загрузки",
                EditBOType = "IES.FLK_SETTINGS",
                InfoWithDescription = "",
                IsEnabled = true
            };

            moduleMenu.Add(new RaldaVia.Common.BaseActionMenuCommand(bdmNew));

            bdmNew = new RaldaVia.Common.BaseActionCommand()
            {
                Text = "ФЛК Схема",
                EditBOType = "IES.FLK_SCHEMA",
                InfoWithDescription = "",
                IsEnabled = true
            };

            moduleMenu.Add(new RaldaVia.Common.BaseActionMenuCommand(bdmNew));
        }

        /// <summary>
        /// Возвращает список типов объектов, для которых в процессоре будут выполняться методы 
        /// Выполнение метода ProcessBusinessObject и CalculateOnClient, если обработчик GetProcessName присваивает процессу CalculateProcess имя '*'.
        /// </summary>
        /// <returns>Возвращает список типов объектов, для которых в процессоре будут выполняться методы</returns>
        public override List<BOInfo> GetBOInfos()
        {
            var allBOInfo = base.GetBOInfos();
            // Each editable FLK type gets a COMMAND_OPEN_FORM entry; a type left out here would
            // not reach the form switch in ProcessBusinessObject.
            allBOInfo.Add(new BOInfo("COMMAND_OPEN_FORM", "IES.FLK_SCHEMA"));
            allBOInfo.Add(new BOInfo("COMMAND_OPEN_FORM", "IES.FLK_SCHEMA_ITEM"));
            allBOInfo.Add(new BOInfo("COMMAND_OPEN_FORM", "IES.FLK_SCHEMA_TYPE"));
            allBOInfo.Add(new BOInfo("COMMAND_OPEN_FORM", "IES.FLK_SETTINGS"));
            allBOInfo.Add(new BOInfo("COMMAND_OPEN_FORM", "IES.FLK_SETTINGS_ITEM"));
            // The context commands RefreshFLK and LoadSchemaFile are registered with a null type,
            // so they are keyed by process name alone.
            allBOInfo.Add(new BOInfo("RefreshFLK", null));
            allBOInfo.Add(new BOInfo("LoadSchemaFile", null));
            return allBOInfo;
        }

        /// <summary>
        /// Обрабатывает процессы для бизнес-объекта
        /// </summary>
        /// <param name="process">Процесс бизнес-объекта</param>
        public override void ProcessBusinessObject(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // This is a direct cast taken before the switch, so process.Object must be a
            // BaseBusinessObject for every process name handled here; any other object type throws
            // InvalidCastException.
            BaseBusinessObject bo = (BaseBusinessObject)process.Object;
            // Keeps each process handled here on the client rather than sending it to the server.
            process.SendOnServer = false;
            string processName = process.Name;
            switch (processName)
            {
                case "COMMAND_OPEN_FORM":
                    GEst.UI.Common.IForm form = null;
                    // The editor form is chosen by the object's description name; a name not
                    // listed leaves form null, so nothing opens and no error is raised.
                    switch (bo.Description.Name)
                    {
                        case "IES.FLK_SCHEMA":
                            form = new IXRARIX.Client.SchemaMenuEditorForm();
                            break;
                        case "IES.FLK_SCHEMA_ITEM":
                            form = new IXRARIX.Client.SchemaItemEditorForm();
                            break;
                        case "IES.FLK_SCHEMA_TYPE":
                            form = new IXRARIX.Client.SchemaTypeEditorForm();
                            break;
                        case "IES.FLK_SETTINGS":
                            form = new IXRARIX.Client.SchemaSettingsEditorForm();
                            break;
                        case "IES.FLK_SETTINGS_ITEM":
                            form = new IXRARIX.Client.SchemaSettingItemsEditorForm();
                            break;
                    }
                    if (form != null)
                    {
                        form.Data = bo;
                        // The form is not shown here; it becomes the object of a child
                        // COMMAND_OPEN_FORM process added to the current one.
                        RaldaVia.Common.Process formActionProcess = new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form);
                        process.Add(formActionProcess);
                        process.SendOnServer = false;
                    }
                    break;
                case "RefreshFLK":
                    // Starts a separate process with no object, so the refresh does not use the
                    // selected FLK object.
                    var pr = new RaldaVia.Common.Process("REFRESH_FLK_HOLDER");
                    pr.Run();
                    break;
                case "LoadSchemaFile":
                    var ofd = new System.Windows.Forms.OpenFileDialog();
                    ofd.Filter = "XSD схема (*.xsd)|*.xsd|XML булк схема (*.xml)|*.xml";
                    // Cancelling the dialog ends the case with no process started; only an OK
                    // result passes the chosen path on.
                    if(ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string selectedFilePath = ofd.FileName;
                        var p = new RaldaVia.Common.Process("LOAD_FLK_SCHEMA", selectedFilePath);
                        p.Run();
                    }
                    break;
            }
        }

        /// <summary>
        /// Проверяет, была ли загружена клиентская сборка
        /// </summary>
        public static bool IsLoaded()
        {
            // The lookup uses the fixed pair IES and FlkSchemaClientModule rather than the type
            // itself.
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ClassInfo("IES", "FlkSchemaClientModule"));
        }

        /// <summary>
        /// Формирует дополнительные команды для бизнес-объекта
        /// </summary>
        /// <param name="collection">Коллекция контекстов команд с группировкой, в которую нужно добавить команды</param>
        /// <param name="bo">бизнес-объект</param>
        /// <param name="context">Контекст</param>
        /// <param name="requestType">Тип запрошенных данных</param>
        public void DefineCommands(BaseActionCommandCollection collection, BaseBusinessObject bo, string context, MenuRequestType requestType)
        {
            // Only schema, settings and settings item objects get the refresh and load commands,
            // while schema item and schema type objects get none. The second argument of each
            // command is a process name registered in GetBOInfos.
            if(bo is FLK_SCHEMA || bo is FLK_SETTINGS || bo is FLK_SETTINGS_ITEM)
            {
                collection.Add(new GEst.Common.BaseActionMenuCommand(new BaseActionCommand("Обновить холдер ФЛК", "RefreshFLK")));
                collection.Add(new GEst.Common.BaseActionMenuCommand(new BaseActionCommand("Загрузить ФЛК схему", "LoadSchemaFile")));
            }
        }
    }
}
