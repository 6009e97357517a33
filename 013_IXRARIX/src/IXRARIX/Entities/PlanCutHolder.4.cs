namespace IXRARIX.Entities
{
	using System;
	using System.Collections.Generic;
	using RaldaVia.Common;
	
	/// <summary>
	/// Холдер срезов
	/// </summary>
	public class PlanCutHolder : CachedDataHolder<Guid, PLAN_CUT_DICTIONARY>
	{
		public PlanCutHolder()
		{
			SetName("Холдер срезов");
			EntityIDName = "IXRARIX.PLAN_CUT_DICTIONARY";
			// Objects are private only in non-interactive mode; TempPolicyPeriodsHolder uses the
			// same rule.
			IsPrivateObjects = ClientSettings.GetInstance().DoNotInterface();
			CurrentHolder = this;
		}

		public override void Init(RaldaVia.Kernel.KernelInitParams info)
		{
			base.Init(info);
			// Set only in Init, which SetAfterAllRunQueryParams needs for the refresh case.
			_stateHolderState = info.GetInitialHolderStates().Get(StateHolderState.Subject);
		}

		/// <summary>
		/// Формирует параметры запроса, получающего коллекцию объектов холдера с сервера.
		/// </summary>
		/// <returns>Параметры запроса, получающего коллекцию объектов холдера с сервера.</returns>
		protected override QueryParams GetQueryParams()
		{
			QueryParams qParams = base.GetQueryParams();
			qParams.AddPath(SchemaItem.AllAttributes);
			qParams.AddPath(PLAN_CUT_DICTIONARY.sichStatus);
			return qParams;
		}

		/// <summary>
		/// Возвращает ключ для объектов данных в холдере
		/// </summary>
		/// <param name="pcd">Объект данных, из которого формируется ключ</param>
		/// <returns>Ключ для объекта данных.</returns>
		protected override Guid FormKeyFrom(PLAN_CUT_DICTIONARY pcd)
		{
			return pcd.PlanCutDictionaryID.Value;
		}

		/// <summary>
		/// Возвращает действия фильтра холдера
		/// </summary>
		/// <returns>Действия фильтра холдера</returns>
		public override List<ProcessHolder> GetFilterActions()
		{
			var result = base.GetFilterActions();
			result.Add(new ProcessHolder("RefreshPlanCutProcess"));
			return result;
		}

		public override void SetAfterAllRunQueryParams(Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "RefreshPlanCutProcess":
					// The refresh is not immediate: the holder is marked to reload lazily after a
					// 5-second delay, so repeated refreshes can merge.
					_stateHolderState.GetHolderState<StateHolderState>().TouchHolderLazy(this, TimeSpan.FromSeconds(5));
					break;
				default:
					base.SetAfterAllRunQueryParams(process, processOutput);
					break;
			}
		}
	}
}
