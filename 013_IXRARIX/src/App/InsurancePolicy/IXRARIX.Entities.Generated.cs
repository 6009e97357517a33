/*
 * Defines the persistent record behind the "IES.INSURED_POLICY" data name. It exposes typed
 * accessors that look up fields by string key, and it fills defaults for new records. It also
 * checks a record before it is saved. A new record gets its values in two steps: SetDefaults fills
 * dates, creates new child address, document and visit entities and picks default dictionary
 * entries, and InitializeNew then adds the current worker, user, branch and source. BuildRuleSets
 * declares the columns, members and child resolvers that validation reads. Validate then checks
 * required fields, date order and name reliability bits, validates each child, and runs several
 * one-row duplicate searches against the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Accounts;
using Address;
using App.IssueType;
using App.OldPerson;
using Branches;
using Categories;
using Changes;
using ChangeTracking;
using CodeFields;
using Columns;
using Common.Data;
using Conditions;
using Constants;
using CountryClassifiers;
using Data2;
using DateFields;
using Dictionary.ChangeReason;
using Dictionary.ClaimMethod;
using Dictionary.PolicyForm;
using Documents2;
using Domain;
using EntityCollections;
using EntityModels;
using Expressions;
using FieldNames;
using FlagFields;
using HealthInsurer.Registry;
using IesDictionaries;
using Insurance.Blanks;
using Insurance.Policies;
using Insured;
using IssuingPoints;
using Keys;
using Parameters;
using ParameterSets;
using PolicyContracts;
using PolicyIssues;
using References;
using Rules;
using Runtime2;
using Selects;
using SocialStatuses;
using Staff;
using TempPolicy;
using TextFields;
using Types;
using Visits;


namespace App.InsurancePolicy
{
  /// <summary>
  /// Serializable entity class. Its four constructors match the base constructors: the default one
  /// fixes the data name "IES.INSURED_POLICY", and the others pass on a given data name,
  /// definition/session/key or serialization data.
  /// </summary>
  [Serializable]
	public class InsurancePolicyRecord : PersistentObjectBase
	{
    /// <summary>
    /// Конструктор по умолчанию
    /// </summary>
    public InsurancePolicyRecord() : base("IES.INSURED_POLICY")
    {
    }

    /// <summary>
    /// Конструктор с именем данных
    /// </summary>
    protected InsurancePolicyRecord(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Конструктор сущности
    /// </summary>
    protected InsurancePolicyRecord(ObjectDefinition od, Session apartment, object pkValue)
    : base(od, apartment, pkValue)
		{
		}

    /// <summary>
    /// Конструктор сериализации
    /// </summary>
    protected InsurancePolicyRecord(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Override that builds an instance from a definition, session and primary key, using the
    /// protected constructor of the same signature.
    /// </summary>
    protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object primaryKey)
    {
      // Returns this class rather than the base type, so the instances it builds can be cast to
      // InsurancePolicyRecord, as Create and CreateFromObject do.
      return new InsurancePolicyRecord(definition, session, primaryKey);
    }

    /// <summary>
    /// Override that builds a fresh instance from the data name this object was created with,
    /// rather than the fixed default name. Copying any field values is left to the base machinery.
    /// </summary>
    protected override EntityInstance CreateCopy()
    {
      // EntityHelper.GetDataName(this) keeps the data name the same if this object was built
      // through the protected DataName constructor with another name.
      return new InsurancePolicyRecord(EntityHelper.GetDataName(this));
    }
		
    #region SpecialNames
    
    /// <summary>
    /// Scalar accessors in this region return the field object itself, not its plain value. The
    /// object is found by string key in this entity's field set, and callers read or write the
    /// value through it.
    /// </summary>
    [SpecialName]
    public IdValue InsuredPolicyID()
    {
      // The cast through object lets the code compile whatever static type GetField returns. If
      // the stored field is not an IdValue, it throws InvalidCastException at run time. The key
      // must match InsuredPolicyIdField below.
      return (IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicyID");
    }
    
    [SpecialName]
    public DateValue DateBegin()
    {
      // DateBegin is set to today's date by both SetDefaults and InitializeNew. Validate compares
      // DateStop and DateEnd against it.
      return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin");
    }
    
    [SpecialName]
    public DateValue DateEnd()
    {
      // DateEnd may be filled by SetDefaults from the period table. Validate reports an error when
      // it is earlier than DateBegin.
      return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateEnd");
    }
    
    [SpecialName]
    public DateValue DateStop()
    {
      // Validate checks that DateStop is not earlier than DateBegin, but only when DateStop is
      // filled.
      return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateStop");
    }
    
    [SpecialName]
    public TextValue BlankNumber()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "BlankNumber");
    }
    
    [SpecialName]
    public TextValue LastName()
    {
      // Validate needs LastName to be filled unless the reliability flags allow it to be empty.
      // LastName is also part of two duplicate searches.
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "LastName");
    }
    
    [SpecialName]
    public TextValue FirstName()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "FirstName");
    }
    
    [SpecialName]
    public TextValue Patronymic()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Patronymic");
    }
    
    /// <summary>
    /// The property name and the stored key differ. The key is spelled "Birhday", the same as
    /// BirthdayField, and both must change together or the lookup fails.
    /// </summary>
    [SpecialName]
    public DateValue Birthday()
    {
      // Birthday is a condition in the name search and in the document-and-address search inside
      // Validate.
      return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Birhday");
    }
    
    [SpecialName]
    public TextValue FullName()
    {
      // Reads the field stored under the key "FIO".
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "FIO");
    }
    
    [SpecialName]
    public TextValue PrLastName()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "PrLastName");
    }
    
    [SpecialName]
    public TextValue PrFirstName()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "PrFirstName");
    }
    
    [SpecialName]
    public TextValue PrPatronymic()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "PrPatronymic");
    }
    
    [SpecialName]
    public DateValue EditDate()
    {
      return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "EditDate");
    }
    
    [SpecialName]
    public TextValue Comment()
    {
      // The key is written in upper case, "COMMENT", here and in CommentField. Keep both spellings
      // the same.
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "COMMENT");
    }
    
    [SpecialName]
    public FlagValue IsReturn()
    {
      return (FlagValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsReturn");
    }
    
    [SpecialName]
    public FlagValue EqualAddresses()
    {
      // Validate reads EqualAddresses only when the general address is missing: an empty flag adds
      // no error, and a filled but unset flag adds one.
      return (FlagValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "EqualAddresses");
    }
    
    [SpecialName]
    public TextValue Photo()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Photo");
    }
    
    [SpecialName]
    public TextValue Signature()
    {
      // Reads the field stored under the shortened key "Signat".
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Signat");
    }
    
    [SpecialName]
    public FlagValue BOMJ()
    {
      // BOMJ is set to false in SetDefaults. When it is set, Validate accepts a missing permanent
      // address.
      return (FlagValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "BOMJ");
    }
    
    [SpecialName]
    public TextValue PrAddress()
    {
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "PrAddress");
    }
    
    [SpecialName]
    public DateValue PrBirthday()
    {
      // Like Birthday, the key is spelled "PrBirhday".
      return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "PrBirhday");
    }
    
    [SpecialName]
    public TextValue MR()
    {
      // Text field stored under "MR". The name search in Validate compares it with the value
      // NameReader.GetBirthPlace returns.
      return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "MR");
    }
    
    [SpecialName]
    public DateValue ApplDate()
    {
      return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "ApplDate");
    }
    
    [SpecialName]
    public CodeValue ERP()
    {
      return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "ERP");
    }
    
    [SpecialName]
    public CodeValue InsuredPolicyType()
    {
      return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicyType");
    }
    
    [SpecialName]
    public CodeValue CurrentState()
    {
      return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "CurrentState");
    }
    
    [SpecialName]
    public CodeValue GosznakStatus()
    {
      return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "GosznakStatus");
    }
    
    [SpecialName]
    public CodeValue PrType()
    {
      return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "PrType");
    }
    
    /// <summary>
    /// DOST is appended as a validation member in BuildRuleSets.
    /// </summary>
    [SpecialName]
    public CodeValue DOST()
    {
      return (CodeValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOST");
    }
    
    [SpecialName]
    public InsuredPerson Insured()
    {
      // Reference accessors pass the keyed field through ValueConverter.ToEntity and cast the
      // result to the target entity type. Validate loads the Insured reference before its
      // duplicate searches read the insured's key and SNILS.
      return (InsuredPerson)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Insured"));
    }
    [SpecialName]
    public void SetInsured(InsuredPerson value)
    {
      // Setters write through ValueWriter.SetValue on the same key the getter reads. A
      // getter/setter pair must always use the same key string.
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Insured"), value);
    }
    
    [SpecialName]
    public Policy Policy()
    {
      // Policy is validated as a child in Validate, and BuildRuleSets binds it to a resolver for
      // "IES.POLICY".
      return (Policy)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Policy"));
    }
    [SpecialName]
    public void SetPolicy(Policy value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Policy"), value);
    }
    
    [SpecialName]
    public Sex Sex()
    {
      // Sex is appended as a validation member in BuildRuleSets.
      return (Sex)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Sex"));
    }
    [SpecialName]
    public void SetSex(Sex value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Sex"), value);
    }
    
    [SpecialName]
    public ChangeReasonEntry ChangeReason()
    {
      return (ChangeReasonEntry)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeReason"));
    }
    [SpecialName]
    public void SetChangeReason(ChangeReasonEntry value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeReason"), value);
    }
    
    [SpecialName]
    public CountryClassifier Oksm()
    {
      // SetDefaults fills Oksm with the "IES.O001_OKSM" entry whose key is "643".
      return (CountryClassifier)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Oksm"));
    }
    [SpecialName]
    public void SetOksm(CountryClassifier value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Oksm"), value);
    }
    
    [SpecialName]
    public AddressEntity AddressGeneral()
    {
      // The general address is stored under "ADDRES_G". SetDefaults creates it as a new entity. It
      // takes part in the document-and-address search and the full-name-and-address search, where
      // city, street, house and building are compared.
      return (AddressEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ADDRES_G"));
    }
    [SpecialName]
    public void SetAddressGeneral(AddressEntity value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ADDRES_G"), value);
    }
    
    [SpecialName]
    public AddressEntity AddressPermanent()
    {
      // The permanent address is stored under "ADDRES_P". It is needed unless BOMJ is set, and it
      // is validated as a child when present.
      return (AddressEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ADDRES_P"));
    }
    [SpecialName]
    public void SetAddressPermanent(AddressEntity value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ADDRES_P"), value);
    }
    
    [SpecialName]
    public PolicyContract PolicyContract()
    {
      return (PolicyContract)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyContract"));
    }
    [SpecialName]
    public void SetPolicyContract(PolicyContract value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyContract"), value);
    }
    
    [SpecialName]
    public Document Document()
    {
      return (Document)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Document"));
    }
    [SpecialName]
    public void SetDocument(Document value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Document"), value);
    }
    
    [SpecialName]
    public Document OldDocument()
    {
      // OldDocument is validated as a child when present, and BuildRuleSets binds it to
      // "IES.DOCUMENT".
      return (Document)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OldDocument"));
    }
    [SpecialName]
    public void SetOldDocument(Document value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OldDocument"), value);
    }
    
    [SpecialName]
    public Document PrDocument()
    {
      // PrDocument is handled the same way as OldDocument in both BuildRuleSets and Validate.
      return (Document)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "PrDocument"));
    }
    [SpecialName]
    public void SetPrDocument(Document value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PrDocument"), value);
    }
    
    [SpecialName]
    public CountryClassifier OldOksm()
    {
      // The stored key "OOksm" differs from the method name. SetDefaults gives it the same "643"
      // entry as Oksm, through a separate lookup.
      return (CountryClassifier)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OOksm"));
    }
    [SpecialName]
    public void SetOldOksm(CountryClassifier value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OOksm"), value);
    }
    
    [SpecialName]
    public CountryClassifier OldBirthOksm()
    {
      // The stored key is "OBOksm". Unlike Oksm and OldOksm, SetDefaults leaves it unset.
      return (CountryClassifier)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OBOksm"));
    }
    [SpecialName]
    public void SetOldBirthOksm(CountryClassifier value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OBOksm"), value);
    }
    
    [SpecialName]
    public SmoRecord Smo()
    {
      // The stored key is the upper-case "SMO".
      return (SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO"));
    }
    [SpecialName]
    public void SetSmo(SmoRecord value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO"), value);
    }
    
    [SpecialName]
    public SocialStatus SocialStatus()
    {
      return (SocialStatus)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SocialStatus"));
    }
    [SpecialName]
    public void SetSocialStatus(SocialStatus value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SocialStatus"), value);
    }
    
    [SpecialName]
    public Branch Branch()
    {
      return (Branch)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Branch"));
    }
    [SpecialName]
    public void SetBranch(Branch value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Branch"), value);
    }
    
    [SpecialName]
    public Document ForeignDocument()
    {
      // ForeignDocument is not created by SetDefaults. It is validated as a child only when
      // present.
      return (Document)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ForeignDocument"));
    }
    [SpecialName]
    public void SetForeignDocument(Document value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ForeignDocument"), value);
    }
    
    [SpecialName]
    public User Users()
    {
      // Both the field and its key are named "Users" although they hold a single User.
      // InitializeNew fills it from CurrentUser.Get().
      return (User)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"));
    }
    [SpecialName]
    public void SetUsers(User value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"), value);
    }
    
    [SpecialName]
    public IssuingPoint IssuingPoint()
    {
      return (IssuingPoint)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "IssuingPoint"));
    }
    [SpecialName]
    public void SetIssuingPoint(IssuingPoint value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "IssuingPoint"), value);
    }
    
    [SpecialName]
    public Worker Worker()
    {
      // InitializeNew fills Worker only when the current context has a worker.
      return (Worker)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Worker"));
    }
    [SpecialName]
    public void SetWorker(Worker value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Worker"), value);
    }
    
    [SpecialName]
    public CategoryRecord Category()
    {
      return (CategoryRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Category"));
    }
    [SpecialName]
    public void SetCategory(CategoryRecord value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Category"), value);
    }
    
    [SpecialName]
    public IssueType2 IssueType()
    {
      return (IssueType2)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "IssueType"));
    }
    [SpecialName]
    public void SetIssueType(IssueType2 value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "IssueType"), value);
    }
    
    [SpecialName]
    public InsurancePolicyRecord LinkedPolicy()
    {
      // Refers to another record of this same class, so one policy record can point to a second
      // one through this reference.
      return (InsurancePolicyRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "LinkedPolicy"));
    }
    [SpecialName]
    public void SetLinkedPolicy(InsurancePolicyRecord value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "LinkedPolicy"), value);
    }
    
    [SpecialName]
    public AddressEntity AddressRegistration()
    {
      // The registration address is stored under "ADDRES_R". SetDefaults does not create it, and
      // Validate neither checks nor searches on it.
      return (AddressEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ADDRES_R"));
    }
    [SpecialName]
    public void SetAddressRegistration(AddressEntity value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ADDRES_R"), value);
    }
    
    [SpecialName]
    public Visit Visit()
    {
      // SetDefaults creates the Visit as a new entity, then fills its status, date, policy form
      // and claim method.
      return (Visit)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Visit"));
    }
    [SpecialName]
    public void SetVisit(Visit value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Visit"), value);
    }
    
    [SpecialName]
    public PolicyIssue PolicyIssue()
    {
      return (PolicyIssue)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyIssue"));
    }
    [SpecialName]
    public void SetPolicyIssue(PolicyIssue value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyIssue"), value);
    }
    
    [SpecialName]
    public OldPerson2 OldPerson()
    {
      return (OldPerson2)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OldPerson"));
    }
    [SpecialName]
    public void SetOldPerson(OldPerson2 value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OldPerson"), value);
    }
    
    [SpecialName]
    public PolicyBlank PolicyBlank()
    {
      return (PolicyBlank)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyBlank"));
    }
    [SpecialName]
    public void SetPolicyBlank(PolicyBlank value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PolicyBlank"), value);
    }
    
    [SpecialName]
    public EntityCollection Documents()
    {
      // Returns the collection field directly, with no ToEntity conversion, and has no setter, so
      // callers change the contents in place.
      return (EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Documents");
    }
    #endregion SpecialNames
    #region Static Methods
    
    /// <summary>
    /// Factory for a typed record. isNew is passed through, so false asks for an existing-state
    /// instance.
    /// </summary>
    public static InsurancePolicyRecord Create(bool isNew = true, Session session = null)
    {
      // Without a session, EntityFactory builds the record outside any session. With one,
      // EntityLoader creates it inside that session, so it shares that session's state.
      if (session is null)
        return (InsurancePolicyRecord)(object)EntityFactory.Create("IES.INSURED_POLICY", isNew);
      else
        return (InsurancePolicyRecord)(object)EntityLoader.Create(session, "IES.INSURED_POLICY", isNew);
    }

    /// <summary>
    /// Looks up an existing record by primary key, using the same session split as Create.
    /// </summary>
    public static InsurancePolicyRecord CreateFromObject(object key, Session session = null)
    {
      // Without a session EntityCreator.Get is used, and with one EntityFinder.Find looks the key
      // up in that session. What a missing key returns depends on those helpers.
      if (session is null)
        return (InsurancePolicyRecord)(object)EntityCreator.Get("IES.INSURED_POLICY", key);
      else
        return (InsurancePolicyRecord)(object)EntityFinder.Find(session, "IES.INSURED_POLICY", key);
    }
		#endregion Static Methods
		
		#region ObjectDef
    /// <summary>
    /// Fills a new record in a fixed order: general defaults first, then dates, child entities,
    /// dictionary references, flags and counters, and a final completion step.
    /// </summary>
    protected override void SetDefaults()
    {
      // Runs first, so any field it sets that is also set below ends up with the value given
      // below.
      DefaultsInitializer.Apply(this);
      
      // Clock.Now().Date drops the time part, so DateBegin holds midnight of the current day.
      DateSetter.Set(DateFieldReader.GetDateBegin(this), Clock.Now().Date);
      // DateEnd is worked out from the just-set DateBegin using the temporary-policy period table.
      // This line must stay after the DateBegin assignment, or it would read an older value.
      DateTime? dateEnd = PeriodCalculator.GetEndDate(TempPolicyPeriodDictionary.Periods, DateReader.GetValue(DateFieldReader.GetDateBegin(this)));
      // When GetEndDate returns null, DateEnd keeps whatever value it had before.
      if (dateEnd.HasValue)
      {
        DateSetter.Set(DateFieldReader.GetDateEnd(this), dateEnd.Value);
      }
      // Each address is a separate new "IES.ADDRESS" entity in this record's session. The general
      // and permanent addresses never share one instance.
      AddressSetter.SetAddressGeneral(this, (AddressEntity)(object)EntityLoader.Create(((EntityInstance)this).Session, "IES.ADDRESS", true));
      AddressSetter.SetAddressPermanent(this, (AddressEntity)(object)EntityLoader.Create(((EntityInstance)this).Session, "IES.ADDRESS", true));
      // Oksm and OldOksm are each filled by a separate lookup of key "643" in "IES.O001_OKSM".
      OksmSetter.SetOksm(this, (CountryClassifier)(object)EntityFinder.Find(((EntityInstance)this).Session, "IES.O001_OKSM", "643"));
      OksmSetter.SetOldOksm(this, (CountryClassifier)(object)EntityFinder.Find(((EntityInstance)this).Session, "IES.O001_OKSM", "643"));
      // A new "IES.DOCUMENT" entity becomes the main document. Validate later reads its type code
      // and its series and number in the duplicate searches.
      DocumentSetter.SetDocument(this, (Document)(object)EntityLoader.Create(((EntityInstance)this).Session, "IES.DOCUMENT", true));
      // The visit has to exist before the lines below, since each of them reaches it through
      // VisitReader.GetVisit(this).
      VisitSetter.SetVisit(this, (Visit)(object)EntityLoader.Create(((EntityInstance)this).Session, "IES.VISIT", true));
      // The visit status starts at 0.
      NumberSetter.Set(VisitStatusReader.GetStatus(VisitReader.GetVisit(this)), 0);
      
      DateSetter.Set(VisitDateReader.GetDate(VisitReader.GetVisit(this)), Clock.Now().Date);
      
      // The visit's policy form and claim method are the entries with key 1 in their dictionaries.
      PolicyFormSetter.SetPolicyForm(VisitReader.GetVisit(this), (PolicyFormEntry)(object)EntityFinder.Find(((EntityInstance)this).Session, "IES.R002_POLICY_FORM", (object)1));
      
      ClaimMethodSetter.SetClaimMethod(VisitReader.GetVisit(this), (ClaimMethodEntry)(object)EntityFinder.Find(((EntityInstance)this).Session, "IES.R003_CLAIM_METHOD", (object)1));
      FlagWriter.Set(FlagAccessor.GetBomj(this), false);
      
      // With reliability flags at 0, none of bits 2, 4 or 8 is set. A record whose three names are
      // all still empty therefore gets three errors in Validate.
      NumberSetter.Set(NumberFields.GetReliabilityFlags(this), 0);

      // Runs last, after every default above is in place.
      PolicyInitializer.Complete(this);
		}
    #endregion ObjectDef
    #region Common Methods
    /// <summary>
    /// Adds context-dependent values to a new record. It reads the current worker, user and current
    /// object, so it needs that ambient context to be set up.
    /// </summary>
    public void InitializeNew()
    {
      // If no worker is present in the context, user, worker and branch are all left as they were.
      if (CurrentContext.GetWorker() is object)
      {  
        UserSetter.SetUser(this, CurrentUser.Get());
        WorkerSetter.SetWorker(this, CurrentContext.GetWorker());
        // The branch is taken from the current worker.
        BranchSetter.SetBranch(this, WorkerReader.GetBranch(CurrentContext.GetWorker()));
      }
      
      // Sets DateBegin to today again. DateEnd is not recomputed here, so it keeps the value
      // SetDefaults derived.
      DateSetter.Set(DateFieldReader.GetDateBegin(this), Clock.Now().Date);

      // The record's source is the current object from CurrentObjects.
      SourceSetter.SetSource(this, CurrentObjects.GetCurrent());

      // The linked value is copied only when the current object has one, so a null link never
      // overwrites an existing value.
      if (SourceReader.GetLinked(CurrentObjects.GetCurrent()) is object)
      {
        LinkedSetter.SetLinked(this, SourceReader.GetLinked(CurrentObjects.GetCurrent()));
      }

      // The change counter starts at 0.
      NumberSetter.Set(NumberFields.GetChangeCounter(this), 0);
      
      }
			#endregion Common Methods
		#region Check Expressions
		

		#region Check

    
    /// <summary>
    /// Builds the query description used for validation, starting from the base result.
    /// </summary>
    public override QueryResults.ValidationResult BuildRuleSets(QueryContexts.ValidationContext context)
    {
      QueryResults.ValidationResult result = QueryBuilder.Build(this, context);
      // The additions below apply only when the context is a ValidationContexts.ValidationContext.
      // Any other context gets the base result unchanged.
      if ((object)context is ValidationContexts.ValidationContext)
      {
        // Path column sets through references, for example Insured then the insured's Snils. These
        // paths match columns that Validate reads, such as the SNILS duplicate search and the
        // document type check.
        PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { InsuredField, InsuredPerson.SnilsField }));
        PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { InsuredField, InsuredPerson.CurrentPolicyField, DateEndField }));
        PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { InsuredField, InsuredPerson.CurrentPolicyField, DateStopField }));
        PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { DocumentField, Documents2.Document.TypeField }));
        
        // Appends the fields of this record that validation needs.
        MemberAppender.Append(result, PolicyField);
        MemberAppender.Append(result, AddressGeneralField);
        MemberAppender.Append(result, AddressPermanentField);
        MemberAppender.Append(result, DocumentField);
        MemberAppender.Append(result, OldDocumentField);
        MemberAppender.Append(result, PrDocumentField);
        MemberAppender.Append(result, SexField);
        MemberAppender.Append(result, DateBeginField);
        MemberAppender.Append(result, DateEndField);
        MemberAppender.Append(result, DateStopField);
        MemberAppender.Append(result, BomjField);
        MemberAppender.Append(result, DostField);
        MemberAppender.Append(result, LastNameField);
        MemberAppender.Append(result, FirstNameField);
        MemberAppender.Append(result, PatronymicField);

        // Binds each child reference to a resolver for its data name. The eight bound references
        // (Policy, both addresses, four documents and Visit) are the same children that Validate
        // validates.
        ResolverBinder.Bind(FieldResolver.Resolve(result, PolicyField), DataResolver.Create("IES.POLICY", context));
        ResolverBinder.Bind(FieldResolver.Resolve(result, AddressPermanentField), DataResolver.Create("IES.ADDRESS", context));
        ResolverBinder.Bind(FieldResolver.Resolve(result, AddressGeneralField), DataResolver.Create("IES.ADDRESS", context));
        ResolverBinder.Bind(FieldResolver.Resolve(result, DocumentField), DataResolver.Create("IES.DOCUMENT", context));
        ResolverBinder.Bind(FieldResolver.Resolve(result, OldDocumentField), DataResolver.Create("IES.DOCUMENT", context));
        ResolverBinder.Bind(FieldResolver.Resolve(result, ForeignDocumentField), DataResolver.Create("IES.DOCUMENT", context));
        ResolverBinder.Bind(FieldResolver.Resolve(result, PrDocumentField), DataResolver.Create("IES.DOCUMENT", context));
        ResolverBinder.Bind(FieldResolver.Resolve(result, VisitField), DataResolver.Create("IES.VISIT", context));
      }
      return result;
      
    }

    /// <summary>
    /// Checks run in order: base rules, required addresses, loading Insured, child validation, date
    /// order, name reliability bits, then four or five duplicate searches. Every problem is added
    /// to one result and none stops the run.
    /// </summary>
    protected override ValidationResults.ValidationResult Validate(ValidationContexts.ValidationContext context)
    {
      // All checks below add to the base result.
      ValidationResults.ValidationResult result = Validator.ValidateBase(this, context);
      // With no general address, an error is added only when EqualAddresses is filled but not set.
      // An empty flag adds nothing. The error is attached to AddressPermanentField.
      if (AddressReader.GetAddressGeneral(this) is null)
      {
        // The error message means "Required field".
        if (!FieldState.IsEmpty(FlagAccessor.GetEqualAddresses(this)) && !FlagReader.IsSet(FlagAccessor.GetEqualAddresses(this)))
        {
          ErrorAdder.Add(result, this, AddressPermanentField, "Обязательное поле");
        }
      }
      // A missing permanent address is accepted only when BOMJ is set.
      if (AddressReader.GetAddressPermanent(this) is null)
      {
        if (!FlagReader.IsSet(FlagAccessor.GetBomj(this)))
        {
          ErrorAdder.Add(result, this, AddressPermanentField, "Обязательное поле");
        }
      }
      // If the Insured reference holds a key but its entity is not loaded yet, references are
      // resolved here. This must happen before the later searches read the insured's key and
      // SNILS.
      if (ReferenceState.IsAssigned(FieldAccessor.GetField(EntityAccess.GetFields(this), "Insured")))
      {
        if (!ReferenceState.IsLoaded(FieldAccessor.GetField(EntityAccess.GetFields(this), "Insured")))
        {
          ReferenceResolver.Resolve(this);
        }        
      }
      // Each present child is validated with the same context and its errors are merged into this
      // result. A null child is skipped.
      if (PolicyReader.GetPolicy(this) is object policy)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(policy, context));
      }
      if (AddressReader.GetAddressPermanent(this) is object permanentAddress)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(permanentAddress, context));
      }
      if (AddressReader.GetAddressGeneral(this) is object generalAddress)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(generalAddress, context));
      }
      if (DocumentReader.GetDocument(this) is object document)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(document, context));
      }
      if (DocumentReader.GetOldDocument(this) is object oldDocument)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(oldDocument, context));
      }
      if (DocumentReader.GetPrDocument(this) is object prDocument)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(prDocument, context));
      }
      if (DocumentReader.GetForeignDocument(this) is object foreignDocument)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(foreignDocument, context));
      }
      if (VisitReader.GetVisit(this) is object visit)
      {
        ResultMerger.Merge(result, Validator.ValidateChild(visit, context));
      }
      // The check runs only when DateStop is filled. For example, with begin on the 10th and stop
      // on the 5th, IsBefore is true and an error is added. The error is attached to DateEndField,
      // with a message meaning the date was entered incorrectly.
      if (!FieldState.IsEmpty(DateFieldReader.GetDateStop(this)) && DateComparer.IsBefore(DateReader.GetValue(DateFieldReader.GetDateStop(this)), DateReader.GetValue(DateFieldReader.GetDateBegin(this))))
      {
        ErrorAdder.Add(result, this, DateEndField, "Дата введена не корректно!");
      }
      // The same rule applied to DateEnd, checked only when it is filled.
      if (!FieldState.IsEmpty(DateFieldReader.GetDateEnd(this)) && DateComparer.IsBefore(DateReader.GetValue(DateFieldReader.GetDateEnd(this)), DateReader.GetValue(DateFieldReader.GetDateBegin(this))))
      {
        ErrorAdder.Add(result, this, DateEndField, "Дата введена не корректно!");
      }
      if (TextState.IsEmpty(NameReader.GetLastName(this)))
      {
        // Bit 2 of the reliability flags lets the last name be empty. Without that bit, an empty
        // last name is an error. For example, flags = 6 (binary 110) has bit 2 set, so it passes;
        // flags = 12 (binary 1100) does not, so it fails.
        if ((NumberReader.GetValue(NumberFields.GetReliabilityFlags(this)) & 2) == 0)
        {
          // The message means that when this field is left empty a reliability key must be given.
          ErrorAdder.Add(result, this, LastNameField, "При не заполнении данного поля нужно указать ключ достоверности");
        }
      }
      if (TextState.IsEmpty(NameReader.GetFirstName(this)))
      {
        // Bit 4 of the reliability flags lets the first name be empty. For example, flags = 4 or
        // 12 pass, while flags = 8 fails.
        if ((NumberReader.GetValue(NumberFields.GetReliabilityFlags(this)) & 4) == 0)
        {
          ErrorAdder.Add(result, this, FirstNameField, "При не заполнении данного поля нужно указать ключ достоверности");
        }
      }
      if (TextState.IsEmpty(NameReader.GetPatronymic(this)))
      {
        // Bit 8 of the reliability flags lets the patronymic be empty. The bits are checked
        // separately, so flags = 14 allows all three names to be empty.
        if ((NumberReader.GetValue(NumberFields.GetReliabilityFlags(this)) & 8) == 0)
        {
          ErrorAdder.Add(result, this, PatronymicField, "При не заполнении данного поля нужно указать ключ достоверности");
        }
      }

      // Name search: looks for another policy row with the same last name, first name, patronymic,
      // birthday and MR. It runs even when the names are empty.
      RuleQuery nameQuery = new RuleQuery();
      QuerySetup.SetTable(nameQuery, "IES.INSURED_POLICY");
      ((IExpressionHolder)nameQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
      SelectQuery nameSelect = new SelectQuery();
      QuerySetup.SetTable(nameSelect, "IES.INSURED_POLICY");
      ParameterSet nameConditions = new ParameterSet();
      ConditionAdder.Add(nameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)LastNameField), (ParameterValue)new ConstantValue((object)StringFormatter.Format(NameReader.GetLastName(this)))));
      ConditionAdder.Add(nameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)FirstNameField), (ParameterValue)new ConstantValue((object)StringFormatter.Format(NameReader.GetFirstName(this)))));
      ConditionAdder.Add(nameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)PatronymicField), (ParameterValue)new ConstantValue((object)StringFormatter.Format(NameReader.GetPatronymic(this)))));
      ConditionAdder.Add(nameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)BirthdayField), (ParameterValue)new ConstantValue((object)DateReader.GetValue(DateFieldReader.GetBirthday(this)))));
      // MR is compared with the value NameReader.GetBirthPlace returns.
      ConditionAdder.Add(nameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)MrField), (ParameterValue)new ConstantValue((object)StringFormatter.Format(NameReader.GetBirthPlace(this)))));
      // The Insured condition alone carries an extra true argument. How it differs from the plain
      // conditions is decided by ConditionExpression.
      ConditionAdder.Add(nameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)InsuredField), (ParameterValue)new ReferenceValue("IES.INSURED", KeyReader.GetKey(InsuredReader.GetInsured(this)), (string)null), true));
      ((IExpressionHolder)nameSelect).Inner = nameConditions;
      ((IExpressionHolder)nameQuery).Inner = nameSelect;
      // The select is keyed on the policy id, and a limit of 1 means only whether any match exists
      // is learned.
      nameQuery.KeyField = InsuredPolicyIdField;
      ((IExpressionHolder)nameQuery).Limit = 1;
      // One matching row is enough: all five fields get the same error, which means repeats were
      // found by last name, first name, patronymic, date and place of birth.
      if (((List<object[]>)QueryRunner.Execute(nameQuery)).Count > 0)
      {
        ErrorAdder.Add(result, this, LastNameField, "наличие повторений по фамилии, имени, отчеству, дате и месту рождения");
        ErrorAdder.Add(result, this, FirstNameField, "наличие повторений по фамилии, имени, отчеству, дате и месту рождения");
        ErrorAdder.Add(result, this, PatronymicField, "наличие повторений по фамилии, имени, отчеству, дате и месту рождения");
        ErrorAdder.Add(result, this, BirthdayField, "наличие повторений по фамилии, имени, отчеству, дате и месту рождения");
        ErrorAdder.Add(result, this, MrField, "наличие повторений по фамилии, имени, отчеству, дате и месту рождения");
      }
      // The document search runs only when TextComparer.Check accepts the main document's type
      // code against "25".
      if (TextComparer.Check(StringFormatter.Format(CodeReader.GetCode(DocumentTypeReader.GetDocumentType(DocumentReader.GetDocument(this)))), "25"))
      {
        // Document search: same document series, number and type as this record's main document.
        RuleQuery documentQuery = new RuleQuery();
        QuerySetup.SetTable(documentQuery, "IES.INSURED_POLICY");
        ((IExpressionHolder)documentQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
        SelectQuery documentSelect = new SelectQuery();
        QuerySetup.SetTable(documentSelect, "IES.INSURED_POLICY");
        ParameterSet documentConditions = new ParameterSet();
        ConditionAdder.Add(documentConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { DocumentField, Documents2.Document.SeriesField }), (ParameterValue)new ConstantValue((object)StringFormatter.Format(DocumentNumberReader.GetSeries(DocumentReader.GetDocument(this))))));
        ConditionAdder.Add(documentConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { DocumentField, Documents2.Document.NumberField }), (ParameterValue)new ConstantValue((object)StringFormatter.Format(DocumentNumberReader.GetNumber(DocumentReader.GetDocument(this))))));
        // When the document has no type, the type condition compares against a null key instead of
        // failing on a null entity.
        ConditionAdder.Add(documentConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { DocumentField, Documents2.Document.TypeField }), (ParameterValue)new ReferenceValue("IES.F011_DOCUMENT_TYPE", DocumentTypeReader.GetDocumentType(DocumentReader.GetDocument(this)) is null ? null : KeyReader.GetKey(DocumentTypeReader.GetDocumentType(DocumentReader.GetDocument(this))), (string)null)));
        ConditionAdder.Add(documentConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)InsuredField), (ParameterValue)new ReferenceValue("IES.INSURED", KeyReader.GetKey(InsuredReader.GetInsured(this)), (string)null), true));
        ((IExpressionHolder)documentSelect).Inner = documentConditions;
        ((IExpressionHolder)documentQuery).Inner = documentSelect;
        documentQuery.KeyField = InsuredPolicyIdField;
        ((IExpressionHolder)documentQuery).Limit = 1;
        if (((List<object[]>)QueryRunner.Execute(documentQuery)).Count > 0)
        {
          // The message means repeats were found in the identity document data.
          ErrorAdder.Add(result, this, DocumentField, "наличие повторений по данным документа, удостоверяющего личность");
        }
      }
      // The same "25" type test guards the next search, so the document-and-address search runs
      // only for that type.
      if (TextComparer.Check(StringFormatter.Format(CodeReader.GetCode(DocumentTypeReader.GetDocumentType(DocumentReader.GetDocument(this)))), "25"))
      {
        // Document-and-address search: same document number and birthday, and the same city,
        // street, house and building in the general address.
        RuleQuery addressQuery = new RuleQuery();
        QuerySetup.SetTable(addressQuery, "IES.INSURED_POLICY");
        ((IExpressionHolder)addressQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
        SelectQuery addressSelect = new SelectQuery();
        QuerySetup.SetTable(addressSelect, "IES.INSURED_POLICY");
        ParameterSet addressConditions = new ParameterSet();
        ConditionAdder.Add(addressConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { DocumentField, Documents2.Document.NumberField }), (ParameterValue)new ConstantValue((object)StringFormatter.Format(DocumentNumberReader.GetNumber(DocumentReader.GetDocument(this))))));
        ConditionAdder.Add(addressConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)BirthdayField), (ParameterValue)new ConstantValue((object)DateReader.GetValue(DateFieldReader.GetBirthday(this)))));
        // Each nested ternary gives null when the general address or its city is missing, so the
        // condition is still built.
        ConditionAdder.Add(addressConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.CityField }), (ParameterValue)new ReferenceValue("IES.CITY", AddressReader.GetAddressGeneral(this) is null ? null : (CityReader.GetCity(AddressReader.GetAddressGeneral(this)) is null ? null : KeyReader.GetKey(CityReader.GetCity(AddressReader.GetAddressGeneral(this)))), (string)null)));
        ConditionAdder.Add(addressConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.StreetField }), (ParameterValue)new ReferenceValue("IES.STREET", AddressReader.GetAddressGeneral(this) is null ? null : (StreetReader.GetStreet(AddressReader.GetAddressGeneral(this)) is null ? null : KeyReader.GetKey(StreetReader.GetStreet(AddressReader.GetAddressGeneral(this)))), (string)null)));
        ConditionAdder.Add(addressConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.HouseField }), (ParameterValue)new ConstantValue((object)(AddressReader.GetAddressGeneral(this) is null ? null : StringFormatter.Format(HouseReader.GetHouse(AddressReader.GetAddressGeneral(this)))))));
        ConditionAdder.Add(addressConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.BuildingField }), (ParameterValue)new ConstantValue((object)(AddressReader.GetAddressGeneral(this) is null ? null : StringFormatter.Format(HouseReader.GetBuilding(AddressReader.GetAddressGeneral(this)))))));
        ConditionAdder.Add(addressConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)InsuredField), (ParameterValue)new ReferenceValue("IES.INSURED", KeyReader.GetKey(InsuredReader.GetInsured(this)), (string)null), true));
        ((IExpressionHolder)addressSelect).Inner = addressConditions;
        ((IExpressionHolder)addressQuery).Inner = addressSelect;
        addressQuery.KeyField = InsuredPolicyIdField;
        ((IExpressionHolder)addressQuery).Limit = 1;
        if (((List<object[]>)QueryRunner.Execute(addressQuery)).Count > 0)
        {
          // A match marks the general address, document and birthday with one shared message about
          // repeats in birth date, document and registered residence address.
          ErrorAdder.Add(result, this, AddressGeneralField, "наличие повторений по дате рождения, документу и адресу регистрации по месту жительства");
          ErrorAdder.Add(result, this, DocumentField, "наличие повторений по дате рождения, документу и адресу регистрации по месту жительства");
          ErrorAdder.Add(result, this, BirthdayField, "наличие повторений по дате рождения, документу и адресу регистрации по месту жительства");
        }
      }

      // Full-name-and-address search: the general address parts plus the three names. It runs for
      // every document type.
      RuleQuery fullNameQuery = new RuleQuery();
      QuerySetup.SetTable(fullNameQuery, "IES.INSURED_POLICY");
      ((IExpressionHolder)fullNameQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
      SelectQuery fullNameSelect = new SelectQuery();
      QuerySetup.SetTable(fullNameSelect, "IES.INSURED_POLICY");
      ParameterSet fullNameConditions = new ParameterSet();
      // The address parts use the same null guards as the document-and-address search, so a
      // missing address becomes null comparisons.
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.CityField }), (ParameterValue)new ReferenceValue("IES.CITY", AddressReader.GetAddressGeneral(this) is null ? null : (CityReader.GetCity(AddressReader.GetAddressGeneral(this)) is null ? null : KeyReader.GetKey(CityReader.GetCity(AddressReader.GetAddressGeneral(this)))), (string)null)));
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.StreetField }), (ParameterValue)new ReferenceValue("IES.STREET", AddressReader.GetAddressGeneral(this) is null ? null : (StreetReader.GetStreet(AddressReader.GetAddressGeneral(this)) is null ? null : KeyReader.GetKey(StreetReader.GetStreet(AddressReader.GetAddressGeneral(this)))), (string)null)));
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.HouseField }), (ParameterValue)new ConstantValue((object)(AddressReader.GetAddressGeneral(this) is null ? null : StringFormatter.Format(HouseReader.GetHouse(AddressReader.GetAddressGeneral(this)))))));
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { AddressGeneralField, AddressEntity.BuildingField }), (ParameterValue)new ConstantValue((object)(AddressReader.GetAddressGeneral(this) is null ? null : StringFormatter.Format(HouseReader.GetBuilding(AddressReader.GetAddressGeneral(this)))))));
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)LastNameField), (ParameterValue)new ConstantValue((object)StringFormatter.Format(NameReader.GetLastName(this)))));
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)FirstNameField), (ParameterValue)new ConstantValue((object)StringFormatter.Format(NameReader.GetFirstName(this)))));
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)PatronymicField), (ParameterValue)new ConstantValue((object)StringFormatter.Format(NameReader.GetPatronymic(this)))));
      ConditionAdder.Add(fullNameConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)InsuredField), (ParameterValue)new ReferenceValue("IES.INSURED", KeyReader.GetKey(InsuredReader.GetInsured(this)), (string)null), true));
      ((IExpressionHolder)fullNameSelect).Inner = fullNameConditions;
      ((IExpressionHolder)fullNameQuery).Inner = fullNameSelect;
      fullNameQuery.KeyField = InsuredPolicyIdField;
      ((IExpressionHolder)fullNameQuery).Limit = 1;
      if (((List<object[]>)QueryRunner.Execute(fullNameQuery)).Count > 0)
      {
        // A match marks the three names and the general address, with a message about repeats in
        // full name and registered residence address.
        ErrorAdder.Add(result, this, LastNameField, "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства");
        ErrorAdder.Add(result, this, FirstNameField, "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства");
        ErrorAdder.Add(result, this, PatronymicField, "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства");
        ErrorAdder.Add(result, this, AddressGeneralField, "наличие повторений по фамилии, имени и отчеству и адресу регистрации по месту жительства");
      }
      // The SNILS search runs only when the insured's SNILS is not empty.
      if (!TextState.IsEmpty(SnilsReader.GetSnils(InsuredReader.GetInsured(this))))
      {
        // SNILS search: any other policy row whose insured has the same SNILS. It uses the
        // Insured-to-Snils path declared in BuildRuleSets.
        RuleQuery snilsQuery = new RuleQuery();
        QuerySetup.SetTable(snilsQuery, "IES.INSURED_POLICY");
        ((IExpressionHolder)snilsQuery).IsolationLevel = IsolationLevel.ReadUncommitted;
        SelectQuery snilsSelect = new SelectQuery();
        QuerySetup.SetTable(snilsSelect, "IES.INSURED_POLICY");
        ParameterSet snilsConditions = new ParameterSet();
        ConditionAdder.Add(snilsConditions, new ConditionExpression((ParameterValue)new ColumnSet((KeyAttributeInfo)InsuredField), (ParameterValue)new ReferenceValue("IES.INSURED", KeyReader.GetKey(InsuredReader.GetInsured(this)), (string)null), true));
        ConditionAdder.Add(snilsConditions, new ConditionExpression((ParameterValue)new ColumnSet(new ParameterValue[] { InsuredField, InsuredPerson.SnilsField }), (ParameterValue)new ConstantValue((object)StringFormatter.Format(SnilsReader.GetSnils(InsuredReader.GetInsured(this))))));
        ((IExpressionHolder)snilsSelect).Inner = snilsConditions;
        ((IExpressionHolder)snilsQuery).Inner = snilsSelect;
        snilsQuery.KeyField = InsuredPolicyIdField;
        ((IExpressionHolder)snilsQuery).Limit = 1;

        if (((List<object[]>)QueryRunner.Execute(snilsQuery)).Count > 0)
        {
          // The error goes on the Insured field, with a message about repeats in the individual
          // personal account insurance number.
          ErrorAdder.Add(result, this, InsuredField, "наличие повторений по страховому номеру индивидуального лицевого счета (СНИЛС)");
        }
      }

      // Returns every error collected; nothing above returns early.
      return result;      
		}
    
		#endregion Check
    #region Document Tree
    /// <summary>
    /// Passes change notifications for this record and its targets to EntityInitializer.Dispatch
    /// unchanged.
    /// </summary>
    public override void Dispatch(ChangeContext context, EntityInstance target, string name, ChangeInfo change)
    {
      EntityInitializer.Dispatch(this, context, target, name, change);
    }
    #endregion Document Tree
		#endregion Check Expressions

		#region Static attributes
		/// <summary>
		/// Field-name keys for this record's columns. Each string must match the key used in the
		/// accessor above, including spellings such as "Birhday", "FIO", "Signat" and "OOksm".
		/// Validation and the queries address columns through these.
		/// </summary>
		static FieldName InsuredPolicyIdField = new FieldName("InsuredPolicyID");
		static FieldName DateBeginField = new FieldName("DateBegin");
		static FieldName DateEndField = new FieldName("DateEnd");
		static FieldName DateStopField = new FieldName("DateStop");
		static FieldName BlankNumberField = new FieldName("BlankNumber");
		static FieldName LastNameField = new FieldName("LastName");
		static FieldName FirstNameField = new FieldName("FirstName");
		static FieldName PatronymicField = new FieldName("Patronymic");
		/// <summary>
		/// Same misspelled key as the Birthday accessor, and the name and document-and-address
		/// searches filter on it.
		/// </summary>
		static FieldName BirthdayField = new FieldName("Birhday");
		static FieldName PhoneField = new FieldName("Phone");
		static FieldName EmailField = new FieldName("Email");
		static FieldName FullNameField = new FieldName("FIO");
		static FieldName PrLastNameField = new FieldName("PrLastName");
		static FieldName PrFirstNameField = new FieldName("PrFirstName");
		static FieldName PrPatronymicField = new FieldName("PrPatronymic");
		static FieldName EditDateField = new FieldName("EditDate");
		static FieldName CommentField = new FieldName("COMMENT");
		static FieldName IsReturnField = new FieldName("IsReturn");
		static FieldName EqualAddressesField = new FieldName("EqualAddresses");
		static FieldName PhotoField = new FieldName("Photo");
		static FieldName SignatureField = new FieldName("Signat");
		/// <summary>
		/// Key of the flag that lets the permanent address be left out.
		/// </summary>
		static FieldName BomjField = new FieldName("BOMJ");
		static FieldName PrAddressField = new FieldName("PrAddress");
		static FieldName PrBirthdayField = new FieldName("PrBirhday");
		/// <summary>
		/// Used in the name search against NameReader.GetBirthPlace and as an error target there.
		/// </summary>
		static FieldName MrField = new FieldName("MR");
		static FieldName ApplDateField = new FieldName("ApplDate");
		static FieldName ErpField = new FieldName("ERP");
		static FieldName InsuredPolicyTypeField = new FieldName("InsuredPolicyType");
		static FieldName CurrentStateField = new FieldName("CurrentState");
		static FieldName GosznakStatusField = new FieldName("GosznakStatus");
		static FieldName PrTypeField = new FieldName("PrType");
		static FieldName DostField = new FieldName("DOST");
		/// <summary>
		/// Used as the first step of the Insured paths in BuildRuleSets and in every duplicate
		/// search condition on the insured.
		/// </summary>
		static FieldName InsuredField = new FieldName("Insured");
		static FieldName PolicyField = new FieldName("Policy");
		static FieldName SexField = new FieldName("Sex");
		static FieldName ChangeReasonField = new FieldName("ChangeReason");
		static FieldName OksmField = new FieldName("Oksm");
		/// <summary>
		/// The general address key. It heads the city, street, house and building paths in two
		/// duplicate searches.
		/// </summary>
		static FieldName AddressGeneralField = new FieldName("ADDRES_G");
		static FieldName AddressPermanentField = new FieldName("ADDRES_P");
		static FieldName PolicyContractField = new FieldName("PolicyContract");
		/// <summary>
		/// The document key. It heads the series, number and type paths used in the document
		/// searches.
		/// </summary>
		static FieldName DocumentField = new FieldName("Document");
		static FieldName OldDocumentField = new FieldName("OldDocument");
		static FieldName PrDocumentField = new FieldName("PrDocument");
		static FieldName OldOksmField = new FieldName("OOksm");
		static FieldName OldBirthOksmField = new FieldName("OBOksm");
		static FieldName SmoField = new FieldName("SMO");
		static FieldName SocialStatusField = new FieldName("SocialStatus");
		static FieldName BranchField = new FieldName("Branch");
		static FieldName ForeignDocumentField = new FieldName("ForeignDocument");
		static FieldName UsersField = new FieldName("Users");
		static FieldName IssuingPointField = new FieldName("IssuingPoint");
		static FieldName WorkerField = new FieldName("Worker");
		static FieldName CategoryField = new FieldName("Category");
		static FieldName IssueTypeField = new FieldName("IssueType");
		static FieldName LinkedPolicyField = new FieldName("LinkedPolicy");
		/// <summary>
		/// The registration address key, which differs from the general ("ADDRES_G") and permanent
		/// ("ADDRES_P") address keys.
		/// </summary>
		static FieldName AddressRegistrationField = new FieldName("ADDRES_R");
		static FieldName VisitField = new FieldName("Visit");
		static FieldName PolicyIssueField = new FieldName("PolicyIssue");
		static FieldName OldPersonField = new FieldName("OldPerson");
		static FieldName PolicyBlankField = new FieldName("PolicyBlank");
		/// <summary>
		/// Key of the document collection returned by Documents.
		/// </summary>
		static FieldName DocumentsField = new FieldName("Documents");
		#endregion Static attributes
	}
}
