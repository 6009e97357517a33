/*
 * Extends the base client module's authorization operation list with five more operations, each
 * paired with a dotted identifier string.
 */
using System.Collections.Generic;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    class MedicalExpertiseClientModule: ClientModuleBase
    {
        public override List<OperationInfo> AuthOperations()
        {
            // Starting from the base list keeps its operations and appends these after them.
            var opInfos = base.AuthOperations();

            // The next two operations share one identifier string.
            opInfos.Add(new OperationInfo("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            opInfos.Add(new OperationInfo("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            opInfos.Add(new OperationInfo("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            opInfos.Add(new OperationInfo("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            opInfos.Add(new OperationInfo("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));

            return opInfos;
        }
    }
}
