/*
 * Builds the operation list this module offers: it starts from the list OperationFactory.mtk
 * returns for this module, then appends five named operations, each paired with an IES-qualified
 * name.
 */
using System.Collections.Generic;

using RaldaVia.Entities;

namespace ReExpertispelraRo
{
    class ReExpertiseModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule, GEst.Client.ClientModules.IClientModule, IOperationSource
    {
        public override List<OperationItem> GetOperations()
        {
            // The entries added below go after whatever mtk returns, so they come last.
            List<OperationItem> result = OperationFactory.mtk(this);

            result.Add(new OperationItem("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // Adding and dropping share one target name.
            result.Add(new OperationItem("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new OperationItem("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            result.Add(new OperationItem("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            result.Add(new OperationItem("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));

            return result;
        }
    }
}
