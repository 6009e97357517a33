/*
 * Checks and applies manually edited withholding and fine sums when a medical error is saved
 * through the web API. The handler registers for Save on IES.MEDICAL_ERROR. It acts only before
 * the process runs, and only when one of the two supposed sums was edited. For a main error it
 * loads the needed attributes, validates the withholding sum, marks the error as manually
 * corrected and copies both sums onto the linked request item.
 */
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Processes;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace IXRARIX.Server.Handlers.Web {
	internal class MedicalErrorNotifyHandler:BaseHandler {
		public static ComponentKey Key = new ComponentKey("IES", "MedicalErrorNotifyHandler");
		public override List<ProcessKey> GetNotifyKeys() {
			var result = base.GetNotifyKeys();
			result.Add(new ProcessKey("Save", "IES.MEDICAL_ERROR"));
			return result;
		}

		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) {
			base.Notify(stage, process, processOutput);
			// Continues only when the FromWebApi parameter is true, the stage is BeforeProcess and
			// the process is Save; a missing or non-bool parameter counts as false.
			if (!((process.GetParameter("FromWebApi") as bool?).GetValueOrDefault() &&
			      stage == NotifyStage.BeforeProcess) || process.Name != "Save") return;
			if (!(process.Object is MEDICAL_ERROR medicalError)) return;
			if (!(medicalError.SupposedSankSum.WasEdited || medicalError.SupposedStrafeSum.WasEdited)) return;
			// Lists every path read below, including the nested SUMP and the deny form, so that
			// the single Fetch loads them together.
			medicalError.FetchAttributes = new PathsCollection {
				MEDICAL_ERROR.siaSupposedSankSum,
				MEDICAL_ERROR.siaSupposedStrafeSum,
				MEDICAL_ERROR.sichSanctionType,
				MEDICAL_ERROR.siaIsMainError,
				new Path(
					MEDICAL_ERROR.sipMedicalRequestItem,
					MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
					SCHET_SLUCH_ACCOMPLISHED.siaSUMP
				),
				new Path(
					MEDICAL_ERROR.sipDenyReason,
					F014_DENY_REASON.sichDenyForm
				)
			};
			medicalError.Fetch();
			// запись главной ошибки => вручную выставленное удержание == помощь обработанная
			if (medicalError.IsMainError.Value) {
				// The sanction type selects both the text in the error messages and the cost-step
				// attribute written below.
				var expType = (ExpertiseHelper.ExpertiseType)medicalError.SanctionType.Value;
				var sump = medicalError.GetAttribute(new Path(
					MEDICAL_ERROR.sipMedicalRequestItem,
					MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
					SCHET_SLUCH_ACCOMPLISHED.siaSUMP)) as decimal?;
				var sankSum = medicalError.GetAttribute(MEDICAL_ERROR.siaSupposedSankSum) as decimal?;
				// Only a negative value is rejected; a null withholding skips both checks.
				if (sankSum.HasValue && sankSum.Value < 0)
					throw new ClientInformationException($"Сумма удержаний по {expType.GetText()} не может быть меньше 0!", "Ошибка ручной корректировки");
				// Example: withholding 1200 and SUMP 1000 throw when the deny form is 2, but pass
				// when it is 1; if either sum is null the check is skipped.
				if (sankSum.HasValue && sump.HasValue && sankSum.Value > sump.Value && 
				    medicalError.DenyReason.DenyForm.Value != 1)
					throw new ClientInformationException($"Удержание по {expType.GetText()} не может быть больше стоимости лечения!", "Ошибка ручной корректировки");
				medicalError.IsManualCorrected.Value = true;
				// Writes the withholding to the attribute chosen by CostStep and the supposed fine
				// to FineSum.
				medicalError.MedicalRequestItem.SetAttribute(ExpertiseHelper.ExpertiseStepsMap.CostStep(expType), sankSum);
				medicalError.MedicalRequestItem.SetAttribute(MEDICAL_REQUEST_ITEM.siaFineSum, medicalError.GetAttribute(MEDICAL_ERROR.siaSupposedStrafeSum));
			}
		}
	}
}
