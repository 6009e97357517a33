/*
 * Maps one record of the data set "IES.INSURED_POLICY_HISTORY" to a typed, serializable entity on
 * top of Common.Data.PersistentObjectBase. Each accessor fetches the entity's field collection
 * through Runtime2.EntityAccess.GetFields(this), picks one field by its string key and casts the
 * result to a typed value. Fields that point at other entities go through
 * Runtime2.ValueConverter.ToEntity on read, and each of them has a setter that writes through
 * Runtime2.ValueWriter.SetValue. The static Create overloads choose a session-free or a
 * session-bound path, depending on whether a Domain.Session is passed. The static constructor
 * builds a FieldNames.FieldName for every key, using the same strings the accessors use.
 */
namespace Insurance
{

	using System;

    [Serializable]
    public partial class InsuredPolicyHistory : Common.Data.PersistentObjectBase
    {
           
        /// <summary>
        /// Binds a new instance to the fixed data name "IES.INSURED_POLICY_HISTORY". The Create
        /// overloads and the static constructor use this same string, so changing it in one place
        /// and not the others makes them refer to different data sets.
        /// </summary>
        public InsuredPolicyHistory() :
            base("IES.INSURED_POLICY_HISTORY")
        {
        }

        /// <summary>
        /// Lets derived classes, and CreateCopy, build an instance under any data name. It is not
        /// limited to the default "IES.INSURED_POLICY_HISTORY".
        /// </summary>
        protected InsuredPolicyHistory(string DataName) :
            base(DataName)
        {
        }

        /// <summary>
        /// Used by CreateObject to build an instance that is tied to an object definition, a
        /// session and a primary key value. All three are passed to the base unchanged.
        /// </summary>
        protected InsuredPolicyHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) :
            base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// This is the constructor signature that .NET formatter-based deserialization looks for on
        /// ISerializable types. Restoring the state is left entirely to the base class.
        /// </summary>
        protected InsuredPolicyHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context)
        {
        }

        /// <summary>
        /// Factory hook that the base type can call to make a new instance of this concrete class
        /// rather than of the base. Its definition, session and key arguments go straight into the
        /// protected three-argument constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateObject(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new InsuredPolicyHistory(f, s, ap);
        }

        /// <summary>
        /// Builds the copy only from the data name of this instance, read through
        /// Runtime2.EntityHelper.GetDataName. No field values are passed to the new object in this
        /// method, so anything beyond the data name has to be filled in elsewhere.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new InsuredPolicyHistory(Runtime2.EntityHelper.GetDataName(this));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue InsuredPolicyId()
        {
            // Every getter follows this pattern: it fetches the field collection again on each
            // call, looks up one field by a literal key and casts it. If the stored value has
            // another runtime type, the cast throws InvalidCastException. Results are not cached
            // by this class.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"InsuredPolicyID");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue DateBegin()
        {
            // DateBegin, DateEnd and DateStop are three separate date fields. This class does not
            // enforce any ordering between them.
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"DateBegin");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue DateEnd()
        {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"DateEnd");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue DateStop()
        {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"DateStop");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue BlankNumber()
        {
            // Text fields come back as TextValues.TextValue wrappers and not as raw strings.
            // Callers therefore have to unwrap them.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"BlankNumber");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue LastName()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"LastName");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue FirstName()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"FirstName");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Patronymic()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Patronymic");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue Birthday()
        {
            // The key read here is "Birhday", spelled exactly as in the static constructor.
            // Renaming either string without the other breaks the link between the method and its
            // field name object.
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Birhday");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Fio()
        {
            // Reads the stored "FIO" field as it is. Nothing in this class builds it from
            // LastName, FirstName and Patronymic or keeps it in step with them.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"FIO");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue PriorLastName()
        {
            // The "Pr" keys, used by PriorLastName, PriorFirstName, PriorPatronymic, PriorAddress,
            // PriorBirthday, PriorType and PriorDocument, are stored fields that are separate from
            // their current-value counterparts. Reading one has no effect on the other.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrLastName");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue PriorFirstName()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrFirstName");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue PriorPatronymic()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrPatronymic");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue EditDate()
        {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"EditDate");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Comment()
        {
            // The key is the upper-case "COMMENT". Keep the exact spelling, because the other keys
            // in this class mix upper and lower case and FieldAccessor receives the string as
            // written.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"COMMENT");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public FlagValues.FlagValue IsReturn()
        {
            // Flag fields such as IsReturn, EqualAddresses and Bomj are cast to
            // FlagValues.FlagValue, so callers receive the wrapper and not a bool.
            return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"IsReturn");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public FlagValues.FlagValue EqualAddresses()
        {
            // EqualAddresses is read independently of AddressGeneral and AddressPostal. This class
            // never compares the two addresses to set it.
            return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"EqualAddresses");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Photo()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Photo");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Signature()
        {
            // The key read here is "Signat", not the method name. Any change to the key must be
            // matched in the static constructor.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Signat");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public FlagValues.FlagValue Bomj()
        {
            return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"BOMJ");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue PriorAddress()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrAddress");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue PriorBirthday()
        {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrBirhday");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Title()
        {
            // Title reads the field keyed "MR". Keep the key as it is, because the method name and
            // the key differ.
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"MR");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public KeyValues.CodeValue HistoryId()
        {
            // The return type is KeyValues.CodeValue. This is a different type from
            // CodeValues.CodeValue, which the getters that follow use, so the two casts cannot be
            // swapped.
            return (KeyValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"HistoryID");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue Erp()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ERP");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue InsuredPolicyType()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"InsuredPolicyType");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue CurrentState()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"CurrentState");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue GosznakStatus()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"GosznakStatus");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue PriorType()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrType");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue Dost()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"DOST");
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Insured.InsuredPerson InsuredPerson()
        {
            // Reference getters pass the raw field through Runtime2.ValueConverter.ToEntity before
            // casting. The field holds whatever ToEntity accepts, and the result must be an
            // Insured.InsuredPerson, or the cast throws.
            return (Insured.InsuredPerson)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Insured"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void InsuredPerson(Insured.InsuredPerson value)
        {
            // Each setter writes into the same field object that its getter reads, fetched the
            // same way by key. Passing a value therefore changes that field of this instance in
            // place and returns nothing.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Insured"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Insurance.Policies.Policy Policy()
        {
            return (Insurance.Policies.Policy)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Policy"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Policy(Insurance.Policies.Policy value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Policy"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public IesDictionaries.Sex Sex()
        {
            // Sex is stored as a reference to an IesDictionaries.Sex entity, so reading it goes
            // through the same ToEntity conversion as the other references.
            return (IesDictionaries.Sex)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Sex"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Sex(IesDictionaries.Sex value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Sex"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Dictionary.ChangeReason.ChangeReasonEntry ChangeReason()
        {
            // The setter and getter both use the key "ChangeReason". A value written here is what
            // the getter converts back through ToEntity.
            return (Dictionary.ChangeReason.ChangeReasonEntry)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ChangeReason"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void ChangeReason(Dictionary.ChangeReason.ChangeReasonEntry value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ChangeReason"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CountryClassifiers.CountryClassifier CountryCode()
        {
            // CountryCode uses the key "Oksm", OldCountryCode uses "OOksm" and OldBirthCountryCode
            // uses "OBOksm". These are three distinct fields of the same CountryClassifier type,
            // so setting one leaves the others unchanged.
            return (CountryClassifiers.CountryClassifier)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Oksm"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void CountryCode(CountryClassifiers.CountryClassifier value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Oksm"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Address.AddressEntity AddressGeneral()
        {
            // AddressGeneral ("ADDRES_G") and AddressPostal ("ADDRES_P") hold separate
            // AddressEntity references. Writing one does not copy it into the other, even when
            // EqualAddresses is set.
            return (Address.AddressEntity)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ADDRES_G"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void AddressGeneral(Address.AddressEntity value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ADDRES_G"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Address.AddressEntity AddressPostal()
        {
            return (Address.AddressEntity)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ADDRES_P"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void AddressPostal(Address.AddressEntity value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ADDRES_P"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public PolicyContracts.PolicyContract PolicyContract()
        {
            // Reads the "PolicyContract" reference. This is separate from the Policy and
            // LinkedPolicy fields, which use other entity types.
            return (PolicyContracts.PolicyContract)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PolicyContract"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void PolicyContract(PolicyContracts.PolicyContract value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PolicyContract"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Documents2.Document Document()
        {
            // Document, OldDocument, PriorDocument and ForeignDocument all hold
            // Documents2.Document references under their own keys. Each pair of accessors touches
            // only its own field.
            return (Documents2.Document)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Document"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Document(Documents2.Document value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Document"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Documents2.Document OldDocument()
        {
            return (Documents2.Document)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"OldDocument"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void OldDocument(Documents2.Document value)
        {
            // Writes only the "OldDocument" field. Nothing here moves the current Document into
            // it, so any such shift has to be done by the caller.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"OldDocument"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Documents2.Document PriorDocument()
        {
            return (Documents2.Document)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrDocument"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void PriorDocument(Documents2.Document value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"PrDocument"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CountryClassifiers.CountryClassifier OldCountryCode()
        {
            return (CountryClassifiers.CountryClassifier)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"OOksm"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void OldCountryCode(CountryClassifiers.CountryClassifier value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"OOksm"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public CountryClassifiers.CountryClassifier OldBirthCountryCode()
        {
            return (CountryClassifiers.CountryClassifier)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"OBOksm"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void OldBirthCountryCode(CountryClassifiers.CountryClassifier value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"OBOksm"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public HealthInsurer.Registry.SmoRecord SmoCode()
        {
            // SmoCode reads the key "SMO" and returns a HealthInsurer.Registry.SmoRecord entity,
            // not a code value.
            return (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"SMO"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SmoCode(HealthInsurer.Registry.SmoRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"SMO"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public SocialStatuses.SocialStatus SocialStatus()
        {
            return (SocialStatuses.SocialStatus)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"SocialStatus"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void SocialStatus(SocialStatuses.SocialStatus value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"SocialStatus"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Branches.Branch Branch()
        {
            return (Branches.Branch)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Branch"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Branch(Branches.Branch value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Branch"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Documents2.Document ForeignDocument()
        {
            return (Documents2.Document)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ForeignDocument"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void ForeignDocument(Documents2.Document value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ForeignDocument"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Accounts.User Users()
        {
            // The key and the method name are both "Users", but the value is cast to a single
            // Accounts.User entity.
            return (Accounts.User)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Users"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Users(Accounts.User value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Users"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public IssuingPoints.IssuingPoint IssuingPoint()
        {
            return (IssuingPoints.IssuingPoint)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"IssuingPoint"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void IssuingPoint(IssuingPoints.IssuingPoint value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"IssuingPoint"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Staff.Worker Worker()
        {
            // Worker and Users are separate references. This class does not derive one from the
            // other.
            return (Staff.Worker)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Worker"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Worker(Staff.Worker value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Worker"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Categories.CategoryRecord Category()
        {
            return (Categories.CategoryRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Category"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Category(Categories.CategoryRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Category"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public App.IssueType.IssueType2 IssueType()
        {
            // The returned type is App.IssueType.IssueType2, which differs from the method name.
            // Setters must pass that type.
            return (App.IssueType.IssueType2)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"IssueType"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void IssueType(App.IssueType.IssueType2 value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"IssueType"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public App.InsurancePolicy.InsurancePolicyRecord LinkedPolicy()
        {
            // LinkedPolicy returns App.InsurancePolicy.InsurancePolicyRecord, which is a different
            // type and field from Policy. The two are not kept in sync.
            return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"LinkedPolicy"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void LinkedPolicy(App.InsurancePolicy.InsurancePolicyRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"LinkedPolicy"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public ChangeTypes.ChangeType ChangeType()
        {
            return (ChangeTypes.ChangeType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ChangeType"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void ChangeType(ChangeTypes.ChangeType value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"ChangeType"), value);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public Changesets.ChangesetValue Changeset()
        {
            // Changeset is the last reference pair. Like the rest, its getter converts through
            // ToEntity and its setter writes through ValueWriter.
            return (Changesets.ChangesetValue)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Changeset"));
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Changeset(Changesets.ChangesetValue value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), @"Changeset"), value);
        }

        /// <summary>
        /// With no session, the record is built through Runtime2.EntityFactory.Create. With a
        /// session, it goes through Runtime2.EntityLoader.Create. The flag f is passed on in both
        /// cases. Create() with no arguments resolves to this overload with f = true, because the
        /// object overload requires f.
        /// </summary>
        public static InsuredPolicyHistory Create(bool f = true, Domain.Session s = default)
        {
            // A null session, which is also the default when s is omitted, selects the
            // session-free branch.
            if (s == null)
            return (InsuredPolicyHistory)Runtime2.EntityFactory.Create(@"IES.INSURED_POLICY_HISTORY", f);
            return (InsuredPolicyHistory)Runtime2.EntityLoader.Create(s, @"IES.INSURED_POLICY_HISTORY", f);
        }

        /// <summary>
        /// Takes a key-like value as object. A call such as Create(42) binds here, while
        /// Create(true) binds to the bool overload, because the exact bool match beats the
        /// conversion to object.
        /// </summary>
        public static InsuredPolicyHistory Create(object f, Domain.Session s = default)
        {
            // Without a session the record comes from Runtime2.EntityCreator.Load. With a session,
            // Runtime2.EntityFinder.Find looks it up within that session. Both paths use the same
            // data name.
            if (s == null)
                return (InsuredPolicyHistory)Runtime2.EntityCreator.Load("IES.INSURED_POLICY_HISTORY", f);
            return (InsuredPolicyHistory)Runtime2.EntityFinder.Find(s, "IES.INSURED_POLICY_HISTORY", f);
        }

    /// <summary>
    /// Runs once before the type is first used. It fills the static field-name members, one for
    /// each accessor key.
    /// </summary>
    static InsuredPolicyHistory()
    {
        // Each string here must match, character for character, the key used by the matching
        // accessor above.
        insuredPolicyIdProperty = new FieldNames.FieldName(@"InsuredPolicyID");
        dateBeginProperty = new FieldNames.FieldName(@"DateBegin");
        dateEndProperty = new FieldNames.FieldName(@"DateEnd");
        dateStopProperty = new FieldNames.FieldName(@"DateStop");
        blankNumberProperty = new FieldNames.FieldName(@"BlankNumber");
        lastNameProperty = new FieldNames.FieldName(@"LastName");
        firstNameProperty = new FieldNames.FieldName(@"FirstName");
        patronymicProperty = new FieldNames.FieldName(@"Patronymic");
        // "Birhday" matches the key Birthday() reads. "PrBirhday" below matches PriorBirthday().
        birthdayProperty = new FieldNames.FieldName(@"Birhday");
        fioProperty = new FieldNames.FieldName(@"FIO");
        priorLastNameProperty = new FieldNames.FieldName(@"PrLastName");
        priorFirstNameProperty = new FieldNames.FieldName(@"PrFirstName");
        priorPatronymicProperty = new FieldNames.FieldName(@"PrPatronymic");
        editDateProperty = new FieldNames.FieldName(@"EditDate");
        commentProperty = new FieldNames.FieldName(@"COMMENT");
        isReturnProperty = new FieldNames.FieldName(@"IsReturn");
        equalAddressesProperty = new FieldNames.FieldName(@"EqualAddresses");
        photoProperty = new FieldNames.FieldName(@"Photo");
        signatureProperty = new FieldNames.FieldName(@"Signat");
        bomjProperty = new FieldNames.FieldName(@"BOMJ");
        priorAddressProperty = new FieldNames.FieldName(@"PrAddress");
        priorBirthdayProperty = new FieldNames.FieldName(@"PrBirhday");
        // "MR" is the key Title() reads.
        titleProperty = new FieldNames.FieldName(@"MR");
        historyIdProperty = new FieldNames.FieldName(@"HistoryID");
        erpProperty = new FieldNames.FieldName(@"ERP");
        insuredPolicyTypeProperty = new FieldNames.FieldName(@"InsuredPolicyType");
        currentStateProperty = new FieldNames.FieldName(@"CurrentState");
        gosznakStatusProperty = new FieldNames.FieldName(@"GosznakStatus");
        priorTypeProperty = new FieldNames.FieldName(@"PrType");
        dostProperty = new FieldNames.FieldName(@"DOST");
        // From here on the names belong to the reference fields, the ones that have both a getter
        // and a setter. "Insured" is the key behind InsuredPerson().
        insuredPersonProperty = new FieldNames.FieldName(@"Insured");
        policyProperty = new FieldNames.FieldName(@"Policy");
        sexProperty = new FieldNames.FieldName(@"Sex");
        changeReasonProperty = new FieldNames.FieldName(@"ChangeReason");
        // "Oksm", "OOksm" and "OBOksm" must stay distinct, because three different accessor pairs
        // use them.
        countryCodeProperty = new FieldNames.FieldName(@"Oksm");
        addressGeneralProperty = new FieldNames.FieldName(@"ADDRES_G");
        addressPostalProperty = new FieldNames.FieldName(@"ADDRES_P");
        policyContractProperty = new FieldNames.FieldName(@"PolicyContract");
        documentProperty = new FieldNames.FieldName(@"Document");
        oldDocumentProperty = new FieldNames.FieldName(@"OldDocument");
        priorDocumentProperty = new FieldNames.FieldName(@"PrDocument");
        oldCountryCodeProperty = new FieldNames.FieldName(@"OOksm");
        oldBirthCountryCodeProperty = new FieldNames.FieldName(@"OBOksm");
        smoCodeProperty = new FieldNames.FieldName(@"SMO");
        socialStatusProperty = new FieldNames.FieldName(@"SocialStatus");
        branchProperty = new FieldNames.FieldName(@"Branch");
        foreignDocumentProperty = new FieldNames.FieldName(@"ForeignDocument");
        usersProperty = new FieldNames.FieldName(@"Users");
        issuingPointProperty = new FieldNames.FieldName(@"IssuingPoint");
        workerProperty = new FieldNames.FieldName(@"Worker");
        categoryProperty = new FieldNames.FieldName(@"Category");
        issueTypeProperty = new FieldNames.FieldName(@"IssueType");
        linkedPolicyProperty = new FieldNames.FieldName(@"LinkedPolicy");
        changeTypeProperty = new FieldNames.FieldName(@"ChangeType");
        // "Changeset" is the last key. Adding a new accessor means adding its FieldName here with
        // the same string.
        changesetProperty = new FieldNames.FieldName(@"Changeset");
    }
}

}
