/*
 * Applies the edited fields of one medical description to the descriptions of many selected
 * medical request items and queues a save for each. Prepare loads all items in one query with the
 * descriptions, experts and multi-expert flag it needs. It then picks or creates the target
 * description for each item and copies over only the fields marked as edited. Base Prepare runs
 * afterwards, even when the process object is not a description.
 */
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels;
using IXRARIX.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server.Handlers
{
	class SetMultipleMedicalDescriptionHandler: BaseHandler
	{
		public static RaldaVia.Common.ComponentKey Key = new RaldaVia.Common.ComponentKey("IES", "SetMultipleMedicalDescriptionHandler");

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> processKeys = base.GetProcessKeys();
			processKeys.Add(new ProcessKey("SetMultipleMedicalDescriptionProcess", "IES.MEDICAL_DESCRIPTION"));
			return processKeys;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			if (process.Object is MEDICAL_DESCRIPTION medicalDescription)
			{
				KernelId[] kernelIdsSelected = (KernelId[])process.GetParameterValue("RequestItems");
                F042_TREKMP currentExpert =  process.GetParameterValue("CurrentExpert") as F042_TREKMP;
                if (kernelIdsSelected.Length > 0)
				{
					// The result of GetTheSame over the required attributes of
					// IES.MEDICAL_DESCRIPTION is the field source; only its fields with WasEdited
					// set are copied at the end of the loop.
					MEDICAL_DESCRIPTION sampleObject = medicalDescription.GetTheSame(GEst.Common.BaseObject.GetRequiredAttributes("IES.MEDICAL_DESCRIPTION", new RaldaVia.Common.CopyFieldsContext()));
					var kernelFirst = kernelIdsSelected.First();
					// Keys that are not Guid are dropped by OfType, so those selections are never
					// loaded.
					var masterKeys = kernelIdsSelected.Select(kernel => kernel.ObjectId).OfType<Guid>().ToArray();

                    var paths = new PathsList();
					// These paths fetch, in the same query, each item's descriptions with their
					// expert's F042Trekmp, the request's IsMultiEKMP flag and the request's expert
					// list, which the loop reads.
					paths.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalDescriptions, MEDICAL_DESCRIPTION.sipMedicalRequestExpert, MEDICAL_REQUEST_EXPERT.sipF042Trekmp));
					paths.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaIsMultiEKMP));
                    paths.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sicMedicalRequestExperts, MEDICAL_REQUEST_EXPERT.sipF042Trekmp));

                    // The query's root entity comes from the first selection only, so every
                    // selected key is looked up as that entity.
                    var masterDescription = GEst.Common.BaseObject.GetObjectDescription(kernelFirst.Entity);
					// GetRequestItem(false) maps each result to its request item; results that map
					// to none are dropped.
					var medicalRequestItems = Utils.BuildCollectRequestItemsQuery(
                        masterDescription,
						masterKeys, paths
						).Run().Select(bo => bo.GetRequestItem(false)).Where(mri => mri != null).ToList();

					foreach (var mri in medicalRequestItems)
					{
						MEDICAL_DESCRIPTION currentMedicalDescription = null;
						// On a multi-expert request each expert keeps a separate description,
						// found by comparing the expert's F042Trekmp with CurrentExpert.
						if (mri.MedicalRequest.IsMultiEKMP.Value)
						{
							// Without a current expert Prepare stops with a client message; items
							// handled earlier in the loop already have saves added to the process.
							if (currentExpert == null)
                                throw new RaldaVia.Exceptions.ClientInformationException("Не был указан текущий эксперт группы, заполнение описаний невозможно",
                                    "Множественное проставление описания нарушений МДЭ", MessageBoxIcon.Warning);
							currentMedicalDescription = mri.MedicalDescriptions.OfType<MEDICAL_DESCRIPTION>().FirstOrDefault(md => GEst.Common.BaseObject.Equals(md?.MedicalRequestExpert?.F042Trekmp, currentExpert));
							if (currentMedicalDescription == null)
							{
								// A new description must be linked to the request's own expert
								// record for the current expert; if that expert is not in the
								// request's group, the message names the request.
								currentMedicalDescription = mri.MedicalDescriptions.AddNewChild() as MEDICAL_DESCRIPTION;
                                MEDICAL_REQUEST_EXPERT requestExpert = mri.MedicalRequest.MedicalRequestExperts.OfType<MEDICAL_REQUEST_EXPERT>().FirstOrDefault(mre => GEst.Common.BaseObject.Equals(mre?.F042Trekmp,currentExpert));
								if(requestExpert == null)
									throw new RaldaVia.Exceptions.ClientInformationException("Указанный эксперт не входит в экспертную группу по заявке " + mri.MedicalRequest.PrimaryKeyAsString + ", заполнение описаний невозможно",
										"Множественное проставление описания нарушений МДЭ", MessageBoxIcon.Warning);

								currentMedicalDescription.MedicalRequestExpert = requestExpert;
							}
						}
						else
						{
							// On a single-expert request the item's one description is reused; if
							// it has none, the collection is emptied first so the new child is the
							// only one.
							currentMedicalDescription = mri.GetAttribute(MEDICAL_REQUEST_ITEM.sipMedicalDescription) as MEDICAL_DESCRIPTION;
							if (currentMedicalDescription == null)
							{
                                mri.MedicalDescriptions.RemoveAll();
                                currentMedicalDescription = mri.MedicalDescriptions.AddNewChild() as MEDICAL_DESCRIPTION;
							}
						}


						foreach (IObjectField f in sampleObject.Fields)
						{
							// Fields are set by name and only when edited, so the target's other
							// fields keep their values; with one edited field and three items,
							// each item gets that one field and its own save.
							if (f.WasEdited)
								currentMedicalDescription.SetAttribute(new StepString(f.Description.Name), f.Value);
						}

						process.Add(GEst.Processes.SaveProcess.Create(currentMedicalDescription));
					}
				}
			}
			base.Prepare(process, processOutput);
		}
	}
}
