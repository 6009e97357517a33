/*
 * Keeps company settings records in memory and answers lookups over them: parameters by key,
 * integration queues by id, settings by routing key, and the date path used for medical expertise
 * items. On start it fills a parameter dictionary from the first loaded settings record, failing
 * if any key repeats, and sets up a lazily built price table. Stop and unload drop both.
 * GetRequiredAttributes lists the attribute paths loaded with each record. Prepare sends the three
 * process names added in GetProcessKeys to a refresh or to the parameter lookups, and passes any
 * other name to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using System.Threading;
namespace IXRARIX.Entities
{
	public class CompanySettingsHolder : BaseObjectHolder<Guid, COMPANY_SETTINGS>
	{
		public static readonly ComponentKey Key = new ComponentKey("IES", "CompanySettingsHolder");

		#region Vars

		/// <summary>
		/// Null before OnStart and after OnStop or OnUnload, so PricesStorage returns null then.
		/// PublicationOnly means concurrent first reads may each build a Prices, and so each run
		/// the query, but only one result is kept.
		/// </summary>
		private Lazy<Prices> _prices;
		/// <summary>
		/// Each construction overwrites this, so it points to the most recently created instance.
		/// </summary>
		public static CompanySettingsHolder CurrentHolder;
		#endregion
		#region Properties
		public Prices PricesStorage
		{
			get { return this._prices?.Value; }
		}
		/// <summary>
		/// Keyed by ParamKey with the default ordinal, case-sensitive comparer. Set to null by
		/// OnStop and OnUnload; OnStart creates it again.
		/// </summary>
		private Dictionary<string, COMPANY_SETTINGS_PARAMETER> _companyParams = new Dictionary<string, COMPANY_SETTINGS_PARAMETER>();
		#endregion

		public CompanySettingsHolder()
		{
			this.Description = "";
			base.storedEntity = "IES.COMPANY_SETTINGS";
			this.TempTableMode = Starter.CurrentStarter.IsServerSide;
			CurrentHolder = this;
		}

		protected override void OnStart(Dictionary<string, Object> data)
		{
			base.OnStart(data);
			// A fresh Lazy on every start, so prices are queried again after a restart.
			this._prices = new Lazy<Prices>(() => new Prices(), LazyThreadSafetyMode.PublicationOnly);
			if (this._companyParams is null)
			{
				this._companyParams = new Dictionary<string, COMPANY_SETTINGS_PARAMETER>();
			}
			// Only the first record returned by GetValues supplies parameters.
			List<COMPANY_SETTINGS_PARAMETER> csp = this.GetValues()[0].CompanySettingsParameters.OfType<COMPANY_SETTINGS_PARAMETER>().ToList();
			foreach (var item in csp)
			{
				// At the first repeated key the whole list is grouped to report every duplicated
				// key. For keys A, B, A, C, B it stops at the second A and the message lists
				// "A,B". Take(2) stops counting each group at two.
				if (this._companyParams.ContainsKey(item.ParamKey.Value))
				{
					string[] duplicatedParams = csp.GroupBy(p => p.ParamKey.Value).Where(g => g.Take(2).Count() > 1).Select(g => g.Key).ToArray();
					throw new Exception("Обнаружены дубликаты в коллекции параметров настроек организации: " + String.Join(",", duplicatedParams));
				}
				this._companyParams.Add(item.ParamKey.Value, item);
			}
		}

		protected override void OnStop()
		{
			base.OnStop();
			this._companyParams = null;
			this._prices = null;
		}

		protected override void OnUnload()
		{
			base.OnUnload();
			this._companyParams = null;
			this._prices = null;
		}

		protected override PathsCollection GetRequiredAttributes()
		{
			PathsCollection pc = base.GetRequiredAttributes();
			pc.Add(Step.All);
			pc.Add(new Path(COMPANY_SETTINGS.sipCompany, Step.All));
			// Мы держим ссылки на разные подчиненные справочники (например невалидные результаты обслуживания),
			// но у этих справочников также есть ссылка на головной справочник (Например невалидные результаты обслуживания вложены в StopListParam),
			// но не нужно дублировать в памяти объекты из этого спровочника.
			// При том мы грузим из базы только по одной ссылке из связки и автоматом добирать ссылку на головной справочник не выходит.
			// Придется грузить руками.
			pc.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaSMOCOD));
			pc.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaTF_OKATO));
			pc.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipTfoms, F001_TFOMS.siaTF_OKATO));
			pc.Add(new Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipTfoms, F001_TFOMS.siaPAYMENT_PRED));
			pc.Add(new Path(COMPANY_SETTINGS.sicCompanyStopListSettings, Step.All));
			pc.Add(new Path(COMPANY_SETTINGS.sicCompanyDictionaryServices, Step.All));
			pc.Add(new Path(COMPANY_SETTINGS.sicCompanySettingsParameters, COMPANY_SETTINGS_PARAMETER.siaParamKey));
			pc.Add(new Path(COMPANY_SETTINGS.sicCompanySettingsParameters, COMPANY_SETTINGS_PARAMETER.siaParamValue));
			pc.Add(new Path(COMPANY_SETTINGS.sicServiceLinks, Step.All));
			pc.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, Step.All));
			// StepAs narrows queues to the RABBIT_QUEUE and FOLDER_QUEUE subtypes, so their own
			// attributes load, including the Rabbit redirects.
			pc.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new StepAs("IES.RABBIT_QUEUE"), Step.All));
			pc.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new StepAs("IES.RABBIT_QUEUE"), RABBIT_QUEUE.sicRabbitRedirects, Step.All));
			pc.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, new StepAs("IES.FOLDER_QUEUE"), Step.All));
			pc.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueResponses, Step.All));
			pc.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaName));
			pc.Add(new Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaThumbPrint));
			pc.Add(new Path(COMPANY_SETTINGS.sicPolicySearchConditions));
			pc.Add(new Path( COMPANY_SETTINGS.sicPolicySearchConditions,POLICY_SEARCH_CONDITION.sipEntities));
			pc.Add(new Path(COMPANY_SETTINGS.sicPolicySearchConditions,POLICY_SEARCH_CONDITION.siaPolicyFilter));
			return pc;
		}

		/// <summary>
		/// Records are hashed by CompanySettingsID.
		/// </summary>
		protected override Guid GetHashKey(COMPANY_SETTINGS ls)
		{
			return ls.CompanySettingsID.Value;
		}

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> processKeys = base.GetProcessKeys();
			processKeys.Add(new ProcessKey("RefreshCompanySettingsHolder"));
			processKeys.Add(new ProcessKey("GetCompanySettingsParameter"));
			processKeys.Add(new ProcessKey("GetCompanySettingsParameterValue"));
			return processKeys;
		}

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "RefreshCompanySettingsHolder":
					base.CI.Refresh();
					break;
				case "GetCompanySettingsParameter":
					// The as cast yields null for a non-string object, and TryGetParam then raises
					// a ClientInformationException.
					string key = process.Object as string;
					processOutput[process] = this.TryGetParam(key);
					break;
				case "GetCompanySettingsParameterValue":
					string k = process.Object as string;
					processOutput[process] = this.TryGetParamValue(k);
					break;
				default:
					base.Prepare(process, processOutput);
					break;
			}
		}

		/// <summary>
		/// Returns the first record, in GetValues order, whose company matches. SMO companies match
		/// when SMOCOD equals the whole key. TFOMS companies match when TF_KOD equals the first two
		/// characters: key "45001" matches TF_KOD "45". Other company types are skipped, and null
		/// is returned when nothing matches. Substring throws for a key shorter than two characters
		/// once a TFOMS record is reached.
		/// </summary>
		public COMPANY_SETTINGS GetCSByRoutingKey(string key)
		{
			foreach (COMPANY_SETTINGS item in this.GetValues())
			{
				switch (item.Company.CompanyType.Value)
				{
					case (int)COMPANY_TYPE.ctSMO:
						if (item.Company.Smo != null && item.Company.Smo.SMOCOD.Value == key)
						{
							return item;
						}
						break;
					case (int)COMPANY_TYPE.ctTFOMS:
						if (item.Company.Tfoms != null && item.Company.Tfoms.TF_KOD.Value == key.Substring(0, 2))
						{
							return item;
						}
						break;
				}
			}
			return null;
		}

		/// <summary>
		/// Swapping in a new Lazy makes the next PricesStorage read run the query again. Callers
		/// already holding the old Prices keep the old lists.
		/// </summary>
		public void ResetPrices()
		{
			this._prices = new Lazy<Prices>(() => new Prices(), LazyThreadSafetyMode.PublicationOnly);
		}

		/// <summary>
		/// Reads SankBy when isSank is true, otherwise StrafBy, from the first record.
		/// CheckListFilling selects the request's Date, ConclusionFilling selects its DateActs, and
		/// any other value falls back to DATE_Z_2 of the accomplished case. A null prefix becomes
		/// an empty path, so the result starts at MEDICAL_REQUEST_ITEM.
		/// </summary>
		public Path getPathForMedicalExpertiseItemDate(Path prefix = null, bool isSank = true)
		{
			COMPANY_SETTINGS lakasterCompanySettings = this.GetValues()[0];
			if (prefix == null)
			{
				prefix = new Path();
			}
			Path defaultValue = new Path(prefix, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2);
			if (isSank)
			{
				if (lakasterCompanySettings.SankBy.Value.Equals(Convert.ToInt32(SANKS_BY_TYPE.ByRequestInCheckListFilling)))
				{
					return new Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate);
				}
				else if (lakasterCompanySettings.SankBy.Value.Equals(Convert.ToInt32(SANKS_BY_TYPE.ByRequestInConclusionFilling)))
				{
					return new Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs);
				}
			}
			else
			{
				if (lakasterCompanySettings.StrafBy.Value.Equals(Convert.ToInt32(SANKS_BY_TYPE.ByRequestInCheckListFilling)))
				{
					return new Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate);
				}
				else if (lakasterCompanySettings.StrafBy.Value.Equals(Convert.ToInt32(SANKS_BY_TYPE.ByRequestInConclusionFilling)))
				{
					return new Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs);
				}
			}
			return defaultValue;
		}

		/// <summary>
		/// Evaluates the path from getPathForMedicalExpertiseItemDate against the item. An empty
		/// value raises a ClientInformationException that names the path. Any value that is not a
		/// DateTime fails at the cast.
		/// </summary>
		public DateTime getDateForMedicalExpertiseItem(MEDICAL_REQUEST_ITEM mri, bool isSank = true)
		{
			Path path = this.getPathForMedicalExpertiseItemDate(isSank: isSank);
			object value = path.Evaluate(mri).AsValue();
			if (value == null)
			{
				throw new ClientInformationException($"Не заполнен атрибут даты ({path.ToHRString(mri.Description)}) для наложения нарушений!");
			}
			return (DateTime)value;
		}

		/// <summary>
		/// A blank key and an unknown key both raise a ClientInformationException with different
		/// messages; a found parameter is returned as stored.
		/// </summary>
		public COMPANY_SETTINGS_PARAMETER TryGetParam(string key)
		{
			if (string.IsNullOrWhiteSpace(key))
			{
				throw new ClientInformationException("Не указано наименование параметра настроек компании!");
			}
			else if (!this._companyParams.TryGetValue(key, out COMPANY_SETTINGS_PARAMETER param))
			{
				throw new ClientInformationException($"В параметрах настроек компании отсутствует атрибут {key}!");
			}
			else
			{
				return param;
			}

		}

		public string TryGetParamValue(string key)
		{
			return this.TryGetParam(key).ParamValue.Value;
		}

		/// <summary>
		/// Searches every loaded record and returns the first queue found by GetIQ; queue is null
		/// whenever the result is false.
		/// </summary>
		public bool TryGetIntegrationQueue(Guid integrationQueueId, out INTEGRATION_QUEUE queue)
		{
			foreach (var item in this.GetValues())
			{
				INTEGRATION_QUEUE iq = item.GetIQ(integrationQueueId);
				if (iq != null)
				{
					queue = iq;
					return true;
				}
			}
			queue = null;
			return false;
		}

		#region data types

		/// <summary>
		/// Loads every MIN_CBRF row, ordered by DateBegin, so both lists are in ascending date
		/// order. Rows with type code "1" go to Mrot, rows with code "2" go to CorrectCoef, and
		/// rows with any other code are dropped.
		/// </summary>
		public class Prices
		{
			public readonly List<PriceOnDate> Mrot = new List<PriceOnDate>();
			public readonly List<PriceOnDate> CorrectCoef = new List<PriceOnDate>();

			public Prices()
			{
				List<PriceOnDate> mr = new List<PriceOnDate>();
				List<PriceOnDate> cc = new List<PriceOnDate>();

				Query q = new Query("IES.MIN_CBRF");
				q.ReturnAttributes.Add(MIN_CBRF.siaDateBegin);
				q.ReturnAttributes.Add(MIN_CBRF.siaPrice);
				q.ReturnAttributes.Add(new Path(MIN_CBRF.sipCbrfType, CBRF_TYPE.siaCode));
				q.OrderBy = new LexemList();
				q.OrderBy.Add(MIN_CBRF.siaDateBegin);

				QueryResult qr = q.Run();
				foreach (MIN_CBRF item in qr)
				{
					PriceOnDate pod = new PriceOnDate();
					pod.Date = item.DateBegin.Value;
					pod.Price = item.Price.Value;
					// ХАРДКОД!!!
					if (item.CbrfType.Code.Value == "1")
						mr.Add(pod);
					else if (item.CbrfType.Code.Value == "2")
						cc.Add(pod);
				}
				this.Mrot.AddRange(mr);
				this.CorrectCoef.AddRange(cc);
			}
		}

		/// <summary>
		/// One price together with the DateBegin of the row it came from.
		/// </summary>
		public struct PriceOnDate
		{
			public DateTime Date;
			public Decimal Price;
		}

		#endregion
	}
}
