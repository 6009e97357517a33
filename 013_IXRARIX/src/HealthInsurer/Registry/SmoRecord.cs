/*
 * Wraps one persistent record of the "IES.F002_SMO" object definition as a typed entity. Instances
 * come from Open or OpenFromSource, which pick a session-free or session-bound call depending on
 * whether a Session is passed. After that, each accessor fetches the entity's underlying record,
 * looks up one field by its column name, and casts the result to the expected value type. The
 * legal-form pair is the one place that reads and writes the same field: it converts the field to
 * and from an OkopfEntity. The static constructor builds the column-name keys once for the whole
 * type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Ies.Okopf;
using Runtime2;
using TextTypes;
using DateTypes;
using FlagTypes;
using CollectionTypes;

namespace HealthInsurer.Registry
{
  [Serializable]
  public partial class SmoRecord : PersistentObjectBase
  {
    /// <summary>
    /// Base-class hook that builds new instances as SmoRecord rather than the base type. It hands
    /// the definition, the session and the third argument unchanged to the protected three-argument
    /// constructor.
    /// </summary>
    protected override
    EntityInstance
    CreateInstance(
    ObjectDefinition frame, Session source,
    							     object ap)
    {

      return
      	new		SmoRecord(frame, source, ap);
    }

    /// <summary>
    /// Builds the copy through the string constructor, so the new object is bound to the same data
    /// name that EntityHelper reports for this one.
    /// </summary>
    protected override
    EntityInstance
    CreateCopy()
    {

      return
       new SmoRecord(EntityHelper.GetDataName(this));
    }

    /// <summary>
    /// Runs once per type, before first use, and creates one FieldName per column, including the
    /// "F001Tfoms" and "SmoLicenses" members. The accessors below pass their own string literals,
    /// so renaming a column means editing both its key here and its accessor.
    /// </summary>
    static SmoRecord()
    {
      tfOkatoKey = new FieldNames.FieldName
       ("TF_OKATO");
      smoCodeKey =
       new FieldNames.FieldName("SMOCOD");
      smoFullNameKey =
       new FieldNames.FieldName("NAM_SMOP");
      smoShortNameKey =
       new FieldNames.FieldName("NAM_SMOK");
      innKey = new FieldNames.FieldName("INN");
      ogrnKey =
       new FieldNames.FieldName("OGRN");
      kppKey =
       new FieldNames.FieldName("KPP");
      legalIndexKey =
       new FieldNames.FieldName(
       "INDEX_J");
      legalAddressKey =
       new FieldNames.FieldName("ADDR_J");
      headLastNameKey =
       new FieldNames.FieldName("FAM_RUK");
      headFirstNameKey =
       new FieldNames.FieldName("IM_RUK");
      headPatronymicKey = new FieldNames.FieldName(
       "OT_RUK");
      phoneKey = new FieldNames.FieldName(
       "PHONE");
      faxKey = new FieldNames.FieldName("FAX");
      emailKey =
       new FieldNames.FieldName("E_MAIL");
      documentNumberKey = new FieldNames.FieldName(
       "N_DOC");
      startDateKey =
       new FieldNames.FieldName("D_START");
      exclusionDateKey =
       new FieldNames.FieldName("DATA_E");
      websiteKey = new FieldNames.FieldName("WWW");
      beginDateKey =
       new FieldNames.FieldName("D_BEGIN");
      endDateKey = new FieldNames.FieldName(
       "D_END");
      exclusionNameKey =
       new FieldNames.FieldName("NAME_E");
      licenseDocumentKey =
       new FieldNames.FieldName("DUVED");
      editDateKey = new FieldNames.FieldName(
       "D_EDIT");
      factualIndexKey =
       new FieldNames.FieldName("INDEX_F");
      factualAddressKey =
       new FieldNames.FieldName("ADDR_F");
      taxCodeKey =
       new FieldNames.FieldName("NAL_P");
      insuredCountKey = new FieldNames.FieldName(
       "KOL_ZL");
      isActiveKey =
       new FieldNames.FieldName("IsActive");
      shortFullNameDativeKey =
       new FieldNames.FieldName(
       "ShortFIODative");
      organizationKey =
       new FieldNames.FieldName("ORG");
      legalFormKey =
       new FieldNames.FieldName("OKOPF");
      tfomsRegistryKey = new FieldNames.FieldName(
       "F001Tfoms");
      licensesKey =
       new FieldNames.FieldName(
       "SmoLicenses");
    }

    /// <summary>
    /// Binds to "IES.F002_SMO", the same definition name that Open and OpenFromSource use; all of
    /// these literals must stay identical.
    /// </summary>
    public SmoRecord() : base("IES.F002_SMO") {}

    /// <summary>
    /// The flag f goes through untouched to whichever call is chosen. With no session,
    /// EntityFactory.Create is used; with a session, EntityLoader.Load reads within that session.
    /// </summary>
    public static SmoRecord Open(bool f = true, Session s = null)
    {
    if(s == null)
    {
      return (SmoRecord)EntityFactory.Create
       ("IES.F002_SMO", f);
    }
    else
    {
      return
       (SmoRecord)EntityLoader.Load
       (s, "IES.F002_SMO", f);
    }
    }

    /// <summary>
    /// Used by CreateCopy to bind a new instance to an existing data name.
    /// </summary>
    protected SmoRecord(string DataName) : base(DataName) {}

    /// <summary>
    /// Deserialization constructor for this [Serializable] type; all state restoration is left to
    /// the base.
    /// </summary>
    protected SmoRecord(SerializationInfo info, StreamingContext context) : 
    base(info, context)
    {
    }

    /// <summary>
    /// Target of CreateInstance; the third argument is passed on as the primary-key value.
    /// </summary>
    protected SmoRecord(ObjectDefinition frame, Session source,
    													       object pkValue)
    : base(frame, source, pkValue)
    {
    }

    /// <summary>
    /// Mirrors Open, but uses EntityCreator.Open when there is no session and EntityFinder.Find
    /// inside a session, passing f unchanged in both cases.
    /// </summary>
    public static SmoRecord OpenFromSource(object f, Session s = null)
    {
    if(s == null)
    {
     return (SmoRecord)EntityCreator.Open
     ("IES.F002_SMO",  f);
    }
    else
    {
     return
     (SmoRecord)EntityFinder.Find
     (s, "IES.F002_SMO",  f);
    }
    }

    /// <summary>
    /// Each accessor reads the live field from the current record on every call, so no value is
    /// cached in this object. A C# cast fails with InvalidCastException if the stored object has
    /// another type.
    /// </summary>
    [SpecialName]
    public TextValue TfOkato()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "TF_OKATO");
    }

    [SpecialName]
    public TextValue SmoCode()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "SMOCOD");
    }

    [SpecialName]
    public TextValue SmoFullName()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "NAM_SMOP");
    }

    [SpecialName]
    public TextValue SmoShortName()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "NAM_SMOK");
    }

    [SpecialName]
    public TextValue Inn()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "INN");
    }

    [SpecialName]
    public TextValue Ogrn()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "OGRN");
    }

    [SpecialName]
    public TextValue Kpp()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "KPP");
    }

    [SpecialName]
    public TextValue LegalIndex()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "INDEX_J");
    }

    [SpecialName]
    public TextValue LegalAddress()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "ADDR_J");
    }

    [SpecialName]
    public TextValue HeadLastName()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "FAM_RUK");
    }

    [SpecialName]
    public TextValue HeadFirstName()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "IM_RUK");
    }

    [SpecialName]
    public TextValue HeadPatronymic()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "OT_RUK");
    }

    [SpecialName]
    public TextValue Phone()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "PHONE");
    }

    [SpecialName]
    public TextValue Fax()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "FAX");
    }

    [SpecialName]
    public TextValue Email()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "E_MAIL");
    }

    [SpecialName]
    public TextValue DocumentNumber()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "N_DOC");
    }

    /// <summary>
    /// Date columns are cast to DateValue the same way text columns are cast to TextValue. Changing
    /// a column's stored type requires changing the cast here too.
    /// </summary>
    [SpecialName]
    public DateValue StartDate()
    {
      return
       (DateValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "D_START");
    }

    [SpecialName]
    public DateValue ExclusionDate()
    {
      return
       (DateValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "DATA_E");
    }

    [SpecialName]
    public TextValue Website()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "WWW");
    }

    [SpecialName]
    public DateValue BeginDate()
    {
      return
       (DateValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "D_BEGIN");
    }

    [SpecialName]
    public DateValue EndDate()
    {
      return
       (DateValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "D_END");
    }

    [SpecialName]
    public TextValue ExclusionName()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "NAME_E");
    }

    [SpecialName]
    public DateValue LicenseDocument()
    {
      return
       (DateValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "DUVED");
    }

    [SpecialName]
    public DateValue EditDate()
    {
      return
       (DateValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "D_EDIT");
    }

    [SpecialName]
    public TextValue FactualIndex()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "INDEX_F");
    }

    [SpecialName]
    public TextValue FactualAddress()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "ADDR_F");
    }

    [SpecialName]
    public TextValue TaxCode()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "NAL_P");
    }

    /// <summary>
    /// Uses the NumericTypes flavour of CodeValue, while Organization uses the ReferenceTypes one;
    /// the qualified names keep the two types apart.
    /// </summary>
    [SpecialName]
    public NumericTypes.CodeValue InsuredCount()
    {
      return
       (NumericTypes.CodeValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "KOL_ZL");
    }

    /// <summary>
    /// The column here is literally named "IsActive" and is read as a FlagValue.
    /// </summary>
    [SpecialName]
    public FlagValue IsActive()
    {
      return
       (FlagValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "IsActive");
    }

    [SpecialName]
    public TextValue ShortFullNameDative()
    {
      return
       (TextValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this),
       "ShortFIODative");
    }

    /// <summary>
    /// Returns the raw reference value for "ORG" without resolving it to an entity, unlike
    /// GetLegalForm.
    /// </summary>
    [SpecialName]
    public ReferenceTypes.CodeValue Organization()
    {
      return
       (ReferenceTypes.CodeValue)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "ORG");
    }

    /// <summary>
    /// Reads the "OKOPF" field and passes it through ValueConverter.ToEntity, so callers get the
    /// referenced entity rather than the stored value.
    /// </summary>
    [SpecialName]
    public OkopfEntity GetLegalForm()
    {
      return
       (OkopfEntity)ValueConverter.ToEntity(FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "OKOPF"));
    }

    /// <summary>
    /// Writes through the field object fetched from the current record, the same field GetLegalForm
    /// reads. After a successful set, a following GetLegalForm converts the newly written value.
    /// </summary>
    [SpecialName]
    public void SetLegalForm(OkopfEntity value)
    {
      ValueWriter.SetEntity(FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "OKOPF"),
       value);
    }

    /// <summary>
    /// Returns the collection stored under "SmoLicenses" as an EntityCollection, with no conversion
    /// applied.
    /// </summary>
    [SpecialName]
    public EntityCollection Licenses()
    {
      return
       (EntityCollection)FieldAccessor.
       GetField(EntityAccess.GetRecord(this), "SmoLicenses");
    }
  }
}
