/*
 * Caches TEMP_POLICY_PERIOD objects keyed by their DateBegin, so that GetEndDate can find a
 * period's DateEnd from its start date. The refresh filter action ends with CalledProcess on the
 * state holder in place of the base after-run handling.
 */
namespace IXRARIX.Entities
{
	using System;
	using IXRARIX.Entities.CachedDataProperties.Enums;
	using RaldaVia.Common;

	public class TempPolicyPeriodsHolder : CachedDataHolder<DateTime, TEMP_POLICY_PERIOD>
	{
		public TempPolicyPeriodsHolder()
		{
			SetName("");
			EntityIDName = "IXRARIX.TEMP_POLICY_PERIOD";
			IsPrivateObjects = ClientSettings.GetInstance().DoNotInterface();
			CurrentHolder = this;
		}

		protected override QueryParams GetQueryParams()
		{
			var queryParams = base.GetQueryParams();
			queryParams.AddPath(SchemaItem.AllAttributes);
			return queryParams;
		}

		/// <summary>
		/// The key is the exact DateBegin value, time of day included, so a lookup must pass that
		/// same DateTime.
		/// </summary>
		protected override DateTime FormKeyFrom(TEMP_POLICY_PERIOD tpp)
		{
			return tpp.DateBegin.Value;
		}

		public override System.Collections.Generic.List<ProcessHolder> GetFilterActions()
		{
			var result = base.GetFilterActions();
			result.Add(new ProcessHolder("RefreshTempPolicyPeriodsHolder"));
			return result;
		}

		/// <summary>
		/// Определяет действия после выполнения всего процесса
		/// </summary>
		/// <param name="process">Исполняемый процесс</param>
		/// <param name="processOutput">Результат процесса</param>
		public override void SetAfterAllRunQueryParams(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			if (process.Name == "RefreshTempPolicyPeriodsHolder")
			{
				GetStateHolder().CalledProcess();
			}
			else
			{
				base.SetAfterAllRunQueryParams(process, processOutput);
			}
		}

		public DateTime? GetEndDate(DateTime beginDate)
		{
			// Gives null unless a period begins exactly at beginDate. A date inside a period but
			// not on its start also gives null.
			if (ContainsKey(beginDate))
			{
				return this[beginDate].DateEnd.Value;
			}
			return null;
		}
	}
}
