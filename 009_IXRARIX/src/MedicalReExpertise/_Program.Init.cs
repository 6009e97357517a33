/*
 * Supplies the re-expertise operation list for a client module by taking the list from
 * ModuleOperationsHelper.mrb and appending five named operations, each paired with a second string
 * naming an IES target.
 */
using GEst.Client.ClientModules;
using System.Collections.Generic;
using RaldaVia.Client;

namespace MedicalReExpertise
{
    internal class ReExpertiseClientModule : ClientModuleBase, ILoadableClientModule, IClientModule
    {
        public override List<ClientOperation> GetReExpertiseActions()
        {
            // Entries returned by mrb come before the five operations appended below.
            var rt = ModuleOperationsHelper.mrb(this);
            rt.Add(new ClientOperation("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            rt.Add(new ClientOperation("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            rt.Add(new ClientOperation("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            rt.Add(new ClientOperation("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            rt.Add(new ClientOperation("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return rt;
        }
    }
}
