/*
 * Adds an administrator menu entry for uniting insured persons, registers UniteObjectsProcess, and
 * passes that process to RaldaVia.Client.UniteObjects.Process. The "Объединить" command is offered
 * only in the UniteObjectsCtx context that the menu entry sets.
 */
using PriteTra.Client.ClientModules;
using PriteTra.UI.Common;
using IXRARIX.Client.Contracts;
using IXRARIX.Entities;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Client.Processes;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    /// <summary>
    /// Клиентская часть модуля объединения объектов
    /// </summary>
    class UniteObjectsClientModule : ClientModuleBase, IDefineCommand
    {

        /// <summary>
        /// Asks ClientModulesProcessor whether the module described as
        /// "IES"/"LocalAdminClientModule" is loaded.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(new ClientModuleDescription("IES", "LocalAdminClientModule"));
            }
        }

        public override void DefineCommands(RaldaVia.Client.CommandDeclaration.Text.CommandsList commands, Hashtable features)
        {
            RaldaVia.Client.CommandDeclaration.Text.Edit edit = commands.Edit("Модуль Администратора/Администрирование/Объединение");
            edit.Add(new RaldaVia.Client.CommandDeclaration.CloneCommand()
            {
                CommandName = "Застрахованные",
                EntityName = "IES.INSURED",
                Context = UniteObjectsCtx,
                UniteObjectsCtx = true
            });
        }
        public override List<ClientModuleOwnerProcessDescription> GetProcesses()
        {
            System.Collections.Generic.List<ClientModuleOwnerProcessDescription> theList = base.GetProcesses();
            // Registered with no entity name.
            theList.Add(new ClientModuleOwnerProcessDescription(UniteObjectsProcess, null));
            return theList;
        }
        public override void ProcessServerProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Any other process name is ignored here.
            if (process.Name == UniteObjectsProcess)
                RaldaVia.Client.UniteObjects.Process(process, processOutput);
        }

        public void DefineCommands(RaldaVia.Client.CommandDeclaration.Text.CommandsList collection, RaldaVia.Common.BusinessObject bo, string context, RaldaVia.Client.IApplicationRequestType requestType)
        {
            // The command is added only when the context equals UniteObjectsCtx, the context the
            // menu entry above opens with; the object and request type are not checked.
            if (context == UniteObjectsCtx)
            {
                collection.Add(new CloneCommand("Объединить", UniteObjectsProcess));
            }
        }
    }
}
