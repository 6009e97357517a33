/*
 * Caches the active general tariff agreements, meaning those with configuration type 0 and the
 * active flag set, keyed by start date and tariff section and wrapped in LazyAgreement objects.
 * OnLoad builds the table from one query ordered on the start date and records any failure in
 * _startError. The lookup methods walk the table under a reader lock in its stored order, matching
 * on start date and on IsNeeded for the account. Agreement saves mark a refresh in the Before
 * stage and trigger it in the After stage, and two named processes queue a refresh or report the
 * holder's state.
 */
using System;
using System.Collections.Generic;
using GEst;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Server.Handlers.Expertise;
using RaldaVia.Common.Logging;
using RaldaVia.Extensions.Lexem;

namespace IXRARIX.Server
{
	/// <summary>
	/// This CachedDataHolder class holds the active general tariff agreements from the 'IES.TARIFF_AGREEMENT' table database entity.
	/// </summary>
	internal class TariffAgreementHolder : QueriedCachedDataHolder<Holders.TariffValueGroups.AgreementKey, Holders.TariffAgreements.LazyAgreement>
	{
		private string _startError;
		private ComponentInfo _stateHolderState;

		public static TariffAgreementHolder CurrentHolder;
		public TariffAgreementHolder()
			: base()
		{
			Description = "Холдер тарифных соглашений";
			CurrentHolder = this;
		}

		public override void Initialize(ComponentInfo info)
		{
			base.Initialize(info);
			_stateHolderState = info.Provider.GetComponentInfo(StateHolderState.Key);
		}

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> ret = base.GetProcessKeys();

			ret.Add(new ProcessKey("RefreshTariffAgreement", null));
			ret.Add(new ProcessKey("CheckTariffAgreemenHolderState", null));
			return ret;
		}

		public override List<ProcessKey> GetNotifyKeys()
		{
			List<ProcessKey> ret = base.GetNotifyKeys();
			ret.Add(new ProcessKey("Save", "IES.TARIFF_AGREEMENT"));
			return ret;
		}

		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);

			try
			{
				Query AgreementQuery = new Query("IES.TARIFF_AGREEMENT");
				AgreementQuery.ReturnAttributes = new PathsCollection()
				{
					Entities.TARIFF_AGREEMENT.siaCode,
					Entities.TARIFF_AGREEMENT.siaName,
					Entities.TARIFF_AGREEMENT.siaDateBegin,
					Entities.TARIFF_AGREEMENT.sichConfigurationType,
					new Path(Entities.TARIFF_AGREEMENT.sipTariffSection,Entities.TARIFF_SECTION.siaCondition),
					new Path(Entities.TARIFF_AGREEMENT.sipTariffSection,Entities.TARIFF_SECTION.sipCompany)
				};

				//Только общие соглашения и только действующие
				AgreementQuery.Condition = Entities.TARIFF_AGREEMENT.sichConfigurationType.Equality(new ConstOperand(0))
					.And(Entities.TARIFF_AGREEMENT.siaIsActive.Equality(new ConstOperand(true)));

				AgreementQuery.AddLexemToOrderBy(Entities.TARIFF_AGREEMENT.siaDateBegin, true);

				QueryResult qr = AgreementQuery.Run();

				Dictionary<Holders.TariffValueGroups.AgreementKey, Holders.TariffAgreements.LazyAgreement> d = new Dictionary<Holders.TariffValueGroups.AgreementKey, Holders.TariffAgreements.LazyAgreement>();
				foreach (TARIFF_AGREEMENT ta in qr)
					d[new Holders.TariffValueGroups.AgreementKey(ta.DateBegin.Value, ta.TariffSection.TariffSectionID.Value)] = new Holders.TariffAgreements.LazyAgreement(ta);

				SetInnerHashtable(data, d);
				_startError = null;
			}
			catch (Exception ex)
			{
				// On failure the new table is not set, and the message is kept so that
				// CheckTariffAgreemenHolderState can report it.
				_startError = $"Не удалось запустить холдер тарифов: {ex}";
				TraceWrapper.WriteLine(@"On Start: " + ex.ToString(), CI.Key.ComponentName, LogLevel.Error);
			}
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "RefreshTariffAgreement":
					// A zero delay asks StateHolderState to run the refresh task without waiting.
					_stateHolderState.Get<StateHolderState>().AddHolderRefreshTask(this, TimeSpan.Zero);
					break;
				case "CheckTariffAgreemenHolderState":
					// The checks run in order and only the first that applies writes a message: an
					// Active state reports Refresh, any state other than Run gives the not-running
					// text, then comes a stored start error, then an empty table; a running,
					// error-free, non-empty holder writes nothing.
					if (CI.State == ExecutionState.Active)
						processOutput[process] = "Refresh";
					else if (CI.State != ExecutionState.Run)
						processOutput[process] = "Холдер тарифов не запущен";
					else if (!string.IsNullOrEmpty(_startError))
						processOutput[process] = _startError;
					else if (Count == 0)
						processOutput[process] = "Отсутствуют записи в холдере тарифов";
					break;
				default: break;
			}
			base.Prepare(process, processOutput);
		}

		public override void Notify(NotifyStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			switch (stage)
			{
				case NotifyStage.Before:
					switch (process.Name)
					{
						// Every agreement save marks a refresh, because the type, active flag, start
						// date and section all decide which agreements this cache holds.
						case "Save" when process.Object is TARIFF_AGREEMENT:
							process.SetDataValue("REQUIRE_TARIFF_HOLDER_REFRESH", true);
							break;
					}
					break;
				// The flag set in the Before stage travels with the same process, so the refresh
				// runs only after the save has finished; the is true pattern skips a missing or
				// non-boolean value.
				case NotifyStage.After when process.GetDataValue("REQUIRE_TARIFF_HOLDER_REFRESH") is true:
					CI.Refresh();
					break;
			}
			base.Notify(stage, process, processOutput);
		}

		public Agreement GetAgreement(DateTime dt, SCHET schet)
		{
			AcquireReaderLock();
			try
			{
				foreach (var z in innerHashtable)
				{
					// The first entry in enumeration order that passes both checks wins, so the
					// agreement returned depends on the order the table holds; null follows when
					// nothing matches.
					if (z.Key.Date <= dt && z.Value.IsNeeded(schet))
						return z.Value.Agreement;
				}
                return null;
			}
			finally
			{
				ReleaseReaderLock();
			}
		}

		public List<Agreement> GetAgreements(DateTime dtBegin, DateTime dtEnd, SCHET schet)
		{
			AcquireReaderLock();
			try
			{
				List<Agreement> list = new List<Agreement>();

				if (schet != null)
				{
					// When an account is given, the section paths of all cached agreements are
					// merged and fetched on it in one snapshot read before IsNeeded is evaluated;
					// this overwrites the account's FetchAttributes.
					PathsCollection c = new PathsCollection();
					foreach (var z in innerHashtable)
					{
						if (z.Value.SectionPaths != null)
							c.Add(z.Value.SectionPaths);
					}
					if (c.Count > 0)
					{
						schet.FetchAttributes = c;
						schet.Fetch(false, System.Data.IsolationLevel.Snapshot);
					}
				}

				foreach (var z in innerHashtable)
				{
					if (z.Value.IsNeeded(schet))
					{
						// Each needed agreement starting on or before dtEnd is added, and the loop
						// stops after the first needed one starting on or before dtBegin; with
						// entries held as days 30, 20 and 10, dtBegin 25 and dtEnd 40 give days 30
						// and 20, and day 10 is never reached.
						if (z.Key.Date <= dtEnd)
							list.Add(z.Value.Agreement);
						if (z.Key.Date <= dtBegin)
							break;
					}
				}
				return list;
			}
			finally
			{
				ReleaseReaderLock();
			}
		}
	}
}
