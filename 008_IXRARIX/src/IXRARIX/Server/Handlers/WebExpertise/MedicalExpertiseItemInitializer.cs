/*
 * When a medical expertise item is initialized through the web with its expertise field edited,
 * and that expertise is a reexpertise, it adds a taking error with code 426 for the first case of
 * the item's accomplished case. The handler runs only before WebInitObjectProcess.
 */
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace IXRARIX.Server.Handlers.WebExpertise {
	internal class MedicalExpertiseItemInitializer:BaseHandler {
		public static ComponentKey Key = new ComponentKey("IES", "MedicalExpertiseItemInitializer");
		public override List<ProcessKey> GetNotifyKeys() {
			var result = base.GetNotifyKeys();
			result.Add(new ProcessKey("WebInitObjectProcess", "IES.MEDICAL_EXPERTISE_ITEM"));
			return result;
		}

		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) {
			if (stage != NotifyStage.BeforeProcess)return;
			if (!(process.Object is MEDICAL_EXPERTISE_ITEM medExpItem)) return;
			switch (process.Name) {
				case "WebInitObjectProcess":
					// Acts only when the expertise link was set in this request.
					if (medExpItem.Fields[MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise].WasEdited) {
						// Loads the reexpertise flag and the accomplished case's case collection
						// in one fetch.
						medExpItem.FetchAttributes = new PathsCollection {
							new Path(
								MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise,
								MEDICAL_EXPERTISE.siaIsReexpertise),
							new Path(
								MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished,
								SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs)
						};
						medExpItem.Fetch();
						if (medExpItem.MedicalExpertise.IsReexpertise.Value) {
							// If the accomplished case has no cases, no error is created.
							if (medExpItem.SchetSluchAccomplished.SchetSluchs.Count > 0) {
								// The lookup of code 426 happens before the child is added, so a
								// missing code leaves the item without a new error.
								var expError = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError("426") ?? throw new ClientInformationException("Не найдена ошибка экспертизы (EXPERTISE_ERROR) с кодом 426. Отбор не создан.");
								var medExpError = (MEDICAL_EXPERTISE_ERROR)medExpItem.MedicalExpertiseErrors.AddNewChild();
								medExpError.MedicalExpertise = medExpItem.MedicalExpertise;
								// Only the first case in the collection is linked, even when there
								// are several.
								medExpError.SchetSluch = (SCHET_SLUCH)medExpItem.SchetSluchAccomplished.SchetSluchs.First();
								medExpError.ExpertiseError = expError;
								medExpError.IsTaking.Value = true;
								medExpError.Descr.Value = "ReExpertise";
							}
						}
					}
					break;
			}
		}
	}
}
