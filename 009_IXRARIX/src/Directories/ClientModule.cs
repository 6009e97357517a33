/*
 * Builds the client module's cleanup actions by appending five extra commands to the module action
 * helper's default set.
 */
using System.Collections.Generic;
using GEst.Client.ClientModules;
using RaldaVia.Client;

namespace Directories
{
    /// <summary>
    /// Модуль IES.Client
    /// </summary>
    internal class ClientModule : ClientModuleBase, ILoadableClientModule, IClientModule, IActionProviderModule
    {
        public override List<CommandItem> GetCleanupActions()
        {
            // The default actions come first, and the extra commands below are added after them
            // without replacing any.
            var __resCommands = ClientServices.ModuleActionHelper.GetDefaultActions(this);
            // This command and the next use the same second argument, so two commands are listed
            // against one target.
            __resCommands.Add(new CommandItem("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            __resCommands.Add(new CommandItem("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            __resCommands.Add(new CommandItem("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            __resCommands.Add(new CommandItem("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            __resCommands.Add(new CommandItem("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return __resCommands;
        }
    }
}
