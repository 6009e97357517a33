/*
 * Adds an admin menu entry that opens insured persons in the UniteObjectsCtx context and offers a
 * merge command there. AddPropertyEditCommands checks for the context that the command sets at
 * load time before adding "Объединить". GetCallbackRequests registers that command's process, and
 * ProcessCallback passes it to UniteObjects.Process.
 */
namespace IXRARIX.Client
{
    using Expressions;

    using GEst.Client.ClientModules;
    using GEst.UI.Common;

    using System.Windows.Forms;

    using RaldaVia.Client;
    using RaldaVia.Client.ModuleSystem;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    internal class UniteObjectsClientModule : ClientModuleBase, IEntitiesClientModule
    {
        /// <summary>
        /// Reports whether a module named LocalAdminClientModule under IES is loaded, not this
        /// module itself.
        /// </summary>
        public static bool IsLoaded => ClientModulesProcessor.IsModuleLoaded(new FullModuleName("IES", "LocalAdminClientModule"));

        public override void LoadCommands(ClientModuleCommandCollection commands, System.Collections.Hashtable features)
        {
            // Fetches an existing category by its path rather than creating one.
            ClientModuleCommandCollection typeSharingPart1 = commands.GetCommandCategory("Модуль Администратора/Администрирование/Объединение");

            var comm = new EntityEditCommand()
            {
                Title = "Застрахованные",
                EntityName = "IES.INSURED",
                EntityContext = UniteObjectsCtx,
                LeadToEntityInEditMode = true
            };
            typeSharingPart1.Add(ClientModuleCommandRefAdapter.ConvertCommand(comm));

        }

        public override System.Collections.Generic.List<ModuleCallbackRequest> GetCallbackRequests()
        {
            var requests = base.GetCallbackRequests();
            requests.Add(new ModuleCallbackRequest(UniteObjectsProcess));
            return requests;
        }
        /// <summary>
        /// Process names other than UniteObjectsProcess are ignored here.
        /// </summary>
        public override void ProcessCallback(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (process.Name == UniteObjectsProcess)
            {
                UniteObjects.Process(process, processOutput);
            }
        }

        public void AddPropertyEditCommands(ClientModuleCommandCollection collection, BusinessObject bo, string context, UserRequestType requestType)
        {
            if (context == UniteObjectsCtx)
            {
                collection.Add(ClientModuleCommandRefAdapter.ConvertCommand(ClientModuleCommand.InfoClient("Объединить",UniteObjectsProcess)));
            }
        }
    }
}
