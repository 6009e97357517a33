/*
 * Fills in the reexpertise flag of a medical expertise record when the record is initialised for
 * the web. The handler registers for the WebInitObjectProcess task on IES.MEDICAL_EXPERTISE. At
 * the Execute stage it copies isReexpertise from the folder that the record's act points to.
 */
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Linq;

namespace MedicalExpertiseInit
{
	class MedicalExpertiseInitHandler : ProcessCore.ProcessHandlerBase
	{
		public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
		{
			// Keeps the base class's descriptors and appends this one, so inherited registrations
			// still apply.
			List<ProcessModel.ProcessDescriptor> res = base.GetProcessDescriptors();
			res.Add(new ProcessModel.ProcessDescriptor("WebInitObjectProcess", "IES.MEDICAL_EXPERTISE"));
			return res;
		}

		public override void ExecuteStage(ProcessEvent stage, Process process, ProcessOutput output)
		{
			if (stage == ProcessEvent.Execute)
			{
                var schet = process.Object as MEDICAL_EXPERTISE;
                if (schet?.MEDICAL_EXPERTISE_ACT != null)
                {
                    var folder = MedicalExpertiseFolderHolder.Current
						.GetByID(schet.MEDICAL_EXPERTISE_ACT.MEDICAL_EXPERTISE_FOLDER_ID)?
						.Clone(new AttributeList(MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise), null);

                    // The folder is cloned with only the reexpertise attribute loaded; a folder
                    // that is not found leaves the record unchanged.
                    if (folder != null)
                        schet.isReexpertise = (bool)folder.isReexpertise;
                }
            }
		}
	}
}
