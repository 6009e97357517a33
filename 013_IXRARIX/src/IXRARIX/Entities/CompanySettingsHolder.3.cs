/*
 * Holds the company settings records, keyed by lower-cased company ID, and a set of date-ordered
 * price lists read from MIN_CBRF rows. The constructor fills in the holder's base state and
 * registers the instance as CurrentHolder. GetCompartmentalHolder sets which related data loads
 * with each settings record: company, SMO and TFOMS codes, and the child collections. A timer
 * process named "RefreshLpuSettingsHolder" is registered, and HandleBinding answers it by calling
 * Refresh. The lookup helpers scan ObjectList, and the medical-expertise date helpers take their
 * options from its first record.
 */
using System;
using System.Collections.Generic;
using IXRARIX.Entities.Expression;
using IXRARIX.Common;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;
using RaldaVia.Service.CacheService;
using RaldaVia.Exceptions;
using GEst.Expression;
using RaldaVia.Entities.Expression;
using System.Data.Entity;
using IES.Integration.V3.EmiasRefRbMkb;
using Path = GEst.Expression.Path;
namespace IXRARIX.Entities
{
	public partial class CompanySettingsHolder : ExtendedObjectBasedHolder<string, COMPANY_SETTINGS>
	{
		public partial class Prices
		{
			/// <summary>
			/// Reads every MIN_CBRF row with its begin date, price and type code, and sorts it by
			/// code. Code "1" goes to Mrot, code "2" goes to CorrectCoef, and rows with any other
			/// code are dropped.
			/// </summary>
			public Prices()
			{
				Mrot = new List<PriceOnDate>();
		        CorrectCoef = new List<PriceOnDate>();
		
				List<PriceOnDate> mrotLSP = new List<PriceOnDate>();
		        List<PriceOnDate> corrCoefLSP = new List<PriceOnDate>();

		        MIN_CBRF mc = new MIN_CBRF();
		        // Only the selected attributes are loaded. The Path adds the linked CBRF_TYPE
		        // code, so mcr.CbrfType.Code can be read in the loop below.
		        mc.AddSelector(MIN_CBRF.siaDateBegin)
		            .AddSelector(MIN_CBRF.siaPrice)
		            .AddSelector(new GEst.Expression.Path(MIN_CBRF.sipCbrfType, CBRF_TYPE.siaCode));
		        // The rows are ordered by begin date, so each list comes out in ascending date
		        // order.
		        mc.OrderBy = new OrderByClause(MIN_CBRF.siaDateBegin);

		
				foreach (MIN_CBRF mcr in mc.GetData())
				{
					PriceOnDate p = new PriceOnDate()
					{
		                Date = mcr.DateBegin.Value,
		                Price = mcr.Price.Value
		            };
					
					// For example, a row with code "2", a begin date D and a price P becomes a
					// PriceOnDate(D, P) in CorrectCoef.
					if (mcr.CbrfType.Code.Value == "1")
						mrotLSP.Add(p);
					else if (mcr.CbrfType.Code.Value == "2")
						corrCoefLSP.Add(p);
				}
				// The lists are built locally and then assigned, replacing the empty lists set
				// above.
				Mrot = mrotLSP;
				CorrectCoef = corrCoefLSP;
		    }
		}
		
		/// <summary>
		/// Returns null while _prices is null, for example after FreeCachedObjects has run.
		/// </summary>
		public Prices PricesStorage
        {
            get
            {
                return _prices?.Value;
            }
        }

		/// <summary>
		/// Starts with an empty settings array and sets the metadata name and context type name.
		/// The instance is then stored as CurrentHolder.
		/// </summary>
		public CompanySettingsHolder() : base()
        {
            ObjectList = new COMPANY_SETTINGS[0];
            xmlDescription = "IES.COMPANY_SETTINGS";
            ContextTypeName = DataContext.GetMetaContext().GetType().ToString();
            CurrentHolder = this;
        }


        /// <summary>
        /// Besides the base cleanup, drops the prices reference, so PricesStorage returns null
        /// until _prices is set again.
        /// </summary>
        protected override void FreeCachedObjects()
        {
            base.FreeCachedObjects();
			_prices = null;
        }


        /// <summary>
        /// Adds selectors so each loaded settings record brings its company's SMO code and OKATO,
        /// the TFOMS OKATO, and the stop-list, dictionary-service, link, delete-option and
        /// update-criteria collections. It also loads the integration queues with their RabbitMQ
        /// redirects, folder queues, responses and signature names and thumbprints.
        /// </summary>
        protected override RaldaVia.Entities.CompartmentalHolder<COMPANY_SETTINGS> GetCompartmentalHolder()
        {
            RaldaVia.Entities.CompartmentalHolder<COMPANY_SETTINGS> result = base.GetCompartmentalHolder();
            result.AddSelector(COMPANY_SETTINGS.siaCompanySettingsID);
			result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sipCompany, COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaSMOCOD));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipSmo, F002_SMO.siaTF_OKATO));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sipCompany, COMPANY.sipTfoms, F001_TFOMS.siaTF_OKATO));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicCompanyStopListSettings, COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicCompanyDictionaryServices, COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicServiceLinks, COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicIntegrationQueues, COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicIntegrationQueues, new EntityPath("IES.RABBIT_QUEUE"), COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicIntegrationQueues, new EntityPath("IES.RABBIT_QUEUE"), RABBIT_QUEUE.sicRabbitRedirects, COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicIntegrationQueues, new EntityPath("IES.FOLDER_QUEUE"), COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueResponses, COMPANY_SETTINGS.siaCompanySettingsID));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaName));
	        result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicIntegrationQueues, INTEGRATION_QUEUE.sicQueueSignatures, QUEUE_SIGNATURE.siaThumbPrint));
			result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicDeleteSchetOptions, COMPANY_SETTINGS.siaCompanySettingsID));
			result.AddSelector(new GEst.Expression.Path(COMPANY_SETTINGS.sicUpdateCriterias, COMPANY_SETTINGS.siaCompanySettingsID));

			return result;
		}

        /// <summary>
        /// The key is the company ID as text in lower case. For example, an ID that prints as
        /// "AB12" is stored under "ab12".
        /// </summary>
        protected override string Key(COMPANY_SETTINGS ls)
        {
            return ls.CompanyID.Value.ToString().ToLower();
        }

        /// <summary>
        /// Adds a timer process with no extra data to the base list. HandleBinding matches it by
        /// name.
        /// </summary>
        public override List<TimerProcessWrapper> GetTimerProcesses()
        {
            List<TimerProcessWrapper> result = base.GetTimerProcesses();
            result.Add(new TimerProcessWrapper("RefreshLpuSettingsHolder", null));
            return result;
        }

        /// <summary>
        /// The name must match the one registered in GetTimerProcesses. Any other process goes to
        /// the base handler.
        /// </summary>
        public override void HandleBinding(Process process, ProcessOutput processOutput)
        {
            if(process.Name =="RefreshLpuSettingsHolder")
                Refresh();
            else
                base.HandleBinding(process, processOutput);
        }

		/// <summary>
		/// Scans ObjectList in order and returns the first match, or null if there is none. An SMO
		/// company matches when its SMOCOD equals the whole key. A TFOMS company matches when
		/// TF_KOD equals the key's first two characters, so key "45123" matches TF_KOD "45". Other
		/// company types are skipped.
		/// </summary>
		public COMPANY_SETTINGS GetCSByRoutingKey(string key)
		{
            foreach(COMPANY_SETTINGS cs in ObjectList)
            {
                switch(cs.Company.CompanyType.Value)
                {
                    case (short)CompanyTypeConstants.Smo:
                        if((cs.Company.Smo != null) && (cs.Company.Smo.SMOCOD.Value == key))
                            return cs;
                        break;
                    case (short)CompanyTypeConstants.Tfoms:
                        if ((cs.Company.Tfoms != null) && (cs.Company.Tfoms.TF_KOD.Value == key.Substring(0, 2)))
                            return cs;
                        break;
                }
            }
            return null;
		}
		
		/// <summary>
		/// Builds the date path from the first settings record, so ObjectList must not be empty. By
		/// default the path leads to DATE_Z_2 of the accomplished case. SankBy RequestDate switches
		/// it to the request date, and ActDate switches it to the request's DateActs. The prefix
		/// roots the path at an outer entity.
		/// </summary>
		public Path getPathForMedicalExpertiseItemDate(Path prefix = null)
        {
            COMPANY_SETTINGS cs = ObjectList[0];
            if (prefix == null)
                prefix = new Path();
            Path dpath = new Path(prefix, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2);
            if (cs.SankBy.Value.Equals((short)MonitorSourceOption.RequestDate))
                dpath = new Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate);
            if (cs.SankBy.Value.Equals((short)MonitorSourceOption.ActDate))
                dpath = new Path(prefix, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs);
            return dpath;
        }
		
		/// <summary>
		/// Evaluates the date path on the item. A null value throws a ClientInformationException
		/// that names the path in readable form. Any other value is cast to DateTime.
		/// </summary>
		public DateTime getDateForMedicalExpertiseItem(MEDICAL_REQUEST_ITEM mri)
        {
            Path datePath = getPathForMedicalExpertiseItemDate();
            object odate = datePath.Evaluate(mri).AsValue();
            if (odate == null)
                throw new ClientInformationException("Не заполнен атрибут даты (" + datePath.ToHRString(mri.EntityDescription) + ") для наложения нарушений!");
            return (DateTime)odate;
        }

	}
}
