/*
 * Client module for the administrator feature. It adds a service command that loads GAR FIAS data
 * and a Справочники/ФИАС menu of five dictionary forms. It subscribes to the matching server
 * messages and handles them on the client. The menu entries and the subscriptions use the same
 * command strings that the two handlers switch on. Opening one of the five dictionaries is
 * intercepted in the Before stage and answered locally with a read-only AutoDataForm. The load
 * command asks for a folder and a GAR version, then runs the LoadGARFIAS process with progress
 * display.
 */
using WELTELIN.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.UI.Common;
using RaldaVia.Expressions;
using RaldaVia.Entities;

namespace WELTELIN.Client
{
    /// <summary>
    /// Клиентский модуль вывода формы в режиме Формы/ЖТ
    /// </summary>
    class AdministratorClientModule : ClientModuleBase
    {
        /// <summary>
        /// Feature key under which the schema starter registers this module and by which IsLoaded
        /// looks it up.
        /// </summary>
        public static readonly FeatureKeyString Key = new FeatureKeyString("WELTELIN", "AdministratorClientModule");

        internal static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(AdministratorClientModule.Key);
            }
        }

        /// <summary>
        /// The command string LoadGARFIAS_Client and the five form names here must stay in step
        /// with the subscriptions and the case labels below, since the handlers match on these
        /// exact strings.
        /// </summary>
        public override void FeatureSettingsInitialization(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            var serviceCommand = commands.AddCommand("Модуль Администратора/Сервис");
            {
                serviceCommand.Add(new CustomCommand("Загрузить ГАР ФИАС", "LoadGARFIAS_Client"));
            }

            var dictionariesCommand = commands.AddCommand("Справочники");
            {
                // The variable is rebound to the nested ФИАС submenu, so the five items below land
                // under Справочники/ФИАС rather than directly under Справочники.
                dictionariesCommand = dictionariesCommand.AddCommand("ФИАС");
                {
                    dictionariesCommand.Add(new OpenFormCommand("Реестр образующих элементов", "WELTELIN.ADDROBJ"));
                    dictionariesCommand.Add(new OpenFormCommand("Сведения по отдельным зданиям, сооружениям", "WELTELIN.HOUSE"));
                    dictionariesCommand.Add(new OpenFormCommand("Сведения по нормативному документу", "WELTELIN.NORMDOC"));
                    dictionariesCommand.Add(new OpenFormCommand("Сведения по помещениям", "WELTELIN.ROOM"));
                    dictionariesCommand.Add(new OpenFormCommand("Сведения по земельным участкам", "WELTELIN.STEAD"));
                }
            }
        }

        /// <summary>
        /// Extends the base subscription list. Update messages cover the load command as well as
        /// the five form openings, while the data list below covers only the form openings.
        /// </summary>
        public override List<ServerCommandDescription> GetClientUpdateMessagesToReceive()
        {
            var serverCommands = base.GetClientUpdateMessagesToReceive();
            // Подписка для вывода формы в режиме Формы/ЖТ
            {
                serverCommands.Add(new ServerCommandDescription("LoadGARFIAS_Client"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            }
            return serverCommands;
        }

        public override List<ServerCommandDescription> GetClientDataMessagesToReceive()
        {
            var serverCommands = base.GetClientDataMessagesToReceive();
            // Подписка для вывода формы в режиме Формы/ЖТ
            {
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
                serverCommands.Add(new ServerCommandDescription("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            }
            return serverCommands;
        }

        public override void HandleClientUIRPCCommandStage(RemoteCommandExecutionStage stage, Process process, ProcessOutput processOutput)
        {

            // Only the Before stage is acted on; every other stage passes through untouched.
            if (stage == RemoteCommandExecutionStage.Before)
            {
                if (process.Name == "COMMAND_OPEN_FORM")
                {
                    var databaseObjectInfo = process.Object as DatabaseObjectInfo;
                    if (databaseObjectInfo != null)
                    {
                        // Set as soon as the object is a DatabaseObjectInfo. The command therefore
                        // stays on the client even when a Context parameter is present or the name
                        // matches none of the five cases, so no form is built.
                        process.SendOnServer = false;

                        IForm form = null;

                        var context = process.GetParameter("Context") as string;
                        // A non-empty Context parameter skips form creation entirely.
                        if (string.IsNullOrEmpty(context))
                        {
                            switch (databaseObjectInfo.method().ToString())
                            {
                                case "WELTELIN.ADDROBJ":
                                case "WELTELIN.HOUSE":
                                case "WELTELIN.NORMDOC":
                                case "WELTELIN.ROOM":
                                case "WELTELIN.STEAD":
                                    // All five dictionaries open in the same generic form, forced
                                    // read-only.
                                    form = new RaldaVia.Client.AutoDataForm() { ForceReadOnly = true };
                                    break;
                            }
                            if (form != null)
                            {
                                // Data is filled from the command object only if the form does not
                                // already carry some.
                                if (form.Data == null)
                                {
                                    form.Data = databaseObjectInfo;
                                }
                                // The prepared form goes back as a child COMMAND_OPEN_FORM process
                                // that carries the form itself instead of the database object.
                                process.Add(new Process("COMMAND_OPEN_FORM", form));
                            }
                        }
                    }
                }
            }
        }

        public override void HandleClientUIRPCCommand(Process process, ProcessOutput processOutput)
        {
            var doi = (DatabaseObjectInfo)process.Object;
            switch (process.Name)
            {
                case "LoadGARFIAS_Client":
                    {
                        // The load starts only if the user confirms a folder. Cancelling runs
                        // nothing, and the command still stays on the client because SendOnServer
                        // is cleared after the block.
                        var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                        if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            var processGAR = new Process("LoadGARFIAS");
                            // ParamZip carries the chosen folder path.
                            processGAR.SetParameterValue("ParamZip", folderBrowserDialog.SelectedPath);
                            // A full load of the GAR version picked from its list; the server's handler marks that version loaded.
                            var version = (GEst.Common.BaseObject)GEst.Processes.UI.OpenListProcess.OpenListModal(new GEst.Common.UI.StandardListFormParameters { Entity = GAR_VERSION._Entity });
                            processGAR.SetParameterValue("IsFull", true);
                            // If the modal list yields null, the null-conditional sets VersionId
                            // to null instead of throwing.
                            processGAR.SetParameterValue("VersionId", version?.PrimaryKey);
                            // Progress is shown in percent under the caption Загрузка:, and the
                            // process is flagged as local.
                            processGAR.SetIndicationMode(usePercentMode: true, proceedHidden: false, localProcess: true, message: "Загрузка:");
                            processGAR.Run();
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case "COMMAND_OPEN_FORM":
                    switch (doi.method().ToString())
                    {
                        case "WELTELIN.ADDROBJ":
                        case "WELTELIN.HOUSE":
                        case "WELTELIN.NORMDOC":
                        case "WELTELIN.ROOM":
                        case "WELTELIN.STEAD":
                            break;
                    }
                    break;
            }
        }
    }
}
