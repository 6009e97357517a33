/*
 * Defines a persistent entity bound to the data name "IES.TEMP_INSURED_POLICY", with named fields
 * for a person's details, visit data, older person data and references to dictionary and other
 * entities. Every property reads or writes its value by a string key through the private helpers,
 * which look the key up in the field set that EntityAccess.GetFields returns for this instance.
 * Plain values come back from GetFieldValue as they are stored, while references pass through
 * ValueConverter on read and ValueWriter on write. The static FieldName members hold the same key
 * strings for callers that refer to fields by name. New or stored instances come from the static
 * Create and Load methods, which pick a different helper depending on whether a Session is given.
 * The base class reaches the protected constructors through the CreateEntity and CreateNewEntity
 * overrides.
 */
using System;
using System.Runtime.Serialization;

using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Runtime2;
using FieldNames;
using Types;
using TextValues;
using DateValues;
using FlagValues;
using CodeValues;
using EntityCollections;

using IesDictionaries;
using Dictionary.ChangeReason;
using Dictionary.ClaimMethod;
using Dictionary.PolicyForm;
using CountryClassifiers;
using Address;
using Documents2;
using HealthInsurer.Registry;
using SocialStatuses;
using Branches;
using Accounts;
using IssuingPoints;
using Staff;
using Categories;
using App.IssueType;
using App.InsurancePolicy;
using Insured;
using Insurance.Policies;

namespace Insurance4
{
  #region Entity "TempInsuredPolicy"

  /// <summary>
  /// The attribute goes with the protected SerializationInfo constructor below, which hands the
  /// stored state to the base class when an instance is deserialized.
  /// </summary>
  [Serializable]
  public class TempInsuredPolicy : PersistentObjectBase
  {
    #region Field names
    /// <summary>
    /// Each FieldName wraps the exact key string that the matching property passes to the field
    /// helpers, so a key changed here must also change in that property's string literal, and the
    /// other way round.
    /// </summary>
    public static readonly FieldName PersonbXmlField;
    public static readonly FieldName TempInsuredPolicyIDField;
    public static readonly FieldName DateBeginField;
    public static readonly FieldName DateEndField;
    public static readonly FieldName DateStopField;
    public static readonly FieldName BlankNumberField;
    public static readonly FieldName LastNameField;
    public static readonly FieldName FirstNameField;
    public static readonly FieldName PatronymicField;
    public static readonly FieldName BirthdayField;
    public static readonly FieldName PhoneField;
    public static readonly FieldName EmailField;
    public static readonly FieldName FioField;
    public static readonly FieldName PrLastNameField;
    public static readonly FieldName PrFirstNameField;
    public static readonly FieldName PrPatronymicField;
    public static readonly FieldName EditDateField;
    public static readonly FieldName CommentField;
    public static readonly FieldName EqualAddressesField;
    public static readonly FieldName PhotoField;
    public static readonly FieldName SignatField;
    public static readonly FieldName BomjField;
    public static readonly FieldName PrAddressField;
    public static readonly FieldName PrBirthdayField;
    public static readonly FieldName MrField;
    public static readonly FieldName DateVisitField;
    public static readonly FieldName NumberVisitField;
    public static readonly FieldName OldPersonLastNameField;
    public static readonly FieldName OldPersonFirstNameField;
    public static readonly FieldName OldPersonPatronymicField;
    public static readonly FieldName OldPersonBirthdayField;
    public static readonly FieldName OldPersonMrField;
    public static readonly FieldName OldPersonEnpField;
    public static readonly FieldName ErpField;
    public static readonly FieldName CurrentStateField;
    public static readonly FieldName GosznakStatusField;
    public static readonly FieldName PrTypeField;
    public static readonly FieldName DostField;
    public static readonly FieldName PetitionVisitField;
    public static readonly FieldName RsmoVisitField;
    public static readonly FieldName RpolisVisitField;
    public static readonly FieldName SexField;
    public static readonly FieldName ChangeReasonField;
    public static readonly FieldName OksmField;
    public static readonly FieldName AddressGField;
    public static readonly FieldName AddressPField;
    public static readonly FieldName DocumentField;
    public static readonly FieldName OldDocumentField;
    public static readonly FieldName PrDocumentField;
    public static readonly FieldName OOksmField;
    public static readonly FieldName OBOksmField;
    public static readonly FieldName SmoField;
    public static readonly FieldName SocialStatusField;
    public static readonly FieldName BranchField;
    public static readonly FieldName ForeignDocumentField;
    public static readonly FieldName UsersField;
    public static readonly FieldName IssuingPointField;
    public static readonly FieldName WorkerField;
    public static readonly FieldName CategoryField;
    public static readonly FieldName IssueTypeField;
    public static readonly FieldName LinkedPolicyField;
    public static readonly FieldName AddressRField;
    public static readonly FieldName MethodVisitField;
    public static readonly FieldName FpolisVisitField;
    public static readonly FieldName OldPersonV005SexField;
    public static readonly FieldName InsuredField;
    public static readonly FieldName PolicyField;
    public static readonly FieldName DocumentsField;

    /// <summary>
    /// Runs once, before the class is first used, so every FieldName member is set before any
    /// caller can read it.
    /// </summary>
    static TempInsuredPolicy()
    {
      PersonbXmlField = new FieldName("PersonbXml");
      TempInsuredPolicyIDField = new FieldName("TempInsuredPolicyID");
      DateBeginField = new FieldName("DateBegin");
      DateEndField = new FieldName("DateEnd");
      DateStopField = new FieldName("DateStop");
      BlankNumberField = new FieldName("BlankNumber");
      LastNameField = new FieldName("LastName");
      FirstNameField = new FieldName("FirstName");
      PatronymicField = new FieldName("Patronymic");
      // The stored key is "Birhday", and the Birthday property reads that same spelling, so the
      // two must stay identical or the lookup finds no field.
      BirthdayField = new FieldName("Birhday");
      PhoneField = new FieldName("Phone");
      EmailField = new FieldName("Email");
      FioField = new FieldName("FIO");
      PrLastNameField = new FieldName("PrLastName");
      PrFirstNameField = new FieldName("PrFirstName");
      PrPatronymicField = new FieldName("PrPatronymic");
      EditDateField = new FieldName("EditDate");
      CommentField = new FieldName("COMMENT");
      EqualAddressesField = new FieldName("EqualAddresses");
      PhotoField = new FieldName("Photo");
      SignatField = new FieldName("Signat");
      BomjField = new FieldName("BOMJ");
      PrAddressField = new FieldName("PrAddress");
      // Uses the same "Birhday" stem as BirthdayField, and PrBirthday reads this exact key.
      PrBirthdayField = new FieldName("PrBirhday");
      MrField = new FieldName("MR");
      DateVisitField = new FieldName("DateVisit");
      NumberVisitField = new FieldName("NumberVisit");
      OldPersonLastNameField = new FieldName("OldPersonLastName");
      OldPersonFirstNameField = new FieldName("OldPersonFirstName");
      OldPersonPatronymicField = new FieldName("OldPersonPatronymic");
      OldPersonBirthdayField = new FieldName("OldPersonBirthday");
      OldPersonMrField = new FieldName("OldPersonMR");
      OldPersonEnpField = new FieldName("OldPersonENP");
      ErpField = new FieldName("ERP");
      CurrentStateField = new FieldName("CurrentState");
      GosznakStatusField = new FieldName("GosznakStatus");
      PrTypeField = new FieldName("PrType");
      DostField = new FieldName("DOST");
      PetitionVisitField = new FieldName("PetitionVisit");
      RsmoVisitField = new FieldName("RSMOVisit");
      RpolisVisitField = new FieldName("RPOLISVisit");
      SexField = new FieldName("Sex");
      ChangeReasonField = new FieldName("ChangeReason");
      OksmField = new FieldName("Oksm");
      // The address keys "ADDRES_G", "ADDRES_P" and "ADDRES_R" differ from their property names
      // AddressG, AddressP and AddressR, and those properties pass these exact strings.
      AddressGField = new FieldName("ADDRES_G");
      AddressPField = new FieldName("ADDRES_P");
      DocumentField = new FieldName("Document");
      OldDocumentField = new FieldName("OldDocument");
      PrDocumentField = new FieldName("PrDocument");
      OOksmField = new FieldName("OOksm");
      OBOksmField = new FieldName("OBOksm");
      SmoField = new FieldName("SMO");
      SocialStatusField = new FieldName("SocialStatus");
      BranchField = new FieldName("Branch");
      ForeignDocumentField = new FieldName("ForeignDocument");
      UsersField = new FieldName("Users");
      IssuingPointField = new FieldName("IssuingPoint");
      WorkerField = new FieldName("Worker");
      CategoryField = new FieldName("Category");
      IssueTypeField = new FieldName("IssueType");
      LinkedPolicyField = new FieldName("LinkedPolicy");
      AddressRField = new FieldName("ADDRES_R");
      MethodVisitField = new FieldName("MethodVisit");
      FpolisVisitField = new FieldName("FPOLISVisit");
      OldPersonV005SexField = new FieldName("OldPersonV005Sex");
      InsuredField = new FieldName("Insured");
      PolicyField = new FieldName("Policy");
      DocumentsField = new FieldName("Documents");
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Public constructor for a fresh instance, fixed to the data name that Create and Load also
    /// use.
    /// </summary>
    public TempInsuredPolicy() : base("IES.TEMP_INSURED_POLICY")
    {
    }

    /// <summary>
    /// Lets a derived type bind to another data name. CreateNewEntity uses it to keep the data name
    /// of the instance it copies from.
    /// </summary>
    protected TempInsuredPolicy(string DataName) : base(DataName)
    {
    }

    /// <summary>
    /// Builds an instance for a known ObjectDefinition, Session and key value. Only the
    /// CreateEntity override calls it here.
    /// </summary>
    protected TempInsuredPolicy(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    protected TempInsuredPolicy(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// The base class calls this hook when it needs an instance for a given definition, session and
    /// key, so the object it creates is a TempInsuredPolicy and not a plain base entity.
    /// </summary>
    protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object ap)
    {
      return new TempInsuredPolicy(f, s, ap);
    }

    /// <summary>
    /// Reads this instance's data name through EntityHelper and passes it to the DataName
    /// constructor. The new instance keeps that data name even when it differs from
    /// "IES.TEMP_INSURED_POLICY".
    /// </summary>
    protected override EntityInstance CreateNewEntity()
    {
      return new TempInsuredPolicy(EntityHelper.GetDataName(this));
    }
    #endregion

    #region Field helpers
    /// <summary>
    /// Looks the name up in this instance's field set and returns the stored object without any
    /// conversion. Each property casts the result to its own value type.
    /// </summary>
    private object GetFieldValue(string name)
    {
      return FieldAccessor.GetField(EntityAccess.GetFields(this), name);
    }

    /// <summary>
    /// Unlike GetFieldValue, passes the found field through ValueConverter.GetValue before
    /// returning it, and every reference getter except Documents goes through here.
    /// </summary>
    private object GetReference(string name)
    {
      return ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), name));
    }

    /// <summary>
    /// Write side of GetReference. It finds the field by name and hands it and the new value to
    /// ValueWriter.SetValue, so every reference setter writes by key string.
    /// </summary>
    private void SetReference(string name, object value)
    {
      ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), name), value);
    }
    #endregion

    #region Fields
    /// <summary>
    /// Every property in this group only has a getter, which casts the object from GetFieldValue. A
    /// cast to the wrong value type throws InvalidCastException when the property is read.
    /// </summary>
    public TextValue PersonbXml
    {
      get { return (TextValue)GetFieldValue("PersonbXml"); }
    }

    public IdValue TempInsuredPolicyID
    {
      get { return (IdValue)GetFieldValue("TempInsuredPolicyID"); }
    }

    public DateValue DateBegin
    {
      get { return (DateValue)GetFieldValue("DateBegin"); }
    }

    public DateValue DateEnd
    {
      get { return (DateValue)GetFieldValue("DateEnd"); }
    }

    public DateValue DateStop
    {
      get { return (DateValue)GetFieldValue("DateStop"); }
    }

    public TextValue BlankNumber
    {
      get { return (TextValue)GetFieldValue("BlankNumber"); }
    }

    public TextValue LastName
    {
      get { return (TextValue)GetFieldValue("LastName"); }
    }

    public TextValue FirstName
    {
      get { return (TextValue)GetFieldValue("FirstName"); }
    }

    public TextValue Patronymic
    {
      get { return (TextValue)GetFieldValue("Patronymic"); }
    }

    /// <summary>
    /// Reads the key "Birhday", the same string held by BirthdayField.
    /// </summary>
    public DateValue Birthday
    {
      get { return (DateValue)GetFieldValue("Birhday"); }
    }

    /// <summary>
    /// The key is the upper-case "FIO", matching FioField. Lookups depend on this exact string.
    /// </summary>
    public TextValue Fio
    {
      get { return (TextValue)GetFieldValue("FIO"); }
    }

    public TextValue PrLastName
    {
      get { return (TextValue)GetFieldValue("PrLastName"); }
    }

    public TextValue PrFirstName
    {
      get { return (TextValue)GetFieldValue("PrFirstName"); }
    }

    public TextValue PrPatronymic
    {
      get { return (TextValue)GetFieldValue("PrPatronymic"); }
    }

    public DateValue EditDate
    {
      get { return (DateValue)GetFieldValue("EditDate"); }
    }

    public TextValue Comment
    {
      get { return (TextValue)GetFieldValue("COMMENT"); }
    }

    public FlagValue EqualAddresses
    {
      get { return (FlagValue)GetFieldValue("EqualAddresses"); }
    }

    public TextValue Photo
    {
      get { return (TextValue)GetFieldValue("Photo"); }
    }

    public TextValue Signat
    {
      get { return (TextValue)GetFieldValue("Signat"); }
    }

    /// <summary>
    /// The property name and the key "BOMJ" differ only in case, and the key must keep the spelling
    /// used in BomjField.
    /// </summary>
    public FlagValue Bomj
    {
      get { return (FlagValue)GetFieldValue("BOMJ"); }
    }

    public TextValue PrAddress
    {
      get { return (TextValue)GetFieldValue("PrAddress"); }
    }

    public DateValue PrBirthday
    {
      get { return (DateValue)GetFieldValue("PrBirhday"); }
    }

    public TextValue Mr
    {
      get { return (TextValue)GetFieldValue("MR"); }
    }

    public DateValue DateVisit
    {
      get { return (DateValue)GetFieldValue("DateVisit"); }
    }

    public TextValue NumberVisit
    {
      get { return (TextValue)GetFieldValue("NumberVisit"); }
    }

    public TextValue OldPersonLastName
    {
      get { return (TextValue)GetFieldValue("OldPersonLastName"); }
    }

    public TextValue OldPersonFirstName
    {
      get { return (TextValue)GetFieldValue("OldPersonFirstName"); }
    }

    public TextValue OldPersonPatronymic
    {
      get { return (TextValue)GetFieldValue("OldPersonPatronymic"); }
    }

    public DateValue OldPersonBirthday
    {
      get { return (DateValue)GetFieldValue("OldPersonBirthday"); }
    }

    public TextValue OldPersonMr
    {
      get { return (TextValue)GetFieldValue("OldPersonMR"); }
    }

    public TextValue OldPersonEnp
    {
      get { return (TextValue)GetFieldValue("OldPersonENP"); }
    }

    /// <summary>
    /// This and the next seven properties return CodeValue rather than TextValue, so callers get
    /// the stored code object and cast it no further.
    /// </summary>
    public CodeValue Erp
    {
      get { return (CodeValue)GetFieldValue("ERP"); }
    }

    public CodeValue CurrentState
    {
      get { return (CodeValue)GetFieldValue("CurrentState"); }
    }

    public CodeValue GosznakStatus
    {
      get { return (CodeValue)GetFieldValue("GosznakStatus"); }
    }

    public CodeValue PrType
    {
      get { return (CodeValue)GetFieldValue("PrType"); }
    }

    public CodeValue Dost
    {
      get { return (CodeValue)GetFieldValue("DOST"); }
    }

    public CodeValue PetitionVisit
    {
      get { return (CodeValue)GetFieldValue("PetitionVisit"); }
    }

    public CodeValue RsmoVisit
    {
      get { return (CodeValue)GetFieldValue("RSMOVisit"); }
    }

    public CodeValue RpolisVisit
    {
      get { return (CodeValue)GetFieldValue("RPOLISVisit"); }
    }
    #endregion

    #region References
    /// <summary>
    /// Every property in this group except Documents pairs a GetReference cast with a SetReference
    /// write under one key string. A wrong key in either half would read one field and write
    /// another.
    /// </summary>
    public Sex Sex
    {
      get { return (Sex)GetReference("Sex"); }
      set { SetReference("Sex", value); }
    }

    public ChangeReasonEntry ChangeReason
    {
      get { return (ChangeReasonEntry)GetReference("ChangeReason"); }
      set { SetReference("ChangeReason", value); }
    }

    public CountryClassifier Oksm
    {
      get { return (CountryClassifier)GetReference("Oksm"); }
      set { SetReference("Oksm", value); }
    }

    public AddressEntity AddressG
    {
      get { return (AddressEntity)GetReference("ADDRES_G"); }
      set { SetReference("ADDRES_G", value); }
    }

    public AddressEntity AddressP
    {
      get { return (AddressEntity)GetReference("ADDRES_P"); }
      set { SetReference("ADDRES_P", value); }
    }

    public Document Document
    {
      get { return (Document)GetReference("Document"); }
      set { SetReference("Document", value); }
    }

    public Document OldDocument
    {
      get { return (Document)GetReference("OldDocument"); }
      set { SetReference("OldDocument", value); }
    }

    public Document PrDocument
    {
      get { return (Document)GetReference("PrDocument"); }
      set { SetReference("PrDocument", value); }
    }

    public CountryClassifier OOksm
    {
      get { return (CountryClassifier)GetReference("OOksm"); }
      set { SetReference("OOksm", value); }
    }

    public CountryClassifier OBOksm
    {
      get { return (CountryClassifier)GetReference("OBOksm"); }
      set { SetReference("OBOksm", value); }
    }

    /// <summary>
    /// The key is "SMO" while the property is Smo, so the string literal, not the property name,
    /// decides which field is used.
    /// </summary>
    public SmoRecord Smo
    {
      get { return (SmoRecord)GetReference("SMO"); }
      set { SetReference("SMO", value); }
    }

    public SocialStatus SocialStatus
    {
      get { return (SocialStatus)GetReference("SocialStatus"); }
      set { SetReference("SocialStatus", value); }
    }

    public Branch Branch
    {
      get { return (Branch)GetReference("Branch"); }
      set { SetReference("Branch", value); }
    }

    public Document ForeignDocument
    {
      get { return (Document)GetReference("ForeignDocument"); }
      set { SetReference("ForeignDocument", value); }
    }

    /// <summary>
    /// Property name and key are both "Users", though the value is a single User cast from the
    /// reference field.
    /// </summary>
    public User Users
    {
      get { return (User)GetReference("Users"); }
      set { SetReference("Users", value); }
    }

    public IssuingPoint IssuingPoint
    {
      get { return (IssuingPoint)GetReference("IssuingPoint"); }
      set { SetReference("IssuingPoint", value); }
    }

    public Worker Worker
    {
      get { return (Worker)GetReference("Worker"); }
      set { SetReference("Worker", value); }
    }

    public CategoryRecord Category
    {
      get { return (CategoryRecord)GetReference("Category"); }
      set { SetReference("Category", value); }
    }

    public IssueType2 IssueType
    {
      get { return (IssueType2)GetReference("IssueType"); }
      set { SetReference("IssueType", value); }
    }

    public InsurancePolicyRecord LinkedPolicy
    {
      get { return (InsurancePolicyRecord)GetReference("LinkedPolicy"); }
      set { SetReference("LinkedPolicy", value); }
    }

    public AddressEntity AddressR
    {
      get { return (AddressEntity)GetReference("ADDRES_R"); }
      set { SetReference("ADDRES_R", value); }
    }

    public ClaimMethodEntry MethodVisit
    {
      get { return (ClaimMethodEntry)GetReference("MethodVisit"); }
      set { SetReference("MethodVisit", value); }
    }

    /// <summary>
    /// Key "FPOLISVisit" differs in case from the property name FpolisVisit, matching
    /// FpolisVisitField.
    /// </summary>
    public PolicyFormEntry FpolisVisit
    {
      get { return (PolicyFormEntry)GetReference("FPOLISVisit"); }
      set { SetReference("FPOLISVisit", value); }
    }

    /// <summary>
    /// Shares the Sex type with the Sex property but reads its own key, "OldPersonV005Sex".
    /// </summary>
    public Sex OldPersonV005Sex
    {
      get { return (Sex)GetReference("OldPersonV005Sex"); }
      set { SetReference("OldPersonV005Sex", value); }
    }

    public InsuredPerson Insured
    {
      get { return (InsuredPerson)GetReference("Insured"); }
      set { SetReference("Insured", value); }
    }

    public Policy Policy
    {
      get { return (Policy)GetReference("Policy"); }
      set { SetReference("Policy", value); }
    }

    /// <summary>
    /// Unlike the other members of this group, it reads through GetFieldValue, so no ValueConverter
    /// step is applied, and it has no setter. Callers change the collection it returns rather than
    /// replacing it.
    /// </summary>
    public EntityCollection Documents
    {
      get { return (EntityCollection)GetFieldValue("Documents"); }
    }
    #endregion

    #region Factory
    /// <summary>
    /// f goes unchanged to whichever helper is chosen. With no session, EntityFactory.Create builds
    /// the instance. With a session, EntityLoader.Create builds it within that session. For
    /// example, Create() and Create(true, null) both take the EntityFactory path. The cast throws
    /// if the helper returns another type.
    /// </summary>
    public static TempInsuredPolicy Create(bool f = true, Session s = null)
    {
      if (s == null)
      {
        return (TempInsuredPolicy)EntityFactory.Create("IES.TEMP_INSURED_POLICY", f);
      }
      return (TempInsuredPolicy)EntityLoader.Create(s, "IES.TEMP_INSURED_POLICY", f);
    }

    /// <summary>
    /// f is the key passed through to the loader. A null session sends it to EntityCreator.Load,
    /// and a given session sends it with that session to EntityFinder.Load. For example, Load(5)
    /// takes the EntityCreator path, while Load(5, s) takes the EntityFinder path for s. The result
    /// is cast, so a helper returning another entity type throws.
    /// </summary>
    public static TempInsuredPolicy Load(object f, Session s = null)
    {
      if (s == null)
      {
        return (TempInsuredPolicy)EntityCreator.Load("IES.TEMP_INSURED_POLICY", f);
      }
      return (TempInsuredPolicy)EntityFinder.Load(s, "IES.TEMP_INSURED_POLICY", f);
    }
    #endregion
  }
  #endregion
}
