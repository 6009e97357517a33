/*
 * Builds this client module's menu by taking the inherited list of entries and appending five
 * more, each pairing an action name with a dotted identifier string.
 */
using System.Collections.Generic;
using GEst.Client.ClientModules;
using RaldaVia.Client;

namespace ReExpertiseCleanup
{
    internal class ReExpertiseCleanupModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule,
               GEst.Client.ClientModules.IClientModule, IMenuItemProvider
    {
        public override List<ErrorCleanupItem> GetMenuItems()
        {
            // Starting from the base list keeps whatever entries the parent supplies; the new
            // items follow them in the returned list.
            List<ErrorCleanupItem> handlers = base.GetMenuItems();
            // Both this entry and the next target the same identifier.
            handlers.Add(new ErrorCleanupItem("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            handlers.Add(new ErrorCleanupItem("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            handlers.Add(new ErrorCleanupItem("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            handlers.Add(new ErrorCleanupItem("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            handlers.Add(new ErrorCleanupItem("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return handlers;
        }
    }
}
