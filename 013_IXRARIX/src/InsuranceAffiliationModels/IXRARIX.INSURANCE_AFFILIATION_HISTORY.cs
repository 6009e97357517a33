/*
 * Typed entity over a record stored under the data name "IES.INSURANCE_AFFILIATION_HISTORY". Each
 * accessor looks up one named field in EntityAccess.GetFields(this) by literal string and casts it
 * to an id, a text value, a linked entity or a collection. Linked entities pass through
 * ValueConverter.ToEntity when read and ValueWriter.SetValue when written. FetchDefault and
 * FetchByKey reach instances under the same data name. With a Session they go through EntityLoader
 * or EntityFinder, and with a null Session through EntityFactory or EntityCreator. CreateInstance
 * and CreateCopy are factory overrides that return objects of this exact type.
 */
using System;
using System.Runtime.Serialization;

using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using InsuranceClaimsExport;
using FomsMessageTypesZp;

namespace InsuranceAffiliationModels
{
	[Serializable]
	public partial class InsuranceAffiliationHistory: PersistentObjectBase
	{
		public InsuranceAffiliationHistory():
			base("IES.INSURANCE_AFFILIATION_HISTORY")
		{
		}
		protected InsuranceAffiliationHistory(string DataName):
			base(DataName)
		{
		}
		protected InsuranceAffiliationHistory(ObjectDefinition od, Session apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}
		protected InsuranceAffiliationHistory(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new InsuranceAffiliationHistory(f, s, ap);
		}
		protected override EntityInstance CreateCopy()
		{
			return new InsuranceAffiliationHistory(EntityHelper.GetDataName(this));
		}
		/// <summary>
		/// Builds the FieldName objects once, before the type is first used. The accessors below
		/// look fields up by literal string, so renaming a field means changing both the name here
		/// and the string in its accessor.
		/// </summary>
		static InsuranceAffiliationHistory()
		{
			cInsuranceAffiliationHistoryID = new FieldName("InsuranceAffiliationHistoryID");
			cEnpNumber = new FieldName("EnpNumber");
			cTfomsCode = new FieldName("TfomsCode");
			cSchetZap = new FieldName("SchetZap");
			cFomsMessage = new FieldName("FomsMessage");
			cInsuranceAffilatiion = new FieldName("InsuranceAffilatiion");
		}
		public IdValue GetInsuranceAffiliationHistoryId()
		{
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuranceAffiliationHistoryID");
		}
		public TextValue GetEnpNumber()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EnpNumber");
		}
		public TextValue GetTfomsCode()
		{
			return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TfomsCode");
		}
		public InvoiceRecord GetSchetZap()
		{
			return (InvoiceRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetZap"));
		}
		public void SetSchetZap(InvoiceRecord value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetZap"), value);
		}
		public FomsMessageZp GetFomsMessage()
		{
			return (FomsMessageZp)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessage"));
		}
		public void SetFomsMessage(FomsMessageZp value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FomsMessage"), value);
		}
		public EntityCollection GetInsuranceAffiliation()
		{
			return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuranceAffilatiion");
		}
		public static InsuranceAffiliationHistory FetchDefault(bool create = true, Session s = null)
		{
			if(s == null)
				return (InsuranceAffiliationHistory)EntityFactory.GetDataObject("IES.INSURANCE_AFFILIATION_HISTORY", create);
			return (InsuranceAffiliationHistory)EntityLoader.GetDataObject(s, "IES.INSURANCE_AFFILIATION_HISTORY", create);
		}
		/// <summary>
		/// The key object f is handed unchanged to the lookup. Without a session,
		/// EntityCreator.LookupObject is used; otherwise EntityFinder.LookupObject runs with that
		/// session. A null result casts to null, and an object of another type throws
		/// InvalidCastException.
		/// </summary>
		public static InsuranceAffiliationHistory FetchByKey(object f, Session s = null)
		{
			if(s == null)
				return (InsuranceAffiliationHistory)EntityCreator.LookupObject("IES.INSURANCE_AFFILIATION_HISTORY", f);
			return (InsuranceAffiliationHistory)EntityFinder.LookupObject(s, "IES.INSURANCE_AFFILIATION_HISTORY", f);
		}
	}
}
