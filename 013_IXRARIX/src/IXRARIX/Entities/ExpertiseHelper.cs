using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Rules shared by the client and the server for the errors (MEDICAL_ERROR) of a medical
	/// request item: which withholding (deny type) of a reason applies to the case, what it withholds
	/// and fines, and which error of an expertise type is the main one. The expertise type's value
	/// is the error's SanctionType and the act's MedicalActType.
	/// </summary>
	public static class ExpertiseHelper
	{
		public enum ExpertiseType
		{
			MEK = 0,
			MEE = 1,
			EKMP = 2,
			MDEKMP = EKMP,
			ExpertiseMek = MEK,
			ExpertiseMee = MEE,
			ExpertiseMekmp = EKMP,
		}

		/// <summary>
		/// The attributes that hold an expertise type's result: the item's withheld sum and flag, and
		/// the accomplished case's withholding.
		/// </summary>
		public static class ExpertiseStepsMap
		{
			public static StepString CostStep(ExpertiseType type) =>
				type == ExpertiseType.MEK ? MEDICAL_REQUEST_ITEM.siaMEKcost : type == ExpertiseType.MEE ? MEDICAL_REQUEST_ITEM.siaMEEcost : MEDICAL_REQUEST_ITEM.siaEKMPcost;

			public static StepString FlagStep(ExpertiseType type) =>
				type == ExpertiseType.MEK ? MEDICAL_REQUEST_ITEM.siaIsMEK : type == ExpertiseType.MEE ? MEDICAL_REQUEST_ITEM.siaIsMEE : MEDICAL_REQUEST_ITEM.siaIsEKMP;

			public static StepString AccomplishedSankStep(ExpertiseType type) =>
				type == ExpertiseType.MEK ? SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK : type == ExpertiseType.MEE ? SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE : SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP;
		}

		/// <summary>
		/// An SMO's fine (SMO_ERRORS.StrafeType): a fixed sum, a percent of the per-capita tariff or
		/// of the SMO's financing, or a multiple of the minimum rate; rounded to kopecks.
		/// </summary>
		public static decimal CalcSmoFineSum(int strafeType, decimal strafeValue, decimal fine)
		{
			switch (strafeType)
			{
				case StrafeType.Процент:
				case StrafeType.ПроцентПерезакрытия:
					return Math.Round(fine * strafeValue / 100m, 2, MidpointRounding.AwayFromZero);
				case StrafeType.МногократноПерезакрытие:
					return Math.Round(fine * strafeValue, 2, MidpointRounding.AwayFromZero);
				default:
					return strafeValue;
			}
		}

		/// <summary>
		/// The sum a deny type computes on the accomplished case (form 4: its CalcSumLexem, or the
		/// client's compiled lexem of that id in lexems); 0 when the deny type is not in force on date
		/// or computes nothing.
		/// </summary>
		public static decimal DenyTypeSumCalculate(SCHET_SLUCH_ACCOMPLISHED ssa, F014_DENY_TYPE denyType, DateTime date, Dictionary<string, ILexem> lexems = null)
		{
			if (!IsInForce(denyType, date) || denyType.CalcSumLexem == null)
				return 0m;
			var value = GetLexem(denyType.CalcSumLexem, lexems)?.Evaluate(ssa, null);
			if (value is IObjectField field)
				value = field.Value;
			return value == null ? 0m : Convert.ToDecimal(value);
		}

		/// <summary>
		/// Adds an error of the reason and type to the item (for the case sluch and the expert), with
		/// the sums of the reason's deny type that applies to the accomplished case: withheld SUMV
		/// times K_NO, fined the deny type's base times K_SH. An error of the same reason, type, case
		/// and expert that the item already has is given back and nothing is added.
		/// </summary>
		public static bool TryAddReason(MEDICAL_REQUEST_ITEM mri, F014_DENY_REASON reason, ExpertiseType type, SCHET_SLUCH sluch = null, bool isMain = false)
			=> TryAddReason(mri, reason, type, sluch, isMain, out _, null, null);

		public static bool TryAddReason(MEDICAL_REQUEST_ITEM mri, F014_DENY_REASON reason, ExpertiseType type, SCHET_SLUCH sluch, bool isMain, out MEDICAL_ERROR error, MEDICAL_REQUEST_EXPERT expert, Dictionary<string, ILexem> lexems)
		{
			error = null;
			if (mri == null || reason == null)
				return false;
			error = mri.MedicalErrors.OfType<MEDICAL_ERROR>().FirstOrDefault(e => e.SanctionType.Value == (int)type
				&& BaseObject.Equals(e.DenyReason, reason) && BaseObject.Equals(e.SchetSluch, sluch) && BaseObject.Equals(e.MedicalRequestExpert, expert));
			if (error != null)
				return false;

			var ssa = mri.SchetSluchAccomplished;
			error = (MEDICAL_ERROR)mri.MedicalErrors.AddNewChild();
			error.DenyReason = reason;
			error.SanctionType.Value = (int)type;
			error.SchetSluch = sluch;
			error.SchetSluchAccomplished = ssa;
			error.MedicalRequest = mri.MedicalRequest;
			error.MedicalRequestExpert = expert;
			error.IsMainError.Value = isMain;
			error.EnterDate.Value = DateTime.Now;

			decimal sumv = ssa == null || ssa.SUMV.IsNull ? 0m : ssa.SUMV.Value;
			decimal kNo = reason.K_NO.IsNull ? 0m : reason.K_NO.Value;
			error.SupposedSankSum.Value = Math.Round(sumv * kNo, 2, MidpointRounding.AwayFromZero);

			var denyType = ssa == null || ssa.DATE_Z_2.IsNull ? null : FindDenyType(reason, ssa, lexems);
			if (denyType != null && !reason.K_SH.IsNull)
			{
				decimal strafeBase = denyType.DenyForm.Value == F014_DENY_TYPE._DenyForm._4
					? DenyTypeSumCalculate(ssa, denyType, ssa.DATE_Z_2.Value, lexems)
					: ValueOf(type == ExpertiseType.MEK ? denyType.MEKCost : type == ExpertiseType.MEE ? denyType.MEECost : denyType.EKMPCost);
				error.SupposedStrafeSum.Value = Math.Round(strafeBase * reason.K_SH.Value, 2, MidpointRounding.AwayFromZero);
			}
			return true;
		}

		/// <summary>
		/// Makes error the main error of its type on the item (the others of that type stop being
		/// main) and sets the item's withheld sum of the type and its fine from it.
		/// </summary>
		public static void SelectAsMain(MEDICAL_REQUEST_ITEM mri, MEDICAL_ERROR error, ExpertiseType type)
		{
			foreach (MEDICAL_ERROR e in mri.MedicalErrors.OfType<MEDICAL_ERROR>().Where(e => e.SanctionType.Value == (int)type))
				e.IsMainError.Value = ReferenceEquals(e, error);
			error.IsMainError.Value = true;
			mri.SetAttribute(ExpertiseStepsMap.CostStep(type), ValueOf(error.SupposedSankSum));
			mri.FineSum.Value = ValueOf(error.SupposedStrafeSum);
		}

		/// <summary>
		/// The reason's deny type in force on the case's end date whose condition (DenyLexem) holds on
		/// the case; a deny type without a condition applies to any case.
		/// </summary>
		private static F014_DENY_TYPE FindDenyType(F014_DENY_REASON reason, SCHET_SLUCH_ACCOMPLISHED ssa, Dictionary<string, ILexem> lexems)
		{
			foreach (F014_DENY_TYPE denyType in reason.DenyTypes.OfType<F014_DENY_TYPE>())
			{
				if (!IsInForce(denyType, ssa.DATE_Z_2.Value))
					continue;
				var condition = denyType.DenyLexem == null ? null : GetLexem(denyType.DenyLexem, lexems);
				if (condition == null || condition.Evaluate(ssa, null) is bool b && b)
					return denyType;
			}
			return null;
		}

		private static bool IsInForce(F014_DENY_TYPE denyType, DateTime date) =>
			(denyType.DateBegin.IsNull || denyType.DateBegin.Value <= date) && (denyType.DateEnd.IsNull || denyType.DateEnd.Value >= date);

		private static ILexem GetLexem(F014_DENY_LEXEM lexem, Dictionary<string, ILexem> lexems) =>
			lexems != null && lexems.TryGetValue(lexem.DenyLexemID.Value.ToString(), out var compiled) ? compiled : lexem.CompiledCondition;

		private static decimal ValueOf(GEst.Common.Fields.DecimalField field) => field.IsNull ? 0m : field.Value;
	}

	/// <summary>
	/// The values of SMO_ERRORS.StrafeType: a fixed sum, a percent of the per-capita tariff, a
	/// percent of the SMO's financing, a multiple of the minimum rate, a sum computed by SumLexem.
	/// </summary>
	public static class StrafeType
	{
		public const int ТочнаяСумма = 0;
		public const int Процент = 1;
		public const int ПроцентПерезакрытия = 2;
		public const int МногократноПерезакрытие = 3;
		public const int СкриптСумма = 4;
	}
}
