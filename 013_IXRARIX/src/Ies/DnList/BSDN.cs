/*
 * Four entity classes are defined here, and each is bound to one data-name string that its public
 * constructor, static Create and GetByKey all repeat. Each typed getter gets the instance's data
 * through Runtime2.EntityAccess.GetData, fetches a named field with
 * Runtime2.FieldAccessor.GetValue and casts it. Getters that return linked entities also pass the
 * field through Runtime2.ValueConverter.ToEntity. Setters fetch the same field and write into it
 * with Runtime2.ValueWriter.SetValue. The static factory methods pick session-less or
 * session-scoped runtime calls depending on whether a session is passed, and public FieldName
 * constants repeat the accessors' field strings.
 */
using System;
 
namespace Ies.DnList
{
 /// <summary>
 /// Entity keyed by the data name "IES.DN_LIST_PERS_DN_FACT". It has no instance fields, so every
 /// value goes through the data object the runtime returns for this instance.
 /// </summary>
 [Serializable]
 public class DnListPersDnFact : Common.Data.PersistentObjectBase
 {
  /// <summary>
  /// The public constructor fixes the data name. This string must match the one in Create and
  /// GetByKey, since every path picks out the entity by it.
  /// </summary>
  public DnListPersDnFact() : base("IES.DN_LIST_PERS_DN_FACT") { }
  protected DnListPersDnFact(string DataName) : base(DataName) { }
  /// <summary>
  /// CreateNew passes its definition, session and key object to this constructor unchanged.
  /// </summary>
  protected DnListPersDnFact(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
  /// <summary>
  /// Deserialization constructor that hands SerializationInfo and StreamingContext straight to the
  /// base.
  /// </summary>
  protected DnListPersDnFact(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  /// <summary>
  /// Returns this concrete type, so instances built through the override keep the typed accessors
  /// below. The arguments go straight to the protected constructor.
  /// </summary>
  protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new DnListPersDnFact(f, s, ap); }
  /// <summary>
  /// Builds a new instance from only the data name read by EntityHelper.GetDataName. No field
  /// values are passed to the constructor here.
  /// </summary>
  protected override EntityModels.EntityInstance CreateCopy() { return new DnListPersDnFact(Runtime2.EntityHelper.GetDataName(this)); }
 
  /// <summary>
  /// Each getter fetches the named field and casts it through object, which compiles for any static
  /// type. If the stored value is of another type, the cast throws InvalidCastException at runtime.
  /// The string must match the FieldName constant below.
  /// </summary>
  public Types.IdValue DnListPersDnFactId() { return (Types.IdValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnListPersDnFactID"); }
  public Values.Dates.DateValue FactDate() { return (Values.Dates.DateValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "FACT_DATE"); }
  public Values.Texts.TextValue Ds() { return (Values.Texts.TextValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DS"); }
  public Values.Texts.TextValue SnilsVr() { return (Values.Texts.TextValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "SNILS_VR"); }
  public Values.Codes.CodeValue FactType() { return (Values.Codes.CodeValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "FACT_TYPE"); }
  public Values.Codes.CodeValue ResultOut() { return (Values.Codes.CodeValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "RESULT_OUT"); }
  /// <summary>
  /// Link getters pass the raw field through ValueConverter.ToEntity before casting, so the result
  /// is the linked entity typed as DnListPers rather than the field value itself.
  /// </summary>
  public DnPersons.DnListPers DnListPers() { return (DnPersons.DnListPers)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnListPers")); }
  /// <summary>
  /// The setter fetches the field object by the same name, then writes into it with
  /// ValueWriter.SetValue. Changing the string in only the getter or only the setter would split
  /// reads and writes across different fields.
  /// </summary>
  public void SetDnListPers(DnPersons.DnListPers value) { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnListPers"), value); }
  /// <summary>
  /// DnFactStaging and DnFactCut link to other instances of this same type, so one fact can
  /// reference further facts. Both follow the same read, convert and cast steps.
  /// </summary>
  public DnListPersDnFact DnFactStaging() { return (DnListPersDnFact)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnFactStaging")); }
  public void SetDnFactStaging(DnListPersDnFact value) { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnFactStaging"), value); }
  public DnLists.DnList2 DnList() { return (DnLists.DnList2)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnList")); }
  public void SetDnList(DnLists.DnList2 value) { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnList"), value); }
  public DnListPersDnFact DnFactCut() { return (DnListPersDnFact)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnFactCut")); }
  public void SetDnFactCut(DnListPersDnFact value) { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DnFactCut"), value); }
 
  /// <summary>
  /// With no session, Create calls EntityFactory.New. With a session, it calls EntityLoader.New
  /// with that session. The flag f is passed unchanged to whichever call runs.
  /// </summary>
  public static DnListPersDnFact Create(bool f = true, Domain.Session s = null) { if (s == null) return (DnListPersDnFact)(object)Runtime2.EntityFactory.New("IES.DN_LIST_PERS_DN_FACT", f); else return (DnListPersDnFact)(object)Runtime2.EntityLoader.New(s, "IES.DN_LIST_PERS_DN_FACT", f); }
  /// <summary>
  /// Without a session, GetByKey calls EntityCreator.Get; with one, it calls EntityFinder.Find. The
  /// key object f is passed through unchanged in both branches.
  /// </summary>
  public static DnListPersDnFact GetByKey(object f, Domain.Session s = null) { if (s == null) return (DnListPersDnFact)(object)Runtime2.EntityCreator.Get("IES.DN_LIST_PERS_DN_FACT", f); else return (DnListPersDnFact)(object)Runtime2.EntityFinder.Find(s, "IES.DN_LIST_PERS_DN_FACT", f); }
 
  /// <summary>
  /// These constants let callers name a field without a literal. Each string must stay identical to
  /// the one its accessor uses.
  /// </summary>
  public static readonly FieldNames.FieldName DnListPersDnFactIdField = new FieldNames.FieldName("DnListPersDnFactID");
  public static readonly FieldNames.FieldName FactDateField = new FieldNames.FieldName("FACT_DATE");
  public static readonly FieldNames.FieldName DsField = new FieldNames.FieldName("DS");
  public static readonly FieldNames.FieldName SnilsVrField = new FieldNames.FieldName("SNILS_VR");
  public static readonly FieldNames.FieldName FactTypeField = new FieldNames.FieldName("FACT_TYPE");
  public static readonly FieldNames.FieldName ResultOutField = new FieldNames.FieldName("RESULT_OUT");
  public static readonly FieldNames.FieldName DnListPersField = new FieldNames.FieldName("DnListPers");
  public static readonly FieldNames.FieldName DnFactStagingField = new FieldNames.FieldName("DnFactStaging");
  public static readonly FieldNames.FieldName DnListField = new FieldNames.FieldName("DnList");
  public static readonly FieldNames.FieldName DnFactCutField = new FieldNames.FieldName("DnFactCut");
 }
}
namespace Ies.SchetErrors
{
 /// <summary>
 /// Record holding a date and a file name, linked to a SchetLoadHistory entity. It follows the same
 /// data-name and accessor pattern as the class above but derives from Records.RecordBase.
 /// </summary>
 [Serializable]
 public class ErrorSchetFile : Records.RecordBase
 {
  /// <summary>
  /// The data name "IES.ERROR_SCHET_FILE" here must match the one in Create and GetByKey.
  /// </summary>
  public ErrorSchetFile() : base("IES.ERROR_SCHET_FILE") { }
  protected ErrorSchetFile(string DataName) : base(DataName) { }
  protected ErrorSchetFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
  protected ErrorSchetFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  /// <summary>
  /// Returns ErrorSchetFile, so instances built through this override keep the typed accessors.
  /// </summary>
  protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new ErrorSchetFile(f, s, ap); }
  protected override EntityModels.EntityInstance CreateCopy() { return new ErrorSchetFile(Runtime2.EntityHelper.GetDataName(this)); }
 
  /// <summary>
  /// Date and FileName are plain value reads; unlike the link below, they skip
  /// ValueConverter.ToEntity.
  /// </summary>
  public Values.Dates.DateValue Date() { return (Values.Dates.DateValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "Date"); }
  public Values.Texts.TextValue FileName() { return (Values.Texts.TextValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "FileName"); }
  /// <summary>
  /// The link getter and setter both address the field "SchetLoadHistory". The getter converts the
  /// field to an entity, while the setter hands the entity object to ValueWriter.SetValue.
  /// </summary>
  public SchetLoading.SchetLoadHistory SchetLoadHistory() { return (SchetLoading.SchetLoadHistory)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "SchetLoadHistory")); }
  public void SetSchetLoadHistory(SchetLoading.SchetLoadHistory value) { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "SchetLoadHistory"), value); }
 
  /// <summary>
  /// Branches on the session the same way as the first class: a factory call without a session,
  /// EntityLoader.New with one.
  /// </summary>
  public static ErrorSchetFile Create(bool f = true, Domain.Session s = null) { if (s == null) return (ErrorSchetFile)(object)Runtime2.EntityFactory.New("IES.ERROR_SCHET_FILE", f); else return (ErrorSchetFile)(object)Runtime2.EntityLoader.New(s, "IES.ERROR_SCHET_FILE", f); }
  public static ErrorSchetFile GetByKey(object f, Domain.Session s = null) { if (s == null) return (ErrorSchetFile)(object)Runtime2.EntityCreator.Get("IES.ERROR_SCHET_FILE", f); else return (ErrorSchetFile)(object)Runtime2.EntityFinder.Find(s, "IES.ERROR_SCHET_FILE", f); }
 
  /// <summary>
  /// One constant for each field string used by the accessors above.
  /// </summary>
  public static readonly FieldNames.FieldName DateField = new FieldNames.FieldName("Date");
  public static readonly FieldNames.FieldName FileNameField = new FieldNames.FieldName("FileName");
  public static readonly FieldNames.FieldName SchetLoadHistoryField = new FieldNames.FieldName("SchetLoadHistory");
 }
}
namespace Ies.FmoSchet
{
 /// <summary>
 /// Entity over "IES.FMO_SCHET" that derives from MedicalBilling.BillingStatement. The creation
 /// hook it overrides is CreateRecord, not CreateNew.
 /// </summary>
 [Serializable]
 public class FmoSchet2 : MedicalBilling.BillingStatement
 {
  public FmoSchet2() : base("IES.FMO_SCHET") { }
  protected FmoSchet2(string DataName) : base(DataName) { }
  protected FmoSchet2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
  protected FmoSchet2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  /// <summary>
  /// CreateRecord passes the definition, session and key straight to the protected constructor and
  /// returns FmoSchet2.
  /// </summary>
  protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new FmoSchet2(f, s, ap); }
  protected override EntityModels.EntityInstance CreateCopy() { return new FmoSchet2(Runtime2.EntityHelper.GetDataName(this)); }
 
  /// <summary>
  /// DAY is read as Values.Numbers.CodeValue, a different type from the Values.Codes.CodeValue used
  /// for code fields in the first class. The cast must name this exact type.
  /// </summary>
  public Values.Numbers.CodeValue Day() { return (Values.Numbers.CodeValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DAY"); }
  public Values.Dates.DateValue DataTime() { return (Values.Dates.DateValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DATA_TIME"); }
  /// <summary>
  /// CODE_MO is a link to MedicalOrgForm. It is read through ValueConverter.ToEntity and written
  /// with ValueWriter.SetValue on the same field.
  /// </summary>
  public Medical.OrgRegistry.MedicalOrgForm CodeMo() { return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "CODE_MO")); }
  public void SetCodeMo(Medical.OrgRegistry.MedicalOrgForm value) { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "CODE_MO"), value); }
 
  /// <summary>
  /// Create and GetByKey use "IES.FMO_SCHET", the same string as the public constructor.
  /// </summary>
  public static FmoSchet2 Create(bool f = true, Domain.Session s = null) { if (s == null) return (FmoSchet2)(object)Runtime2.EntityFactory.New("IES.FMO_SCHET", f); else return (FmoSchet2)(object)Runtime2.EntityLoader.New(s, "IES.FMO_SCHET", f); }
  public static FmoSchet2 GetByKey(object f, Domain.Session s = null) { if (s == null) return (FmoSchet2)(object)Runtime2.EntityCreator.Get("IES.FMO_SCHET", f); else return (FmoSchet2)(object)Runtime2.EntityFinder.Find(s, "IES.FMO_SCHET", f); }
 
  /// <summary>
  /// These constants mirror the "DAY", "DATA_TIME" and "CODE_MO" strings used by the accessors.
  /// </summary>
  public static readonly FieldNames.FieldName DayField = new FieldNames.FieldName("DAY");
  public static readonly FieldNames.FieldName DataTimeField = new FieldNames.FieldName("DATA_TIME");
  public static readonly FieldNames.FieldName CodeMoField = new FieldNames.FieldName("CODE_MO");
 }
}
namespace Ies.FmoSchetSluch
{
 /// <summary>
 /// Entity over "IES.FMO_SCHET_SLUCH" that derives from Billing.OmsCases.OmsCase. Here the
 /// overridden hooks are CreateEntity and CloneEntity.
 /// </summary>
 [Serializable]
 public class FmoSchetSluch2 : Billing.OmsCases.OmsCase
 {
  public FmoSchetSluch2() : base("IES.FMO_SCHET_SLUCH") { }
  protected FmoSchetSluch2(string DataName) : base(DataName) { }
  protected FmoSchetSluch2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
  protected FmoSchetSluch2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  /// <summary>
  /// CreateEntity returns FmoSchetSluch2, built from the definition, session and key it receives.
  /// </summary>
  protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new FmoSchetSluch2(f, s, ap); }
  /// <summary>
  /// Like CreateCopy in the other classes, CloneEntity builds a new instance from the data name
  /// alone and carries no field values.
  /// </summary>
  protected override EntityModels.EntityInstance CloneEntity() { return new FmoSchetSluch2(Runtime2.EntityHelper.GetDataName(this)); }
 
  public Values.Texts.TextValue PodrName() { return (Values.Texts.TextValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "PODR_NAME"); }
  public Values.Texts.TextValue DsGr() { return (Values.Texts.TextValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DS_GR"); }
  /// <summary>
  /// GR_HMP uses Values.Numbers.CodeValue, while LECH_HMP below uses Values.Codes.CodeValue. Each
  /// cast must match its field's stored type.
  /// </summary>
  public Values.Numbers.CodeValue GrHmp() { return (Values.Numbers.CodeValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "GR_HMP"); }
  /// <summary>
  /// DZP and NFZ are read as MoneyValue and returned without any entity conversion.
  /// </summary>
  public Values.Money.MoneyValue Dzp() { return (Values.Money.MoneyValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "DZP"); }
  public Values.Money.MoneyValue Nfz() { return (Values.Money.MoneyValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "NFZ"); }
  public Values.Codes.CodeValue LechHmp() { return (Values.Codes.CodeValue)(object)Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "LECH_HMP"); }
  /// <summary>
  /// MODEL_HMP links to an Ies.ModPacs.ModPac entity, and its getter and setter must keep the same
  /// field string.
  /// </summary>
  public Ies.ModPacs.ModPac ModelHmp() { return (Ies.ModPacs.ModPac)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "MODEL_HMP")); }
  public void SetModelHmp(Ies.ModPacs.ModPac value) { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetValue(Runtime2.EntityAccess.GetData(this), "MODEL_HMP"), value); }
 
  /// <summary>
  /// The creation method here is named Create17 but branches the same way: EntityFactory.New
  /// without a session, EntityLoader.New with one.
  /// </summary>
  public static FmoSchetSluch2 Create17(bool f = true, Domain.Session s = null) { if (s == null) return (FmoSchetSluch2)(object)Runtime2.EntityFactory.New("IES.FMO_SCHET_SLUCH", f); else return (FmoSchetSluch2)(object)Runtime2.EntityLoader.New(s, "IES.FMO_SCHET_SLUCH", f); }
  /// <summary>
  /// GetByKey branches on the session in the same way, using "IES.FMO_SCHET_SLUCH".
  /// </summary>
  public static FmoSchetSluch2 GetByKey(object f, Domain.Session s = null) { if (s == null) return (FmoSchetSluch2)(object)Runtime2.EntityCreator.Get("IES.FMO_SCHET_SLUCH", f); else return (FmoSchetSluch2)(object)Runtime2.EntityFinder.Find(s, "IES.FMO_SCHET_SLUCH", f); }
 
  /// <summary>
  /// These seven constants match the seven field strings used by the accessors above.
  /// </summary>
  public static readonly FieldNames.FieldName PodrNameField = new FieldNames.FieldName("PODR_NAME");
  public static readonly FieldNames.FieldName DsGrField = new FieldNames.FieldName("DS_GR");
  public static readonly FieldNames.FieldName GrHmpField = new FieldNames.FieldName("GR_HMP");
  public static readonly FieldNames.FieldName DzpField = new FieldNames.FieldName("DZP");
  public static readonly FieldNames.FieldName NfzField = new FieldNames.FieldName("NFZ");
  public static readonly FieldNames.FieldName LechHmpField = new FieldNames.FieldName("LECH_HMP");
  public static readonly FieldNames.FieldName ModelHmpField = new FieldNames.FieldName("MODEL_HMP");
 }
}
