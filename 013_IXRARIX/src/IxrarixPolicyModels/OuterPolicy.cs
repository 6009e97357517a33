/*
 * Maps one policy record onto typed accessors for the policy series, number and dates, the insured
 * person's name, birth and death dates, identity document, registration address and contacts, plus
 * four reference fields. Every accessor passes a string literal and the entity returned by
 * Runtime2.EntityAccess.phc to Runtime2.FieldAccessor, then casts the result to the expected value
 * type. Plain fields have no setter in this class. The reference fields SMO, TIPPOL, SEX and
 * DOCTYPE also go through Runtime2.ValueConverter.ovy on read, and they are written through
 * Runtime2.ValueWriter. Instances come from the static Create and Wrap, or from the base class
 * through the CreateInstance and CreateCopy overrides.
 */
namespace IxrarixPolicyModels
{
    /// <summary>
    /// Persistent entity for an insurance policy issued outside this registry, stored under the
    /// data name "IXRARIX.OUTER_POLICY". It is marked serializable, so the protected serialization
    /// constructor must stay in step with the base class.
    /// </summary>
    [System.Serializable]
    public class OuterPolicy : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Each static key below wraps the same field-name literal that the matching accessor
        /// passes to the field accessor. For example, outerPolicyIdKey holds "OuterPolicyID", as
        /// OuterPolicyId does. The accessors never read these keys, so renaming a stored field
        /// means changing both the key and the literal in its accessor.
        /// </summary>
        public static FieldNames.FieldName outerPolicyIdKey = new FieldNames.FieldName("OuterPolicyID");
        public static FieldNames.FieldName spolisKey = new FieldNames.FieldName("SPOLIS");
        public static FieldNames.FieldName npolisKey = new FieldNames.FieldName("NPOLIS");
        /// <summary>
        /// The keys from here through deathDateKey mix dates and text: DBEG, DEND, DR and DDEATH
        /// are read as DateValue, while FAM, IM and OT are read as TextValue.
        /// </summary>
        public static FieldNames.FieldName startDateKey = new FieldNames.FieldName("DBEG");
        public static FieldNames.FieldName endDateKey = new FieldNames.FieldName("DEND");
        public static FieldNames.FieldName surnameKey = new FieldNames.FieldName("FAM");
        public static FieldNames.FieldName firstNameKey = new FieldNames.FieldName("IM");
        public static FieldNames.FieldName middleNameKey = new FieldNames.FieldName("OT");
        public static FieldNames.FieldName birthDateKey = new FieldNames.FieldName("DR");
        public static FieldNames.FieldName deathDateKey = new FieldNames.FieldName("DDEATH");
        /// <summary>
        /// The keys from snilsKey through emailKey all name text fields, except documentDateKey,
        /// whose accessor DocumentDate returns a DateValue.
        /// </summary>
        public static FieldNames.FieldName snilsKey = new FieldNames.FieldName("SS");
        public static FieldNames.FieldName documentSeriesKey = new FieldNames.FieldName("DOCSER");
        public static FieldNames.FieldName documentNumberKey = new FieldNames.FieldName("DOCNUM");
        public static FieldNames.FieldName documentDateKey = new FieldNames.FieldName("DOCDATE");
        public static FieldNames.FieldName documentIssuerKey = new FieldNames.FieldName("NAME_VP");
        public static FieldNames.FieldName regionOkatoKey = new FieldNames.FieldName("REGOKATO");
        public static FieldNames.FieldName registrationIndexKey = new FieldNames.FieldName("REGINDEX");
        public static FieldNames.FieldName registrationRegionKey = new FieldNames.FieldName("REGREGION");
        public static FieldNames.FieldName registrationDistrictKey = new FieldNames.FieldName("REGDISTRICT");
        public static FieldNames.FieldName registrationCityKey = new FieldNames.FieldName("REGCITY");
        public static FieldNames.FieldName registrationStreetKey = new FieldNames.FieldName("REGSTREET");
        public static FieldNames.FieldName registrationHouseKey = new FieldNames.FieldName("REGHOUSE");
        public static FieldNames.FieldName registrationBuildingKey = new FieldNames.FieldName("REGCORP");
        public static FieldNames.FieldName registrationFlatKey = new FieldNames.FieldName("REGFLAT");
        public static FieldNames.FieldName phoneKey = new FieldNames.FieldName("PHONE");
        public static FieldNames.FieldName emailKey = new FieldNames.FieldName("EMAIL");
        /// <summary>
        /// registrationStateKey names a code field that RegistrationState reads as a CodeValue of a
        /// different type from the one OuterPolicyId returns. Unlike the four keys that follow, it
        /// has no setter in this class.
        /// </summary>
        public static FieldNames.FieldName registrationStateKey = new FieldNames.FieldName("REGSTATE");
        /// <summary>
        /// The keys from smoKey to documentTypeKey name reference fields. Their accessors convert
        /// the raw field through Runtime2.ValueConverter.ovy before casting it to an entity type,
        /// and each one has a matching setter.
        /// </summary>
        public static FieldNames.FieldName smoKey = new FieldNames.FieldName("SMO");
        public static FieldNames.FieldName policyTypeKey = new FieldNames.FieldName("TIPPOL");
        public static FieldNames.FieldName sexKey = new FieldNames.FieldName("SEX");
        public static FieldNames.FieldName documentTypeKey = new FieldNames.FieldName("DOCTYPE");

        /// <summary>
        /// The public constructor always binds to "IXRARIX.OUTER_POLICY". The same literal appears
        /// in Create and Wrap, so all three must change together.
        /// </summary>
        public OuterPolicy() : base("IXRARIX.OUTER_POLICY") { }

        /// <summary>
        /// Accepts any data name. CreateCopy goes through this constructor, and a subclass can use
        /// it to bind a data name other than the one the public constructor uses.
        /// </summary>
        protected OuterPolicy(string DataName) : base(DataName) { }

        /// <summary>
        /// Binds the instance to an object definition, a session and a primary-key value; within
        /// this class only CreateInstance calls it.
        /// </summary>
        protected OuterPolicy(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Hands SerializationInfo and StreamingContext straight to the base. The static key fields
        /// are not instance state, so they take no part in serialization.
        /// </summary>
        protected OuterPolicy(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }


        /// <summary>
        /// Returns a new OuterPolicy built from the definition, session and key it is given, so an
        /// instance obtained through this hook carries this class's typed accessors rather than
        /// only the base type's members.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) => new OuterPolicy(f, s, ap);

        /// <summary>
        /// The only one-argument constructor takes a string, so whatever Runtime2.EntityHelper.osj
        /// returns for this instance becomes the copy's data name. No field values are passed in
        /// this call.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() => new OuterPolicy(Runtime2.EntityHelper.osj(this));

        /// <summary>
        /// Reads "OuterPolicyID" and casts it to CodeValue. As with every accessor here, a null
        /// from the field accessor passes through the cast as null, while an object of another type
        /// throws InvalidCastException.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue OuterPolicyId() => (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OuterPolicyID");

        /// <summary>
          /// Серия полиса ОМС
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Spolis() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SPOLIS");

        /// <summary>
          /// Номер полиса
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Npolis() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NPOLIS");

        /// <summary>
          /// Дата выдачи полиса
          /// </summary>
        public b48ed280d5714673a5a2285833469aac.DateValue StartDate() => (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DBEG");

        /// <summary>
          /// Дата окончания действия полиса
          /// </summary>
        public b48ed280d5714673a5a2285833469aac.DateValue EndDate() => (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DEND");

        /// <summary>
          /// Фамилия
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Surname() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FAM");

        /// <summary>
          /// Имя
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue FirstName() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IM");

        /// <summary>
          /// Отчество
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue MiddleName() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OT");

        /// <summary>
          /// Дата рождения
          /// </summary>
        public b48ed280d5714673a5a2285833469aac.DateValue BirthDate() => (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DR");

        /// <summary>
          /// Дата смерти застрахованного лица
          /// </summary>
        public b48ed280d5714673a5a2285833469aac.DateValue DeathDate() => (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DDEATH");

        /// <summary>
          /// СНИЛС
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Snils() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SS");

        /// <summary>
          /// Серия документа, удостоверяющего личность
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue DocumentSeries() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCSER");

        /// <summary>
          /// Номер документа, удостоверяющего личность
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue DocumentNumber() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCNUM");

        /// <summary>
          /// Дата выдачи документа, удостоверяющего личность
          /// </summary>
        public b48ed280d5714673a5a2285833469aac.DateValue DocumentDate() => (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCDATE");

        /// <summary>
          /// ФИО представителя
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue DocumentIssuer() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NAME_VP");

        /// <summary>
          /// Код ОКАТО субъекта РФ
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegionOkato() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGOKATO");

        /// <summary>
          /// Индекс места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationIndex() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGINDEX");

        /// <summary>
          /// Регион места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationRegion() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGREGION");

        /// <summary>
          /// Район места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationDistrict() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGDISTRICT");

        /// <summary>
          /// Город места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationCity() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGCITY");

        /// <summary>
          /// Улица места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationStreet() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGSTREET");

        /// <summary>
          /// Номер дома места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationHouse() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGHOUSE");

        /// <summary>
          /// Номер корпуса места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationBuilding() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGCORP");

        /// <summary>
          /// Номер квартиры места регистрации
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RegistrationFlat() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGFLAT");

        /// <summary>
          /// Телефон
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Phone() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PHONE");

        /// <summary>
          /// E-mail адрес
          /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue Email() => (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EMAIL");

        /// <summary>
          /// Государство регистрации
          /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue RegistrationState() => (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "REGSTATE");

        /// <summary>
          /// Страховая медицинская организация
          /// </summary>
        public HealthInsurer.Registry.SmoRecord InsuranceCompany()
        {
            // Unlike the text and date accessors, this one sends the raw field value through
            // Runtime2.ValueConverter.ovy first. The cast to SmoRecord therefore applies to what
            // ovy returns, not to the raw field value.
            return (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SMO"));
        }

        /// <summary>
        /// Setter paired with InsuranceCompany. Both use the literal "SMO"; if either literal
        /// changes alone, a value written here is no longer the one the getter reads.
        /// </summary>
        public void SetInsuranceCompany(HealthInsurer.Registry.SmoRecord value)
        {
            // Passes the field accessor's result for "SMO" and the new record to
            // Runtime2.ValueWriter, which performs the write. On this side nothing goes through
            // ovy.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SMO"), value);
        }

        /// <summary>
          /// Тип полиса
          /// </summary>
        public Ixrarix.OmsTypes.OmsTypeEntity PolicyType()
        {
            // Follows the same read path as InsuranceCompany, but on field "TIPPOL", with the
            // result of ovy cast to OmsTypeEntity.
            return (Ixrarix.OmsTypes.OmsTypeEntity)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TIPPOL"));
        }

        /// <summary>
        /// Writes into "TIPPOL", the same field that PolicyType reads and policyTypeKey names.
        /// </summary>
        public void SetPolicyType(Ixrarix.OmsTypes.OmsTypeEntity value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TIPPOL"), value);
        }

        /// <summary>
          /// Пол
          /// </summary>
        public IxrarixDictionaries.Sex Sex()
        {
            // Reads "SEX" through ovy and casts the result to the dictionary type Sex; as with the
            // other reference fields, a non-matching type throws InvalidCastException.
            return (IxrarixDictionaries.Sex)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SEX"));
        }

        /// <summary>
        /// Writes into "SEX", the field that Sex reads.
        /// </summary>
        public void SetSex(IxrarixDictionaries.Sex value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SEX"), value);
        }

        /// <summary>
          /// Тип документа, удостоверяющий личность
          /// </summary>
        public DocumentTypes.DocumentType DocumentType()
        {
            // Reads "DOCTYPE" through ovy and casts the result to DocumentType.
            return (DocumentTypes.DocumentType)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCTYPE"));
        }

        /// <summary>
        /// Writes into "DOCTYPE", the field that DocumentType reads and documentTypeKey names.
        /// </summary>
        public void SetDocumentType(DocumentTypes.DocumentType value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCTYPE"), value);
        }

        #region static

        /// <summary>
        /// With no session, the entity is built by Runtime2.EntityFactory from the data name alone;
        /// with a session, Runtime2.EntityLoader also receives the session. The flag f is passed
        /// unchanged and defaults to true. For example, Create() calls the factory with
        /// ("IXRARIX.OUTER_POLICY", true), while Create(false, session) calls the loader with
        /// (session, "IXRARIX.OUTER_POLICY", false). If the runtime returns anything other than an
        /// OuterPolicy, the cast throws InvalidCastException.
        /// </summary>
        public static OuterPolicy Create(bool f = true, Domain.Session s = null) => s == null ? (OuterPolicy)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.OUTER_POLICY", f) : (OuterPolicy)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.OUTER_POLICY", f);
        /// <summary>
        /// Passes the arbitrary object f, together with the data name, to
        /// Runtime2.EntityCreator.osz when no session is given, or to Runtime2.EntityFinder along
        /// with the session otherwise. The result is cast to OuterPolicy, as in Create.
        /// </summary>
        public static OuterPolicy Wrap(object f, Domain.Session s = null) => s == null ? (OuterPolicy)Runtime2.EntityCreator.osz("IXRARIX.OUTER_POLICY", f) : (OuterPolicy)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.OUTER_POLICY", f);
        #endregion
    }
}
