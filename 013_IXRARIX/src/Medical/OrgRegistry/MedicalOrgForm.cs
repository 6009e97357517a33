/*
 * Wraps one record of the IES.F003_MO entity, a registry entry for a medical organisation, in
 * typed accessors over the generic persistent-object base. Scalar, flag and code columns are read
 * through GetObject under their column keys. Classifier references are read and written through
 * GetClassifier and SetClassifier, and child collections are exposed as EntityCollection. Two
 * computed fields, Conract and MoCapitaTariff, are filled on request by ResolveRecordByDate: it
 * picks the contract or capita tariff in force on a date that GetParameterDate takes from the
 * field's first parameter, or today. The IsActive value is also decoded bit by bit into seven
 * boolean status properties.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using IesMedicalTerms;
using RajonRts;
using Ies.MoTypes;
using Ies.Departments;
using Ies.CapitaTariffs;
using Ies.Okopf;
using LpuContracts;
#pragma warning disable 1591

namespace Medical.OrgRegistry
{
    #region Типизированный класс

    #region Класс оболочка для конкретной сущности F003_MO

    /// <summary>
    /// Typed wrapper around the IES.F003_MO entity. The public constructor, CreateInstance and both
    /// Create overloads all pass the same entity name, so renaming it means changing every one of
    /// those literals together. All data lives in the base object and is reached by column key; the
    /// class itself holds no instance fields.
    /// </summary>
    [Serializable]
    public class MedicalOrgForm : PersistentObjectBase
    {

        #region Имена полей

        /// <summary>
        /// These static FieldName objects carry the same keys that the property getters below pass
        /// as string literals. The getters do not read these fields, so when a column key changes,
        /// both the field and the matching literal must change or they will drift apart.
        /// </summary>
        public static readonly FieldName OkatoCodeColumn = new FieldName("TF_OKATO");
        public static readonly FieldName McodCodeColumn = new FieldName("MCOD");
        public static readonly FieldName ShortNameColumn = new FieldName("NAM_MOP");
        public static readonly FieldName FullNameColumn = new FieldName("NAM_MOK");
        public static readonly FieldName InnColumn = new FieldName("INN");
        public static readonly FieldName OgrnColumn = new FieldName("OGRN");
        public static readonly FieldName KppColumn = new FieldName("KPP");
        public static readonly FieldName JuridicalIndexColumn = new FieldName("INDEX_J");
        public static readonly FieldName JuridicalAddressColumn = new FieldName("ADDR_J");
        public static readonly FieldName HeadLastNameColumn = new FieldName("FAM_RUK");
        public static readonly FieldName HeadFirstNameColumn = new FieldName("IM_RUK");
        public static readonly FieldName HeadMiddleNameColumn = new FieldName("OT_RUK");
        public static readonly FieldName PhoneColumn = new FieldName("PHONE");
        public static readonly FieldName FaxColumn = new FieldName("FAX");
        public static readonly FieldName EmailColumn = new FieldName("E_MAIL");
        public static readonly FieldName ContactMpColumn = new FieldName("MP");
        public static readonly FieldName WebsiteColumn = new FieldName("WWW");
        public static readonly FieldName BeginDateColumn = new FieldName("D_BEGIN");
        public static readonly FieldName EndDateColumn = new FieldName("D_END");
        public static readonly FieldName AlternateNameColumn = new FieldName("NAME_E");
        public static readonly FieldName DuvedDateColumn = new FieldName("DUVED");
        public static readonly FieldName EditDateColumn = new FieldName("D_EDIT");
        public static readonly FieldName IsActiveColumn = new FieldName("IsActive");
        public static readonly FieldName ShortFullNameDativeColumn = new FieldName("ShortFIODative");
        public static readonly FieldName MoNumberColumn = new FieldName("MO_NUMBER");
        public static readonly FieldName IsFondHolderColumn = new FieldName("IsFondHolder");
        public static readonly FieldName IsUsingDigitalSignatureColumn = new FieldName("IsUsingDigitalSignature");
        public static readonly FieldName IsSelfMtrColumn = new FieldName("IsSelfMtr");
        public static readonly FieldName OrganizationColumn = new FieldName("ORG");
        public static readonly FieldName HolidaysColumn = new FieldName("Holidays");
        public static readonly FieldName OkopfColumn = new FieldName("OKOPF");
        public static readonly FieldName DepartmentalAffiliationColumn = new FieldName("VEDPRI");
        public static readonly FieldName MoTypeColumn = new FieldName("MoType");
        public static readonly FieldName DistrictColumn = new FieldName("Rajonrt");
        public static readonly FieldName MedicalTermsColumn = new FieldName("V006MedicalTerms");
        public static readonly FieldName MoLicensesColumn = new FieldName("MoLicenses");
        public static readonly FieldName LpuContractsColumn = new FieldName("LpuContracts");
        public static readonly FieldName MoUserMappingsColumn = new FieldName("MoUserMappings");
        public static readonly FieldName MoDepartmentsColumn = new FieldName("MoDepartments");
        public static readonly FieldName MoServicesColumn = new FieldName("MoServices");
        public static readonly FieldName MoCapitaTariffsColumn = new FieldName("MoCapitaTariffs");
        public static readonly FieldName MoServiceProfilesColumn = new FieldName("MoServiceProfiles");
        public static readonly FieldName MoDateTypesColumn = new FieldName("MoDateTypes");
        public static readonly FieldName MoMedicalTypesColumn = new FieldName("MoMedicalTypes");
        /// <summary>
        /// The key Conract is matched letter for letter by the case label in ResolveRecordByDate.
        /// Changing the spelling in only one place sends the field to the base handler instead of
        /// the contract lookup.
        /// </summary>
        public static readonly FieldName ContractColumn = new FieldName("Conract");
        /// <summary>
        /// Matched by the MoCapitaTariff case label in ResolveRecordByDate, which fills this field
        /// with the tariff chosen by date.
        /// </summary>
        public static readonly FieldName MoCapitaTariffColumn = new FieldName("MoCapitaTariff");

        #endregion Имена полей


        #region Конструкторы
        // Конструкторы

        public MedicalOrgForm(): base("IES.F003_MO") { }

		#region Сериализация
        
        /// <summary>
        /// Lets a derived class bind the wrapper to a different entity name than IES.F003_MO.
        /// </summary>
        protected MedicalOrgForm(string DataName) : base(DataName) { }

        /// <summary>
        /// Binds the wrapper to an existing record given its definition, session and primary key
        /// value; CreateInstance uses this constructor to materialise loaded rows.
        /// </summary>
        protected MedicalOrgForm(
            ObjectDefinition Object, Session a, object pkValue) : base(Object, a, pkValue) { }

        /// <summary>
        /// Конструктор сериализации.
        /// </summary>
        protected MedicalOrgForm(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion Сериализация
        
        #endregion Конструкторы


		#region Переопределенные методы CreateInstance, CreateCopy

        /// <summary>
        /// Factory override through which the base class creates instances for rows it loads, so
        /// rows of this entity come back typed as MedicalOrgForm rather than as the base type.
        /// </summary>
        protected override EntityInstance CreateInstance(
            ObjectDefinition Object, Session a, object PKValue)
        //-------------------------------------------------------------------
        {
            // Forwards all three arguments unchanged to the protected record-binding constructor.
            return new MedicalOrgForm(Object, a, PKValue);
        } // CreateInstance

        /// <summary>
        /// Builds the copy from whatever GetSObject returns, through the single-argument
        /// constructor, so the copy is again a MedicalOrgForm.
        /// </summary>
        protected override EntityInstance CreateCopy()
        //------------------------------------------
        {
            return new MedicalOrgForm(this.GetSObject());
        } // CreateCopy
        #endregion


		#region Методы для доступа к атрибутам (ссылочным и обычным), ролям и обратным ролям


        /// <summary>
        /// Код ОКАТО территориального фонда.
        /// </summary>
        public TextValue OkatoCode
        {
            // Each scalar getter reads the stored value under its column key and casts it. If the
            // stored object is not of the cast type, the cast throws InvalidCastException.
            get { return (TextValue)GetObject("TF_OKATO") ; }
        } // OkatoCode


        /// <summary>
        /// Код МО.
        /// </summary>
        public TextValue McodCode
        {
            get { return (TextValue)GetObject("MCOD") ; }
        } // McodCode

        /// <summary>
        /// Наименование МО (NAM_MOP).
        /// </summary>
        public TextValue ShortName 
        { 
            get { return (TextValue)GetObject("NAM_MOP"); }
        } // ShortName


        /// <summary>
        /// Наименование МО (NAM_MOK).
        /// </summary>
        public TextValue FullName 
        { 
            get { return (TextValue)GetObject("NAM_MOK"); }
        } // FullName


        /// <summary>
        /// ИНН.
        /// </summary>
        public TextValue Inn 
        { 
            get { return (TextValue)GetObject("INN"); }
        } // Inn


        /// <summary>
        /// ОГРН.
        /// </summary>
        public TextValue Ogrn 
        { 
            get { return (TextValue)GetObject("OGRN"); }
        } // Ogrn


        /// <summary>
        /// КПП.
        /// </summary>
        public TextValue Kpp 
        { 
            get { return (TextValue)GetObject("KPP"); }
        } // Kpp


        /// <summary>
        /// Индекс юридического адреса.
        /// </summary>
        public TextValue JuridicalIndex 
        { 
            get { return (TextValue)GetObject("INDEX_J"); }
        } // JuridicalIndex


        /// <summary>
        /// Адрес юридический.
        /// </summary>
        public TextValue JuridicalAddress 
        { 
            get { return (TextValue)GetObject("ADDR_J"); }
        } // JuridicalAddress


        /// <summary>
        /// Фамилия руководителя.
        /// </summary>
        public TextValue HeadLastName 
        { 
            get { return (TextValue)GetObject("FAM_RUK"); }
        } // HeadLastName


        /// <summary>
        /// Имя руководителя.
        /// </summary>
        public TextValue HeadFirstName 
        { 
            get { return (TextValue)GetObject("IM_RUK"); }
        } // HeadFirstName


        /// <summary>
        /// Отчество руководителя.
        /// </summary>
        public TextValue HeadMiddleName 
        { 
            get { return (TextValue)GetObject("OT_RUK"); }
        } // HeadMiddleName


        /// <summary>
        /// Телефон.
        /// </summary>
        public TextValue Phone 
        { 
            get { return (TextValue)GetObject("PHONE"); }
        } // Phone


        /// <summary>
        /// Факс.
        /// </summary>
        public TextValue Fax 
        { 
            get { return (TextValue)GetObject("FAX"); }
        } // Fax


        /// <summary>
        /// E-mail организации.
        /// </summary>
        public TextValue Email 
        { 
            get { return (TextValue)GetObject("E_MAIL"); }
        } // Email


        /// <summary>
        /// Значение поля MP.
        /// </summary>
        public TextValue ContactMp
        {
            // Returns the raw MP column value as text; the code gives no further meaning to it.
            get { return (TextValue)GetObject("MP") ; }
        } // ContactMp


        /// <summary>
        /// Адрес в сети интернет.
        /// </summary>
        public TextValue Website 
        { 
            get { return (TextValue)GetObject("WWW"); }
        } // Website


        /// <summary>
        /// Дата открытия.
        /// </summary>
        public DateValue BeginDate 
        { 
            // Date columns are returned as DateValue wrappers rather than DateTime, so a caller
            // must check IsNull before reading Value.
            get { return (DateValue)GetObject("D_BEGIN"); }
        } // BeginDate


        /// <summary>
        /// Дата закрытия.
        /// </summary>
        public DateValue EndDate 
        { 
            get { return (DateValue)GetObject("D_END"); }
        } // EndDate


        /// <summary>
        /// Дополнительное наименование организации (NAME_E).
        /// </summary>
        public TextValue AlternateName 
        { 
            get { return (TextValue)GetObject("NAME_E"); }
        } // AlternateName


        /// <summary>
        /// Дата DUVED.
        /// </summary>
        public DateValue DuvedDate 
        { 
            get { return (DateValue)GetObject("DUVED"); }
        } // DuvedDate


        /// <summary>
        /// Дата последнего редактирования.
        /// </summary>
        public DateValue EditDate 
        { 
            get { return (DateValue)GetObject("D_EDIT"); }
        } // EditDate


        /// <summary>
        /// Флаг действующих записей.
        /// </summary>
        public FlagValue IsActive 
        { 
            // The status flags below convert this value to a 64-bit integer and test single bits,
            // so the stored value is treated as a bit mask, not just true or false.
            get { return (FlagValue)GetObject("IsActive"); }
        } //IsActive


        /// <summary>
        /// ФИО в дательном падеже сокращенное.
        /// </summary>
        public TextValue ShortFullNameDative 
        { 
            get { return (TextValue)GetObject("ShortFIODative"); }
        } // ShortFullNameDative


        /// <summary>
        /// Номер МО.
        /// </summary>
        public TextValue MoNumber 
        { 
            get { return (TextValue)GetObject("MO_NUMBER"); }
        } // MoNumber

        /// <summary>
        /// МО является фондодержателем.
        /// </summary>
        public FlagValue IsFondHolder 
        { 
            get { return (FlagValue)GetObject("IsFondHolder"); }
        } //IsFondHolder


        /// <summary>
        /// Признак использования электронной подписи.
        /// </summary>
        public FlagValue IsUsingDigitalSignature 
        { 
            get { return (FlagValue)GetObject("IsUsingDigitalSignature"); }
        } //IsUsingDigitalSignature


        /// <summary>
        /// Признак МО пользователя системы.
        /// </summary>
        public FlagValue IsSelfMtr 
        { 
            get { return (FlagValue)GetObject("IsSelfMtr"); }
        } //IsSelfMtr



        /// <summary>
        /// Тип организации.
        /// </summary>
        public CodeValue Organization
        {
            // ORG is read as a code value; unlike the classifier properties, this property has no
            // setter.
            get { return (CodeValue)GetObject("ORG") ; }
        } // Organization

        /// <summary>
        /// Праздничные дни.
        /// </summary>
        public CodeValue Holidays
        {
            get { return (CodeValue)GetObject("Holidays") ; }
        } // Holidays

        /// <summary>
        /// Организационно-правовая форма.
        /// </summary>
        public OkopfEntity Okopf
        {
            // Classifier references are read through GetClassifier and cast to the classifier
            // entity type. A value of another type under this key throws InvalidCastException.
            get { return (OkopfEntity)GetClassifier("OKOPF"); }
            // Writing goes through SetClassifier under the same key that the getter reads, so the
            // two must stay identical.
            set { SetClassifier("OKOPF", value); }
        } // Okopf
        
        /// <summary>
        /// Ведомственная принадлежность.
        /// </summary>
        public DepartmentEntity DepartmentalAffiliation
        {
            get { return (DepartmentEntity)GetClassifier("VEDPRI"); }
            set { SetClassifier("VEDPRI", value); }
        } // DepartmentalAffiliation
        
        /// <summary>
        /// Район.
        /// </summary>
        public RajonRt District
        {
            get { return (RajonRt)GetClassifier("Rajonrt"); }
            set { SetClassifier("Rajonrt", value); }
        } // District
        
        /// <summary>
        /// Медицинские термины.
        /// </summary>
        public MedicalTerm MedicalTerms
        {
            get { return (MedicalTerm)GetClassifier("V006MedicalTerms"); }
            set { SetClassifier("V006MedicalTerms", value); }
        } // MedicalTerms


        /// <summary>
        /// Лицензии МО.
        /// </summary>
        public EntityCollection MoLicenses
        {
            // Child collections are read only; items are added to or removed from the returned
            // collection rather than by replacing it.
            get { return (EntityCollection)GetObject("MoLicenses") ; }
        } // MoLicenses

        /// <summary>
        /// Договоры с МО.
        /// </summary>
        public EntityCollection LpuContracts
        {
            // Searched by ResolveRecordByDate for the contract in force on a date; that method
            // also sorts this collection before scanning it.
            get { return (EntityCollection)GetObject("LpuContracts") ; }
        } // LpuContracts

        /// <summary>
        /// Сопоставления пользователей МО.
        /// </summary>
        public EntityCollection MoUserMappings
        {
            get { return (EntityCollection)GetObject("MoUserMappings") ; }
        } // MoUserMappings

        /// <summary>
        /// Подразделения МО.
        /// </summary>
        public EntityCollection MoDepartments
        {
            get { return (EntityCollection)GetObject("MoDepartments") ; }
        } // MoDepartments

        /// <summary>
        /// Услуги МО.
        /// </summary>
        public EntityCollection MoServices
        {
            get { return (EntityCollection)GetObject("MoServices") ; }
        } // MoServices

        /// <summary>
        /// Тарифы подушевого финансирования МО.
        /// </summary>
        public EntityCollection MoCapitaTariffs
        {
            // Sorted and scanned by ResolveRecordByDate to pick the tariff whose begin date is on
            // or before a given date.
            get { return (EntityCollection)GetObject("MoCapitaTariffs") ; }
        } // MoCapitaTariffs

        /// <summary>
        /// Профили услуг МО.
        /// </summary>
        public EntityCollection MoServiceProfiles
        {
            get { return (EntityCollection)GetObject("MoServiceProfiles") ; }
        } // MoServiceProfiles

        /// <summary>
        /// Типы дат МО.
        /// </summary>
        public EntityCollection MoDateTypes
        {
            get { return (EntityCollection)GetObject("MoDateTypes") ; }
        } // MoDateTypes

        /// <summary>
        /// Параметры оказания медицинской помощи по МО.
        /// </summary>
        public EntityCollection MoMedicalTypes
        {
            get { return (EntityCollection)GetObject("MoMedicalTypes") ; }
        } // MoMedicalTypes

        #endregion Методы для доступа к атрибутам (ссылочным и обычным), ролям и обратным ролям


        #region Создание и инициализация объекта класса F_003_MO

        /// <summary>
        /// Создает новый объект класса F_003_MO.
        /// </summary>
        /// <returns>Новый созданный объект класса F_003_MO.</returns>
        public static MedicalOrgForm Create(bool f = true, Session s = null)
        {
            // With no session, the new record is created through the static EntityInstance.New.
            // Otherwise the session creates it, so the record belongs to that session. The flag is
            // passed through unchanged in both paths.
            if (s == null)
                return (MedicalOrgForm)EntityInstance.New("IES.F003_MO", f);
            return (MedicalOrgForm)s.NewObject("IES.F003_MO", f);
        } // Create

        /// <summary>
        /// Получить объект класса F_003_MO по его идентификатору.
        /// </summary>
        /// <param name="pkValue">Идентификатор.</param>
        /// <returns>Объект класса F_003_MO с заданным идентификатором.</returns>
        public static MedicalOrgForm Create(object pkValue, Session s = null)
        {
            // Looks up an existing record by primary key, either statically or through the given
            // session. Because the key parameter is object, an int or string key binds here, while
            // a bool argument binds to the creating overload above.
            if (s == null)
                return (MedicalOrgForm)EntityInstance.Get("IES.F003_MO", pkValue);
            return (MedicalOrgForm)s.Get("IES.F003_MO", pkValue);
        } // Create

        #endregion Создание и инициализация объекта класса F_003_MO


        /// <summary>
        /// Тип МО.
        /// </summary>
        public MoType MoType
        {
            // The organisation type classifier, read and written under the MoType key through the
            // same classifier mechanism as the properties above.
            get { return (MoType)GetClassifier("MoType"); }
            set { SetClassifier("MoType", value); }
        } // MoType


        #region  Значения свойства IsActive в бинарном представлении

        /// <summary>
        /// Each StatusFlag property converts IsActive to a long and tests one bit. For example, a
        /// stored value of 5 (binary 101) makes StatusFlagOne and StatusFlagFour true and
        /// StatusFlagTwo false. Each getter rereads IsActive, so a change to the record shows up on
        /// the next read.
        /// </summary>
        public bool StatusFlagOne  
        {
            get { return ((Convert.ToInt64(IsActive) & 0x01) > 0); }
        } // StatusFlagOne

		/// <summary>
		/// Tests the bit with value 2. The masked result can only be 0 or the mask, so the check
		/// for greater than zero behaves the same as a check for not equal to zero.
		/// </summary>
		public bool StatusFlagTwo  
        {
            get { return ((Convert.ToInt64(IsActive) & 0x02) > 0); }
        } // StatusFlagTwo

		public bool StatusFlagFour  
        {
            get { return ((Convert.ToInt64(IsActive) & 0x04) > 0); }
        } // StatusFlagFour

		public bool StatusFlagEight  
        {
            get { return ((Convert.ToInt64(IsActive) & 0x08) > 0); }
        } // StatusFlagEight

		public bool StatusFlagSixteen  
        {
            get { return ((Convert.ToInt64(IsActive) & 0x10) > 0); }
        } // StatusFlagSixteen

		/// <summary>
		/// Tests the bit with value 32. Together the seven properties cover bits 0 through 6, and
		/// higher bits of IsActive are not exposed here.
		/// </summary>
		public bool StatusFlagThirtyTwo  
        {
            get { return ((Convert.ToInt64(IsActive) & 0x20) > 0); }
        } // StatusFlagThirtyTwo

		/// <summary>
		/// Tests the bit with value 64, the highest bit decoded; a stored value of 64 or more still
		/// sets only the bits its binary form contains.
		/// </summary>
		public bool StatusFlagSixtyFour  
        {
            get { return ((Convert.ToInt64(IsActive) & 0x40) > 0); }
        } // StatusFlagSixtyFour

		#endregion  Значения свойства IsActive в бинарном представлении

        /// <summary>
        /// Создает результат базовой реализации и добавляет в него поле Holidays.
        /// </summary>
        /// <returns>Созданный объект класса ValidationResult.</returns>
        public override ValidationResult CreateChildCollection(ValidationContext f)
        {
            // Starts from the collection that the base class builds, so every entry the base adds
            // is kept.
            ValidationResult s = base.CreateChildCollection(f);
            // Adds the Holidays column on top of the base entries, so validation also covers the
            // holiday data.
            s.AddAll(HolidaysColumn);
            return s;
        } // CreateChildCollection

        /// <summary>
        /// Добавляет команду создания новой записи МО.
        /// </summary>
        public override void AddNewFormCommand(ChangeContext context, EntityInstance owner, string name, ChangeInfo info)
        {
            // Calls the base first, so any commands it adds come before the ones added here.
            base.AddNewFormCommand(context, owner, name, info);
            // Registers the Editable resource set with the context; the next line reads its menu
            // caption from the same Editable object.
            context.RegisterResources(EntityInstance.Editable);
            // Adds a menu entry at position 0, with the caption looked up under the key NewF003Mo
            // and an add icon taken from an embedded resource of the client assembly.
            context.AddMenu(0, EntityInstance.Editable.GetString("NewF003Mo"), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Add.ico");
        } // AddNewFormCommand

		/// <summary>
        /// Подбирает договор или тариф подушевого финансирования МО, действующий на дату из параметра.
        /// </summary>
        /// <param name="f">Заполняемое поле.</param>
        /// <param name="s">Параметры.</param>
        protected override void ResolveRecordByDate(FieldContext f, FieldName s)
        //------------------------------------------------------------------------------
        {
            // Dispatches on the name of the field being filled. Only Conract and MoCapitaTariff
            // are handled here, and every other field falls through to the base implementation.
            string an = f.Field.Name;
            switch (an)
            {
                case "Conract":
                //---------------------
                {
                    // Both cases get their reference date from the field's parameters, stripped of
                    // the time of day, or today when no usable parameter is given.
                    DateTime date = GetParameterDate(s);
                    // Starts as null, so if no contract covers the date, the field is set to null
                    // rather than left unchanged.
                    LpuContract contract = null;
                    // Sorts the contracts collection itself by begin date before the scan, and the
                    // loop relies on that order to decide which match wins.
                    LpuContracts.Sort(new FilterSet(new ParameterValue[] { LpuContract.dateBeginColumn }));
                    // Scans every contract without stopping early, so when several cover the date,
                    // the last one in sort order wins. For example, if two open-ended contracts
                    // begin on day 1 and day 10 and the date is day 15, both match and the day 10
                    // one is kept.
                    foreach (LpuContract item in LpuContracts)
                    {
                        // The range check is inclusive at both ends: a contract covers the date if
                        // it begins on or before it and either has no end date or ends on or after
                        // it.
                        if (item.DateBegin.Value <= date
                            && (item.DateEnd.IsNull || item.DateEnd.Value >= date))
                            contract = item;
                    }
                    // Writes the chosen contract, or null, into the requested field.
                    f.Value = contract;
                    break;
                }

                // Chooses the capita tariff for the date. Unlike contracts, tariffs have no end
                // date check, so a tariff counts from its begin date onward.
                case "MoCapitaTariff":
                //---------------------------
                {
                    DateTime date = GetParameterDate(s);
                    // Stays null when every tariff begins after the date, and the field then
                    // receives null.
                    CapitaTariff tariff = null;
                    // Sorts the tariffs by begin date, with the true flag choosing the sort
                    // direction. The loop below takes the first match in that order, so the
                    // direction decides which eligible tariff is picked.
                    MoCapitaTariffs.Sort(new FilterSet(new ParameterValue[] { CapitaTariff.DateBeginColumn }), new bool[] { true });
                    // Unlike the contract loop, this one stops at the first tariff that begins on
                    // or before the date.
                    foreach (CapitaTariff item in MoCapitaTariffs)
                    {
                        if (item.DateBegin.Value <= date)
                        {
                            // Keeps the first eligible tariff and leaves the loop. Later items are
                            // never compared, even if they also begin on or before the date.
                            tariff = item;
                            break;
                        }
                    }
                    f.Value = tariff;
                    break;
                }

                // Any other field name is left to the base class, so its own date-based fields
                // keep working.
                default:
                //--------------------
                    base.ResolveRecordByDate(f, s);
                    break;
            } // switch
        } // ResolveRecordByDate

        /// <summary>
        /// Возвращает дату из первого параметра или текущую дату, если параметр не задан.
        /// </summary>
        private DateTime GetParameterDate(FieldName s)
        {
            // Defaults to today, which is used when there are no parameters, when the first
            // parameter evaluates to null, or when it evaluates to a null field value.
            DateTime date = DateTime.Today;
            // Only the first parameter is used; any further parameters are ignored.
            if (s.Count > 0)
            {
                // Evaluates the parameter against this record, so it can refer to one of the
                // record's own fields as well as to a plain value.
                object value = s[0].Evaluate(this, null);
                if (value != null)
                {
                    // A field value is unwrapped: a null field falls back to today, and a non-null
                    // field must be a DateValue or an ArgumentException is thrown.
                    if (value is FieldContext)
                    {
                        if (!((FieldContext)value).IsNull)
                        {
                            if (!(value is DateValue))
                                throw new ArgumentException("Параметр не является датой.");
                            date = ((DateValue)value).Value;
                        }
                    }
                    else
                        date = (DateTime)value;
                }
            }
            // Drops the time of day, so a parameter at 14:30 becomes midnight of that day, and the
            // range checks in ResolveRecordByDate compare whole days.
            return date.Date;
        } // GetParameterDate
    }

    #endregion Класс оболочка для конкретной сущности F003_MO
    #endregion Типизированный класс
}
