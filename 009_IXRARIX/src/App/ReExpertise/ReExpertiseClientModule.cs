/*
 * Returns the client actions inherited from the base module plus five more, each pairing an action
 * name with a target string: two share one target and three each have their own.
 */
using System.Collections.Generic;

using RaldaVia.Client;

using GEst.Client.ClientModules;

namespace App.ReExpertise
{
    internal class ReExpertiseClientModule : ClientModuleBase, ILoadableClientModule, IClientModule, IModuleContract
    {
        public override List<ClientAction> GetClientActions()
        {
            // Builds on the base list, so inherited actions come first and these five are appended
            // after them.
            List<ClientAction> list = base.GetClientActions();
            list.Add(new ClientAction("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ClientAction("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ClientAction("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            list.Add(new ClientAction("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            list.Add(new ClientAction("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return list;
        }
    }
}
