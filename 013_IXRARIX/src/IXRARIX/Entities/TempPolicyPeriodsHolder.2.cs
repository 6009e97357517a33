/*
 * Caches TEMP_POLICY_PERIOD entities keyed by begin date and answers end-date lookups by that
 * exact date. When its own refresh process completes, it calls TryBreakoutMode on the inner table
 * instead of the base handling.
 */
using IXRARIX.Entities.Tags;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities.Containers;
using RaldaVia.Entities.TransferData;
using RaldaVia.Expressions;
using RaldaVia.UI;

namespace IXRARIX.Entities
{
	public class TempPolicyPeriodsHolder : QueriedIdentingDataHolder<DateTime, TEMP_POLICY_PERIOD>
	{
		public TempPolicyPeriodsHolder()
		{
			SetInfo("");
			_holderEntityName = "IXRARIX.TEMP_POLICY_PERIOD";
			_EssentialParameters = AutoActualParams.GetInstance().GetAutoActualParams();
			CurrentHolder = this;
		}
		protected override QueriedEntitiesRequiredTransferData CustomQueriedEntitiesRequiredTransferData()
		{
			QueriedEntitiesRequiredTransferData result = base.CustomQueriedEntitiesRequiredTransferData();
			result.AddAttribute(EntityCommonTags.IDName);
			return result;
		}
		protected override DateTime GetKey(TEMP_POLICY_PERIOD tpp) => tpp.DateBegin.ObjectValue();

		public override List<VCProcessDescription> GetTransferOrder()
		{
			List<VCProcessDescription> result = base.GetTransferOrder();
			result.Add(new VCProcessDescription("RefreshTempPolicyPeriodsHolder", (string)null));
			return result;
		}
		
		public override void PostViewHolderResult(Process process, ProcessOutput processOutput)
		{
			// The refresh result stops here; all other results go to the base.
			if (process.Name == "RefreshTempPolicyPeriodsHolder")
			{
				GetInnerHashTable().TryBreakoutMode();
			}
			else
				base.PostViewHolderResult(process, processOutput);
		}

		/// <summary>
		/// Only an exact begin date matches. For a period from 1 Jan to 31 Jan, GetEndDate(1 Jan)
		/// returns 31 Jan, while GetEndDate(15 Jan) returns null, just as for an unknown date.
		/// </summary>
		public DateTime? GetEndDate(DateTime beginDate)
		{
			if (ContainsKey(beginDate))
			{
				return this[beginDate].DateEnd.ObjectValue();
            }
			return null;
		}
	}
}
