/*
 * Holds fact calculation settings in memory, keyed by ItemFactsID, and connects them to the
 * process pipeline. Save, delete and mass-creation actions on settings or plan cut dictionaries
 * lead ExecuteCommand to post a RefreshFactCalcSettingHolder process. HandleProcess answers that
 * process by reloading the store and raising its change event. The read helpers take the read lock
 * and hand out copies made with BuildQueryParameters.
 */
using System; 
using System.Data; 
using System.Web;
using System.Linq; 
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace FactCalculation
{
	/// <summary>
	/// Object representation for IES.FACT_CALC_SETTING
	/// </summary>
	public class FactCalcSettingHolder:cf2a326dcb1945e5ab0e739e2a3d280e.SettingsStore<Guid,FactCalc.FactCalcSetting>
	{
		public FactCalcSettingHolder()
		{
			Name				= ""					;
			TableName			= "IES.FACT_CALC_SETTING";
			SchemaID			= 0;
			// Each construction overwrites Instance with the new holder.
			Instance= this;
		}
		override protected f66a78535f394dee8f973086ff9aeca8.ValidationResult BuildQueryParameters()
		{
			f66a78535f394dee8f973086ff9aeca8.ValidationResult result = base.BuildQueryParameters();
			// The primary key and plan cut dictionary name are added to the base parameters, and
			// every Clone and Detach below uses this result.
			result.Add(__n7c9ba0e871db8260ce2b9758.KeyAttributeInfo.PrimaryKey);
			result.Add(FactCalc.FactCalcSetting.PlanCutDictionaryName);
			return result;
		}
		protected override Guid GetEntryKey(FactCalc.FactCalcSetting f)
		{
			// Settings sharing an ItemFactsID map to the same store key.
			return f.ItemFactsID;
		}
		public override List<__naa539dbe0fa7b0275771f9a9.ActionRule> GetAvailableActions()
		{
			List<__naa539dbe0fa7b0275771f9a9.ActionRule> result = base.GetAvailableActions();
			// Non-service runs get INTERACTIVE_SAVE rules and service runs get Save, while Delete
			// and CreateSchetItemFactsMass are added in both cases.
			if (!ApplicationContext.Current.IsService)
			{
				result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("INTERACTIVE_SAVE", "IES.FACT_CALC_SETTING"));
				result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("INTERACTIVE_SAVE", "IES.PLAN_CUT_DICTIONARY"));
			}
			else
			{
				result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("Save", "IES.FACT_CALC_SETTING"));
				result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("Save", "IES.PLAN_CUT_DICTIONARY"));
			}
			result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("Delete", "IES.FACT_CALC_SETTING"));
			result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("Delete", "IES.PLAN_CUT_DICTIONARY"));
			result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("CreateSchetItemFactsMass"));
			return result;
		}
		public override List<__naa539dbe0fa7b0275771f9a9.ActionRule> GetOnLoadActions()
		{
			List<__naa539dbe0fa7b0275771f9a9.ActionRule> result = base.GetOnLoadActions();
			result.Add(new __naa539dbe0fa7b0275771f9a9.ActionRule("RefreshFactCalcSettingHolder"));
			return result;
		}
		public override void ExecuteCommand(__nb98120679a6c46caae5e10dd.ActionKind f, RaldaVia.Common.Process s, RaldaVia.Common.ProcessOutput ap)
		{
			switch (f)
			{
				case __nb98120679a6c46caae5e10dd.ActionKind.FafterSaveSequence:
				{
					// Only an interactive save of a setting records its EndDate as the last period
					// date, and it returns before the base handler runs.
					if (s.Name == "INTERACTIVE_SAVE" && s.Entity is FactCalc.FactCalcSetting result)
					{
						FactCalcPeriod.SetLastDate(result.EndDate, UserSession.Current);
						return;
					}
					break;
				}
				case __nb98120679a6c46caae5e10dd.ActionKind.FafterRowSequence:
				{
					bool flag = s.Name == "Delete" || s.Name == "CreateSchetItemFactsMass";
					// A plan cut dictionary save counts only when its UsedInFactCalc value
					// converts to true, so a dictionary with that value false falls through to the
					// base handler.
					bool flag2 = (s.Name == "INTERACTIVE_SAVE" || s.Name == "Save") && (s.Entity is FactCalc.FactCalcSetting || (s.Entity is PlanCuts.PlanCutDictionary planCut && Convert.ToBoolean(planCut.Values[PlanCuts.PlanCutDictionary.UsedInFactCalc])));
					if (flag || flag2)
					{
						RaldaVia.Common.Process s2 = new RaldaVia.Common.Process("RefreshFactCalcSettingHolder");
						ProcessDispatcher.Post(s2);
						// Outside service mode, a saved or deleted setting also broadcasts a
						// KERNEL_UPDATE message mapping its table name to a key list holding its
						// ItemFactsID.
						if (s.Entity is FactCalc.FactCalcSetting result2 && !ApplicationContext.Current.IsService)
						{
							dbbff3a0283345d8ababab4f9de56e7d.KernelMessage message = new dbbff3a0283345d8ababab4f9de56e7d.KernelMessage();
							__ndd21dc63ecd8f76adbb88a11.TableKeyMap dictionary = new __ndd21dc63ecd8f76adbb88a11.TableKeyMap();
							__n60708be96a6b71566cddc120.KeyValueList keys = new __n60708be96a6b71566cddc120.KeyValueList(result2.ItemFactsID.ConvertToSchemaType());
							keys.Add(result2.ItemFactsID);
							dictionary.Add(result2.TableName, keys);
							message["KERNEL_UPDATE"] = dictionary;
							ProcessDispatcher.Broadcast(MessageSerializer.Serialize(message));
						}
						// Matched rows return here, so base.ExecuteCommand runs only for unmatched
						// kinds and processes.
						return;
					}
					break;
				}
			}
			base.ExecuteCommand(f, s, ap);
		}
		public override void HandleProcess(RaldaVia.Common.Process f, RaldaVia.Common.ProcessOutput s)
		{
			if (f.Name == "RefreshFactCalcSettingHolder")
			{
				// The reload comes before RaiseChanged so that listeners see the refreshed
				// entries.
				FactCalcSettingLoader.Reload(f, ApplicationContext.Current.IsService);
				RaiseChanged();
			}
			else
			{
				base.HandleProcess(f, s);
			}
		}
		public bool TryGetOldestEntry(out FactCalc.FactCalcSetting v)
		{
			BeginRead();
			try
			{
				// Among open settings this picks the earliest BeginDate year, then the lowest
				// SchetType, then the latest EndDate. For example, of two open 2023 settings of
				// one type, the one ending later wins, and no open settings leaves v null.
				v = innerHashtable.Values.Where((FactCalc.FactCalcSetting x) => !x.IsClosed).OrderBy((FactCalc.FactCalcSetting x) => x.BeginDate.Year).ThenBy((FactCalc.FactCalcSetting x) => (int)x.SchetType)
					.ThenByDescending((FactCalc.FactCalcSetting x) => x.EndDate.Date)
					.FirstOrDefault()
					?.Clone(BuildQueryParameters()) as FactCalc.FactCalcSetting;
			}
			finally
			{
				EndRead();
			}
			return v != null;
		}
		public bool TryGetNewestEntry(out FactCalc.FactCalcSetting v)
		{
			BeginRead();
			try
			{
				// Closed settings are ordered by latest year, then highest SchetType, then latest
				// EndDate.
				v = innerHashtable.Values.Where((FactCalc.FactCalcSetting x) => x.IsClosed).OrderByDescending((FactCalc.FactCalcSetting x) => x.BeginDate.Year).ThenByDescending((FactCalc.FactCalcSetting x) => (int)x.SchetType)
					.ThenByDescending((FactCalc.FactCalcSetting x) => x.EndDate.Date)
					.FirstOrDefault()
					?.Clone(BuildQueryParameters()) as FactCalc.FactCalcSetting;
			}
			finally
			{
				EndRead();
			}
			return v != null;
		}
		public FactCalc.FactCalcSetting GetEntry(Guid f)
		{
			// Callers get a detached copy instead of the stored entry.
			return FindByKey(f).Detach(BuildQueryParameters()) as FactCalc.FactCalcSetting;
		}
	}
}
