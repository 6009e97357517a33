/*
 * Registers this handler for web object initialization of the medical expertise dataset and, after
 * that step succeeds, fills in the expertise's confirmed expert folder. The folder is found by
 * going from the expertise to its commission, then to the commission's folder, and then searching
 * that folder's tree.
 */
using System.Collections.Generic;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Processes.PlanFact;
using ProcessCore;
using SortSpecifications;
using RaldaVia.Common;
using RaldaVia.Crypto;
using RaldaVia.DataModelsEntities;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using RaldaVia.Worker;

namespace MedicalExpertiseProcesses
{
	internal class MedicalExpertiseProcess : ProcessHandlerBase
	{
		public override List<ProcessDescriptor> GetProcessItems()
		{
			List<ProcessDescriptor> v = base.GetProcessItems();
			v.Add(new ProcessDescriptor("WebInitObjectProcess", "IES.MEDICAL_EXPERTISE"));
			return v;
		}

		public override void ExecuteMedicalExpertise(ProcessState state, Process process, ProcessOutput output)
		{
			if (state == ProcessState.Success)
			{
				MEDICAL_EXPERTISE medicalExpertise = process.ProcessParams as MEDICAL_EXPERTISE;
				if (medicalExpertise != null)
				{
					if (MEDICAL_EXPERTISE.siaRef_MEDICAL_COMMISSION(medicalExpertise) != null)
					{
						// Each link is checked before use: a missing commission skips the step,
						// and a missing folder or no match in the tree leaves the field untouched.
						MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder = MedicalExpertiseFolderHolder.Current[MEDICAL_COMMISSION.siaRef_MEDICAL_EXPERTISE_FOLDER(MEDICAL_EXPERTISE.siaRef_MEDICAL_COMMISSION(medicalExpertise))];
						MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder2 = ((medicalExpertiseFolder != null) ? medicalExpertiseFolder.FindInTree(new PathSelector(MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise), null) : null);
						if (medicalExpertiseFolder2 != null)
						{
							// The parent of the matched folder is stored, not the matched folder
							// itself.
							medicalExpertise[PLAN_GROUPING_ITEM.siaConfirmedExpertFolderId] = medicalExpertiseFolder2.PARENT_OBJECT;
						}
					}
				}
			}
		}
	}
}
