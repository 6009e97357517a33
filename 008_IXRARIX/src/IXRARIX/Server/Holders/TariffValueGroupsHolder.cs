/*
 * Keeps an in-memory map from agreement key to AgreementValue for tariff agreements of
 * configuration type 1, and keeps it in step with saves and deletes of agreements and value
 * groups. OnLoad queries the agreements and hands the map to OnStart through the data dictionary
 * under "inner"; OnUnload drops it. Notify works in three stages per process: BeforeEvent records
 * the affected keys and agreement id on the head process, MainEvent rebuilds a value group's
 * collected parameters, and AfterEvent uses the recorded values to replace or remove map entries.
 * GetAgreements serves lookups once started.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server.Holders
{
	internal class TariffValueGroupsHolder : HolderBase
	{
		#region Fields
		/// <summary>
		/// Null until OnStart and after OnUnload; GetAgreements throws while it is null, and
		/// Notify's ?. calls skip updates then.
		/// </summary>
		private ConcurrentDictionary<TariffValueGroups.AgreementKey, TariffValueGroups.AgreementValue>? _agreements;
		/// <summary>
		/// Reported by CheckTariffValueHolder when non-empty.
		/// </summary>
		private string? _startError;
		/// <summary>
		/// Obtained in Initialize; Prepare uses it to schedule a refresh.
		/// </summary>
		private ComponentInfo? _stateHolderState;
		#endregion

		#region Constructors
		public TariffValueGroupsHolder()
			: base()
		{
			Description = "Холдер функций тарифа";
		}
		#endregion

		#region Logic
		/// <summary>
		/// Adds the two process names that Prepare handles.
		/// </summary>
		public override List<GEst.Common.ProcessKey> GetProcessKeys()
		{
			List<GEst.Common.ProcessKey> processKeys = base.GetProcessKeys();
			processKeys.Add(new GEst.Common.ProcessKey("RefreshTariffValueGroups"));
			processKeys.Add(new GEst.Common.ProcessKey("CheckTariffValueHolder"));

			return processKeys;
		}




		/// <summary>
		/// The state holder declared here is the one Initialize resolves.
		/// </summary>
		public override IList<ComponentKey> GetReferences()
		{
			IList<ComponentKey> references = base.GetReferences();
			references.Add(GEst.Description.ObjectDescriptionHolder.Key);
			references.Add(GEst.Common.Holders.StateHolderState.Key);
			return references;
		}

		public override void Initialize(ComponentInfo info)
		{
			base.Initialize(info);
			_stateHolderState = info.Provider.GetComponentInfo(GEst.Common.Holders.StateHolderState.Key);
		}

		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);

			// Built into a fresh map and handed over through data, so _agreements changes only in
			// OnStart.
			var result = new ConcurrentDictionary<TariffValueGroups.AgreementKey, TariffValueGroups.AgreementValue>();

			// Only configuration type 1 is loaded, matching the rule Notify uses for AGREEMENT_ID.
			var criterion = new GEst.Expression.Criterion(Entities.TARIFF_AGREEMENT.sichConfigurationType, new GEst.Expression.ConstOperand(1));
			var query = new GEst.Expression.Query("IES.TARIFF_AGREEMENT", criterion)
			{
				ReturnAttributes = new GEst.Expression.PathsCollection
				{
					Entities.TARIFF_AGREEMENT.siaDateBegin,
					Entities.TARIFF_AGREEMENT.sipTariffSection
				}
			};
			// Agreements sharing a day and section overwrite each other below, so the last one in
			// this order wins.
			query.AddLexemToOrderBy(Entities.TARIFF_AGREEMENT.siaDateBegin, true);

			var agreements = query.Run();

			foreach (Entities.TARIFF_AGREEMENT agreement in agreements)
			{
				var key = new TariffValueGroups.AgreementKey(agreement.DateBegin!.Value, agreement.TariffSection!.TariffSectionID!.Value);
				// No fetch happens here; the groups load on first use.
				result[key] = new TariffValueGroups.AgreementValue(key, agreement.TariffAgreementID!.Value) ;
			}

			data["inner"] = result;
		}

		protected override void OnUnload()
		{
			base.OnUnload();
			_agreements = null;
		}
		protected override void OnStart(Dictionary<string, object> data)
		{
			_agreements = (ConcurrentDictionary<TariffValueGroups.AgreementKey, TariffValueGroups.AgreementValue>)data["inner"];
			base.OnStart(data);
		}

		public override List<GEst.Common.ProcessKey> GetNotifyKeys()
		{
			List<GEst.Common.ProcessKey> keys = base.GetNotifyKeys();
			keys.Add(new GEst.Common.ProcessKey("Save", "IES.TARIFF_AGREEMENT"));
			keys.Add(new GEst.Common.ProcessKey("Save", "IES.TARIFF_VALUE_GROUP"));
			keys.Add(new GEst.Common.ProcessKey("Delete", "IES.TARIFF_AGREEMENT"));
			keys.Add(new GEst.Common.ProcessKey("Delete", "IES.TARIFF_VALUE_GROUP"));
			return keys;
		}
		public override void Notify(GEst.Common.NotifyStage stage, Process process, ProcessOutput processOutput)
		{
			// Replaced only in AfterEvent when a recorded key is present.
			var key = new TariffValueGroups.AgreementKey();
			Guid agreementId;
			// Values are stored on the head process so every stage and subprocess of the same
			// operation sees them.
			Process headProcess = process.GetHeadProcess();
			switch (stage)
			{
				case GEst.Common.NotifyStage.BeforeEvent:
					switch (process.Name)
					{
						case "Save":
						case "Delete":
							var atts = new GEst.Expression.PathsCollection
							{
								Entities.TARIFF_AGREEMENT.siaDateBegin,
								Entities.TARIFF_AGREEMENT.sipTariffSection,
								Entities.TARIFF_AGREEMENT.sichConfigurationType
							};

							var value = process.Object;
							// For an agreement both the new and the stored key are recorded, so
							// AfterEvent can drop an entry left under an old date or section.
							if (value is Entities.TARIFF_AGREEMENT agr)
							{
								agr.FetchAttributes = atts;
								agr.Fetch(false, true);
								// The key is read from the agreement as it is saved; the stored one's
								// key, which a date or section change leaves behind, is read apart.
								headProcess.SetDataValue("AGREEMENT_KEY", new TariffValueGroups.AgreementKey(agr.DateBegin!.Value, agr.TariffSection!.TariffSectionID!.Value!));
								// For a new agreement the query finds nothing, so no old key is
								// set.
								foreach (Entities.TARIFF_AGREEMENT stored in new GEst.Expression.Query("IES.TARIFF_AGREEMENT", new GEst.Expression.Criterion(Entities.TARIFF_AGREEMENT.siaTariffAgreementID, new GEst.Expression.ConstOperand(agr.TariffAgreementID!.Value))) { ReturnAttributes = atts }.Run())
									headProcess.SetDataValue("AGREEMENT_OLD_KEY", new TariffValueGroups.AgreementKey(stored.DateBegin!.Value, stored.TariffSection!.TariffSectionID!.Value!));
								// AGREEMENT_ID is set only for configuration type 1 and not on a delete;
								// without it AfterEvent removes the key instead of updating it.
								if (agr.ConfigurationType!.Value == 1 && process.Name != "Delete") headProcess.SetDataValue("AGREEMENT_ID", agr.TariffAgreementID!.Value);
							}
							else if (value is Entities.TARIFF_VALUE_GROUP tvg)
							{
								// A value group records its agreement only when no key is set yet,
								// so saving an agreement together with its groups keeps the
								// agreement's own keys.
								if(process.GetHeadProcess().GetDataValue("AGREEMENT_KEY") == null)
								{
									tvg.FetchAttributes = new GEst.Expression.PathsCollection();
									tvg.FetchAttributes.GetCollection(Entities.TARIFF_VALUE_GROUP.sipTariffAgreement).Add(atts);
									tvg.Fetch(false, true);
									var ag = tvg.TariffAgreement;
									headProcess.SetDataValue("AGREEMENT_KEY", new TariffValueGroups.AgreementKey(ag.DateBegin!.Value, ag.TariffSection!.TariffSectionID!.Value!));
									// Without a stored id, AfterEvent removes the key for an
									// agreement of another configuration type.
									if (ag.ConfigurationType!.Value == 1) headProcess.SetDataValue("AGREEMENT_ID", ag.TariffAgreementID!.Value);
								}
							}
							break;
						default:
							break;
					}
					break;
				case GEst.Common.NotifyStage.MainEvent:
					switch(process.Name)
					{
						case "Save":
							// Runs only when the calculation or parameters changed; the parameter
							// lists are rebuilt from the calculation lexem.
							if(process.Object is Entities.TARIFF_VALUE_GROUP tvg2 
								&& (tvg2.CalcLexem.WasEdited || tvg2.TariffParameters.WasEdited))
							{
								var atts = Entities.TARIFF_VALUE_GROUP.GetRequiredAttributes("IES.TARIFF_VALUE_GROUP", new GEst.ValidationContext());
								atts.Add(new GEst.Expression.Path(Entities.TARIFF_VALUE_GROUP.sipTariffAgreement, Entities.TARIFF_AGREEMENT.sicTariffParameters, Entities.TARIFF_PARAMETER.siaCalcValue));
								tvg2.FetchAttributes = atts;
								tvg2.Fetch(false);

								var collected = new GEst.Expression.LexemList();
								var pc = new GEst.Expression.PathsCollection();
								if(!tvg2.TryCollectParameters(GEst.Expression.LexemProcessor.ParseXml(tvg2.CalcLexem.Value), collected, pc, out string error))
								{
									throw new ClientInformationException(error,"Сбор параметров вычисления");
								}
								// Both fields are cleared first, so a calculation with no
								// parameters leaves them null; removing the last parameter from
								// the formula empties both.
								tvg2.TariffParameters.IsNull = true;
								tvg2.ParametersPaths.IsNull = true;
								if (collected.Count > 0)
								{
									tvg2.TariffParameters.Value = collected.Xml;
									tvg2.ParametersPaths.Value = pc.Xml;
								}
							}
							break;
						default:
							break;
					}
					break;
				case GEst.Common.NotifyStage.AfterEvent:
					switch (process.Name)
					{
						case "Save":
						case "Delete":
							// Clearing the recorded values means only the first AfterEvent with a
							// key acts, and later stages of the same head process don't repeat the
							// update.
							var value = headProcess.GetDataValue("AGREEMENT_KEY");
							if (value is TariffValueGroups.AgreementKey)
							{
								key = (TariffValueGroups.AgreementKey)value;
								headProcess.SetDataValue("AGREEMENT_KEY", null);
								// When the date or section changed, the entry under the old key is
								// dropped before the new one is added.
								if (headProcess.GetDataValue("AGREEMENT_OLD_KEY") is TariffValueGroups.AgreementKey oldKey && !oldKey.Equals(key))
									_agreements?.TryRemove(oldKey, out _);
								headProcess.SetDataValue("AGREEMENT_OLD_KEY", null);
								value = headProcess.GetDataValue("AGREEMENT_ID");
								headProcess.SetDataValue("AGREEMENT_ID", null);
								// A Guid means a type-1 agreement that isn't being deleted: a
								// fresh AgreementValue replaces any existing one, so its groups
								// reload on next use. Otherwise the key is removed.
								if (value is Guid)
								{
									agreementId = (Guid)value;
									var agr = new TariffValueGroups.AgreementValue(key, agreementId);
									_agreements?.AddOrUpdate(key, agr, (k, v) => agr);
								}
								else
								{
									_agreements?.TryRemove(key, out _);
								}
							}
							break;
						default:
							break;
					}
					break;

			}


		

			base.Notify(stage, process, processOutput);
		}
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				// Schedules an immediate refresh through the state holder.
				case "RefreshTariffValueGroups":
					_stateHolderState!.Get<GEst.Common.Holders.StateHolderState>().AddHolderRefreshTask(this, TimeSpan.Zero);
					break;
				case "CheckTariffValueHolder":
					// Output stays unset when the holder is healthy and otherwise carries a
					// message; an aborting holder reports Refresh.
					if (CI.State == GEst.ExecutionState.Aborting)
					{
						processOutput[process] = "Refresh";
						break;
					}
					if (CI.State != GEst.ExecutionState.Started)
					{
						processOutput[process] = "Холдер тарифов не запущен";
					}
					else if (!string.IsNullOrEmpty(_startError))
					{
						processOutput[process] = _startError;
					}
					else if (_agreements!.Count == 0)
					{
						processOutput[process] = "Отсутствуют записи в холдере тарифов";
					}
					break;
				default:
					break;
			}
		
			base.Prepare(process, processOutput);
		}




		/// <summary>
		/// Получает и возвращает для каждого указанного ключа соглашение по паре дата-раздел. 
		/// Если соглашение не было найдено в холдере по указанному ключу -> оно не будет возвращено. 
		/// Если agreements не был инициализирован -> исключение.
		/// </summary>
		/// <param name="keys">Перечень ключей пар дата-раздел</param>
		/// <returns>Перечень соглашений для указанных пар дата-раздел</returns>
		/// <exception cref="Exception">Холдер не стартован</exception>
		public IEnumerable<TariffValueGroups.AgreementValue> GetAgreements(IEnumerable<TariffValueGroups.AgreementKey> keys)
		{
			if(_agreements == null)
			{
				throw new Exception(Description + " не стартован");
			}
			// As an iterator, the started check and the lookups run only when the result is
			// enumerated, not at the call.
			foreach (var key in keys)
			{
				if(_agreements.TryGetValue(key, out var val))
				{
					yield return val;
				}
			}
		}
		#endregion

		#region Static properties
		/// <summary>
		/// Hides the base Key so this holder registers under its own component key.
		/// </summary>
		public static readonly new ComponentKey Key = new ComponentKey("IES", "TariffValueGroupsHolder");
		#endregion
	}
}
