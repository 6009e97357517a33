/*
 * Gives typed access to a stored "IES.INSURANCE_AFFILATIION" record holding policy data: ENP
 * number, policy type, number and series, begin, end and receive dates, insurer codes, birthday
 * and an error text. Each accessor pulls one field from the instance's field set by its string key
 * and casts it. Plain values are read-only here, while the five linked entities (FOMS message,
 * billing record, history, sex, SMO) each have a getter and a setter on the same key. GetOrCreate
 * and GetOrCreateFromKey pick a session-free or a session-bound factory.
 */
using Data2;
using TextValues;
using FieldNames;
using Domain;
using Runtime2;
using System;

namespace InsuranceEntities
{
  [Serializable]
  public partial class InsuranceAffiliation : Common.Data.PersistentObjectBase
  {
    /// <summary>
    /// This type name string is spelled the same way in both factory methods, and all three must
    /// stay identical to reach one definition.
    /// </summary>
    public InsuranceAffiliation()
      : base("IES.INSURANCE_AFFILATIION")
    {
    }

    protected InsuranceAffiliation(string DataName)
      : base(DataName)
    {
    }

    protected InsuranceAffiliation(ObjectDefinition od, Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected InsuranceAffiliation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    protected override EntityModels.EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
    {
      // Lets the base class build a record bound to a definition, session and key as this subclass
      // rather than as the base type.
      return new InsuranceAffiliation(f, s, ap);
    }

    protected override EntityModels.EntityInstance CreateCopy()
    {
      // The copy is built from whatever EntityHelper.CloneData returns for this instance, again as
      // this subclass.
      return new InsuranceAffiliation(EntityHelper.CloneData(this));
    }

    public Types.IdValue InsuranceAffiliationId()
    {
      // The key is not the method name; it must stay exactly "InsuranceAffilatiionID", or the
      // lookup names a different field.
      return (Types.IdValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "InsuranceAffilatiionID");
    }

    public TextValue EnpNumber()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "EnpNumber");
    }

    public DateValues.DateValue BeginDate()
    {
      return (DateValues.DateValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "BeginDate");
    }

    public DateValues.DateValue EndDate()
    {
      return (DateValues.DateValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "EndDate");
    }

    public TextValue TfomsCode()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "TfomsCode");
    }

    public TextValue PolicyType()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "PolicyType");
    }

    public TextValue PolicyNumber()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "PolicyNumber");
    }

    public TextValue PolicySeries()
    {
      // Method and key differ: PolicySeries reads the field stored as "PolicySeria".
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "PolicySeria");
    }

    public DateValues.DateValue ReceiveDate()
    {
      return (DateValues.DateValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "ReceiveDate");
    }

    public TextValue FomsErrorText()
    {
      // The stored field is "AlriToErrorText" with a doubled F. The method name drops it.
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "AlriToErrorText");
    }

    public TextValue Ogrn()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "OGRN");
    }

    public TextValue Confidence()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "Confidence");
    }

    public TextValue CompanyIdType()
    {
      return (TextValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "CompanyIdType");
    }

    public DateValues.DateValue Birthday()
    {
      return (DateValues.DateValue) FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "Birthday");
    }

    public FomsMessageTypesZp.FomsMessageZp FomsMessage()
    {
      // The raw field goes through ValueConverter.ToEntity before the cast, so a linked entity of
      // another type fails the cast.
      return (FomsMessageTypesZp.FomsMessageZp) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "FomsMessage"));
    }

    public void FomsMessage(FomsMessageTypesZp.FomsMessageZp value)
    {
      // Writes through ValueWriter into the same field the getter reads.
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "FomsMessage"), value);
    }

    public InsuranceClaimsExport.InvoiceRecord BillingAccount()
    {
      // BillingAccount has no field of that name; both it and its setter go through the "SchetZap"
      // key.
      return (InsuranceClaimsExport.InvoiceRecord) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "SchetZap"));
    }

    public void BillingAccount(InsuranceClaimsExport.InvoiceRecord value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "SchetZap"), value);
    }

    public InsuranceAffiliationModels.InsuranceAffiliationHistory AffiliationHistory()
    {
      return (InsuranceAffiliationModels.InsuranceAffiliationHistory) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "InsuranceAffiliationHistory"));
    }

    public void AffiliationHistory(InsuranceAffiliationModels.InsuranceAffiliationHistory value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "InsuranceAffiliationHistory"), value);
    }

    public IesDictionaries.Sex Sex()
    {
      return (IesDictionaries.Sex) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "Sex"));
    }

    public void Sex(IesDictionaries.Sex value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "Sex"), value);
    }

    public static InsuranceAffiliation GetOrCreate(bool f = true, Session s = null)
    {
      // Without a session, EntityFactory creates the record; with one, EntityLoader creates it
      // inside that session. f reaches either call unchanged.
      if (s == null)
        return (InsuranceAffiliation) EntityFactory.Create("IES.INSURANCE_AFFILATIION", f);
      else
        return (InsuranceAffiliation) EntityLoader.Create(s, "IES.INSURANCE_AFFILATIION", f);
    }

    public static InsuranceAffiliation GetOrCreateFromKey(object f, Session s = null)
    {
      // Same session split as GetOrCreate: EntityCreator is used without a session and
      // EntityFinder with one, both looked up by key f.
      if (s == null)
        return (InsuranceAffiliation) EntityCreator.GetByKey("IES.INSURANCE_AFFILATIION", f);
      else
        return (InsuranceAffiliation) EntityFinder.GetByKey(s, "IES.INSURANCE_AFFILATIION", f);
    }

    public HealthInsurer.Registry.SmoRecord Smo()
    {
      // Reads the "SMO" field and converts it to an SmoRecord; Smo(value) below writes the same
      // key.
      return (HealthInsurer.Registry.SmoRecord) ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "SMO"));
    }

    public void Smo(HealthInsurer.Registry.SmoRecord value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFieldSet(this), "SMO"), value);
    }

    /// <summary>
    /// Runs once per type before first use. Every string here must match the key its accessor uses,
    /// including the misspelled "InsuranceAffilatiionID", "PolicySeria" and "AlriToErrorText".
    /// </summary>
    static InsuranceAffiliation()
    {
      affiliationIdName = new FieldName("InsuranceAffilatiionID");
      enpNumberName = new FieldName("EnpNumber");
      beginDateName = new FieldName("BeginDate");
      endDateName = new FieldName("EndDate");
      tfomsCodeName = new FieldName("TfomsCode");
      policyTypeName = new FieldName("PolicyType");
      policyNumberName = new FieldName("PolicyNumber");
      policySeriesName = new FieldName("PolicySeria");
      receiveDateName = new FieldName("ReceiveDate");
      // These keys have accessors with different names: "AlriToErrorText" is read by
      // FomsErrorText, and "SchetZap" below by BillingAccount.
      fomsErrorTextName = new FieldName("AlriToErrorText");
      ogrnName = new FieldName("OGRN");
      confidenceName = new FieldName("Confidence");
      companyIdTypeName = new FieldName("CompanyIdType");
      birthdayName = new FieldName("Birthday");
      fomsMessageName = new FieldName("FomsMessage");
      billingAccountName = new FieldName("SchetZap");
      smoName = new FieldName("SMO");
      affiliationHistoryName = new FieldName("InsuranceAffiliationHistory");
      sexName = new FieldName("Sex");
    }
  }
}
