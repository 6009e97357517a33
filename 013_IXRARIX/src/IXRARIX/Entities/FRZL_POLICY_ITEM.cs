using System;

namespace IXRARIX.Entities
{
    [Serializable]
    public partial class FRZL_POLICY_ITEM : FRZL_RESPONSE_ITEM
    {
        #region Field

        /// <summary> Серия полиса </summary>
        public const string aPcySer = "PcySer";
        /// <summary> Номер полиса </summary>
        public const string aPcyNum = "PcyNum";
        /// <summary> ЕНП в расчетном </summary>
        public const string aEnpCalc = "EnpCalc";
        /// <summary> ЕНП действующий </summary>
        public const string aENP = "ENP";
        /// <summary> Начало срока действия полиса (рабочий) </summary>
        public const string apcyDateB = "pcyDateB";
        /// <summary> Конец срока действия полиса (рабочий) </summary>
        public const string apcyDateE = "pcyDateE";
        /// <summary> Срок действия временного свидетельства (рабочий) </summary>
        public const string apcyDateH = "pcyDateH";
        /// <summary> Конец срока действия полиса (переданный) </summary>
        public const string apcyDateT = "pcyDateT";
        /// <summary> Дата окончания срока действия полиса/временного свидетельства, ЕНП </summary>
        public const string apcyDateEnpCalc = "pcyDateEnpCalc";
        /// <summary> Дата окончания действия полиса </summary>
        public const string aPcyDatePr = "PcyDatePr";
        /// <summary> Вид полиса </summary>
        public const string aPcyType = "PcyType";
        /// <summary> ОКАТО </summary>
        public const string aOkato = "Okato";
        /// <summary> Полное наименование СМО </summary>
        public const string aInsurName = "InsurName";
        /// <summary> Сокращенное наименование СМО </summary>
        public const string aInsurfName = "InsurfName";
        /// <summary> ОГРН СМО </summary>
        public const string aInsurOgrn = "InsurOgrn";
        /// <summary> ОГРН подчиненной СМО </summary>
        public const string aInsurfOgrn = "InsurfOgrn";
        /// <summary> Код СМО </summary>
        public const string aInsurCode = "InsurCode";
        /// <summary> Код страховой медицинской организации, ранее выдавшей диспансерный полис </summary>
        public const string aInsurfCode = "InsurfCode";
        /// <summary> Дата регистрации полиса в ТФОМС </summary>
        public const string aInsurfDate = "InsurfDate";
        /// <summary> Номер временного свидетельства </summary>
        public const string aTmpCertNum = "TmpCertNum";
        /// <summary> Дата начала действия временного свидетельства </summary>
        public const string aTmpCertDateB = "TmpCertDateB";
        /// <summary> Дата окончания действия временного свидетельства </summary>
        public const string aTmpCertDateE = "TmpCertDateE";
        /// <summary> Номер УЭК </summary>
        public const string aUekNum = "UekNum";
        /// <summary> Код категории застрахованного лица </summary>
        public const string aPcyCategory = "PcyCategory";
        /// <summary> Фамилия застрахованного лица, указанная в полисе </summary>
        public const string aSurName = "SurName";
        /// <summary> Отчество застрахованного лица, указанное в полисе </summary>
        public const string aPatronymic = "Patronymic";
        /// <summary> Имя застрахованного лица, указанное в полисе </summary>
        public const string aFirstName = "FirstName";
        /// <summary> Дата рождения застрахованного лица, указанная в полисе </summary>
        public const string aBirthDay = "BirthDay";
        /// <summary> Номер бланка полиса </summary>
        public const string aBlankNum = "BlankNum";
        /// <summary> Статус застрахованного лица </summary>
        public const string aPcyStatus = "PcyStatus";
        /// <summary> Пол застрахованного лица, указанный в полисе </summary>
        public const string chGender = "Gender";
        /// <summary> Ответная информация ФРЗЛ. Строка "Ответ на запрос истории данных персоны" </summary>
        public const string pFrzlResponseParseDatahistory = "FrzlResponseParseDatahistory";

        /// <summary>
        /// Shown text for this entity; it duplicates the summary comments and is not used by the
        /// code in this class.
        /// </summary>
        public const string ObjectDescription = "ФРЗЛ Информация о полисе";
        /// <summary>
        /// Registered entity name. Every lookup in this class (the public constructor, both
        /// GetInstance overloads) passes this string, so renaming it detaches the class from its
        /// stored description.
        /// </summary>
        public const string _Entity = "IES.FRZL_POLICY_ITEM";
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor passes _Entity; subclasses use the DataName constructor below so that
        /// their own entity name reaches the base class instead.
        /// </summary>
        public FRZL_POLICY_ITEM() : base(_Entity)
        {
        }

        /// <summary>
        /// Lets a subclass or KernelGetObject supply a different entity name, so one class body can
        /// serve a derived description.
        /// </summary>
        protected FRZL_POLICY_ITEM(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Used by the framework to build an instance bound to an apartment and an existing primary
        /// key.
        /// </summary>
        protected FRZL_POLICY_ITEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor required by [Serializable] together with the base class's
        /// ISerializable handling; removing it breaks binary round-trips.
        /// </summary>
        protected FRZL_POLICY_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Factory hook the framework calls to create this concrete type; it must return
        /// FRZL_POLICY_ITEM, otherwise the casts in GetInstance fail.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new FRZL_POLICY_ITEM(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            // Reuses the current DataName so a copy keeps the entity name of the instance it came
            // from.
            return new FRZL_POLICY_ITEM(DataName);
        }
        #endregion Constructors

        #region Properties
        /// <summary> Серия полиса </summary>
        public GEst.Common.Fields.StringField PcySer => (GEst.Common.Fields.StringField)Fields[aPcySer];

        /// <summary> Номер полиса </summary>
        public GEst.Common.Fields.StringField PcyNum => (GEst.Common.Fields.StringField)Fields[aPcyNum];

        /// <summary> ЕНП в расчетном </summary>
        public GEst.Common.Fields.StringField EnpCalc => (GEst.Common.Fields.StringField)Fields[aEnpCalc];

        /// <summary> ЕНП действующий </summary>
        public GEst.Common.Fields.StringField ENP => (GEst.Common.Fields.StringField)Fields[aENP];

        /// <summary> Начало срока действия полиса (рабочий) </summary>
        public GEst.Common.Fields.DateTimeField pcyDateB => (GEst.Common.Fields.DateTimeField)Fields[apcyDateB];

        /// <summary> Конец срока действия полиса (рабочий) </summary>
        public GEst.Common.Fields.DateTimeField pcyDateE => (GEst.Common.Fields.DateTimeField)Fields[apcyDateE];

        /// <summary> Срок действия временного свидетельства (рабочий) </summary>
        public GEst.Common.Fields.DateTimeField pcyDateH => (GEst.Common.Fields.DateTimeField)Fields[apcyDateH];

        /// <summary> Конец срока действия полиса (переданный) </summary>
        public GEst.Common.Fields.DateTimeField pcyDateT => (GEst.Common.Fields.DateTimeField)Fields[apcyDateT];

        /// <summary> Дата окончания срока действия полиса/временного свидетельства, ЕНП </summary>
        public GEst.Common.Fields.DateTimeField pcyDateEnpCalc => (GEst.Common.Fields.DateTimeField)Fields[apcyDateEnpCalc];

        /// <summary> Дата окончания действия полиса </summary>
        public GEst.Common.Fields.DateTimeField PcyDatePr => (GEst.Common.Fields.DateTimeField)Fields[aPcyDatePr];

        /// <summary> Вид полиса </summary>
        public GEst.Common.Fields.StringField PcyType => (GEst.Common.Fields.StringField)Fields[aPcyType];

        /// <summary> ОКАТО </summary>
        public GEst.Common.Fields.StringField Okato => (GEst.Common.Fields.StringField)Fields[aOkato];

        /// <summary> Полное наименование СМО </summary>
        public GEst.Common.Fields.StringField InsurName => (GEst.Common.Fields.StringField)Fields[aInsurName];

        /// <summary> Сокращенное наименование СМО </summary>
        public GEst.Common.Fields.StringField InsurfName => (GEst.Common.Fields.StringField)Fields[aInsurfName];

        /// <summary> ОГРН СМО </summary>
        public GEst.Common.Fields.StringField InsurOgrn => (GEst.Common.Fields.StringField)Fields[aInsurOgrn];

        /// <summary> ОГРН подчиненной СМО </summary>
        public GEst.Common.Fields.StringField InsurfOgrn => (GEst.Common.Fields.StringField)Fields[aInsurfOgrn];

        /// <summary> Код СМО </summary>
        public GEst.Common.Fields.StringField InsurCode => (GEst.Common.Fields.StringField)Fields[aInsurCode];

        /// <summary> Код страховой медицинской организации, ранее выдавшей диспансерный полис </summary>
        public GEst.Common.Fields.StringField InsurfCode => (GEst.Common.Fields.StringField)Fields[aInsurfCode];

        /// <summary> Дата регистрации полиса в ТФОМС </summary>
        public GEst.Common.Fields.DateTimeField InsurfDate => (GEst.Common.Fields.DateTimeField)Fields[aInsurfDate];

        /// <summary> Номер временного свидетельства </summary>
        public GEst.Common.Fields.StringField TmpCertNum => (GEst.Common.Fields.StringField)Fields[aTmpCertNum];

        /// <summary> Дата начала действия временного свидетельства </summary>
        public GEst.Common.Fields.DateTimeField TmpCertDateB => (GEst.Common.Fields.DateTimeField)Fields[aTmpCertDateB];

        /// <summary> Дата окончания действия временного свидетельства </summary>
        public GEst.Common.Fields.DateTimeField TmpCertDateE => (GEst.Common.Fields.DateTimeField)Fields[aTmpCertDateE];

        /// <summary> Номер УЭК </summary>
        public GEst.Common.Fields.StringField UekNum => (GEst.Common.Fields.StringField)Fields[aUekNum];

        /// <summary> Код категории застрахованного лица </summary>
        public GEst.Common.Fields.StringField PcyCategory => (GEst.Common.Fields.StringField)Fields[aPcyCategory];

        /// <summary> Фамилия застрахованного лица, указанная в полисе </summary>
        public GEst.Common.Fields.StringField SurName => (GEst.Common.Fields.StringField)Fields[aSurName];

        /// <summary> Отчество застрахованного лица, указанное в полисе </summary>
        public GEst.Common.Fields.StringField Patronymic => (GEst.Common.Fields.StringField)Fields[aPatronymic];

        /// <summary> Имя застрахованного лица, указанное в полисе </summary>
        public GEst.Common.Fields.StringField FirstName => (GEst.Common.Fields.StringField)Fields[aFirstName];

        /// <summary> Дата рождения застрахованного лица, указанная в полисе </summary>
        public GEst.Common.Fields.DateTimeField BirthDay => (GEst.Common.Fields.DateTimeField)Fields[aBirthDay];

        /// <summary> Номер бланка полиса </summary>
        public GEst.Common.Fields.StringField BlankNum => (GEst.Common.Fields.StringField)Fields[aBlankNum];

        /// <summary> Статус застрахованного лица </summary>
        public GEst.Common.Fields.StringField PcyStatus => (GEst.Common.Fields.StringField)Fields[aPcyStatus];

        /// <summary> Пол застрахованного лица, указанный в полисе </summary>
        public GEst.Common.Fields.ChoiceField Gender => (GEst.Common.Fields.ChoiceField)Fields[chGender];
        /// <summary> Ответная информация ФРЗЛ. Строка "Ответ на запрос истории данных персоны" </summary>
        public FRZL_RESPONSE_PARSE_DATAHISTORY FrzlResponseParseDatahistory
        {
            // The reference is read as Fields[...].Value and cast directly; a value of another
            // type throws InvalidCastException, and an unset reference gives null.
            get => (FRZL_RESPONSE_PARSE_DATAHISTORY)Fields[pFrzlResponseParseDatahistory].Value;
            set => Fields[pFrzlResponseParseDatahistory].Value = value;
        }
        #endregion

        #region StepInfo
        /// <summary>
        /// Step strings name the fields for framework expressions; each wraps the matching
        /// field-name constant, so they must change together.
        /// </summary>
        public static readonly GEst.Expression.StepString siaPcySer = new GEst.Expression.StepString(aPcySer);
        public static readonly GEst.Expression.StepString siaPcyNum = new GEst.Expression.StepString(aPcyNum);
        public static readonly GEst.Expression.StepString siaEnpCalc = new GEst.Expression.StepString(aEnpCalc);
        public static readonly GEst.Expression.StepString siaENP = new GEst.Expression.StepString(aENP);
        public static readonly GEst.Expression.StepString siapcyDateB = new GEst.Expression.StepString(apcyDateB);
        public static readonly GEst.Expression.StepString siapcyDateE = new GEst.Expression.StepString(apcyDateE);
        public static readonly GEst.Expression.StepString siapcyDateH = new GEst.Expression.StepString(apcyDateH);
        public static readonly GEst.Expression.StepString siapcyDateT = new GEst.Expression.StepString(apcyDateT);
        public static readonly GEst.Expression.StepString siapcyDateEnpCalc = new GEst.Expression.StepString(apcyDateEnpCalc);
        public static readonly GEst.Expression.StepString siaPcyDatePr = new GEst.Expression.StepString(aPcyDatePr);
        public static readonly GEst.Expression.StepString siaPcyType = new GEst.Expression.StepString(aPcyType);
        public static readonly GEst.Expression.StepString siaOkato = new GEst.Expression.StepString(aOkato);
        public static readonly GEst.Expression.StepString siaInsurName = new GEst.Expression.StepString(aInsurName);
        public static readonly GEst.Expression.StepString siaInsurfName = new GEst.Expression.StepString(aInsurfName);
        public static readonly GEst.Expression.StepString siaInsurOgrn = new GEst.Expression.StepString(aInsurOgrn);
        public static readonly GEst.Expression.StepString siaInsurfOgrn = new GEst.Expression.StepString(aInsurfOgrn);
        public static readonly GEst.Expression.StepString siaInsurCode = new GEst.Expression.StepString(aInsurCode);
        public static readonly GEst.Expression.StepString siaInsurfCode = new GEst.Expression.StepString(aInsurfCode);
        public static readonly GEst.Expression.StepString siaInsurfDate = new GEst.Expression.StepString(aInsurfDate);
        public static readonly GEst.Expression.StepString siaTmpCertNum = new GEst.Expression.StepString(aTmpCertNum);
        public static readonly GEst.Expression.StepString siaTmpCertDateB = new GEst.Expression.StepString(aTmpCertDateB);
        public static readonly GEst.Expression.StepString siaTmpCertDateE = new GEst.Expression.StepString(aTmpCertDateE);
        public static readonly GEst.Expression.StepString siaUekNum = new GEst.Expression.StepString(aUekNum);
        public static readonly GEst.Expression.StepString siaPcyCategory = new GEst.Expression.StepString(aPcyCategory);
        public static readonly GEst.Expression.StepString siaSurName = new GEst.Expression.StepString(aSurName);
        public static readonly GEst.Expression.StepString siaPatronymic = new GEst.Expression.StepString(aPatronymic);
        public static readonly GEst.Expression.StepString siaFirstName = new GEst.Expression.StepString(aFirstName);
        public static readonly GEst.Expression.StepString siaBirthDay = new GEst.Expression.StepString(aBirthDay);
        public static readonly GEst.Expression.StepString siaBlankNum = new GEst.Expression.StepString(aBlankNum);
        public static readonly GEst.Expression.StepString siaPcyStatus = new GEst.Expression.StepString(aPcyStatus);
        /// <summary>
        /// The prefix follows the constant's own prefix (ch for the choice field), not the "a" used
        /// by plain attributes.
        /// </summary>
        public static readonly GEst.Expression.StepString sichGender = new GEst.Expression.StepString(chGender);
        /// <summary>
        /// The prefix "p" marks a reference field; the step resolves to the parent data-history
        /// reply.
        /// </summary>
        public static readonly GEst.Expression.StepString sipFrzlResponseParseDatahistory = new GEst.Expression.StepString(pFrzlResponseParseDatahistory);
        #endregion StepInfo

        #region Enums
        /// <summary>
        /// Stored codes for the Gender choice field: 0 is not given, 1 male, 2 female. Stored data
        /// depends on these exact numbers.
        /// </summary>
        public static class _Gender
        {
            /// <summary> Не указан </summary>
            public const int _0 = 0;
            /// <summary> Мужской </summary>
            public const int _1 = 1;
            /// <summary> Женский </summary>
            public const int _2 = 2;
        }

        #endregion Enums

        #region ListRefInitialize

        #endregion ListRefInitialize

        #region CreateInstance
        /// <summary>
        /// With no apartment the global BaseObject factory is used; otherwise the object is created
        /// inside that apartment. isNew is passed unchanged to whichever is used.
        /// </summary>
        public static FRZL_POLICY_ITEM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_POLICY_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, isNew)
                : (FRZL_POLICY_ITEM)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Loads by primary key through the same two paths; the result is cast, so the key must
        /// belong to this entity.
        /// </summary>
        public static FRZL_POLICY_ITEM GetInstance(Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            return apartment == null
                ? (FRZL_POLICY_ITEM)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey)
                : (FRZL_POLICY_ITEM)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion CreateInstance
    }
}
