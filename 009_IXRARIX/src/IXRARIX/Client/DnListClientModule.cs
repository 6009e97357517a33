/*
 * Registers the client side of a dispensary observation data module ("Диспансерное наблюдение").
 * CreateActions adds a menu item under the re-examination load service and a menu group with four
 * folder views over IES entities. The "ManualLoadDnFile" name links three places: the menu item,
 * the request type list from GetRequestTypes, and the case in ProcessMessage that opens a ZIP file
 * picker on the client. IsLoaded lets other code check whether the module is registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.Client.ClientModules;
using DA = RaldaVia.Common.VCDataAccess;
using RaldaVia.Entities.Query;
using IXRARIX.Entities.Query;

namespace IXRARIX.Client
{
    class DnListClientModule : ClientModuleBase, IActionGroupCreator
    {
        /// <summary>
        /// The lookup uses the pair "IES"/"DnListClientModule", so it depends on the module being
        /// registered under exactly that name.
        /// </summary>
        public static bool IsLoaded
        {
            get { return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ObjectWithName("IES", "DnListClientModule")); }
        }
        public override void CreateActions(GEst.UI.Common.ActionCollection commands, Hashtable features)
        {
            // The second argument "ManualLoadDnFile" must match the name added in GetRequestTypes
            // and the case in ProcessMessage. If these names differ, the menu item has no handler.
            commands["Модуль реэкспертизы/Сервис/Загрузка"]
                .AddRange(new GEst.UI.Common.ActionGroup("Загрузить файл сведений о диспансерном наблюдении", "ManualLoadDnFile"));

            var groupDn = commands.FindOrCreate("Диспансерное наблюдение");

            // The four folders follow one pattern, one per entity: loaded files, observation
            // records, insured person records and observation fact records. They all share this
            // module's Context.
            var folderFiles = new FolderGroup()
            {
                CaptionText = "Загруженные файлы",
                EntityName = "IES.DN_LIST_FILE",
                Context = Context,
                IsForceFilter = true
            };
            groupDn.Add(ActionsAndActionGroups.CreateActionGroup(new GEst.UI.Common.ActionRunProcess(folderFiles)));

            var folderDn = new FolderGroup()
            {
                CaptionText = "Сведения о ДН",
                EntityName = "IES.DN_LIST",
                Context = Context,
                IsForceFilter = true
            };
            groupDn.Add(ActionsAndActionGroups.CreateActionGroup(new GEst.UI.Common.ActionRunProcess(folderDn)));

            var folderPers = new FolderGroup()
            {
                CaptionText = "Записи о застрахованном",
                EntityName = "IES.DN_LIST_PERS",
                Context = Context,
                IsForceFilter = true
            };
            groupDn.Add(ActionsAndActionGroups.CreateActionGroup(new GEst.UI.Common.ActionRunProcess(folderPers)));

            var folderDnFact = new FolderGroup()
            {
                CaptionText = "Записи о фактах диспансерного наблюдения",
                EntityName = "IES.DN_LIST_PERS_DN_FACT",
                Context = Context,
                IsForceFilter = true
            };
            groupDn.Add(ActionsAndActionGroups.CreateActionGroup(new GEst.UI.Common.ActionRunProcess(folderDnFact)));
        }
        public override List<RaldaVia.Common.ObjectWithName> GetRequestTypes()
        {
            // Appends to the base list rather than replacing it, so inherited request types are
            // kept.
            var result = base.GetRequestTypes();
            result.Add(new ObjectWithName("ManualLoadDnFile", null));
            return result;
        }

        public override void ProcessMessage(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Only these two process names are handled here. Any other name passes through without
            // change.
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    process.GetParameter("Context");
                    var bo = (BusinessObject)process.Object;

                    GEst.UI.Common.IForm result = null; 
                    if (result != null)
                    {
                        result.Data = bo;
                        result.SchemaComponent = this;
                        process.Add(new Process("COMMAND_OPEN_FORM", result));
                    }
                    // Setting SendOnServer to false keeps the handled command on the client.
                    process.SendOnServer = false;
                    break;
                case "ManualLoadDnFile":
                    // The filter limits the picker to .zip files. The last argument is the dialog
                    // title.
                    Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip", 0, 15, false, false, null, "Загрузка сведений о диспансерном наблюдении");
                    process.SendOnServer = false;
                    break;
            }
        }

        /// <summary>
        /// The body is empty, so this interface method defines no commands for any business object.
        /// </summary>
        public void DefineCommands(RaldaVia.Common.ActionCollection collection, RaldaVia.Entities.BusinessObject bo, string context, RaldaVia.Common.RequestType requestType)
        {
        }
    }
}
