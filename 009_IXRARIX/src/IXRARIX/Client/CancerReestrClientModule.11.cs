/*
 * Adds the oncology menu entries and handles the processes they raise on the client.
 * RegisterCommands puts a plugin named ManualLoadCancerFile under the re-examination service load
 * menu, and two table views, for IES.ROD_FILE and IES.ROD_ITEM, under one group.
 * GetExternalParameters lists the same name with a null value. ProcessCommunication picks its
 * handler by process name.
 */
using System;
using RaldaVia.Client;
using GDocBindings.Common;
using GEst.UI.Editors;
using GEst.Expression;
using GEst.Service.Data;
using GEst.Data.SQL.Generator;
using GEst.Service.Features;
using GEst.Data.Common;
using IXRARIX.Entities.Client;
using GEst.UI.Common;
using GEst.Client.Commands.Handlers;
using System.Collections.Generic;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    /// <summary>
    /// Модуль ведения реестроа учета злокачественных опухолей
    /// </summary>
    class CancerReestrClientModule : ClientModuleBase, IClientModule
    {
        public static bool IsLoaded
        {
            get
            {
                // Nothing is cached: each read asks the module processor about the item with group
                // IES and this class name.
                return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new ClientModuleItem("IES", "CancerReestrClientModule"));
            }
        }

        public override void RegisterCommands(CommandsCollection commands, System.Collections.Hashtable features)
        {
            // The plugin name here must equal the ManualLoadCancerFile case in
            // ProcessCommunication; the switch there has no default, so any other name reaches no
            // handler.
            commands.AddCommand(@"Модуль реэкспертизы/Сервис/Загрузка").AddPlugin(new Plugin(@"Загрузить файл со сведениями о онкобольных", @"ManualLoadCancerFile"));
            CommandGroup normCat = commands.AddCommand(@"Онкобольные");
            normCat.Add(new Plugin(new PluginData { Caption = "Загруженные файлы", TableName = "IES.ROD_FILE", Context = Context, Visible = true }).Registrate());
            normCat.Add(new Plugin(new PluginData { Caption = "Записи", TableName = "IES.ROD_ITEM", Context = Context, Visible = true }).Registrate());
        }
        public override List<ExternalParameterDescription> GetExternalParameters()
        {
            List<ExternalParameterDescription> lst = base.GetExternalParameters();
            lst.Add(new ExternalParameterDescription("ManualLoadCancerFile", null));
            return lst;
        }

        public override void ProcessCommunication(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            string processName = process.Name;
            switch (processName)
            {
                case "COMMAND_OPEN_FORM":
                    process.GetParameter("Context");
                    // This is a direct cast, so a process object that is neither null nor a BO
                    // throws here.
                    BO bo = (BO)process.Object;
                    IForm openForm = null;
                    if (openForm != null)
                    {
                        openForm.Data = bo;
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", openForm));
                    }
                    // Both handled cases clear SendOnServer on the process they were given.
                    process.SendOnServer = false;
                    break;
                case "ManualLoadCancerFile":
                    // The filter string uses the description|pattern pair form, so the dialog
                    // lists only .zip files.
                    Utils.LoadSelectedFile(@"ZIP файл (*.zip)|*.zip", 0, 16, changeToFiles: false, clone: false, noneMessage: null, formCaption: @"Загрузка сведений о онкобольных");
                    process.SendOnServer = false;
                    break;
            }
        }
        public void ParollerModify(CommandsCollection collection, BO bo, string context, RequestType requestType)
        {

        }
    }
}
