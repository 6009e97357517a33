using System;
using System.Collections.Generic;
using System.Linq;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Направление обработки причин стоп-листа (COMPANY_STOP_LIST_SETTINGS.ActionType).
	/// </summary>
	public enum StopListDirectionEnum
	{
		FromRspToCompany = COMPANY_STOP_LIST_SETTINGS._ActionType._0,
		FromCompanyToRsp = COMPANY_STOP_LIST_SETTINGS._ActionType._1
	}

	/// <summary>
	/// Настройки рабочего места: the signed-in user and what follows from him (worker, branch,
	/// company, company settings).
	/// </summary>
	public static class LocalConfiguration
	{
		private static USERS currentUser;

		/// <summary>
		/// Пользователь, под которым выполнен вход: the framework's current user (BASE_USERS.GetCurrentUser: the client's
		/// signed-in user; on the server, the user who sent the running process), unless one is set here.
		/// </summary>
		public static USERS CurrentUser
		{
			get { return currentUser ?? RaldaVia.Entities.BASE_USERS.GetCurrentUser() as USERS; }
			set { currentUser = value; }
		}

		public static WORKER CurrentWorker => CurrentUser?.Worker;

		/// <summary>The signed-in worker's expert (F004), whose key the requests' CURRENT_N_EXPERT parameter gives.</summary>
		public static F004_EXPERT CurrentExpertCode => CurrentWorker?.F004Expert;

		public static BRANCH CurrentBrunch => CurrentUser?.Branch;

		public static F002_SMO CurrentSmo => CurrentBrunch?.Company?.Smo;

		public static Guid? CompanySettingsId => CurrentBrunch?.Company?.CompanySettings?.CompanySettingsID.Value;

		/// <summary>
		/// Регион фонда: the REGION whose Code appSettings DefaultRegion gives (null when none is set or found).
		/// </summary>
		public static REGION DefaultRegion
		{
			get
			{
				string code = System.Configuration.ConfigurationManager.AppSettings["DefaultRegion"];
				if (string.IsNullOrEmpty(code))
					return null;
				var query = new GEst.Expression.Query(REGION._Entity);
				query.Condition = new GEst.Expression.Criterion(new GEst.Expression.Path(REGION.siaCode), new GEst.Expression.ConstOperand(code));
				query.Top = 1;
				var result = query.Run();
				return result.Count == 0 ? null : (REGION)result[0];
			}
		}

		/// <summary>
		/// Текущие дата и время.
		/// </summary>
		public static DateTime GetDateTime()
		{
			return DateTime.Now;
		}

		/// <summary>
		/// Причины стоп-листа (номер причины) и причины изменения полиса, настроенные в настройках
		/// компании для направления.
		/// </summary>
		public static Dictionary<int, R001_CHANGE_REASON> GetCompanyStopListSettings(StopListDirectionEnum direction = StopListDirectionEnum.FromRspToCompany)
		{
			var result = new Dictionary<int, R001_CHANGE_REASON>();
			COMPANY_SETTINGS settings = CurrentBrunch?.Company?.CompanySettings;
			if (settings == null)
			{
				return result;
			}
			foreach (COMPANY_STOP_LIST_SETTINGS item in settings.CompanyStopListSettings.OfType<COMPANY_STOP_LIST_SETTINGS>())
			{
				if (!item.REASON.IsNull && item.ActionType.Value == (int)direction)
				{
					result[item.REASON.Value] = item.R001ChangeReason;
				}
			}
			return result;
		}
	}
}
