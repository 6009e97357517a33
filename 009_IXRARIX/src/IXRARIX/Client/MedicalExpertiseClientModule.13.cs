/*
 * Adds five named background tasks, each paired with a second string, to whatever task list the
 * base module already supplies.
 */
using GEst.Client.ClientModules;
using Microsoft.Practices.Composite.Modularity;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Client.LocalTask;

namespace IXRARIX.Client
{
    /// <summary>
    /// 	 Модуль экспертизы качества МП.
    /// </summary>
    internal class MedicalExpertiseClientModule : ClientModuleBase, ILoadableClientModule, IModule
    {
        public override List<ClientTaskInfo> GetBackgroundTasks()
        {
			// Building on the base result keeps the inherited tasks ahead of the added ones, so
			// the list returned holds them plus five more.
			List<ClientTaskInfo> retValue = base.GetBackgroundTasks();
            // This task and the next share the same second argument.
            retValue.Add(new ClientTaskInfo("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            retValue.Add(new ClientTaskInfo("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            retValue.Add(new ClientTaskInfo("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            retValue.Add(new ClientTaskInfo("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            retValue.Add(new ClientTaskInfo("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            return retValue;
        }
    }
}
