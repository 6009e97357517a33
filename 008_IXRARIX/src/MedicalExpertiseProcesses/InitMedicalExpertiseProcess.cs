/*
 * During web initialisation of a medical expertise, copies the re-expertise flag of the expert
 * organisation's folder into the expertise object. The folder is looked up in
 * MedicalExpertiseFolderHolder by the organisation's FolderID. When the organisation, its folder
 * id or the folder is missing, the object is left unchanged.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Helpers;
namespace MedicalExpertiseProcesses
{
	class InitMedicalExpertiseProcess : ProcessBase
	{
		public override List<IXRARIX.Entities.Messaging.WorkAction> GetProcesses()
		{
			List<IXRARIX.Entities.Messaging.WorkAction> actList = base.GetProcesses();
			// Execute does not check the action name, so it runs for any Execute event whose
			// object is a MEDICAL_EXPERTISE.
			actList.Add(new IXRARIX.Entities.Messaging.WorkAction("WebInitObjectProcess", "IES.MEDICAL_EXPERTISE"));
			return actList;
		}

		public override void Execute(ProcessEventKind action, Process p, ProcessOutput pout)
		{
			if (action == ProcessEventKind.Execute)
			{
				MEDICAL_EXPERTISE a = p.getObjectWoNull() as MEDICAL_EXPERTISE;
                if (a != null)
                {
                    if (a.ExpertOrgInfo != null && a.ExpertOrgInfo.FolderID.HasValue)
                    {
                        // Only a set folder id is read, and a folder missing from the holder
                        // leaves folder null, in which case the flag is not copied.
                        MEDICAL_EXPERTISE_FOLDER folder = MedicalExpertiseFolderHolder.Current[a.ExpertOrgInfo.FolderID.Value];
                        // Loading with a context naming siaIsReexpertise makes the flag available
                        // before isReexpertise reads it.
                        folder = folder?.Load(new DiagramContext(MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise), null);
                        if (folder != null)
                            a.setReexpertise(folder.isReexpertise());
                    }
                }
			}
		}
    }
}
