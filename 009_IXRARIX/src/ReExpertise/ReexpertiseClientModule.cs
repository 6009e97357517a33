/*
 * Builds this module's record action list: the registry's defaults for it, followed by five added
 * actions, each pairing an action name with a qualified identifier string.
 */
using System.Collections.Generic;
using ActionContracts;
using ClientServices;
using GEst.Client.ClientModules;
using RaldaVia.Client;
namespace Reexpertise
{
    internal class ReexpertiseClientModule : ClientModuleBase, ILoadableClientModule, IClientModule, IActionProvider
    {
        public override List<ModuleMetadata.ActionDescriptor> GetRecordActions()
        {
            // Defaults come first; the added descriptors are appended to that same list, so they
            // follow the defaults in the result.
            var actions = ModuleRegistry.GetDefaultActions(this);
            // Add and drop share one identifier string.
            actions.Add(new ModuleMetadata.ActionDescriptor("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ModuleMetadata.ActionDescriptor("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ModuleMetadata.ActionDescriptor("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            actions.Add(new ModuleMetadata.ActionDescriptor("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            actions.Add(new ModuleMetadata.ActionDescriptor("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return actions;
        }
    }
}
