namespace IXRARIX.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using RaldaVia.Common;
	
	/// <summary>
	/// Холдер настроек расчёта факта
	/// </summary>
	public class FactCalcSettingHolder: CachedDataHolder<System.Guid, FACT_CALC_SETTING>
	{
		/// <summary>
		/// Конструктор холдера настроек расчёта факта
		/// </summary>
		public FactCalcSettingHolder()
		{
			SetName("Холдер настроек расчёта факта");
			EntityIDName = "IXRARIX.FACT_CALC_SETTING";
			NestedLevel = 0;
			CurrentHolder = this;
		}

		/// <summary>
		/// Формирует параметры запроса, получающего коллекцию объектов холдера с сервера.
		/// </summary>
		/// <returns>Параметры запроса, получающего коллекцию объектов холдера с сервера.</returns>
		protected override QueryParams GetQueryParams()
		{
			QueryParams qParams = base.GetQueryParams();
			qParams.AddPath(SchemaItem.AllAttributes);
			qParams.AddPath(FACT_CALC_SETTING.silPlanCutDictionary);
			return qParams;
		}

		/// <summary>
		/// Возвращает ключ для объектов данных в холдере
		/// </summary>
		/// <param name="fcs">Объект данных, из которого формируется ключ</param>
		/// <returns>Ключ для объекта данных.</returns>
		protected override System.Guid FormKeyFrom(FACT_CALC_SETTING fcs)
		{
			return fcs.FactCalcSettingID.Value;
		}

		/// <summary>
		/// Возвращает действия над объектами холдера
		/// </summary>
		/// <returns>Действия над объектами холдера</returns>
		public override List<ProcessHolder> GetActions()
		{
			List<ProcessHolder> result = base.GetActions();
			// In interactive mode saves go through INTERACTIVE_SAVE so the BeforeRun hook can
			// stamp EditDate. Otherwise plain Save is registered.
			if (!ClientSettings.GetInstance().DoNotInterface())
			{
				result.Add(new ProcessHolder("INTERACTIVE_SAVE", "IXRARIX.FACT_CALC_SETTING"));
				result.Add(new ProcessHolder("INTERACTIVE_SAVE", "IXRARIX.PLAN_CUT_DICTIONARY"));
			}
			else
			{
				result.Add(new ProcessHolder("Save", "IXRARIX.FACT_CALC_SETTING"));
				result.Add(new ProcessHolder("Save", "IXRARIX.PLAN_CUT_DICTIONARY"));
			}
			result.Add(new ProcessHolder("Delete", "IXRARIX.FACT_CALC_SETTING"));
			result.Add(new ProcessHolder("Delete", "IXRARIX.PLAN_CUT_DICTIONARY"));

			result.Add(new ProcessHolder("CreateSchetItemFactsMass"));

			return result;
		}

		/// <summary>
		/// Возвращает действия фильтра холдера.
		/// </summary>
		/// <returns>Действия фильтра холдера.</returns>
		public override List<ProcessHolder> GetFilterActions()
		{
			List<ProcessHolder> result = base.GetFilterActions();
			result.Add(new ProcessHolder(RefreshFactCalcSettingHolder));
			return result;
		}

		/// <summary>
		/// Определяет действия на этапах выполнения процесса
		/// </summary>
		/// <param name="stage">Этап выполнения процесса</param>
		/// <param name="process">Исполняемый процесс</param>
		/// <param name="processOutput">Результат процесса</param>
		public override void SetRunQueryParams(ProcessRunStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			switch (stage)
			{
				case ProcessRunStage.BeforeRun:
					if (process.Name == "INTERACTIVE_SAVE")
					{
						var factCalcSetting = process.Object as FACT_CALC_SETTING;

						// Returning here skips base.SetRunQueryParams for an interactive save of a
						// setting.
						if (factCalcSetting != null)//при сохранении - всегда перезаполняется время редактирования объекта:
						{
							factCalcSetting.EditDate.Value = LocalConfiguration.GetDateTime();
							return;
						}
					}
					break;
				case ProcessRunStage.AfterSuccessRun:
					{
						// Delete and mass fact creation refresh by name alone, whatever object
						// they ran on.
						bool refreshByName = process.Name == "Delete" || process.Name == "CreateSchetItemFactsMass";
						var planCut = process.Object as PLAN_CUT_DICTIONARY;
						// Saving a plan cut refreshes the settings only when it is linked to a
						// setting, since the settings query loads plan cuts through
						// silPlanCutDictionary.
						bool settingChanged = (process.Name == "INTERACTIVE_SAVE" || process.Name == "Save")
							&& (process.Object is FACT_CALC_SETTING
								|| (planCut != null && planCut.GetPropertyValues().GetProperty(PLAN_CUT_DICTIONARY.sipFactCalcSetting).IsNotNull));

						//При применении действия, обновляется холдер настроек расчёта факта
						if (refreshByName || settingChanged)
						{
							var refreshProcess = new RaldaVia.Common.Process(RefreshFactCalcSettingHolder);
							refreshProcess.Run();
							var setting = process.Object as FACT_CALC_SETTING;
							// KERNEL_UPDATE is sent only for a saved or deleted setting and only
							// in interactive mode, keyed by that setting's id.
							if (setting != null && !ClientSettings.GetInstance().DoNotInterface())
							{
								var requaredProcesses = new ProcessConditions();
								var entityConditions = new EntityConditions();
								var conditionsParams = new ConditionValues(setting.FactCalcSettingID.GetDataType());
								conditionsParams.Add(setting.FactCalcSettingID.Value);
								entityConditions.Add(setting.GetLogicalClassId(), conditionsParams);
								requaredProcesses.Add("KERNEL_UPDATE", entityConditions);
								var proc = ProcessFactory.Create(requaredProcesses);
								proc.Run();
							}
							// Handled stages return early, so the base handler runs only for
							// unhandled processes and stages.
							return;
						}
						break;
					}
			}

			base.SetRunQueryParams(stage, process, processOutput);
		}

		/// <summary>
		/// Определяет действия после применения всех действий над холдером
		/// </summary>
		/// <param name="process">Исполняемый процесс</param>
		/// <param name="processOutput">Результат процесса</param>
		public override void SetAfterAllRunQueryParams(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			if (process.Name == RefreshFactCalcSettingHolder)
			{
				// The refresh goes to the server only in non-interactive mode; otherwise it stays
				// client-side.
				process.SendOnServer = ClientSettings.GetInstance().DoNotInterface(); 
				GetStateHolder().CalledProcess();
			}
			else
			{
				base.SetAfterAllRunQueryParams(process, processOutput);
			}
		}

		/// <summary>
		/// Пытается получить открытую настройку расчёта факта
		/// </summary>
		/// <param name="factCalcSetting">Объект открытой настройки</param>
		/// <returns>True - объект есть, Flase - нет</returns>
		public bool TryGetOpenSetting(out FACT_CALC_SETTING factCalcSetting)
		{
			// Holds the cache lock while reading innerHashtable. The finally releases it even if
			// the query or PerfomAfterGet throws.
			this.ComputeGetAndWaitAction();
			try
			{
				// The earliest PeriodYear wins, ties fall to PeriodValue, then to the newest
				// EditDate.
				factCalcSetting = (FACT_CALC_SETTING)(from fs in this.innerHashtable.Values where !fs.IsClosed.Value orderby fs.PeriodYear.Value, fs.PeriodValue.Value, fs.EditDate.Value descending 
								   select fs).FirstOrDefault()?.PerfomAfterGet(GetQueryParams());
			}
			finally
			{
				this.FreeComputeAndWaitAction();
			}
			// False when no setting is open; factCalcSetting is then null.
			return factCalcSetting != null;
		}

		/// <summary>
		/// Пытается получить закрытую настройку расчёта факта
		/// </summary>
		/// <param name="factCalcSetting">Объект закрытой настройки</param>
		/// <returns>True - объект есть, Flase - нет</returns>
		public bool TryGetClosedSetting(out FACT_CALC_SETTING factCalcSetting)
		{
			this.ComputeGetAndWaitAction();
			try
			{
				// The same keys as TryGetOpenSetting, all descending: the latest PeriodYear first,
				// then the higher PeriodValue, then the newest EditDate.
				factCalcSetting = (FACT_CALC_SETTING)(from fs in this.innerHashtable.Values where fs.IsClosed.Value orderby fs.PeriodYear.Value descending, fs.PeriodValue.Value descending, fs.EditDate.Value descending
								   select fs).FirstOrDefault()?.PerfomAfterGet(GetQueryParams());
			}
			finally
			{
				this.FreeComputeAndWaitAction();
			}
			return factCalcSetting != null;
		}

		/// <summary>
		/// Получает настройку расчёта факта
		/// </summary>
		/// <param name="id">Id объекта настройки</param>
		/// <returns>Объект настройки</returns>
		public FACT_CALC_SETTING GetSetting(System.Guid id)
		{
			// The indexer is used directly, so an id missing from the cache is not turned into a
			// null result here.
			return (FACT_CALC_SETTING)this[id].PerfomAfterGet(GetQueryParams());
		}
	}
}
