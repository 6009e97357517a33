/*
 * Keeps a per-code cache of expertise error records loaded from the database. Populate reads every
 * row of IES.EXPERTISE_ERROR with a fixed set of fields, including nested deny-type data, and
 * groups the rows by code into lists. FindLatestError looks a code up and returns a copy of the
 * newest record, or of the newest one in force on a given date. The field mapping built in
 * Populate is reused for those copies, so Populate has to run before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using c0de5be88cf244649d3bf40a4286f8fd;
using dba309a86dc24e7d87e5dbef94a98cee;
using PriteTra.Expression;
using PriteTra.WebApi.Rest;
using IXRARIX.Entities;
using System.Threading;

namespace ExpertiseErrors
{
	public partial class ExpertiseErrorCache : CompanySettingsSource<string, List<EXPERTISE_ERROR>>
	{
		public ExpertiseErrorCache() : base()
		{
			cached_dictionary_lock = new ReaderWriterLock();
			this.cache_name = "";
			inst = this;
		}
		
		protected override void Populate(Dictionary<string, object> p)
		{
			base.Populate(p);
			
			var ht = base.cache_hashtable(p, true);
			// The mapping limits both the query and later copies to these fields.
			loadExpertiseErrorsProps = new EntityMapping();
			loadExpertiseErrorsProps.Add(EXPERTISE_ERROR.siaCode);
			loadExpertiseErrorsProps.Add(EXPERTISE_ERROR.siaDateAdd);
			loadExpertiseErrorsProps.Add(EXPERTISE_ERROR.siaDateRemove);
			loadExpertiseErrorsProps.Add(EXPERTISE_ERROR.siaChargeSize);
			loadExpertiseErrorsProps.Add(EXPERTISE_ERROR.siaName);
			loadExpertiseErrorsProps.Add(EXPERTISE_ERROR.sichErrorType);
			loadExpertiseErrorsProps.Add(EXPERTISE_ERROR.sichChargeType);
			// These paths reach from the error through its deny reason to each deny type and its
			// lexeme conditions.
			loadExpertiseErrorsProps.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaDateBegin));
			loadExpertiseErrorsProps.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaMEKCost));
			loadExpertiseErrorsProps.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaMEECost));
			loadExpertiseErrorsProps.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaEKMPCost));
			loadExpertiseErrorsProps.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sichDenyForm));
			loadExpertiseErrorsProps.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaCondition));
			loadExpertiseErrorsProps.Add(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaCondition));
			
			var bq = new EntityQuery("IES.EXPERTISE_ERROR");
			bq.Load(loadExpertiseErrorsProps);
			bq.IgnoreTablePrefix = true;
			EXPERTISE_ERROR[] ces = Database.Process.List<EXPERTISE_ERROR>(bq);
			
			cached_dictionary_lock.AcquireReaderLock(ServiceBase.LockTimeout);
			try
			{
				foreach(var ce in ces)
				{
					// Rows sharing a code go into one list, so a code can hold several dated
					// versions.
					if (ht.ContainsKey(ce.siaCode) == false) ht[ce.siaCode] = new List<EXPERTISE_ERROR>();
					ht[ce.siaCode].Add(ce);
				}
			}
			finally { cached_dictionary_lock.ReleaseReaderLock(); }
		}
		
		public EXPERTISE_ERROR FindLatestError(string code, DateTime? date)
		{
			var ht = innerHashtable;
			List<EXPERTISE_ERROR> ee;
			// An unknown code or an empty cache gives null.
			if(ht == null || ht.Count == 0 || !ht.TryGetValue(code, out ee))
				return null;
			
			if(date.HasValue == false)
				return Static.BackwardCompatibility.get_copy(ee.OrderByDescending(e => e.siaDateAdd).FirstOrDefault(), loadExpertiseErrorsProps, null);
			// The remove date is exclusive. With versions added on 2020-01-01 (removed 2021-01-01)
			// and on 2021-01-01, the date 2021-01-01 selects the second.
			var v = ee.Where(e => e.siaDateAdd <= date && (e.siaDateRemove == null || e.siaDateRemove > date)).OrderByDescending(e => e.siaDateAdd).FirstOrDefault();
			return (v == null) ? null : Static.BackwardCompatibility.get_copy(v, loadExpertiseErrorsProps, null);
		}
	}
}
