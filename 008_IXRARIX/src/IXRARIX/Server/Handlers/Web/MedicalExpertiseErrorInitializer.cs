/*
 * Prepares a medical expertise error created through the web. It binds the error to the expertise
 * item for its case's accomplished case, and for a reexpertise it defaults the error to code 426
 * and marks it as taking. The handler runs only before WebInitObjectProcess on
 * IES.MEDICAL_EXPERTISE_ERROR.
 */
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Extensions.Lexem;

namespace IXRARIX.Server.Handlers.Web {
	internal class MedicalExpertiseErrorInitializer:GEst.Common.BaseHandler {
		public static ComponentKey Key = new ComponentKey("IES", "MedicalExpertiseErrorInitializer");
		public override List<ProcessKey> GetNotifyKeys() {
			var result = base.GetNotifyKeys();
			result.Add(new ProcessKey("WebInitObjectProcess", "IES.MEDICAL_EXPERTISE_ERROR"));
			return result;
		}

		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) {
			if (stage != NotifyStage.BeforeProcess)return;
			if (!(process.Object is MEDICAL_EXPERTISE_ERROR medExpError)) return;
			switch (process.Name) {
				case "WebInitObjectProcess":
					// The case link must be set before the fetch, because every later lookup goes
					// through it.
					if (medExpError.SchetSluch == null)
						throw new ClientInformationException($"Ошибка создания записи {medExpError.Description.Description}, не указана ссылка на случай");
					medExpError.FetchAttributes = new PathsCollection {
						new Path(MEDICAL_EXPERTISE_ERROR.sipMedicalExpertise, MEDICAL_EXPERTISE.siaIsReexpertise),
						new Path(MEDICAL_EXPERTISE_ERROR.sipSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished)
					};
					// Loads the reexpertise flag and the accomplished-case link under snapshot
					// isolation.
					medExpError.Fetch(isolationLevel: System.Data.IsolationLevel.Snapshot);
					if (medExpError.SchetSluch.SchetSluchAccomplished == null)
						throw new ClientInformationException(
							$"Ошибка создания записи {medExpError.Description.Description}, " +
							$"в случае с идентификатором {medExpError.SchetSluch.SchetSluchID.Value} " +
							$"отсутствует ссылка на законченный случай");
					// Matches items by the expertise id and the accomplished-case id; Top = 1
					// keeps at most one row.
					Criteria filterCriteria = new Criteria();
					filterCriteria.Add(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise.Equality(new ConstOperand(medExpError.MedicalExpertise.MedicalExpertiseID.Value)));
					filterCriteria.Add(
						MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished.Equality(new ConstOperand(medExpError.SchetSluch.SchetSluchAccomplished.SchetSluchAccomplishedID.Value)));
					var query = new Query("IES.MEDICAL_EXPERTISE_ITEM", filterCriteria) {IsolationLevel = System.Data.IsolationLevel.Snapshot, Top = 1};
					// Lookup order: an already loaded child of the expertise for this accomplished
					// case, then the database query result, then the item already on the error.
					// Because of ?? the query runs only when the first lookup returns null.
					var medExpItem = (medExpError.MedicalExpertise.MedicalExpertiseItems.GetSuchObject(medExpError.SchetSluch.SchetSluchAccomplished) as MEDICAL_EXPERTISE_ITEM) ??
					                 query.Run().OfType<MEDICAL_EXPERTISE_ITEM>().FirstOrDefault()
					                     ?.GetTheSame<MEDICAL_EXPERTISE_ITEM>() ?? medExpError.MedicalExpertiseItem;
					// When no item is found, a new child is added to the expertise and linked to
					// the accomplished case.
					if (medExpItem == null) {
						medExpItem = (MEDICAL_EXPERTISE_ITEM)medExpError.MedicalExpertise.MedicalExpertiseItems.AddNewChild();
						medExpItem.SchetSluchAccomplished = medExpError.SchetSluch.SchetSluchAccomplished;
					}
					medExpError.MedicalExpertiseItem = medExpItem;
					// A null expertise is treated as not a reexpertise.
					if (medExpError.MedicalExpertise?.IsReexpertise.Value ?? false) {
						// An error already set is kept; otherwise code 426 is required from the
						// holder, and its absence aborts creation.
						if (medExpError.ExpertiseError == null) {
							var expError = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError("426") ?? throw new ClientInformationException("Не найдена ошибка экспертизы (EXPERTISE_ERROR) с кодом 426. Отбор не создан.");
							medExpError.ExpertiseError = expError;
						}
						// Set for every reexpertise, even when the expertise error was already
						// supplied.
						medExpError.IsTaking.Value = true;
						medExpError.Descr.Value = "ReExpertise";
					}
					break;
			}
		}
	}
}
